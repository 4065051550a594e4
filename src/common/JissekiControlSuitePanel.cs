/*
 * A single-row table panel that lays out labels and value controls left to right and maps each
 * value control to an integer item ID. Callers set ItemID first, then call AddLabel and
 * AddValueControl, which register under that current ID and append a new auto-sized column each.
 * Values are then read and written by ID through SetValue, GetValue and GetValues.
 * ClearModifiedFlag resets the panel's own flag and passes the reset on to child value controls
 * that support it.
 */
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using System.Collections.Generic;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
    public class JissekiControlSuitePanel : TableLayoutPanel, IJissekiValueControl, IJissekiSingleValueControl {
        #region メンバ変数
        List<int> itemIDList = new List<int>();
        /// <summary>
        /// Holds at most one value control per item ID; the ID is taken from ItemID at the time
        /// AddValueControl is called.
        /// </summary>
        Dictionary<int, Control> itemValueControlList = new Dictionary<int, Control>();
        /// <summary>
        /// Holds at most one label per item ID; a second label for the same ID is laid out but not
        /// recorded here.
        /// </summary>
        Dictionary<int, Label> itemLabelList = new Dictionary<int, Label>();

        bool modified;
        int itemID;
        #endregion
        #region コンストラクタ
        public JissekiControlSuitePanel()
            : base() {
            InitializeComponent();
        }
        #endregion
        #region 必須コンテンツのメンバ変数とメソッド
        /// <summary>
        /// Returns null for an ID that has no value control, so callers must check before use.
        /// </summary>
        public Control ValueControl(int itemID) {
            if (itemValueControlList.ContainsKey(itemID)) {
                return itemValueControlList[itemID];
            } else {
                return null;
            }
        }

        public void SetValue(int itemID, string value) {
            Control ctrl = this.ValueControl(itemID);
            if (ctrl != null) {
                ctrl.Text = value;
            }
        }
        /// <summary>
        /// Returns null for an unknown ID, which lets callers tell a missing control apart from an
        /// empty text.
        /// </summary>
        public string GetValue(int itemID) {
            Control ctrl = this.ValueControl(itemID);
            if (ctrl != null) {
                return ctrl.Text;
            } else {
                return null;
            }
        }
        #endregion
        #region Disposing

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The panel sizes itself to its columns, fills its parent and starts with one row; columns
        /// are added one per control by AddControl.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Dock = DockStyle.Fill;
            this.Margin = new Padding(0);
            this.RowCount = 1;
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Child controls that do not implement IJissekiSingleValueControl are skipped. Nested
        /// panels of this type are reached as well, because the panel implements the interface
        /// itself.
        /// </summary>
        public void ClearModifiedFlag() {
            Modified = false;
            foreach (Control c in itemValueControlList.Values) {
                if (c is IJissekiSingleValueControl)
                    ((IJissekiSingleValueControl)c).ClearModifiedFlag();
            }
        }
        /// <summary>
        /// A flag stored on the panel itself; the Modified state of child controls is not combined
        /// into it.
        /// </summary>
        public bool Modified {
            get {return modified;}
            set {modified = value;}
        }
        #endregion

        #region SetValues, GetValues メンバ変数

        /// <summary>
        /// Writes the Text of the control registered under itemID and ignores unknown IDs.
        /// </summary>
        public void SetValue(int itemID, int subItemNo, string value) {
            Control ctrl = this.GetControl(itemID);
            if (ctrl != null) {
                ctrl.Text = value;
            }
        }
        /// <summary>
        /// 実績項目IDとコントロールのリストを
        /// ItemKeyとTextのKeyValuePairにして返す
        /// </summary>
        public Dictionary<JissekiItemKey, string> GetValues() {
            // Builds one entry per value control, with the key made from its item ID and the value
            // taken from its current Text; an empty panel gives an empty dictionary.
            Dictionary<JissekiItemKey, string> parValues = new Dictionary<JissekiItemKey, string>();
            foreach (KeyValuePair<int, Control> pair in itemValueControlList) {
                parValues.Add(new JissekiItemKey(pair.Key), pair.Value.Text);

            }
            return parValues;
        }
        #endregion
        #region GetControl

        public Control GetControl(int itemID) {

            if (itemValueControlList.ContainsKey(itemID)) {
                return itemValueControlList[itemID];
            } else return null;
        }
        #endregion
        #region 現行のPanelProperyメンバ変数とメソッド

        /// <summary>
        /// This value works as the current key for the next AddLabel or AddValueControl call, so it
        /// must be set before adding the controls for an item.
        /// </summary>
        public int ItemID {
            get { return itemID; }
            set { itemID = value; }
        }
        public Label AddLabel(string text) {
            Label label = new Label();
            label.Text = text;
            this.AddLabel(label);
            return label;
        }

        public Label AddLabel(Label label) {
            // If a label is already recorded under this ItemID, the duplicate-key exception is
            // discarded, and the label is still added to the layout below.
            try {
                itemLabelList.Add(ItemID, label);
            } catch (System.Exception) {
            }
            AddControl(label, SizeType.AutoSize, 0);
            return label;
        }
        public Control AddValueControl(Control control) {
            // Dictionary.Add throws on a duplicate ItemID before the control reaches the layout,
            // so two value controls cannot share an ID.
            itemValueControlList.Add(ItemID, control);
            AddControl(control, SizeType.AutoSize, 100f);
            return control;
        }
        /// <summary>
        /// Each call grows the table by one column and places the control in row 0 of that new last
        /// column. For example, a label and then a value control on an empty panel end up in
        /// columns 0 and 1.
        /// </summary>
        protected void AddControl(Control control, SizeType sizeType, float width) {
            this.ColumnCount++;
            int column = this.ColumnCount - 1;
            this.ColumnStyles.Add(new ColumnStyle(sizeType, width));
            this.Controls.Add(control, column, 0);
        }
        #endregion
    }
}
