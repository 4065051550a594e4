/*
 * A button that starts at 180 by 24 pixels and, when ClickToClose is set, closes the form that
 * contains it on each click. The click handler is wired in the constructor through
 * InitializeComponent, so every instance has this behavior without extra setup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
    public class ExecButtonBase : System.Windows.Forms.Button {
        #region properties
        /// <summary>
        /// This default matches the size the constructor applies, so the designer treats 180 by 24
        /// as unchanged and does not write it out.
        /// </summary>
        [DefaultValue(typeof(Size), "180, 24")]
        public new Size Size {
            get { return base.Size; }
            set { base.Size = value; }
        }
        [DefaultValue(false)]
        public bool ClickToClose {
            get { return clickToClose; }
            set { clickToClose = value; }
        }
        #endregion
        #region メンバ変数
        private bool clickToClose = false;
        #endregion
        #region コンストラクタ
        public ExecButtonBase()
            : base() {
                InitializeComponent();
                this.Size = new Size(180,24);
        }
        #endregion
        #region event listener
        /// <summary>
        /// Registered in the constructor, so it runs before any Click handlers a form adds later;
        /// those handlers still run even when the form is being closed.
        /// </summary>
        private void ExecButtonBase_Click(object sender, EventArgs e) {
            if(this.ClickToClose) {
                // FindForm returns null when the button is not on a form, and then the click
                // closes nothing.
                Form form = this.FindForm();
                if(form != null) {
                    form.Close();
                }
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

        private void InitializeComponent() {
            this.SuspendLayout();
            this.Click += new EventHandler(ExecButtonBase_Click);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
