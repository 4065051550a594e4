/*
 * Masked text box for an ID of up to six digits, with IME input disabled. Pressing Enter either
 * clicks the form's accept button or moves focus as Tab would.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class TaishoushaIDTextBox : MaskedTextBox
    {
        #region constructors
        public TaishoushaIDTextBox()
        {
            InitializeComponent();
        }
        #endregion constructors

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override bool ProcessDialogKey(Keys keyData)
        {
            // If the containing form has an AcceptButton, Enter clicks it and the key is consumed.
            // Otherwise Enter is handled as Tab and focus moves to the next control. All other
            // keys get the base handling.
            if (keyData == Keys.Return)
            {
                Form form = FindForm();
                if (form != null && form.AcceptButton != null)
                {
                    form.AcceptButton.PerformClick();
                    return true;
                }
                else
                {
                    return base.ProcessDialogKey(Keys.Tab);
                }
            }
            return base.ProcessDialogKey(keyData);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region designer
        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TaishoushaIDTextBox
            // 
            this.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.Mask = "999999";
            this.ResumeLayout(false);

        }
        #endregion designer
    }
}
