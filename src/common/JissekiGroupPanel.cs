/*
 * Builds a grid of labelled input controls from the item master rows of one item group, then
 * loads, reads and clears their values by item ID. SetItemSource copies the rows into a typed
 * table, filters and sorts them into a view, and rebuilds the grid's rows and columns.
 * ArrangeControls and ArrangePanel then create a name label, a value control and a remarks label
 * for each row, and register each value control in itemDictionary. That dictionary is the shared
 * state behind SetValues, GetValues, ClearValues, GetJissekiItemKey and the combo box resizing, so
 * SetItemSource must run first. The loading flag is raised while the source is set up and values
 * are loaded, so control events during that time are not passed on as panel events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.ComponentModel;
using System.Drawing;

using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 実績グループ列挙用パネル
    /// </summary>
    public class JissekiGroupPanel : TableLayoutPanel
    {
        #region プロパティ
        /// <summary>
        /// 何か値が変更されたか
        /// </summary>
        public bool Modified
        {
            // Checks only the panel's direct child controls and returns true at the first one
            // whose own Modified flag is set. Each child is tested against the three Ex control
            // types and the value-control interface in turn. An empty panel, or one with no
            // flagged child, yields false.
            get
            {
                foreach (var c in this.Controls)
                {
                    var tx = c as TextBoxEx;
                    if (tx != null && tx.Modified)
                        return true;

                    var cb = c as CheckBoxEx;
                    if (cb != null && cb.Modified)
                        return true;

                    var tB = c as ComboBoxEx;
                    if (tB != null && tB.Modified)
                        return true;
                    var itemvalueControl = c as IJissekiValueControl;
                    if (itemvalueControl != null && itemvalueControl.Modified)
                        return true;
                }
                return false;
            }
        }
        #endregion
        #region メソッド

        /// <summary>
        /// Controls内の全データ入力用コントロールの変更フラグをクリア
        /// </summary>
        public void ClearModifiedFlags()
        {
            foreach (var c in this.Controls)
            {
                // A child that is not a Control becomes null here, and SetModifiedFlag ignores
                // null because every type test in it fails.
                SetModifiedFlag(c as Control, false);
            }
        }
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        /// <summary>
        /// Number of detail columns between the name column and the remarks column. SetItemSource
        /// resets it to 1, which gives three columns in total. MeisaiColumnsWidth is split evenly
        /// among the detail columns: 400 / 1 = 400 pixels.
        /// </summary>
        public int MeisaiColumnsCount = 1;
        public int MeisaiColumnsWidth = 400;
        public int KoumokuColumnsWidth = 115;

        protected SizeType koumokuColumnSizeType = SizeType.Absolute;
        public SizeType KoumokuColumnSizeType
        {
            get { return koumokuColumnSizeType; }
            // Stores the size type and, once ClearItems has built the column styles (more than one
            // exists), applies it to the name column at index 0. Absolute and Percent reuse
            // KoumokuColumnsWidth as the width, and AutoSize leaves the width unchanged. If it is
            // set before layout, ClearItems picks up the stored value later.
            set
            {
                koumokuColumnSizeType = value;
                if (this.ColumnStyles.Count > 1)
                {
                    this.ColumnStyles[0].SizeType = value;
                    switch (value)
                    {
                        case SizeType.AutoSize:
                            break;
                        case SizeType.Absolute:
                        case SizeType.Percent:
                            this.ColumnStyles[0].Width = KoumokuColumnsWidth;
                            break;
                    }
                }
            }
        }

        public event ValueControlValidatingEventHandler ValueControlValidating;
        public event ValueControlValidatedEventHandler ValueControlValidated;
        public event ValueControlValidatedEventHandler ValueComboBoxSelectedIndexChanged;

        /// <summary>
        /// Maps an item ID to its value control. A repeated ID makes Dictionary.Add throw inside
        /// AddValueControlToDictionary, whose catch drops the exception, so the control registered
        /// first under that ID stays. It is null until SetItemSource or ArrangeControls creates it.
        /// </summary>
        public Dictionary<int, Control> itemDictionary;

        /// <summary>
        /// データベースから取得した項目情報
        /// </summary>
        private MasterDataSet.ItemMasterDataTable itemSource;

        /// <summary>
        /// Looks up by itemID only; itemSubNo plays no part. Returns null before any source is set
        /// and for IDs not registered in this panel.
        /// </summary>
        public Control GetControl(int itemID, int itemSubNo)
        {
            if (itemDictionary != null && itemDictionary.ContainsKey(itemID))
            {
                return itemDictionary[itemID];
            }
            else
                return null;
        }

        protected virtual List<Control> GetValueControls()
        {
            var ret = new List<Control>();
            // Throws if itemDictionary is still null, so it needs SetItemSource or ArrangeControls
            // to have run.
            foreach (var c in itemDictionary.Values)
                ret.Add(c);
            return ret;
        }

        protected string itemGroup;
        private DataView view;
        public JissekiGroupPanel()
        {
            InitializeComponent();
            // With the default MeisaiColumnsCount of 1 this gives three columns: name at 0, value
            // at 1 and remarks at 2.
            this.ColumnCount = 2 + MeisaiColumnsCount;
            this.RowCount = 0;

            this.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Outset;
            this.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AutoScroll = true;
            this.AutoSize = false;

        }
        #endregion
        protected bool loading = false;
        /// <summary>
        /// A typed item table is used as is. For a plain DataTable or a DataView, every row of the
        /// underlying table is imported into a new typed table, so a DataView's own filter is not
        /// applied here. A null value clears the grid and leaves an empty dictionary. Any other
        /// value throws before ClearItems, so the existing controls stay in place.
        /// </summary>
        public void SetItemSource(object value, string itemGroup)
        {
            loading = true;
            try
            {

                this.itemGroup = itemGroup;
                if (value is MasterDataSet.ItemMasterDataTable)
                    itemSource = value as MasterDataSet.ItemMasterDataTable;
                else if (value is System.Data.DataTable || value is DataView)
                {
                    System.Data.DataTable sourceTable = null;
                    if (value is DataTable)
                        sourceTable = value as DataTable;
                    else
                        sourceTable = ((DataView)value).Table;

                    itemSource = new MasterDataSet.ItemMasterDataTable();
                    foreach (DataRow row in sourceTable.Rows)
                        itemSource.ImportRow(row);
                }
                else
                {
                    itemSource = null;
                    if (value != null)
                        throw new Exception("DataViewを設定してください。");
                    ClearItems();
                    itemDictionary = new Dictionary<int, Control>();
                    return;
                }

                int maxColumns = 1;
                foreach (MasterDataSet.ItemMasterRow row in itemSource.Rows)
                {
                    if (maxColumns < row.ItemCount)
                        maxColumns = row.ItemCount;
                }
                this.MeisaiColumnsCount = 1;
                // Keeps only this group's rows and sorts them by itemorder; this order decides the
                // grid row order and which rows fall inside a span in ArrangePanel.
                view = new DataView(itemSource, "itemgroup='" + this.itemGroup + "'", "itemorder", DataViewRowState.CurrentRows);
                ClearItems();
                ArrangeControls();
            }
            finally
            {
                // Runs even when the source setup throws, so events are not left suppressed
                // afterwards.
                loading = false;
            }
        }

        /// <summary>
        /// Removes every control and row, then rebuilds the column styles. The first column is the
        /// name column with the chosen size type. Next come MeisaiColumnsCount equal absolute
        /// columns that share MeisaiColumnsWidth by integer division (400 / 3 gives 133 each). Last
        /// is a 100% column that takes the remaining width and holds the remarks.
        /// </summary>
        private void ClearItems()
        {
            this.Controls.Clear();
            RowStyles.Clear();
            RowCount = 0;

            this.ColumnCount = 2 + MeisaiColumnsCount;
            ColumnStyles.Clear();
            ColumnStyles.Add(new ColumnStyle(koumokuColumnSizeType, KoumokuColumnsWidth));
            for (int i = 0; i < MeisaiColumnsCount; i++)
                ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Absolute, MeisaiColumnsWidth / MeisaiColumnsCount));
            ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100));
        }

        /// <summary>
        /// 表示させるコントロール群
        /// </summary>
        protected virtual void ArrangeControls()
        {
            // A fresh dictionary keeps IDs from a previous source from lingering after a reload.
            itemDictionary = new Dictionary<int, Control>();
            ArrangePanel();
        }

        protected virtual void ArrangePanel()
        {
            Label itemNameLabel;
            Control itemValueControl = null;
            Label itemRemarksLabel = null;
            JissekiControlSuitePanel jcPanel = null;
            bool isSpanControl = false;
            bool isSpanValueControl = false;
            bool isSpanRemarksControl = false;
            // Counts the view rows still left in the current span group. A visible row with
            // ItemSpan 3 sets it to 3 and places a suite panel in column 1 of a new grid row. Its
            // value goes into that suite panel, while its name and remarks keep their own cells.
            // The next two rows decrement it to 2 and 1, so they join the suite panel and share
            // the grid row. The fourth row reaches 0 and starts a new grid row.
            int columns = 0;
            foreach (DataRowView dv in view)
            {
                var row = dv.Row as MasterDataSet.ItemMasterRow;
                if (row == null)
                    continue;
                // Spanned rows keep pointing at the current last grid row. Invisible rows add no
                // grid row but create no visible controls either, so a stale index is harmless for
                // them.
                int rowIndex = RowCount - 1;
                var itemVisible = row.ItemVisible;
                // Rows with this marker full name only add a fixed-height spacer row. They skip
                // the span countdown, so they do not count toward an open span.
                if (row.ItemFullName == "余白作成用")
                {
                    this.RowCount++;
                    // The row height in pixels is parsed from ItemName, and a non-numeric name
                    // throws FormatException, which escapes SetItemSource.
                    this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, Int32.Parse(row.ItemName)));
                    continue;
                }

                columns--;
                if (columns >= 1)
                {
                    isSpanControl = true;
                    isSpanValueControl = true;
                    isSpanRemarksControl = true;
                }
                else
                {
                    // An invisible row that is not part of a span adds no grid row.
                    if (itemVisible)
                    {
                        this.RowCount++;
                        this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.AutoSize));
                    }
                    rowIndex = RowCount - 1;
                    // Only a visible row can open a span group; an invisible row with ItemSpan
                    // above 1 is laid out as a single row.
                    if (row.ItemSpan > 1 && row.ItemVisible)
                    {
                        jcPanel = new JissekiControlSuitePanel();
                        columns = row.ItemSpan;
                        this.Controls.Add(jcPanel, 1, rowIndex);
                        isSpanControl = false;
                        isSpanValueControl = true;
                        isSpanRemarksControl = false;
                    }
                    else
                    {
                        columns = 0;
                        jcPanel = null;
                        isSpanControl = false;
                        isSpanValueControl = false;
                        isSpanRemarksControl = false;
                    }
                }

                string itemName = row.ItemName;
                if (!isSpanControl)
                    itemNameLabel = this.GetItemNameLabelControl(rowIndex, itemVisible, itemName);
                else
                {
                    if (row.ItemFullName == "余白作成用")
                        continue;

                    // Each spanned row overwrites the suite panel's ItemID, so the panel ends up
                    // holding the last spanned row's ID.
                    jcPanel.ItemID = row.ItemID;
                    itemNameLabel = this.GetItemNameLabelControl(jcPanel, rowIndex, itemVisible, itemName);
                }

                // Null for invisible rows, for label-only rows and for some attachment rows, and
                // then only the labels are placed.
                itemValueControl = GetValueControl(row);
                if (itemValueControl != null)
                {
                    itemValueControl.Dock = System.Windows.Forms.DockStyle.Left;
                    // New controls start blank; values are filled in later by SetValues.
                    itemValueControl.Text = string.Empty;
                    if (row.ItemVisible)
                    {
                        if (!isSpanValueControl)
                        {
                            this.Controls.Add(itemValueControl, 1, rowIndex);
                            // A value control outside a span stretches across all detail columns,
                            // so it ends at the remarks column.
                            this.SetColumnSpan(itemValueControl, MeisaiColumnsCount);
                        }
                        else
                            jcPanel.AddValueControl(itemValueControl);

                        // A right-button double-click shows the control's grid row and column in
                        // an info box.
                        itemValueControl.MouseDoubleClick += itemValueControl_MouseDoubleClick;
                    }
                }

                var itemRemarks = row.ItemRemarks;
                // Inside a span, remarks from the following rows are appended to the leading row's
                // remarks label with a line break. For example, remarks "A" then "B" produce
                // "A\r\nB", and empty remarks are skipped.
                if (!isSpanRemarksControl)
                {
                    itemRemarksLabel = GetAndArrangeItemRemarksLabelControl(rowIndex, itemVisible, itemRemarks);
                }
                else if (itemRemarksLabel != null && !string.IsNullOrEmpty(itemRemarks))
                {
                    var temp = itemRemarksLabel.Text;
                    temp = string.IsNullOrEmpty(temp) ? itemRemarks : temp + "\r\n" + itemRemarks;
                    itemRemarksLabel.Text = temp;
                }
                AddValueControlToDictionary(itemValueControl, row);
        }
            // A final 100% row absorbs the leftover height so the item rows stay at their natural
            // heights at the top.
            this.RowCount++;
            this.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100));
        }

        private void itemValueControl_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                TableLayoutPanelCellPosition p = this.GetCellPosition((Control)sender);
                MsgBox.ShowInfo(string.Format("({0}, {1})", p.Row, p.Column));
            }
        }

        /// <summary>
        /// Registers the control under the row's ID. When a control is already registered under
        /// another ID, as with attachment rows that reuse a control, its handlers are not wired a
        /// second time. Any exception, including a duplicate key, is discarded here.
        /// </summary>
        protected virtual void AddValueControlToDictionary(Control itemValueControl, MasterDataSet.ItemMasterRow row)
        {
            try
            {

                if (itemDictionary == null)
                    this.itemDictionary = new Dictionary<int, Control>();

                if (itemValueControl != null)
                {
                    if (!itemDictionary.ContainsValue(itemValueControl))
                    {
                        itemValueControl.Validating += itemValueControl_Validating;
                        itemValueControl.Validated += itemValueControl_Validated;
                        // Only combo boxes get the selection handler; it forwards the change as
                        // ValueComboBoxSelectedIndexChanged.
                        if (itemValueControl is System.Windows.Forms.ComboBox)
                        {
                            ((System.Windows.Forms.ComboBox)itemValueControl).SelectedIndexChanged += JissekiGroupPanel_SelectedIndexChanged;
                            ((System.Windows.Forms.ComboBox)itemValueControl).DataSourceChanged += JissekiGroupPanel_DataSourceChanged;
                        }
                    }
                    itemDictionary.Add(row.ItemID, itemValueControl);
                }
            }
            catch (Exception)
            {
            }
        }

        private void JissekiGroupPanel_DataSourceChanged(object sender, EventArgs e)
        {
            var itemKey = GetJissekiItemKey((Control)sender);
        }

        /// <summary>
        /// Scans the dictionary linearly and returns a key for whichever matching entry the
        /// enumeration reaches first, always with sub number 1. It returns null for unregistered
        /// controls, and the event raisers then drop the event.
        /// </summary>
        public virtual JissekiItemKey GetJissekiItemKey(Control c)
        {
            if (itemDictionary.ContainsValue(c))
            {
                foreach (var item in itemDictionary)
                {
                    if (item.Value == c)
                    {
                        return new JissekiItemKey(item.Key, 1);
                    }
                }
            }
            return null;
        }
        private void JissekiGroupPanel_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnValueComboBoxSelectedIndexChanged(sender);
        }

        /// <summary>
        /// The event is raised only when not loading, when a subscriber exists, when the sender is
        /// a ComboBoxEx and when the sender is registered in this panel. Any other ComboBox that
        /// reaches this point is filtered out.
        /// </summary>
        public void OnValueComboBoxSelectedIndexChanged(object sender)
        {
            if (!loading)
            {
                if (ValueComboBoxSelectedIndexChanged != null)
                {
                    if (sender is ComboBoxEx)
                    {
                        var itemKey = GetJissekiItemKey((Control)sender);
                        if (itemKey != null)
                        {
                            var arg = new ValueControlEventArgs(itemKey);
                            arg.Panel = this;
                            ValueComboBoxSelectedIndexChanged(sender, arg);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// CheckBoxEx, ComboBoxEx, TextBoxEx共用の値設定完了チェック
        /// </summary>
        void itemValueControl_Validated(object sender, EventArgs e)
        {
            OnValueControlValidated(sender);
        }

        /// <summary>
        /// Builds the args from the sender's item key and this panel. A sender that is not
        /// registered produces no event.
        /// </summary>
        public void OnValueControlValidated(object sender)
        {
            if (!loading)
            {

                if (ValueControlValidated != null && sender is Control)
                {
                    var itemKey = GetJissekiItemKey((Control)sender);
                    if (itemKey != null)
                    {
                        var arg = new ValueControlEventArgs(itemKey);
                        arg.Panel = this;
                        ValueControlValidated(sender, arg);
                    }
                }
            }
        }

        /// <summary>
        /// Lets the caller supply ready-made args and skips the key lookup; events are still
        /// suppressed while loading.
        /// </summary>
        public void OnValueControlValidated(object sender, ValueControlEventArgs e)
        {
            if (!loading)
            {
                if (ValueControlValidated != null)
                {
                    ValueControlValidated((Control)sender, e);
                }
            }
        }

        /// <summary>
        /// CheckBoxEx, ComboBoxEx, TextBoxEx共用の入力チェック
        /// </summary>
        void itemValueControl_Validating(object sender, CancelEventArgs e)
        {
            OnValueControlValidating(sender);
        }

        /// <summary>
        /// Creates fresh validating args with Cancel false and this panel attached, for registered
        /// controls only, outside loading.
        /// </summary>
        public void OnValueControlValidating(object sender)
        {
            if (!loading)
            {

                if (ValueControlValidating != null && sender is Control)
                {
                    var itemKey = GetJissekiItemKey((Control)sender);
                    if (itemKey != null)
                    {
                        var arg = new ValueControlValidatingEventArgs(itemKey);
                        arg.Panel = this;
                        ValueControlValidating(sender, arg);
                    }
                }
            }
        }



        /// <summary>
        /// The label goes in the last column, index 1 + MeisaiColumnsCount, which is the 100%
        /// column. It is returned even when the row is invisible and not placed, so later spanned
        /// rows can append their remarks to it.
        /// </summary>
        protected Label GetAndArrangeItemRemarksLabelControl(int rowIndex, bool itemVisible, string itemRemarks)
        {
            Label label = new Label();
            label.AutoSize = false;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            label.Text = itemRemarks;
            label.Dock = System.Windows.Forms.DockStyle.Fill;
            if (itemVisible)
                this.Controls.Add(label, 1 + MeisaiColumnsCount, rowIndex);
            return label;
        }

        protected Label GetItemNameLabelControl(int rowIndex, bool itemVisible, string labelText)
        {
            return GetItemNameLabelControl(null, rowIndex, itemVisible, labelText);
        }
        /// <summary>
        /// Empty or null text yields no label, leaving the name cell or suite slot empty. A visible
        /// label goes to column 0, or into the suite panel when one is given.
        /// </summary>
        protected Label GetItemNameLabelControl(JissekiControlSuitePanel jc, int rowIndex, bool itemVisible, string labelText)
        {
            if (string.IsNullOrEmpty(labelText))
                return null;
            else
            {
                Label label = GenerateItemNameLabelControl(labelText);
                if (itemVisible)
                    if (jc == null)
                        this.Controls.Add(label, 0, rowIndex);
                    else
                    {
                        jc.AddLabel(label);
                    }
                return label;
            }
        }

        protected static Label GenerateItemNameLabelControl(string labelText)
        {
            return new Label
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                Text = labelText,
                AutoSize = true
            };
        }

        /// <summary>
        /// Picks a control factory from the item type; unrecognised types fall through to a plain
        /// TextBoxEx. One case parses ItemSubType as an item ID and reuses the control already
        /// registered under it. That ID must appear earlier in the view, or the indexer throws
        /// KeyNotFoundException. A non-numeric subtype gives no control. The label type returns
        /// null, so the row shows text only.
        /// </summary>
        protected Control GetValueControl(MasterDataSet.ItemMasterRow row)
        {
            if (!row.ItemVisible)
                return null;
            string itemType = row.ItemType;
            string itemSubType = row.ItemSubType;
            switch (itemType)
            {
                case "選択":
                    return GetComboBox(itemSubType);
                case "自由選択":
                    return GetFreeComboBox(itemSubType);

                case "数値":
                    return GetNumericTextBox();
                case "整数":
                    return GetIntegerTextBox();
                case "日付":
                    return GetDateBox();
                case "計算":
                    return GetCalcTextBox();
                case "年度":
                    return GetReadOnlyNendoBox();
                case "調査票":
                    return GetQuestionsPanel(row);
                case "調査票付属":
                    int id = -1;
                    if (int.TryParse(row.ItemSubType, out id))
                    {
                        return itemDictionary[id];
                    }
                    return null;

                case "ラベル":
                    return null;
                case "メモ":
                    return GetMemoTextBox();
                default:
                    break;
            }
            return GetTextBox();
        }

        /// <summary>
        /// 調査票表示部の生成
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected QuestionsPanel GetQuestionsPanel(MasterDataSet.ItemMasterRow row)
        {
            return new QuestionsPanel(row);
        }

        /// <summary>
        /// 選択肢からコンボボックスを生成する
        /// </summary>
        protected ComboBox GetComboBox(string subType)
        {
            var ret = new ComboBoxEx();
            ret.DropDownStyle = ComboBoxStyle.DropDownList;
            ret.FormattingEnabled = true;
            ret.DisplayMember = "selectionvalue";
            ret.ValueMember = "selectionvalue";
            // Copies the shared selection table for this subtype so the combo box binds to its own
            // rows, sorted by SelectionOrder with no filter.
            MasterDataSet.ItemSelectionMasterDataTable itemSelectTable = (MasterDataSet.SelectionMasters[subType].Copy()) as MasterDataSet.ItemSelectionMasterDataTable;
            DataView itemSelectTableView = new DataView(itemSelectTable, "", "SelectionOrder", DataViewRowState.CurrentRows);
            ret.DataSource = itemSelectTableView;

            ret.Invalidate();
            return ret;
        }

        protected EditableComboBoxPanel GetFreeComboBox(string subType)
        {
            var ret = new EditableComboBoxPanel();
            ret.DisplayMember = "SelectionValue";
            ret.ValueMember = "SelectionValue";
            // Unlike GetComboBox, this binds straight to the shared master table, filtered by
            // subtype and sorted by selection order.
            ret.DataSource = new DataView(
                MasterDataSet.Master.ItemSelectionMaster,
                string.Format("itemsubtype='{0}'", subType),
                "selectionorder",
                DataViewRowState.CurrentRows);
            return ret;
        }

        protected TextBoxEx GetNumericTextBox()
        {
            return new NumTextBox();
        }

        protected TextBoxEx GetIntegerTextBox()
        {
            return new IntegerTextBox();
        }

        protected TextBoxEx GetDateBox()
        {
            return new HidukeTextBox();
        }

        protected TextBoxEx GetCalcTextBox()
        {
            return new TextBoxEx
            {
                ReadOnly = true
            };
        }

        protected TextBoxEx GetReadOnlyNendoBox()
        {
            return new GengouNendoBox
            {
                ReadOnly = true
            };
        }

        protected TextBoxEx GetMemoTextBox()
        {
            var ret = new TextBoxEx();
            ret.Multiline = true;
            // Two lines high; the width is 50 times the single-line height.
            ret.Height = ret.PreferredHeight * 2;
            ret.Width = ret.PreferredHeight * 50;
            ret.Dock = System.Windows.Forms.DockStyle.Top;
            ret.EnterToTab = false;
            ret.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            ret.ShortcutsEnabled = true;

            return ret;
        }

        protected TextBoxEx GetTextBox()
        {
            return new TextBoxEx();
        }

        /// <summary>
        /// 実績値表示
        /// </summary>
        /// <param name="taishoushaID">対象者ID</param>
        public virtual void SetValues(string taishoushaID)
        {
            // Takes every row for this subject that has a non-empty value from the shared Jisseki
            // table. Rows whose IDs are not in this panel are ignored by SetValue. Combo boxes are
            // resized first, which also rebinds them if their items fell out of step with their
            // source, before the values are assigned. Nothing is cleared beforehand, so controls
            // without a row keep their current text.
            JissekiDataSet.JissekiDataTable jissekiTable = JissekiDataSet.Master.Jisseki;
            IEnumerable<JissekiDataSet.JissekiRow> jissekiPanelRows = jissekiTable.AsEnumerable().Where(
                x => x.TaishoushaID == taishoushaID && x.ItemValue != "");
            loading = true;
            try
            {
                ResizeComboBoxesWidth();
                foreach (JissekiDataSet.JissekiRow row in jissekiPanelRows)
                {
                    if (row == null)
                        continue;

                    this.SetValue(row);
                }
            }
            finally
            {
                loading = false;
            }
        }

        public virtual void ClearValues()
        {
            loading = true;
            try
            {
                try
                {
                    // Blanks the Text of every registered control but leaves the modified flags
                    // unchanged. An exception from one control ends the loop and is discarded, so
                    // the controls after it keep their text.
                    foreach (var c in GetDataEntryControls())
                    {
                        c.Text = string.Empty;
                    }
                }
                catch (Exception)
                {
                    
                }
            }
            finally
            {
                loading = false;
            }
        }

        protected virtual void SetValue(JissekiDataSet.JissekiRow row)
        {
            SetValue(row.ItemID, row.ItemSubNo, row.ItemValue);
        }

        /// <summary>
        /// Controls implementing the value interface get the ID and sub number along with the
        /// value; other controls receive it as Text. The flag is then reset so loaded values do not
        /// count as user edits.
        /// </summary>
        protected virtual void SetValue(int itemID, int itemSubNo, string itemValue)
        {
            if (itemDictionary.ContainsKey(itemID))
            {
                var c = itemDictionary[itemID];
                if (c is IJissekiValueControl)
                    ((IJissekiValueControl)c).SetValue(itemID, itemSubNo, itemValue);
                else
                    c.Text = itemValue;
                SetModifiedFlag(c, false);
            }
        }

        /// <summary>
        /// Interface controls add their own key/value pairs. The done list makes sure each such
        /// control contributes once even when it is registered under several IDs. Other controls
        /// are keyed by item ID alone and give their Text. A key produced twice makes Add throw,
        /// and the exception is rethrown to the caller.
        /// </summary>
        public virtual Dictionary<JissekiItemKey, string> GetValues()
        {

            var ret = new Dictionary<JissekiItemKey, string>();
            var done = new List<Control>();
            try
            {
                foreach (var c in itemDictionary)
                {
                    if (c.Value == null)
                        continue;

                    if (c.Value is IJissekiValueControl)
                    {
                        if (!done.Contains(c.Value))
                        {
                            foreach (var e in ((IJissekiValueControl)c.Value).GetValues())
                            {
                                ret.Add(e.Key, e.Value);
                            }
                            done.Add(c.Value);
                        }
                    }
                    else
                    {
                        ret.Add(new JissekiItemKey(c.Key), c.Value.Text);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;

            }

            return ret;
        }

        public virtual List<Control> GetDataEntryControls()
        {
            return new List<Control>(itemDictionary.Values);
        }
        /// <summary>
        /// データ入力用コントロールの変更フラグセット
        /// </summary>
        private void SetModifiedFlag(Control c, bool modified)
        {
            // The first matching type wins. The CheckBoxEx branch returns without touching the
            // flag. The interface branch can only clear, so passing true does nothing for it.
            var tx = c as TextBoxEx;
            if (tx != null)
            {
                tx.Modified = modified;
                return;
            }

            var tB = c as ComboBoxEx;
            if (tB != null)
            {
                tB.Modified = modified;
                return;
            }

            var cb = c as CheckBoxEx;
            if (cb != null)
            {
                return;
            }

            var jsc = c as IJissekiSingleValueControl;
            if (jsc != null)
            {
                if (!modified)
                    jsc.ClearModifiedFlag();
                return;
            }
        }


        /// <summary>
        /// Only dictionary entries that are ComboBox instances are resized.
        /// </summary>
        public virtual void ResizeComboBoxesWidth()
        {
            foreach (int itemID in this.itemDictionary.Keys)
            {
                if (itemDictionary[itemID] is ComboBox)
                    this.ResizeComboBoxWidth(itemID);
            }
        }

        /// <summary>
        /// 項目IDチェックを行ってItemIDが該当項目であれば順次リサイズする
        /// </summary>
        /// <param name="itemID"></param>
        private void ResizeComboBoxWidth(int itemID)
        {
            // For the IDs listed, walks up the parent chain to the first TableLayoutPanel that has
            // exactly three column styles and a positive width in column 1. That width is scaled
            // by 144/400 to get the minimum, so 400 gives 144 and 200 gives 72. Other IDs, or no
            // such ancestor, keep the combo box's current width as the minimum.
            var cb = (ComboBox)itemDictionary[itemID];
            var width = cb.Width;

            if(new int[]{ 492, 
                56,57,58, 
                51,52,521,
                55,53,54,541,
                71,
                62,
                60,
                160}.Contains( itemID))
            {
                TableLayoutPanel p = null;
                Control c = cb;
                while (c != null && c.Parent != null)
                {
                    c = c.Parent;

                    if (c is TableLayoutPanel)
                    {
                        p = (TableLayoutPanel)c;

                        if (p.ColumnStyles.Count == 3 && p.ColumnStyles[1].Width>0)
                        {
                            width = (int)((double)p.ColumnStyles[1].Width / 400 * 144);
                            break;
                        }
                    }
                }

            }
            ResizeComboBoxWidth(cb, width);
            return;
        }



        /// <summary>
        /// If the item count differs from the bound source, the combo box is rebound first. A
        /// DataView is rebuilt with the same filter and sort, and a DataTable is replaced by a
        /// copy. The width then becomes the largest of the current width, the minimum, and each
        /// display text's measured width plus 20 pixels. For example, text measuring 130 pixels
        /// with a minimum of 144 gives 150.
        /// </summary>
        protected static void ResizeComboBoxWidth(ComboBox cb, int minWidth)
        {



            DataView dv = cb.DataSource as DataView;
            DataTable dt = cb.DataSource as DataTable;
            if (cb != null && dv != null && cb.Items.Count != dv.Count)
            {
                DataTable table = dv.Table;
                DataView newDataView = new DataView(table, dv.RowFilter, dv.Sort, DataViewRowState.CurrentRows);
                cb.DataSource = newDataView;
            }
            else if (cb != null && dt != null && cb.Items.Count != dt.Rows.Count)
            {
                cb.Invalidate();
                cb.DataSource = dt.Copy();
            }

            int maxWidth = Math.Max(cb.Width, minWidth);
            int maxWidthWork = 0;

            foreach (var item in cb.Items)
            {
                var row = item as DataRowView;
                if (row != null)
                {
                    var s = row[cb.DisplayMember] as string;
                    maxWidthWork = TextRenderer.MeasureText(s, cb.Font).Width + 20;
                    if (maxWidthWork > maxWidth)
                    {
                        maxWidth = maxWidthWork;
                    }
                }
            }

            cb.Width = maxWidth;
        }

        #region イベント定義など
        /// <summary>
        /// Validating args carry the item key and the raising panel, and inherit Cancel from
        /// CancelEventArgs.
        /// </summary>
        public class ValueControlValidatingEventArgs : System.ComponentModel.CancelEventArgs
        {
            public JissekiItemKey ItemKey { get; set; }
            public JissekiGroupPanel Panel { get; set; }

            public ValueControlValidatingEventArgs(JissekiItemKey itemKey)
                : base()
            {
                this.ItemKey = itemKey;
            }
            public ValueControlValidatingEventArgs(bool cancel, JissekiItemKey itemKey)
                : base(cancel)
            {
                this.ItemKey = itemKey;
            }
        }


        /// <summary>
        /// Args for the validated and selection-change events, carrying the item key and the
        /// raising panel.
        /// </summary>
        public class ValueControlEventArgs : System.EventArgs
        {
            public JissekiItemKey ItemKey { get; set; }
            public JissekiGroupPanel Panel { get; set; }

            public ValueControlEventArgs(JissekiItemKey itemKey)
                : base()
            {
                this.ItemKey = itemKey;
            }
        }
        public delegate void ValueControlValidatedEventHandler(object sender, ValueControlEventArgs e);
        public delegate void ValueControlValidatingEventHandler(object sender, ValueControlValidatingEventArgs e);
        #endregion
    }
}
