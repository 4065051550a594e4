/*
 * Defines a grid text cell that edits through DataGridViewIntegerTextBoxEditingControl. When
 * editing begins it copies the cell's formatted text into that editor. When the value is saved,
 * the style's null text is turned into the style's DataSourceNullValue before the base parse runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// [brararia] 汎用的な整数入力TextBox付きDataGridViewカラム
    /// </summary>
    public class DataGridViewIntegerTextBoxCell : DataGridViewTextBoxCell
    {
        #region Constructors

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataGridViewIntegerTextBoxCell()
            : base()
        {
        }

        #endregion

        #region Override Methods

        /// <summary>
        ///  DataGridViewIntegerTextBoxCellが初期化されるときに呼び出されます。
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <param name="initialFormattedValue"></param>
        /// <param name="dataGridViewCellStyle"></param>
        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            // The grid may host a different editor, and in that case nothing is copied.
            DataGridViewIntegerTextBoxEditingControl ctl = this.DataGridView.EditingControl as DataGridViewIntegerTextBoxEditingControl;
            if (ctl != null)
            {
                // A formatted value that is not a string gives the editor empty text.
                ctl.Text = (initialFormattedValue) as string ?? "";

                DataGridViewIntegerTextBoxColumn col = this.OwningColumn as DataGridViewIntegerTextBoxColumn;
                if (col != null)
                {
                }
            }
        }
        /// <summary>
        /// The editor's null text ("") is stored as the style's DataSourceNullValue (DBNull), so a
        /// cleared cell commits as empty; Mono's base parse hands it to the value type's converter.
        /// </summary>
        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            if (cellStyle != null && Equals(formattedValue, cellStyle.NullValue))
            {
                return cellStyle.DataSourceNullValue;
            }
            // Every value other than the null text goes through the base parse with the given
            // converters.
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }
        public override Type EditType
        {
            get
            {
                // The grid creates this editor type whenever a cell of this kind is edited.
                return typeof(DataGridViewIntegerTextBoxEditingControl);
            }
        }

        /// <summary>
        /// セルの値の型を返します。
        /// </summary>
        public override Type ValueType
        {
            get
            {
                return typeof(object);
            }
        }
        /// <summary>
        /// 行ヘッダのテンプレートにおける編集セルのデフォルトの値を取得します。
        /// </summary>
        public override object DefaultNewRowValue
        {
            get
            {
                // The new-row default is exactly what the base class gives.
                return base.DefaultNewRowValue;
            }
        }

        #endregion
    }
}
