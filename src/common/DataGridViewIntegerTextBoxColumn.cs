/*
 * Defines a grid column whose cells are DataGridViewIntegerTextBoxCell. The CellTemplate setter
 * accepts only that cell type or a type derived from it.
 */
using System;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// [brararia] 汎用的な整数入力TextBox付きDataGridViewカラム
    /// </summary>
    public class DataGridViewIntegerTextBoxColumn : DataGridViewColumn
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DataGridViewIntegerTextBoxColumn()
            : base(new DataGridViewIntegerTextBoxCell())
        {
        }
        public override object Clone()
        {
            // The base clone keeps the runtime type, so the cast returns a copy of this column
            // type.
            return (DataGridViewIntegerTextBoxColumn)base.Clone();
        }

        /// <summary>
        /// このDataGridView列で使用される CellTemplate を取得または設定します。
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // DataGridViewIntegerTextBoxCellまたは、派生したクラスであることを確認する
                if (!(value is DataGridViewIntegerTextBoxCell))
                {
                    // Any other cell type is rejected before it can become the template.
                    throw new InvalidCastException("DataGridViewIntegerTextBoxCellオブジェクトを指定してください。");
                }
                base.CellTemplate = value;
            }
        }
    }
}
