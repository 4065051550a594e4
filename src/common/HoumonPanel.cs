/*
 * Manages one visit entry: a visit date, a duration in minutes, and up to four job-type combo
 * boxes, of which the third and fourth stay hidden until a value or the expand button shows them.
 * A static constructor copies the job-type rows from the master selection table once for all
 * instances. On Load, each combo is bound to its own copy of those rows and, on a
 * TaishoushaEntryForm, filled with the stored value for its item ID and ItemSubNo. SetValue and
 * GetControl route item IDs to controls, and GetItemID maps controls back. Edits reach
 * OnDataChanged, validation reaches OnValueControlValidated, and Modified combines the flags of
 * the child controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public partial class HoumonPanel : RepeatablePanel
    {
        /// <summary>
        /// Shared by every instance and filled once by the static constructor, with rows in
        /// SelectionOrder.
        /// </summary>
        protected static System.Data.DataTable table;
        private IContainer components = null;

        /// <summary>
        /// Runs before the first panel is built and reads MasterDataSet.Master at that moment, so
        /// job types added to the master later do not appear here.
        /// </summary>
        static HoumonPanel()
        {
            //職種
            System.Data.DataView v = new DataView(MasterDataSet.Master.ItemSelectionMaster, "itemsubtype='職種'", "SelectionOrder", DataViewRowState.CurrentRows);

            table = new MasterDataSet.ItemSelectionMasterDataTable();
            foreach (DataRowView rv in v)
            {
                MasterDataSet.ItemSelectionMasterRow row = rv.Row as MasterDataSet.ItemSelectionMasterRow;
                if (row.ItemSubType == "職種")
                {
                    // ImportRow copies the row into the separate table, so later copies and
                    // bindings never touch the master table.
                    table.ImportRow(row);
                }
            }

        }
        public HoumonPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ItemSubNo selects which repetition's stored values InitShokushuCombo reads.
        /// </summary>
        public HoumonPanel(int itemSubNo) : this()
        {
            this.ItemSubNo = itemSubNo;
        }

        /// <summary>
        /// Keeps InitShokushuCombos from rebinding the combos, and overwriting their text, if Load
        /// fires again.
        /// </summary>
        private bool initialized = false;

        public override bool Modified
        {
            // Ignores base.Modified: the result is true only if one of the four combos, the date
            // box or the duration box is flagged.
            get
            {
                foreach (ComboBoxEx combo in GetComboBoxes())
                {
                    if (combo.Modified)
                        return true;
                }

                return HoumonHidukeBox.Modified ||
                    ShoyouJikanBox.Modified;
            }
            // Setting true is only stored on the base; setting false also clears every child flag,
            // as Load does after filling initial values.
            set
            {
                base.Modified = value;
                if (value == false)
                {
                    foreach (ComboBoxEx combo in GetComboBoxes())
                    {
                        combo.Modified = false;
                    }
                    HoumonHidukeBox.Modified = false;
                    ShoyouJikanBox.Modified = false;
                }
            }
        }

        /// <summary>
        /// The date and duration are written as Text through GetControl. A job type is written to
        /// its combo, and then the extra combos' visibility is recomputed.
        /// </summary>
        public void SetValue(int itemID, int itemSubNo, string value)
        {
            switch (itemID)
            {
                case (int)JissekiDataSet.JissekiItemID.HoumonHiduke:
                case (int)JissekiDataSet.JissekiItemID.HoumonShoyouJikan:
                    {
                        Control c = GetControl(itemID);
                        if (c != null)
                        {
                            c.Text = value;
                        }
                    }
                    break;
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu:
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu2:
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu3:
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu4:
                    {
                        ComboBoxEx c = GetShokushuComboBox(itemID);
                        if (c != null)
                        {
                            c.Text = value;

                            // Both extra combos show if either has text. For example, loading a
                            // value into combo 4 reveals combos 3 and 4, while loading empty text
                            // into both hides them again.
                            bool visible = !string.IsNullOrEmpty(ShokushuComboBox3.Text) ||
                                !string.IsNullOrEmpty(ShokushuComboBox4.Text);

                            SetExtraComboVisiblity(visible);
                                
                        }
                    }
                    break;

            }
        }

        /// <summary>
        /// Visible and Enabled change together, so a hidden combo can neither take focus nor hold
        /// new input.
        /// </summary>
        private void SetExtraComboVisiblity(bool visible)
        {
                foreach (ComboBox c in GetExtraComboBoxes())
                {
                    c.Visible = visible;
                    c.Enabled = visible;
                }
        }


        /// <summary>
        /// Returns null for any item ID this panel does not own, and SetValue then ignores the
        /// value.
        /// </summary>
        public override Control GetControl(int itemID)
        {

            switch (itemID)
            {
                case (int)JissekiDataSet.JissekiItemID.HoumonHiduke:
                    return HoumonHidukeBox;
                case (int)JissekiDataSet.JissekiItemID.HoumonShoyouJikan:
                    return ShoyouJikanBox;
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu:
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu2:
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu3:
                case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu4:
                    {
                        return GetShokushuComboBox(itemID);
                    }
                default:
                    return null;
            }
            
        }

        private ComboBoxEx GetShokushuComboBox(int itemID)
        {
            switch (itemID)
            {
            case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu:
                return ShokushuComboBox1;
            case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu2:
                return ShokushuComboBox2;
            case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu3:
                return ShokushuComboBox3;
            case (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu4:
                return ShokushuComboBox4;
            }
            
            return null;

        }

        public bool ShowHousinKetteiCombo
        {
            get;
            set;
        }

        

        /// <summary>
        /// Sets the form's LoadingData while the combos are bound and filled, then restores the
        /// earlier value rather than false, so a load already in progress keeps its flag.
        /// </summary>
        private void HoumonPanel_Load(object sender, EventArgs e)
        {
            DataEntryFormBase frm = this.FindForm() as DataEntryFormBase;
            bool load = false;
            if (frm != null)
            {
                load = frm.LoadingData;
                frm.LoadingData = true;
            }

            InitShokushuCombos();

            if (frm != null)
            {
                frm.LoadingData = load;
            }

            // Clears the flags raised by the initial values, so a freshly loaded panel does not
            // count as edited.
            Modified = false;
        }

        

        private void InitShokushuCombos()
        {
            if (!initialized)
            {
                foreach (ComboBox box in GetComboBoxes())
                {
                    InitShokushuCombo(box);
                }
                initialized = true;
            }
        }

        private void InitShokushuCombo(ComboBox box)
        {
            box.DisplayMember = "selectionvalue";
            box.ValueMember = "selectionvalue";
            // Each combo gets its own copy of the table as its data source, so choosing an item in
            // one combo does not move the selection in the others.
            box.DataSource = new DataView(table.Copy());

            // Stored values are looked up only when the host is a TaishoushaEntryForm, by subject
            // ID, the combo's item ID and this panel's ItemSubNo.
            TaishoushaEntryForm frm = this.FindForm() as TaishoushaEntryForm;
            if (frm != null)
            {
                string taishoushaID = frm.Key.TaishoushaID;

                box.Text = JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, taishoushaID, GetItemID(box), this.ItemSubNo);
            }
        }

        /// <summary>
        /// Any combo other than the four falls back to the first job-type ID.
        /// </summary>
        private JissekiDataSet.JissekiItemID GetItemID(ComboBoxEx cb)
        {
            if (cb == ShokushuComboBox1)
            {
                return JissekiDataSet.JissekiItemID.HoumonTantouShokushu;
            }
            else if (cb == ShokushuComboBox2)
            {
                return JissekiDataSet.JissekiItemID.HoumonTantouShokushu2;
            }
            else if (cb == ShokushuComboBox3)
            {
                return JissekiDataSet.JissekiItemID.HoumonTantouShokushu3;
            }
            else if (cb == ShokushuComboBox4)
            {
                return JissekiDataSet.JissekiItemID.HoumonTantouShokushu4;
            }
            return JissekiDataSet.JissekiItemID.HoumonTantouShokushu;
        }

        /// <summary>
        /// Toggles the extra combos. extraEntered is true when any extra combo is visible and
        /// enabled. extraEmpty stays true only if every extra combo has no selection or empty text.
        /// When the extras are hidden, both are shown. When they are shown and empty, both are
        /// hidden. When they are shown and one holds a value, nothing changes, so entered data is
        /// never hidden.
        /// </summary>
        private void btnExpand_Click(object sender, EventArgs e)
        {
            bool extraEntered = false;
            bool extraEmpty = true;

            foreach (ComboBox c in GetExtraComboBoxes())
            {
                extraEntered = extraEntered || (c.Visible && c.Enabled);
                extraEmpty = extraEmpty && (c.SelectedIndex < 0 || string.IsNullOrEmpty(c.Text));
            }

            if (!extraEntered || extraEmpty)
            {
                bool action = !extraEntered;

                foreach (ComboBox c in GetExtraComboBoxes())
                {
                    c.Enabled = action;
                    c.Visible = action;
                }
            }

        }

        /// <summary>
        /// Always returns combos 1 to 4 in that order. Modified, initialization and
        /// GetDataEntryControls all rely on this list.
        /// </summary>
        public ComboBox[] GetComboBoxes()
        {
            return new ComboBox[] { ShokushuComboBox1 
                                  , ShokushuComboBox2 
                                  , ShokushuComboBox3 
                                  , ShokushuComboBox4 
            };

        }

        private ComboBox[] GetDefaultComboBoxes()
        {
            return new ComboBox[] { ShokushuComboBox1, ShokushuComboBox2 };
        }

        private ComboBox[] GetExtraComboBoxes()
        {
            return new ComboBox[] { ShokushuComboBox3, ShokushuComboBox4 };
        }

        /// <summary>
        /// Returns the four combos, then the date box, then the duration box.
        /// </summary>
        public override IEnumerable<Control> GetDataEntryControls()
        {
            List<Control> allControls = new List<Control>();

            allControls.AddRange(GetComboBoxes());

            allControls.AddRange(new Control[] { HoumonHidukeBox, ShoyouJikanBox });
            return allControls;
        }

        /// <summary>
        /// The six item IDs this panel handles, matching the cases in GetControl.
        /// </summary>
        protected override JissekiDataSet.JissekiItemID[] GetItemIDList()
        {
            return new JissekiDataSet.JissekiItemID[] { JissekiDataSet.JissekiItemID.HoumonHiduke, JissekiDataSet.JissekiItemID.HoumonShoyouJikan, JissekiDataSet.JissekiItemID.HoumonTantouShokushu, JissekiDataSet.JissekiItemID.HoumonTantouShokushu2, JissekiDataSet.JissekiItemID.HoumonTantouShokushu3, JissekiDataSet.JissekiItemID.HoumonTantouShokushu4 };
        }

        /// <summary>
        /// Any ComboBoxEx goes through the private mapping. Other controls map to the date or
        /// duration ID, or to -1 when they are neither.
        /// </summary>
        public override int GetItemID(Control c)
        {
            if (c is ComboBoxEx)
            {
                return (int)GetItemID((ComboBoxEx)c);
            }
            else if (c == HoumonHidukeBox)
            {
                return (int)JissekiDataSet.JissekiItemID.HoumonHiduke;
            }
            else if (c == ShoyouJikanBox)
            {
                return (int)JissekiDataSet.JissekiItemID.HoumonShoyouJikan;
            }

            return -1;
        }

        private void HoumonValueControl_Validated(object sender, EventArgs e)
        {
            OnValueControlValidated((Control)sender);
        }

        /// <summary>
        /// Shared by all four combos. Picking a non-empty value in combo 3 or 4 forces both extras
        /// visible, and every change is reported through OnDataChanged.
        /// </summary>
        private void ShokushuComboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((sender == ShokushuComboBox3 || sender == ShokushuComboBox4) &&
                ((ComboBoxEx)sender).SelectedIndex >= 0 &&
                !string.IsNullOrEmpty(((ComboBoxEx)sender).Text))
            {
                SetExtraComboVisiblity(true);
            }
            OnDataChanged(sender);
        }

        private void ShokushuComboBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Shared by the date and duration boxes, so each text edit reports a data change.
        /// </summary>
        private void HoumonHidukeBox_TextChanged(object sender, EventArgs e)
        {
            OnDataChanged(sender);
        }

        
    }
}
