/*
 * Grid that hides the borders between adjacent cells whose style is PaddingCellStyle. A block of
 * such cells is drawn as one area with no inner lines, while its outer edges keep the base border
 * colors.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
	public class TeamDataGrid : ASSJKDataGridView
	{
		public TeamDataGrid()
		{
			this.RowHeadersVisible = false;
		}
		/// <summary>
		/// Unlike the parameterless constructor, this one leaves RowHeadersVisible as the base sets
		/// it.
		/// </summary>
		public TeamDataGrid(IContainer container) : base(container)
		{
		}
		/// <summary>
		/// Null turns the border merging off. Cells are matched by reference to this exact style
		/// object, not by equal settings.
		/// </summary>
		public DataGridViewCellStyle PaddingCellStyle = null;
		#region overrides
		protected override BorderColors GetBorderColors(int colIndex, int rowIndex)
		{
			BorderColors colors = base.GetBorderColors(colIndex, rowIndex);
			// Each side turns transparent only when the neighbour on that side is also a padding
			// cell. The grid bounds are checked first, so no neighbour index goes out of range.
			if (PaddingCellStyle != null && this[colIndex, rowIndex].Style == PaddingCellStyle)
			{
				if (colIndex > 0 && this[colIndex - 1, rowIndex].Style == PaddingCellStyle)
				{
					colors.Left = Color.Transparent;
				}
				if (rowIndex > 0 && this[colIndex, rowIndex - 1].Style == PaddingCellStyle)
				{
					colors.Top = Color.Transparent;
				}
				if (colIndex < this.Columns.Count - 1 && this[colIndex + 1, rowIndex].Style == PaddingCellStyle)
				{
					colors.Right = Color.Transparent;
				}
				if (rowIndex < this.Rows.Count - 1 && this[colIndex, rowIndex + 1].Style == PaddingCellStyle)
				{
					colors.Bottom = Color.Transparent;
				}
			}
			return colors;
		}
		#endregion overrides
	}
}
