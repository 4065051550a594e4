using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team {
    /// <summary>
    /// ＩＤの一部分を取り出して濃淡を付けるのに使用するクラス
    /// </summary>
    public class TeamSelectorInfo : SelectorInfo {
        /// <summary>
        /// 対象IDの一部の情報を保持するインスタンスを生成する
        /// </summary>
        /// <param name="posStart">チェック対象の開始位置（０オリジン）</param>
        /// <param name="length">チェック対象の長さ</param>
        /// <param name="parentInfo">親IDの情報を持ったインスタンス</param>
        /// <param name="listView">ListView(検証)</param>
        public TeamSelectorInfo(int posStart, int length, TeamSelectorInfo parentInfo, CheckedListViewEx listView)
            : base(posStart, length, parentInfo, listView) {
        }
        /// <summary>
        /// 対象IDの一部の情報を保持するインスタンスを生成する（第一部分用）
        /// </summary>
        /// <param name="posStart">チェック対象の開始位置（０オリジン）</param>
        /// <param name="length">チェック対象の長さ</param>
        /// <param name="listView">ListView(検証)</param>
        public TeamSelectorInfo(int posStart, int length, CheckedListViewEx listView)
            : base(posStart, length, null, listView) {
        }
        /// <summary>
        /// 次の部分の情報を保持するインスタンスを生成をする
        /// </summary>
        /// <param name="separatorLength">１つ( TeamID の区切りを表す '-')</param>
        /// <param name="length">次の部分の長さ</param>
        /// <param name="listView">ListView(検証)</param>
        public TeamSelectorInfo GetNextPartInfo(int separatorLength, int length, CheckedListViewEx listView) {
            // The next part starts after this part and its separator. First part 0 with length 2
            // and separator 1 gives 3. A following length 3 part then gives 7.
            int posStart = PosStart + Length + separatorLength;
            TeamSelectorInfo nextInfo = new TeamSelectorInfo(posStart, length, this, listView);
            return nextInfo;
        }
        /// <summary>
        /// 一部を取り出すためのキー文字列を返す。キー文字列が作れない場合は null を返す。
        /// </summary>
        public override string GetKeyToCheck(string id) {
            //全体の長さが十分でない場合は抽出結果が作れない。
            if (id.Length < PosStart + Length) {
                // An ID too short to contain this part yields null instead of a partial key. id
                // must be non-null.
                return null;
            }
            return id.Substring(PosStart, Length);
        }
    }
}
