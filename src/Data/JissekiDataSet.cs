/*
 * Holds the working data: Jisseki stores one string value per subject ID, item ID and sub-number,
 * and MonsinJisseki stores questionnaire answers. Taishousha is a per-subject summary that is
 * rebuilt from Jisseki rather than saved. InitMaster decrypts the data file into the static Master
 * and then builds the summary with FillTaishousha. SaveJisseki copies only Jisseki and
 * MonsinJisseki and writes them as salt, IV and AES-encrypted gzipped XML, with the key derived
 * from SettingDataSet.AreaID at the time of the call. Static helpers read, write and delete values
 * by key, and team-information IDs are kept out of the summary and handled by the team methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Data
{
    /// <summary>
    /// 実績データ（対象者×項目×繰り返しの値、問診回答）と、それから作る対象者一覧。
    /// ファイルには Jisseki と MonsinJisseki の XML を AES で暗号化して保存する。
    /// </summary>
    public partial class JissekiDataSet : DataSet
    {
        /// <summary>項目ID（ItemMaster の ItemID と同じ値）</summary>
        public enum JissekiItemID
        {
            /// <summary>
            /// These numbers are stored as they are in the ItemID column, so changing one would
            /// detach rows already saved under it.
            /// </summary>
            Created = 1,
            LastUpdatedAt = 2,
            OldTaishoushaID = 3,
            ShuukeiTaishousha = 4,
            Memo = 5,
            HoumonHiduke = 22,
            HoumonShoyouJikan = 23,
            HoumonTantouShokushu = 24,
            HoumonTantouShokushu2 = 25,
            HoumonTantouShokushu3 = 26,
            HoumonTantouShokushu4 = 27,
            KaigiHiduke = 35,
            KaigiShoyouJikan = 36,
            Hiyou = 70,
            TankaNendo = 71,
            MonsinDASC = 80,
            MonsinDASCHaikai = 81,
            MonsinDASCShuuryouji = 82,
            MonsinDASCHaikaiShuuryouji = 83,
            MonsinDBD13 = 84,
            MonsinDBD13Shuuryouji = 85,
            MonsinZarit8 = 86,
            MonsinZarit8Shuuryouji = 87,
            TeamHiyouHeikin = 4001,
        }

        /// <summary>引継（"あり" で引継済み）</summary>
        const int HikitsugiItemID = 49;
        /// <summary>ケースの年度</summary>
        internal const int NendoItemID = 701;

        /// <summary>
        /// The table names set in each table constructor are what the typed accessors look up and
        /// what ReadXml matches elements against.
        /// </summary>
        public JissekiDataSet()
        {
            DataSetName = "JissekiDataSet";
            Tables.Add(new JissekiDataTable());
            Tables.Add(new MonsinJissekiDataTable());
            Tables.Add(new TaishoushaDataTable());
        }

        public JissekiDataTable Jisseki { get { return (JissekiDataTable)Tables["Jisseki"]; } }
        public MonsinJissekiDataTable MonsinJisseki { get { return (MonsinJissekiDataTable)Tables["MonsinJisseki"]; } }
        public TaishoushaDataTable Taishousha { get { return (TaishoushaDataTable)Tables["Taishousha"]; } }

        #region 読込・保存

        /// <summary>実行中のデータ</summary>
        public static JissekiDataSet Master { get; set; } = new JissekiDataSet();

        public class JissekiDataEventArgs : EventArgs
        {
            public string Message { get; set; }
        }

        /// <summary>読込の進行状況（別スレッドから発生する）</summary>
        public event EventHandler<JissekiDataEventArgs> DataLoadingStatusChanged;

        /// <summary>
        /// Copying the delegate first means a handler removed between the null check and the call
        /// cannot cause a null call. Handlers run on whichever thread calls InitMaster.
        /// </summary>
        void OnDataLoadingStatusChanged(string message)
        {
            var h = DataLoadingStatusChanged;
            if (h != null) h(this, new JissekiDataEventArgs { Message = message });
        }

        static string DataFilePath
        {
            get { return Path.Combine(Dir.JissekiDataDirectory, Dir.DataFileName); }
        }

        /// <summary>
        /// 自端末のデータファイルを Master に読み込み、対象者一覧を作る。ファイルがなければ空のまま。
        /// </summary>
        public static void InitMaster()
        {
            var ds = Master;
            ds.OnDataLoadingStatusChanged("ファイル読み込み中...");
            // With no file, nothing is read and Jisseki keeps what Master already holds. After a
            // failed read, LoadJisseki has already emptied every table.
            if (File.Exists(DataFilePath) && !LoadJisseki(SettingDataSet.AreaID, ds, DataFilePath))
            {
                ds.OnDataLoadingStatusChanged("データファイルを読み込めませんでした。");
            }
            ds.OnDataLoadingStatusChanged("対象者情報抽出中...");
            // The summary is emptied before refilling because FillTaishousha adds a row per ID,
            // and a second row with the same ID would break the primary key.
            ds.Taishousha.Clear();
            FillTaishousha(ds.Jisseki, ds.Taishousha);
            // Accepting marks the rebuilt rows as unchanged, so later change tracking on the
            // summary starts from this point.
            ds.Taishousha.AcceptChanges();
            ds.OnDataLoadingStatusChanged("読み込み完了");
        }

        /// <summary>
        /// Parameters of the key derivation. Changing either one makes existing files unreadable,
        /// since LoadJisseki uses the same constants to rebuild the key.
        /// </summary>
        const int KeyIterations = 10000;
        const int SaltLength = 16;

        static byte[] GetKey(string areaID, byte[] salt)
        {
            // This is PBKDF2 via Rfc2898DeriveBytes: the same area ID and salt always give the
            // same key, and 32 bytes select AES-256.
            using (var kdf = new Rfc2898DeriveBytes(UserInfo.GetPasswordForAreaID(areaID), salt, KeyIterations))
            {
                return kdf.GetBytes(32);
            }
        }

        /// <summary>
        /// areaID の鍵でファイルを復号して ds の Jisseki・MonsinJisseki に読み込む。
        /// ID が違う、ファイルが壊れているなどで読めなければ ds を空にして false。
        /// </summary>
        public static bool LoadJisseki(string areaID, JissekiDataSet ds, string file)
        {
            // File layout read here: a 16-byte salt, then an IV of BlockSize/8 bytes (16 for AES),
            // then the encrypted gzip stream of the XML.
            try
            {
                using (var fs = File.OpenRead(file))
                using (var aes = Aes.Create())
                {
                    var salt = ReadBytes(fs, SaltLength);
                    var iv = ReadBytes(fs, aes.BlockSize / 8);
                    // Key and IV must be set before CreateDecryptor, which takes them at that
                    // moment.
                    aes.Key = GetKey(areaID, salt);
                    aes.IV = iv;
                    using (var cs = new CryptoStream(fs, aes.CreateDecryptor(), CryptoStreamMode.Read))
                    using (var gz = new GZipStream(cs, CompressionMode.Decompress))
                    {
                        // IgnoreSchema reads only into the tables the constructor defined, so
                        // elements that match no table are discarded rather than creating new
                        // tables.
                        ds.ReadXml(gz, XmlReadMode.IgnoreSchema);
                    }
                }
                // Loaded rows become Unchanged, so a later RejectChanges returns to the file's
                // content rather than to an empty set.
                ds.AcceptChanges();
                return true;
            }
            catch (Exception)
            {
                // Clear removes rows from all three tables, including any read before the failure,
                // so the caller never works on a partial load.
                ds.Clear();
                return false;
            }
        }

        static byte[] ReadBytes(Stream s, int length)
        {
            var b = new byte[length];
            // One Read call must return the full count. A file shorter than the header, for
            // example 10 bytes when 16 bytes of salt are needed, throws InvalidDataException,
            // which LoadJisseki catches and turns into false.
            if (s.Read(b, 0, length) != length) throw new InvalidDataException();
            return b;
        }

        /// <summary>Master の全データを自端末の鍵でデータフォルダの jisseki.dat に保存する</summary>
        public static void SaveJisseki()
        {
            SaveJisseki(Master, DataFilePath);
        }

        /// <summary>ds の Jisseki・MonsinJisseki を SettingDataSet.AreaID の鍵で file に保存する</summary>
        public static void SaveJisseki(JissekiDataSet ds, string file)
        {
            // The tables are copied because a DataTable can belong to only one DataSet, and
            // copying only these two leaves Taishousha out of the file. The copies keep their
            // typed classes through CreateInstance.
            var data = new DataSet(ds.DataSetName);
            data.Tables.Add(ds.Jisseki.Copy());
            data.Tables.Add(ds.MonsinJisseki.Copy());

            // A fresh random salt and IV on every save mean two saves of identical data produce
            // different files. Both are written unencrypted at the start so LoadJisseki can
            // rebuild the key.
            var salt = new byte[SaltLength];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            using (var fs = File.Create(file))
            using (var aes = Aes.Create())
            {
                // The key comes from the current SettingDataSet.AreaID, not from any argument, so
                // callers switching the area ID must set it before calling.
                aes.Key = GetKey(SettingDataSet.AreaID, salt);
                aes.GenerateIV();
                fs.Write(salt, 0, salt.Length);
                fs.Write(aes.IV, 0, aes.IV.Length);
                // The nested usings dispose gzip first, which writes its trailer into the crypto
                // stream. Disposing the crypto stream then writes the final padded block before
                // the file closes.
                using (var cs = new CryptoStream(fs, aes.CreateEncryptor(), CryptoStreamMode.Write))
                using (var gz = new GZipStream(cs, CompressionMode.Compress))
                {
                    data.WriteXml(gz, XmlWriteMode.IgnoreSchema);
                }
            }
        }

        #endregion

        #region 対象者一覧

        /// <summary>Jisseki から対象者（チーム情報を除く）ごとに1行の一覧を作る</summary>
        public static TaishoushaDataTable GetTaishoushaMaster(JissekiDataTable jisseki)
        {
            // Builds a detached summary table that is not added to any dataset.
            var table = new TaishoushaDataTable();
            FillTaishousha(jisseki, table);
            return table;
        }

        /// <summary>
        /// 対象者の一覧行を Jisseki から作り直して、jisseki のデータセットの Taishousha に追加または更新する。
        /// 対象者のデータがなければ既存の行（なければ null）を返す。
        /// </summary>
        public static TaishoushaRow GetTaishoushaRow(JissekiDataTable jisseki, string taishoushaID)
        {
            // There are three cases. With no non-team rows for the ID, the existing summary row
            // (or null) is returned and left in place. When jisseki is not inside a
            // JissekiDataSet, the freshly built detached row is returned. Otherwise the dataset's
            // row is created or overwritten with the fresh values.
            var ds = jisseki.DataSet as JissekiDataSet;
            var fresh = new TaishoushaDataTable();
            // Only this ID's rows are passed, so fresh holds at most one row.
            FillTaishousha(jisseki.Where(x => x.TaishoushaID == taishoushaID), fresh);
            var row = ds == null ? null : ds.Taishousha.FindByTaishoushaID(taishoushaID);
            if (fresh.Count == 0)
            {
                return row;
            }
            if (ds == null)
            {
                return fresh[0];
            }
            if (row == null)
            {
                row = ds.Taishousha.NewTaishoushaRow();
                // Copying ItemArray moves every column, so columns not found in the data go back
                // to their defaults or null instead of keeping stale values.
                row.ItemArray = fresh[0].ItemArray;
                ds.Taishousha.AddTaishoushaRow(row);
            }
            else
            {
                row.ItemArray = fresh[0].ItemArray;
            }
            return row;
        }

        /// <summary>
        /// Builds one summary row per non-team ID, filled from sub-number 0 rows only.
        /// </summary>
        static void FillTaishousha(IEnumerable<JissekiRow> rows, TaishoushaDataTable table)
        {
            // The sex and age item IDs are looked up at run time, which is why they are tested in
            // the default branch rather than as case labels.
            int sexID = MasterDataSet.GetItemID("1", "性別");
            int ageID = MasterDataSet.GetItemID("1", "年齢");
            // Maps each ID to the row created for it in this pass, so several rows for one ID all
            // update the same summary row.
            var dic = new Dictionary<string, TaishoushaRow>();
            table.BeginLoadData();
            foreach (var r in rows)
            {
                var id = r.TaishoushaID;
                // Team-information IDs get no summary row at all.
                if (TaishoushaID.IsTaishoushaIDForTeam(id))
                {
                    continue;
                }
                TaishoushaRow t;
                // The row is created before the sub-number check, so an ID whose rows all have
                // non-zero sub-numbers still appears with default column values.
                if (!dic.TryGetValue(id, out t))
                {
                    t = table.NewTaishoushaRow();
                    t.TaishoushaID = id;
                    table.AddTaishoushaRow(t);
                    dic.Add(id, t);
                }
                // For example, rows (A, 1, 0, "2021/04/01 09:00:00") and (A, 22, 3, ...) give one
                // row A with Create_ts set; the item 22 row is skipped here.
                if (r.ItemSubNo != 0)
                {
                    continue;
                }
                var v = r.ItemValue;
                switch (r.ItemID)
                {
                    case (int)JissekiItemID.Created:
                        // Written through the column name because ParseDate may return DBNull,
                        // which the DateTime column only accepts as an object.
                        t["Create_ts"] = ParseDate(v);
                        break;
                    case (int)JissekiItemID.LastUpdatedAt:
                        t["LastUpdated"] = ParseDate(v);
                        break;
                    case (int)JissekiItemID.OldTaishoushaID:
                        // Any non-empty old ID gives TRUE; an empty one gives FALSE.
                        t.Fukusuukai = string.IsNullOrEmpty(v) ? "FALSE" : "TRUE";
                        break;
                    case (int)JissekiItemID.ShuukeiTaishousha:
                        // Normalises the stored value: "false" (in any case) or "0" gives "0", and
                        // anything else, including "", gives "1".
                        t.ShuukeiTaishousha = GetShuukeiTaishoushaValue(IsShuukeiTaishoushaValue(v));
                        break;
                    case (int)JissekiItemID.Memo:
                        t.TaishoushaMemo = v;
                        break;
                    case HikitsugiItemID:
                        // Only the exact string あり closes the case; any other value gives false.
                        t.Closed = v == "あり";
                        break;
                    case NendoItemID:
                        t["Nendo"] = v;
                        break;
                    default:
                        // If the looked-up sex or age ID equals one of the constant case values
                        // above, that case wins and this branch never sees it.
                        if (r.ItemID == sexID) t["TaishoushaSex"] = v;
                        else if (r.ItemID == ageID) t["TaishoushaAge"] = v;
                        break;
                }
            }
            // EndLoadData turns constraint checking back on and throws if a key was duplicated
            // while loading.
            table.EndLoadData();
        }

        static object ParseDate(string s)
        {
            DateTime d;
            // The fixed invariant format is tried first, and other text falls back to
            // current-culture parsing. For example, "2021/03/05 09:07:00" matches exactly,
            // "2021-03-05" goes through the fallback, and "" gives DBNull.
            if (DateTime.TryParseExact(s, "yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                || DateTime.TryParse(s, out d))
            {
                return d;
            }
            return DBNull.Value;
        }

        /// <summary>
        /// Master の対象者IDの一覧。集計対象から外された対象者は除く。
        /// shuuryoushaOnly なら引継済みの対象者だけ。
        /// </summary>
        public static List<string> GetTaishoushaIDList(bool shuuryoushaOnly)
        {
            // Reads the summary, so it returns nothing until Master.Taishousha has been filled,
            // for example by InitMaster.
            return Master.Taishousha
                .Where(x => IsShuukeiTaishou(x.ShuukeiTaishousha) && (!shuuryoushaOnly || x.Closed))
                .Select(x => x.TaishoushaID)
                .ToList();
        }

        #endregion

        #region 値の取得・設定・削除

        public static string GetJissekiValue(JissekiDataTable jisseki, string taishoushaID, JissekiItemID item, int itemSubNo)
        {
            return GetJissekiValue(jisseki, taishoushaID, (int)item, itemSubNo);
        }

        /// <summary>値。行がなければ null</summary>
        public static string GetJissekiValue(JissekiDataTable jisseki, string taishoushaID, int item, int itemSubNo)
        {
            // The find arguments follow the key order TaishoushaID, ItemSubNo, ItemID, not this
            // method's parameter order. An existing row whose value is DBNull returns "" through
            // ItemValue; only a missing row gives null.
            var row = jisseki.FindByTaishoushaIDItemSubNoItemID(taishoushaID, itemSubNo, item);
            return row == null ? null : row.ItemValue;
        }

        public static void SetJissekiValue(JissekiDataTable jisseki, string taishoushaID, JissekiItemID item, string value)
        {
            // Without a sub-number the value goes to sub-number 0, the one FillTaishousha reads.
            SetJissekiValue(jisseki, taishoushaID, (int)item, 0, value);
        }

        public static void SetJissekiValue(JissekiDataTable jisseki, string taishoushaID, JissekiItemID item, int itemSubNo, string value)
        {
            SetJissekiValue(jisseki, taishoushaID, (int)item, itemSubNo, value);
        }

        /// <summary>値を設定する。行がなければ追加する</summary>
        public static void SetJissekiValue(JissekiDataTable jisseki, string taishoushaID, int item, int itemSubNo, string value)
        {
            // Updating an existing row instead of adding keeps the primary key unique, and a null
            // value is stored as "" on both paths.
            var row = jisseki.FindByTaishoushaIDItemSubNoItemID(taishoushaID, itemSubNo, item);
            if (row == null)
            {
                jisseki.AddJissekiRow(taishoushaID, item, itemSubNo, value);
            }
            else
            {
                row.ItemValue = value;
            }
        }

        /// <summary>Master の Jisseki から、その ID・枝番の行をすべて取り除く</summary>
        public static void DeleteJisseki(string taishoushaID, int itemSubNo)
        {
            var table = Master.Jisseki;
            // Matches are copied to a list first because removing rows while enumerating the table
            // would change it mid-loop. Rows.Remove detaches each row outright rather than marking
            // it Deleted.
            foreach (var row in table.Where(x => x.TaishoushaID == taishoushaID && x.ItemSubNo == itemSubNo).ToList())
            {
                table.RemoveJissekiRow(row);
            }
        }

        /// <summary>
        /// 対象者の行を取り除く（only が null なら全項目、keep の項目は残す）。
        /// report の項目のうち、あった項目を返す。
        /// </summary>
        public static List<JissekiItemID> DeleteJisseki(JissekiDataTable jisseki, string taishoushaID,
            IEnumerable<JissekiItemID> only, IEnumerable<JissekiItemID> keep, IEnumerable<JissekiItemID> report)
        {
            // A null only means every item, and keep takes precedence over only.
            var onlyIDs = only == null ? null : new HashSet<int>(only.Select(x => (int)x));
            var keepIDs = new HashSet<int>(keep == null ? new int[0] : keep.Select(x => (int)x));
            var reportIDs = new HashSet<int>(report == null ? new int[0] : report.Select(x => (int)x));
            var found = new List<JissekiItemID>();
            // For example, with only null, keep {Created} and report {Memo}, every row of the ID
            // except Created rows is removed, and [Memo] is returned if a Memo row existed.
            foreach (var row in jisseki.Where(x => x.TaishoushaID == taishoushaID).ToList())
            {
                var id = row.ItemID;
                // Reporting is checked before and independently of removal. The Contains check
                // lists an item once even when it has several sub-numbers.
                if (reportIDs.Contains(id) && !found.Contains((JissekiItemID)id))
                {
                    found.Add((JissekiItemID)id);
                }
                if ((onlyIDs == null || onlyIDs.Contains(id)) && !keepIDs.Contains(id))
                {
                    jisseki.RemoveJissekiRow(row);
                }
            }
            return found;
        }

        #endregion

        #region 集計対象

        /// <summary>"0" と "false"（大文字小文字を問わない）だけが集計対象外。null は対象</summary>
        public static bool IsShuukeiTaishou(string value)
        {
            // For example, "0", "FALSE" and "false" give false, while null, "", "1" and "no" give
            // true.
            return !(value == "0" || string.Equals(value, "false", StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsShuukeiTaishoushaValue(string value)
        {
            return IsShuukeiTaishou(value);
        }

        public static string GetShuukeiTaishoushaValue(bool value)
        {
            return value ? "1" : "0";
        }

        public static void SetShuukeiTaishou(JissekiDataTable jisseki, string taishoushaID, bool value)
        {
            // Only Jisseki is written. The summary row keeps its old value until it is rebuilt,
            // for example by GetTaishoushaRow.
            SetJissekiValue(jisseki, taishoushaID, JissekiItemID.ShuukeiTaishousha, 0, GetShuukeiTaishoushaValue(value));
        }

        #endregion

        #region チーム情報

        /// <summary>職種名 → 自チームの運用年度の職種単価</summary>
        public static Dictionary<string, decimal> GetShokushuTankaDictionary()
        {
            var dic = new Dictionary<string, decimal>();
            // Team values are stored under a subject ID derived from the area ID, and the current
            // SettingDataSet.Nendo is used below as the sub-number.
            string teamTaishoushaID = TeamID.GetTaishoushaIDForTeamJouhou(SettingDataSet.AreaID, TeamIDType.Terminal);
            foreach (var item in MasterDataSet.Master.ItemMaster.Where(x => !x.IsItemGroupNull() && x.ItemGroup == "チーム費用"))
            {
                decimal tanka;
                // A missing row gives null, which TryParse rejects, so items without a parsable
                // value are left out; TryParse uses the current culture. Items that share a name
                // overwrite earlier ones.
                if (decimal.TryParse(GetJissekiValue(Master.Jisseki, teamTaishoushaID, item.ItemID, SettingDataSet.Nendo), out tanka))
                {
                    dic[item.ItemName] = tanka;
                }
            }
            return dic;
        }

        /// <summary>チーム情報（"-チーム" の行）を1値1行の表にする</summary>
        public static TeamDataSet.TeamForCSVExportDataTable GetTeamInfoTable(JissekiDataTable jisseki)
        {
            var table = new TeamDataSet.TeamForCSVExportDataTable();
            // Sorted ordinally by ID, then sub-number, then item, so the output order does not
            // depend on row order in the table.
            var rows = jisseki.Where(x => TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID))
                .OrderBy(x => x.TaishoushaID, StringComparer.Ordinal).ThenBy(x => x.ItemSubNo).ThenBy(x => x.ItemID);
            foreach (var r in rows)
            {
                // Items missing from the master still produce a row, with an empty group and name.
                var item = MasterDataSet.Master.ItemMaster.FindByItemID(r.ItemID);
                table.AddTeamForCSVExportRow(
                    TaishoushaID.GetTeamID(r.TaishoushaID) ?? r.TaishoushaID,
                    r.ItemSubNo,
                    item == null || item.IsItemGroupNull() ? "" : item.ItemGroup,
                    r.ItemID,
                    item == null ? "" : item.ItemName,
                    r.ItemValue);
            }
            return table;
        }

        public class CutOffResult
        {
            public int Count;
            public string Msg;
        }

        /// <summary>
        /// メイン端末で、自チーム以外のチーム情報（"-チーム" の行）を取り除く。Count は取り除いた行数。
        /// </summary>
        public static CutOffResult CutOffSuperfluousTeamInfo(JissekiDataTable jisseki, string areaID)
        {
            // When the call returns null the prefix becomes empty, every ID starts with it, and
            // nothing is removed.
            string ownTeam = TeamID.GetTeamIDWithoutTerminalCd(areaID) ?? "";
            // Materialised before removal so that deleting rows does not alter the sequence being
            // read.
            var rows = jisseki.Where(x => TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID) && !x.TaishoushaID.StartsWith(ownTeam)).ToList();
            // Distinct IDs count teams for the message, while Count counts rows: five rows under
            // two other team IDs give Count 5 and a message with 2.
            var teams = rows.Select(x => x.TaishoushaID).Distinct().Count();
            foreach (var row in rows)
            {
                jisseki.RemoveJissekiRow(row);
            }
            return new CutOffResult
            {
                Count = rows.Count,
                Msg = rows.Count == 0
                    ? "登録されていないチームの情報はありません。"
                    : string.Format("登録されていないチーム{0}件の情報を削除しました。", teams),
            };
        }

        #endregion

        #region 行の絞り込み

        public EnumerableRowCollection<JissekiRow> GetJissekiRows(int item)
        {
            // These queries are deferred, so table changes made before enumeration are seen. The
            // ID sets in the overloads below are copied once, at call time.
            return Jisseki.Where(x => x.ItemID == item);
        }

        public EnumerableRowCollection<JissekiRow> GetJissekiRows(int item, int itemSubNo)
        {
            return Jisseki.Where(x => x.ItemID == item && x.ItemSubNo == itemSubNo);
        }

        public EnumerableRowCollection<JissekiRow> GetJissekiRows(IEnumerable<string> taishoushaIDs, int item)
        {
            var ids = new HashSet<string>(taishoushaIDs);
            return Jisseki.Where(x => x.ItemID == item && ids.Contains(x.TaishoushaID));
        }

        public EnumerableRowCollection<JissekiRow> GetJissekiRows(IEnumerable<string> taishoushaIDs, int item, int itemSubNo)
        {
            var ids = new HashSet<string>(taishoushaIDs);
            return Jisseki.Where(x => x.ItemID == item && x.ItemSubNo == itemSubNo && ids.Contains(x.TaishoushaID));
        }

        #endregion

        #region テーブル

        /// <summary>実績：対象者ID×項目ID×枝番の値</summary>
        public class JissekiDataTable : TypedTableBase<JissekiRow>
        {
            public JissekiDataTable()
            {
                TableName = "Jisseki";
                var id = Columns.Add("TaishoushaID", typeof(string));
                Columns.Add("ItemID", typeof(int));
                var subNo = Columns.Add("ItemSubNo", typeof(int));
                subNo.DefaultValue = 0;
                Columns.Add("ItemValue", typeof(string)).DefaultValue = "";
                // The key order is TaishoushaID, ItemSubNo, ItemID, and
                // FindByTaishoushaIDItemSubNoItemID passes its values in this order.
                PrimaryKey = new[] { id, subNo, Columns["ItemID"] };
            }

            public int Count { get { return Rows.Count; } }
            public JissekiRow this[int index] { get { return (JissekiRow)Rows[index]; } }
            public JissekiRow NewJissekiRow() { return (JissekiRow)NewRow(); }
            public void AddJissekiRow(JissekiRow row) { Rows.Add(row); }

            public JissekiRow AddJissekiRow(string TaishoushaID, int ItemID, int ItemSubNo, string ItemValue)
            {
                var row = NewJissekiRow();
                // Values follow column order, and a null value is stored as "". Rows.Add throws on
                // a duplicate key, so SetJissekiValue checks for an existing row first.
                row.ItemArray = new object[] { TaishoushaID, ItemID, ItemSubNo, ItemValue ?? "" };
                Rows.Add(row);
                return row;
            }

            public void RemoveJissekiRow(JissekiRow row) { Rows.Remove(row); }

            public JissekiRow FindByTaishoushaIDItemSubNoItemID(string TaishoushaID, int ItemSubNo, int ItemID)
            {
                return (JissekiRow)Rows.Find(new object[] { TaishoushaID, ItemSubNo, ItemID });
            }

            /// <summary>
            /// These overrides make NewRow yield a JissekiRow and make Copy produce a
            /// JissekiDataTable, which the casts and SaveJisseki's copies rely on.
            /// </summary>
            protected override DataTable CreateInstance() { return new JissekiDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new JissekiRow(builder); }
            protected override Type GetRowType() { return typeof(JissekiRow); }
        }

        public class JissekiRow : DataRow
        {
            internal JissekiRow(DataRowBuilder rb) : base(rb) { }

            public string TaishoushaID { get { return (string)this["TaishoushaID"]; } set { this["TaishoushaID"] = value; } }
            public int ItemID { get { return (int)this["ItemID"]; } set { this["ItemID"] = value; } }
            public int ItemSubNo { get { return (int)this["ItemSubNo"]; } set { this["ItemSubNo"] = value; } }
            /// <summary>値。DBNull のときは ""</summary>
            public string ItemValue
            {
                // A DBNull value reads back as "", the same as an empty string; IsItemValueNull
                // tells the two apart.
                get { return IsItemValueNull() ? "" : (string)this["ItemValue"]; }
                set { this["ItemValue"] = value ?? ""; }
            }
            public bool IsItemValueNull() { return IsNull("ItemValue"); }
            public void SetItemValueNull() { this["ItemValue"] = DBNull.Value; }
        }

        /// <summary>問診（調査票）の回答</summary>
        public class MonsinJissekiDataTable : TypedTableBase<MonsinJissekiRow>
        {
            public MonsinJissekiDataTable()
            {
                TableName = "MonsinJisseki";
                var id = Columns.Add("TaishoushaID", typeof(string));
                var item = Columns.Add("ItemID", typeof(int));
                var subNo = Columns.Add("ItemSubNo", typeof(int));
                subNo.DefaultValue = 0;
                var q = Columns.Add("QuestionNo", typeof(int));
                Columns.Add("Answer", typeof(string)).DefaultValue = "";
                // Unlike Jisseki, the key order here is TaishoushaID, ItemID, ItemSubNo,
                // QuestionNo.
                PrimaryKey = new[] { id, item, subNo, q };
            }

            public int Count { get { return Rows.Count; } }
            public MonsinJissekiRow this[int index] { get { return (MonsinJissekiRow)Rows[index]; } }

            public MonsinJissekiRow AddMonsinJissekiRow(string TaishoushaID, int ItemID, int ItemSubNo, int QuestionNo, string Answer)
            {
                var row = (MonsinJissekiRow)NewRow();
                row.ItemArray = new object[] { TaishoushaID, ItemID, ItemSubNo, QuestionNo, Answer ?? "" };
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance() { return new MonsinJissekiDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MonsinJissekiRow(builder); }
            protected override Type GetRowType() { return typeof(MonsinJissekiRow); }
        }

        public class MonsinJissekiRow : DataRow
        {
            internal MonsinJissekiRow(DataRowBuilder rb) : base(rb) { }

            /// <summary>
            /// Only the ID has a typed accessor; the other columns are read through the indexer.
            /// </summary>
            public string TaishoushaID { get { return (string)this["TaishoushaID"]; } set { this["TaishoushaID"] = value; } }
        }

        /// <summary>対象者一覧（Jisseki から作る。保存しない）</summary>
        public class TaishoushaDataTable : TypedTableBase<TaishoushaRow>
        {
            public TaishoushaDataTable()
            {
                TableName = "Taishousha";
                var id = Columns.Add("TaishoushaID", typeof(string));
                Columns.Add("Create_ts", typeof(DateTime));
                Columns.Add("LastUpdated", typeof(DateTime));
                // By default a new summary row counts as included ("1"), not repeated ("FALSE")
                // and not closed. Dates, year, sex, age and memo stay null until filled.
                Columns.Add("ShuukeiTaishousha", typeof(string)).DefaultValue = "1";
                Columns.Add("Nendo", typeof(string));
                Columns.Add("TaishoushaSex", typeof(string));
                Columns.Add("TaishoushaAge", typeof(string));
                Columns.Add("Fukusuukai", typeof(string)).DefaultValue = "FALSE";
                Columns.Add("Closed", typeof(bool)).DefaultValue = false;
                Columns.Add("TaishoushaMemo", typeof(string));
                // Keyed by ID alone, which FindByTaishoushaID and the one-row-per-ID rule in
                // FillTaishousha depend on.
                PrimaryKey = new[] { id };
            }

            public int Count { get { return Rows.Count; } }
            public TaishoushaRow this[int index] { get { return (TaishoushaRow)Rows[index]; } }
            public TaishoushaRow NewTaishoushaRow() { return (TaishoushaRow)NewRow(); }
            public void AddTaishoushaRow(TaishoushaRow row) { Rows.Add(row); }
            public void RemoveTaishoushaRow(TaishoushaRow row) { Rows.Remove(row); }
            public TaishoushaRow FindByTaishoushaID(string TaishoushaID) { return (TaishoushaRow)Rows.Find(TaishoushaID); }

            protected override DataTable CreateInstance() { return new TaishoushaDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new TaishoushaRow(builder); }
            protected override Type GetRowType() { return typeof(TaishoushaRow); }
        }

        public class TaishoushaRow : DataRow
        {
            internal TaishoushaRow(DataRowBuilder rb) : base(rb) { }

            public string TaishoushaID { get { return (string)this["TaishoushaID"]; } set { this["TaishoushaID"] = value; } }
            public string ShuukeiTaishousha { get { return (string)this["ShuukeiTaishousha"]; } set { this["ShuukeiTaishousha"] = value; } }
            public string Fukusuukai { get { return (string)this["Fukusuukai"]; } set { this["Fukusuukai"] = value; } }
            public bool Closed { get { return (bool)this["Closed"]; } set { this["Closed"] = value; } }
            /// <summary>
            /// TaishoushaMemo has no default, so reading it on a row without a memo throws; check
            /// IsTaishoushaMemoNull first.
            /// </summary>
            public string TaishoushaMemo { get { return (string)this["TaishoushaMemo"]; } set { this["TaishoushaMemo"] = value; } }
            public bool IsTaishoushaMemoNull() { return IsNull("TaishoushaMemo"); }
        }

        #endregion
    }
}
