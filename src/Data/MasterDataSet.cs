/*
 * Loads the program's master tables from CSV files and exposes them as one lazily created shared
 * instance with typed tables and rows. The first read of Master builds a MasterDataSet, whose
 * constructor registers eleven typed tables, and then InitMasters fills each table from
 * Master\<TableName>.csv under the executable's folder. InitMasters also splits the item selection
 * rows into one table per ItemSubType and keeps them in a static dictionary. The generic table
 * base turns name/type pairs into columns and a primary key, and the row base wraps casts so that
 * reading a null cell raises StrongTypingException. The lookup helpers read Master, so they
 * trigger loading on first use.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Data
{
    /// <summary>
    /// マスタデータ（型付きデータセット）。内容は実行ファイルと同じ場所の Master\&lt;テーブル名&gt;.csv から読み込みます。
    /// </summary>
    public partial class MasterDataSet : DataSet
    {
        #region 静的メンバー
        /// <summary>
        /// Shared instance behind Master. It stays null until the first read or until code assigns
        /// it, and the getter reassigns it only while it is null.
        /// </summary>
        private static MasterDataSet master;
        /// <summary>
        /// One lock object serves both the lazy load in Master and InitMasters. Monitor locks are
        /// re-entrant, so the getter can call InitMasters while it already holds this lock.
        /// </summary>
        private static readonly object loadLock = new object();
        /// <summary>
        /// Selection tables keyed by ItemSubType. The dictionary object is created once and reused;
        /// InitMasters clears and refills it, so callers that keep a reference see the new contents
        /// after a reload.
        /// </summary>
        private static readonly Dictionary<string, ItemSelectionMasterDataTable> selectionMasters = new Dictionary<string, ItemSelectionMasterDataTable>();

        /// <summary>
        /// 共通のマスタ。最初に使われたときに読み込みます。
        /// </summary>
        public static MasterDataSet Master
        {
            // Double loading is prevented because the whole check-and-load runs under loadLock. A
            // second thread that asks during the first load waits and then gets the finished
            // instance.
            get
            {
                // 読込中の別スレッドからの参照を待たせる（二重読込の防止）
                lock (loadLock)
                {
                    if (master == null)
                    {
                        // The instance is built and filled in a local variable and published only
                        // after InitMasters returns. As a result, no reader ever gets a set whose
                        // tables are still being imported.
                        var ds = new MasterDataSet();
                        InitMasters(ds);
                        master = ds;
                    }
                    return master;
                }
            }
            // The setter replaces the shared instance without taking loadLock and leaves
            // selectionMasters as the last InitMasters call built it. Assigning null makes the
            // next read of Master load everything from CSV again.
            set { master = value; }
        }

        /// <summary>
        /// 項目サブタイプごとの選択肢
        /// </summary>
        public static Dictionary<string, ItemSelectionMasterDataTable> SelectionMasters
        {
            get
            {
                // Reading Master is done only for its side effect. The first access loads the
                // CSVs, and that load is what fills selectionMasters, so without it a caller could
                // get an empty dictionary.
                var m = Master;
                return selectionMasters;
            }
        }

        /// <summary>
        /// マスタCSVのフォルダ（実行ファイルの場所\Master）
        /// </summary>
        public static string MasterDirectory
        {
            // The folder is taken from the AppDomain base directory, not the current working
            // directory. It therefore stays the same no matter where the process was started from.
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Master"); }
        }

        /// <summary>
        /// 指定のデータセットにマスタCSVを読み込み、選択肢の一覧を作り直します。
        /// </summary>
        public static void InitMasters(MasterDataSet ds)
        {
            // The import order follows the order in which the constructor added the tables. Each
            // file name is the table's TableName plus ".csv", so renaming a table also changes
            // which file it reads.
            lock (loadLock)
            {
                foreach (DataTable table in ds.Tables)
                {
                    CSV.Import(Path.Combine(MasterDirectory, table.TableName + ".csv"), table, true);
                }

                // The dictionary is cleared before it is refilled, so subtypes from an earlier
                // load do not survive. It is static, so calling this on any MasterDataSet replaces
                // the shared lists, not just that set's lists.
                selectionMasters.Clear();
                // Rows are grouped by ItemSubType in table row order. For example, rows (A,x),
                // (A,y), (B,z) produce key A with two rows in that order and key B with one row.
                // Each group gets its own new table carrying the same composite key.
                foreach (ItemSelectionMasterRow row in ds.ItemSelectionMaster.Rows)
                {
                    ItemSelectionMasterDataTable table;
                    if (!selectionMasters.TryGetValue(row.ItemSubType, out table))
                    {
                        table = new ItemSelectionMasterDataTable();
                        selectionMasters.Add(row.ItemSubType, table);
                    }
                    // ImportRow copies the row into the per-subtype table, because a DataRow
                    // cannot belong to two tables. The copies are separate from the rows in
                    // ds.ItemSelectionMaster afterwards.
                    table.ImportRow(row);
                }
            }
        }

        /// <summary>
        /// 項目グループと項目名から項目IDを取得します。見つからなければ -1 を返します。
        /// </summary>
        public static int GetItemID(string itemGroup, string itemName)
        {
            // The lookup is a linear scan in row order, and the first match wins. String
            // comparison uses ==, which is ordinal and case-sensitive.
            foreach (ItemMasterRow row in Master.ItemMaster.Rows)
            {
                // The null check comes first so that Get<string> never reads a DBNull group.
                // Because of &&, ItemName is read only on rows whose group already matches.
                if (!row.IsItemGroupNull() && row.ItemGroup == itemGroup && row.ItemName == itemName)
                {
                    return row.ItemID;
                }
            }
            // The method returns -1 when nothing matches, including when the table has no rows.
            return -1;
        }

        /// <summary>
        /// 項目グループ名
        /// </summary>
        public static class ItemGroupNameList
        {
            /// <summary>
            /// 項目グループで絞り込む RowFilter 文字列を返します。
            /// </summary>
            public static string GetItemGroupFilterString(string itemGroup)
            {
                // Single quotes are doubled so the value stays one string literal in a DataView
                // RowFilter expression. For example, a'b becomes ItemGroup='a''b'. A null
                // itemGroup throws on Replace.
                return string.Format("ItemGroup='{0}'", itemGroup.Replace("'", "''"));
            }
        }
        #endregion

        #region データセット
        /// <summary>
        /// The set starts with no rows. Each table's TableName is used both by the typed properties
        /// below and by InitMasters to find that table's CSV file.
        /// </summary>
        public MasterDataSet()
        {
            DataSetName = "MasterDataSet";
            // The order of these Add calls is the order in which InitMasters imports the CSV
            // files.
            Tables.Add(new ItemGroupMasterDataTable());
            Tables.Add(new ItemMasterDataTable());
            Tables.Add(new ItemSelectionMasterDataTable());
            Tables.Add(new QuestionsMasterDataTable());
            Tables.Add(new QuestionsAnswerMasterDataTable());
            Tables.Add(new MonsinMasterForDisplayDataTable());
            Tables.Add(new ShokushuMasterDataTable());
            Tables.Add(new TeamGeppouItemMasterDataTable());
            Tables.Add(new TeamBasicItemMasterDataTable());
            Tables.Add(new TeamReportMasterDataTable());
            Tables.Add(new TeamReportValueRangeMasterDataTable());
        }

        /// <summary>
        /// Each property finds its table by name and casts it. Renaming a table in its constructor
        /// without changing the string here makes the lookup return null.
        /// </summary>
        public ItemGroupMasterDataTable ItemGroupMaster { get { return (ItemGroupMasterDataTable)Tables["ItemGroupMaster"]; } }
        public ItemMasterDataTable ItemMaster { get { return (ItemMasterDataTable)Tables["ItemMaster"]; } }
        public ItemSelectionMasterDataTable ItemSelectionMaster { get { return (ItemSelectionMasterDataTable)Tables["ItemSelectionMaster"]; } }
        public QuestionsMasterDataTable QuestionsMaster { get { return (QuestionsMasterDataTable)Tables["QuestionsMaster"]; } }
        public QuestionsAnswerMasterDataTable QuestionsAnswerMaster { get { return (QuestionsAnswerMasterDataTable)Tables["QuestionsAnswerMaster"]; } }
        public MonsinMasterForDisplayDataTable MonsinMasterForDisplay { get { return (MonsinMasterForDisplayDataTable)Tables["MonsinMasterForDisplay"]; } }
        public ShokushuMasterDataTable ShokushuMaster { get { return (ShokushuMasterDataTable)Tables["ShokushuMaster"]; } }
        public TeamGeppouItemMasterDataTable TeamGeppouItemMaster { get { return (TeamGeppouItemMasterDataTable)Tables["TeamGeppouItemMaster"]; } }
        public TeamBasicItemMasterDataTable TeamBasicItemMaster { get { return (TeamBasicItemMasterDataTable)Tables["TeamBasicItemMaster"]; } }
        public TeamReportMasterDataTable TeamReportMaster { get { return (TeamReportMasterDataTable)Tables["TeamReportMaster"]; } }
        public TeamReportValueRangeMasterDataTable TeamReportValueRangeMaster { get { return (TeamReportValueRangeMasterDataTable)Tables["TeamReportValueRangeMaster"]; } }
        #endregion

        #region テーブル・行の共通部分
        /// <summary>
        /// 型付きテーブルの共通部分（列の定義、件数、インデクサー）
        /// </summary>
        public abstract class MasterDataTable<TRow> : TypedTableBase<TRow> where TRow : DataRow
        {
            /// <summary>
            /// The columns argument must alternate a name string and a Type. For example, ("ID",
            /// typeof(int), "Name", typeof(string)) gives two columns. An odd count or swapped
            /// positions throws during construction.
            /// </summary>
            protected MasterDataTable(string tableName, string[] keys, params object[] columns)
            {
                TableName = tableName;
                // Column and key setup happens inside BeginInit/EndInit, so the table is finished
                // initializing only once the primary key is set.
                BeginInit();
                // columns: 列名, 型 の組
                for (int i = 0; i < columns.Length; i += 2)
                {
                    Columns.Add((string)columns[i], (Type)columns[i + 1]);
                }
                // Every key name must be one of the columns added above. Setting PrimaryKey adds a
                // unique constraint over the key columns together and makes those columns
                // non-nullable.
                var pk = new DataColumn[keys.Length];
                for (int i = 0; i < keys.Length; i++)
                {
                    pk[i] = Columns[keys[i]];
                }
                PrimaryKey = pk;
                EndInit();
            }

            /// <summary>
            /// The row count is returned directly, so an empty table gives 0.
            /// </summary>
            public int Count { get { return Rows.Count; } }

            /// <summary>
            /// The typed indexer only casts; an index outside 0..Count-1 throws from Rows.
            /// </summary>
            public TRow this[int index] { get { return (TRow)Rows[index]; } }

            /// <summary>
            /// This tells DataTable which row class to expect. NewRowFromBuilder in each subclass
            /// creates the actual instance.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
        }

        /// <summary>
        /// 型付き行の共通部分
        /// </summary>
        public abstract class MasterDataRow : DataRow
        {
            protected MasterDataRow(DataRowBuilder rb) : base(rb)
            {
            }

            /// <summary>
            /// The cast is an unboxing, so T must match the column's stored type exactly. For
            /// example, Get&lt;decimal&gt; on a decimal column works, but a DBNull cell fails the
            /// cast.
            /// </summary>
            protected T Get<T>(string columnName)
            {
                try
                {
                    return (T)this[columnName];
                }
                catch (InvalidCastException e)
                {
                    // The InvalidCastException is rewrapped with the table and column names and
                    // kept as the inner exception. Callers check the matching Is...Null method
                    // first when a column can be empty.
                    throw new StrongTypingException(string.Format("テーブル '{0}' にある列 '{1}' の値は DBNull です。", Table.TableName, columnName), e);
                }
            }

            protected void SetNull(string columnName)
            {
                // Null is written as DBNull.Value because DataRow stores missing values that way,
                // and IsNull checks for it.
                this[columnName] = DBNull.Value;
            }
        }
        #endregion

        #region ItemGroupMaster
        /// <summary>
        /// The table is keyed by ItemGroup alone, so each group appears at most once.
        /// </summary>
        public class ItemGroupMasterDataTable : MasterDataTable<ItemGroupMasterRow>
        {
            public ItemGroupMasterDataTable()
                : base("ItemGroupMaster", new[] { "ItemGroup" },
                      "ItemGroup", typeof(string), "ItemGroupName", typeof(string))
            {
            }
            /// <summary>
            /// CreateInstance returns the typed table so that DataTable operations which make a new
            /// table, such as Clone, keep the subclass type.
            /// </summary>
            protected override DataTable CreateInstance() { return new ItemGroupMasterDataTable(); }
            /// <summary>
            /// This makes every row added to the table an ItemGroupMasterRow, which the base
            /// indexer's cast relies on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemGroupMasterRow(builder); }
        }

        public class ItemGroupMasterRow : MasterDataRow
        {
            internal ItemGroupMasterRow(DataRowBuilder rb) : base(rb) { }
            public string ItemGroup { get { return Get<string>("ItemGroup"); } }
            public string ItemGroupName { get { return Get<string>("ItemGroupName"); } }
        }
        #endregion

        #region ItemMaster
        public class ItemMasterDataTable : MasterDataTable<ItemMasterRow>
        {
            /// <summary>
            /// ItemID is the sole key, so FindByItemID can use Rows.Find. ItemVisible is a bool and
            /// ItemSpan and ItemCount are ints, so their CSV text must convert to those types.
            /// </summary>
            public ItemMasterDataTable()
                : base("ItemMaster", new[] { "ItemID" },
                      "ItemID", typeof(int), "ItemName", typeof(string), "ItemFullName", typeof(string),
                      "ItemGroup", typeof(string), "ItemOrder", typeof(int), "ItemType", typeof(string),
                      "ItemSubType", typeof(string), "ItemVisible", typeof(bool), "ItemSpan", typeof(int),
                      "ItemCount", typeof(int), "ItemRemarks", typeof(string), "ImportEvent", typeof(string),
                      "SelectionEvent", typeof(string))
            {
            }
            protected override DataTable CreateInstance() { return new ItemMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemMasterRow(builder); }

            public ItemMasterRow FindByItemID(int itemID)
            {
                // Rows.Find searches by primary key and returns null when no row has that ID.
                // Callers check the result before reading its properties.
                return (ItemMasterRow)Rows.Find(itemID);
            }
        }

        public class ItemMasterRow : MasterDataRow
        {
            internal ItemMasterRow(DataRowBuilder rb) : base(rb) { }
            public int ItemID { get { return Get<int>("ItemID"); } }
            public string ItemName { get { return Get<string>("ItemName"); } }
            public string ItemFullName { get { return Get<string>("ItemFullName"); } }
            public string ItemGroup { get { return Get<string>("ItemGroup"); } }
            /// <summary>
            /// This is the only null check on the row. The other getters throw
            /// StrongTypingException when their cell is empty.
            /// </summary>
            public bool IsItemGroupNull() { return IsNull("ItemGroup"); }
            public string ItemType { get { return Get<string>("ItemType"); } }
            public string ItemSubType { get { return Get<string>("ItemSubType"); } }
            public bool ItemVisible { get { return Get<bool>("ItemVisible"); } }
            public int ItemSpan { get { return Get<int>("ItemSpan"); } }
            public int ItemCount { get { return Get<int>("ItemCount"); } }
            public string ItemRemarks { get { return Get<string>("ItemRemarks"); } }
            public string ImportEvent { get { return Get<string>("ImportEvent"); } }
            public string SelectionEvent { get { return Get<string>("SelectionEvent"); } }
        }
        #endregion

        #region ItemSelectionMaster
        public class ItemSelectionMasterDataTable : MasterDataTable<ItemSelectionMasterRow>
        {
            /// <summary>
            /// The key is ItemSubType and SelectionValue together, so one value may appear under
            /// many subtypes but only once within a subtype. The per-subtype tables built in
            /// InitMasters reuse this key.
            /// </summary>
            public ItemSelectionMasterDataTable()
                : base("ItemSelectionMaster", new[] { "ItemSubType", "SelectionValue" },
                      "ItemSubType", typeof(string), "SelectionOrder", typeof(int), "SelectionValue", typeof(string),
                      "SelectionTextForReport", typeof(string), "OldVersionSelectionValue", typeof(string))
            {
            }
            protected override DataTable CreateInstance() { return new ItemSelectionMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ItemSelectionMasterRow(builder); }
        }

        public class ItemSelectionMasterRow : MasterDataRow
        {
            internal ItemSelectionMasterRow(DataRowBuilder rb) : base(rb) { }
            public string ItemSubType { get { return Get<string>("ItemSubType"); } }
            public string SelectionValue { get { return Get<string>("SelectionValue"); } }
            /// <summary>
            /// This getter throws when the cell is empty, and the row offers no null check for it.
            /// </summary>
            public string OldVersionSelectionValue { get { return Get<string>("OldVersionSelectionValue"); } }
        }
        #endregion

        #region QuestionsMaster
        public class QuestionsMasterDataTable : MasterDataTable<QuestionsMasterRow>
        {
            public QuestionsMasterDataTable()
                : base("QuestionsMaster", new[] { "QuestionsType", "QuestionNo" },
                      "QuestionsType", typeof(string), "QuestionNo", typeof(int), "Question", typeof(string),
                      "AnswerType", typeof(int))
            {
            }
            protected override DataTable CreateInstance() { return new QuestionsMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new QuestionsMasterRow(builder); }
        }

        public class QuestionsMasterRow : MasterDataRow
        {
            internal QuestionsMasterRow(DataRowBuilder rb) : base(rb) { }
            public string QuestionsType { get { return Get<string>("QuestionsType"); } }
            /// <summary>
            /// AnswerType is the link to QuestionsAnswerMaster, whose key begins with the same
            /// column.
            /// </summary>
            public int AnswerType { get { return Get<int>("AnswerType"); } }
        }
        #endregion

        #region QuestionsAnswerMaster
        public class QuestionsAnswerMasterDataTable : MasterDataTable<QuestionsAnswerMasterRow>
        {
            public QuestionsAnswerMasterDataTable()
                : base("QuestionsAnswerMaster", new[] { "AnswerType", "AnswerPts" },
                      "AnswerType", typeof(int), "AnswerPts", typeof(decimal), "AnswerText", typeof(string))
            {
            }
            protected override DataTable CreateInstance() { return new QuestionsAnswerMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new QuestionsAnswerMasterRow(builder); }
        }

        public class QuestionsAnswerMasterRow : MasterDataRow
        {
            internal QuestionsAnswerMasterRow(DataRowBuilder rb) : base(rb) { }
            public decimal AnswerPts { get { return Get<decimal>("AnswerPts"); } }
        }
        #endregion

        #region MonsinMasterForDisplay
        /// <summary>
        /// 調査票入力画面の表の列構成（行は持たない）
        /// </summary>
        public class MonsinMasterForDisplayDataTable : MasterDataTable<MonsinMasterForDisplayRow>
        {
            /// <summary>
            /// The table is still imported by InitMasters like every other table, so a
            /// MonsinMasterForDisplay.csv file is read if present.
            /// </summary>
            public MonsinMasterForDisplayDataTable()
                : base("MonsinMasterForDisplay", new[] { "QuestionNo" },
                      "QuestionNo", typeof(int), "Question", typeof(string),
                      "QuestionGroup1", typeof(string), "QuestionGroup2", typeof(string))
            {
            }
            protected override DataTable CreateInstance() { return new MonsinMasterForDisplayDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MonsinMasterForDisplayRow(builder); }
        }

        public class MonsinMasterForDisplayRow : MasterDataRow
        {
            internal MonsinMasterForDisplayRow(DataRowBuilder rb) : base(rb) { }
        }
        #endregion

        #region ShokushuMaster
        public class ShokushuMasterDataTable : MasterDataTable<ShokushuMasterRow>
        {
            public ShokushuMasterDataTable()
                : base("ShokushuMaster", new[] { "ShokushuName" },
                      "ShokushuName", typeof(string), "ShokushuTanka", typeof(decimal),
                      "ShokushuTankaTani", typeof(string), "ShokushuBikou", typeof(string))
            {
            }
            protected override DataTable CreateInstance() { return new ShokushuMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ShokushuMasterRow(builder); }
        }

        public class ShokushuMasterRow : MasterDataRow
        {
            internal ShokushuMasterRow(DataRowBuilder rb) : base(rb) { }
            public string ShokushuName { get { return Get<string>("ShokushuName"); } }
            /// <summary>
            /// Unlike most rows here, this one is writable. Setting the value stores the decimal
            /// directly, and SetShokushuTankaNull clears it. Readers check IsShokushuTankaNull
            /// before the getter to avoid StrongTypingException.
            /// </summary>
            public decimal ShokushuTanka { get { return Get<decimal>("ShokushuTanka"); } set { this["ShokushuTanka"] = value; } }
            public bool IsShokushuTankaNull() { return IsNull("ShokushuTanka"); }
            public void SetShokushuTankaNull() { SetNull("ShokushuTanka"); }
            /// <summary>
            /// The setter stores the string as given; the SetShokushuBikouNull method below it is
            /// how the cell is cleared to DBNull.
            /// </summary>
            public string ShokushuBikou { get { return Get<string>("ShokushuBikou"); } set { this["ShokushuBikou"] = value; } }
            public bool IsShokushuBikouNull() { return IsNull("ShokushuBikou"); }
            public void SetShokushuBikouNull() { SetNull("ShokushuBikou"); }
        }
        #endregion

        #region TeamGeppouItemMaster
        public class TeamGeppouItemMasterDataTable : MasterDataTable<TeamGeppouItemMasterRow>
        {
            public TeamGeppouItemMasterDataTable()
                : base("TeamGeppouItemMaster", new[] { "ItemName" },
                      "ItemName", typeof(string), "ItemBackColor", typeof(string), "ItemCalc", typeof(bool),
                      "ItemRemarks", typeof(string))
            {
            }
            protected override DataTable CreateInstance() { return new TeamGeppouItemMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TeamGeppouItemMasterRow(builder); }
        }

        public class TeamGeppouItemMasterRow : MasterDataRow
        {
            internal TeamGeppouItemMasterRow(DataRowBuilder rb) : base(rb) { }
            public string ItemName { get { return Get<string>("ItemName"); } }
        }
        #endregion

        #region TeamBasicItemMaster
        public class TeamBasicItemMasterDataTable : MasterDataTable<TeamBasicItemMasterRow>
        {
            public TeamBasicItemMasterDataTable()
                : base("TeamBasicItemMaster", new[] { "ItemID" }, "ItemID", typeof(int))
            {
            }
            protected override DataTable CreateInstance() { return new TeamBasicItemMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TeamBasicItemMasterRow(builder); }
        }

        public class TeamBasicItemMasterRow : MasterDataRow
        {
            internal TeamBasicItemMasterRow(DataRowBuilder rb) : base(rb) { }
        }
        #endregion

        #region TeamReportMaster
        public class TeamReportMasterDataTable : MasterDataTable<TeamReportMasterRow>
        {
            public TeamReportMasterDataTable()
                : base("TeamReportMaster", new[] { "ItemID" },
                      "ItemID", typeof(int), "ItemGroup", typeof(string), "ItemNo", typeof(int),
                      "ItemName", typeof(string), "ShuukeiType", typeof(string), "Unit", typeof(string),
                      "PercentType", typeof(string), "PercentItemID", typeof(int), "PopulationFilter", typeof(string),
                      "SourceItemType1", typeof(string),
                      "SourceItemID1", typeof(int), "SourceItemSubNo1", typeof(int), "SourceItemValue1", typeof(string),
                      "SourceItemID2", typeof(int), "SourceItemSubNo2", typeof(int), "SourceItemValue2", typeof(string),
                      "SourceItemID3", typeof(int), "SourceItemSubNo3", typeof(int))
            {
            }
            protected override DataTable CreateInstance() { return new TeamReportMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TeamReportMasterRow(builder); }
        }

        public class TeamReportMasterRow : MasterDataRow
        {
            internal TeamReportMasterRow(DataRowBuilder rb) : base(rb) { }
            public int ItemID { get { return Get<int>("ItemID"); } }
            public string ShuukeiType { get { return Get<string>("ShuukeiType"); } }
            public string Unit { get { return Get<string>("Unit"); } }
            public string PercentType { get { return Get<string>("PercentType"); } }
            public int PercentItemID { get { return Get<int>("PercentItemID"); } }
            public string PopulationFilter { get { return Get<string>("PopulationFilter"); } }
            /// <summary>
            /// A null PopulationFilter is told apart from an empty string only through this check.
            /// The getter itself throws on null.
            /// </summary>
            public bool IsPopulationFilterNull() { return IsNull("PopulationFilter"); }
            public string SourceItemType1 { get { return Get<string>("SourceItemType1"); } }
            public bool IsSourceItemType1Null() { return IsNull("SourceItemType1"); }
            /// <summary>
            /// The source ID and SubNo getters throw on DBNull, so each has its own Is...Null check
            /// to call first.
            /// </summary>
            public int SourceItemID1 { get { return Get<int>("SourceItemID1"); } }
            public bool IsSourceItemID1Null() { return IsNull("SourceItemID1"); }
            public int SourceItemID2 { get { return Get<int>("SourceItemID2"); } }
            public bool IsSourceItemID2Null() { return IsNull("SourceItemID2"); }
            public int SourceItemID3 { get { return Get<int>("SourceItemID3"); } }
            public bool IsSourceItemID3Null() { return IsNull("SourceItemID3"); }
            public int SourceItemSubNo1 { get { return Get<int>("SourceItemSubNo1"); } }
            public bool IsSourceItemSubNo1Null() { return IsNull("SourceItemSubNo1"); }
            public int SourceItemSubNo2 { get { return Get<int>("SourceItemSubNo2"); } }
            public bool IsSourceItemSubNo2Null() { return IsNull("SourceItemSubNo2"); }
            public int SourceItemSubNo3 { get { return Get<int>("SourceItemSubNo3"); } }
            public bool IsSourceItemSubNo3Null() { return IsNull("SourceItemSubNo3"); }
            /// <summary>
            /// The value getters and Unit, ShuukeiType, PercentType and PercentItemID have no null
            /// check and throw when their cell is empty.
            /// </summary>
            public string SourceItemValue1 { get { return Get<string>("SourceItemValue1"); } }
            public string SourceItemValue2 { get { return Get<string>("SourceItemValue2"); } }
        }
        #endregion

        #region TeamReportValueRangeMaster
        public class TeamReportValueRangeMasterDataTable : MasterDataTable<TeamReportValueRangeMasterRow>
        {
            public TeamReportValueRangeMasterDataTable()
                : base("TeamReportValueRangeMaster", new[] { "ItemID", "ItemRangeOrder" },
                      "ItemID", typeof(int), "ItemRangeOrder", typeof(int), "ItemRangeText", typeof(string),
                      "MinValue", typeof(decimal), "MaxValue", typeof(decimal))
            {
            }
            protected override DataTable CreateInstance() { return new TeamReportValueRangeMasterDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TeamReportValueRangeMasterRow(builder); }
        }

        public class TeamReportValueRangeMasterRow : MasterDataRow
        {
            internal TeamReportValueRangeMasterRow(DataRowBuilder rb) : base(rb) { }
            public string ItemRangeText { get { return Get<string>("ItemRangeText"); } }
            /// <summary>
            /// Either bound may be DBNull. Callers check IsMinValueNull or IsMaxValueNull before
            /// reading, because the getter throws on a null bound.
            /// </summary>
            public decimal MinValue { get { return Get<decimal>("MinValue"); } }
            public bool IsMinValueNull() { return IsNull("MinValue"); }
            public decimal MaxValue { get { return Get<decimal>("MaxValue"); } }
            public bool IsMaxValueNull() { return IsNull("MaxValue"); }
        }
        #endregion
    }
}
