/*
 * Prints the grid into a given rectangle of a print page, scaling visible rows and columns to the
 * rectangle and shrinking fonts until each cell's text fits. Print first builds edge tables
 * (cellX, cellY) and then fills backgrounds and draws text row by row. Cells whose
 * ASSJKDataGridViewCellStyle asks for a shared size are held back, collected per row or for the
 * whole grid, and drawn at the smallest fitted font of their FontSizeGroup. Borders are drawn
 * last, with colours from the overridable GetBorderColors, which relies on Print setting the
 * static BorderColors.DefaultColor first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using System.Drawing.Printing;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
  /// <summary>
  /// コントロールの印刷に際して、フォントを個別で調節できるDataGridView
  /// </summary>
  public class ASSJKDataGridView : DataGridView
  {
    private AnchorStyles anchor;

    #region 設定用プロパティ
    [DefaultValue(false)]
    public new bool RowHeadersVisible
    {
      get
      {
        return base.RowHeadersVisible;
      }
      set
      {
        // The setter keeps its own copy in rowHeadersVisible as well as passing the value to the
        // base control.
        this.rowHeadersVisible = value;
        base.RowHeadersVisible = value;
      }
    }

    [DefaultValue(typeof(AnchorStyles), "Top,Bottom,Left,Right")]
    public new AnchorStyles Anchor
    {
      get
      {
        return anchor;
      }
      // Values set here are only kept in the private field; base.Anchor is set in the constructor
      // and this setter does not change it.
      set
      {
        anchor = value;
      }
    }
    #endregion

    #region 定義
    /// <summary>
    /// Per-side border colours for one cell; a side built with false gets Color.Transparent, so its
    /// line is drawn invisibly.
    /// </summary>
    protected class BorderColors
    {
      /// <summary>
      /// Static, so it is shared by all instances: Print overwrites it with CellBorderColor before
      /// any border is built, and instances created afterwards use that colour.
      /// </summary>
      public static Color DefaultColor = Color.Gray;
      public Color Top;
      public Color Left;
      public Color Bottom;
      public Color Right;

      public BorderColors(bool left, bool top, bool right, bool bottom)
      {
        this.Top = top ? DefaultColor : Color.Transparent;
        this.Left = left ? DefaultColor : Color.Transparent;
        this.Right = right ? DefaultColor : Color.Transparent;
        this.Bottom = bottom ? DefaultColor : Color.Transparent;
      }

      public BorderColors()
        : this(true, true, true, true)
      { }

    }

    #endregion
    #region フィールド
    /// <summary>
    /// Rowヘッダーを表示するかどうか。コンストラクタで指定したRowHeadersVisibleの値を独自に保持しています。
    /// </summary>
    protected bool rowHeadersVisible = false;

    private System.ComponentModel.IContainer components = null;
    #endregion

    #region デザイン設定項目
    /// <summary>
    /// グリッド外枠線の色
    /// </summary>
    public Color GridFrameColor = Color.Black;

    /// <summary>
    /// セルの罫線色
    /// </summary>
    public Color CellBorderColor = Color.Gray;

    /// <summary>
    /// 転記する文字の色
    /// </summary>
    public Color TextColor = Color.Black;

    #endregion

    #region 自動配置に使うフィールド
    /// <summary>用紙にセルを配置する際のX位置</summary>
    Dictionary<int, int> cellX = new Dictionary<int, int>();

    /// <summary>用紙にセルを配置する際のY位置</summary>
    Dictionary<int, int> cellY = new Dictionary<int, int>();
    #endregion

    public ASSJKDataGridView()
    {
      InitializeComponent();

      //作ったタイミングのRowHeadersVisible設定を変更
      this.RowHeadersVisible = false;
      // Anchors the control on all four sides directly on the base, because the Anchor property
      // above does not reach it.
      base.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
    }

    public ASSJKDataGridView(System.ComponentModel.IContainer container)
      : this()
    {
      // Adding the control to the container lets the container dispose it together with its other
      // components.
      container.Add(this);
    }


    #region 印刷
    /// <summary>
    /// 指定した範囲にDataGridViewを印刷
    /// </summary>
    /// <param name="rectangle">印刷を行う矩形範囲</param>
    public void Print(PrintPageEventArgs e, Rectangle rectangle, Font font)
    {
      #region 寸法関連
      // Ratio of the print font to the on-screen default font, e.g. 9pt over 12pt gives 0.75, used
      // to scale each cell's own style font before fitting.
      float fontSizeRate = font.Size / this.DefaultCellStyle.Font.Size;

      // Totals count only visible rows and columns; if either total is zero there is nothing to
      // print, and the scaling divisions below are not reached.
      decimal gridWidth = GetGridWholeWidth();
      decimal gridHeight = GetGridWholeHeight();
      if (gridWidth == 0 || gridHeight == 0) return;

      decimal paperWidth = rectangle.Width;
      decimal paperHeight = rectangle.Height;

      #region セルの配置位置を取得
      // Rebuilt on every call, so no positions from an earlier page remain; key k holds the paper
      // edge before row or column k, and key Count holds the far edge.
      cellX = new Dictionary<int,int>();
      cellY = new Dictionary<int,int>();

      decimal prow = 0;
      cellY.Add(0, rectangle.Top);
      // Each edge is the running visible height scaled to the paper, e.g. rows of 20 and 20 (total
      // 40) on a rectangle 200 high at Top 100 give edges 100, 200 and 300; a hidden row adds
      // nothing, so its two edges coincide. Truncating the running total instead of each height
      // keeps rounding from adding up.
      for (int ri = 0; ri < this.Rows.Count; ri++)
      {
        prow += (this.Rows[ri].Visible) ? this.Rows[ri].Height : 0;
        decimal prowOnGrid = prow / gridHeight * paperHeight;
        cellY.Add(ri + 1, rectangle.Top + (int)prowOnGrid);
      }

      decimal pcol = 0;
      cellX.Add(0, rectangle.Left);
      // Same scaling across the width, so the last edge lands at rectangle.Left plus the
      // rectangle's width.
      for (int c = 0; c < this.Columns.Count; c++)
      {
        pcol += (this.Columns[c].Visible) ? this.Columns[c].Width : 0;
        decimal pcolOnGrid = pcol / gridWidth * paperWidth;
        cellX.Add(c + 1, rectangle.Left + (int)pcolOnGrid);
      }
      #endregion
      #endregion
      #region 印刷

      BorderColors borders = null;
      // Must come before any GetBorderColors call, whose new BorderColors() takes this static
      // value for the inner sides.
      BorderColors.DefaultColor = this.CellBorderColor;
      Brush textBrush = new SolidBrush(TextColor);

      // Smallest fitted font per FontSizeGroup across the whole grid; these cells are drawn only
      // after every row has been processed.
      Dictionary<int, Font> fontSizeDictionaryTable = new Dictionary<int, Font>();
      List<DrawStringInfo> drawStringInfoTable = new List<DrawStringInfo>();

      #region ○　コントロールを行単位で印刷
      for (int ri = 0; ri < this.Rows.Count; ri++)
      {
        float cellHeight = cellY[ri + 1] - cellY[ri];
        // A zero height comes from a hidden row or one too thin to reach a whole unit on paper,
        // and nothing of it is drawn.
        if (cellHeight <= 0) continue;

        // Per-row counterparts, created again for each row, so groups in
        // MinimumSizeInSameTypeCellEachRow mode compare cells only within one row.
        Dictionary<int, Font> fontSizeDictionaryRow = new Dictionary<int, Font>();
        List<DrawStringInfo> drawStringInfoRow = new List<DrawStringInfo>();

        #region ○　コントロールをセル単位で印刷
        for (int c = 0; c < this.Columns.Count; c++)
        {
          float cellWidth = cellX[c + 1] - cellX[c];
          if (cellWidth <= 0) continue;

          RectangleF ra = new RectangleF(
                  cellX[c], cellY[ri], cellWidth, cellHeight);

          DataGridViewCell cell = this[c, ri];

          // セル背景色を描画
          FillCellBackGround(e, ra, cell);

          // A cell whose formatted value is not a string gets its background but no text.
          string text = cell.FormattedValue as string;

          //フォント
          Font f = null;

          // The font is chosen in this order: the cell's own Style font, then the print font, then
          // the inherited style font.
          if (cell.Style != null)
            f = cell.Style.Font;
          if (f == null)
            f = font ?? cell.InheritedStyle.Font;

          Font useFont = f;

          if (text != null && cellWidth > 0)
          {
            #region ○　テキストの配置
            //テキストのサイズを計測するのに使用
            float fontSizeStep = 0.1f;
                        SizeF measuredSize;
            // A cell's own font is scaled by fontSizeRate, the print font is taken at its size; then
            // it is reduced in 0.1pt steps until the text fits the cell.
            Font cf = MeasureSizeAndGetFont(e, (f == font) ? 1f : fontSizeRate, cellWidth, cellHeight, text, useFont, fontSizeStep, out measuredSize);

                        // The text colour comes from each cell's inherited ForeColor, not from
                        // TextColor.
                        textBrush = new SolidBrush(cell.InheritedStyle.ForeColor);

            // フォントサイズの調整情報を保持
            if (cell.Style is ASSJKDataGridViewCellStyle
              && (((ASSJKDataGridViewCellStyle)cell.Style).FontSizeMode == ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeCellEachRow
              || ((ASSJKDataGridViewCellStyle)cell.Style).FontSizeMode == ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeAllCells)
              )
            {
              // Held-back cells are not drawn here; their fitted font cf only feeds the group
              // minimum, and DrawTextSameSize refits and draws them later.
              ASSJKDataGridViewCellStyle s = cell.Style as ASSJKDataGridViewCellStyle;

              switch (s.FontSizeMode)
              {
                case ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeCellEachRow:
                  drawStringInfoRow.Add(new DrawStringInfo(
                    s, text, textBrush, ra, cell, cellWidth, cellHeight));
                  SetFont(fontSizeDictionaryRow, s, cf);
                  break;
                case ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeAllCells:
                  drawStringInfoTable.Add(new DrawStringInfo(
                    s, text, textBrush, ra, cell, cellWidth, cellHeight));
                  SetFont(fontSizeDictionaryTable, s, cf);
                  break;
                default:
                  break;
              }
            }
            else
            {
              // Any other cell is drawn at once at its own fitted font.
              DrawStringWithTextAlignment(e, textBrush, cellHeight, cellWidth, ref ra, cell, text, ref measuredSize, cf);
            }
            #endregion
          }
        }
        #endregion

        // Row groups are drawn once the row is finished, when the fonts of all their cells are
        // known.
        DrawTextSameSize(e, fontSizeDictionaryRow, drawStringInfoRow);
      }
      #endregion

      #region 同じ大きさで文字を印刷
      // Whole-grid groups are drawn after the last row, so each uses the minimum over all rows.
      DrawTextSameSize(e, fontSizeDictionaryTable, drawStringInfoTable);
      #endregion

      #region ○　セル罫線の描画
      // Borders come after all fills and text, so a background cannot cover a line.
      for (int ri = 0; ri < this.Rows.Count; ri++)
      {
        if (this.Rows[ri].Visible)
        {
          for (int c = 0; c < this.Columns.Count; c++)
          {
            if (this.Columns[c].Visible)
            {
              borders = this.GetBorderColors(c, ri);
              using (Pen pen = new Pen(borders.Left)) e.Graphics.DrawLine(pen, cellX[c], cellY[ri], cellX[c], cellY[ri + 1]);
              // In column 0 the top line is drawn only on the first row or when the cell's Value
              // is a non-empty string, so an empty first-column cell joins the cell above it;
              // other columns always get the line.
              if (ri == 0 || c > 0
                || (c == 0 && !string.IsNullOrEmpty(this[c, ri].Value as string)))
              {
                using (Pen pen = new Pen(borders.Top)) e.Graphics.DrawLine(pen, cellX[c], cellY[ri], cellX[c + 1], cellY[ri]);
              }
              using (Pen pen = new Pen(borders.Right)) e.Graphics.DrawLine(pen, cellX[c + 1], cellY[ri], cellX[c + 1], cellY[ri + 1]);
              // Column 0 gets a bottom line only on the last row, and every other column always
              // gets one.
              if (ri == this.Rows.Count - 1 || c > 0)
              {
                using (Pen pen = new Pen(borders.Bottom)) e.Graphics.DrawLine(pen, cellX[c], cellY[ri + 1], cellX[c + 1], cellY[ri + 1]);
              }
            }
          }
        }
      }
      #endregion

      #endregion
    }

    /// <summary>
    /// ra is passed by ref and is left narrowed to the text box; multi-line text is placed
    /// vertically as one block, and then each line is aligned on its own.
    /// </summary>
    private static void DrawStringWithTextAlignment(PrintPageEventArgs e, Brush textBrush, float cellHeight, float cellWidth, ref RectangleF ra, DataGridViewCell cell, string text, ref SizeF measuredSize, Font f)
    {
      //元のセルサイズを記憶
      RectangleF origRa = ra;

      // Removing carriage returns makes CRLF and LF breaks split the same way.
      string[] texts = text.Replace("\r", "").Split('\n');

      // Vertical placement uses the size of the whole text, so a multi-line block is positioned as
      // one unit.
      SetTextAlignment(cellWidth, cellHeight, ref ra, cell.InheritedStyle.Alignment, ref measuredSize);

      if (texts.Length <= 1)
      {
        e.Graphics.DrawString(text
        , f
        , textBrush
        , ra);
      }
      else
      {
        //複数行の時
        SizeF subMeasure;
        // The lines are placed by stepping down from the block top, so only the horizontal part of
        // the alignment is kept by mapping it to the Top variant; NotSet and any other value
        // become TopCenter.
        DataGridViewContentAlignment effectiveAlignment = cell.InheritedStyle.Alignment;
        switch (effectiveAlignment)
        {
          case DataGridViewContentAlignment.TopCenter:
          case DataGridViewContentAlignment.MiddleCenter:
          case DataGridViewContentAlignment.BottomCenter:
            effectiveAlignment = DataGridViewContentAlignment.TopCenter;
            break;
          case DataGridViewContentAlignment.TopLeft:
          case DataGridViewContentAlignment.MiddleLeft:
          case DataGridViewContentAlignment.BottomLeft:
            effectiveAlignment = DataGridViewContentAlignment.TopLeft;
            break;
          case DataGridViewContentAlignment.TopRight:
          case DataGridViewContentAlignment.MiddleRight:
          case DataGridViewContentAlignment.BottomRight:
            effectiveAlignment = DataGridViewContentAlignment.TopRight;
            break;
          default:
            effectiveAlignment = DataGridViewContentAlignment.TopCenter;
            break;
        }

        // Starts again from the full original cell width, because ra may have been narrowed to the
        // width of the whole block.
        RectangleF subRa = new RectangleF(origRa.Left, ra.Top, origRa.Width, ra.Height);
        foreach (string st in texts)
        {
          subMeasure = e.Graphics.MeasureString(st, f);
          SetTextAlignment(cellWidth, cellHeight, ref subRa, effectiveAlignment, ref subMeasure);

          e.Graphics.DrawString(st
          , f
          , textBrush
          , subRa
          , new StringFormat(StringFormatFlags.NoWrap | StringFormatFlags.NoClip));
          // The next line starts one measured line height lower, and the remaining height shrinks
          // by the same amount.
          subRa = new RectangleF(origRa.Left, subRa.Top + subMeasure.Height, origRa.Width, ra.Height - subMeasure.Height);
        }
      }
    }

    /// <summary>
    /// 同じ大きさで文字を印刷
    /// </summary>
    /// <param name="e"></param>
    /// <param name="fontSizeDictionaryRow"></param>
    /// <param name="drawStringInfoRow"></param>
    private void DrawTextSameSize(PrintPageEventArgs e, Dictionary<int, Font> fontSizeDictionaryRow, List<DrawStringInfo> drawStringInfoRow)
    {
      //しらべたフォントサイズでもう一度描く
      foreach (DrawStringInfo dsi in drawStringInfoRow)
      {
        // SetFont added this group key when the entry was collected. f0 is already scaled, hence
        // the rate of 1f; the refit starts at the group minimum and only shrinks further if that
        // size does not fit this cell.
        Font f0 = fontSizeDictionaryRow[dsi.style.FontSizeGroup];
        SizeF measuredSize;
        Font f = MeasureSizeAndGetFont(e, 1f, dsi.cellWidth, dsi.cellHeight, dsi.text
          , f0 , 0.1f, out measuredSize);

        DrawStringWithTextAlignment(e
          , dsi.textBrush
          , dsi.cellHeight, dsi.cellWidth, ref dsi.ra, dsi.cell, dsi.text, ref measuredSize, f
          );
      }
    }

    /// <summary>
    /// 【メモ】フォントサイズグループの新規追加
    /// </summary>
    /// <param name="fontSizeDictionary"></param>
    /// <param name="style"></param>
    /// <param name="f"></param>
    private void SetFont(Dictionary<int, Font> fontSizeDictionary, ASSJKDataGridViewCellStyle style, Font f)
    {
      // Keeps the smallest font for each FontSizeGroup, e.g. 8pt and then 7.5pt for group 1 leave
      // 7.5pt, and a later 9pt does not replace it.
      int key = style.FontSizeGroup;
      if (fontSizeDictionary.ContainsKey(key))
      {
        if (f.Size < fontSizeDictionary[key].Size)
        {
          fontSizeDictionary[key] = f;
        }
      }
      else
      {
        fontSizeDictionary.Add(key, f);
      }
    }

    /// <summary>
    /// Cuts ra down to the measured text box; delta is the spare height, and Top alignments leave
    /// ra unchanged vertically.
    /// </summary>
    private static void SetTextAlignment(float cellWidth, float cellHeight, ref RectangleF ra, DataGridViewContentAlignment align, ref SizeF measuredSize)
    {
      //縦方向　指定によって高さ調整します
      float delta = (cellHeight - measuredSize.Height);

      switch (align)
      {
        case DataGridViewContentAlignment.BottomLeft:
        case DataGridViewContentAlignment.BottomCenter:
        case DataGridViewContentAlignment.BottomRight:
          // The Inflate moves the top down by delta/2 and removes delta from the height, and the
          // Offset moves it down another delta/2, so the box ends at the cell bottom, e.g. cell 30
          // high with text 12 high: top +18, height 12.
          ra.Inflate(0, -delta / 2);
          ra.Offset(0, delta / 2);
          break;
        case DataGridViewContentAlignment.NotSet:
        case DataGridViewContentAlignment.MiddleLeft:
        case DataGridViewContentAlignment.MiddleCenter:
        case DataGridViewContentAlignment.MiddleRight:
          // Middle moves the top down by delta/2 only, e.g. cell 30 high with text 12 high: top
          // +9, height 12.
          ra.Inflate(0, -delta / 2);
          break;
        default:
          break;
      }

      //横方向
      delta = (cellWidth - measuredSize.Width);
      switch (align)
      {
        case DataGridViewContentAlignment.TopCenter:
        case DataGridViewContentAlignment.MiddleCenter:
        case DataGridViewContentAlignment.BottomCenter:
          // Centre moves the left edge in by delta/2 and sets the width to the text width, e.g.
          // cell 100 wide with text 60 wide: left +20, width 60.
          ra.Inflate(-delta / 2, 0);//文字サイズだけよこ移動
          break;
        case DataGridViewContentAlignment.TopRight:
        case DataGridViewContentAlignment.MiddleRight:
        case DataGridViewContentAlignment.BottomRight:
          // Right shifts the box by the whole spare width and keeps its width, e.g. cell 100 wide
          // with text 60 wide: left +40.
          ra.Offset(delta, 0);
          break;
        default:
          break;
      }
    }
    /// <summary>
    /// フォントを縮小して、セル内に収まるように調整する
    /// </summary>
    /// <param name="e"></param>
    /// <param name="fontSizeRate"></param>
    /// <param name="cellWidth"></param>
    /// <param name="cellHeight"></param>
    /// <param name="text"></param>
    /// <param name="baseFont"></param>
    /// <param name="fontSizeStep"></param>
    /// <param name="measuredSize"></param>
    /// <returns></returns>
    private Font MeasureSizeAndGetFont(PrintPageEventArgs e, float fontSizeRate, float cellWidth, float cellHeight, string text, Font baseFont, float fontSizeStep, out SizeF measuredSize)
    {
      // The first size is the base size times the rate, e.g. 10pt at 0.75 starts at 7.5pt and then
      // tries 7.4 and 7.3. Each new Font takes only the family and size, so Font(FontFamily,
      // float) gives it the regular style; the returned Font is not disposed here.
      float fontSize = baseFont.Size * fontSizeRate;
      Font useFont = null;
      do
      {
        // A new Font is created each try; the ones that do not fit are disposed, and only the
        // last one is returned.
        useFont = new Font(baseFont.FontFamily
                    , fontSize);

        //文字列を記入する位置と幅を決定
        measuredSize = e.Graphics.MeasureString(text, useFont);

        //セル内に収まる時はフォントサイズ決定
        if ((measuredSize.Width <= cellWidth && measuredSize.Height <= cellHeight) || fontSize <= fontSizeStep)
        {
          // The first size at which both width and height fit ends the search; so does the
          // smallest step, where a smaller size would be zero or below.
          break;
        }

        //セル内に収まらない時は条件を下げて試す
        useFont.Dispose();
        fontSize -= fontSizeStep;
      } while (true);
      return useFont;
    }

    /// <summary>セル背景色を描画</summary>
    private static void FillCellBackGround(PrintPageEventArgs e, RectangleF ra, DataGridViewCell cell)
    {
      // Uses the cell's own Style.BackColor, not the inherited one, and Transparent skips the
      // fill.
      if (cell.Style.BackColor != Color.Transparent)
      {
        using (Brush brush = new SolidBrush(cell.Style.BackColor)) e.Graphics.FillRectangle(brush, ra);
      }
    }

    /// <summary>描画するデータを保持しておくクラス</summary>
    private class DrawStringInfo
    {
      /// <summary>
      /// Kept from the first pass so the cell can be drawn later at its group's font; ra is a
      /// struct field, so the ref pass in DrawTextSameSize changes this copy.
      /// </summary>
      public ASSJKDataGridViewCellStyle style;
      public string text;
      public Brush textBrush;
      public RectangleF ra;
      public DataGridViewCell cell;
      public float cellWidth, cellHeight;
      public DrawStringInfo(ASSJKDataGridViewCellStyle style, string text, Brush textBrush, RectangleF ra, DataGridViewCell cell, float cellWidth, float cellHeight)
      {
        this.style = style;
        this.text = text;
        this.textBrush = textBrush;
        this.ra = ra;
        this.cell = cell;
        this.cellWidth = cellWidth;
        this.cellHeight = cellHeight;
      }
    }


    /// <summary>
    /// DataGridView全体の高さを計算する。
    /// </summary>
    /// <returns>DataGridView全体の高さ（非表示行を含まない）</returns>
    private decimal GetGridWholeHeight()
    {
      // Summed as decimal so the scaling division in Print keeps fractional positions; hidden rows
      // are left out, as they add zero in Print's edge loop.
      decimal gridHeight = 0;
      foreach (DataGridViewRow row in this.Rows)
      {
        if (row.Visible)
        {
          gridHeight += row.Height;
        }
      }

      return gridHeight;
    }

    /// <summary>
    /// DataGridView全体の幅を計算する。
    /// </summary>
    /// <returns>DataGridView全体の幅（非表示列を含まない）</returns>
    private decimal GetGridWholeWidth()
    {
      // Hidden columns are left out, as they add zero in Print's edge loop.
      decimal gridWidth = 0;
      foreach (DataGridViewColumn c in this.Columns)
      {
        if (c.Visible)
        {
          gridWidth += c.Width;
        }
      }
      return gridWidth;
    }

    private Point GetPointOnPaper(Point gridPoint, decimal gridWidth, decimal gridHeight
      , Rectangle marginBound)
    {
      Point paperPoint = new Point(
          (int)(marginBound.Left + gridPoint.X / gridWidth),
          (int)(marginBound.Top + gridPoint.Y / gridHeight)
      );
      return paperPoint;
    }
    #endregion

    /// <summary>
    /// カスタマイズ向け
    /// 指定行列のセルの罫線色を指定。デフォルトでは最外周に外枠線の色、それ以外はセルの罫線色の設定。
    /// </summary>
    /// <param name="colIndex">指定列</param>
    /// <param name="rowIndex">指定行</param>
    /// <returns></returns>
    protected virtual BorderColors GetBorderColors(int colIndex, int rowIndex)
    {
      // BorderColors() gives every side BorderColors.DefaultColor, and only the outer edges are
      // then switched to GridFrameColor; an override can return any colours, and Transparent hides
      // a side.
      BorderColors borders = new BorderColors();
      if (colIndex == 0) borders.Left = this.GridFrameColor;
      if (rowIndex == 0) borders.Top = this.GridFrameColor;
      if (colIndex == this.Columns.Count - 1) borders.Right = this.GridFrameColor;
      if (rowIndex == this.Rows.Count - 1) borders.Bottom = this.GridFrameColor;
      return borders;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      try
      {
        // Only NullReferenceException is caught; any other exception from base painting still
        // propagates.
        base.OnPaint(e);
      }
      catch (NullReferenceException)
      {
        //セルが編集中かつコンボボックスドロップダウン時
        //編集中コントロールがnullだからかがおきる
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
    }
  }
}
