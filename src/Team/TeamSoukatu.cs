/*
 * Computes a team report into a grid: each row of a copy of TeamReportMaster is evaluated against
 * JissekiDataSet according to its ShuukeiType and written as styled cells to the right of the four
 * designer columns, and the grid can then be previewed for printing or saved as CSV. A run goes
 * from ExecShuukei to ShuukeiMain, then into one branch per row; ShuukeiMain first sets the
 * taishoushaIDList field that many calculations filter by. Every cell goes through
 * GetCellWithStyle, which advances a ref column index and adds columns on demand. Shared DataView
 * fields keep a RowFilter set by one step and read by the next, so step order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using System.Diagnostics;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using System.Text.RegularExpressions;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team
{
    public class TeamSoukatu : BaseForm
    {
        /// <summary>
        /// Helpers that pick the JissekiRows holding team information for one team. The Rows field
        /// and constructor only hold a collection; the static methods do the lookup that
        /// TeamInfoRowsDictionary relies on.
        /// </summary>
        public class TeamInfoRows
        {
            public EnumerableRowCollection<JissekiDataSet.JissekiRow> Rows;
            public TeamInfoRows(EnumerableRowCollection<JissekiDataSet.JissekiRow> rows)
            {
                Rows = rows;
            }
            /// <summary>
            /// Fills dic with one entry per normalised team ID found among team-type rows with a
            /// non-empty ItemValue. Clearing first and the second Distinct after normalising both
            /// matter: several raw IDs can map to the same key, and Dictionary.Add throws on a
            /// duplicate. An entry's value may be null when GetTeamInfoRows finds nothing for that
            /// key. The stored collections are deferred LINQ queries, so they are evaluated against
            /// the table each time they are enumerated.
            /// </summary>
            public static void InitTeamInfoRowsDictionaryForShuukei(JissekiDataSet.JissekiDataTable jisseki, Dictionary<string, EnumerableRowCollection<JissekiDataSet.JissekiRow>> dic)
            {
                dic.Clear();
                var teamIDList = jisseki.AsEnumerable().Where(x => !string.IsNullOrEmpty(x.ItemValue) && TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID)).Select(x => x.TaishoushaID).Distinct().Select(x => TeamID.GetTeamIDForTeamJouhou(x, TeamIDType.Team)).Distinct().ToList();
                foreach (var item in teamIDList)
                {
                    dic.Add(item, GetTeamInfoRows(item, jisseki));
                }
            }

            /// <summary>
            /// Returns the rows of one team for the current Nendo, or null when there are none. The
            /// ID is normalised first. If no row carries exactly that ID, rows whose ID shares
            /// every character but the last are grouped by ID, and the group whose key sorts first
            /// is returned. The normalised ID must have at least one character, because Substring
            /// drops its last one.
            /// </summary>
            public static EnumerableRowCollection<JissekiDataSet.JissekiRow> GetTeamInfoRows(string teamIDWithDefaultTerminalCd, JissekiDataSet.JissekiDataTable jisseki)
            {
                var nendo = SettingDataSet.Nendo;
                var defaultTeamIDForTeamInfo = TeamID.GetTeamIDForTeamJouhou(teamIDWithDefaultTerminalCd, TeamIDType.Team);
                var teamIDWithoutTerminalCd = defaultTeamIDForTeamInfo.Substring(0, defaultTeamIDForTeamInfo.Length - 1);
                string taishoushaID = TeamID.GetTaishoushaIDForTeamJouhou(defaultTeamIDForTeamInfo, TeamIDType.Team);
                // Only team-type rows of the current year are kept: ItemSubNo must equal Nendo or
                // Nendo*100, so both forms of the year number are accepted.
                var rows = jisseki.AsEnumerable().Where(x => TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID) && (x.ItemSubNo == nendo || x.ItemSubNo == nendo * 100));

                //指定したチームIDがチーム情報を持っている場合
                var teamInfo = rows.Where(x => x.TaishoushaID == defaultTeamIDForTeamInfo);
                // teamInfo comes from Where and is never null. Count() runs the query, and
                // returning it hands back the query itself, which runs again each time a caller
                // enumerates it.
                if (teamInfo != null && teamInfo.Count() > 0)
                {
                    return teamInfo;
                }
                //指定したチームIDがチーム情報を持っていない場合は、端末コード以外が一致する他のIDから検索する
                else
                {
                    var info = rows.Where(x => x.TaishoushaID != defaultTeamIDForTeamInfo && x.TaishoushaID.StartsWith(teamIDWithoutTerminalCd));
                    if (info != null && info.Count() > 0)
                    {
                        // Ordering by key makes the fallback choice repeatable when several IDs
                        // match. Only that first ID's rows are returned, so rows from different
                        // IDs are never mixed.
                        var groupedInfo = info.GroupBy(x => x.TaishoushaID).OrderBy(x => x.Key);
                        var firstTaishoushaID = groupedInfo.First().Key;
                        return info.Where(x => x.TaishoushaID == firstTaishoushaID);
                    }
                    else
                    {
                        return null;
                    }
                }
            }

        }

        /// <summary>
        /// Caches team information rows per normalised team ID for one aggregation run; ExecShuukei
        /// builds a new instance each run so that the entries match the current table. The indexer
        /// normalises its argument and returns null for unknown teams, so callers test for null
        /// instead of catching KeyNotFoundException.
        /// </summary>
        public class TeamInfoRowsDictionary
        {
            /// <summary>
            /// Backs the indexer: returns the cached collection for the normalised ID, or null.
            /// </summary>
            private EnumerableRowCollection<JissekiDataSet.JissekiRow> GetTeamInfoRows(string teamID)
            {
                // The key is normalised the same way as in InitTeamInfoRowsDictionaryForShuukei,
                // so terminal or team forms of an ID reach the same entry.
                string id = TeamID.GetTeamIDForTeamJouhou(teamID, TeamIDType.Team);

                // A key may be present with a null value, which the caller sees the same way as a
                // missing key.
                if (dic != null && dic.ContainsKey(id))
                {
                    return dic[id];
                }
                else
                {
                    return null;
                }
            }
            /// <summary>
            /// Public, but filled only by the constructor through
            /// InitTeamInfoRowsDictionaryForShuukei.
            /// </summary>
            public Dictionary<string, EnumerableRowCollection<JissekiDataSet.JissekiRow>> dic = new
                Dictionary<string, EnumerableRowCollection<JissekiDataSet.JissekiRow>>();
            public TeamInfoRowsDictionary(JissekiDataSet.JissekiDataTable jisseki)
            {
                TeamInfoRows.InitTeamInfoRowsDictionaryForShuukei(jisseki, dic);
            }
            public EnumerableRowCollection<JissekiDataSet.JissekiRow> this[string teamID]
            {
                get
                {
                    return GetTeamInfoRows(teamID);
                }
            }
        }
        /// <summary>
        /// Settings for one aggregation run, read from the form when the instance is built: the
        /// team ID, the year, the ShuuryoushaOnly flag, the filter object and the filtered ID list.
        /// Field initialisers such as Nendo run before the constructor body, so Nendo is taken from
        /// SettingDataSet when the instance is made, not when it is read.
        /// </summary>
        private class ShuukeiMode
        {
            public HashSet<string> TaishoushaIDList;
            private string teamID;
            private string teamIDForTeamJouhou;
            /// <summary>
            /// Setting TeamID stores three things together: the raw ID, its normalised team form
            /// and its ID type. The getter returns the normalised form, which is the form
            /// TeamInfoRowsDictionary uses as its key.
            /// </summary>
            public string TeamID
            {
                get
                {
                    return teamIDForTeamJouhou;
                }
                private set
                {
                    teamID = value;
                    // common.TeamID is written out in full because, inside this class, TeamID
                    // names the property.
                    teamIDForTeamJouhou = common.TeamID.GetTeamIDForTeamJouhou(value, TeamIDType.Team);
                    TeamIDType = common.TeamID.GetIDType(value);
                }
            }
            public ShuukeiTaishoushaFilter filter;
            public List<string> FilteredTaishoushaIDList;
            private TeamIDType _TeamIDType;
            public TeamIDType TeamIDType
            {
                get
                {
                    return _TeamIDType;
                }
                private set
                {
                    _TeamIDType = value;
                }
            }
            /// <summary>
            /// Only the Terminal and Team ID types return true. ShuukeiMain uses this to choose
            /// between reading values straight from the team's own rows and greying the row out;
            /// some types then fall back to averages across teams.
            /// </summary>
            public bool IsCommonTeamJouhouAvailable()
            {
                switch (TeamIDType)
                {
                    case TeamIDType.Terminal:
                    case TeamIDType.Team:
                        return true;
                    default:
                        return false;
                }
            }
            /// <summary>
            /// Uses SettingDataSet.AreaID as the team ID; this is how ExecShuukei builds its mode.
            /// </summary>
            public ShuukeiMode(TeamSoukatu form)
                : this(form, SettingDataSet.AreaID)
            {

            }
            public int Nendo = SettingDataSet.Nendo;
            public bool ShuuryoushaOnly = false;

            public bool AssesmentTaishoushaSiborikomi = true;
            public bool SindanTaishoushaSiborikomi = true;

            /// <summary>
            /// Copies the filter state from the form at construction, so a filter chosen later
            /// applies only to the next run. FilteredTaishoushaIDList is taken by reference and may
            /// be null when no filter has been confirmed.
            /// </summary>
            public ShuukeiMode(TeamSoukatu form, string teamID)
            {
                AssesmentTaishoushaSiborikomi = form.shuukeiTaishoushaFilter.ShuuryoushaOnly;
                TeamID = teamID;
                ShuuryoushaOnly = form.shuukeiTaishoushaFilter.ShuuryoushaOnly;
                filter = form.shuukeiTaishoushaFilter;
                FilteredTaishoushaIDList = form.FilteredTaishoushIDList;
            }
        }

        /// <summary>
        /// Set after the filter dialog closes with OK and null until then, which
        /// GetTaishoushaIDLists treats as no filter.
        /// </summary>
        public List<string> FilteredTaishoushIDList;

        /// <summary>
        /// The IDs used by the current run, set by GetTaishoushaIDLists at the start of
        /// ShuukeiMain. Many helpers read this field directly, so they must not be called before a
        /// run has set it.
        /// </summary>
        List<string> taishoushaIDList;
        /// <summary>
        /// Rebuilt by ExecShuukei before each run; read by the 除算 branch and by
        /// GetShokushuTankaRow.
        /// </summary>
        TeamInfoRowsDictionary dic;

        public ShuukeiTaishoushaFilter shuukeiTaishoushaFilter = new ShuukeiTaishoushaFilter();

        /// <summary>
        /// Number of designer-defined columns, taken in the Load handler. Computed cells start at
        /// this column index.
        /// </summary>
        int fixedColumnsCount = 0;

        DataTable mainTable;

        /// <summary>
        /// These views are shared across rows and steps. ShuukeiByJissekiView overwrites the
        /// RowFilter of jissekiView, itemMasterView, selectionMasterView and valueRangeView, and
        /// the later loops over the same view for that row depend on the filter staying in place.
        /// The sort orders fix the order of the generated columns: value ranges follow
        /// ItemRangeOrder and choices follow SelectionOrder.
        /// </summary>
        DataView jissekiView = new DataView(JissekiDataSet.Master.Jisseki, "", "ItemID, TaishoushaID", DataViewRowState.CurrentRows);
        DataView itemMasterView = new DataView(MasterDataSet.Master.ItemMaster, "", "ItemID", DataViewRowState.CurrentRows);
        DataView selectionMasterView = new DataView(MasterDataSet.Master.ItemSelectionMaster, "", "ItemSubType, SelectionOrder", DataViewRowState.CurrentRows);
        DataView valueRangeView = new DataView(MasterDataSet.Master.TeamReportValueRangeMaster, "", "ItemID, ItemRangeOrder", DataViewRowState.CurrentRows);
        DataView tankaView = new DataView(MasterDataSet.Master.ShokushuMaster, "", "ShokushuName", DataViewRowState.CurrentRows);

        public TeamSoukatu()
        {
            InitializeComponent();
        }
        /// <summary>
        /// False until the first run finishes. FilledColumnIndexList and the padding cells are
        /// produced only on that first run, because later runs write into the same columns.
        /// </summary>
        bool gridColumnsGenerated = false;

        /// <summary>
        /// fixedColumnsCount must be read here, before any run adds columns; Load occurs before
        /// Shown and before the user can start a run.
        /// </summary>
        private void TeamSoukatu_Load(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Maximized;

            fixedColumnsCount = assjkDataGridView1.Columns.Count;

            SetupPageSettings();
        }

        private void SetupPageSettings()
        {
            // Margins are in hundredths of an inch: 1.2 cm gives 1.2/2.54*100 = 47.24, rounded to
            // 47; 0.7 cm gives 27.56, so 28; 1.0 cm gives 39.37, so 39. EnableMetric is off while
            // the margins are assigned and turned on afterwards, so the dialog converts them when
            // it displays millimetres.
            pageSetupDialog1.EnableMetric = false;
            pageSetupDialog1.Document = printDocument1;

            //余白（1/100インチ単位）
            int left = (int)Math.Round(1.2 / 2.54f * 100);
            int top = (int)Math.Round(0.7 / 2.54f * 100);
            int right = (int)Math.Round(1.0 / 2.54f * 100);
            int bottom = (int)Math.Round(1.0 / 2.54f * 100);
            pageSetupDialog1.PageSettings.Margins = new Margins(left, right, top, bottom);

            pageSetupDialog1.EnableMetric = true;

            pageSetupDialog1.PageSettings.Landscape = true;

            //バックグラウンドで実行させる
            PaperSizeSettingWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 印刷、保存ボタンの有効化、無効化を切り替えます
        /// </summary>
        /// <param name="isEnabilded"></param>
        private void SetButtonEnable(bool isEnabilded)
        {
            // Both buttons stay disabled from Shown until a run completes without an exception, so
            // printing and saving wait for a filled grid.
            printButton.Enabled = isEnabilded;
            saveButton.Enabled = isEnabilded;
        }

        /// <summary>
        /// 障害度、繰り返し支援の繰り返し行動毎を除く値の合計を求めます
        /// </summary>
        /// <param name="konkaiValueList"></param>
        /// <returns></returns>
        private static decimal SumUpDecimalValues(EnumerableRowCollection<JissekiDataSet.JissekiRow> konkaiValueList)
        {
            // Count() > 0 guards the empty case and gives 0. decimal.Parse throws on text that is
            // not a number, so callers pass rows already filtered with decimal.TryParse, as
            // GetJissekiRowsHavingDecimalValues returns them.
            decimal sum = konkaiValueList != null && konkaiValueList.Count() > 0 ? konkaiValueList.Sum(
                x =>
                {
                    return decimal.Parse(x.ItemValue);
                })
                : 0;
            return sum;
        }

        private IEnumerable<decimal> GetDecimalValueList(int itemID)
        {

            // Returns a deferred sequence of the numeric values of itemID for the people in
            // taishoushaIDList, skipping values that are not numbers. Because it is deferred,
            // Count() and ToukeiShori each enumerate it again.
            IEnumerable<decimal> konkaiValueList = JissekiDataSet.Master.GetJissekiRows(taishoushaIDList, itemID).Where(x => decimal.TryParse(x.ItemValue, out decimal tempD)).Select(x => decimal.Parse(x.ItemValue));
            return konkaiValueList;
        }

        /// <summary>
        /// Sums the numeric ItemValues of the numerator and denominator rows chosen by
        /// GetTaishoushaListForJozan. Rows whose text does not parse are skipped, and a null list
        /// gives 0. With numerator values 10 and 20 and denominator values 4 and 2, the 除算 branch
        /// shows 30/6 = 5.
        /// </summary>
        private static void GetDecimalValueForJozan(MasterDataSet.TeamReportMasterRow row, TeamInfoRowsDictionary dic, string teamID, ShuukeiMode shuukeiMode, out decimal dBunsiSum, out decimal dBunboSum)
        {
            EnumerableRowCollection<JissekiDataSet.JissekiRow> bunsiList, bunboList;
            GetTaishoushaListForJozan(row, dic, teamID, shuukeiMode, out bunsiList, out bunboList);

            decimal dummy = 0;

            // dummy only serves as the out target of TryParse; the kept values are parsed again by
            // Parse.
            dBunsiSum = bunsiList == null ? 0 : bunsiList.Where(x => decimal.TryParse(x.ItemValue, out dummy)).Sum(x => decimal.Parse(x.ItemValue));
            dBunboSum = bunboList == null ? 0 : bunboList.Where(x => decimal.TryParse(x.ItemValue, out dummy)).Sum(x => decimal.Parse(x.ItemValue));
        }

        /// <summary>
        /// Looks up the team's rows in dic and keeps those with a non-empty value: SourceItemID1
        /// rows for the numerator and SourceItemID2 rows for the denominator. When the matching
        /// SourceItemSubNo is set, only rows with ItemSubNo equal to Nendo*100 are kept. When it is
        /// null, any ItemSubNo passes, which within dic means both Nendo and Nendo*100 rows. Both
        /// outputs are null when the team has no entry.
        /// </summary>
        private static void GetTaishoushaListForJozan(MasterDataSet.TeamReportMasterRow row, TeamInfoRowsDictionary dic, string teamID, ShuukeiMode shuukeiMode, out EnumerableRowCollection<JissekiDataSet.JissekiRow> bunsiList, out EnumerableRowCollection<JissekiDataSet.JissekiRow> bunboList)
        {
            var info = dic[teamID];
            if (info != null)
            {
                bunsiList = info.Where(x => x.ItemID == row.SourceItemID1 && (row.IsSourceItemSubNo1Null() || x.ItemSubNo == shuukeiMode.Nendo * 100) && !x.IsItemValueNull() && !string.IsNullOrEmpty(x.ItemValue));
                bunboList = info.Where(x => x.ItemID == row.SourceItemID2 && (row.IsSourceItemSubNo2Null() || x.ItemSubNo == shuukeiMode.Nendo * 100) && !x.IsItemValueNull() && !string.IsNullOrEmpty(x.ItemValue));

            }
            else
            {
                bunsiList = null;
                bunboList = null;
            }
        }

        /// <summary>
        /// Collects what the ÷対象者数 types divide. taishoushaIDs groups by person the rows of
        /// taishoushaCountItemID that have a value within boshuudan, so its count is the number of
        /// people. decimalValueList depends on ShuukeiType: for 合計÷対象者数 it holds every numeric
        /// SourceItemID1 value; otherwise it holds each person's number of SourceItemID1 rows with
        /// a value. If person A has three such rows and B has one, the list is 3 and 1 with sum 4,
        /// and over two people the cell shows 2.
        /// </summary>
        private static void GetTaishoushaIDListForWaruTaishousha(IEnumerable<string> boshuudan, MasterDataSet.TeamReportMasterRow row, int taishoushaCountItemID, out IEnumerable<IGrouping<string, JissekiDataSet.JissekiRow>> taishoushaIDs, out IEnumerable<decimal> decimalValueList)
        {
            var rows = JissekiDataSet.Master.Jisseki.AsEnumerable().Where(x => x.ItemID == taishoushaCountItemID && !x.IsItemValueNull() && !string.IsNullOrEmpty(x.ItemValue) && boshuudan.Contains(x.TaishoushaID)).OrderBy(x => x.TaishoushaID).ThenBy(x => x.ItemSubNo);
            taishoushaIDs = rows.GroupBy(x => x.TaishoushaID);



            switch (row.ShuukeiType)
            {
                case "合計÷対象者数":

                    decimal dummy = 0;
                    decimalValueList = JissekiDataSet.Master.Jisseki.AsEnumerable().Where(x => x.ItemID == row.SourceItemID1 && !x.IsItemValueNull() && !string.IsNullOrEmpty(x.ItemValue) && boshuudan.Contains(x.TaishoushaID)).Where(x => decimal.TryParse(x.ItemValue, out dummy)).Select(x => decimal.Parse(x.ItemValue));
                    break;
                default:
                    decimalValueList = JissekiDataSet.Master.Jisseki.AsEnumerable().Where(x => x.ItemID == row.SourceItemID1 && !x.IsItemValueNull() && !string.IsNullOrEmpty(x.ItemValue) && boshuudan.Contains(x.TaishoushaID)).GroupBy(x => x.TaishoushaID).Select(x => (decimal)x.Count()); break;
            }
        }

        /// <summary>
        /// Narrows taishoushaIDList to the people who have a row of candidatesItemID whose value is
        /// among the candidate values.
        /// </summary>
        private List<string> GetTaishoushaList(int candidatesItemID, string candidatesValues)
        {
            string jouken = GetCandidatesJouken(candidatesItemID, candidatesValues);
            return GetTaishoushaList(taishoushaIDList, jouken);

        }

        /// <summary>
        /// Builds a DataView RowFilter from a '|'-separated list, dropping empty parts: "1|2|" for
        /// item 7 gives "ItemID=7 AND ItemValue IN ('1','2')". When no value remains, the filter
        /// matches any non-empty value of the item instead. candidatesValues must not be null,
        /// because it is split directly.
        /// </summary>
        private static string GetCandidatesJouken(int candidatesItemID, string candidatesValues)
        {
            string jouken = "";
            List<string> values = new List<string>(candidatesValues.Split(new char[] { '|' }));

            List<string> valueList = new List<string>();
            foreach (var value in values)
            {
                if (string.IsNullOrEmpty(value))
                {
                    continue;
                }
                else
                    valueList.Add("'" + value + "'");
            }
            if (valueList != null && valueList.Count > 0)
            {
                jouken = string.Format("ItemID={0:D} AND ItemValue IN ({1})", candidatesItemID, string.Join(",", valueList));
            }
            else
            {
                jouken = string.Format("ItemID={0:D} AND ItemValue<>''", candidatesItemID);
            }

            return jouken;
        }

        /// <summary>
        /// Writes three cells: the mean number of days between two dates per person, then the unit,
        /// then the person count. The population starts as taishoushaIDList and may be narrowed by
        /// PopulationFilter. GetTaishoushaList returns new lists, so the field itself is not
        /// changed here.
        /// </summary>
        private void SetNissuuGoukeiWaruTaishoushaSuu(int rowIndex, MasterDataSet.TeamReportMasterRow row, ref int colIndex)
        {
            List<string> taishoushaList = this.taishoushaIDList;

            //対象となる対象者IDのリストを確定します
            Regex filterRe = new Regex(@"#([0-9]+)=([^#]+)");
            // PopulationFilter has the form #itemID=v1+v2#itemID=v3. For example, "#12=1+2#15=3"
            // becomes "(ItemID=12 AND ItemValue IN ('1','2'))" and "(ItemID=15 AND ItemValue IN
            // ('3'))". Double quotes are removed from values and empty values are dropped. A part
            // whose digits are too large for an int is skipped.
            if (!string.IsNullOrEmpty(row.PopulationFilter))
            {

                {
                    List<string> list = new List<string>();
                    var sourceList = filterRe.Matches(row.PopulationFilter);
                    foreach (Match item in sourceList)
                    {
                        var itemIDStr = item.Groups[1].Value;
                        var csvStr = item.Groups[2].Value;
                        int itemID = 0;
                        if (int.TryParse(itemIDStr, out itemID))
                        {
                            string[] vs = csvStr.Split('+');
                            List<string> loadItems = new List<string>();
                            foreach (var s in vs)
                            {
                                if (!string.IsNullOrEmpty(s))
                                {
                                    loadItems.Add(string.Format("{0}{1}{0}", "'", s.Replace("\"", "")));
                                }
                            }
                            string jouken = string.Format("(ItemID={0} AND ItemValue IN ({1}))", itemID, string.Join(",", loadItems));

                            list.Add(jouken);
                        }
                    }
                    // Each entry narrows the list in turn, as one row holds one item ID.
                    foreach (var jouken in list)
                    {
                        taishoushaList = GetTaishoushaList(taishoushaList, jouken);
                    }
                }

            }

            // Only people for whom GetNissuu finds both dates are counted. Days of 10 and 20 plus
            // one person without dates give 30/2 = 15 over 2 people. When nobody is counted, the
            // value cell gets DBNull and the count cell shows (0件).
            decimal taishoushaSuu = 0;
            decimal nissuu = 0;
            foreach (var item in taishoushaList)
            {
                var val = GetNissuu(row, item);
                if (!DBStatic.IsNullOrDBNullOrEmptyString(val))
                {
                    nissuu = nissuu + (decimal)val;
                    taishoushaSuu++;
                }
            }

            SetValueIntoCell(ref colIndex, rowIndex, taishoushaSuu != 0 ? (object)(nissuu / taishoushaSuu) : DBNull.Value);
            SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
            SetTotalKensuuIntoCell(ref colIndex, rowIndex, taishoushaSuu);
        }

        /// <summary>
        /// Sets taishoushaIDList for the run and returns its size. The base list comes from
        /// JissekiDataSet.GetTaishoushaIDList with the ShuuryoushaOnly flag. Intersect with the
        /// filtered list keeps only IDs present in both and removes duplicates; a null filter list
        /// leaves the base list untouched.
        /// </summary>
        private decimal GetTaishoushaIDLists(ShuukeiMode mode)
        {
            taishoushaIDList = GetTaishoushaList(mode.ShuuryoushaOnly);

            if (mode.FilteredTaishoushaIDList != null)
            {
                taishoushaIDList = taishoushaIDList.Intersect(mode.FilteredTaishoushaIDList).ToList();
            }

            decimal taishoushaSuu = taishoushaIDList.Count;
            return taishoushaSuu;
        }

        /// <summary>
        /// Returns the ratio written in the percent cell. The result is DBNull when PercentType is
        /// none of the three handled values, or when the denominator is missing or zero. 対対象者数
        /// divides by the run's person count, so 3 out of 12 people gives 0.25, shown as (25.0%).
        /// </summary>
        private object CalcPercentValue(MasterDataSet.TeamReportMasterRow row, decimal dSum)
        {
            object value = DBNull.Value;
            if (!DBStatic.IsNullOrDBNull(dSum))
            {
                switch (row.PercentType)
                {
                    case "対対象者数":
                        if (taishoushaIDList != null && taishoushaIDList.Count > 0)
                        {
                            value = dSum / taishoushaIDList.Count;
                        }
                        break;
                    // Finds the grid row whose item number equals PercentItemID and divides by
                    // that row's first computed cell. The cell holds whatever it contains at this
                    // moment; ShuukeiMain fills rows from the top, so a referenced row above this
                    // one holds this run's value. Only the first matching row is used. A value
                    // that Convert.ToDecimal cannot convert leaves DBNull.
                    case "対別項目":
                        for (int rIndex = 0; rIndex < assjkDataGridView1.Rows.Count; rIndex++)
                        {
                            var no = assjkDataGridView1[cItemNo.Index, rIndex].Value;
                            // (int)no unboxes the value, so the bound ItemNo column must hold an
                            // int.
                            if (!DBStatic.IsNullOrDBNull(no) && (int)no == row.PercentItemID)
                            {
                                var denominator = assjkDataGridView1[fixedColumnsCount, rIndex].Value;
                                if (!DBStatic.IsNullOrDBNull(denominator))
                                {
                                    try
                                    {
                                        decimal d = Convert.ToDecimal(denominator);
                                        if (d != 0)
                                            value = dSum / d;
                                    }
                                    catch (Exception)
                                    {

                                    }

                                }
                                break;
                            }
                        }
                        break;
                    // Divides by the number of distinct people in taishoushaIDList who have a
                    // non-empty SourceItemID2 value; if there are none, the result stays DBNull.
                    case "対第2項目":
                        if (!row.IsSourceItemID2Null())
                        {
                            int denominator = CountTaishoushaIDBySecondItemValue(row);
                            if (denominator != 0)
                            {
                                value = dSum / denominator;
                            }
                        }
                        break;
                }

            }
            return value;
        }

        /// <summary>
        /// Counts people, not rows: GroupBy on TaishoushaID collapses several rows of one person
        /// into one.
        /// </summary>
        private int CountTaishoushaIDBySecondItemValue(MasterDataSet.TeamReportMasterRow row)
        {
            int denominator = JissekiDataSet.Master.Jisseki.AsEnumerable().Where(x => taishoushaIDList.Contains(x.TaishoushaID) && x.ItemID == row.SourceItemID2 && !x.IsItemValueNull() && x.ItemValue != "").GroupBy(x => x.TaishoushaID).Count();
            return denominator;
        }

        /// <summary>
        /// チーム情報に記録された対象者IDを持つ値のリストを返す
        /// 対象者は年度指定しない
        /// </summary>
        /// <param name="row"></param>
        /// <param name="shuukeiMode"></param>
        /// <returns></returns>
        private EnumerableRowCollection<JissekiDataSet.JissekiRow> GetJissekiRowsBySourceItemID1ForTeamInfo(MasterDataSet.TeamReportMasterRow row, ShuukeiMode shuukeiMode)
        {
            // Returns the SourceItemID1 rows that belong to the common team ID derived from
            // AreaID. When SourceItemSubNo1 is set, the requested sub number is SourceItemSubNo1
            // multiplied by Nendo; otherwise every sub number of the item is returned. The result
            // is deferred, so the filtering runs when the caller enumerates it.
            string taishoushaIDForTeam = TeamID.GetTaishoushaIDForCommonTeamJouhou(SettingDataSet.AreaID);
            EnumerableRowCollection<JissekiDataSet.JissekiRow> rows;
            if (row.IsSourceItemSubNo1Null())
            {
                rows = JissekiDataSet.Master.GetJissekiRows(row.SourceItemID1);
            }
            else
            {
                rows = JissekiDataSet.Master.GetJissekiRows(row.SourceItemID1, row.SourceItemSubNo1 * shuukeiMode.Nendo);
            }

            try
            {
                rows = rows.Where(x => x.TaishoushaID == taishoushaIDForTeam);
            }
            catch (Exception)
            {
            }
            return rows;
        }

        /// <summary>
        /// Same selection as the overload above, but for the people in taishoushaIDList instead of
        /// the team's own ID, with the same rule of SourceItemSubNo1 times Nendo.
        /// </summary>
        private EnumerableRowCollection<JissekiDataSet.JissekiRow> GetJissekiRowsBySourceItemID1ForTeamInfo(List<string> taishoushaIDList, MasterDataSet.TeamReportMasterRow row, ShuukeiMode shuukeiMode)
        {
            EnumerableRowCollection<JissekiDataSet.JissekiRow> rows;
            if (row.IsSourceItemSubNo1Null())
            {
                rows = JissekiDataSet.Master.GetJissekiRows(taishoushaIDList, row.SourceItemID1);
            }
            else
            {
                rows = JissekiDataSet.Master.GetJissekiRows(taishoushaIDList, row.SourceItemID1, row.SourceItemSubNo1 * shuukeiMode.Nendo);
            }

            return rows;
        }

        /// <summary>
        /// Fills dSum, noData and taishoushaSuu for one master row; all three are reset first, so
        /// every path leaves them set. For 合計, only the team's rows with ItemSubNo equal to
        /// Nendo*100 count, and taishoushaSuu becomes 1 when any exist, since the source is a
        /// single team record. Otherwise values are summed over the people in taishoushaIDList, and
        /// taishoushaSuu counts distinct people. If rows exist but none is numeric, noData is false
        /// and the sum is 0.
        /// </summary>
        private void CalcGoukei(MasterDataSet.TeamReportMasterRow row, string shuukeiType, ShuukeiMode shuukeiMode,
            ref decimal dSum, ref bool noData, ref decimal taishoushaSuu)
        {
            taishoushaSuu = 0;
            dSum = 0;
            noData = true;

            //集計方法に応じた値を収集する
            switch (shuukeiType)
            {
                case "合計":
                    {
                        //チーム情報、値を持つ行のみ
                        var rows = GetJissekiRowsBySourceItemID1ForTeamInfo(row, shuukeiMode).Where(x => decimal.TryParse(x.ItemValue, out decimal tempD));
                        //チーム情報、値を持ち、年度がplannedNendo
                        var decimalValueList = rows.Where(x => x.ItemSubNo == shuukeiMode.Nendo * 100).Select(x =>
                        {
                            decimal dummy = 0;
                            return decimal.TryParse(x.ItemValue, out dummy) ? decimal.Parse(x.ItemValue) : 0;
                        });
                        // decimalValueList is a LINQ query and is never null; Count() runs it.
                        if (decimalValueList == null || decimalValueList.Count() == 0)
                        {
                            dSum = 0;
                            taishoushaSuu = 0;
                            noData = true;
                        }
                        else
                        {
                            dSum = decimalValueList.Sum();
                            taishoushaSuu = 1;
                            noData = false;
                        }

                    }
                    break;
                default:
                    {
                        var decimalValueList = GetJissekiRowsBySourceItemID1ForTeamInfo(taishoushaIDList, row, shuukeiMode);

                        dSum = 0;
                        taishoushaSuu = 0;
                        if (decimalValueList != null && decimalValueList.Count() > 0)
                        {
                            dSum = decimalValueList.Where(x => decimal.TryParse(x.ItemValue, out decimal tempD)).Sum(x => decimal.Parse(x.ItemValue));
                            taishoushaSuu = decimalValueList.GroupBy(x => x.TaishoushaID).Count();
                            noData = false;
                        }
                        else
                        {
                            dSum = 0;
                            taishoushaSuu = 0;
                            noData = true;
                        }
                        break;
                    }
            }

        }

        /// <summary>
        /// Sums the Hiyou item at ItemSubNo 0 over taishoushaIDList, using only numeric rows for
        /// the sum and the count. Blank rows and rows whose value does not parse are counted
        /// separately; if any exist, one error box reports their combined number. With rows 1000,
        /// 2000, blank and "x", dSum is 3000, taishoushaSuu is 2 and the message reports 2 people;
        /// the caller then shows 1500.
        /// </summary>
        private void CalcHiyouGoukei(ref decimal dSum, ref bool noData, ref decimal taishoushaSuu, ShuukeiMode shuukeiMode)
        {

            var rows = JissekiDataSet.Master.GetJissekiRows(taishoushaIDList, (int)JissekiDataSet.JissekiItemID.Hiyou).Where(x => x.ItemSubNo == 0);

            var noCalcTaishousha = rows.Where(x => x.IsItemValueNull() || string.IsNullOrEmpty(x.ItemValue));
            var noCalcTaishousha2 = rows.Where(x => !x.IsItemValueNull() && !string.IsNullOrEmpty(x.ItemValue) && !decimal.TryParse(x.ItemValue, out decimal d));



            var decimalValueList = rows.Where(x => !x.IsItemValueNull() && !string.IsNullOrEmpty(x.ItemValue) && decimal.TryParse(x.ItemValue, out decimal d));
            noData = decimalValueList == null || decimalValueList.Count() == 0;
            dSum = decimalValueList.Select(x => decimal.Parse(x.ItemValue)).Sum();
            taishoushaSuu = decimalValueList.Count();
            if (noCalcTaishousha.Count() > 0 || noCalcTaishousha2.Count() > 0)
            {
                MsgBox.ShowError(
                    string.Format(
                        "{0:#,0}人の利用者の費用が計算できていません。\r\n" +
                        "チーム情報・対象者情報(訪問・会議)を確認してください。"
                        , noCalcTaishousha2.Count() + noCalcTaishousha.Count()));
            }
        }

        /// <summary>
        /// 平均値、中央値計算時に用いる値を返す
        /// summaryIDが複数の項目を指す場合は、taishoushaIDListを対象に絞込
        /// </summary>
        /// <param name="itemID"></param>
        /// <returns></returns>
        private EnumerableRowCollection<JissekiDataSet.JissekiRow> GetJissekiRowsHavingDecimalValues(List<string> taishoushaIDList, int itemID)
        {
            // Deferred: keeps the given people's rows of itemID whose value parses as a decimal,
            // so SumUpDecimalValues can parse them without failing.
            var rows = JissekiDataSet.Master.GetJissekiRows(taishoushaIDList, itemID).Where(x => decimal.TryParse(x.ItemValue, out decimal tempD));
            return rows;
        }

        /// <summary>
        /// 値範囲ごとにドリルダウンをする
        /// </summary>
        /// <param name="row"></param>
        /// <param name="rowIndex"></param>
        /// <param name="shuukeiType"></param>
        /// <param name="colIndex"></param>
        /// <param name="totalValue"></param>
        /// <param name="totalCount"></param>
        private void PutValuesIntoRanges(MasterDataSet.TeamReportMasterRow row, int rowIndex, string shuukeiType, ref int colIndex, ref decimal totalValue, ref decimal totalCount)
        {
            // Writes one text cell, one count cell and one percent cell per value range of
            // valueRangeView, which the caller has filtered to the item. Pass 0 only counts,
            // building totalCount and totalValue, because each percentage needs the total over all
            // ranges; pass 1 writes the cells. Values are read from jissekiView under the
            // RowFilter that ShuukeiByJissekiView left on it; for the 日数 type they are computed
            // with GetNissuu per person. Both bounds are inclusive, and a null bound is open.
            totalValue = 0;
            totalCount = 0;
            int count = 0;
            switch (shuukeiType)
            {
                case "値範囲別件数":
                case "値範囲別件数＋平均値":
                case "値範囲別件数＋平均値＋徘徊リスク":
                case "日数値範囲別件数＋平均値":
                case "値範囲別件数＋平均値＋介入時との差異":
                    {
                        for (int pass = 0; pass < 2; pass++) //1パス目は値のみ、2パス目はパーセンテージを埋める
                        {

                            //絞込が無い範囲
                            foreach (DataRowView rangeRowView in valueRangeView)
                            {

                                count = 0;
                                var rangeRow = rangeRowView.Row as MasterDataSet.TeamReportValueRangeMasterRow;
                                if (rangeRow != null)
                                {
                                    if (pass != 0)
                                    {
                                        var text = rangeRow.ItemRangeText;
                                        SetTextIntoCell(ref colIndex, rowIndex, text);
                                    }
                                    switch (shuukeiType)
                                    {

                                        case "値範囲別件数":
                                        case "値範囲別件数＋平均値":
                                        case "値範囲別件数＋平均値＋徘徊リスク":
                                        case "値範囲別件数＋平均値＋介入時との差異":
                                            foreach (DataRowView jissekiRowView in jissekiView)
                                            {
                                                var tid = jissekiRowView["TaishoushaID"] as string;
                                                if (!taishoushaIDList.Contains(tid))
                                                {
                                                    continue;
                                                }
                                                var itemValue = jissekiRowView["ItemValue"] as string;
                                                decimal value = 0;
                                                // Rows whose ItemValue is not numeric fail TryParse
                                                // and are skipped; a non-string value reads as null
                                                // and is skipped too.
                                                if (decimal.TryParse(itemValue, out value) &&
                                                    (rangeRow.IsMinValueNull() || rangeRow.MinValue <= value) &&
                                                    (rangeRow.IsMaxValueNull() || value <= rangeRow.MaxValue))
                                                {

                                                    count++;
                                                    if (pass == 0)
                                                    {
                                                        totalCount++;
                                                        totalValue += value;
                                                    }
                                                }
                                            }
                                            break;
                                        case "日数値範囲別件数＋平均値":
                                            foreach (var taishoushaID in taishoushaIDList)
                                            {
                                                var val = GetNissuu(row, taishoushaID);
                                                // GetNissuu runs once per person for each range and
                                                // each pass.
                                                if (!DBStatic.IsNullOrDBNull(val) &&
                                                    (rangeRow.IsMinValueNull() || rangeRow.MinValue <= (decimal)val) &&
                                                    (rangeRow.IsMaxValueNull() || (decimal)val <= rangeRow.MaxValue))
                                                {
                                                    count++;
                                                    if (pass == 0)
                                                    {
                                                        totalCount++;
                                                        totalValue += (decimal)val;
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                    // SetPercentIntoCell writes nothing and does not advance
                                    // colIndex when the row has no PercentType. count / totalCount
                                    // turns the int count into a decimal ratio: 3 of 12 gives
                                    // 0.25, shown as (25.0%). When pass 0 found nothing, every
                                    // percent cell gets DBNull.
                                    if (pass != 0)
                                    {
                                        SetValueIntoCell(ref colIndex, rowIndex, count);
                                        if (totalCount != 0)
                                        {
                                            SetPercentIntoCell(ref colIndex, rowIndex, count / totalCount, row);
                                        }
                                        else
                                        {
                                            SetPercentIntoCell(ref colIndex, rowIndex, DBNull.Value, row);
                                        }

                                    }
                                }
                            }
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Variant used by ShuukeiByJissekiView. Values come from GetJissekiRows over
        /// taishoushaIDList for SourceItemID1 instead of jissekiView. Pass 0 also collects every
        /// counted value in totalList, so ToukeiShori can derive the mean, median and standard
        /// deviation into the ref arguments. The method returns null; its results travel through
        /// the ref parameters and the written cells.
        /// </summary>
        private List<decimal> PutValuesIntoRanges(MasterDataSet.TeamReportMasterRow row, int rowIndex, string shuukeiType, ref int colIndex, ref decimal totalValue, ref decimal totalCount, ref decimal heikinti, ref decimal chuuouti, ref decimal hyoujunhensa, ShuukeiMode shuukeiMode)
        {
            totalValue = 0;
            totalCount = 0;
            int count = 0;
            var totalList = new List<decimal>();
            switch (shuukeiType)
            {
                case "値範囲別件数":
                case "値範囲別件数＋平均値":
                case "値範囲別件数＋平均値＋徘徊リスク":
                case "日数値範囲別件数＋平均値":
                case "値範囲別件数＋平均値＋介入時との差異":
                    {
                        var boshuudan = this.taishoushaIDList;
                        for (int pass = 0; pass < 2; pass++) //1パス目は値のみ、2パス目はパーセンテージを埋める
                        {

                            //絞込が無い範囲
                            foreach (DataRowView rangeRowView in valueRangeView)
                            {

                                count = 0;
                                var rangeRow = rangeRowView.Row as MasterDataSet.TeamReportValueRangeMasterRow;
                                if (rangeRow != null)
                                {
                                    if (pass != 0)
                                    {
                                        var text = rangeRow.ItemRangeText;
                                        SetTextIntoCell(ref colIndex, rowIndex, text);
                                    }
                                    switch (shuukeiType)
                                    {

                                        case "値範囲別件数":
                                        case "値範囲別件数＋平均値":
                                        case "値範囲別件数＋平均値＋徘徊リスク":
                                        case "値範囲別件数＋平均値＋介入時との差異":
                                            // For each range, the people's numeric SourceItemID1
                                            // rows are fetched and those within the inclusive
                                            // bounds are kept. Their count, sum and values feed
                                            // the totals only in pass 0, so pass 1 does not add
                                            // them twice.
                                            var decimalRows = JissekiDataSet.Master.GetJissekiRows(boshuudan, row.SourceItemID1).Where(x => decimal.TryParse(x.ItemValue, out decimal tempD));
                                            var decimalValuesInGroup = decimalRows.Where(x => (rangeRow.IsMinValueNull() || rangeRow.MinValue <= decimal.Parse(x.ItemValue)) && (rangeRow.IsMaxValueNull() || decimal.Parse(x.ItemValue) <= rangeRow.MaxValue)).Select(x => decimal.Parse(x.ItemValue));
                                            if (decimalValuesInGroup != null && decimalValuesInGroup.Count() > 0)
                                            {
                                                count = decimalValuesInGroup.Count();
                                                if (pass == 0)
                                                {
                                                    totalCount += count;
                                                    totalValue += decimalValuesInGroup.Sum();
                                                    totalList.AddRange(decimalValuesInGroup);
                                                }
                                            }
                                            break;
                                        case "日数値範囲別件数＋平均値":
                                            foreach (var taishoushaID in taishoushaIDList)
                                            {
                                                var val = GetNissuu(row, taishoushaID);
                                                if (!DBStatic.IsNullOrDBNull(val) &&
                                                    (rangeRow.IsMinValueNull() || rangeRow.MinValue <= (decimal)val) &&
                                                    (rangeRow.IsMaxValueNull() || (decimal)val <= rangeRow.MaxValue))
                                                {
                                                    count++;
                                                    if (pass == 0)
                                                    {
                                                        totalCount++;
                                                        totalValue += (decimal)val;
                                                        totalList.Add((decimal)val);
                                                    }
                                                }
                                            }
                                            break;
                                    }
                                    if (pass != 0)
                                    {
                                        SetValueIntoCell(ref colIndex, rowIndex, count);
                                        if (totalCount != 0)
                                        {
                                            SetPercentIntoCell(ref colIndex, rowIndex, count / totalCount, row);
                                        }
                                        else
                                        {
                                            SetPercentIntoCell(ref colIndex, rowIndex, DBNull.Value, row);
                                        }
                                    }
                                }
                            }
                            // ToukeiShori runs at the end of each pass. totalList only grows in
                            // pass 0, so both calls compute the same statistics from the values
                            // gathered there.
                            ToukeiShori(ref heikinti, ref chuuouti, ref hyoujunhensa, totalList);

                        }

                    }
                    break;

            }
            return null;
        }

        /// <summary>
        /// Computes the mean, median and population standard deviation of values, or sets all three
        /// to 0 for null or empty input. The median sorts a copy: 1, 3, 5, 7 gives (5+3)/2 = 4, and
        /// 1, 3, 5 gives 3. The deviation divides by n, not n-1: 2, 4, 4, 4, 5, 5, 7, 9 have mean 5
        /// and squared deviations summing to 32, so sqrt(32/8) = 2. A deferred query passed as
        /// values runs again on each enumeration.
        /// </summary>
        private static void ToukeiShori(ref decimal heikinti, ref decimal chuuouti, ref decimal hyoujunhensa, IEnumerable<decimal> values)
        {
            if (values != null && values.Count() > 0)
            {
                decimal totalValue = 0;
                foreach (var value in values)
                {
                    totalValue += value;
                }

                var list = new List<decimal>(values);
                list.Sort();
                int n = list.Count;
                chuuouti = n % 2 == 0 ? (list[n / 2] + list[(n / 2) - 1]) / 2 : list[(n - 1) / 2];

                decimal sumSquare = 0;
                heikinti = totalValue / n;
                foreach (var item in values)
                {
                    var x = item;
                    Debug.WriteLine("{0} , {1}", heikinti, x);
                    sumSquare += (x - heikinti) * (x - heikinti);
                }
                // The square root goes through double because decimal has no Sqrt, so the result
                // has double precision.
                hyoujunhensa = (decimal)Math.Sqrt(Convert.ToDouble(sumSquare / n));
            }
            else
            {
                heikinti = 0;
                chuuouti = 0;
                hyoujunhensa = 0;
            }

        }
        /// <summary>
        /// Maps each grid row index to the column index just after that row's last written cell.
        /// ShuukeiMain fills it on the first run, and FillPaddingCells pads each row from there.
        /// </summary>
        Dictionary<int, int> FilledColumnIndexList = new Dictionary<int, int>();

        /// <summary>
        /// 列を調整する
        /// 足りないセルにあらかじめpaddingCellsをいれる
        /// その後、filledColumnIndexで指定された、もっとも行の末尾まで伸びている行以外は、
        /// 最後までpaddingCellsで埋める
        /// 
        /// </summary>
        private void FillPaddingCells(
            Dictionary<int, int> FilledColumnIndexList)
        {
            //列を追加する
            int i = assjkDataGridView1.Columns.Add(new DataGridViewTextBoxColumn());
            // A 2-pixel spacer column is added at the right end before padding, so every row, the
            // longest included, gets at least one padding cell. ShuukeiMain's width adjustments
            // stop before this last column.
            assjkDataGridView1.Columns[i].MinimumWidth = 2;
            assjkDataGridView1.Columns[i].Width = 2;
            //行に対してパディングセルを挿入する
            foreach (var item in FilledColumnIndexList.Keys)
            {
                FillPaddingCells(FilledColumnIndexList, item);
            }
        }

        /// <summary>
        /// 列を調整する
        /// 足りないセルにあらかじめpaddingCellsをいれる
        /// その後、filledColumnIndexで指定された、もっとも行の末尾まで伸びている行以外は、
        /// 最後までpaddingCellsで埋める
        /// 
        /// </summary>
        private void FillPaddingCells(
            Dictionary<int, int> FilledColumnIndexList,
            int rowIndex)
        {
            // Pads from the row's recorded end to the last column. GetCellWithStyle advances c on
            // each call, which ends the loop. A row index missing from the dictionary would throw
            // KeyNotFoundException; the caller passes only existing keys.
            int c = FilledColumnIndexList[rowIndex];

            while (c < assjkDataGridView1.Columns.Count)
            {
                GetCellWithStyle(ref c, rowIndex,
                    PaddingCellStyle);
            }
        }

        /// <summary>
        /// Counts the IDs from GetTaishoushaList(bool) without applying FilteredTaishoushaIDList.
        /// </summary>
        private decimal GetZenTaishoushaSuu(bool shuuryoushaOnly)
        {
            var ids = GetTaishoushaList(shuuryoushaOnly);
            return ids.Count;
        }

        /// <summary>
        /// Returns the people of sourceIDList who have at least one Jisseki row matching the
        /// DataView RowFilter expression, each once, in the order they first appear in the filtered
        /// table. A filter that is not valid DataView syntax throws when RowFilter is assigned. The
        /// returned list is new, so callers can narrow a list repeatedly without changing the list
        /// they started from.
        /// </summary>
        private List<string> GetTaishoushaList(List<string> sourceIDList, string jissekiJouken)
        {
            var jv = new DataView(JissekiDataSet.Master.Jisseki);
            jv.RowFilter = jissekiJouken;

            var lst = new List<string>(
                jv.ToTable().AsEnumerable().Where(x => x["taishoushaid"] is string).GroupBy(x => (string)x["taishoushaid"]).Where(x => sourceIDList.Contains(x.Key)).Select(x => x.Key));

            return lst;
        }

        /// <summary>
        /// Same as the List overload. Calls with a List&lt;string&gt; argument bind to that
        /// overload; this one takes other enumerable sources.
        /// </summary>
        private IEnumerable<string> GetTaishoushaList(IEnumerable<string> sourceIDList, string jissekiJouken)
        {
            var jv = new DataView(JissekiDataSet.Master.Jisseki);
            jv.RowFilter = jissekiJouken;

            var lst = new List<string>(
                jv.ToTable().AsEnumerable().Where(x => x["taishoushaid"] is string).GroupBy(x => (string)x["taishoushaid"]).Where(x => sourceIDList.Contains(x.Key)).Select(x => x.Key));

            return lst;
        }

        /// <summary>
        /// Delegates to JissekiDataSet.GetTaishoushaIDList; during a run the flag comes from
        /// ShuukeiMode.ShuuryoushaOnly.
        /// </summary>
        private List<string> GetTaishoushaList(bool shuuryoushaOnly)
        {
            return JissekiDataSet.GetTaishoushaIDList(shuuryoushaOnly);
        }

        /// <summary>
        /// Deferred query over all Jisseki rows whose TaishoushaID is in idList.
        /// </summary>
        private EnumerableRowCollection<JissekiDataSet.JissekiRow> GetJissekiRowsByTaishoushaIDList(IEnumerable<string> idList)
        {
            return JissekiDataSet.Master.Jisseki.Where(x => idList.Contains(x.TaishoushaID));
        }

        /// <summary>
        /// 二地点の日数を調べます
        /// </summary>
        /// <param name="row"></param>
        /// <param name="taishoushaID"></param>
        /// <returns></returns>
        private object GetNissuu(MasterDataSet.TeamReportMasterRow row, string taishoushaID)
        {

            // Returns the whole days from the first date to the second as a decimal, or DBNull
            // when either date is missing. Each date is the latest valid date among the source
            // slots named by GetHidukeItemIndexList. Dates are reduced to midnight before
            // subtracting, so the span is a whole number of days and Math.Truncate has no fraction
            // to drop. If the second date is earlier, the result is negative.
            string[] valueStrings = GetDateValuesAsString(row, taishoushaID);
            List<int[]> indexList = GetHidukeItemIndexList(row);
            DateTime hiduke1 = DateTime.Today;
            DateTime hiduke2 = DateTime.Today;

            if (TryParseDate(valueStrings, indexList[0], out hiduke1) && TryParseDate(valueStrings, indexList[1], out hiduke2))
            {
                TimeSpan diff = hiduke2.Subtract(hiduke1);
                //小数点以下切り捨て
                decimal nissuu = Convert.ToDecimal(Math.Truncate(diff.TotalDays));
                return nissuu;
            }
            else
                return DBNull.Value;
        }

        /// <summary>
        /// Lists the 1-based source slots for the two dates. For 最短日数合計÷対象者数, the start is the
        /// later of slots 1 and 2 and the end is slot 3. For every other type, the start is slot 1
        /// and the end is the later of slots 2 and 3.
        /// </summary>
        private static List<int[]> GetHidukeItemIndexList(MasterDataSet.TeamReportMasterRow row)
        {
            List<int[]> indexList = new List<int[]>();

            switch (row.ShuukeiType)
            {
                case "最短日数合計÷対象者数":
                    indexList.Add(new int[] { 1, 2 });
                    indexList.Add(new int[] { 3 });
                    break;
                default:
                    indexList.Add(new int[] { 1 });
                    indexList.Add(new int[] { 2, 3 });
                    break;
            }
            return indexList;
        }

        /// <summary>
        /// Parses the slots listed in indexList with Wareki.TryParse and returns the latest date
        /// that parsed; slots that fail are skipped. If none parse, value is set to today and false
        /// is returned. Indexes are 1-based, so index 3 reads values[2].
        /// </summary>
        private static bool TryParseDate(string[] values, IEnumerable<int> indexList, out DateTime value)
        {
            List<DateTime> hidukeList = new List<DateTime>();
            DateTime dTemp;

            foreach (int itemIndex in indexList)
            {
                dTemp = DateTime.Today;
                string v = values[itemIndex - 1];
                if (Wareki.TryParse(v, out dTemp))
                {
                    hidukeList.Add(dTemp.Date);
                }
            }
            bool r;
            if (hidukeList != null && hidukeList.Count > 0)
            {


                value = hidukeList.AsEnumerable().Max(x => x);
                r = true;
            }
            else
            {
                value = DateTime.Today;
                r = false;
            }

            return r;
        }

        /// <summary>
        /// Reads up to three values for one person, one per SourceItemID1..3 with its matching
        /// SourceItemSubNo, using 0 as the sub number when that column is null. A slot whose item
        /// ID is null comes back as an empty string, so the array always has three entries.
        /// </summary>
        private static string[] GetDateValuesAsString(MasterDataSet.TeamReportMasterRow row, string taishoushaID)
        {
            int k1 = row.IsSourceItemSubNo1Null() ? 0 : row.SourceItemSubNo1;
            int k2 = row.IsSourceItemSubNo2Null() ? 0 : row.SourceItemSubNo2;
            int k3 = row.IsSourceItemSubNo3Null() ? 0 : row.SourceItemSubNo3;
            int[] kikanHikaku = new int[] { k1, k2, k3 };

            int i1 = row.IsSourceItemID1Null() ? 0 : row.SourceItemID1;
            int i2 = row.IsSourceItemID2Null() ? 0 : row.SourceItemID2;
            int i3 = row.IsSourceItemID3Null() ? 0 : row.SourceItemID3;
            int[] items = new int[] { i1, i2, i3 };
            string[] vs = new string[items.Length];
            for (int i = 0, length = items.Length; i < length; i++)
            {
                vs[i] = items[i] != 0 ? JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, taishoushaID, items[i], kikanHikaku[i]) : "";
            }
            return vs;
        }

        /// <summary>
        /// Runs after Load. It disables print and save, binds the grid to a copy of
        /// TeamReportMaster with one grid row per master row, and sizes the fixed columns.
        /// InitCellStyles then resets the default font to 9 points after the 6-point line above,
        /// and the derived styles are sized from that 9-point value.
        /// </summary>
        private void TeamSoukatu_Shown(object sender, EventArgs e)
        {
            SetButtonEnable(false);

            mainTable = MasterDataSet.Master.TeamReportMaster.Copy();



            assjkDataGridView1.DefaultCellStyle.Font = new Font("Meiryo UI", 6);

            InitCellStyles();

            // AutoGenerateColumns must be false before DataSource is set; otherwise columns for
            // the master fields would be added and fixedColumnsCount would no longer mark where
            // computed cells begin.
            assjkDataGridView1.AutoGenerateColumns = false;
            assjkDataGridView1.DataSource = mainTable;

            assjkDataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            // Under Mono an AutoSize grid is laid out again at every paint and the program never idles.
            assjkDataGridView1.AutoSize = Type.GetType("Mono.Runtime") == null;

            foreach (DataGridViewColumn column in assjkDataGridView1.Columns)
            {
                if (column.Visible)
                {
                    assjkDataGridView1.AutoResizeColumn(column.Index);
                }
            }
            // Format sections are positive;negative;zero, so positive item numbers show as digits,
            // negative ones as an empty string and zero as 0.
            cItemNo.DefaultCellStyle.Format = "#0;\"\";0";
        }

        /// <summary>
        /// Starts one run: it builds a fresh TeamInfoRowsDictionary and a ShuukeiMode from the
        /// current filter state, then calls ShuukeiMain. Any exception is shown as a message. The
        /// buttons are enabled only after a run completes, and the cursor and layout are restored
        /// in every case.
        /// </summary>
        private void ExecShuukei()
        {
            Cursor = Cursors.WaitCursor;
            progressBar1.Value = progressBar1.Minimum;
            assjkDataGridView1.SuspendLayout();
            try
            {
                dic = new TeamInfoRowsDictionary(JissekiDataSet.Master.Jisseki);
                ShuukeiMode mode = new ShuukeiMode(this);

                ShuukeiMain(mode);

                SetButtonEnable(true);
            }
            catch (Exception e)
            {
                MsgBox.ShowError(e.Message);
            }
            finally
            {
                assjkDataGridView1.ResumeLayout();
                Cursor = Cursors.Default;
            }
        }

        private void execButtonBase3_MouseClick(object sender, MouseEventArgs e)
        {

        }



        /// <summary>
        /// Double-clicking the form toggles the hidden ShuukeiType column, which shows each row's
        /// aggregation type.
        /// </summary>
        private void TeamSoukatu_DoubleClick(object sender, EventArgs e)
        {
            cShuukeiType.Visible = !cShuukeiType.Visible;
        }

        /// <summary>
        /// Any error during preview or printing is replaced by one fixed message asking the user to
        /// check the printer settings.
        /// </summary>
        private void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                Print();
            }
            catch (Exception)
            {
                MsgBox.ShowError("印刷処理中にエラーが発生しました。\r\nプリンターの設定を見直してください。");
            }
        }

        /// <summary>
        /// 印刷を実行します
        /// </summary>
        private void Print()
        {
            // Copies paper size, orientation and margins from the page setup dialog into the
            // printer settings before the preview. This way the paper size chosen in the
            // background and the margins set in SetupPageSettings reach printDocument1.
            printDialog1.PrinterSettings = pageSetupDialog1.PrinterSettings;
            printDialog1.PrinterSettings.DefaultPageSettings.PaperSize = pageSetupDialog1.PageSettings.PaperSize;
            printDialog1.PrinterSettings.DefaultPageSettings.Landscape = pageSetupDialog1.PageSettings.Landscape;
            printDialog1.PrinterSettings.DefaultPageSettings.Margins = pageSetupDialog1.PageSettings.Margins;
            printDocument1.PrinterSettings = printDialog1.PrinterSettings;

            // The using block disposes PreviewForm once its dialog closes.
            using (PreviewForm pageForm = new PreviewForm(printDocument1))
            {
                pageForm.ShowDialog();
            }
        }


        /// <summary>
        /// 用紙サイズを設定する
        /// </summary>
        private void SetupPageSize()
        {
            // Runs on the worker thread. A3 is tried before A4: the first paper whose name
            // contains "A3" is reported, and A4 is searched for only when no A3 paper exists.
            // Nothing is reported when neither exists, which leaves the default paper size. The
            // handler ignores the progress value 50; only UserState carries the paper.
            bool isPaper = false;
            foreach (string pagesizeName in new string[] { "A3", "A4" })
            {
                foreach (PaperSize p in printDocument1.PrinterSettings.PaperSizes)
                {
                    if (p.PaperName.Contains(pagesizeName))
                    {
                        //Uiスレッド以外からUiスレッドのコントロールを触ってはいけないので、
                        //ProgressChangedイベントを使う
                        PaperSizeSettingWorker.ReportProgress(50, p);
                        isPaper = true;
                        break;
                    }
                }
                if (isPaper)
                {
                    break;
                }
            }

        }

        private void printDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The title and print time sit in the top band of the margin rectangle, with the grid
            // below. After shrinking by 5 on each side, the area moves down by the title height h
            // and then shrinks by h at top and bottom. Its top becomes margin.Top + 5 + 2h and its
            // height margin.Height - 10 - 2h, leaving room for the title at margin.Top and the
            // print time one line lower.
            Rectangle margin = PrintUnit.SetPointUnit(sender, e);
            string title = string.Format("チーム指標 [チームID：{0}]", SettingDataSet.AreaID);
            var titleFont = new Font("Meiryo UI", 14);
            SizeF TitleSize = e.Graphics.MeasureString(title, titleFont);
            {
                Rectangle area = margin;
                area.Inflate(-5, -5);
                area.Offset(0, (int)(TitleSize.Height * 1.0f));
                area.Inflate(0, -(int)(TitleSize.Height * 1.0f));

                // The grid prints at 8 points in the default cell font family; the font is
                // disposed right after use.
                var f = new Font(assjkDataGridView1.DefaultCellStyle.Font.FontFamily, 8);
                assjkDataGridView1.Print(e, area, f);
                f.Dispose();
            }
            {
                // The title is centred across the margin width. The print time is right-aligned
                // and placed one text line below the top.
                e.Graphics.DrawString(title, titleFont, Brushes.Black, margin.Left + (margin.Width - TitleSize.Width) / 2, margin.Top);
                string printDateString = string.Format("作成日時：{0:yyyy年M月d日 H:mm:ss}", System.DateTime.Now);
                var printFont = new System.Drawing.Font(titleFont.FontFamily, 10);
                SizeF printDateSize = e.Graphics.MeasureString(printDateString, printFont);
                e.Graphics.DrawString(printDateString, printFont, Brushes.Black, margin.Right - printDateSize.Width, margin.Top + printDateSize.Height);
                printFont.Dispose();
            }
            titleFont.Dispose();

        }

        /// <summary>
        /// Exports the visible grid columns, one CSV row per grid row, using each cell's formatted
        /// text. A value wrapped in parentheses loses them, so "(25.0%)" is saved as "25.0%" and
        /// "(12件)" as "12件". The default file name embeds AreaID and today's month and day as MMdd.
        /// A cancelled dialog saves nothing.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            string filename = string.Format("shihyo[{0}]-{1:MMdd}.csv", SettingDataSet.AreaID, DateTime.Today);

            SaveFileDialog dlg = new SaveFileDialog();
            dlg.DefaultExt = "csv";
            dlg.Filter = @"CSVファイル (*.CSV)|*.csv|すべてのファイル|*.*";
            dlg.FileName = filename;

            var result = dlg.ShowDialog();
            if (result != DialogResult.OK) return;

            // Columns are named #0, #1, … in visible order; the names only identify the DataTable
            // columns.
            var dt = new DataTable();
            int column = 0;
            for (int col = 0; col < assjkDataGridView1.Columns.Count; col++)
            {
                if (assjkDataGridView1.Columns[col].Visible)
                {
                    dt.Columns.Add(string.Format("#{0}", column++), typeof(string));
                }
            }
            for (int row = 0; row < assjkDataGridView1.Rows.Count; row++)
            {
                var newRow = dt.NewRow();
                column = 0;
                for (int col = 0; col < assjkDataGridView1.Columns.Count; col++)
                {
                    if (assjkDataGridView1.Columns[col].Visible)
                    {
                        var val = assjkDataGridView1[col, row].FormattedValue;
                        if (!DBStatic.IsNullOrDBNull(val))
                        {
                            var strVal = val as string;
                            if (strVal != null && strVal.Length >= 2 && strVal.Substring(0, 1) == "(" && strVal.Substring(strVal.Length - 1, 1) == ")")
                            {
                                strVal = strVal.Substring(1, strVal.Length - 2);
                            }
                            newRow[column++] = strVal;
                        }
                    }
                }
                dt.Rows.Add(newRow);
            }
            dt.AcceptChanges();
            var path = dlg.FileName;
            CSV.ExportAsSJIS(path, dt);
            result = MsgBox.ShowInfo(string.Format("チームデータを {0} に保存しました。", dlg.FileName));
        }

        private void shuukeiButton_Click(object sender, EventArgs e)
        {
            ExecShuukei();
        }

        /// <summary>
        /// PageSetupDialog writes accepted changes into the same PageSettings object that Print
        /// later copies.
        /// </summary>
        private void pageSettingButton_Click(object sender, EventArgs e)
        {
            pageSetupDialog1.Document = printDocument1;
            DialogResult result = pageSetupDialog1.ShowDialog();

            if (result != DialogResult.OK) return;
        }

        /// <summary>
        /// The dialog receives the shared shuukeiTaishoushaFilter. The filtered ID list is rebuilt
        /// only on OK, and it takes effect at the next 集計 run, when ShuukeiMode copies it.
        /// </summary>
        private void taishoushaFilterButton_Click(object sender, EventArgs e)
        {
            DialogResult result;
            using (TaishoushaSiborikomiForm form = new TaishoushaSiborikomiForm(shuukeiTaishoushaFilter))
            {
                result = form.ShowDialog(this);
            }

            if (result != DialogResult.OK) return;
            FilteredTaishoushIDList = shuukeiTaishoushaFilter.GetTaishoushaIDList();
        }

        private void PaperSizeSettingWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            SetupPageSize();
        }

        /// <summary>
        /// Runs on the UI thread, because the worker was started from it, so assigning the page
        /// setup's PaperSize here is allowed.
        /// </summary>
        private void PaperSizeSettingWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            var ps = e.UserState as PaperSize;
            pageSetupDialog1.PageSettings.PaperSize = ps;
        }

        /// <summary>
        /// Cell styles built once by InitCellStyles and assigned by reference to many cells.
        /// Changing one at runtime would change every cell that uses it, so per-cell tweaks clone
        /// the style first.
        /// </summary>
        ASSJKDataGridViewCellStyle ValueCellStyle;
        ASSJKDataGridViewCellStyle HeikinValueCellStyle;
        ASSJKDataGridViewCellStyle ValueAsPercentCellStyle;

        ASSJKDataGridViewCellStyle PercentCellStyle;

        ASSJKDataGridViewCellStyle TextCellStyle;
        ASSJKDataGridViewCellStyle UnitCellStyle;
        ASSJKDataGridViewCellStyle PaddingCellStyle;
        ASSJKDataGridViewCellStyle BunsiBunboCellStyle;
        ASSJKDataGridViewCellStyle TotalKensuuCellStyle;

        ASSJKDataGridViewCellStyle DisabledItemNameStyle;

        /// <summary>
        /// Builds the shared styles. Several are clones of ValueCellStyle or TextCellStyle, so they
        /// inherit alignment and colours before their own changes, and each gets its own
        /// FontSizeGroup number. The percent and fraction styles use 80% of the 9-point default:
        /// 7.2 points, in italic.
        /// </summary>
        private void InitCellStyles()
        {

            assjkDataGridView1.DefaultCellStyle.Font = new Font("Meiryo UI", 9);

            ValueCellStyle = new ASSJKDataGridViewCellStyle();

            ValueCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;


            // "#,0.#" groups thousands and shows at most one decimal: 1234.56 becomes 1,234.6, and
            // 3 becomes 3.
            ValueCellStyle.Format = "#,0.#";
            ValueCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeCellEachRow;
            ValueCellStyle.FontSizeGroup = 1;

            HeikinValueCellStyle = ValueCellStyle.Clone() as ASSJKDataGridViewCellStyle;
            // "#0.0" always shows one decimal, so a mean of 3 shows as 3.0.
            HeikinValueCellStyle.Format = "#0.0";
            HeikinValueCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeAllCells;

            ValueAsPercentCellStyle = ValueCellStyle.Clone() as ASSJKDataGridViewCellStyle;
            // "#0.0%" multiplies by 100, so 0.256 shows as 25.6%.
            ValueAsPercentCellStyle.Format = "#0.0%";
            ValueAsPercentCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeAllCells;

            PercentCellStyle = new ASSJKDataGridViewCellStyle();
            PercentCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // The parentheses are part of the format, so 0.25 shows as (25.0%); saveButton_Click
            // strips them again on export.
            PercentCellStyle.Format = "(#0.0%)";
            PercentCellStyle.Font = new Font(assjkDataGridView1.DefaultCellStyle.Font.FontFamily,
                assjkDataGridView1.DefaultCellStyle.Font.Size * 0.8f, FontStyle.Italic);
            PercentCellStyle.BackColor = Color.LightYellow;
            PercentCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeAllCells;
            PercentCellStyle.FontSizeGroup = 2;

            TextCellStyle = new ASSJKDataGridViewCellStyle();
            TextCellStyle.BackColor = Color.LightCyan;
            TextCellStyle.ForeColor = Color.Blue;
            TextCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            TextCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.AdjustToCell;
            TextCellStyle.FontSizeGroup = 3;

            UnitCellStyle = TextCellStyle.Clone() as ASSJKDataGridViewCellStyle;
            UnitCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            UnitCellStyle.ForeColor = ValueCellStyle.ForeColor;
            UnitCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.AdjustToCell;
            UnitCellStyle.FontSizeGroup = 4;


            PaddingCellStyle = TextCellStyle.Clone() as ASSJKDataGridViewCellStyle;
            PaddingCellStyle.BackColor = assjkDataGridView1.DefaultCellStyle.BackColor;
            PaddingCellStyle.FontSizeGroup = 5;

            BunsiBunboCellStyle = new ASSJKDataGridViewCellStyle();
            BunsiBunboCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

            BunsiBunboCellStyle.Format = "";
            BunsiBunboCellStyle.Font = new Font(assjkDataGridView1.DefaultCellStyle.Font.FontFamily, assjkDataGridView1.DefaultCellStyle.Font.Size * 0.8f, FontStyle.Italic);
            BunsiBunboCellStyle.BackColor = Color.LightCyan;
            BunsiBunboCellStyle.ForeColor = Color.Black;
            BunsiBunboCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeAllCells;
            BunsiBunboCellStyle.FontSizeGroup = 6;

            TotalKensuuCellStyle = TextCellStyle.Clone() as ASSJKDataGridViewCellStyle;
            TotalKensuuCellStyle.ForeColor = Color.Black;
            TotalKensuuCellStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.MinimumSizeInSameTypeAllCells;
            TotalKensuuCellStyle.FontSizeGroup = 7;

            DisabledItemNameStyle = ValueCellStyle.Clone() as ASSJKDataGridViewCellStyle;
            DisabledItemNameStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            DisabledItemNameStyle.BackColor = Color.LightGray;
            DisabledItemNameStyle.FontSizeMode = ASSJKDataGridViewFontSizeMode.None;
            DisabledItemNameStyle.FontSizeGroup = -1;

            assjkDataGridView1.PaddingCellStyle = PaddingCellStyle;
        }

        /// <summary>
        /// Returns the cell at colIndex, adding text columns on the right until that index exists.
        /// Cells are written left to right, so normally one column is added per call. Columns are
        /// numbered from 1 at the first computed column: with four fixed columns, index 4 gets
        /// header #1 and name 列#1. Grid rows already exist from the data binding, so only columns
        /// are added here.
        /// </summary>
        private DataGridViewTextBoxCell GetCell(int colIndex, int rowIndex)
        {
            while (assjkDataGridView1.Columns.Count <= colIndex)
            {
                try
                {

                    DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();

                    var number = colIndex - fixedColumnsCount;

                    col.Name = string.Format("列#{0}", number + 1);
                    col.HeaderText = string.Format("#{0}", number + 1);
                    assjkDataGridView1.Columns.Add(col);
                }
                catch (Exception)
                {
                }
            }
            var cell = assjkDataGridView1[colIndex, rowIndex] as System.Windows.Forms.DataGridViewTextBoxCell;
            return cell;
        }

        private DataGridViewCell SetValueIntoCell(ref int colIndex, int rowIndex, object value)
        {
            return GetCellWithStyle(ref colIndex, rowIndex, value, ValueCellStyle);
        }

        /// <summary>
        /// Converts int, decimal or numeric text to decimal before writing, so 1200 and "1200" both
        /// become 1200m. Any other type, DBNull, or text that does not parse gives nullText, or
        /// DBNull when nullText is null.
        /// </summary>
        private DataGridViewCell SetDecimalValueIntoCell(ref int colIndex, int rowIndex, object value, object nullText = null)
        {
            object d = nullText;
            if (value != null)
            {
                var type = value.GetType();

                if (type == typeof(decimal) || type == typeof(int))
                {
                    d = Convert.ToDecimal(value);
                }
                else if (type == typeof(string))
                {
                    decimal n = 0;
                    if (decimal.TryParse(value as string, out n))
                    {
                        d = n;
                    }
                }
            }
            return SetValueIntoCell(ref colIndex, rowIndex, d ?? DBNull.Value);
        }

        private DataGridViewCell
            SetHeikinValueIntoCell(ref int colIndex, int rowIndex, object value)
        {
            return GetCellWithStyle(ref colIndex, rowIndex, value, HeikinValueCellStyle);
        }

        private DataGridViewCell SetValueAsPercentIntoCell(ref int colIndex, int rowIndex, object value)
        {
            return GetCellWithStyle(ref colIndex, rowIndex, value, ValueAsPercentCellStyle);

        }

        /// <summary>
        /// When the row has no PercentType, nothing is written, colIndex stays where it is and null
        /// is returned, so such rows have one cell fewer per group. For 単位表示 rows the percent slot
        /// holds unit text such as 円/時間. Those cells get a cloned style, left-aligned on white, so
        /// the shared PercentCellStyle is not changed.
        /// </summary>
        private DataGridViewCell
            SetPercentIntoCell(ref int colIndex, int rowIndex, object percent, MasterDataSet.TeamReportMasterRow teamReportMasterRow)
        {
            if (DBStatic.IsNullOrDBNullOrEmptyString(teamReportMasterRow.PercentType))
            {
                return null;
            }
            else
            {
                var cell = GetCellWithStyle(ref colIndex, rowIndex, percent, PercentCellStyle);
                if (teamReportMasterRow.PercentType == "単位表示")
                {
                    var style = cell.Style.Clone() as ASSJKDataGridViewCellStyle;
                    style.Alignment = DataGridViewContentAlignment.MiddleLeft;
                    style.BackColor = Color.White;
                    cell.Style = style;
                }
                return cell;
            }
        }

        private DataGridViewCell SetTextIntoCell(ref int colIndex, int rowIndex, string text)
        {
            return GetCellWithStyle(ref colIndex, rowIndex, text, TextCellStyle);
        }

        private DataGridViewCell SetUnitIntoCell(ref int colIndex, int rowIndex, string unit)
        {
            return GetCellWithStyle(ref colIndex, rowIndex, unit, UnitCellStyle);
        }

        /// <summary>
        /// A decimal becomes text such as (1,234件). Strings and other values are written as given,
        /// so callers that pass pre-formatted text keep their own wording.
        /// </summary>
        private DataGridViewCell SetTotalKensuuIntoCell(ref int colIndex, int rowIndex, object value)
        {
            if (value != null && value.GetType() == typeof(decimal))
            {
                value = string.Format("({0:#,0}件)", value);
            }
            return GetCellWithStyle(ref colIndex, rowIndex, value, TotalKensuuCellStyle);
        }

        private DataGridViewCell SetBunsiBunboIntoCell(ref int colIndex, int rowIndex, object value)
        {
            return GetCellWithStyle(ref colIndex, rowIndex, value, BunsiBunboCellStyle);
        }

        /// <summary>
        /// Writes one cell such as (3/12人) from the numerator, denominator and unit, with thousands
        /// separators.
        /// </summary>
        private DataGridViewCell SetBunsiBunboIntoCell(ref int colIndex, int rowIndex, object bunsi, object bunbo, object unit)
        {
            string value = string.Format("({0:#,0}/{1:#,0}{2})"
                , bunsi, bunbo, unit);

            return SetBunsiBunboIntoCell(ref colIndex, rowIndex, value);
        }

        /// <summary>
        /// Every setter ends here: the cell at colIndex is fetched, styled and given its value, and
        /// colIndex moves one column right. Consecutive calls therefore lay cells out from left to
        /// right.
        /// </summary>
        private DataGridViewTextBoxCell
            GetCellWithStyle(ref int colIndex, int rowIndex, object value, DataGridViewCellStyle style)
        {
            var cell = GetCellWithStyle(ref colIndex, rowIndex, style);
            cell.Value = value;
            return cell;
        }

        /// <summary>
        /// colIndex++ passes the current index to GetCell, then increments the caller's variable
        /// through ref.
        /// </summary>
        private DataGridViewTextBoxCell
            GetCellWithStyle(ref int colIndex, int rowIndex, DataGridViewCellStyle style)
        {
            var cell = GetCell(colIndex++, rowIndex);
            cell.Style = style;
            return cell;
        }

        /// <summary>
        /// マスタの各行について集計方法に応じた値をグリッドに書き込みます
        /// </summary>
        /// <param name="shuukeiMode"></param>
        private void ShuukeiMain(ShuukeiMode shuukeiMode)
        {
            // Fills every grid row for one run. taishoushaIDList is set first, and
            // zenTaishoushaSuu holds its size. Rows are processed top to bottom, each starting at
            // fixedColumnsCount. After the rows, padding runs once, columns and rows are
            // auto-sized, and the computed columns are widened so that each position in a group of
            // three gets the largest width found at that position in any group. teamInfo holds
            // every numeric team-type row and is used for averages across teams.
            decimal zenTaishoushaSuu = GetTaishoushaIDLists(shuukeiMode);
            progressBar1.Maximum = assjkDataGridView1.Rows.Count;
            progressBar1.Value = 0;
            var teamInfo = GetTeamInfo();

            for (int rowIndex = 0; rowIndex < assjkDataGridView1.Rows.Count; rowIndex++)
            {
                // rowView is the bound master row. row is null when the bound row is not a
                // TeamReportMasterRow, and that grid row is then left as it is.
                var rowView = assjkDataGridView1.Rows[rowIndex].DataBoundItem as DataRowView;
                var row = rowView.Row as MasterDataSet.TeamReportMasterRow;
                Debug.WriteLine("集計中#{0} {1}", rowIndex, rowView["itemname"]);
                if (row != null)
                {
                    string shuukeiType = row.ShuukeiType;
                    int colIndex = fixedColumnsCount;

                    switch (shuukeiType)
                    {
                        // Shows the run's person count. The percent cell, written only when
                        // PercentType is set, stays empty.
                        case "対象者数":
                            SetValueIntoCell(ref colIndex, rowIndex, zenTaishoushaSuu);
                            SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
                            SetPercentIntoCell(ref colIndex, rowIndex, DBNull.Value, row);
                            break;
                        // Writes one group of name, value and unit cells per item ID, from
                        // SourceItemID1 to SourceItemID2 inclusive. With team information, the
                        // value comes from the team's own row. Without it, the row is greyed, 職種単価
                        // shows the average across teams, and 職種単価(その他) shows an empty cell. The
                        // unit text goes through SetPercentIntoCell, which writes it only when
                        // PercentType is set.
                        case "職種単価":
                        case "職種単価(その他)":
                            {
                                bool available = shuukeiMode.IsCommonTeamJouhouAvailable();
                                if (!available)
                                {
                                    SetRowDisabled(rowIndex);
                                }
                                for (int itemID = row.SourceItemID1; itemID <= row.SourceItemID2; itemID++)
                                {
                                    var itemRow = MasterDataSet.Master.ItemMaster.FindByItemID(itemID);
                                    if (itemRow != null)
                                    {
                                        SetTextIntoCell(ref colIndex, rowIndex, itemRow.ItemName);
                                        if (available)
                                        {
                                            // Reads the team's own row through dic; when the row
                                            // is missing, the value cell gets DBNull.
                                            var tankaRow = GetShokushuTankaRow(shuukeiMode, itemID);
                                            if (tankaRow != null)
                                            {
                                                SetDecimalValueIntoCell(ref colIndex, rowIndex, tankaRow.ItemValue);
                                            }
                                            else
                                            {
                                                SetDecimalValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                            }
                                        }
                                        else if (row.ShuukeiType == "職種単価")
                                        {
                                            // Averages across teams from teamInfo at ItemSubNo
                                            // Nendo, or DBNull when no values exist.
                                            var average = CalcTeamAverage(teamInfo, row, itemID, shuukeiMode.Nendo);
                                            SetDecimalValueIntoCell(ref colIndex, rowIndex, average);
                                        }
                                        else
                                        {
                                            SetTextIntoCell(ref colIndex, rowIndex, "");
                                        }
                                        SetPercentIntoCell(ref colIndex, rowIndex, "円/時間", row);
                                    }
                                }
                            }
                            break;
                        // With team information, shows the value stored under the area's
                        // terminal-type team ID at ItemSubNo Nendo. Otherwise the row is greyed
                        // and the average across teams for the same item is shown instead.
                        case "会議平均費用":
                            if (shuukeiMode.IsCommonTeamJouhouAvailable())
                            {
                                string teamTaishoushaID = TeamID.GetTaishoushaIDForTeamJouhou(SettingDataSet.AreaID, TeamIDType.Terminal);
                                string hiyou = JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, teamTaishoushaID, JissekiDataSet.JissekiItemID.TeamHiyouHeikin, shuukeiMode.Nendo);
                                SetDecimalValueIntoCell(ref colIndex, rowIndex, hiyou);
                                SetTextIntoCell(ref colIndex, rowIndex, "円/時間");
                            }
                            else
                            {
                                SetRowDisabled(rowIndex);
                                var average = CalcTeamAverage(teamInfo, row, (int)JissekiDataSet.JissekiItemID.TeamHiyouHeikin, shuukeiMode.Nendo);
                                SetDecimalValueIntoCell(ref colIndex, rowIndex, average);
                                SetTextIntoCell(ref colIndex, rowIndex, "円/時間");
                            }
                            break;
                        // Shows the numerator over the denominator times 100, with one decimal, as
                        // text: 3 of 12 gives "25.0". Both values are read from the common team
                        // record at ItemSubNo Nendo*100. When either does not parse, or the
                        // denominator is 0, the value cell is empty. The fraction cell shows the
                        // parsed values, with 0 for any value not parsed.
                        case "対象者出現割合":
                            if (shuukeiMode.IsCommonTeamJouhouAvailable())
                            {
                                string teamTaishoushaID = TeamID.GetTaishoushaIDForCommonTeamJouhou(SettingDataSet.AreaID);
                                string bunsiStr = JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, teamTaishoushaID, row.SourceItemID1, shuukeiMode.Nendo * 100);
                                string bunboStr = JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, teamTaishoushaID, row.SourceItemID2, shuukeiMode.Nendo * 100);
                                decimal bunsi = 0;
                                decimal bunbo = 0;
                                if (decimal.TryParse(bunsiStr, out bunsi) && decimal.TryParse(bunboStr, out bunbo) && bunbo != 0)
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, string.Format("{0:#0.0}", bunsi / bunbo * 100));
                                }
                                else
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, "");
                                }
                                SetUnitIntoCell(ref colIndex, rowIndex, "%");
                                SetTextIntoCell(ref colIndex, rowIndex, "");
                                SetBunsiBunboIntoCell(ref colIndex, rowIndex, bunsi, bunbo, "人");
                            }
                            else
                            {
                                SetRowDisabled(rowIndex);
                                SetValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                SetTextIntoCell(ref colIndex, rowIndex, "");
                            }
                            break;
                        // Sums the team's own Nendo*100 rows through CalcGoukei; the percent cell
                        // is based on that sum. Without team information, the row is only greyed
                        // and its value cells are not written.
                        case "合計":
                            if (shuukeiMode.IsCommonTeamJouhouAvailable())
                            {
                                decimal dSum = 0;
                                bool noData = true;
                                decimal kensuu = 0;
                                CalcGoukei(row, shuukeiType, shuukeiMode, ref dSum, ref noData, ref kensuu);
                                if (!noData)
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, dSum);
                                    if (shuukeiType.Contains("÷"))
                                    {
                                        // A style cloned from the cell, so the format change does
                                        // not reach the shared style.
                                        var style = assjkDataGridView1[colIndex - 1, rowIndex].Style.Clone();
                                        assjkDataGridView1[colIndex - 1, rowIndex].Style = style;
                                        style.Format = "#,0.0";
                                    }
                                }
                                else
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                }
                                SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
                                var percent = CalcPercentValue(row, dSum);
                                SetPercentIntoCell(ref colIndex, rowIndex, percent, row);
                            }
                            else
                            {
                                SetRowDisabled(rowIndex);
                            }
                            break;
                        // Divides the team's numerator sum by its denominator sum and rounds to
                        // two decimals, using the default round-half-to-even rule: 10/3 shows
                        // 3.33. A zero denominator skips the value cell with colIndex++, so the
                        // unit still lands in the second column.
                        case "除算":
                            if (shuukeiMode.IsCommonTeamJouhouAvailable())
                            {
                                string teamID = TeamID.GetTeamIDForTeamJouhou(SettingDataSet.AreaID, TeamIDType.Team);
                                decimal bunsiSum, bunboSum;
                                GetDecimalValueForJozan(row, dic, teamID, shuukeiMode, out bunsiSum, out bunboSum);
                                if (bunboSum != 0)
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, Math.Round(bunsiSum / bunboSum, 2));
                                }
                                else
                                {
                                    colIndex++;
                                }
                                SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
                            }
                            else
                            {
                                SetRowDisabled(rowIndex);
                            }
                            break;
                        // Shows the mean of the numeric SourceItemID1 values over
                        // taishoushaIDList, followed by the number of values; with no values, the
                        // mean cell is DBNull. The 介入時との差異 variant then takes the people who have
                        // rows for both SourceItemID1 and SourceItemID2, rounds each item's mean
                        // to one decimal and subtracts the second from the first. Sums of 30 and
                        // 26 over 4 people give 7.5 - 6.5 = 1.0.
                        case "平均値＋実施人数":
                        case "平均値＋実施人数＋介入時との差異":
                            {
                                decimal heikinti = 0;
                                decimal chuuouti = 0;
                                decimal hyoujunhensa = 0;
                                int itemID = row.SourceItemID1;
                                var valueList = GetDecimalValueList(itemID);
                                decimal kensuu = valueList != null ? valueList.Count() : 0;
                                ToukeiShori(ref heikinti, ref chuuouti, ref hyoujunhensa, valueList);
                                SetTextIntoCell(ref colIndex, rowIndex, "平均値");
                                if (valueList == null || valueList.Count() == 0)
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                }
                                else
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, heikinti);
                                }
                                SetTotalKensuuIntoCell(ref colIndex, rowIndex, string.Format("({0:#,0}件)", kensuu));

                                if (shuukeiType == "平均値＋実施人数＋介入時との差異")
                                {
                                    // The person lists come from all rows of each item and are
                                    // then limited to taishoushaIDList. The means divide by this
                                    // person count, not by the number of values.
                                    var kaishiList = JissekiDataSet.Master.GetJissekiRows(row.SourceItemID1).GroupBy(x => x.TaishoushaID).Select(x => x.Key);
                                    var konkaiList = JissekiDataSet.Master.GetJissekiRows(row.SourceItemID2).GroupBy(x => x.TaishoushaID).Select(x => x.Key);
                                    var idList = new List<string>(kaishiList.Where(x => konkaiList.Contains(x)).Where(x => taishoushaIDList.Contains(x)));
                                    decimal ninzuu = idList.Count;
                                    var kaishiRows = GetJissekiRowsHavingDecimalValues(idList, row.SourceItemID1);
                                    var konkaiRows = GetJissekiRowsHavingDecimalValues(idList, row.SourceItemID2);
                                    decimal kaishiSum = SumUpDecimalValues(kaishiRows);
                                    decimal konkaiSum = SumUpDecimalValues(konkaiRows);
                                    SetTextIntoCell(ref colIndex, rowIndex, "介入時との差異");
                                    if (konkaiRows == null || konkaiRows.Count() == 0)
                                    {
                                        SetValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                    }
                                    else
                                    {
                                        SetValueIntoCell(ref colIndex, rowIndex, Math.Round(kaishiSum / ninzuu, 1) - Math.Round(konkaiSum / ninzuu, 1));
                                    }
                                    SetTotalKensuuIntoCell(ref colIndex, rowIndex, ninzuu);
                                }
                            }
                            break;
                        // Divides the Hiyou sum by the number of numeric rows found by
                        // CalcHiyouGoukei and shows that count in the last cell. With no numeric
                        // rows, the value cell is DBNull.
                        case "費用合計÷対象者数":
                            {
                                decimal dSum = 0;
                                bool noData = true;
                                decimal kensuu = 0;
                                CalcHiyouGoukei(ref dSum, ref noData, ref kensuu, shuukeiMode);
                                if (kensuu != 0)
                                {
                                    // The division happens before the noData check; with no
                                    // numeric rows, kensuu is 0 and dSum stays 0.
                                    dSum /= kensuu;
                                }
                                if (!noData)
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, dSum);
                                    // shuukeiType always contains ÷ here, so the value cell gets a
                                    // cloned style with one decimal: 1500 shows as 1,500.0.
                                    // Cloning keeps the shared ValueCellStyle unchanged.
                                    if (shuukeiType.Contains("÷"))
                                    {
                                        var style = assjkDataGridView1[colIndex - 1, rowIndex].Style.Clone();
                                        assjkDataGridView1[colIndex - 1, rowIndex].Style = style;
                                        style.Format = "#,0.0";
                                    }
                                }
                                else
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                }
                                SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
                                SetTotalKensuuIntoCell(ref colIndex, rowIndex, string.Format("({0:#,0}人)", kensuu));
                            }
                            break;
                        // Both day-count types share SetNissuuGoukeiWaruTaishoushaSuu; they differ
                        // only in the date slots that GetHidukeItemIndexList picks.
                        case "日数合計÷対象者数":
                        case "最短日数合計÷対象者数":
                            SetNissuuGoukeiWaruTaishoushaSuu(rowIndex, row, ref colIndex);
                            break;
                        // Percentage of a population that has given values of SourceItemID2. When
                        // SourceItemID2 is set, the population is the people with SourceItemValue1
                        // values of SourceItemID1; otherwise it is taishoushaIDList. The numerator
                        // keeps only population members: 3 of 12 gives 3/12*100 = 25, shown with
                        // the fraction (3/12人). An empty population gives DBNull.
                        case "対象者数÷対象者数":
                        case "対象者数(指定値以外)÷対象者数":
                            {
                                List<string> boshuudan = null;
                                List<string> bunsiList = null;
                                decimal bunsi = 0;
                                if (!row.IsSourceItemID2Null())
                                {
                                    // GetTaishoushaList(int, string) narrows taishoushaIDList with
                                    // the '|'-separated candidate list; an empty list of values
                                    // matches any non-empty value.
                                    boshuudan = GetTaishoushaList(row.SourceItemID1, row.SourceItemValue1);
                                }
                                else
                                {
                                    boshuudan = taishoushaIDList;
                                }
                                bunsiList = GetTaishoushaList(row.SourceItemID2, row.SourceItemValue2);
                                // bunsi is a decimal, so bunsi / boshuudan.Count * 100 keeps the
                                // fraction: 1 of 3 gives 33.33…, shown as 33.3 by ValueCellStyle.
                                bunsi = bunsiList.Where(x => boshuudan.Contains(x)).Count();
                                object value = boshuudan.Count == 0 ? DBNull.Value : (object)(bunsi / boshuudan.Count * 100);
                                SetDecimalValueIntoCell(ref colIndex, rowIndex, value);
                                SetUnitIntoCell(ref colIndex, rowIndex, "%");
                                SetTextIntoCell(ref colIndex, rowIndex, "");
                                SetBunsiBunboIntoCell(ref colIndex, rowIndex, string.Format("({0}/{1}人)", bunsi, boshuudan.Count));
                            }
                            break;
                        // Same percentage, but with AND/OR conditions in SourceItemValue1 and
                        // SourceItemValue2. The numerator starts from the population and is
                        // narrowed further, so it is a subset and the result lies between 0 and
                        // 100. Two unit-style cells follow the value, the second one empty, then
                        // the fraction such as (3/12人).
                        case "対象者数÷対象者数2":
                            {
                                // [^&|]+ stops each value list at & or |. In "#5=1+2&&#6=3", the
                                // replacement yields "(ItemID=5 AND ItemValue IN
                                // ('1','2'))&&(ItemID=6 AND ItemValue IN ('3'))" before the split
                                // on &&.
                                Regex itemRe = new Regex("#([0-9]+)=([^&|]+)");
                                string source = row.SourceItemValue1;
                                // Conditions like #5=a+b&&#6=c become DataView filters; "||" turns
                                // into OR inside one part, and each "&&" part narrows the list in
                                // turn.
                                string jouken = itemRe.Replace(source, "(ItemID=$1 AND ItemValue IN ('$2'))").Replace("+", "','");
                                jouken = jouken.Replace("||", " OR ");
                                string[] joukenList = jouken.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries);
                                List<string> boshuudan = taishoushaIDList;
                                foreach (var item in joukenList)
                                {
                                    boshuudan = GetTaishoushaList(boshuudan, item);
                                }

                                source = row.SourceItemValue2;
                                jouken = itemRe.Replace(source, "(ItemID=$1 AND ItemValue IN ('$2'))").Replace("+", "','");
                                jouken = jouken.Replace("||", " OR ");
                                List<string> bunsiList = boshuudan;
                                joukenList = jouken.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (var item in joukenList)
                                {
                                    bunsiList = GetTaishoushaList(bunsiList, item);
                                }

                                if (boshuudan.Count > 0)
                                {
                                    // The cast to decimal prevents integer division: 1 of 3 gives
                                    // 33.33…, not 0.
                                    SetValueIntoCell(ref colIndex, rowIndex, (decimal)bunsiList.Count / boshuudan.Count * 100);
                                }
                                else
                                {
                                    SetValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                }
                                SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
                                SetUnitIntoCell(ref colIndex, rowIndex, "");
                                SetBunsiBunboIntoCell(ref colIndex, rowIndex, bunsiList.Count, boshuudan.Count, "人");
                            }
                            break;
                        // Per-person ratios. The denominator is the number of people in
                        // taishoushaIDList with a value for SourceItemID2, or for SourceItemID1
                        // when SourceItemID2 is null or equal to it. 合計÷対象者数 divides the sum of
                        // SourceItemID1 values; the other two types divide the per-person counts
                        // of rows with a value. The ＋平均値 variant adds the mean and median of those
                        // per-person counts, each followed by an empty value cell.
                        case "値あり件数÷対象者数":
                        case "値あり件数÷対象者数＋平均値":
                        case "合計÷対象者数":
                            {
                                int taishoushaCountItemID = row.IsSourceItemID2Null() || row.SourceItemID1 == row.SourceItemID2 ? row.SourceItemID1 : row.SourceItemID2;
                                IEnumerable<IGrouping<string, JissekiDataSet.JissekiRow>> taishoushaIDs;
                                IEnumerable<decimal> decimalValueList;
                                GetTaishoushaIDListForWaruTaishousha(taishoushaIDList, row, taishoushaCountItemID, out taishoushaIDs, out decimalValueList);
                                // bunbo counts the groups, that is, the people with a value for
                                // the count item.
                                decimal bunbo = taishoushaIDs.Count();
                                decimal sum = decimalValueList != null && decimalValueList.Count() > 0 ? decimalValueList.Sum() : 0;
                                SetValueIntoCell(ref colIndex, rowIndex, bunbo != 0 ? (object)(sum / bunbo) : DBNull.Value);
                                SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
                                SetTotalKensuuIntoCell(ref colIndex, rowIndex, bunbo);

                                if (shuukeiType == "値あり件数÷対象者数＋平均値")
                                {
                                    decimal heikinti = 0;
                                    decimal chuuouti = 0;
                                    decimal hyoujunhensa = 0;
                                    ToukeiShori(ref heikinti, ref chuuouti, ref hyoujunhensa, decimalValueList);
                                    SetTextIntoCell(ref colIndex, rowIndex, "平均値");
                                    SetDecimalValueIntoCell(ref colIndex, rowIndex, heikinti);
                                    SetValueIntoCell(ref colIndex, rowIndex, "");
                                    SetTextIntoCell(ref colIndex, rowIndex, "中央値");
                                    SetDecimalValueIntoCell(ref colIndex, rowIndex, chuuouti);
                                    SetValueIntoCell(ref colIndex, rowIndex, "");
                                }
                            }
                            break;
                        // Types not handled above, such as 値あり件数, 回答別件数 and the value-range types,
                        // go through ShuukeiByJissekiView, which filters jissekiView.
                        default:
                            ShuukeiByJissekiView(row, shuukeiType, rowIndex, ref colIndex, zenTaishoushaSuu, shuukeiMode);
                            break;
                    }

                    // On the first run only, records the column after this row's last cell for
                    // padding; later runs keep the first run's layout.
                    if (!gridColumnsGenerated)
                    {
                        if (FilledColumnIndexList.ContainsKey(rowIndex))
                        {
                            FilledColumnIndexList[rowIndex] = colIndex;
                        }
                        else
                        {
                            FilledColumnIndexList.Add(rowIndex, colIndex);
                        }
                    }
                }
                // The guard keeps Value within Maximum, since ProgressBar throws when Value
                // exceeds Maximum.
                if (progressBar1.Value < progressBar1.Maximum)
                {
                    progressBar1.Value += 1;
                }
            }

            // gridColumnsGenerated is set after this block, so a second run writes values into the
            // existing columns without padding again.
            if (!gridColumnsGenerated)
            {
                FillPaddingCells(FilledColumnIndexList);
            }
            gridColumnsGenerated = true;

            // The last column is the spacer added by FillPaddingCells; it is excluded so it keeps
            // its width of 2.
            for (int col = 0; col < assjkDataGridView1.Columns.Count - 1; col++)
            {
                assjkDataGridView1.AutoResizeColumn(col);
            }
            for (int r = 0; r < assjkDataGridView1.Rows.Count; r++)
            {
                assjkDataGridView1.AutoResizeRow(r);
            }

            //3列ごとに同じ位置の列の幅を揃える
            var maxWidthList = new Dictionary<int, int>();
            // Widths are compared position by position within groups of three computed columns:
            // groups with widths 40, 60, 30 and 50, 55, 35 both become 50, 60, 35. Grouping starts
            // at fixedColumnsCount and stops before the spacer column. AutoSizeMode is set to None
            // so the assigned width is kept.
            progressBar1.Value = 0;
            progressBar1.Maximum = assjkDataGridView1.Columns.Count;
            for (int start = fixedColumnsCount; start < assjkDataGridView1.Columns.Count - 1; start += 3)
            {
                for (int offset = 0; offset < 3; offset++)
                {
                    int col = start + offset;
                    int width = assjkDataGridView1.Columns[col].Width;
                    if (maxWidthList.ContainsKey(offset))
                    {
                        if (maxWidthList[offset] < width)
                        {
                            maxWidthList[offset] = width;
                        }
                    }
                    else
                    {
                        maxWidthList.Add(offset, width);
                    }
                }
                progressBar1.Value = start + 3;
            }
            progressBar1.Value = 0;
            for (int start = fixedColumnsCount; start < assjkDataGridView1.Columns.Count - 1; start += 3)
            {
                for (int offset = 0; offset < 3; offset++)
                {
                    int col = start + offset;
                    assjkDataGridView1.Columns[col].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    assjkDataGridView1.Columns[col].Width = maxWidthList[offset];
                    progressBar1.Value = col;
                }
            }
            progressBar1.Value = 0;
        }

        /// <summary>
        /// 実績ビューを絞り込んで件数、回答別件数、値範囲別件数を集計します
        /// </summary>
        private void ShuukeiByJissekiView(MasterDataSet.TeamReportMasterRow row, string shuukeiType, int rowIndex, ref int colIndex, decimal zenTaishoushaSuu, ShuukeiMode shuukeiMode)
        {
            // Builds the jissekiView RowFilter from the row's SourceItem1 fields, for example
            // "ItemID=7 AND ItemSubNo=3". It adds ItemValue='…' when SourceItemValue1 is set, and
            // TaishoushaID='チーム' when the source type is set, is not 個票 and a value is given. The
            // filter stays on the shared view: 値あり件数 and 回答別件数 iterate this view, while the
            // value-range branch reads its values through GetJissekiRows. One of three aggregation
            // families then writes the cells.
            string sourceValue = row.SourceItemValue1;
            var joukenList = new List<string>();
            if (!row.IsSourceItemType1Null() && !string.IsNullOrEmpty(sourceValue) && row.SourceItemType1 != "個票")
            {
                joukenList.Add(string.Format("TaishoushaID='{0}'", "チーム"));
            }
            if (!row.IsSourceItemID1Null())
            {
                joukenList.Add(string.Format("ItemID={0}", row.SourceItemID1));
            }
            if (!row.IsSourceItemSubNo1Null())
            {
                joukenList.Add(string.Format("ItemSubNo={0}", row.SourceItemSubNo1));
            }
            if (!DBStatic.IsNullOrDBNullOrEmptyString(sourceValue))
            {
                joukenList.Add(string.Format("ItemValue='{0}'", sourceValue));
            }
            string filter = string.Join(" AND ", joukenList);
            jissekiView.RowFilter = filter;

            switch (shuukeiType)
            {
                // After adding a non-empty condition to the filter, counts matching rows, not
                // distinct people, whose TaishoushaID is in taishoushaIDList. The percent comes
                // from CalcPercentValue.
                case "値あり件数":
                    {
                        jissekiView.RowFilter = filter + " AND ItemValue <> '' ";
                        decimal kensuu = 0;
                        foreach (DataRowView jissekiRowView in jissekiView)
                        {
                            var id = jissekiRowView["TaishoushaID"] as string;
                            if (taishoushaIDList.Contains(id))
                            {
                                kensuu++;
                            }
                        }
                        SetValueIntoCell(ref colIndex, rowIndex, kensuu);
                        SetUnitIntoCell(ref colIndex, rowIndex, row.Unit);
                        var percent = CalcPercentValue(row, kensuu);
                        SetPercentIntoCell(ref colIndex, rowIndex, percent, row);
                    }
                    break;
                // Counts answers per choice of the item's ItemSubType. The population is narrowed
                // by PopulationFilter through GetComplexConditionSQL, or else by the
                // SourceItemValue2 values of SourceItemID2. Pass 0 totals the matching rows, and
                // pass 1 writes the choice text, count and percent. A 欠損値 group then shows the
                // population size minus that total (12 people and 9 answers give 3), followed by
                // the total as (9件).
                case "回答別件数":
                    {
                        List<string> boshuudan = taishoushaIDList;
                        if (!row.IsPopulationFilterNull() && !string.IsNullOrWhiteSpace(row.PopulationFilter))
                        {
                            boshuudan = GetComplexConditionSQL(boshuudan, row.PopulationFilter);
                        }
                        else if (!row.IsSourceItemID2Null())
                        {
                            var valueList = new List<string>();
                            // Values are split on '+' and '|', so "1+2|3" gives '1','2','3'; an
                            // empty part becomes ''.
                            var values = row.SourceItemValue2.Split('+', '|');
                            if (values != null && values.Length > 0)
                            {
                                valueList.AddRange(values.Select(x => "'" + x + "'"));
                            }
                            string jouken = string.Format("ItemID={0:D} AND ItemValue IN ({1})", row.SourceItemID2, string.Join(",", valueList));
                            boshuudan = GetTaishoushaList(boshuudan, jouken);
                        }
                        decimal zenKensuu = boshuudan.Count;

                        // The item's ItemSubType selects which choices from ItemSelectionMaster
                        // become columns. They appear in SelectionOrder, and choices with an empty
                        // SelectionValue are left out. Without a matching item or ItemSubType,
                        // nothing is written for this row.
                        itemMasterView.RowFilter = string.Format("ItemID={0}", row.SourceItemID1);
                        if (itemMasterView != null && itemMasterView.Count > 0)
                        {
                            var itemSubType = itemMasterView[0]["ItemSubType"] as string;
                            if (itemSubType != null)
                            {
                                selectionMasterView.RowFilter = string.Format("ItemSubType='{0}' AND SelectionValue<>''", itemSubType);
                                decimal total = 0;
                                for (int pass = 0; pass < 2; pass++) //1パス目は値のみ、2パス目はパーセンテージを埋める
                                {
                                    foreach (DataRowView selectionRowView in selectionMasterView)
                                    {
                                        var selectionValue = selectionRowView["SelectionValue"] as string;
                                        var selectionText = selectionRowView["SelectionTextForReport"] as string;
                                        if (pass != 0)
                                        {
                                            SetTextIntoCell(ref colIndex, rowIndex, selectionText);
                                        }
                                        decimal count = 0;
                                        foreach (DataRowView jissekiRowView in jissekiView)
                                        {
                                            var id = jissekiRowView["TaishoushaID"] as string;
                                            if (!boshuudan.Contains(id))
                                            {
                                                continue;
                                            }
                                            var value = jissekiRowView["ItemValue"] as string;
                                            if (value == selectionValue)
                                            {
                                                count++;
                                                if (pass == 0)
                                                {
                                                    total++;
                                                }
                                            }
                                        }
                                        if (pass != 0)
                                        {
                                            SetValueIntoCell(ref colIndex, rowIndex, count);
                                            if (total != 0)
                                            {
                                                SetPercentIntoCell(ref colIndex, rowIndex, count / total, row);
                                            }
                                            else
                                            {
                                                SetPercentIntoCell(ref colIndex, rowIndex, DBNull.Value, row);
                                            }
                                        }
                                    }
                                }
                                SetTextIntoCell(ref colIndex, rowIndex, "欠損値");
                                SetValueIntoCell(ref colIndex, rowIndex, zenKensuu - total);
                                SetTotalKensuuIntoCell(ref colIndex, rowIndex, string.Format("({0:#,0}件)", total));
                            }
                        }
                    }
                    break;
                // valueRangeView is filtered by the row's own ItemID, not SourceItemID1, so the
                // ranges belong to the report item. With no ranges, only the risk or difference
                // cells below may be written. For the ＋平均値 types, a 欠損値 group shows the run's
                // person count minus the values counted, then the mean totalValue/totalCount. The
                // 日数 type also adds the median and standard deviation from ToukeiShori.
                case "値範囲別件数":
                case "値範囲別件数＋平均値":
                case "値範囲別件数＋平均値＋徘徊リスク":
                case "日数値範囲別件数＋平均値":
                case "値範囲別件数＋平均値＋介入時との差異":
                    {
                        decimal totalValue = 0;
                        decimal totalCount = 0;
                        decimal heikinti = 0;
                        decimal chuuouti = 0;
                        decimal hyoujunhensa = 0;
                        valueRangeView.RowFilter = string.Format("ItemID={0}", row.ItemID);
                        if (valueRangeView != null && valueRangeView.Count > 0)
                        {
                            PutValuesIntoRanges(row, rowIndex, shuukeiType, ref colIndex, ref totalValue, ref totalCount, ref heikinti, ref chuuouti, ref hyoujunhensa, shuukeiMode);
                            switch (shuukeiType)
                            {
                                case "値範囲別件数＋平均値":
                                case "値範囲別件数＋平均値＋徘徊リスク":
                                case "日数値範囲別件数＋平均値":
                                case "値範囲別件数＋平均値＋介入時との差異":
                                    SetTextIntoCell(ref colIndex, rowIndex, "欠損値");
                                    SetValueIntoCell(ref colIndex, rowIndex, zenTaishoushaSuu - totalCount);
                                    SetTotalKensuuIntoCell(ref colIndex, rowIndex, string.Format("({0:#,0}件)", totalCount));
                                    SetTextIntoCell(ref colIndex, rowIndex, "平均値");
                                    SetHeikinValueIntoCell(ref colIndex, rowIndex, totalCount != 0 ? (object)(totalValue / totalCount) : DBNull.Value);
                                    SetValueIntoCell(ref colIndex, rowIndex, "");
                                    if (shuukeiType == "日数値範囲別件数＋平均値")
                                    {
                                        SetTextIntoCell(ref colIndex, rowIndex, "中央値");
                                        SetHeikinValueIntoCell(ref colIndex, rowIndex, chuuouti);
                                        SetValueIntoCell(ref colIndex, rowIndex, "");
                                        SetTextIntoCell(ref colIndex, rowIndex, "標準偏差");
                                        SetHeikinValueIntoCell(ref colIndex, rowIndex, hyoujunhensa);
                                        SetValueIntoCell(ref colIndex, rowIndex, "");
                                    }
                                    break;
                            }
                        }

                        switch (shuukeiType)
                        {
                            // Counts the people in taishoushaIDList whose SourceItemID2 equals
                            // SourceItemValue2. The count is shown both as a number and as a share
                            // of the values counted in the ranges: 2 of 8 gives (25.0%).
                            case "値範囲別件数＋平均値＋徘徊リスク":
                                {
                                    var riskList = GetTaishoushaList(taishoushaIDList, string.Format("ItemID={0:D} AND ItemValue='{1}'", row.SourceItemID2, row.SourceItemValue2));
                                    SetTextIntoCell(ref colIndex, rowIndex, "徘徊リスク人数");
                                    SetDecimalValueIntoCell(ref colIndex, rowIndex, riskList.Count);
                                    if (totalCount != 0)
                                    {
                                        SetPercentIntoCell(ref colIndex, rowIndex, riskList.Count / totalCount, row);
                                    }
                                    else
                                    {
                                        SetPercentIntoCell(ref colIndex, rowIndex, DBNull.Value, row);
                                    }
                                }
                                break;
                            // Averages SourceItemID1 and SourceItemID2 at ItemSubNo 0 over the
                            // people who have numeric values for both, rounds each mean to one
                            // decimal and subtracts: 30 and 26 over 4 people give 7.5 - 6.5 = 1.0.
                            // totalCount is reused as the person count, so it no longer holds the
                            // range total afterwards.
                            case "値範囲別件数＋平均値＋介入時との差異":
                                {
                                    SetTextIntoCell(ref colIndex, rowIndex, "介入時との差異");
                                    decimal kaishiSum = 0;
                                    decimal konkaiSum = 0;
                                    totalCount = 0;
                                    foreach (var taishoushaID in taishoushaIDList)
                                    {
                                        // The cast to JissekiItemID selects the GetJissekiValue
                                        // overload that takes the item enum; sub number 0 is used
                                        // for both items.
                                        string kaishiStr = JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, taishoushaID, (JissekiDataSet.JissekiItemID)row.SourceItemID1, 0);
                                        string konkaiStr = JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, taishoushaID, (JissekiDataSet.JissekiItemID)row.SourceItemID2, 0);
                                        decimal kaishi = 0;
                                        decimal konkai = 0;
                                        if (decimal.TryParse(kaishiStr, out kaishi) && decimal.TryParse(konkaiStr, out konkai))
                                        {
                                            kaishiSum += kaishi;
                                            konkaiSum += konkai;
                                            totalCount++;
                                        }
                                    }
                                    if (totalCount > 0)
                                    {
                                        SetHeikinValueIntoCell(ref colIndex, rowIndex, Math.Round(kaishiSum / totalCount, 1) - Math.Round(konkaiSum / totalCount, 1));
                                    }
                                    else
                                    {
                                        SetHeikinValueIntoCell(ref colIndex, rowIndex, DBNull.Value);
                                    }
                                    SetTotalKensuuIntoCell(ref colIndex, rowIndex, totalCount);
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns the first row of the team's information for item stItemID at ItemSubNo
        /// SettingDataSet.Nendo. Returns null when the team has no entry or no such row.
        /// </summary>
        private JissekiDataSet.JissekiRow GetShokushuTankaRow(ShuukeiMode shuukeiMode, int stItemID)
        {
            var teamInfo = dic[shuukeiMode.TeamID];
            var rows = teamInfo == null ? null : teamInfo.Where(x => x.ItemID == stItemID && x.ItemSubNo == SettingDataSet.Nendo);
            if (rows != null && rows.Count() > 0)
            {
                return rows.First();
            }
            else
                return null;
        }

        /// <summary>
        /// Deferred query for every team-type row, across all teams, whose value parses as a
        /// decimal; CalcTeamAverage groups these rows by team.
        /// </summary>
        private static EnumerableRowCollection<JissekiDataSet.JissekiRow> GetTeamInfo()
        {
            decimal dTemp;
            var rows = JissekiDataSet.Master.Jisseki.AsEnumerable().Where(x => TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID) && !x.IsItemValueNull() && decimal.TryParse(x.ItemValue, out dTemp));
            return rows;
        }

        /// <summary>
        /// チームごとの平均を求め、さらにその平均を返します
        /// </summary>
        private static object CalcTeamAverage(EnumerableRowCollection<JissekiDataSet.JissekiRow> teamInfo, MasterDataSet.TeamReportMasterRow row, int stItemID, int nendo)
        {
            // Averages per team first, then averages those means, so each team has the same weight
            // regardless of how many terminal rows it has. A team's key is the first
            // TeamID.WholeIDLength - 1 characters of TaishoushaID. Values 1000 and 1200 under one
            // team and 900 under another give (1100 + 900) / 2 = 1000, not 1033.3. Only rows of
            // stItemID at ItemSubNo nendo count; with none, the result is DBNull. Each
            // TaishoushaID must be at least WholeIDLength characters long.
            object average;
            if (teamInfo == null || teamInfo.Count() == 0)
            {
                average = DBNull.Value;
            }
            else
            {
                decimal d = 0;
                var values = teamInfo.Where(x => x.ItemID == stItemID && x.ItemSubNo == nendo && decimal.TryParse(x.ItemValue, out d)).Select(x => new
                {
                    TeamIDWithTerminalCd = x.TaishoushaID.Substring(0, TeamID.WholeIDLength),
                    TeamIDWithoutTerminalCd = x.TaishoushaID.Substring(0, TeamID.WholeIDLength - 1),
                    DecValue = decimal.Parse(x.ItemValue)
                });

                // Debug.WriteLine calls are compiled only in DEBUG builds, so this value listing
                // does not appear in release builds.
                Debug.WriteLine("{0} {1} 値一覧", row.ShuukeiType, stItemID);
                foreach (var value in values)
                {
                    Debug.WriteLine("{0} {1}", value.TeamIDWithTerminalCd, value.DecValue);
                }
                Debug.WriteLine(row.ShuukeiType + "終了");

                if (values == null || values.Count() == 0)
                {
                    average = DBNull.Value;
                }
                else
                {
                    var teamAverages = values.GroupBy(x => x.TeamIDWithoutTerminalCd).Select(x => new
                    {
                        TeamIDWithoutTerminalCd = x.Key,
                        AvgValue = x.Average(g => g.DecValue)
                    });
                    if (teamAverages == null || teamAverages.Count() == 0)
                    {
                        average = DBNull.Value;
                    }
                    else
                    {
                        average = teamAverages.Average(x => x.AvgValue);
                    }
                }
            }
            return average;
        }

        /// <summary>
        /// Column 2 is cItemName in the designer order, so only the item name cell turns grey with
        /// DisabledItemNameStyle.
        /// </summary>
        private void SetRowDisabled(int rowIndex)
        {
            assjkDataGridView1[2, rowIndex].Style = DisabledItemNameStyle;
        }

        /// <summary>
        /// "||"で区切られた条件ごとに"&&"の条件で絞り込み、その和集合を返します
        /// </summary>
        private List<string> GetComplexConditionSQL(List<string> boshuudan, string tSourceItemValue)
        {
            // Evaluates conditions such as "#5=1+2&&#6=3||#7=4". The string is split on || first;
            // each part is split on && and narrows a copy of boshuudan in turn. The results of all
            // parts are joined with Union, which keeps each ID once. A single | inside a value
            // list is treated like +. Because (.+) takes the rest of each part, each && part must
            // hold exactly one #id= condition.
            Regex itemRe = new Regex("#([0-9]+)=(.+)");
            IEnumerable<string> result = new List<string>();
            string[] orConditions = tSourceItemValue.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (var orCondition in orConditions)
            {
                string[] andConditions = orCondition.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries);
                List<string> list = boshuudan;
                foreach (var andCondition in andConditions)
                {
                    // "#5=1+2" becomes "(ItemID=5 AND ItemValue IN ('1','2'))".
                    string jouken = itemRe.Replace(andCondition, "(ItemID=$1 AND ItemValue IN ('$2'))").Replace("+", "','").Replace("|", "','");
                    list = GetTaishoushaList(list, jouken);
                }
                result = result.Union(list);
            }
            return new List<string>(result);
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The four bound columns define fixedColumnsCount and the index 2 used by
        /// SetRowDisabled. The ShuukeiType column and the page setup button execButtonBase1 both
        /// start hidden. WorkerReportsProgress must stay true, because SetupPageSize calls
        /// ReportProgress and BackgroundWorker throws InvalidOperationException otherwise.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.assjkDataGridView1 = new TeamDataGrid(this.components);
            this.cItemGroup = new DataGridViewTextBoxColumn();
            this.cItemNo = new DataGridViewTextBoxColumn();
            this.cItemName = new DataGridViewTextBoxColumn();
            this.cShuukeiType = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.taishoushaFilterButton = new ExecButtonBase();
            this.shuukeiButton = new ExecButtonBase();
            this.execButtonBase1 = new ExecButtonBase();
            this.printButton = new ExecButtonBase();
            this.saveButton = new ExecButtonBase();
            this.closeButton = new ExecButtonBase();
            this.progressBar1 = new ProgressBar();
            this.printDocument1 = new PrintDocument();
            this.printDialog1 = new PrintDialog();
            this.pageSetupDialog1 = new PageSetupDialog();
            this.PaperSizeSettingWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this.assjkDataGridView1)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // assjkDataGridView1
            // 
            this.assjkDataGridView1.AllowUserToAddRows = false;
            this.assjkDataGridView1.AllowUserToDeleteRows = false;
            this.assjkDataGridView1.Anchor = AnchorStyles.None;
            this.assjkDataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.assjkDataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.cItemGroup,
            this.cItemNo,
            this.cItemName,
            this.cShuukeiType});
            this.tableLayoutPanel1.SetColumnSpan(this.assjkDataGridView1, 2);
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.assjkDataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
            this.assjkDataGridView1.Dock = DockStyle.Fill;
            this.assjkDataGridView1.Location = new Point(3, 3);
            this.assjkDataGridView1.Name = "assjkDataGridView1";
            this.assjkDataGridView1.ReadOnly = true;
            this.assjkDataGridView1.RowTemplate.Height = 21;
            this.assjkDataGridView1.Size = new Size(938, 640);
            this.assjkDataGridView1.TabIndex = 2;
            // 
            // cItemGroup
            // 
            this.cItemGroup.DataPropertyName = "ItemGroup";
            this.cItemGroup.HeaderText = "分類";
            this.cItemGroup.Name = "cItemGroup";
            this.cItemGroup.ReadOnly = true;
            this.cItemGroup.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // cItemNo
            // 
            this.cItemNo.DataPropertyName = "ItemNo";
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleRight;
            this.cItemNo.DefaultCellStyle = dataGridViewCellStyle2;
            this.cItemNo.HeaderText = "#";
            this.cItemNo.Name = "cItemNo";
            this.cItemNo.ReadOnly = true;
            this.cItemNo.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // cItemName
            // 
            this.cItemName.DataPropertyName = "ItemName";
            this.cItemName.HeaderText = "項目";
            this.cItemName.Name = "cItemName";
            this.cItemName.ReadOnly = true;
            this.cItemName.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // cShuukeiType
            // 
            this.cShuukeiType.DataPropertyName = "ShuukeiType";
            this.cShuukeiType.HeaderText = "集計種類";
            this.cShuukeiType.Name = "cShuukeiType";
            this.cShuukeiType.ReadOnly = true;
            this.cShuukeiType.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.assjkDataGridView1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.progressBar1, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(944, 682);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.taishoushaFilterButton);
            this.flowLayoutPanel2.Controls.Add(this.shuukeiButton);
            this.flowLayoutPanel2.Controls.Add(this.execButtonBase1);
            this.flowLayoutPanel2.Controls.Add(this.printButton);
            this.flowLayoutPanel2.Controls.Add(this.saveButton);
            this.flowLayoutPanel2.Controls.Add(this.closeButton);
            this.flowLayoutPanel2.Dock = DockStyle.Right;
            this.flowLayoutPanel2.Location = new Point(357, 649);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new Size(584, 30);
            this.flowLayoutPanel2.TabIndex = 1;
            this.flowLayoutPanel2.WrapContents = false;
            // 
            // taishoushaFilterButton
            // 
            this.taishoushaFilterButton.Location = new Point(3, 3);
            this.taishoushaFilterButton.Name = "taishoushaFilterButton";
            this.taishoushaFilterButton.Size = new Size(80, 24);
            this.taishoushaFilterButton.TabIndex = 5;
            this.taishoushaFilterButton.Text = "対象者絞込";
            this.taishoushaFilterButton.UseVisualStyleBackColor = true;
            this.taishoushaFilterButton.Click += new EventHandler(this.taishoushaFilterButton_Click);
            // 
            // shuukeiButton
            // 
            this.shuukeiButton.Location = new Point(89, 3);
            this.shuukeiButton.Name = "shuukeiButton";
            this.shuukeiButton.Size = new Size(100, 24);
            this.shuukeiButton.TabIndex = 0;
            this.shuukeiButton.Text = "集計";
            this.shuukeiButton.UseVisualStyleBackColor = true;
            this.shuukeiButton.Click += new EventHandler(this.shuukeiButton_Click);
            // 
            // execButtonBase1
            // 
            this.execButtonBase1.Location = new Point(195, 3);
            this.execButtonBase1.Name = "execButtonBase1";
            this.execButtonBase1.Size = new Size(68, 24);
            this.execButtonBase1.TabIndex = 1;
            this.execButtonBase1.Text = "印刷設定";
            this.execButtonBase1.UseVisualStyleBackColor = true;
            this.execButtonBase1.Visible = false;
            this.execButtonBase1.Click += new EventHandler(this.pageSettingButton_Click);
            // 
            // printButton
            // 
            this.printButton.Location = new Point(269, 3);
            this.printButton.Name = "printButton";
            this.printButton.Size = new Size(100, 24);
            this.printButton.TabIndex = 2;
            this.printButton.Text = "印刷";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new EventHandler(this.printButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.Location = new Point(375, 3);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(100, 24);
            this.saveButton.TabIndex = 3;
            this.saveButton.Text = "ファイル保存";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.ClickToClose = true;
            this.closeButton.Location = new Point(481, 3);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(100, 24);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "閉じる";
            this.closeButton.UseVisualStyleBackColor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Dock = DockStyle.Fill;
            this.progressBar1.Location = new Point(3, 649);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(348, 30);
            this.progressBar1.TabIndex = 0;
            // 
            // printDocument1
            // 
            this.printDocument1.DocumentName = "チーム指標";
            this.printDocument1.PrintPage += new PrintPageEventHandler(this.printDocument1_PrintPage);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // PaperSizeSettingWorker
            // 
            this.PaperSizeSettingWorker.WorkerReportsProgress = true;
            this.PaperSizeSettingWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.PaperSizeSettingWorker_DoWork);
            this.PaperSizeSettingWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.PaperSizeSettingWorker_ProgressChanged);
            // 
            // TeamSoukatu
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(944, 682);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TeamSoukatu";
            this.Text = "チーム指標";
            this.WindowState = FormWindowState.Maximized;
            this.Load += new EventHandler(this.TeamSoukatu_Load);
            this.Shown += new EventHandler(this.TeamSoukatu_Shown);
            this.DoubleClick += new EventHandler(this.TeamSoukatu_DoubleClick);
            ((System.ComponentModel.ISupportInitialize)(this.assjkDataGridView1)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// TeamDataGrid supplies the Print method and the PaddingCellStyle property used by the
        /// print handler and by InitCellStyles.
        /// </summary>
        private TeamDataGrid assjkDataGridView1;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private ExecButtonBase printButton;
        private ExecButtonBase saveButton;
        private ExecButtonBase closeButton;
        private ProgressBar progressBar1;
        private DataGridViewTextBoxColumn cItemGroup;
        private DataGridViewTextBoxColumn cItemNo;
        private DataGridViewTextBoxColumn cItemName;
        private DataGridViewTextBoxColumn cShuukeiType;
        private PrintDocument printDocument1;
        private PrintDialog printDialog1;
        private ExecButtonBase shuukeiButton;
        private PageSetupDialog pageSetupDialog1;
        private ExecButtonBase execButtonBase1;
        private ExecButtonBase taishoushaFilterButton;
        private System.ComponentModel.BackgroundWorker PaperSizeSettingWorker;
    }
}
