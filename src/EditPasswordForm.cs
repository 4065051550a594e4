using System;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    /// <summary>
    /// 初回起動時の設定画面。端末コードとパスワードを登録します。
    /// </summary>
    public partial class EditPasswordForm : BaseForm
    {
        public EditPasswordForm()
        {
            InitializeComponent();
            this.teamIDBox1.Text = SettingDataSet.AreaID;
        }

        /// <summary>
        /// 端末コードとパスワードを登録する画面を表示します。キャンセル時は Cancel を返します。
        /// </summary>
        public static DialogResult Login()
        {
            using (EditPasswordForm form = new EditPasswordForm())
            {
                return form.ShowDialog();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            string areaID = this.teamIDBox1.Text;
            if (TeamID.GetIDType(areaID) != TeamIDType.Terminal)
            {
                MsgBox.ShowError("端末コードを正しく入力してください。");
                return;
            }
            if (this.passwordBox.Text != this.passwordConfirmBox.Text)
            {
                MsgBox.ShowError("パスワードが一致しません。");
                return;
            }

            // 設定とアカウントの保存
            SettingDataSet.AreaID = areaID;
            SettingDataSet.Save();
            AccountDataSet.SetPassword(this.passwordBox.Text);

            this.DialogResult = DialogResult.OK;
        }
    }
}
