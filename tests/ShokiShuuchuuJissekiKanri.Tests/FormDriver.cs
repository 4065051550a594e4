using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// Drives forms in tests: reads their designer fields, answers the modal dialogs and message
    /// boxes they open (a timer in the modal loop closes each message box and records its text),
    /// and points settings, account and data at a fresh temp folder.
    /// </summary>
    static class FormDriver
    {
        public static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>The control and all controls inside it, at any depth.</summary>
        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control x in c.Controls)
            {
                yield return x;
                foreach (var y in All(x))
                {
                    yield return y;
                }
            }
        }

        /// <summary>Runs the action on a dialog once its modal loop is running.</summary>
        public static Action<Form> Later(Action<Form> action)
        {
            return f => f.BeginInvoke(action, f);
        }

        /// <summary>Calls a non-public instance method that type declares.</summary>
        public static object Call(object target, Type type, string method, params object[] args)
        {
            return type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        public static void Click(object form, string buttonField)
        {
            Field<Button>(form, buttonField).PerformClick();
        }

        /// <summary>
        /// Runs action. Each modal form it opens is passed once to onDialog; each message box is
        /// closed and its text returned (answered OK when ok says so). After 20 s every modal form is
        /// closed, so nothing hangs.
        /// </summary>
        public static List<string> Run(Action action, Action<Form> onDialog = null, Func<string, bool> ok = null)
        {
            var messages = new List<string>();
            var handled = new HashSet<Form>();
            DateTime deadline = DateTime.Now.AddSeconds(20);
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToArray())
                    {
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null)
                        {
                            messages.Add((string)text.GetValue(f));
                            if (ok != null && ok((string)text.GetValue(f)))
                            {
                                f.DialogResult = DialogResult.OK;
                            }
                            else
                            {
                                f.Close();
                            }
                        }
                        else if (DateTime.Now > deadline)
                        {
                            f.Close();
                        }
                        else if (handled.Add(f) && onDialog != null)
                        {
                            onDialog(f);
                        }
                    }
                };
                timer.Start();
                action();
                timer.Stop();
            }
            return messages;
        }

        /// <summary>
        /// A fresh application-data folder and data folder, as on a new machine.
        /// </summary>
        public static string NewMachine()
        {
            string dir = Path.Combine(Path.GetTempPath(), "forms-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "data"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(dir, "config"));
            Dir.JissekiDataDirectory = Path.Combine(dir, "data");
            Restart();
            JissekiDataSet.Master = new JissekiDataSet();
            return dir;
        }

        /// <summary>
        /// Drops the settings and account held in memory, so the next use reads them from their
        /// files as a new start of the program does.
        /// </summary>
        public static void Restart()
        {
            foreach (Type t in new[] { typeof(SettingDataSet), typeof(AccountDataSet) })
            {
                t.GetField("current", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            }
        }
    }

    /// <summary>
    /// A test on a fresh temp machine (FormDriver.NewMachine) with the given terminal code and year
    /// 2024; the folder is removed afterwards.
    /// </summary>
    public abstract class MachineTest : IDisposable
    {
        protected readonly string dir = FormDriver.NewMachine();

        protected MachineTest(string areaID)
        {
            SettingDataSet.AreaID = areaID;
            SettingDataSet.Nendo = 2024;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }
    }
}
