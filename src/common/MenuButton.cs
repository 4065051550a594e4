/*
 * A button that starts at 200 by 48 pixels with its own 14-point Meiryo font. The font is owned by
 * the button and is disposed together with it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
    public class MenuButton : System.Windows.Forms.Button {
        #region properties
        /// <summary>
        /// This default matches the constructor's size, so the designer does not write 200 by 48
        /// out as a change.
        /// </summary>
        [DefaultValue(typeof(Size), "200, 48")]
        public new Size Size {
            get { return base.Size; }
            set { base.Size = value; }
        }
        new public Font Font {
            get { return base.Font; }
            set { base.Font = value; }
        }
        #endregion

        #region コンストラクタ
        public MenuButton() {
            InitializeComponent();
            Size = new Size(200, 48);
            // Each button creates its own Font instance, released with the button.
            Font = ownFont = new Font("Meiryo", 14);
        }
        #endregion
        #region Dispose周り

        // コンテナ管理コンポーネント。 
        private System.ComponentModel.IContainer components = null;
        private Font ownFont;
        /// <summary>
        /// The owned font is disposed only on explicit disposal, not from a finalizer, and only
        /// after the base button has been disposed.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
            if (disposing) {
                ownFont.Dispose();
            }
        }

        /// <summary>
        /// Creating the container here makes the null check in Dispose pass, so the container is
        /// disposed with the button.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
