/*
 * A form for editing one team's records for the fiscal year taken from SettingDataSet.Nendo. It
 * has three areas: a basic-information panel, a per-occupation unit cost grid with a meeting
 * average cost box, and a monthly activity grid that has a running total column and computed
 * per-day rows. On load it builds the team combo box from the area ID and builds the monthly
 * grid's columns as ColClass pairs. It then binds the cost grid to ShokushuMaster and calls
 * LoadData, which copies Jisseki rows into all three areas and recomputes the derived cells.
 * SaveData calls DeleteJisseki for the team's year and monthly sub numbers, adds rows back from
 * the controls, optionally recalculates member costs after a confirmation, and then persists. Edit
 * handlers set DataModified, and changing the team in the combo box asks before discarding those
 * edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.common.Hiyou;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team
{
    public class TeamJouhou : DataEntryFormBase
    {
        /// <summary>
        /// Shared by every GetCurrentKey call, which overwrites and returns this same instance.
        /// </summary>
        private TeamJouhouKey teamJouhouKey = new TeamJouhouKey();
        /// <summary>
        /// Sorted by teamid and bound to teamComboBox; teamIDBox1_Leave narrows it by changing
        /// RowFilter.
        /// </summary>
        private DataView teamView;
        /// <summary>
        /// One ColClass per monthly grid column, in the order April to March and then the total
        /// column; LoadData, SaveData and Calc all walk this list.
        /// </summary>
        private List<ColClass> GetujiColumns = new List<ColClass>();
        /// <summary>
        /// The twelve month data columns that CalcRuikei adds up; the total column is kept out of
        /// this list.
        /// </summary>
        private List<DataColumn> MeisaiColumns;
        /// <summary>
        /// The "cTotal" data column, set by AddToColumnList for month 0 and written only by
        /// CalcRuikei.
        /// </summary>
        private DataColumn RuikeiColumn;

        public TeamJouhou()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The steps run in this order because each depends on the one before it: GetCurrentTeamID
        /// reads the combo box, LoadData fills rows that InitGeppouGrid creates, and LoadData casts
        /// hiyouGrid.DataSource and walks its rows, so the grid must be bound first.
        /// </summary>
        private void TeamJouhou_Load(object sender, EventArgs e)
        {
            gengouNendoBox.Reload();

            //チームID切替
            this.teamIDBox1.Text = SettingDataSet.AreaID;
            // SetupTeamCombo sets both members again and changes DisplayMember to "teamiddisp".
            teamComboBox.DisplayMember = "teamid";
            teamComboBox.ValueMember = "teamid";
            SetupTeamCombo();

            InitKihonJouhouPanel();

            InitGeppouGrid();

            this.hiyouGrid.AutoGenerateColumns = false;
            this.hiyouGrid.DataSource = MasterDataSet.Master.ShokushuMaster;

            LoadData();
        }

        /// <summary>
        /// Rebuilds the team list for the area ID. With exactly one team, that team is selected and
        /// the box is locked. Otherwise the item whose teamid equals the area ID is selected,
        /// falling back to the first item. currentSelectedIndex is not set here; teamComboBox_Enter
        /// records it later.
        /// </summary>
        private void SetupTeamCombo()
        {
            string areaID = SettingDataSet.AreaID;
            var sourceTable = GetTeamIDTable(areaID);
            this.teamView = new DataView(sourceTable, "", "teamid", DataViewRowState.CurrentRows);
            this.teamComboBox.ValueMember = "teamid";
            this.teamComboBox.DisplayMember = "teamiddisp";
            this.teamComboBox.DataSource = teamView;

            if (sourceTable.Rows.Count == 1)
            {
                teamComboBox.SelectedIndex = 0;
                teamComboBox.Enabled = false; //１件しかないときは選択不可に．
            }
            else
            {
                teamComboBox.Enabled = true;
                for (int i = 0; i < teamComboBox.Items.Count; i++)
                {
                    DataRowView row = teamComboBox.Items[i] as DataRowView;
                    if (row != null && SettingDataSet.AreaID.Equals(row["teamid"]))
                    {
                        teamComboBox.SelectedIndex = i;
                        return;
                    }
                }
                if (teamComboBox != null && teamComboBox.Items.Count > 0)
                {
                    teamComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Returns a copy of the team table holding only the rows that may be chosen. A
        /// terminal-type ID keeps only its own row. Any other ID keeps every row whose teamid is
        /// shorter than WholeIDLength, plus rows whose terminal part (TerminalLength characters
        /// starting at WholeIDLength - 1) is "1". Rows whose teamid is not a string are always
        /// dropped.
        /// </summary>
        private static DataTable GetTeamIDTable(string teamID)
        {
            DataTable dt = TeamID.GetTeamTable(JissekiDataSet.Master);
            // Clone copies only the schema, so the selected rows are imported one by one below.
            var rtn = dt.Clone();
            IEnumerable<DataRow> query;
            switch (TeamID.GetIDType(teamID))
            {
                case TeamIDType.Terminal:
                    query = dt.AsEnumerable().Where(x => x["teamid"] is string && ((string)x["teamid"]).Equals(teamID));
                    break;
                default:
                    query = dt.AsEnumerable().Where(x => x["teamid"] is string && (((string)x["teamid"]).Length < TeamID.WholeIDLength || ((string)x["teamid"]).Substring(TeamID.WholeIDLength - 1, TeamID.TerminalLength) == "1"));
                    break;
            }
            if (query != null && query.Count() > 0)
            {
                foreach (var row in query)
                {
                    rtn.ImportRow(row);
                }
            }
            return rtn;
        }

        /// <summary>
        /// Builds the DataTable behind geppouGrid. It has ItemID, ItemName, one nullable decimal
        /// column per month plus the total, and the style columns ItemBackColor, ItemCalc and
        /// ItemRemarks. It gets one row per TeamGeppouItemMaster row, in master order. CalcHeikin
        /// reads fixed row positions, so the master must supply at least seven rows.
        /// </summary>
        private void InitGeppouGrid()
        {
            // DataTable column lookup by name falls back to a case-insensitive match, so
            // "itemname" finds the ItemName column; rowview["itemName"] in LoadData and SaveData
            // relies on the same fallback.
            this.cItem.DataPropertyName = "itemname";

            MeisaiColumns = new List<DataColumn>();
            RuikeiColumn = null;

            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] {
                new DataColumn("ItemID", typeof(int)),
                new DataColumn("ItemName", typeof(string))
            });

            ColClass cc;
            // Fiscal order starting in April, with 0 last standing for the total column; the grid
            // columns appear in this order.
            int[] months = { 4, 5, 6, 7, 8, 9, 10, 11, 12, 1, 2, 3, 0 };
            foreach (int m in months)
            {
                cc = new ColClass(m);
                SetupAndAddColumnToGeppouGrid(cc);
                AddToColumnList(m, cc);
                dt.Columns.Add(cc.DataCol);
                GetujiColumns.Add(cc);
            }

            //色情報・計算情報を追加
            dt.Columns.Add(new DataColumn("ItemBackColor", typeof(string)));
            dt.Columns.Add(new DataColumn("ItemCalc", typeof(bool)));
            // Hidden grid column that carries each row's remarks.
            DataGridViewTextBoxColumn dc = new DataGridViewTextBoxColumn();
            dc.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dc.HeaderText = "備考";
            dc.DataPropertyName = "ItemRemarks";
            dc.SortMode = DataGridViewColumnSortMode.NotSortable;
            dc.Visible = false;
            geppouGrid.Columns.Add(dc);
            dt.Columns.Add(new DataColumn("ItemRemarks", typeof(string)));

            //TeamGeppouItemMasterのデータを表示
            DataRow newRow;
            foreach (MasterDataSet.TeamGeppouItemMasterRow i in MasterDataSet.Master.TeamGeppouItemMaster.Rows)
            {
                newRow = dt.NewRow();
                newRow[this.cItem.DataPropertyName] = i.ItemName;
                // Copies the style and remarks values by name from the master row into the new
                // grid row.
                foreach (string colName in new string[] { "ItemBackColor", "ItemCalc", "ItemRemarks" })
                {
                    if (dt.Columns.Contains(colName))
                    {
                        newRow[colName] = i[colName];
                    }
                }
                dt.Rows.Add(newRow);
            }
            geppouGrid.AutoGenerateColumns = false;
            geppouGrid.DataSource = dt;
            this.cItem.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            // Styles run after binding because the grid rows exist only once DataSource is set.
            // ItemCalc must be non-null in every master row, because the unboxing cast on the next
            // lines throws on DBNull.
            foreach (DataGridViewRow row in geppouGrid.Rows)
            {
                DataRowView drv = row.DataBoundItem as DataRowView;
                if (drv != null)
                {
                    string backColor = drv["ItemBackColor"] as string;
                    bool calc = (bool)drv["ItemCalc"];

                    if (!string.IsNullOrEmpty(backColor))
                    {
                        // Any failure while applying the color is discarded, so a bad color name
                        // leaves that row with the default style.
                        try
                        {
                            Color col = Color.FromName(backColor);
                            row.DefaultCellStyle.BackColor = col;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // Rows flagged ItemCalc hold computed values and cannot be typed into.
                    row.ReadOnly = calc;
                }
            }
        }

        /// <summary>
        /// Month 0 becomes RuikeiColumn, which is locked and shaded gray because CalcRuikei
        /// overwrites it. Every other month joins the MeisaiColumns that get summed.
        /// </summary>
        private void AddToColumnList(int i, ColClass cc)
        {
            if (i != 0)
            {
                MeisaiColumns.Add(cc.DataCol);
            }
            else
            {
                RuikeiColumn = cc.DataCol;
                cc.GridCol.ReadOnly = true;
                cc.GridCol.DefaultCellStyle.BackColor = Color.LightGray;
            }
        }

        /// <summary>
        /// Equal FillWeight makes all month columns share the spare width evenly. Turning off
        /// sorting keeps grid row indices equal to DataTable row indices, and IsHeikinRow and
        /// CalcHeikin depend on that.
        /// </summary>
        private void SetupAndAddColumnToGeppouGrid(ColClass cc)
        {
            cc.GridCol.FillWeight = 10.0f;
            cc.GridCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            cc.GridCol.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.geppouGrid.Columns.Add(cc.GridCol);
        }

        /// <summary>
        /// The panel is created here instead of in InitializeComponent. It has one value column 160
        /// pixels wide, and its items come from the ItemMaster group "チーム基本".
        /// </summary>
        private void InitKihonJouhouPanel()
        {
            jissekiPanel1 = new JissekiGroupPanel();
            jissekiPanel1.ValueControlValidated += this.jissekiPanel1_ValueControlValidated;
            jissekiPanel1.KoumokuColumnSizeType = SizeType.AutoSize;
            jissekiPanel1.MeisaiColumnsCount = 1;
            jissekiPanel1.MeisaiColumnsWidth = 160;
            jissekiPanel1.Dock = DockStyle.Fill;
            this.groupBox1.Controls.Add(jissekiPanel1);
            jissekiPanel1.SetItemSource(MasterDataSet.Master.ItemMaster, "チーム基本");
            jissekiPanel1.ResizeComboBoxesWidth();
        }

        /// <summary>
        /// Sets DataModified only when the validated control is a single-value control that reports
        /// Modified; other control types leave the flag untouched.
        /// </summary>
        private void jissekiPanel1_ValueControlValidated(object sender, JissekiGroupPanel.ValueControlEventArgs e)
        {
            if (!this.DataModified && e.Panel.GetControl(e.ItemKey.ItemID, e.ItemKey.ItemSubNo) is IJissekiSingleValueControl && ((IJissekiSingleValueControl)e.Panel.GetControl(e.ItemKey.ItemID, e.ItemKey.ItemSubNo)).Modified)
            {
                this.DataModified = true;
            }
        }

        private void geppouGrid_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
        }

        /// <summary>
        /// 累計欄を計算する
        /// </summary>
        /// <param name="rowIndex"></param>
        private void CalcRuikei(int rowIndex)
        {
            if (IsHeikinRow(rowIndex))
            {
                return;
            }
            DataRowView rowview = geppouGrid.Rows[rowIndex].DataBoundItem as DataRowView;
            if (rowview != null && rowview.Row != null)
            {
                DataRow row = rowview.Row;
                decimal total = 0;
                object meisai;
                foreach (DataColumn dc in MeisaiColumns)
                {
                    meisai = row[dc.ColumnName];
                    if (!DBStatic.IsNullOrDBNull(meisai))
                    {
                        total += Convert.ToDecimal(meisai);
                    }
                }
                row[RuikeiColumn.ColumnName] = total;
            }
        }

        /// <summary>
        /// Rows at index 5 and above are the ones CalcHeikin writes, so they never get a total of
        /// their own.
        /// </summary>
        private bool IsHeikinRow(int rowIndex)
        {
            return (rowIndex >= 5);
        }

        /// <summary>
        /// 平均欄を計算する
        /// </summary>
        /// <param name="col"></param>
        private void CalcHeikin(DataColumn col)
        {
            for (int i = 0; i < geppouGrid.Columns.Count; i++)
            {
                if (geppouGrid.Columns[i].DataPropertyName == col.ColumnName)
                {
                    CalcHeikin(i);
                }
            }
        }

        /// <summary>
        /// 平均欄を計算する
        /// </summary>
        /// <param name="colIndex"></param>
        private void CalcHeikin(int colIndex)
        {
            DataGridViewColumn gridCol = geppouGrid.Columns[colIndex];
            DataTable dt = geppouGrid.DataSource as DataTable;
            DataColumn col = (geppouGrid.DataSource as DataTable).Columns[gridCol.DataPropertyName];
            if (MeisaiColumns.Contains(col) || RuikeiColumn == col)
            {
                object days = dt.Rows[2][col];
                decimal d = !DBStatic.IsNullOrDBNull(days) ? Convert.ToDecimal(days) : 0;
                SetHeikinValue(dt, col, d, 4, 6);
                SetHeikinValue(dt, col, d, 5, 7);
            }
        }

        /// <summary>
        /// The row numbers are 1-based, hence the "- 1" offsets. An empty source or a zero divisor
        /// writes DBNull instead of dividing. A source that does not parse as a decimal leaves buf
        /// at 0, so the result is 0.
        /// </summary>
        private static void SetHeikinValue(DataTable dt, DataColumn col, decimal d, int sourceRowNumber, int resultRowNumber)
        {
            object val = dt.Rows[sourceRowNumber - 1][col];
            if (!DBStatic.IsNullOrDBNull(val) && d != 0)
            {
                decimal buf = 0;
                decimal.TryParse(val.ToString(), out buf);
                dt.Rows[resultRowNumber - 1][col] = buf / d;
            }
            else
            {
                dt.Rows[resultRowNumber - 1][col] = DBNull.Value;
            }
        }

        /// <summary>
        /// Totals come first because the per-day values for the total column divide the freshly
        /// written cTotal cells.
        /// </summary>
        private void Calc()
        {
            int i;

            for (i = 0; i < geppouGrid.Rows.Count; i++)
            {
                if (IsHeikinRow(i))
                {
                    continue;
                }
                CalcRuikei(i);
            }

            foreach (ColClass cc in GetujiColumns)
            {
                CalcHeikin(cc.GridCol.Index);
            }
        }

        /// <summary>
        /// 保存ボタン
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            SaveData();
        }

        /// <summary>
        /// Rebuilds this team's Jisseki rows from the form in this order: basic info, costs,
        /// monthly values, optional member cost recalculation, then SaveJisseki. Any exception is
        /// reported and skips everything after it, SaveJisseki included, so DataModified stays set.
        /// </summary>
        private void SaveData()
        {
            try
            {
                string teamID = GetCurrentTeamID();
                int nendo = GetCurrentKey().Nendo;
                // The save key is built with TeamIDType.Team, while LoadData builds its key with
                // TeamIDType.Terminal.
                string tID = TeamID.GetTaishoushaIDForTeamJouhou(teamID, TeamIDType.Team);
                // Clears the year's sub number and each month's sub number first. The loops below
                // add rows only for values that are present, so a value emptied in the form does
                // not survive the save.
                JissekiDataSet.DeleteJisseki(tID, nendo);
                foreach (ColClass cc in GetujiColumns)
                {
                    JissekiDataSet.DeleteJisseki(tID, cc.SubNo);
                }
                List<JissekiDataSet.JissekiItemID> arr = new List<JissekiDataSet.JissekiItemID>();
                string filterString = MasterDataSet.ItemGroupNameList.GetItemGroupFilterString("チーム基本");
                DataView itemDV = new DataView(MasterDataSet.Master.ItemMaster, filterString, "", DataViewRowState.CurrentRows);
                #region 基本情報
                Dictionary<JissekiItemKey, string> jissekiPanelValues = jissekiPanel1.GetValues();
                foreach (KeyValuePair<JissekiItemKey, string> kvp in jissekiPanelValues)
                {
                    //チーム基本部分をJissekiItemKeyで吸い出してくる。実質ItemIDしか使わない
                    //もしチーム基本でsubnoを取る場合、ここを見直してやらなければいけない
                    JissekiDataSet.Master.Jisseki.AddJissekiRow(tID, kvp.Key.ItemID, nendo, kvp.Value);
                }
                #endregion
                #region 費用
                MasterDataSet.ShokushuMasterDataTable table = hiyouGrid.DataSource as MasterDataSet.ShokushuMasterDataTable;
                if (table != null)
                {
                    foreach (MasterDataSet.ShokushuMasterRow row in table.Rows)
                    {
                        string shokushu = row.ShokushuName;
                        #region 費用単価
                        // A cost left empty gets no row, so it reads back as empty.
                        if (!row.IsShokushuTankaNull())
                        {
                            decimal tanka = row.ShokushuTanka;
                            int itemID = MasterDataSet.GetItemID("チーム費用", shokushu);
                            // GetItemID returns -1 when the master has no item for this
                            // occupation, and such values are not saved.
                            if (itemID != -1)
                            {
                                JissekiDataSet.Master.Jisseki.AddJissekiRow(tID, itemID, nendo, tanka.ToString());
                            }
                        }
                        #endregion
                        #region 備考
                        if (!row.IsShokushuBikouNull())
                        {
                            string bikou = row.ShokushuBikou;
                            int itemID = MasterDataSet.GetItemID("チーム費用備考", shokushu);
                            if (itemID != -1)
                            {
                                JissekiDataSet.Master.Jisseki.AddJissekiRow(tID, itemID, nendo, bikou);
                            }
                        }
                        #endregion
                    }
                    var kaigiTanka = KaigiHeikinHiyouBox.Value;
                    // The item is looked up by label1's displayed text, so that text must match
                    // the master item name for the value to be saved.
                    if (kaigiTanka is decimal)
                    {
                        string strtanka = kaigiTanka is decimal ? kaigiTanka.ToString() : "";
                        int itemID = MasterDataSet.GetItemID("チーム費用平均", label1.Text);
                        if (itemID != -1)
                        {
                            JissekiDataSet.Master.Jisseki.AddJissekiRow(tID, itemID, nendo, strtanka);
                        }
                    }
                }
                #endregion
                #region 月次
                // Each monthly row is matched to a "チーム月次" item by its ItemName. Every non-empty
                // cell, including total and computed cells when the master has an item for them,
                // is stored under its column's SubNo.
                foreach (DataGridViewRow row in geppouGrid.Rows)
                {
                    DataRowView rowview = row.DataBoundItem as DataRowView;
                    string itemName = rowview["itemName"] as string;
                    int itemID = MasterDataSet.GetItemID("チーム月次", itemName);
                    if (itemID != -1)
                    {
                        foreach (ColClass cc in GetujiColumns)
                        {
                            var dataCol = cc.DataCol;
                            var val = rowview[dataCol.ColumnName];
                            int subNo = cc.SubNo;
                            if (!DBStatic.IsNullOrDBNullOrEmptyString(val))
                            {
                                JissekiDataSet.Master.Jisseki.AddJissekiRow(tID, itemID, subNo, val.ToString());
                            }
                        }
                    }
                }
                #endregion
                #region 費用の再計算（チームの場合）
                progressBar1.Value = 0;
                progressBar1.Minimum = 0;
                {
                    List<string> taishoushaIDList = JissekiDataSet.GetTaishoushaIDList(false);
                    //保存されているチームIDから、対象者IDを取得する
                    string calcTeam = teamID;
                    // For a terminal-type ID, terminal part "1" recalculates the whole team by
                    // stripping the terminal part from the ID. Any other terminal that is not this
                    // machine's area ID is not recalculated.
                    if (TeamID.GetIDType(teamID) == TeamIDType.Terminal)
                    {
                        if (TeamID.GetPart(teamID, TeamIDType.Terminal) == "1")
                        {
                            calcTeam = teamID.Substring(0, teamID.Length - TeamID.TerminalLength);
                        }
                        else if (SettingDataSet.AreaID != teamID)
                        {
                            calcTeam = null; //再計算しなくてOKにする
                        }
                    }
                    if (calcTeam != null)
                    {
                        // 計算対象リストは、
                        // 基本情報 < 費用計算の可能な項目設定されている = 計算対象，というルール．
                        var ret = GetTargetTaishoushaIDList(calcTeam, taishoushaIDList, nendo);
                        IEnumerable<string> calcTargetList = null;
                        // Index 1 holds the members whose unit cost year matches this year; see
                        // GetTargetTaishoushaIDList.
                        calcTargetList = ret[1];
                        if (calcTargetList != null && calcTargetList.Count() > 0)
                        {
                            string msg = string.Format("チームID={0}、単価基準={1} の対象者{2}名の費用を再計算します。", 
                                    calcTeam,
                                    nendo.ToGengouNendo(),
                                    calcTargetList.Count());

                            // Cancelling here skips only the recalculation; the save still goes
                            // ahead.
                            if (MsgBox.ShowConfirm(msg, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.Cancel)
                            {
                                string originalText = this.Text;

                                this.Cursor = Cursors.WaitCursor;
                                try
                                {
                                    // The bar is advanced before each member and capped at
                                    // Maximum, so it reaches full on the last member.
                                    progressBar1.Maximum = calcTargetList.Count();
                                    progressBar1.Visible = true;
                                    this.Text = originalText + " 費用再計算中... ";
                                    this.Refresh();
                                    // The calculator is built with the selected teamID even when
                                    // calcTeam has been shortened.
                                    HiyouKeisan hyKei = new HiyouKeisan(teamID);
                                    foreach (var s in calcTargetList)
                                    {
                                        if (progressBar1.Value < progressBar1.Maximum)
                                            progressBar1.Value += 1;
                                        progressBar1.Refresh();
                                        HiyouKeisanArgs args = hyKei.Calc(s);
                                        string hyouji;
                                        // An empty Status means the calculation succeeded, and the
                                        // total is shown rounded to one decimal with separators,
                                        // so 12345.67 is stored as "12,345.7". Otherwise the
                                        // status text itself is stored.
                                        if (args.Status == "")
                                        {
                                            hyouji = Math.Round(args.HiyouGoukei, 1).ToString("#,0.0");
                                        }
                                        else
                                        {
                                            hyouji = args.Status;
                                        }
                                        // Each member's result is written to item Hiyou with sub
                                        // number 0.
                                        JissekiDataSet.SetJissekiValue(
                                            JissekiDataSet.Master.Jisseki,
                                            s,
                                            JissekiDataSet.JissekiItemID.Hiyou,
                                            0,
                                            hyouji);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    MsgBox.ShowError(ex.Message);
                                }
                                finally
                                {
                                    this.Text = originalText;
                                    this.Cursor = Cursors.Default;
                                }
                            }
                        }
                    }
                }
                #endregion

                JissekiDataSet.SaveJisseki();
                // Flags are reset only after a successful persist, so a failed save keeps asking
                // before a team switch.
                this.DataModified = false;
                jissekiPanel1.ClearModifiedFlags();
                MsgBox.ShowInfo("保存しました。");
                progressBar1.Visible = false;
            }
            catch (Exception ex)
            {
                MsgBox.ShowError("保存中にエラーが発生しました。\r\n" + ex.Message);
            }
        }

        /// <summary>
        /// Returns two lazily evaluated sequences. Index 0 holds the IDs that start with teamID and
        /// do not contain "チーム". Index 1 keeps only those members that have a TankaNendo row whose
        /// value equals the year's display text, with duplicates removed by Intersect. Both
        /// sequences read the current Jisseki table again each time they are enumerated.
        /// </summary>
        private static IEnumerable<string>[] GetTargetTaishoushaIDList(string teamID, List<string> taishoushaIDList0, int tankaNendo)
        {
            var memberIDs = taishoushaIDList0.Where(x => x.StartsWith(teamID) && !x.Contains("チーム"));
            string nendoText = tankaNendo.ToGengouNendo();

            var tankaNendoRows = JissekiDataSet.Master.Jisseki.AsEnumerable().Where(x => x.ItemID == (int)JissekiDataSet.JissekiItemID.TankaNendo && !string.IsNullOrEmpty(x.ItemValue) && x.ItemValue.Equals(nendoText));
            var tankaNendoIDs = tankaNendoRows.Select(x => x.TaishoushaID);
            var membersInTankaNendo = memberIDs.Intersect(tankaNendoIDs);


            return new IEnumerable<string>[] { memberIDs, membersInTankaNendo };
        }

        /// <summary>
        /// データを読み込んで展開する
        /// </summary>
        private void LoadData()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                string teamID = GetCurrentTeamID();
                int nendo = GetCurrentKey().Nendo;
                string tID = TeamID.GetTaishoushaIDForTeamJouhou(teamID, TeamIDType.Terminal);
                string tcID = TeamID.GetTaishoushaIDForCommonTeamJouhou(teamID);
                #region 基本情報の処理
                // Clearing first means items without a stored row show empty instead of the
                // previous team's values.
                jissekiPanel1.ClearValues();
                jissekiPanel1.SetValues(tID);
                #endregion              
                #region 活動報告の処理(1)
                MasterDataSet.ShokushuMasterDataTable table = hiyouGrid.DataSource as MasterDataSet.ShokushuMasterDataTable;
                // Every cost and remark is reset first, so an occupation without a stored row
                // shows empty.
                foreach (MasterDataSet.ShokushuMasterRow row in table.Rows)
                {
                    row.SetShokushuTankaNull();
                    row.SetShokushuBikouNull();
                }
                foreach (MasterDataSet.ShokushuMasterRow row in table.Rows)
                {
                    string shokushu = row.ShokushuName;
                    #region 費用単価
                    int itemID = MasterDataSet.GetItemID("チーム費用", shokushu);
                    if (itemID != -1)
                    {
                        JissekiDataSet.JissekiRow jisseki = JissekiDataSet.Master.Jisseki.FindByTaishoushaIDItemSubNoItemID(tID, nendo, itemID);
                        if (jisseki != null)
                        {
                            decimal tanka = 0;
                            // A DBNull value becomes null through the "as" cast, fails TryParse,
                            // and leaves the cost empty.
                            if (Decimal.TryParse(jisseki["ItemValue"] as string, out tanka))
                            {
                                row.ShokushuTanka = tanka;
                            }
                            else
                            {
                                row.SetShokushuTankaNull();
                            }
                        }
                        else
                        {
                            row.SetShokushuTankaNull();
                        }
                    }
                    else
                    {
                        row.SetShokushuTankaNull();
                    }
                    #endregion
                    #region 備考
                    itemID = MasterDataSet.GetItemID("チーム費用備考", shokushu);
                    if (itemID != -1)
                    {
                        JissekiDataSet.JissekiRow jisseki = JissekiDataSet.Master.Jisseki.FindByTaishoushaIDItemSubNoItemID(tID, nendo, itemID);
                        if (jisseki != null)
                        {
                            object val = jisseki.ItemValue;
                            if (DBStatic.IsNullOrDBNullOrEmptyString(val))
                            {
                                row.SetShokushuBikouNull();
                            }
                            else
                            {
                                row.ShokushuBikou = (string)val;
                            }
                        }
                    }
                    else
                    {
                        row.SetShokushuBikouNull();
                    }
                    #endregion
                }
                #region 会議平均
                // Cleared first so a missing or unparsable stored value leaves the box empty.
                KaigiHeikinHiyouBox.Text = "";
                int heikinItemID = MasterDataSet.GetItemID("チーム費用平均", label1.Text);
                if (heikinItemID != -1)
                {
                    JissekiDataSet.JissekiRow jisseki = JissekiDataSet.Master.Jisseki.FindByTaishoushaIDItemSubNoItemID(tID, nendo, heikinItemID);
                    if (jisseki != null)
                    {
                        decimal tanka = 0;
                        if (!jisseki.IsItemValueNull() && Decimal.TryParse(jisseki.ItemValue, out tanka))
                        {
                            this.KaigiHeikinHiyouBox.Text = KaigiHeikinHiyouBox.GetFormattedString(tanka, false);
                        }
                    }
                }
                #endregion
                #endregion
                #region 活動報告の処理(2)
                // Each cell gets the stored value for its column's SubNo, or DBNull when there is
                // none, so no value from a previous team remains.
                foreach (DataGridViewRow row in geppouGrid.Rows)
                {
                    DataRowView rowview = row.DataBoundItem as DataRowView;
                    string itemName = rowview["itemName"] as string;
                    int itemID = MasterDataSet.GetItemID("チーム月次", itemName);
                    if (itemID != -1)
                    {
                        foreach (ColClass cc in GetujiColumns)
                        {
                            var dataCol = cc.DataCol;
                            int subNo = cc.SubNo;
                            JissekiDataSet.JissekiRow jisseki;
                            DateTime start = DateTime.Now;
                            jisseki = JissekiDataSet.Master.Jisseki.FindByTaishoushaIDItemSubNoItemID(tID, subNo, itemID);
                            // Writes each lookup's duration to debug output.
                            System.Diagnostics.Debug.WriteLine(DateTime.Now - start);

                            if (jisseki != null)
                            {
                                rowview[dataCol.ColumnName] = jisseki.ItemValue;
                            }
                            else
                            {
                                rowview[dataCol.ColumnName] = DBNull.Value;
                            }
                        }
                    }
                }
                ((DataTable)geppouGrid.DataSource).AcceptChanges();
                #endregion
                Calc();
            }
            finally
            {

                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// The team ID comes from teamIDBox1 and the year from SettingDataSet, not from the combo
        /// box or gengouNendoBox.
        /// </summary>
        private TeamJouhouKey GetCurrentKey()
        {
            this.teamJouhouKey.TeamID = this.teamIDBox1.Text;
            this.teamJouhouKey.Nendo = SettingDataSet.Nendo;
            return this.teamJouhouKey;
        }

        /// <summary>
        /// Falls back to the area ID when nothing is selected in the combo box.
        /// </summary>
        private string GetCurrentTeamID()
        {
            string teamID = (this.teamComboBox.SelectedIndex < 0 ? SettingDataSet.AreaID : this.teamComboBox.SelectedValue as string);
            string levelName = new string(teamID.ToCharArray(0, Math.Min(teamID.Length, 6)));
            return teamID;
        }

        private void grid_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView grid = sender as DataGridView;
            if (grid != null)
            {
                DataRowView rowview = grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
                string colName = grid.Columns[e.ColumnIndex].DataPropertyName;
                // When a cell cannot be converted, it is reset to empty and the edit is ended, so
                // the grid does not stay stuck in an invalid edit. The typed text is dropped first,
                // as Mono's EndEdit commits it again and raises this event again, and the grid takes
                // the focus back from the dropped editor.
                if (rowview != null && rowview.Row != null && rowview.Row.Table != null && rowview.Row.Table.Columns.Contains(colName))
                {
                    rowview[colName] = DBNull.Value;
                }
                grid.CancelEdit();
                grid.Focus();
                grid.NotifyCurrentCellDirty(false);
                grid.EndEdit();
            }
        }

        /// <summary>
        /// Events for header cells (negative index) are ignored. An edit updates the row's total,
        /// the edited column's per-day rows, and the total column's per-day rows, since the new
        /// total changes them too.
        /// </summary>
        private void geppouGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
            }
            else
            {
                int rowIndex = e.RowIndex;
                int colIndex = e.ColumnIndex;

                CalcRuikei(rowIndex);
                CalcHeikin(colIndex);
                CalcHeikin(RuikeiColumn);

                DataModified = true;
            }
        }


        /// <summary>
        /// Any finished edit in the cost grid marks the form modified, whether or not the value
        /// changed.
        /// </summary>
        private void hiyouGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            this.DataModified = true;
        }

        private void KaigiHeikinHiyouBox_TextChanged(object sender, EventArgs e)
        {
            // Only a change the box reports as Modified sets the flag.
            if (KaigiHeikinHiyouBox.Modified)
            {
                DataModified = true;
            }
        }

        /// <summary>
        /// Narrows the team list to IDs that begin with the typed text; this does not reload data.
        /// A filter the view rejects is ignored and leaves the previous filter in place.
        /// </summary>
        private void teamIDBox1_Leave(object sender, EventArgs e)
        {
            try
            {
                string filterstr = "teamid LIKE '" + EscapeLikeValue(this.teamIDBox1.Text) + "%'";
                this.teamView.RowFilter = filterstr;
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Makes text safe to use inside a quoted DataView LIKE pattern. Brackets and the wildcards
        /// * and % are wrapped in brackets, and quotes are doubled, so "a*b'c" becomes "a[*]b''c".
        /// Null gives "", which matches every ID.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder();
            foreach (char ch in value)
            {
                switch (ch)
                {
                    case '[':
                    case ']':
                    case '*':
                    case '%':
                        sb.Append('[').Append(ch).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(ch);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Bound to both SelectionChangeCommitted and DropDownClosed, so one change can raise it
        /// twice; the index comparison turns the repeat into a no-op. The guard flag stops re-entry
        /// while the selection is being put back. If the user declines to discard edits, the
        /// previous index is restored and nothing is reloaded. currentSelectedIndex moves only
        /// after LoadData succeeds.
        /// </summary>
        private void teamComboBox_Validated(object sender, EventArgs e)
        {
            if (teamComboBox.SelectedIndex == currentSelectedIndex)
            {
                return;
            }
            if (isInTeamComboBoxValidation)
            {
                return;
            }
            try
            {
                isInTeamComboBoxValidation = true;

                // Asks only when there are edits and the previous index still points at an item,
                // whose display text is named in the message.
                if (this.DataModified && currentSelectedIndex >= 0 && currentSelectedIndex < teamComboBox.Items.Count)
                {
                    var rv = teamComboBox.Items[currentSelectedIndex] as DataRowView;
                    string message = rv != null ? string.Format("\r\n(チームID[{0}]に対して行われた変更は破棄されます)", rv[teamComboBox.DisplayMember]) : "";
                    switch (MsgBox.ShowConfirm("変更されていますが、変更を保存せずにチームIDを切り替えますか？" + message, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2))
                    {
                        case DialogResult.OK:
                        case DialogResult.Yes:
                            this.DataModified = false;
                            break;
                        default:
                            teamComboBox.SelectedIndex = currentSelectedIndex;
                            return;
                    }
                }
                try
                {
                    this.LoadData();
                    currentSelectedIndex = teamComboBox.SelectedIndex;
                }
                catch (Exception ex)
                {
                    MsgBox.ShowError("読込中にエラーが発生しました。\r\n" + ex.Message);
                }
            }
            finally
            {

                this.isInTeamComboBoxValidation = false;
            }
        }


        /// <summary>
        /// True while teamComboBox_Validated is running.
        /// </summary>
        private bool isInTeamComboBoxValidation = false;
        /// <summary>
        /// Index of the team whose data the form shows; -1 until teamComboBox_Enter runs.
        /// </summary>
        private int currentSelectedIndex = -1;

        private void execButtonBase1_Click(object sender, EventArgs e)
        {
        }

        private void TeamJouhou_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Opens the team ID change dialog modally and disposes it afterwards; the button is hidden
        /// by default.
        /// </summary>
        private void ChangeIDPasswordButton_Click(object sender, EventArgs e)
        {
            using (var form = new ChangeTeamIDForm())
            {
                form.ShowDialog();
            }
        }

        private void teamComboBox_Validating(object sender, CancelEventArgs e)
        {
        }

        private void teamComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Records the index on entry so a later change can be detected and undone.
        /// </summary>
        private void teamComboBox_Enter(object sender, EventArgs e)
        {
            currentSelectedIndex = teamComboBox.SelectedIndex;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Both grids route DataError to grid_DataError, and the combo box routes
        /// SelectionChangeCommitted and DropDownClosed to teamComboBox_Validated.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TeamJouhou));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.flowLayoutPanel2 = new FlowLayoutPanel();
            this.saveButton = new ExecButtonBase();
            this.cancelButton = new ExecButtonBase();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.label1 = new Label();
            this.KaigiHeikinHiyouBox = new IntegerTextBox();
            this.label2 = new Label();
            this.hiyouGrid = new ASSJKDataGridView(this.components);
            this.cHiyouShokushu = new DataGridViewTextBoxColumn();
            this.cHiyouTanka = new DataGridViewIntegerTextBoxColumn();
            this.cHiyouTankaTani = new DataGridViewTextBoxColumn();
            this.cHiyouMemo = new DataGridViewTextBoxColumn();
            this.groupBox3 = new GroupBox();
            this.geppouGrid = new ASSJKDataGridView(this.components);
            this.cItem = new DataGridViewTextBoxColumn();
            this.progressBar1 = new ProgressBar();
            this.toolTip1 = new ToolTip(this.components);
            this.label4 = new Label();
            this.teamComboBox = new ComboBoxEx();
            this.teamIDBox1 = new TeamIDBox();
            this.execButtonBase1 = new ExecButtonBase();
            this.ChangeIDPasswordButton = new ExecButtonBase();
            this.gengouNendoBox = new GengouNendoBox();
            this.label3 = new Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hiyouGrid)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.geppouGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.progressBar1, 0, 2);
            this.tableLayoutPanel1.Location = new Point(7, 29);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 53.94525F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 46.05475F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel1.Size = new Size(931, 641);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.saveButton);
            this.flowLayoutPanel2.Controls.Add(this.cancelButton);
            this.flowLayoutPanel2.Dock = DockStyle.Right;
            this.flowLayoutPanel2.Location = new Point(556, 607);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new Size(372, 31);
            this.flowLayoutPanel2.TabIndex = 2;
            // 
            // saveButton
            // 
            this.saveButton.Location = new Point(3, 3);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(180, 24);
            this.saveButton.TabIndex = 0;
            this.saveButton.Text = "保存";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.ClickToClose = true;
            this.cancelButton.Location = new Point(189, 3);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(180, 24);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "閉じる";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Dock = DockStyle.Fill;
            this.groupBox1.Location = new Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(459, 320);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "基礎情報";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tableLayoutPanel3);
            this.groupBox2.Dock = DockStyle.Fill;
            this.groupBox2.Location = new Point(468, 3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(460, 320);
            this.groupBox2.TabIndex = 5;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "費用関連情報";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.hiyouGrid, 0, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(3, 15);
            this.tableLayoutPanel3.Margin = new Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel3.Size = new Size(454, 302);
            this.tableLayoutPanel3.TabIndex = 6;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 132F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.KaigiHeikinHiyouBox, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label2, 2, 0);
            this.tableLayoutPanel2.Location = new Point(3, 264);
            this.tableLayoutPanel2.Margin = new Padding(3, 12, 3, 12);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(448, 26);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Left;
            this.label1.Location = new Point(0, 0);
            this.label1.Margin = new Padding(0, 0, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(128, 26);
            this.label1.TabIndex = 0;
            this.label1.Text = "チーム員会議の平均費用";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // KaigiHeikinHiyouBox
            // 
            this.KaigiHeikinHiyouBox.Dock = DockStyle.Fill;
            this.KaigiHeikinHiyouBox.EnterToTab = false;
            this.KaigiHeikinHiyouBox.ImeMode = ImeMode.Off;
            this.KaigiHeikinHiyouBox.Location = new Point(135, 3);
            this.KaigiHeikinHiyouBox.Name = "KaigiHeikinHiyouBox";
            this.KaigiHeikinHiyouBox.Size = new Size(67, 19);
            this.KaigiHeikinHiyouBox.TabIndex = 1;
            this.KaigiHeikinHiyouBox.TextAlign = HorizontalAlignment.Right;
            this.KaigiHeikinHiyouBox.Value = resources.GetObject("KaigiHeikinHiyouBox.Value");
            this.KaigiHeikinHiyouBox.WaterMarkFont = null;
            this.KaigiHeikinHiyouBox.WaterMarkText = null;
            this.KaigiHeikinHiyouBox.TextChanged += new EventHandler(this.KaigiHeikinHiyouBox_TextChanged);
            // 
            // label2
            // 
            this.label2.Dock = DockStyle.Fill;
            this.label2.Font = new Font("MS UI Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new Point(205, 0);
            this.label2.Margin = new Padding(0, 0, 3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(240, 26);
            this.label2.TabIndex = 2;
            this.label2.Text = "円/時間";
            this.label2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // hiyouGrid
            // 
            this.hiyouGrid.AllowUserToAddRows = false;
            this.hiyouGrid.AllowUserToDeleteRows = false;
            this.hiyouGrid.AllowUserToResizeRows = false;
            this.hiyouGrid.Anchor = AnchorStyles.None;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.hiyouGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.hiyouGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.hiyouGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.cHiyouShokushu,
            this.cHiyouTanka,
            this.cHiyouTankaTani,
            this.cHiyouMemo});
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.hiyouGrid.DefaultCellStyle = dataGridViewCellStyle2;
            this.hiyouGrid.Location = new Point(3, 3);
            this.hiyouGrid.Name = "hiyouGrid";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = SystemColors.Control;
            dataGridViewCellStyle3.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
            this.hiyouGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.hiyouGrid.RowTemplate.Height = 23;
            this.hiyouGrid.Size = new Size(448, 246);
            this.hiyouGrid.TabIndex = 4;
            this.hiyouGrid.CellEndEdit += new DataGridViewCellEventHandler(this.hiyouGrid_CellEndEdit);
            this.hiyouGrid.DataError += new DataGridViewDataErrorEventHandler(this.grid_DataError);
            // 
            // cHiyouShokushu
            // 
            this.cHiyouShokushu.DataPropertyName = "shokushuname";
            this.cHiyouShokushu.FillWeight = 188.0952F;
            this.cHiyouShokushu.HeaderText = "職種";
            this.cHiyouShokushu.Name = "cHiyouShokushu";
            this.cHiyouShokushu.Resizable = DataGridViewTriState.True;
            this.cHiyouShokushu.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cHiyouShokushu.Width = 132;
            // 
            // cHiyouTanka
            // 
            this.cHiyouTanka.DataPropertyName = "ShokushuTanka";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "#,0";
            this.cHiyouTanka.DefaultCellStyle = dataGridViewCellStyle4;
            this.cHiyouTanka.HeaderText = "単価";
            this.cHiyouTanka.Name = "cHiyouTanka";
            this.cHiyouTanka.Resizable = DataGridViewTriState.True;
            this.cHiyouTanka.Width = 70;
            // 
            // cHiyouTankaTani
            // 
            this.cHiyouTankaTani.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            this.cHiyouTankaTani.DataPropertyName = "shokushutankatani";
            dataGridViewCellStyle5.Font = new Font("MS UI Gothic", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.cHiyouTankaTani.DefaultCellStyle = dataGridViewCellStyle5;
            this.cHiyouTankaTani.HeaderText = "\u3000\u3000\u3000\u3000";
            this.cHiyouTankaTani.Name = "cHiyouTankaTani";
            this.cHiyouTankaTani.ReadOnly = true;
            this.cHiyouTankaTani.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cHiyouTankaTani.Width = 43;
            // 
            // cHiyouMemo
            // 
            this.cHiyouMemo.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.cHiyouMemo.DataPropertyName = "ShokushuBikou";
            this.cHiyouMemo.FillWeight = 11.90475F;
            this.cHiyouMemo.HeaderText = "備考";
            this.cHiyouMemo.Name = "cHiyouMemo";
            this.cHiyouMemo.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // groupBox3
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBox3, 2);
            this.groupBox3.Controls.Add(this.geppouGrid);
            this.groupBox3.Dock = DockStyle.Fill;
            this.groupBox3.Location = new Point(3, 329);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(925, 272);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "チーム活動情報(月次)";
            // 
            // geppouGrid
            // 
            this.geppouGrid.AllowUserToAddRows = false;
            this.geppouGrid.AllowUserToDeleteRows = false;
            this.geppouGrid.Anchor = AnchorStyles.None;
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = SystemColors.Control;
            dataGridViewCellStyle6.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle6.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = DataGridViewTriState.True;
            this.geppouGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.geppouGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.geppouGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.cItem});
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = SystemColors.Window;
            dataGridViewCellStyle7.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle7.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = DataGridViewTriState.False;
            this.geppouGrid.DefaultCellStyle = dataGridViewCellStyle7;
            this.geppouGrid.Dock = DockStyle.Fill;
            this.geppouGrid.Location = new Point(3, 15);
            this.geppouGrid.Name = "geppouGrid";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = SystemColors.Control;
            dataGridViewCellStyle8.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle8.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = DataGridViewTriState.True;
            this.geppouGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.geppouGrid.RowTemplate.Height = 21;
            this.geppouGrid.Size = new Size(919, 254);
            this.geppouGrid.TabIndex = 5;
            this.geppouGrid.CellEndEdit += new DataGridViewCellEventHandler(this.geppouGrid_CellEndEdit);
            this.geppouGrid.CellValidated += new DataGridViewCellEventHandler(this.geppouGrid_CellValidated);
            this.geppouGrid.DataError += new DataGridViewDataErrorEventHandler(this.grid_DataError);
            // 
            // cItem
            // 
            this.cItem.HeaderText = "項目";
            this.cItem.Name = "cItem";
            this.cItem.ReadOnly = true;
            this.cItem.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.cItem.Width = 200;
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.progressBar1.Location = new Point(3, 607);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new Size(459, 27);
            this.progressBar1.TabIndex = 7;
            this.progressBar1.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(9, 6);
            this.label4.Name = "label4";
            this.label4.Size = new Size(58, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "対象チーム";
            // 
            // teamComboBox
            // 
            this.teamComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.teamComboBox.FormattingEnabled = true;
            this.teamComboBox.Location = new Point(181, 3);
            this.teamComboBox.Modified = false;
            this.teamComboBox.Name = "teamComboBox";
            this.teamComboBox.Size = new Size(121, 20);
            this.teamComboBox.TabIndex = 5;
            this.teamComboBox.SelectionChangeCommitted += new EventHandler(this.teamComboBox_Validated);
            this.teamComboBox.DropDownClosed += new EventHandler(this.teamComboBox_Validated);
            this.teamComboBox.Enter += new EventHandler(this.teamComboBox_Enter);
            // 
            // teamIDBox1
            // 
            this.teamIDBox1.AutoSize = true;
            this.teamIDBox1.Location = new Point(75, 3);
            this.teamIDBox1.Name = "teamIDBox1";
            this.teamIDBox1.Size = new Size(99, 19);
            this.teamIDBox1.TabIndex = 4;
            this.teamIDBox1.Leave += new EventHandler(this.teamIDBox1_Leave);
            // 
            // execButtonBase1
            // 
            this.execButtonBase1.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.execButtonBase1.AutoSize = true;
            this.execButtonBase1.Location = new Point(605, 4);
            this.execButtonBase1.Name = "execButtonBase1";
            this.execButtonBase1.Size = new Size(78, 22);
            this.execButtonBase1.TabIndex = 7;
            this.execButtonBase1.Text = "CSV保存";
            this.execButtonBase1.UseVisualStyleBackColor = true;
            this.execButtonBase1.Visible = false;
            this.execButtonBase1.Click += new EventHandler(this.execButtonBase1_Click);
            // 
            // ChangeIDPasswordButton
            // 
            this.ChangeIDPasswordButton.AutoSize = true;
            this.ChangeIDPasswordButton.Location = new Point(435, 4);
            this.ChangeIDPasswordButton.Name = "ChangeIDPasswordButton";
            this.ChangeIDPasswordButton.Size = new Size(164, 22);
            this.ChangeIDPasswordButton.TabIndex = 8;
            this.ChangeIDPasswordButton.Text = "端末コード・パスワード変更";
            this.ChangeIDPasswordButton.UseVisualStyleBackColor = true;
            this.ChangeIDPasswordButton.Visible = false;
            this.ChangeIDPasswordButton.Click += new EventHandler(this.ChangeIDPasswordButton_Click);
            // 
            // gengouNendoBox
            // 
            this.gengouNendoBox.BorderStyle = BorderStyle.FixedSingle;
            this.gengouNendoBox.Location = new Point(866, 4);
            this.gengouNendoBox.Name = "gengouNendoBox";
            this.gengouNendoBox.Size = new Size(72, 19);
            this.gengouNendoBox.TabIndex = 10;
            this.gengouNendoBox.TextAlign = HorizontalAlignment.Center;
            this.gengouNendoBox.WaterMarkFont = null;
            this.gengouNendoBox.WaterMarkText = null;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(807, 7);
            this.label3.Name = "label3";
            this.label3.Size = new Size(53, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "運用年度";
            // 
            // TeamJouhou
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.ClientSize = new Size(944, 682);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.gengouNendoBox);
            this.Controls.Add(this.ChangeIDPasswordButton);
            this.Controls.Add(this.execButtonBase1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.teamComboBox);
            this.Controls.Add(this.teamIDBox1);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TeamJouhou";
            this.Text = "チーム情報編集";
            this.Load += new EventHandler(this.TeamJouhou_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.hiyouGrid)).EndInit();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.geppouGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Created in InitKihonJouhouPanel, not in InitializeComponent.
        /// </summary>
        private JissekiGroupPanel jissekiPanel1;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private ExecButtonBase saveButton;
        private ExecButtonBase cancelButton;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private ASSJKDataGridView hiyouGrid;
        private GroupBox groupBox3;
        private ASSJKDataGridView geppouGrid;
        private ToolTip toolTip1;
        private TableLayoutPanel tableLayoutPanel2;
        private Label label1;
        private IntegerTextBox KaigiHeikinHiyouBox;
        private Label label2;
        private TableLayoutPanel tableLayoutPanel3;
        private DataGridViewTextBoxColumn cItem;
        private DataGridViewTextBoxColumn cHiyouShokushu;
        private DataGridViewIntegerTextBoxColumn cHiyouTanka;
        private DataGridViewTextBoxColumn cHiyouTankaTani;
        private DataGridViewTextBoxColumn cHiyouMemo;
        private Label label4;
        private ComboBoxEx teamComboBox;
        private TeamIDBox teamIDBox1;
        private ExecButtonBase execButtonBase1;
        private ProgressBar progressBar1;
        private ExecButtonBase ChangeIDPasswordButton;
        private GengouNendoBox gengouNendoBox;
        private Label label3;

        /// <summary>
        /// Pairs one monthly grid column with its DataTable column, the month number, and the
        /// Jisseki sub number used to load and save that month.
        /// </summary>
        private class ColClass
        {
            public DataGridViewColumn GridCol { get; private set; }
            public DataColumn DataCol { get; private set; }
            public int SubNo { get; private set; }
            public int Key { get; private set; }
            public int Nendo { get; private set; }

            /// <summary>
            /// Leaves SubNo and Key at 0.
            /// </summary>
            public ColClass(DataGridViewColumn gridCol, DataColumn dataCol)
            {
                this.GridCol = gridCol;
                this.DataCol = dataCol;
            }

            /// <summary>
            /// The sub number comes from Nendo.GetSubNoForMonth for the given year and month; month
            /// 0 goes through the same call.
            /// </summary>
            public ColClass(int nendo, int m)
            {
                DataCol = GetDataColumn(m);
                GridCol = GetGridColumn(DataCol);
                SubNo = fensaRex.ShokiShuuchuuJissekiKanri.common.Nendo.GetSubNoForMonth(nendo, m);
                Key = m;
            }

            /// <summary>
            /// Reads SettingDataSet.Nendo once. The columns are built only in InitGeppouGrid, so
            /// their sub numbers stay tied to the year in effect when the form loaded.
            /// </summary>
            public ColClass(int m) : this(SettingDataSet.Nendo, m)
            {

            }

            /// <summary>
            /// Binds by column name and uses the caption as the header. The "#,0" format shows
            /// whole numbers with separators, so 12345 displays as "12,345" and fractional per-day
            /// results display rounded.
            /// </summary>
            private DataGridViewColumn GetGridColumn(DataColumn dc)
            {
                return new DataGridViewTextBoxColumn
                {
                    HeaderText = dc.Caption,
                    DefaultCellStyle =
                    {
                        Format = "#,0",
                        Alignment = DataGridViewContentAlignment.MiddleRight
                    },
                    DataPropertyName = dc.ColumnName
                };
            }

            /// <summary>
            /// Month 4 gives caption "4月" and name "c04"; month 0 gives "累計" and "cTotal".
            /// </summary>
            private DataColumn GetDataColumn(int m)
            {
                string caption = m == 0 ? "累計" : string.Format("{0}月", m);
                string columnName = m == 0 ? "cTotal" : string.Format("c{0:00}", m);
                var dc = GetDataColumn(caption, columnName);
                return dc;
            }

            /// <summary>
            /// Nullable decimal, so an empty cell stays DBNull instead of 0.
            /// </summary>
            private DataColumn GetDataColumn(string caption, string columnName)
            {
                return new DataColumn(columnName, typeof(decimal))
                {
                    AllowDBNull = true,
                    Caption = caption
                };
            }
        }
    }
}
