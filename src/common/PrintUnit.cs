using System.Drawing;
using System.Drawing.Printing;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 印刷ページをポイント単位で配置します。
    /// libgdiplus（Mono）の印刷用Graphicsは、文字の位置をPageUnitによらずポイント（1/72インチ）で置き、罫線や塗りはPageUnitに従います。
    /// 既定の1/100インチ単位のままでは文字だけが用紙の角から約1.39倍離れ、セルの枠で切り取られて消えます。
    /// ポイント単位で配置すれば、Monoでも文字と罫線がそろい、Windowsでも同じ配置になります。
    /// </summary>
    public static class PrintUnit
    {
        /// <summary>
        /// PageUnitをポイントにして、MarginBounds（1/100インチ）をポイントに換算して返します。
        /// </summary>
        public static Rectangle SetPointUnit(PrintPageEventArgs e)
        {
            e.Graphics.PageUnit = GraphicsUnit.Point;
            RectangleF m = e.MarginBounds;
            return Rectangle.Round(new RectangleF(m.X * 0.72f, m.Y * 0.72f, m.Width * 0.72f, m.Height * 0.72f));
        }
    }
}
