/*
 * A checkbox grid column that carries the strings written for checked and unchecked cells in CSV
 * output and makes every cell a CheckBoxCellEx. On Mono that cell draws its check by comparing the
 * stored value with TrueValue and ignores content clicks; elsewhere both fall through to the
 * standard cell.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// CSV出力時の文字列を指定できるチェックボックス列
    /// </summary>
    public class DataGridViewCheckBoColumnEx : DataGridViewCheckBoxColumn
    {
        public DataGridViewCheckBoColumnEx()
        {
            // New rows copy this template, so every cell in the column is a CheckBoxCellEx.
            this.CellTemplate = new CheckBoxCellEx();
        }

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
            // The two CSV strings are set on the clone explicitly, so a copied column keeps its
            // output strings.
            DataGridViewCheckBoColumnEx column = (DataGridViewCheckBoColumnEx)base.Clone();
            column.CSVTrueValue = this.CSVTrueValue;
            column.CSVFalseValue = this.CSVFalseValue;
            return column;
        }
    }

    /// <summary>
    /// Monoのチェックボックスセルは値がbool/CheckStateの場合だけチェックを描き、TrueValue/FalseValue（"1"/"0"など）を見ません。
    /// また、クリックで編集値をboolにして、セルを離れるときにその値を書き戻します。
    /// Monoでは、保存値をTrueValueと比べて描き、クリックでの編集はしません（値はCellContentClickの処理が書き換えます）。
    /// </summary>
    public class CheckBoxCellEx : DataGridViewCheckBoxCell
    {
        /// <summary>
        /// Mono.Runtime resolves only on Mono; the check runs once for the type.
        /// </summary>
        static readonly bool isMono = Type.GetType("Mono.Runtime") != null;

        protected override void OnContentClick(DataGridViewCellEventArgs e)
        {
            // On Mono a click does not toggle the cell; the value is changed only by whatever
            // handles CellContentClick.
            if (!isMono) base.OnContentClick(e);
        }

        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
        {
            // Standard drawing covers non-Mono runtimes, bool values and any paint call that does
            // not draw the check mark.
            if (!isMono || value is bool || (paintParts & DataGridViewPaintParts.ContentForeground) == 0)
            {
                base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
                return;
            }
            // Everything but the check mark is drawn first, then a 13-pixel box is centred; in a
            // 40 by 21 cell it sits 13 right and 4 down from the corner.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            // Equals needs matching types, so a stored "1" matches a TrueValue of "1" but not one
            // of 1.
            bool check = value != null && value.Equals(TrueValue);
            CheckBoxRenderer.DrawCheckBox(graphics, new Point(cellBounds.X + (cellBounds.Width - 13) / 2, cellBounds.Y + (cellBounds.Height - 13) / 2),
                check ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
        }
    }
}
