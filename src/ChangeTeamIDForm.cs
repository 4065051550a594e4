/*
 * Dialog that changes the terminal's area ID and password. It first checks that the new code is a
 * terminal-type ID and that both password boxes match. It then switches SettingDataSet.AreaID and
 * re-saves the data file under the key derived from that ID, restoring the old ID if saving
 * throws. Only after that does it save the settings and the password hash.
 */
using System;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    /// <summary>
    /// 端末コードとパスワードの変更画面。変更後はデータを新しい端末コードで保存し直すので、
    /// 次回起動時もそのまま開けます。
    /// </summary>
    public partial class ChangeTeamIDForm : BaseForm
    {
        public ChangeTeamIDForm()
        {
            InitializeComponent();
            this.currentAreaIDLabel.Text = SettingDataSet.AreaID;
            this.teamIDBox1.Text = SettingDataSet.AreaID;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string newAreaID = this.teamIDBox1.Text;
            if (TeamID.GetIDType(newAreaID) != TeamIDType.Terminal)
            {
                MsgBox.ShowError("端末コードを正しく入力してください。");
                return;
            }
            // Only equality is checked, so two empty boxes pass.
            if (this.passwordBox.Text != this.passwordConfirmBox.Text)
            {
                MsgBox.ShowError("パスワードが一致しません。");
                return;
            }

            string oldAreaID = SettingDataSet.AreaID;
            try
            {
                // データは端末コードから作る鍵で保存されるので、新しい端末コードで保存し直す
                SettingDataSet.AreaID = newAreaID;
                JissekiDataSet.SaveJisseki();
            }
            catch (Exception ex)
            {
                SettingDataSet.AreaID = oldAreaID;
                MsgBox.ShowError("データの保存中にエラーが発生しました。\r\n" + ex.Message);
                return;
            }
            // Settings are saved only after the data file has been written, so the stored area ID
            // matches the key the file was encrypted with.
            SettingDataSet.Save();
            AccountDataSet.SetPassword(this.passwordBox.Text);

            this.DialogResult = DialogResult.OK;
        }
    }
}
