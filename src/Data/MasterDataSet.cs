using System;
using System.Data;
using System.Linq;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Data
{
    /// <summary>
    /// TEMPORARY skeleton with only the members JissekiDataSet calls (branch master-data has the real one).
    /// </summary>
    public partial class MasterDataSet : DataSet
    {
        public MasterDataSet()
        {
            DataSetName = "MasterDataSet";
            Tables.Add(new ItemMasterDataTable());
        }

        public ItemMasterDataTable ItemMaster { get { return (ItemMasterDataTable)Tables["ItemMaster"]; } }

        public static MasterDataSet Master { get; set; } = new MasterDataSet();

        public static int GetItemID(string itemGroup, string itemName)
        {
            var row = Master.ItemMaster.FirstOrDefault(x => !x.IsItemGroupNull() && x.ItemGroup == itemGroup && x.ItemName == itemName);
            return row == null ? -1 : row.ItemID;
        }

        public class ItemMasterDataTable : TypedTableBase<ItemMasterRow>
        {
            public ItemMasterDataTable()
            {
                TableName = "ItemMaster";
                PrimaryKey = new[] { Columns.Add("ItemID", typeof(int)) };
                Columns.Add("ItemName", typeof(string));
                Columns.Add("ItemGroup", typeof(string));
            }

            public int Count { get { return Rows.Count; } }
            public ItemMasterRow FindByItemID(int ItemID) { return (ItemMasterRow)Rows.Find(ItemID); }

            protected override DataTable CreateInstance() { return new ItemMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemMasterRow(builder); }
            protected override Type GetRowType() { return typeof(ItemMasterRow); }
        }

        public class ItemMasterRow : DataRow
        {
            internal ItemMasterRow(DataRowBuilder rb) : base(rb) { }

            public int ItemID { get { return (int)this["ItemID"]; } }
            public string ItemName { get { return (string)this["ItemName"]; } }
            public string ItemGroup { get { return (string)this["ItemGroup"]; } }
            public bool IsItemGroupNull() { return IsNull("ItemGroup"); }
        }
    }
}
