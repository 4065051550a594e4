using System.Collections.Generic;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    /// <summary>
    /// 問診の回答コード・点数・表示列の一覧
    /// </summary>
    public class MonsinValues : List<MonsinValueCdScoreColumn>
    {
        public MonsinValues()
            : base()
        {
        }

        /// <summary>
        /// 表示列に対応する要素。なければnull
        /// </summary>
        public MonsinValueCdScoreColumn this[DataGridViewColumn column]
        {
            get
            {
                return this.Find(x => x.Column == column);
            }
        }

        /// <summary>
        /// コードを受け付ける最初の要素。なければnull
        /// </summary>
        public MonsinValueCdScoreColumn this[string code]
        {
            get
            {
                return this.Find(x => x.Chars != null && x.Chars.Contains(code));
            }
        }
    }
}
