/*
 * Covers first-start account set-up, login after a simulated restart, and changing the terminal
 * code from the settings menu. The first test fills EditPasswordForm through FillAccount, checks
 * the refusals for a malformed code and a mismatched confirmation, and saves. It then calls
 * Restart and logs in with LoginForm against the stored password. The second test seeds settings,
 * a password and one value row, and performs the change inside the dialog the menu opens. After
 * Restart it checks that the data file opens only under the new code.
 */
using System.IO;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Settei;
using Xunit;
using static fensaRex.ShokiShuuchuuJissekiKanri.Tests.FormDriver;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// Issue 5: first start, login and the settings menu's terminal-code change.
    /// </summary>
    [Collection("static data")]
    public class StartFormsTests : System.IDisposable
    {
        /// <summary>
        /// A new directory per test, because xUnit creates a new instance for each Fact.
        /// </summary>
        readonly string dir = NewMachine();

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// The first-start form and the code-change dialog share these three control names, so one
        /// helper fills either.
        /// </summary>
        static void FillAccount(Form form, string areaID, string password, string confirm)
        {
            Field<TeamIDBox>(form, "teamIDBox1").Text = areaID;
            Field<TextBox>(form, "passwordBox").Text = password;
            Field<TextBox>(form, "passwordConfirmBox").Text = confirm;
        }

        [Fact]
        public void FirstStartSavesWhatTheNextLoginAccepts()
        {
            // Precondition: a fresh directory holds no account.
            Assert.Equal(0, AccountDataSet.AccountTable.Count);

            using (var form = new EditPasswordForm())
            {
                form.Show();
                // A seven-digit terminal code is refused while an eight-digit one passes. Neither
                // refusal stores an account.
                FillAccount(form, "1310101", "pass1", "pass1");
                Assert.Equal(new[] { "端末コードを正しく入力してください。" }, Run(() => Click(form, "okButton")));
                FillAccount(form, "13101012", "pass1", "pass2");
                Assert.Equal(new[] { "パスワードが一致しません。" }, Run(() => Click(form, "okButton")));
                Assert.Equal(0, AccountDataSet.AccountTable.Count);

                FillAccount(form, "13101012", "pass1", "pass1");
                Assert.Empty(Run(() => Click(form, "okButton")));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // What the form saved must survive Restart: the area ID and exactly one account.
            Restart();
            Assert.Equal("13101012", SettingDataSet.AreaID);
            Assert.Equal(1, AccountDataSet.AccountTable.Count);
            using (var form = new LoginForm())
            {
                form.Show();
                Field<TextBox>(form, "passwordBox").Text = "wrong";
                // A wrong password leaves DialogResult at None, so the same login form stays open
                // for another try.
                Assert.Equal(new[] { "パスワードが違います。" }, Run(() => Click(form, "okButton")));
                Assert.Equal(DialogResult.None, form.DialogResult);

                Field<TextBox>(form, "passwordBox").Text = "pass1";
                Assert.Empty(Run(() => Click(form, "okButton")));
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
        }

        [Fact]
        public void TerminalCodeChangeKeepsTheDataOpenAndReboots()
        {
            SettingDataSet.AreaID = "13101012";
            SettingDataSet.Save();
            AccountDataSet.SetPassword("old");
            JissekiDataSet.Master.Jisseki.AddJissekiRow("13101012-000001", 12, 0, "80");
            JissekiDataSet.SaveJisseki();
            // Cleared first so that a true value afterwards can only come from the code change. It
            // is cleared again at the end so later tests do not inherit it.
            Program.RebootMode = false;

            using (var menu = new SetteiMenuForm())
            {
                menu.Show();
                // The second callback receives the dialog the button opens and fills it with code
                // 13101013 and a new password.
                Run(() => Click(menu, "changeTeamIDButton"), dialog =>
                {
                    FillAccount(dialog, "13101013", "new", "new");
                    Click(dialog, "okButton");
                });
                Assert.True(Program.RebootMode);
                // After setting RebootMode the menu hides itself.
                Assert.False(menu.Visible);
            }

            Restart();
            Assert.Equal("13101013", SettingDataSet.AreaID);
            Assert.True(AccountDataSet.CheckPassword("new"));
            string file = Path.Combine(dir, "data", Dir.DataFileName);
            // The file now loads only under the new code. Person IDs inside keep their old
            // 13101012 prefix.
            Assert.False(JissekiDataSet.LoadJisseki("13101012", new JissekiDataSet(), file));
            var ds = new JissekiDataSet();
            Assert.True(JissekiDataSet.LoadJisseki("13101013", ds, file));
            Assert.Equal("80", ds.Jisseki.FindByTaishoushaIDItemSubNoItemID("13101012-000001", 0, 12).ItemValue);
            Program.RebootMode = false;
        }
    }
}
