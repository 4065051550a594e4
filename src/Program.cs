/*
 * Starts the application as a single instance, applies the data-directory argument, and then runs
 * a login loop. When no accounts exist, the account dialog comes first, along with an offer to
 * import Ver.2 data for a terminal-type area ID; then comes the regular login. MainForm runs only
 * after an OK login. The loop repeats while RebootMode is true once MainForm closes, and the mutex
 * is held until the loop ends.
 */
using System;
using System.Windows.Forms;
using System.IO;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Import;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using System.Threading;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    public static class Program
    {
        public static UserInfo UserInfo = new UserInfo();
        /// <summary>
        /// Set once at startup from whether a "ham-ken" folder exists under the data directory.
        /// </summary>
        public static bool hamkenMode = false;
        public static bool RebootMode = false;
        static string appName;
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        public static void Main(String[] args)
        {
            // WaitOne with a zero timeout does not block: it fails at once when another process
            // holds the same named mutex, and that second instance warns and exits without
            // starting anything.
            Mutex mutex = new Mutex(false, "NS3JH16");
            if (!mutex.WaitOne(0, false))
            {
                //複数起動チェック
                MsgBox.ShowConfirm("多重起動はできません。", MessageBoxIcon.Warning
                    , MessageBoxDefaultButton.Button1);
                return;
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            InitAppName();
            // HamKenCheck runs before ParseCommandLineArgs, so it looks in the data directory as
            // it stands before any command-line path is applied.
            hamkenMode = HamKenCheck();
            ParseCommandLineArgs(args);

            do
            {
                //アプリ再起動フラグの初期化
                RebootMode = false;

                //起動処理
                bool bStart = true;

                //ログインしていない場合は入力画面呼び出し
                if (AccountDataSet.AccountTable == null || AccountDataSet.AccountTable.Count == 0)
                {
                    // Cancelling the account dialog only blocks the login below; the Ver.2 data
                    // check still runs.
                    bStart = false;
                    DialogResult result = EditPasswordForm.Login();
                    if (result != DialogResult.Cancel)
                    {
                        bStart = true;
                    }

                    //初回起動判定
                    if (TeamID.GetIDType(SettingDataSet.AreaID) == TeamIDType.Terminal)//現場員
                    {
                        if (Dir.OldVersions.V2DataExists)
                        {
                            DialogResult rs = MsgBox.ShowConfirm("Ver.2のデータファイルが見つかりました。\r\n取り込みます", MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                            if (rs == DialogResult.OK)
                            {
                                using (ImportForm f = new ImportForm(ImportFormMode.PreviousVersionData))
                                {
                                    f.ShowDialog();
                                }
                            }
                        }
                    }
                }

                //起動判定
                if (bStart)
                {
                    DialogResult result = LoginForm.Login();
                    if (result == DialogResult.OK)
                    {
                        Application.Run(new MainForm());
                    }
                }
            } while (RebootMode);
            mutex.ReleaseMutex();
        }

        static void ParseCommandLineArgs(String[] args)
        {
            // Only the first argument is read: an existing directory is used as is, and a missing
            // one is created first; if creation reports failure or throws, the data directory
            // keeps its previous value.
            if (args != null && args.Length >= 1)
            {
                String jissekiDir = args[0];
                if (Directory.Exists(jissekiDir))
                {
                    Dir.JissekiDataDirectory = jissekiDir;
                }
                else
                {
                    try
                    {
                        if (Dir.CreateDirectoryR(jissekiDir))
                        {
                            Dir.JissekiDataDirectory = jissekiDir;
                        }
                    }
                    catch(Exception ex)
                    {
                    }
                }
            }
        }

        public static String AppName {
            get {
                return appName;
            }
            set {
                appName = value;
            }
        }

        static bool HamKenCheck() {
            string dir = Path.Combine(Dir.JissekiDataDirectory, "ham-ken");
            if (Directory.Exists(dir) == false) {
                return false;
            }
            return true;
        }
        public static void InitAppName() {
            AppName = Application.ProductName;
        }

    }
}
