/*
 * A check box that records whether the user changed it: the CheckedChanged handler wired in
 * InitializeComponent sets Modified only when the box sits on a DataEntryFormBase that is not
 * loading data, so values filled in while loading are not counted as edits. It also carries an
 * item ID and string values for its checked and unchecked states.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class CheckBoxEx : CheckBox, IJissekiSingleValueControl
    {
        public CheckBoxEx()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        [Category("追加項目")]
        [Description("項目IDを取得、設定します")]
        public int ItemID { get; set; }

        private string valueChecked = "1";
        /// <summary>
        /// The initial value matches DefaultValue, so the designer does not write it out unless it
        /// is changed.
        /// </summary>
        [DefaultValue("1")]
        public string ValueChecked
        {
            get { return valueChecked; }
            set { valueChecked = value; }
        }

        private string valueUnchecked = "0";
        [DefaultValue("0")]
        public string ValueUnchecked
        {
            get { return valueUnchecked; }
            set { valueUnchecked = value; }
        }

        public bool Modified { get; protected set; }
        /// <summary>
        /// The handler only ever sets the flag to true, so resetting it is left to this method or
        /// SetModifiedFlag.
        /// </summary>
        public void ClearModifiedFlag()
        {
            SetModifiedFlag(false);
        }
        public void SetModifiedFlag(bool flag)
        {
            Modified = flag;
        }

        private void CheckBoxEx_CheckedChanged(object sender, EventArgs e)
        {
            var frm=this.FindForm() as DataEntryFormBase;
            // On any other form, or with no form, the change is not recorded.
            if (frm != null)
            {
                if (!frm.LoadingData)
                {
                    Modified = true;
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.CheckedChanged += new System.EventHandler(this.CheckBoxEx_CheckedChanged);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components = null;
    }
}
