/*
 * Shows a menu form with three export actions and a close button. Hovering over or focusing an
 * action button bolds the explanation label beside it. The first action writes the whole
 * JissekiDataSet.Master to a .dat file through JissekiDataSet.SaveJisseki, using the shared
 * saveFileDialog1. The second opens ExportTaishoushaData as a modal dialog. The third builds a
 * team table from the master's Jisseki rows and writes it as a Shift-JIS CSV. Both suggested file
 * names include SettingDataSet.AreaID, and both save dialogs open on the desktop.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;

using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    public class ExportDataForm : BaseForm
    {
        #region constructors
        public ExportDataForm()
        {
            InitializeComponent();
        }
        #endregion constructors

        /// <summary>
        /// Maps each action button to its explanation label. The close button and any other object
        /// give null, so callers must pass only the three action buttons.
        /// </summary>
        private Label GetExplanationLabel(object button)
        {
            if(button == menuButton1)
            {
                return label1;
            }
            else if(button == exportTaishoushaCSVButton)
            {
                return label2;
            }
            else if(button == exportTeamCSVButton)
            {
                return label3;
            }
            return null;
        }

        #region events
        /// <summary>
        /// Handles both MouseEnter and focus Enter. The sender's label becomes bold and the other
        /// two become regular, so exactly one label is highlighted after the call.
        /// </summary>
        private void menuButton_Enter(Object sender, EventArgs e)
        {
            Debug.WriteLine("Enter : " + ((Button)sender).Name);
            foreach (Button btn in new Button[] { 
                    menuButton1,
                    exportTaishoushaCSVButton,
                    exportTeamCSVButton,
                })
            {
                Label lbl = GetExplanationLabel(btn);
                bool status = (btn == sender);
                Debug.WriteLine(string.Format("{0}@{1} {4} {5} {2}->{3}", "", btn.Name, lbl.Name, status, ((Button)sender).Name, btn.Focused?"FOCUSED":"*"));
                // The XOR is true only when the wanted boldness differs from the label's current
                // boldness, so a new Font is created only when something changes.
                if(status ^ lbl.Font.Bold)
                {
                    lbl.Font = new Font(lbl.Font, status ? FontStyle.Bold : FontStyle.Regular);
                }
            }
        }

        /// <summary>
        /// Handles both MouseLeave and focus Leave. Instead of clearing every highlight, it bolds
        /// the label of whichever action button is ActiveControl. After the mouse leaves, the
        /// focused button's label is highlighted again; if no action button has focus, all three
        /// labels go regular.
        /// </summary>
        private void menuButton_Leave(Object sender, EventArgs e)
        {
            Debug.WriteLine("Leave : " + ((Button)sender).Name);
            foreach (Button btn in new Button[] { 
                    menuButton1,
                    exportTaishoushaCSVButton,
                    exportTeamCSVButton,
                })
            {
                Label lbl = GetExplanationLabel(btn);
                bool status = (ActiveControl == btn);
                Debug.WriteLine(string.Format("{0}@{1} {4} {2}->{3}", "", btn.Name, lbl.Name, status, btn.Focused?"FOCUSED":"*"));
                if(status ^ lbl.Font.Bold)
                {
                    lbl.Font = new Font(lbl.Font, status ? FontStyle.Bold : FontStyle.Regular);
                }
            }
        }

        private void exportTaishoushaCSVButton_Click(object sender, EventArgs e)
        {
            using (ExportTaishoushaData dialog = new ExportTaishoushaData())
            {
                dialog.ShowDialog();
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion events

        private void menuButton1_Click(object sender, EventArgs e)
        {
            // These settings replace the designer's CSV defaults on saveFileDialog1 at every
            // click, so this dialog always offers .dat files.
            saveFileDialog1.AddExtension = true;
            saveFileDialog1.DefaultExt = "dat";
            saveFileDialog1.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            saveFileDialog1.Filter = "実績データファイル(*.dat)|*.dat|すべてのファイル(*.*)|*.*";
            saveFileDialog1.FilterIndex = 0;
            saveFileDialog1.OverwritePrompt = true;
            // For area ID 01 the suggested name is "実績-01", and AddExtension makes the saved file
            // "実績-01.dat".
            string fileName = string.Format("実績-{0}", SettingDataSet.AreaID);
            saveFileDialog1.FileName = fileName;
            // Yes falls through to OK. Any other result, such as Cancel, leaves the method without
            // writing anything or showing a message.
            switch (saveFileDialog1.ShowDialog())
            {
                case DialogResult.Yes:

                case DialogResult.OK:
                    // A failure in SaveJisseki is shown to the user as an error message and does
                    // not reach the caller.
                    try
                    {
                        string filepath = saveFileDialog1.FileName;
                        JissekiDataSet.SaveJisseki(JissekiDataSet.Master, filepath);
                        MsgBox.ShowInfo("保存しました。");
                    }
                    catch (System.Exception ex)
                    {
                        MsgBox.ShowError(ex.Message);
                    }
                    break;
            }
        }

        /// <summary>
        /// The confirmation is shown only when ExportTeamInfo reports OK; a cancelled dialog shows
        /// nothing.
        /// </summary>
        private void exportTeamCSVButton_Click(object sender, EventArgs e)
        {
            switch (ExportTeamInfo(JissekiDataSet.Master.Jisseki))
            {
                case System.Windows.Forms.DialogResult.OK:
                    MsgBox.ShowInfo("保存しました。");
                    break;
            }
        }

        /// <summary>
        /// Builds the team table from the given rows before the dialog opens, so the table is built
        /// even when the user cancels. Returns OK after the CSV is written and Cancel otherwise.
        /// Exceptions from building or writing are not caught here.
        /// </summary>
        public System.Windows.Forms.DialogResult ExportTeamInfo(JissekiDataSet.JissekiDataTable jisseki)
        {
            TeamDataSet.TeamForCSVExportDataTable teamTbl = JissekiDataSet.GetTeamInfoTable(jisseki);

            SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.OverwritePrompt = true;
            dialog.AddExtension = true;
            dialog.CheckFileExists = false;
            dialog.OverwritePrompt = true;
            dialog.CheckPathExists = true;
            dialog.DefaultExt = "csv";
            dialog.Filter = "CSVファイル(*.CSV)|*.csv|すべてのファイル(*.*)|*.*";
            dialog.FilterIndex = 0;
            // Combines the area ID with today's month and day. For area ID 01 on 5 June the name
            // is "team[01]-0605", and AddExtension adds ".csv" on save.
            dialog.FileName = string.Format(
                "team[{0}]-{1:MMdd}",
                SettingDataSet.AreaID,
                DateTime.Today
            );
            dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            switch (dialog.ShowDialog())
            {
                case System.Windows.Forms.DialogResult.OK:
                case System.Windows.Forms.DialogResult.Yes:
                    string path = dialog.FileName;
                    CSV.ExportAsSJIS(path, teamTbl);
                    return System.Windows.Forms.DialogResult.OK;
            }
            return System.Windows.Forms.DialogResult.Cancel;
        }

        #region designer

        /// <summary>
        /// Disposes the designer's component container before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton menuButton1;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton exportTaishoushaCSVButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton closeButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.Label label3;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton exportTeamCSVButton;

        /// <summary>
        /// Tab order runs down the buttons (0, 2, 4, 6), with each label numbered between its
        /// button and the next one. Each action button wires the same four highlight handlers,
        /// while the close button has only its click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuButton1 = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.exportTaishoushaCSVButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.closeButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label3 = new System.Windows.Forms.Label();
            this.exportTeamCSVButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.SuspendLayout();
            // 
            // menuButton1
            // 
            this.menuButton1.Font = new System.Drawing.Font("メイリオ", 14F);
            this.menuButton1.Location = new System.Drawing.Point(12, 12);
            this.menuButton1.Name = "menuButton1";
            this.menuButton1.Size = new System.Drawing.Size(200, 48);
            this.menuButton1.TabIndex = 0;
            this.menuButton1.Text = "提出用データ";
            this.menuButton1.UseVisualStyleBackColor = true;
            this.menuButton1.Click += new System.EventHandler(this.menuButton1_Click);
            this.menuButton1.MouseEnter += new System.EventHandler(this.menuButton_Enter);
            this.menuButton1.MouseLeave += new System.EventHandler(this.menuButton_Leave);
            this.menuButton1.Enter += new System.EventHandler(this.menuButton_Enter);
            this.menuButton1.Leave += new System.EventHandler(this.menuButton_Leave);
            // 
            // exportTaishoushaCSVButton
            // 
            this.exportTaishoushaCSVButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.exportTaishoushaCSVButton.Location = new System.Drawing.Point(12, 67);
            this.exportTaishoushaCSVButton.Name = "exportTaishoushaCSVButton";
            this.exportTaishoushaCSVButton.Size = new System.Drawing.Size(200, 48);
            this.exportTaishoushaCSVButton.TabIndex = 2;
            this.exportTaishoushaCSVButton.Text = "対象者情報CSV";
            this.exportTaishoushaCSVButton.UseVisualStyleBackColor = true;
            this.exportTaishoushaCSVButton.Click += new System.EventHandler(this.exportTaishoushaCSVButton_Click);
            this.exportTaishoushaCSVButton.MouseEnter += new System.EventHandler(this.menuButton_Enter);
            this.exportTaishoushaCSVButton.MouseLeave += new System.EventHandler(this.menuButton_Leave);
            this.exportTaishoushaCSVButton.Enter += new System.EventHandler(this.menuButton_Enter);
            this.exportTaishoushaCSVButton.Leave += new System.EventHandler(this.menuButton_Leave);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(219, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(409, 48);
            this.label1.TabIndex = 1;
            this.label1.Text = "提出用のデータファイル（DATファイル）を作成・保存します";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(219, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(409, 48);
            this.label2.TabIndex = 3;
            this.label2.Text = "全ての対象者情報をCSVファイル形式で出力・保存します";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.closeButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.closeButton.Location = new System.Drawing.Point(12, 181);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(200, 48);
            this.closeButton.TabIndex = 6;
            this.closeButton.Text = "閉じる";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.DefaultExt = "csv";
            this.saveFileDialog1.Filter = "CSVファイル (*.csv)|*.csv|すべてのファイル|*.*";
            this.saveFileDialog1.SupportMultiDottedExtensions = true;
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.Location = new System.Drawing.Point(219, 121);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(409, 48);
            this.label3.TabIndex = 5;
            this.label3.Text = "全てのチーム情報をCSVファイル形式で出力・保存します";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // exportTeamCSVButton
            // 
            this.exportTeamCSVButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.exportTeamCSVButton.Location = new System.Drawing.Point(12, 121);
            this.exportTeamCSVButton.Name = "exportTeamCSVButton";
            this.exportTeamCSVButton.Size = new System.Drawing.Size(200, 48);
            this.exportTeamCSVButton.TabIndex = 4;
            this.exportTeamCSVButton.Text = "チーム情報CSV";
            this.exportTeamCSVButton.UseVisualStyleBackColor = true;
            this.exportTeamCSVButton.Click += new System.EventHandler(this.exportTeamCSVButton_Click);
            this.exportTeamCSVButton.MouseEnter += new System.EventHandler(this.menuButton_Enter);
            this.exportTeamCSVButton.MouseLeave += new System.EventHandler(this.menuButton_Leave);
            this.exportTeamCSVButton.Enter += new System.EventHandler(this.menuButton_Enter);
            this.exportTeamCSVButton.Leave += new System.EventHandler(this.menuButton_Leave);
            // 
            // ExportDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(640, 240);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.exportTeamCSVButton);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.exportTaishoushaCSVButton);
            this.Controls.Add(this.menuButton1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "ExportDataForm";
            this.Text = "データファイル出力";
            this.ResumeLayout(false);

        }
        #endregion designer

    }
}
