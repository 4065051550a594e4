using System;
using System.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Data
{
    /// <summary>
    /// チーム情報のCSV出力用の表。見出しは列の Caption。
    /// </summary>
    public partial class TeamDataSet : DataSet
    {
        public TeamDataSet()
        {
            DataSetName = "TeamDataSet";
            Tables.Add(new TeamForCSVExportDataTable());
        }

        public TeamForCSVExportDataTable TeamForCSVExport { get { return (TeamForCSVExportDataTable)Tables["TeamForCSVExport"]; } }

        public class TeamForCSVExportDataTable : TypedTableBase<TeamForCSVExportRow>
        {
            public TeamForCSVExportDataTable()
            {
                TableName = "TeamForCSVExport";
                Columns.Add("TeamID", typeof(string)).Caption = "チームID";
                Columns.Add("ItemSubNo", typeof(int)).Caption = "年度・年月";
                Columns.Add("ItemGroup", typeof(string)).Caption = "項目グループ";
                Columns.Add("ItemID", typeof(int)).Caption = "項目ID";
                Columns.Add("ItemName", typeof(string)).Caption = "項目名";
                Columns.Add("ItemValue", typeof(string)).Caption = "値";
            }

            public int Count { get { return Rows.Count; } }
            public TeamForCSVExportRow this[int index] { get { return (TeamForCSVExportRow)Rows[index]; } }

            public TeamForCSVExportRow AddTeamForCSVExportRow(string TeamID, int ItemSubNo, string ItemGroup, int ItemID, string ItemName, string ItemValue)
            {
                var row = (TeamForCSVExportRow)NewRow();
                row.ItemArray = new object[] { TeamID, ItemSubNo, ItemGroup, ItemID, ItemName, ItemValue };
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance() { return new TeamForCSVExportDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TeamForCSVExportRow(builder); }
            protected override Type GetRowType() { return typeof(TeamForCSVExportRow); }
        }

        public class TeamForCSVExportRow : DataRow
        {
            internal TeamForCSVExportRow(DataRowBuilder rb) : base(rb) { }
        }
    }
}
