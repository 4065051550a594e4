using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Kiroku
{
    /// <summary>
    /// 対象者の記録内容（グループ・項目・値）を一覧表示し、印刷プレビューから印刷します。
    /// </summary>
    public partial class PrintTaishoushaData : BaseForm
    {
        /// <summary>1ページに印刷する行数</summary>
        private const int RowsPerPage = 30;

        /// <summary>次に印刷する行</summary>
        private int printStartRow;

        public PrintTaishoushaData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 印刷する対象者のID
        /// </summary>
        public string TaishoushaID { get; set; }

        private void PrintTaishoushaData_Load(object sender, EventArgs e)
        {
            this.taishoushaIDLabel.Text = this.TaishoushaID;

            // 表示する項目だけを、グループ・回数・項目の表示順に並べる
            var rows = JissekiDataSet.Master.Jisseki
                .Where(x => x.TaishoushaID == this.TaishoushaID && !string.IsNullOrEmpty(x.ItemValue))
                .Select(x => new { Jisseki = x, Item = MasterDataSet.Master.ItemMaster.FindByItemID(x.ItemID) })
                .Where(x => x.Item != null && x.Item.ItemVisible && !x.Item.IsItemGroupNull())
                .OrderBy(x => x.Item.ItemGroup)
                .ThenBy(x => x.Jisseki.ItemSubNo)
                .ThenBy(x => x.Item["ItemOrder"] is int ? (int)x.Item["ItemOrder"] : 0)
                .ThenBy(x => x.Item.ItemID);

            foreach (var r in rows)
            {
                var grp = MasterDataSet.Master.ItemGroupMaster.FirstOrDefault(x => x.ItemGroup == r.Item.ItemGroup);
                string itemName = r.Item.ItemName;
                // 訪問支援(3)・チーム員会議(4)は繰り返し入力なので回数を付ける
                if (r.Item.ItemGroup == "3" || r.Item.ItemGroup == "4")
                {
                    itemName = string.Format("{0}（{1}回目）", itemName, r.Jisseki.ItemSubNo + 1);
                }
                this.assjkDataGridView1.Rows.Add(
                    grp != null ? grp.ItemGroupName : r.Item.ItemGroup,
                    itemName,
                    r.Jisseki.ItemValue);
            }
        }

        private void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                using (PreviewForm frm = new PreviewForm(this.printDocument1))
                {
                    this.printDocument1.DocumentName = string.Format("{0}[{1}]", this.titleLabel.Text, this.TaishoushaID);
                    frm.ShowDialog();
                }
            }
            catch (Exception)
            {
                MsgBox.ShowError("印刷処理中にエラーが発生しました。\r\nプリンターの設定を確認してください。");
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            this.printStartRow = 0;
        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle bounds = PrintUnit.SetPointUnit(sender, e);
            string fontName = "Meiryo UI";
            Font font = new Font(fontName, 12.0F);

            // 表題と対象者ID
            foreach (string s in new string[] {
                this.titleLabel.Text,
                string.Format("対象者ID: {0}", this.TaishoushaID) })
            {
                SizeF size = e.Graphics.MeasureString(s, font);
                e.Graphics.DrawString(s, font, Brushes.Black, new PointF(bounds.Left, bounds.Top));
                bounds.Inflate(0, -(int)size.Height);
                bounds.Offset(0, (int)size.Height);
            }

            // このページの行だけを表示状態にして印刷する
            int rowCount = this.assjkDataGridView1.Rows.Count;
            int endRow = Math.Min(this.printStartRow + RowsPerPage, rowCount);
            if (this.printStartRow < endRow)
            {
                this.assjkDataGridView1.CurrentCell = null;
                for (int i = 0; i < rowCount; i++)
                {
                    this.assjkDataGridView1.Rows[i].Visible = (this.printStartRow <= i && i < endRow);
                }
                Rectangle gridBounds = new Rectangle(
                    bounds.Left, bounds.Top, bounds.Width, bounds.Height / RowsPerPage * (endRow - this.printStartRow));
                this.assjkDataGridView1.Print(e, gridBounds, new Font(fontName, 9.0F));
                for (int i = 0; i < rowCount; i++)
                {
                    this.assjkDataGridView1.Rows[i].Visible = true;
                }
            }

            this.printStartRow = endRow;
            e.HasMorePages = this.printStartRow < rowCount;
        }
    }
}
