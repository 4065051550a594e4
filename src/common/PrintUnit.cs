/*
 * Computes the printable area for a page, and for Mono printer output switches the page unit to
 * points so that text and lines use one scale.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// Monoで印刷するページをポイント単位で配置します。
    /// libgdiplus（Mono）はDrawStringの位置にPageUnitの換算をしません（罫線や塗りには換算します）。
    /// プリンターのGraphicsでは文字の位置がポイント（1/72インチ）のまま置かれるので、既定の1/100インチ単位では
    /// 文字だけが用紙の角から約1.39倍離れ、セルの枠で切り取られて消えます。
    /// ポイント単位なら換算がなく、文字と罫線がそろいます。プレビュー（画像）とWindowsは元のままです。
    /// </summary>
    public static class PrintUnit
    {
        /// <summary>
        /// Monoでプリンターに印刷するときは、PageUnitをポイントにしてMarginBounds（1/100インチ）をポイントに換算して返します。
        /// それ以外はMarginBoundsをそのまま返します。
        /// </summary>
        public static Rectangle SetPointUnit(object sender, PrintPageEventArgs e)
        {
            PrintController controller = ((PrintDocument)sender).PrintController;
            // Non-Mono runtimes and previews keep the default unit; a missing controller is
            // treated as a real printer.
            if (Type.GetType("Mono.Runtime") == null || (controller != null && controller.IsPreview))
            {
                return e.MarginBounds;
            }
            e.Graphics.PageUnit = GraphicsUnit.Point;
            RectangleF m = e.MarginBounds;
            // Hundredths of an inch times 0.72 give points, so a margin of 100 becomes 72 and a
            // width of 650 becomes 468.
            return Rectangle.Round(new RectangleF(m.X * 0.72f, m.Y * 0.72f, m.Width * 0.72f, m.Height * 0.72f));
        }
    }
}
