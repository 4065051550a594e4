/*
 * Shows the settings menu, with a dialog to change the terminal code, buttons that step the
 * operating year back or forward, and a close button. Each year step writes the shared
 * SettingDataSet, saves it at once and then refreshes the era-year display, so the stored setting
 * and the screen stay in step.
 */
using System;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Settei
{
    /// <summary>
    /// 設定変更等のメニュー。端末コード・パスワードの変更と運用年度の変更を行います。
    /// 端末コードを変更した場合は Program.RebootMode を立てて閉じ、ログインからやり直します。
    /// </summary>
    public partial class SetteiMenuForm : BaseForm
    {
        public SetteiMenuForm()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the display shows the year already stored in
            // SettingDataSet when the menu opens.
            this.gengouNendoBox1.Reload();
        }

        private void changeTeamIDButton_Click(object sender, EventArgs e)
        {
            using (ChangeTeamIDForm form = new ChangeTeamIDForm())
            {
                // A cancelled dialog leaves RebootMode untouched and keeps the menu open.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    // 新しい端末コードでログインし直す
                    Program.RebootMode = true;
                    this.Close();
                }
            }
        }

        private void prevNendoButton_Click(object sender, EventArgs e)
        {
            this.ChangeNendo(-1);
        }

        private void nextNendoButton_Click(object sender, EventArgs e)
        {
            this.ChangeNendo(1);
        }

        /// <summary>
        /// 運用年度を変更して設定を保存する
        /// </summary>
        private void ChangeNendo(int diff)
        {
            // The year moves by exactly diff, so N becomes N-1 or N+1; it is saved before Reload
            // so the display shows the stored value.
            SettingDataSet.Nendo += diff;
            SettingDataSet.Save();
            this.gengouNendoBox1.Reload();
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
