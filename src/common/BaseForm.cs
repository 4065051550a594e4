/*
 * A base Windows Forms window that builds its title bar from a shared caption plus the text each
 * form sets. Setting Text keeps the raw value and writes a composed title to the underlying form.
 * The composed title joins BaseCaption (application name, area ID and a data-directory suffix)
 * with that value, as AppendCaption and AppendToTail choose. InitializeComponent, run from the
 * constructor, sets scaling, size and centering, and its Text assignment already goes through the
 * composing setter.
 */
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class BaseForm : Form
    {
        #region フォームサイズ

        // ==========================================================================
        // フォームサイズ
        // --------------------------------------------------------------------------

        [DefaultValue(typeof(Size), "960, 800")]
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                base.Size = value;
            }
        }

        #endregion

        // --------------------------------------------------------------------------
        // C L A S S    V A L U E    ( Private )
        // --------------------------------------------------------------------------

        public static string BaseCaption
        {
            get
            {
                // The suffix is empty when the data directory is AppDataPath itself or AppDataPath
                // combined with the area ID. If the directory only starts with AppDataPath, the
                // suffix is "@..." plus the remaining part, so AppDataPath plus a subfolder gives
                // "@..." followed by that subfolder's path. Otherwise it is "@" plus the full
                // directory.
                string strPath =
                    (Dir.JissekiDataDirectory.Equals(Dir.AppDataPath)) ? "" :
                    (Dir.JissekiDataDirectory.Equals(Path.Combine(Dir.AppDataPath, fensaRex.ShokiShuuchuuJissekiKanri.Data.SettingDataSet.AreaID))) ? "" :
                    (Dir.JissekiDataDirectory.StartsWith(Dir.AppDataPath)) ? "@..." + Dir.JissekiDataDirectory.Substring(Dir.AppDataPath.Length) :
                    "@" + Dir.JissekiDataDirectory;

                // Trim removes the trailing space left when the directory suffix is empty.
                return string.Format(
                    "{0} [{2}] {3}",
                    Program.AppName,
                    Application.ProductVersion,
                    fensaRex.ShokiShuuchuuJissekiKanri.Data.SettingDataSet.AreaID,
                    strPath
                    ).Trim();
            }
        }

        // --------------------------------------------------------------------------
        // C L A S S    V A L U E    ( P u b l i c )
        // --------------------------------------------------------------------------

        private string text;
        public new string Text
        {
            get
            {
                return text;
            }
            set
            {
                // Only the displayed title gets the caption; the field keeps the raw value, so the
                // getter returns text without the caption. Later changes to AppendCaption or
                // AppendToTail do not update the title until Text is set again.
                base.Text = GetText(value);
                text = value;
            }
        }
        private string GetText(string value)
        {
            // With value "一覧", tail mode gives "一覧-【caption】" and head mode gives "caption 一覧".
            // When AppendCaption is false, the value is used unchanged.
            string strText = AppendCaption
                ? (AppendToTail)
                    ? string.Format("{1}-【{0}】", BaseCaption, value)
                    : string.Format("{0} {1}", BaseCaption, value)
                : value
                ;
            return strText;
        }

        // --------------------------------------------------------------------------
        // C L A S S    V A L U E    ( Designer プロパティ )
        // --------------------------------------------------------------------------

        private bool appendCaption = true;
        [DefaultValue(true)]
        public bool AppendCaption
        {
            get
            {
                return appendCaption;
            }
            set
            {
                appendCaption = value;
            }
        }

        private bool appendToTail = true;
        [DefaultValue(true)]
        [Description("後ろに付ける場合は true、前に付ける場合は false")]
        public bool AppendToTail
        {
            get
            {
                return appendToTail;
            }
            set
            {
                appendToTail = value;
            }
        }

        // --------------------------------------------------------------------------
        // S E T U P
        // --------------------------------------------------------------------------

        public BaseForm()
        {
            InitializeComponent();
        }

        // --------------------------------------------------------------------------
        // 内部メソッド
        // --------------------------------------------------------------------------

        private IContainer components = null;
        /// <summary>
        /// The components container is disposed only on explicit disposal, before the base form
        /// releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Because this.Text here resolves to the hiding Text property, the title "BaseForm" is
        /// composed with the caption at construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // BaseForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 682);
            this.Name = "BaseForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "BaseForm";
            this.ResumeLayout(false);

        }
    }
}
