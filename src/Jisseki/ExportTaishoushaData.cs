using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    /// <summary>
    /// 全ての対象者の記録内容を一覧表示し、Shift_JISのCSVファイルに保存します。
    /// </summary>
    public partial class ExportTaishoushaData : BaseForm
    {
        public ExportTaishoushaData()
        {
            InitializeComponent();
        }

        private void ExportTaishoushaData_Load(object sender, EventArgs e)
        {
            DataTable table = new DataTable("対象者情報");
            table.Columns.Add("対象者ID", typeof(string));
            table.Columns.Add("グループ", typeof(string));
            table.Columns.Add("項目ID", typeof(int));
            table.Columns.Add("項目", typeof(string));
            table.Columns.Add("枝番", typeof(int));
            table.Columns.Add("値", typeof(string));

            // チーム情報の行と値のない行は除き、対象者・グループ・枝番・項目の表示順に並べる
            var rows = JissekiDataSet.Master.Jisseki
                .Where(x => !TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID) && !string.IsNullOrEmpty(x.ItemValue))
                .Select(x => new { Jisseki = x, Item = MasterDataSet.Master.ItemMaster.FindByItemID(x.ItemID) })
                .OrderBy(x => x.Jisseki.TaishoushaID)
                .ThenBy(x => x.Item == null || x.Item.IsItemGroupNull() ? "" : x.Item.ItemGroup)
                .ThenBy(x => x.Jisseki.ItemSubNo)
                .ThenBy(x => x.Item != null && x.Item["ItemOrder"] is int ? (int)x.Item["ItemOrder"] : 0)
                .ThenBy(x => x.Jisseki.ItemID);

            foreach (var r in rows)
            {
                string group = r.Item == null || r.Item.IsItemGroupNull() ? "" : r.Item.ItemGroup;
                var grp = MasterDataSet.Master.ItemGroupMaster.FirstOrDefault(x => x.ItemGroup == group);
                table.Rows.Add(
                    r.Jisseki.TaishoushaID,
                    grp != null ? grp.ItemGroupName : group,
                    r.Jisseki.ItemID,
                    r.Item != null ? r.Item.ItemName : "",
                    r.Jisseki.ItemSubNo,
                    r.Jisseki.ItemValue);
            }

            this.dataGridView1.DataSource = new DataView(table);
        }

        private void saveButton_Click(object sender, EventArgs e)
        {
            // 例: 端末コード 13101012 で 3月7日なら "taishousha[13101012]-0307"
            this.saveFileDialog1.FileName = string.Format(
                "taishousha[{0}]-{1:MMdd}",
                SettingDataSet.AreaID,
                DateTime.Today);
            this.saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            switch (this.saveFileDialog1.ShowDialog())
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    try
                    {
                        CSV.ExportAsSJIS(this.saveFileDialog1.FileName, this.dataGridView1);
                        MsgBox.ShowInfo("保存しました。");
                    }
                    catch (Exception ex)
                    {
                        MsgBox.ShowError(ex.Message);
                    }
                    break;
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
