using System.ComponentModel;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// CSV出力時の文字列を指定できるチェックボックス列
    /// </summary>
    public class DataGridViewCheckBoColumnEx : DataGridViewCheckBoxColumn
    {
        private string csvTrueValue = "TRUE";
        /// <summary>
        /// チェックありのセルをCSVに出力するときの文字列
        /// </summary>
        [DefaultValue("TRUE")]
        [Description("チェックありのセルをCSVに出力するときの文字列")]
        public string CSVTrueValue
        {
            get { return csvTrueValue; }
            set { csvTrueValue = value; }
        }

        private string csvFalseValue = "FALSE";
        /// <summary>
        /// チェックなしのセルをCSVに出力するときの文字列
        /// </summary>
        [DefaultValue("FALSE")]
        [Description("チェックなしのセルをCSVに出力するときの文字列")]
        public string CSVFalseValue
        {
            get { return csvFalseValue; }
            set { csvFalseValue = value; }
        }

        public override object Clone()
        {
            DataGridViewCheckBoColumnEx column = (DataGridViewCheckBoColumnEx)base.Clone();
            column.CSVTrueValue = this.CSVTrueValue;
            column.CSVFalseValue = this.CSVFalseValue;
            return column;
        }
    }
}
