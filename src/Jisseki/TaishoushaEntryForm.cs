/*
 * Edits the data rows for one ID, Key.TaishoushaID, spread over three tabs built from the item
 * group master. When the form is shown, InitControls calls LoadItems once, which makes one
 * JissekiGroupPanel per group row, places it in a tab table and wires its events; LoadValues then
 * fills the panels from JissekiDataSet.Master.Jisseki, and later calls only clear and reload the
 * values. Value changes raised by the panels go to SetupControls, which marks the tab and
 * DataModified, applies the combo-box enable/disable rules and recalculates the cost total.
 * SaveData replaces this ID's rows in the shared Jisseki table and saves it, while LoadingData
 * holds back marks and recalculation during loading.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Kiroku;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    public partial class TaishoushaEntryForm : DataEntryFormBase
    {
        /// <summary>
        /// Starts as an empty table and is replaced in LoadItems by the shared master table, whose
        /// row order decides both the tab labels and the order of panels.
        /// </summary>
        private MasterDataSet.ItemGroupMasterDataTable grp = new MasterDataSet.ItemGroupMasterDataTable();

        /// <summary>
        /// Holds one panel per item group row, in the order of the group master rows, so an index
        /// such as panels[4] means the fifth group row.
        /// </summary>
        private List<JissekiGroupPanel> panels = new List<JissekiGroupPanel>();

        static TaishoushaEntryForm()
        {
            InitModeNameList();
        }

        /// <summary>
        /// Fills the title words for each mode once for the class; GetModeName raises
        /// KeyNotFoundException for a value missing from this dictionary.
        /// </summary>
        private static void InitModeNameList()
        {
            ModeName = new Dictionary<TaishoushaEntryFormMode, string>();
            ModeName.Add(TaishoushaEntryFormMode.AddNew, "新規");
            ModeName.Add(TaishoushaEntryFormMode.Edit, "編集");
            ModeName.Add(TaishoushaEntryFormMode.Delete, "削除");
        }
        protected string GetModeName(TaishoushaEntryFormMode mode)
        {
            return ModeName[mode];
        }
        private static Dictionary<TaishoushaEntryFormMode, string> ModeName;

        private TaishoushaEntryFormMode mode = TaishoushaEntryFormMode.AddNew;

        /// <summary>
        /// Setting the mode also sets the window title; Edit puts the current Key.TaishoushaID into
        /// it, so Key must already be set, as the constructor and SaveData both ensure.
        /// </summary>
        public TaishoushaEntryFormMode Mode 
        { 
            get { return mode; }
            set
            {
                mode = value;

                switch (value)
                {
                    case TaishoushaEntryFormMode.AddNew:
                        this.Text = "対象者情報編集(新規)";
                        break;

                    case TaishoushaEntryFormMode.Edit:
                        this.Text = string.Format("対象者情報編集 [ID:{0}]", Key.TaishoushaID);
                        break;

                    case TaishoushaEntryFormMode.Delete:
                        this.Text = "対象者情報削除";
                        break;
                }
            }
        }

        public enum TaishoushaEntryFormMode
        {
            AddNew,
            Edit,
            Delete,
        }

        public TaishoushaEntryForm() : this(TaishoushaEntryFormMode.AddNew)
        {
        }
        public TaishoushaEntryForm(TaishoushaEntryFormMode mode) : this(mode, "")
        {
        }
        public TaishoushaKey Key;
        /// <summary>
        /// Key is built before Mode is set because the Edit title reads Key.TaishoushaID; the one-
        /// and zero-argument constructors pass an empty key.
        /// </summary>
        public TaishoushaEntryForm(TaishoushaEntryFormMode mode, string key)
        {
            InitializeComponent();

            Key = new TaishoushaKey(key);
            Mode = mode;
        }

        private void TaishoushaEntryForm_Load(object sender, EventArgs e)
        {
            // Enables the old-ID controls at first; LoadValues later enables or disables them
            // according to the stored old ID.
            SetOldTaishoushaInfoStatus(true); 
        }

        /// <summary>
        /// Setting false also clears the modified flags of every panel, so a later change is
        /// measured from the current values rather than from the last load.
        /// </summary>
        public override bool DataModified
        {
            get
            {
                return base.DataModified;
            }
            set
            {
                base.DataModified = value;
                if (value == false)
                {
                    foreach (var p in panels)
                    {
                        p.ClearModifiedFlags();
                    }
                }

                base.DataModified = value;
            }
        }

        /// <summary>
        /// Makes the panels be built only once per form instance; the FormClosing handler hides the
        /// form instead of closing it, so the same instance can be shown again.
        /// </summary>
        bool ArePanelsLoaded = false;

        /// <summary>
        /// Hides the tabs while panels are built or reloaded, then shows a covering label while
        /// every tab is visited, and always ends with the tabs visible, the first tab page selected
        /// and the normal cursor.
        /// </summary>
        private void InitControls()
        {
            this.Cursor = Cursors.WaitCursor;
            try
            {
                tabControl1.Visible=false;
                this.Refresh();
                if (ArePanelsLoaded == false)
                {
                    LoadItems();
                    ArePanelsLoaded = true;
                }
                else
                {
                    foreach (var p in panels)
                    {
                        // On a reload the existing panels are kept: values and the " *" tab marks
                        // are cleared before reading the stored values again.
                        p.ClearValues();
                    }
                    RemoveModifiedMarks();
                    LoadValues();
                }
                foreach (TableLayoutPanel tlp in new TableLayoutPanel[] { table3_4, table5_6 })
                {
                    tlp.Dock = DockStyle.None;
                    // Shrinking the width while undocked and then docking to Fill again makes the
                    // table lay out at the filled size; Math.Min keeps the width from going
                    // negative, so 924 becomes 524 and 300 becomes 0.
                    tlp.Width -= Math.Min(tlp.Width, 400);
                    tlp.Dock = DockStyle.Fill;
                }
                Label lbl = null;
                this.Cursor = Cursors.WaitCursor;
                try
                {
                    // The label is sized and placed over tableLayoutPanel1 and brought to the
                    // front, so the tab switching done by ShowAllTabs happens behind it;
                    // ShowAllTabs finds it by the name CoveringLabel.
                    lbl = new Label();
                    lbl.AutoSize = false;
                    lbl.Text = "読み込み中.";
                    lbl.TextAlign = ContentAlignment.MiddleCenter;
                    lbl.Font = new Font(lbl.Font.FontFamily, 24);
                    lbl.Size = tableLayoutPanel1.Size;
                    lbl.Location = tableLayoutPanel1.Location;
                    lbl.Dock = DockStyle.None;
                    lbl.Name = "CoveringLabel";
                    this.Controls.Add(lbl);
                    lbl.BringToFront();
                    lbl.Refresh();
                    tabControl1.Visible=true;
                    this.Refresh();

                    ShowAllTabs();
                }
                finally
                {
                    // The covering label is removed whatever happens in ShowAllTabs.
                    if (lbl != null)
                    {
                        lbl.Parent.Controls.Remove(lbl);
                    }
                    lbl.Dispose();
                }
            }
            finally
            {
                tabControl1.Visible=true;
                tabControl1.TabPages[0].Select();
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Selects every tab except the one first selected and then returns to it, so each page is
        /// displayed once; with three tabs and index 0 selected it selects 1, 2 and then 0, and the
        /// covering label gains one dot per tab.
        /// </summary>
        private void ShowAllTabs()
        {
            var oldIndex = tabControl1.SelectedIndex;
            var lbl = this.Controls["CoveringLabel"] as Label;
            for (int i = 0; i < tabControl1.TabPages.Count; i++)
            {
                if (lbl != null)
                {
                    lbl.Refresh();
                }
                if (i != oldIndex)
                {
                    TabPage page = tabControl1.TabPages[i];
                    tabControl1.SelectedTab = page;
                }
                if (lbl != null)
                {
                    lbl.Text += ".";
                    lbl.Refresh();
                }
            }
            tabControl1.SelectTab(oldIndex);
        }

        /// <summary>
        /// Requires the item group master to have at least six rows, since indexes 0 to 5 set the
        /// labels; the layout of every table is suspended while panels are added and resumed in the
        /// finally block even if a step fails.
        /// </summary>
        public void LoadItems()
        {
            var loadStart = DateTime.Now;
            System.Diagnostics.Debug.WriteLine("LoadItems-start@{0}", loadStart);
            this.SuspendLayout();
            tabControl1.SuspendLayout();
            try
            {
                grp = MasterDataSet.Master.ItemGroupMaster;
                tabLabel1.Text = grp[0].ItemGroupName;
                tabLabel2.Text = grp[1].ItemGroupName;
                tabLabel3.Text = grp[2].ItemGroupName;
                tabLabel4.Text = grp[3].ItemGroupName;
                tabLabel5.Text = grp[4].ItemGroupName;
                tabLabel6.Text = grp[5].ItemGroupName;
                // The fifth tab table has a label row above row 5, where group 7 goes; it is given
                // a full-width space rather than a group name.
                tabLabel7.Text = "　";
                tab1_2.Text = "①情報収集／②アセスメント";
                tab3_4.Text = "③訪問支援／④チーム員会議";
                tab5_6.Text = "⑤サービス導入・引継／⑥モニタリング";
                tab1_2.AutoScroll = true;
                tab3_4.AutoScroll = true;
                tab5_6.AutoScroll = true;
                foreach (TabPage tp in tabControl1.TabPages)
                {
                    tp.BackColor = SystemColors.ButtonFace;
                    tp.AutoScroll = true;
                    foreach (Control c in tp.Controls)
                    {
                        if (c is TableLayoutPanel)
                        {
                            TableLayoutPanel tlp = c as TableLayoutPanel;
                            tlp.AutoScroll = true;
                            tlp.BackColor = SystemColors.ButtonFace;
                            foreach (RowStyle rs in tlp.RowStyles)
                            {
                                // Every row of the tab tables is switched to AutoSize, replacing
                                // the fixed and percent heights set in the designer, so each row
                                // takes the height of its label or panel.
                                rs.SizeType = SizeType.AutoSize;
                            }
                        }
                    }
                }
                table1_2.SuspendLayout();
                table3_4.SuspendLayout();
                table5_6.SuspendLayout();
                foreach (MasterDataSet.ItemGroupMasterRow grpRow in grp.Rows)
                {
                    var jgp = GetJissekiGroupPanel(grpRow);
                    jgp.Name = string.Format("Panel{0}", grpRow.ItemGroupName);
                    jgp.SuspendLayout();
                    // The panel events are where all later value changes reach this form:
                    // validation and combo-box changes both lead to SetupControls.
                    jgp.ValueControlValidating += panel_ValueControlValidating;
                    jgp.ValueControlValidated += panel_ValueControlValidated;
                    jgp.ValueComboBoxSelectedIndexChanged += panel_ValueComboBoxSelectedIndexChanged;
                    panels.Add(jgp);
                    jgp.Dock = DockStyle.Top;
                    jgp.AutoSize = true;
                    jgp.AutoScroll = false;
                    // Groups 1 to 7 map to rows 1, 3 or 5 of the three tab tables; a group number
                    // not listed gets a panel that is kept in panels but not placed on any tab,
                    // while GetJissekiGroupPanel has already thrown for numbers outside 1 to 7.
                    switch(grpRow.ItemGroup)
                    {
                        case "1":
                            table1_2.Controls.Add(jgp, 0, 1);
                            break;
                        case "2":
                            table1_2.Controls.Add(jgp, 0, 3);
                            break;
                        case "3":
                            table3_4.Controls.Add(jgp, 0, 1);
                            break;
                        case "4":
                            table3_4.Controls.Add(jgp, 0, 3);
                            break;
                        case "5":
                            table5_6.Controls.Add(jgp, 0, 1);
                            break;
                        case "6":
                            table5_6.Controls.Add(jgp, 0, 3);
                            break;
                        case "7":
                            table5_6.Controls.Add(jgp, 0, 5);
                            break;
                    }
                    // Creates the panel's input controls from the item master rows for this group.
                    jgp.SetItemSource(MasterDataSet.Master.ItemMaster, grpRow.ItemGroup);
                }
                LoadValues();
            }
            finally
            {
                table1_2.ResumeLayout(false);
                table3_4.ResumeLayout(false);
                table5_6.ResumeLayout(false);
                foreach (JissekiGroupPanel jgp in panels)
                    jgp.ResumeLayout(false);
                tabControl1.ResumeLayout(false);
                this.ResumeLayout(false);
                tabControl1.PerformLayout();
                this.PerformLayout();
                System.Diagnostics.Debug.WriteLine("LoadItems - end@{0} ({1})", DateTime.Now, DateTime.Now-loadStart);
            }
        }

        void panel_ValueComboBoxSelectedIndexChanged(object sender, JissekiGroupPanel.ValueControlEventArgs e)
        {
            JissekiItemKey itemKey = e.ItemKey;
            JissekiGroupPanel panel = e.Panel;

            SetupControls(sender, e, itemKey, panel);

        }

        void panel_ValueControlValidated(object sender, JissekiGroupPanel.ValueControlEventArgs e)
        {
            JissekiItemKey itemKey = e.ItemKey;
            JissekiGroupPanel panel = e.Panel;

            SetupControls(sender, e, itemKey, panel);
        }

        /// <summary>
        /// Searches the panels in order and returns the first control found for the item ID and
        /// sub-number, or null when no panel has it.
        /// </summary>
        Control GetControl(int itemID, int itemSubNo)
        {
            foreach(var panel in panels)
            {
                var ctrl = panel.GetControl(itemID, itemSubNo);
                if(ctrl != null)
                {
                    return ctrl;
                }
            }
            return null;
        }

        /// <summary>
        /// The checks run in this order, so a control implementing IJissekiSingleValueControl is
        /// read through that interface even if it is also a TextBox; any other sender counts as not
        /// modified.
        /// </summary>
        bool GetModifiedFlag(object sender)
        {
            if (sender is IJissekiSingleValueControl)
            {
                return ((IJissekiSingleValueControl)sender).Modified;
            }
            else if (sender is TextBox)
            {
                return ((TextBox)sender).Modified;
            }
            else if (sender is ComboBoxEx)
            {
                return ((ComboBoxEx)sender).Modified;
            }
            else if(sender is RepeatablePanel)
            {
                return ((RepeatablePanel)sender).Modified;
            }
            return false;
        }
        /// <summary>
        /// Returns true only when the text ends with modifiedMark; for "③訪問支援／④チーム員会議 *" it is
        /// true, and for null, an empty text or a text shorter than the mark it is false.
        /// </summary>
        bool HasModifiedMark(string text)
        {
            int len = modifiedMark.Length;
            if (!string.IsNullOrEmpty(text) && text.Length >= len && text.Substring(text.Length - len, len) == modifiedMark)
            {
                return true;
            }
            return false;
        }

        string modifiedMark = " *";

        /// <summary>
        /// Adds the mark only once and not while LoadingData is set, so values written during
        /// loading leave the tab titles unchanged.
        /// </summary>
        void SetModifiedMark(TabPage tabPage)
        {
            var text = tabPage.Text;
            if (!HasModifiedMark(text))
            {
                if (!LoadingData)
                {
                    tabPage.Text = text + modifiedMark;
                }
            }
        }

        void RemoveModifiedMarks()
        {
            foreach (TabPage tabPage in tabControl1.TabPages)
            {
                RemoveModifiedMark(tabPage);
            }
        }

        void RemoveModifiedMark(TabPage tabPage)
        {
            var text = tabPage.Text;
            if (HasModifiedMark(text))
            {
                tabPage.Text = text.Substring(0, text.Length - modifiedMark.Length);
            }
        }

        /// <summary>
        /// Each panel sits in a TableLayoutPanel inside a TabPage, which is why panel.Parent.Parent
        /// is the tab to mark; DataModified can only be raised here, never cleared.
        /// </summary>
        void SetupControls(object sender, JissekiGroupPanel.ValueControlEventArgs e, JissekiItemKey itemKey, JissekiGroupPanel panel)
        {
            bool modified = GetModifiedFlag(sender);
            if (modified == true)
            {
                SetModifiedMark((TabPage)panel.Parent.Parent);
            }
            DataModified = DataModified ? true : modified;

            if (sender is ComboBox)
            {
                var combo = sender as ComboBox;
                string text = combo.Text;
                var itemRow = MasterDataSet.Master.ItemMaster.FindByItemID(e.ItemKey.ItemID);
                if (itemRow != null)
                {
                    var eventString = itemRow.SelectionEvent;
                    if (!string.IsNullOrEmpty(eventString))
                    {
                        // A SelectionEvent holds entries of the form "<text>E=ids D=ids" with IDs
                        // joined by '+', and either list may be empty; for "<はい>E=12+13D=14" and
                        // the combo text はい, items 12 and 13 are enabled and item 14 is disabled.
                        Regex rgx = new Regex(@"<(.+?)>E=([0-9+]*)D=([0-9+]*)");
                        var matchCol = rgx.Matches(eventString);

                        var defaultMatched = false;
                        foreach (Match match in matchCol)
                        {
                            var key = match.Groups[1].Value;
                            // Every entry whose key equals the combo text applies; an entry keyed
                            // "!" applies only when no earlier entry has matched, so it acts as
                            // the default when it comes after the specific keys.
                            if (text == key || (defaultMatched == false && key == "!"))
                            {
                                defaultMatched = true;
                                var enableIDs = match.Groups[2].Value;
                                var disableIDs = match.Groups[3].Value;
                                foreach (var id in enableIDs.Split('+'))
                                {
                                    if (string.IsNullOrEmpty(id))
                                        continue;
                                    // The target IDs are looked up in the same panel at sub-number
                                    // 0; an ID not found there is skipped.
                                    var c = panel.GetControl(Convert.ToInt32(id), 0);
                                    if (c != null)
                                        c.Enabled = true;
                                }
                                foreach (var id in disableIDs.Split('+'))
                                {
                                    if (string.IsNullOrEmpty(id))
                                        continue;
                                    var c = panel.GetControl(Convert.ToInt32(id), 0);
                                    if (c == null)
                                        continue;
                                    c.Enabled = false;
                                    // A disabled combo box also loses its selection, so no value
                                    // stays in an item that the selected answer has switched off.
                                    if (c is ComboBox)
                                    {
                                        ((ComboBox)c).SelectedIndex = -1;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The cost total is recalculated only after loading, from the values now in the
            // panels; if several panels have the cost or base-year item, the last one found is
            // used.
            if (!LoadingData)
            {
                TextBoxEx hiyouGoukeiTbox = null;
                Label hiyouGoukeiLabel = null;
                GengouNendoBox hiyouGengouNendo = null;
                var hiyouArgs = CalcHiyouGoukei();
                foreach (var p in panels)
                {
                    var ctrl = p.GetControl((int)JissekiDataSet.JissekiItemID.Hiyou, 0);
                    if (ctrl != null)
                    {
                        hiyouGoukeiTbox = ctrl as TextBoxEx;
                    }
                    ctrl = p.GetControl((int)JissekiDataSet.JissekiItemID.TankaNendo, 0);
                    if (ctrl != null)
                    {
                        hiyouGengouNendo = ctrl as GengouNendoBox;
                    }
                }
                if (hiyouGoukeiTbox != null)
                {
                    if (hiyouArgs != null && hiyouArgs.KeisanKahi)
                    {
                        // When the calculation can be done the total is shown with a thousands
                        // separator and one decimal, so 12345.6 shows as "12,345.6"; otherwise the
                        // status text from the calculation is shown instead.
                        hiyouGoukeiTbox.Text = hiyouArgs.HiyouGoukei.ToString("#,0.0");
                    }
                    else
                    {
                        hiyouGoukeiTbox.Text = hiyouArgs.Status;
                    }
                }
                if (hiyouGoukeiLabel != null)
                {
                    if (hiyouArgs != null && (!hiyouArgs.KeisanKahi))
                    {
                        hiyouGoukeiLabel.Text = hiyouArgs.Status;
                    }
                    else
                    {
                        hiyouGoukeiLabel.Text = "(自動計算)";
                    }
                }
                if (hiyouGengouNendo != null)
                {
                    // The base-year box is always set to the current setting year, which
                    // SaveButton_Click later compares with the text it shows.
                    hiyouGengouNendo.Seireki = SettingDataSet.Nendo;
                }
            }
        }

        /// <summary>
        /// Builds a table from the current panel values and runs the cost calculation for this ID
        /// on it, without touching the shared Jisseki table.
        /// </summary>
        private common.Hiyou.HiyouKeisanArgs CalcHiyouGoukei()
        {
            var jisseki = GenerateTempJissekiTable();

            var hiyouKeisan = new common.Hiyou.HiyouKeisan();
            hiyouKeisan.SetJissekiTable(jisseki);

            return hiyouKeisan.Calc(this.Key.TaishoushaID);

        }

        /// <summary>
        /// Only panels implementing IHiyouGroupPanel are read and blank or whitespace values are
        /// skipped; AcceptChanges leaves every row unchanged, so the table holds only current
        /// values.
        /// </summary>
        private JissekiDataSet.JissekiDataTable GenerateTempJissekiTable()
        {
            var result = new JissekiDataSet.JissekiDataTable();
            foreach (var p in panels)
            {
                if (p is IHiyouGroupPanel)
                {
                    foreach (var kvp in p.GetValues())
                    {
                        if (string.IsNullOrWhiteSpace(kvp.Value))
                            continue;

                        var row = result.NewJissekiRow();
                        row.ItemID = kvp.Key.ItemID;
                        row.ItemSubNo = kvp.Key.ItemSubNo;
                        row.ItemValue = kvp.Value;
                        row.TaishoushaID = this.Key.TaishoushaID;
                        result.AddJissekiRow(row);
                    }
                }
            }
            result.AcceptChanges();
            return result;
        }

        void panel_ValueControlValidating(object sender, JissekiGroupPanel.ValueControlValidatingEventArgs e)
        {
        }

        /// <summary>
        /// Groups 3 and 4 get their own panel types and groups 1, 2, 5, 6 and 7 the plain one; any
        /// other group number throws, carrying the number in the exception Data.
        /// </summary>
        static JissekiGroupPanel GetJissekiGroupPanel(MasterDataSet.ItemGroupMasterRow grpRow)
        {
            switch (grpRow.ItemGroup)
            {
                case "1":
                case "2":
                case "5":
                case "6":
                case "7":
                    return new JissekiGroupPanel();
                case "3":
                    return new JissekiGroupPanelForHoumon();
                case "4":
                    return new JissekiGroupPanelForKaigi();
            }
            throw new Exception("入力パネル番号が不正です。") { Data = { { "パネル番号", grpRow.ItemGroup } } };
        }

        public void LoadValues()
        {
            // Selecting the tabs from last to first visits every page and leaves the first page
            // selected before values are loaded.
            for (int i = tabControl1.TabPages.Count - 1; i >= 0; i--)
            {
                tabControl1.SelectedIndex = i;
            }
            // LoadingData stays set until the end of the finally block, so the change events
            // raised by writing values do not mark tabs or recalculate costs.
            LoadingData = true;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                txtID.Text = Key.TaishoushaID;

                var oldID = JissekiDataSet.GetJissekiValue(
                    JissekiDataSet.Master.Jisseki
                    , Key.TaishoushaID
                    , JissekiDataSet.JissekiItemID.OldTaishoushaID
                    , 0);
                if (string.IsNullOrEmpty(oldID))
                {
                    // A missing or empty stored old ID disables the old-ID box and its brackets;
                    // any stored value checks the box and shows the value.
                    SetOldTaishoushaInfoStatus(false);
                    oldTaishoushaID.Text = "";
                }
                else
                {
                    SetOldTaishoushaInfoStatus(true);
                    sameTaishoushaCheckBox.Checked = true;
                    oldTaishoushaID.Text = oldID;
                }
                var storedShuukei = JissekiDataSet.GetJissekiValue(
                    JissekiDataSet.Master.Jisseki
                    , Key.TaishoushaID
                    , JissekiDataSet.JissekiItemID.ShuukeiTaishousha
                    , 0);
                // Any stored value other than "0" or a case-insensitive "false", including no
                // value at all, is read as TRUE; so "false" clears the check box, while "1", "yes"
                // and null all set it.
                var shuukei = storedShuukei ?? "TRUE";
                if (storedShuukei == null || storedShuukei != "0" && !string.Equals("false", storedShuukei, StringComparison.CurrentCultureIgnoreCase))
                {
                    shuukei = "TRUE";
                }
                switch (shuukei.ToUpper())
                {
                    case "0":
                    case "FALSE":
                        ShuukeiTaishoushaCheckBox.Checked = false;
                        break;

                    case "1":
                    case "TRUE":
                        ShuukeiTaishoushaCheckBox.Checked = true;
                        break;
                    default:
                        MsgBox.ShowError("集計対象者かどうかが判定できません。");
                        ShuukeiTaishoushaCheckBox.Checked = true;
                        break;
                }

                foreach (var p in panels)
                {
                    var tp = p.Parent.Parent as TabPage;
                    if (tp != null)
                    {
                        // Each panel's tab is selected before the panel is filled.
                        tp.Select();
                    }
                    p.SetValues(Key.TaishoushaID);
                }
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
                // Setting the check box and old-ID text above raises handlers that set
                // DataModified, so it is reset here after all values are in, and the panels' flags
                // are cleared with it.
                DataModified = false;
                var panel = panels[4];
                // Replays SetupControls with the control for item 49 of the fifth panel as sender,
                // so the enable/disable rules follow the loaded values; LoadingData is still set,
                // so no tab mark or cost recalculation happens here.
                SetupControls(panel.itemDictionary[49], new JissekiGroupPanel.ValueControlEventArgs(new JissekiItemKey(49)), new JissekiItemKey(49), panel);
                LoadingData = false;
                // A new record counts as modified from the start, so closing it unsaved leads to
                // the form's closing message, which differs for AddNew.
                if (Mode == TaishoushaEntryFormMode.AddNew)
                {
                    DataModified = true;
                }
            }
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (DataModified == false)
                {
                    // Both controls are looked up across all panels; either may be null if no
                    // panel has that item.
                    var hiyouGengouNendo = GetControl((int)JissekiDataSet.JissekiItemID.TankaNendo, 0) as GengouNendoBox;
                    var hiyouGoukeiTbox = GetControl((int)JissekiDataSet.JissekiItemID.Hiyou, 0) as TextBoxEx;
                    string newNendo = GengouNendoBox.GetNendoText(SettingDataSet.Nendo);
                    if (hiyouGengouNendo != null && hiyouGengouNendo.Text != newNendo)
                    {
                        //本来はDataModifiedチェックの後に、「DataModifiedの場合は」でなくてはならないが、
                        //過去のデータのコードは自動計算の処理も漏れなく実行していたため、何もしない上書き保存を行っても
                        //年度減算メッセージが表示された。
                        //（先に年度減算してd保存しようとすると、減算したものが今回の金額計算で使われてしまって正しく保存できない）
                        //そのためDataModifiedでない場合でも（国保データセットの単価基準年度と画面上の単価基準年度が不整合なら）メッセージを表示している。
                        //現在は計算結果が表示と異なる場合は保存しないようになっているため、この処置は不要と考えられるが
                        //この対象者群では既に処置が済んでいるとの認識のため変更しない。

                        var message = string.Format("単価基準(所要額の基準となる年度)が変更されますが、よろしいですか？\r\n{0} → {1}", hiyouGengouNendo.Text, newNendo);
                        // Cancelling the confirmation stops the save; the base year and the record
                        // are left unchanged.
                        if (MsgBox.ShowConfirm(message, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        {
                            return;
                        }
                        hiyouGengouNendo.Seireki = SettingDataSet.Nendo;
                        hiyouGengouNendo.Modified = true;
                        // Moving focus to the cost box, the year box and then the save button lets
                        // the validation events of these controls run before SaveData reads the
                        // values; each Select is wrapped so that a failure to move focus does not
                        // stop the save.
                        try
                        {
                            hiyouGoukeiTbox.Select();
                        }
                        catch { }
                        try
                        {
                            hiyouGengouNendo.Select();
                        }
                        catch { }
                        try
                        {
                            SaveButton.Select();
                        }
                        catch { }
                    }
                }
                // DataModified is cleared and the message shown only when SaveData returns true;
                // its errors reach the catch below.
                if (SaveData())
                {
                    DataModified = false;
                    MsgBox.ShowDialog("保存しました。", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch(Exception ex)
            {
                MsgBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Closing is handled by the button's ClickToClose setting in the designer, so this handler
        /// does nothing.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
        }
        private void printButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The print form receives only this ID and is disposed once its dialog closes; any
                // exception from it is reported as a printer problem.
                using (var prtForm = new PrintTaishoushaData())
                {
                    prtForm.TaishoushaID = this.Key.TaishoushaID;

                    prtForm.ShowDialog();
                }
            }
            catch (Exception)
            {
                MsgBox.ShowError("印刷処理中にエラーが発生しました。\r\nプリンターの設定を見直してください。");
            }
        }

        /// <summary>
        /// Replaces all stored rows for this ID with the current values: earlier pending changes in
        /// the shared table are accepted, the ID's rows are deleted except the protected Created
        /// and Memo items, and every panel value is written back, blanks included.
        /// </summary>
        private bool SaveData()
        {
            this.Cursor = Cursors.WaitCursor;
            ProgressBar prgb = null;
            try
            {
                var jissekiTable = JissekiDataSet.Master.Jisseki;
                jissekiTable.AcceptChanges();
                var taishoushaID = Key.TaishoushaID;
                var protectedInfo = new List<JissekiDataSet.JissekiItemID>() { JissekiDataSet.JissekiItemID.Created, JissekiDataSet.JissekiItemID.Memo };
                var deleted = JissekiDataSet.DeleteJisseki(jissekiTable, taishoushaID, null, protectedInfo, new List<JissekiDataSet.JissekiItemID>() { JissekiDataSet.JissekiItemID.Created });
                // isUpdated is true only when the returned list contains Created; in that case no
                // new Created row is added below, so a record keeps its first creation time.
                var isUpdated = deleted != null && deleted.Contains(JissekiDataSet.JissekiItemID.Created);
                // Accepting again removes the deleted rows from the table before the new rows for
                // the same ID are added.
                jissekiTable.AcceptChanges();

                foreach (var panel in panels)
                {
                    foreach (var item in panel.GetValues())
                    {
                        var itemID = item.Key.ItemID;
                        var itemSubNo = item.Key.ItemSubNo;
                        var val = item.Value;

                        System.Diagnostics.Debug.WriteLine("#{0}-{1}={2}", itemID, itemSubNo, val);

                        var row = jissekiTable.NewJissekiRow();
                        row.TaishoushaID = Key.TaishoushaID;
                        row.ItemID = itemID;
                        row.ItemSubNo = itemSubNo;
                        row.ItemValue = val;
                        jissekiTable.AddJissekiRow(row);
                    }
                }
                // The "/" in the format is the culture's date separator, so under a Japanese
                // culture this gives text such as "2024/04/01 09:30:00"; the same text is used for
                // LastUpdatedAt and, for a new record, Created.
                var time = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                jissekiTable.AddJissekiRow(this.Key.TaishoushaID, (int)JissekiDataSet.JissekiItemID.LastUpdatedAt, 0, time);
                if (isUpdated == false)
                {
                    jissekiTable.AddJissekiRow(this.Key.TaishoushaID, (int)JissekiDataSet.JissekiItemID.Created, 0, time);
                }
                // The old ID is stored only while its check box is checked, otherwise an empty
                // value; LoadValues reads empty as no old ID.
                jissekiTable.AddJissekiRow(this.Key.TaishoushaID, (int)JissekiDataSet.JissekiItemID.OldTaishoushaID, 0,
                    this.sameTaishoushaCheckBox.Checked?this.oldTaishoushaID.Text:"");
                // Stored as "TRUE" or "FALSE", both of which LoadValues reads back through its
                // case-insensitive switch.
                jissekiTable.AddJissekiRow(this.Key.TaishoushaID, (int)JissekiDataSet.JissekiItemID.ShuukeiTaishousha, 0, 
                    this.ShuukeiTaishoushaCheckBox.Checked ? "TRUE" : "FALSE");
                JissekiDataSet.SaveJisseki();
                RemoveModifiedMarks();
                JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, Key.TaishoushaID);
                // After the first save the form works as Edit, which also puts the ID into the
                // title and changes the closing message.
                this.Mode = TaishoushaEntryFormMode.Edit;
                return true;
            }
            catch (Exception ex)
            {
                MsgBox.ShowError(ex.Message);
                throw ex;
            }
            finally
            {
                if(prgb!=null && this.Controls.Contains(prgb))
                {
                    this.Controls.Remove(prgb);
                }
                this.Cursor = Cursors.Default;
            }
        }

        private void TaishoushaEntryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing because of a Windows shutdown, Task Manager or Application.Exit is never
            // cancelled.
            switch (e.CloseReason)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.TaskManagerClosing:
                case CloseReason.ApplicationExitCall:
                    //Windowsシャットダウンまたはタスクマネージャーで終了する場合は、
                    //キャンセルしない

                    break;
                default:
                    // Closing for any reason other than shutdown, Task Manager or Application.Exit
                    // only hides the form, so the same instance and its built panels can be shown
                    // again. A modal form is left to close: ShowDialog keeps the instance anyway,
                    // and under Mono a modal form that only hides leaves its owner disabled.
                    if (e.Cancel == false && !this.Modal)
                    {
                        this.Hide();
                        e.Cancel = true;
                    }
                    break;
            }
        }

        private void TaishoushaEntryForm_Shown(object sender, EventArgs e)
        {
            // Builds or reloads the panels only once the form is on screen, so the covering label
            // and cursor are visible while they load.
            InitControls();
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void tabControl1_Layout(object sender, LayoutEventArgs e)
        {
        }

        /// <summary>
        /// Marks the record changed and enables or disables the old-ID box with the check box;
        /// LoadValues sets this box too and then clears DataModified.
        /// </summary>
        private void sameTaishoushaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var isChecked = ((CheckBox)sender).Checked;
            this.DataModified = true;
            this.SetOldTaishoushaInfoStatus(isChecked);
        }

        /// <summary>
        /// Changes only the old-ID box and its two bracket labels; the check box itself stays
        /// enabled so the user can turn them on again.
        /// </summary>
        void SetOldTaishoushaInfoStatus(bool enabled)
        {
            Control[] controls = 
                new Control[] { 
                    label2, label3,
                    oldTaishoushaID
                };
            for (int i = 0; i < controls.Length; i++)
            {
                var ctrl = controls[i];
                ctrl.Enabled = enabled;
            }
        }

        /// <summary>
        /// Shows the ID box in dark grey when the box is unchecked and in the form's colour when
        /// checked.
        /// </summary>
        private void ShuukeiTaishoushaCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            var isShuukeiTaishousha = ShuukeiTaishoushaCheckBox.Checked;
            this.txtID.BackColor = isShuukeiTaishousha ? this.BackColor : Color.DarkGray;
        }

        /// <summary>
        /// A record not yet saved gets its own closing question; other modes use the base form's
        /// message.
        /// </summary>
        protected override string GetFormClosingConfirmationMessage()
        {
            if (Mode == TaishoushaEntryFormMode.AddNew)
            {
                return "新規対象者を保存せずに閉じますか？";
            }
            else
            {
                return base.GetFormClosingConfirmationMessage();
            }
        }

        private void ShuukeiTaishoushaCheckBox_CheckedChanged_1(object sender, EventArgs e)
        {
            this.DataModified = true;
        }

        private void oldTaishoushaID_TextChanged(object sender, EventArgs e)
        {
            this.DataModified = true;
        }

        /// <summary>
        /// Replaces the typed text with TaishoushaID.GetShortID's result, or clears it when that
        /// returns null; the new text raises TextChanged, which marks the record changed.
        /// </summary>
        private void oldTaishoushaID_Validating(object sender, CancelEventArgs e)
        {
            var ctrl = sender as MaskedTextBox;
            if(ctrl != null)
            {
                ctrl.Text = TaishoushaID.GetShortID(ctrl.Text) ?? "";
            }
        }
    }
}
