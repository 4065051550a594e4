/*
 * A cell style adding FontSizeMode and FontSizeGroup, which the grid's print routine reads to draw
 * all cells of one group at a shared smallest font. Clone carries both fields, so copied styles
 * keep their grouping.
 */
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using System.Drawing.Printing;
using fensaRex.ShokiShuuchuuJissekiKanri.Kiroku;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// DataGridView用のセルスタイル。印刷時にフォントサイズを個別にコントロールできます。
    /// </summary>
    public class ASSJKDataGridViewCellStyle : DataGridViewCellStyle
    {
      public ASSJKDataGridViewFontSizeMode FontSizeMode = ASSJKDataGridViewFontSizeMode.None;
      /// <summary>
      /// Key in the print routine's font dictionaries; cells share a size only when their keys are
      /// equal.
      /// </summary>
      public int FontSizeGroup = -1;

      public ASSJKDataGridViewCellStyle()
      {
      }

      /// <summary>
      /// ApplyStyle copies only the standard style properties, so the two added fields are copied
      /// by hand.
      /// </summary>
      public override DataGridViewCellStyle Clone()
      {
        ASSJKDataGridViewCellStyle style = new ASSJKDataGridViewCellStyle();
        style.ApplyStyle(this);
        style.FontSizeMode = this.FontSizeMode;
        style.FontSizeGroup = this.FontSizeGroup;
        return style;
      }

      public override void ApplyStyle(DataGridViewCellStyle dataGridViewCellStyle)
      {
        base.ApplyStyle(dataGridViewCellStyle);
      }
    }
}
