using System;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    /// <summary>
    /// 起動時のログイン画面。登録済みのパスワードと照合します。
    /// </summary>
    public partial class LoginForm : BaseForm
    {
        public LoginForm()
        {
            InitializeComponent();
            this.areaIDLabel.Text = SettingDataSet.AreaID;
        }

        /// <summary>
        /// ログイン画面を表示します。パスワードが一致すれば OK、キャンセル時は Cancel を返します。
        /// </summary>
        public static DialogResult Login()
        {
            using (LoginForm form = new LoginForm())
            {
                return form.ShowDialog();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (!AccountDataSet.CheckPassword(this.passwordBox.Text))
            {
                MsgBox.ShowError("パスワードが違います。");
                this.passwordBox.Focus();
                this.passwordBox.SelectAll();
                return;
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
