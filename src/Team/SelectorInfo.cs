/*
 * Cuts a fixed slice out of an ID and tests it against a set of allowed keys; a null or empty key
 * set lets every ID through.
 */
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using System.Collections.Generic;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team
{
    /// <summary>
    /// IDの一部分（開始位置と長さ）で絞り込むための情報
    /// </summary>
    public class SelectorInfo
    {
        /// <summary>チェック対象の開始位置（０オリジン）</summary>
        public int PosStart { get; private set; }
        /// <summary>チェック対象の長さ</summary>
        public int Length { get; private set; }

        public SelectorInfo(int posStart, int length, SelectorInfo parentInfo, CheckedListViewEx listView)
        {
            this.PosStart = posStart;
            this.Length = length;
        }

        /// <summary>
        /// IDから比較に使う部分を取り出します。取り出せない場合はnull
        /// </summary>
        public virtual string GetKeyToCheck(string id)
        {
            // Example: PosStart 2 and Length 3 turn "1234567" into "345", while "1234" is too
            // short (4 < 5) and yields null.
            if (id == null || id.Length < PosStart + Length)
            {
                return null;
            }
            return id.Substring(PosStart, Length);
        }

        /// <summary>
        /// キーが空（条件なし）か、IDの該当部分がキーに含まれる場合はtrue
        /// </summary>
        public bool HitCheck(string id, HashSet<string> keys)
        {
            if (keys == null || keys.Count == 0)
            {
                return true;
            }
            // A null key from a short or null ID is found only if the set itself holds null, so
            // such IDs normally miss.
            return keys.Contains(GetKeyToCheck(id));
        }
    }
}
