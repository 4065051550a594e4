/*
 * A text box that by default turns Enter into Tab navigation and exposes its built-in edit flag
 * through IJissekiSingleValueControl, so a containing panel can reset it. It also holds watermark
 * text and font settings, and it can render a string in gray into a bitmap the size of the box,
 * which it keeps in a field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
    public class TextBoxEx : TextBox, IJissekiSingleValueControl {

        #region IJissekiSingleValueControl Member

        /// <summary>
        /// Resets the edit flag so that only user edits made after this call show as modified;
        /// JissekiControlSuitePanel calls this for each of its value controls.
        /// </summary>
        public void ClearModifiedFlag() {
            Modified = false;
        }
        /// <summary>
        /// Passes straight through to TextBoxBase.Modified, which the text box sets when the user
        /// changes the text.
        /// </summary>
        public new bool Modified {
            get {
                return base.Modified;
            }
            set {
                base.Modified = value;
            }
        }

        #endregion
        #region メンバ変数

        string waterMarkText;
        Font waterMarkFont;
        string text;
        #endregion
        #region プロパティ

        public string WaterMarkText {
            get { return waterMarkText; }
            set { waterMarkText= value; }
        }
        public Font WaterMarkFont {
            get {return waterMarkFont;}
            set {waterMarkFont = value;}
        }

        #endregion
        #region private 変数

        #region EnterToTab
        private bool enterToTab = true;
        public TextBoxEx() {
            InitializeComponent();
        }

        //KeyDownイベントで呼ばれる
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }
        protected override void OnKeyDown(KeyEventArgs e) {
            // Enter is swallowed and sent on as Tab, so focus moves to the next control in tab
            // order; Shift+Enter becomes Shift+Tab and moves back. Any other key, or Enter when
            // EnterToTab is false, gets normal handling.
            if (this.EnterToTab && e.KeyCode == Keys.Return) {
                e.Handled = true;
                this.ProcessDialogKey(Keys.Tab | (e.Shift ? Keys.Shift : Keys.None));
            } else base.OnKeyDown(e);
        }
        [DefaultValue(true)]
        public bool EnterToTab {
            get { return this.enterToTab; }
            set { this.enterToTab = value; }
        }
        #endregion
        /// <summary>
        /// Null until GenerateBackGroundImage runs; the field keeps only the most recently
        /// generated bitmap.
        /// </summary>
        private Image backGroundImage = null;

        /// <summary>
        /// Sizes the bitmap to the control's current bounds and draws the text in gray from the
        /// top-left corner, so a later resize leaves the image at the old size.
        /// </summary>
        private void GenerateBackGroundImage(string text, Font font) {
            Bitmap backBitmap = new Bitmap(this.Bounds.Width, this.Bounds.Height);
            Graphics g = Graphics.FromImage(backBitmap);
            g.DrawString(text, font, Brushes.Gray, 0f,0f);
            this.backGroundImage = backBitmap;
        }
        #endregion

        protected override void OnTextChanged(EventArgs e) {
            base.OnTextChanged(e);
        }

        #region Dispose周り

        // コンテナ管理コンポーネント。 
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region initializer

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。 
        /// </summary> 
        private void InitializeComponent() {
            this.SuspendLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
