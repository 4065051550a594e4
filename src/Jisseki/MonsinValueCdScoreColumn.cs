using System.Collections.Generic;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    /// <summary>
    /// 問診の回答コード・点数・表示列の組
    /// </summary>
    public class MonsinValueCdScoreColumn
    {
        /// <summary>点数</summary>
        public decimal Score { get; private set; }

        /// <summary>この点数の回答として受け付ける文字（先頭が主コード）</summary>
        public List<string> Chars { get; set; }

        /// <summary>表示列</summary>
        public DataGridViewTextBoxColumn Column { get; set; }

        public MonsinValueCdScoreColumn(decimal score, IEnumerable<string> chars)
        {
            this.Score = score;
            this.Chars = new List<string>(chars);
        }

        /// <summary>
        /// 主コード（Charsの先頭）を返します
        /// </summary>
        public string GetMainCode()
        {
            return Chars[0];
        }
    }
}
