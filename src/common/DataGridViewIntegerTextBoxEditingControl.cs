/*
 * Hosts an IntegerTextBox as a DataGridView editor. The grid assigns the owning grid and row
 * index, applies the cell style, and reads the value back as a rounded whole-number string. Every
 * text change marks the value changed and tells the grid the current cell is dirty, so edits get
 * committed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// [brararia] 汎用的な整数入力TextBox付きDataGridViewカラム
    /// </summary>
    public class DataGridViewIntegerTextBoxEditingControl : IntegerTextBox, IDataGridViewEditingControl
    {
        /// <summary>
        /// The grid assigns this through EditingControlDataGridView. OnTextChanged uses it, so a
        /// text change before that assignment would throw NullReferenceException.
        /// </summary>
        private DataGridView dataGridView;
        private int rowIndex;
        /// <summary>
        /// This is set on every text change, and the grid reads and clears it through
        /// EditingControlValueChanged.
        /// </summary>
        private bool valueChanged;

        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataGridViewIntegerTextBoxEditingControl()
            : base()
        {
            // Tab moves between grid cells rather than stopping on the editor.
            this.TabStop = false;
        }

        #endregion

        #region IDataGridViewEditingControl メンバー

        /// <summary>
        ///  指定したコンテキストを考慮して、編集コントロールで表示されているセルの値を返します。
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // Any text decimal can parse is stored rounded to a whole number, for example "12.5"
            // gives "12" and "13.5" gives "14" (banker's rounding). Blank or unparsable text gives
            // "", the cell's null text, which the grid stores as DBNull.
            decimal d = 0;
            if (decimal.TryParse(this.Text, out d))
            {
                return Math.Round(d).ToString();
            }
            else
            {
                return "";
            }
        }
        /// <summary>
        /// 編集コントロールで表示されているセルの値をここで取得・設定できます。
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                // Reading the property runs the same rounding as GetEditingControlFormattedValue.
                return this.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            }
            set
            {
                // Only a string can be assigned; any other type throws InvalidCastException.
                this.Text = (string)value;
            }
        }
        /// <summary>
        /// 指定されたセル スタイルをホストする編集コントロールに適用します。
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
            // Top, middle and bottom alignments of the same side map to one horizontal alignment,
            // and every left or unset alignment gives Left.
            switch (dataGridViewCellStyle.Alignment)
            {
                case DataGridViewContentAlignment.TopCenter:
                case DataGridViewContentAlignment.MiddleCenter:
                case DataGridViewContentAlignment.BottomCenter:
                    TextAlign = HorizontalAlignment.Center;
                    break;
                case DataGridViewContentAlignment.TopRight:
                case DataGridViewContentAlignment.MiddleRight:
                case DataGridViewContentAlignment.BottomRight:
                    TextAlign = HorizontalAlignment.Right;
                    break;
                default:
                    TextAlign = HorizontalAlignment.Left;
                    break;
            }
        }
        /// <summary>
        /// このセルを含めるDataGridView を取得または設定します。
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return dataGridView;
            }
            set
            {
                dataGridView = value;
            }
        }
        /// <summary>
        /// DataGridView 内の行のインデックスを取得または設定します。
        /// </summary>
        public int EditingControlRowIndex
        {
            get
            {
                return rowIndex;
            }
            set
            {
                rowIndex = value;
            }
        }
        /// <summary>
        /// セルの値が変更されたかどうかを示す値を取得または設定します
        /// </summary>
        public bool EditingControlValueChanged
        {
            get
            {
                return valueChanged;
            }
            set
            {
                valueChanged = value;
            }
        }
        /// <summary>
        ///  指定したキー入力をコントロールが処理するかどうかを指示する値を返します
        /// </summary>
        /// <param name="keyData"></param>
        /// <param name="dataGridViewWantsInputKey"></param>
        /// <returns></returns>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode means Left, Right, Home and End are kept by the editor even
            // with modifier keys, so the caret moves inside the text instead of moving between
            // cells.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.End:
                case Keys.Home:
                    return true;
                default:
                    // For every other key, the editor takes it only when the grid does not want
                    // it.
                    return !dataGridViewWantsInputKey;
            }
        }
        /// <summary>
        /// マウスポインタが編集パネル上にあるときのカーソルを取得します。
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get { return this.Cursor; }
        }
        /// <summary>
        /// セルの編集を準備するために呼び出されます。
        /// </summary>
        /// <param name="selectAll"></param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // If selectAll is false, the caret is placed after the last character.
            if (selectAll)
            {
                this.SelectAll();
            }
            else
            {
                this.SelectionStart = this.TextLength;
            }
        }
        /// <summary>
        /// セル値がプログラムによって変更されたときに、編集コントロールの再配置を必要とするか示す値を取得します。
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                // The editor keeps its position when the cell value changes in code.
                return false;
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Text プロパティ値が変わるときに発生します。
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            // The base handler runs first. Every change, including one made through
            // EditingControlFormattedValue, then flags the value and marks the grid's current cell
            // dirty.
            base.OnTextChanged(e);
            this.valueChanged = true;
            this.dataGridView.NotifyCurrentCellDirty(true);
        }

        #endregion
    }
}
