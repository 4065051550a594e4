using System;
using System.Data;
using System.IO;
using System.Xml;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Data
{
    /// <summary>
    /// 設定（Dir.AppDataPath の settings.xml）。初めて使うときに読み込む。
    /// </summary>
    public partial class SettingDataSet : DataSet
    {
        public SettingDataSet()
        {
            DataSetName = "SettingDataSet";
            Tables.Add(new SettingDataTable());
        }

        public SettingDataTable Setting { get { return (SettingDataTable)Tables["Setting"]; } }

        static SettingDataSet current;

        static SettingDataSet Current
        {
            get
            {
                if (current == null)
                {
                    var ds = new SettingDataSet();
                    ReadXmlIfExists(ds, FilePath);
                    current = ds;
                }
                return current;
            }
        }

        static string FilePath
        {
            get { return Path.Combine(Dir.AppDataPath, "settings.xml"); }
        }

        /// <summary>ファイルがあれば、外部の内容を取りに行かずに ds に読み込む</summary>
        internal static void ReadXmlIfExists(DataSet ds, string file)
        {
            if (File.Exists(file))
            {
                var readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (var reader = XmlReader.Create(file, readerSettings))
                {
                    ds.ReadXml(reader, XmlReadMode.IgnoreSchema);
                }
            }
        }

        static string GetValue(string key)
        {
            var row = Current.Setting.FindByItemKey(key);
            return row == null || row.IsItemValueNull() ? null : row.ItemValue;
        }

        static void SetValue(string key, string value)
        {
            var row = Current.Setting.FindByItemKey(key);
            if (row == null)
            {
                Current.Setting.AddSettingRow(key, value);
            }
            else
            {
                row.ItemValue = value;
            }
        }

        /// <summary>端末コード（チームID）。設定前は ""</summary>
        public static string AreaID
        {
            get { return GetValue("AreaID") ?? ""; }
            set { SetValue("AreaID", value ?? ""); }
        }

        /// <summary>運用年度（西暦）。未設定なら今日の年度</summary>
        public static int Nendo
        {
            get
            {
                int nendo;
                if (int.TryParse(GetValue("Nendo"), out nendo))
                {
                    return nendo;
                }
                var today = DateTime.Today;
                return today.Month < 4 ? today.Year - 1 : today.Year;
            }
            set { SetValue("Nendo", value.ToString()); }
        }

        /// <summary>端末以外（チーム・市町村・都道府県など）のIDなら統合モード</summary>
        public static bool IsTougouMode()
        {
            return TeamID.GetIDType(AreaID) != TeamIDType.Terminal;
        }

        /// <summary>settings.xml に保存する</summary>
        public static void Save()
        {
            Dir.CreateDirectoryR(Dir.AppDataPath);
            Current.WriteXml(FilePath);
        }

        public class SettingDataTable : TypedTableBase<SettingRow>
        {
            public SettingDataTable()
            {
                TableName = "Setting";
                PrimaryKey = new[] { Columns.Add("ItemKey", typeof(string)) };
                Columns.Add("ItemValue", typeof(string));
            }

            public int Count { get { return Rows.Count; } }
            public SettingRow this[int index] { get { return (SettingRow)Rows[index]; } }

            public SettingRow AddSettingRow(string ItemKey, string ItemValue)
            {
                var row = (SettingRow)NewRow();
                row.ItemArray = new object[] { ItemKey, ItemValue };
                Rows.Add(row);
                return row;
            }

            public SettingRow FindByItemKey(string ItemKey) { return (SettingRow)Rows.Find(ItemKey); }

            protected override DataTable CreateInstance() { return new SettingDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SettingRow(builder); }
            protected override Type GetRowType() { return typeof(SettingRow); }
        }

        public class SettingRow : DataRow
        {
            internal SettingRow(DataRowBuilder rb) : base(rb) { }

            public string ItemKey { get { return (string)this["ItemKey"]; } set { this["ItemKey"] = value; } }
            public string ItemValue { get { return (string)this["ItemValue"]; } set { this["ItemValue"] = value; } }
            public bool IsItemValueNull() { return IsNull("ItemValue"); }
        }
    }
}
