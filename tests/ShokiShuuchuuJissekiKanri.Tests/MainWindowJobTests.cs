/*
 * Exercises main-window jobs on real forms, each test starting on a fresh temp machine whose area
 * code is Area. Data is seeded into JissekiDataSet.Master, and saved to disk where the main window
 * must list it, then forms are shown and driven through FormDriver. Run captures and answers
 * message boxes, reflection raises protected handlers and reads designer fields, and Leave and
 * WaitFor stand in for focus changes and the message loop. Results are checked on the controls, in
 * memory and through Saved, which rereads the data file, so each job is shown to persist. Tests
 * that change shared static state (hamkenMode, a master file, Master) put it back in finally
 * blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using fensaRex.ShokiShuuchuuJissekiKanri.Settei;
using Xunit;
using static fensaRex.ShokiShuuchuuJissekiKanri.Tests.FormDriver;
using ID = fensaRex.ShokiShuuchuuJissekiKanri.Data.JissekiDataSet.JissekiItemID;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// Jobs run from the main window: reopening a person, the questionnaire print, the person list's
    /// include/exclude, memo and delete, the year setting, reloading the masters and exit.
    /// </summary>
    [Collection("static data")]
    public class MainWindowJobTests : MachineTest
    {
        /// <summary>
        /// Person and team IDs below are this code plus a suffix; the base constructor also makes
        /// it the current AreaID.
        /// </summary>
        const string Area = "13101012";
        const string P1 = Area + "-000001";
        const string P2 = Area + "-000002";
        const string Team = Area + "-チーム";

        public MainWindowJobTests() : base(Area)
        {
        }

        /// <summary>Focus leaving a box: its Validating and Validated events.</summary>
        static void Leave(Control c)
        {
            // OnValidated runs whatever a Validating handler puts in the CancelEventArgs, so
            // handlers see a leave without focus really moving.
            Call(c, typeof(Control), "OnValidating", new CancelEventArgs());
            Call(c, typeof(Control), "OnValidated", EventArgs.Empty);
        }

        /// <summary>
        /// Pumps messages every 10 ms until done holds, for at most 3000 rounds (about 30 s); on
        /// timeout it just returns and the caller's asserts fail.
        /// </summary>
        static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 3000 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Reads the data file into a new dataset instead of using Master, so asserts see only what
        /// was written to disk; LoadJisseki must report success.
        /// </summary>
        static JissekiDataSet Saved()
        {
            var ds = new JissekiDataSet();
            Assert.True(JissekiDataSet.LoadJisseki(Area, ds, Path.Combine(Dir.JissekiDataDirectory, Dir.DataFileName)));
            return ds;
        }

        [Fact]
        public void PersonFormShowsTheSavedValuesAndRecalculatesTheCost()
        {
            var j = JissekiDataSet.Master.Jisseki;
            j.AddJissekiRow(P1, 12, 0, "80");
            j.AddJissekiRow(P1, 13, 0, "R06.05.01");
            j.AddJissekiRow(P1, (int)ID.HoumonHiduke, 0, "R06.05.10");
            j.AddJissekiRow(P1, (int)ID.HoumonShoyouJikan, 0, "60");
            j.AddJissekiRow(P1, (int)ID.HoumonTantouShokushu, 0, "医師");
            j.AddJissekiRow(P1, (int)ID.KaigiShoyouJikan, 0, "30");
            // Cost rates for 2024: 10000 yen per hour for the 医師 job type and 5000 as the team
            // meeting average.
            j.AddJissekiRow(Team, MasterDataSet.GetItemID("チーム費用", "医師"), 2024, "10000");
            j.AddJissekiRow(Team, (int)ID.TeamHiyouHeikin, 2024, "5000");
            JissekiDataSet.GetTaishoushaRow(j, P1);

            var shown = new List<string>();
            using (var form = new TaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.Edit, P1))
            {
                // The edit form is itself modal, so Run passes it to the callback; the work is
                // posted with BeginInvoke to run inside its modal loop, and every message box is
                // answered OK.
                var messages = Run(() => form.ShowDialog(), f => f.BeginInvoke((Action)(() =>
                {
                    // Waits for a KaigiPanel to appear before any lookup below, which assumes the
                    // panels exist.
                    WaitFor(() => All(form).OfType<KaigiPanel>().Any());
                    var panels = All(form).OfType<JissekiGroupPanel>().ToList();
                    // Finds an item's box at sub-number 0 in whichever group panel holds it; First
                    // throws if no panel does.
                    Func<int, Control> item = id => panels.Select(p => p.GetControl(id, 0)).First(c => c != null);
                    var visit = All(form).OfType<HoumonPanel>().Single(p => p.ItemSubNo == 0);
                    var minutes = (TextBoxEx)visit.GetControl((int)ID.HoumonShoyouJikan);
                    shown.AddRange(new[] { item(12).Text, item(13).Text, visit.GetControl((int)ID.HoumonTantouShokushu).Text, minutes.Text });

                    // Leaving the date box again keeps its era date.
                    Leave(item(13));
                    shown.Add(item(13).Text);

                    // Typed minutes recalculate the cost: 10000 yen/h x 90 min + 5000 yen/h x 30 min.
                    minutes.Text = "90";
                    // Setting Text from code leaves TextBoxBase.Modified false, so it is set as a
                    // keystroke would.
                    minutes.Modified = true;
                    Leave(minutes);
                    shown.Add(item(70).Text);

                    // Saved, the form closes without asking, even after focus leaves the box again.
                    Click(form, "SaveButton");
                    Leave(minutes);
                    form.Close();
                })), m => true);

                // Only the save notice appears, so closing after the save asked nothing.
                Assert.Equal(new[] { "保存しました。" }, messages);
            }
            // The date is unchanged after the leave, and the cost is 10000 x 90/60 + 5000 x 30/60
            // = 15000 + 2500 = 17,500.0.
            Assert.Equal(new[] { "80", "R06.05.01", "医師", "60", "R06.05.01", "17,500.0" }, shown);
            // The new minutes, the kept date and the cost all reach the file.
            var saved = Saved();
            Assert.Equal("90", JissekiDataSet.GetJissekiValue(saved.Jisseki, P1, ID.HoumonShoyouJikan, 0));
            Assert.Equal("R06.05.01", JissekiDataSet.GetJissekiValue(saved.Jisseki, P1, 13, 0));
            Assert.Equal("17,500.0", JissekiDataSet.GetJissekiValue(saved.Jisseki, P1, ID.Hiyou, 0));
        }

        [Fact]
        public void QuestionnairePrintOpensThePreview()
        {
            JissekiDataSet.Master.Jisseki.AddJissekiRow(P1, 12, 0, "80");
            JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, P1);
            using (var form = new TaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.Edit, P1))
            {
                form.Show();
                WaitFor(() => All(form).OfType<KaigiPanel>().Any());
                var sheet = All(form).OfType<JissekiGroupPanel>().Select(p => p.GetControl((int)ID.MonsinDASC, 0)).OfType<QuestionsPanel>().Single();
                // Stays -1 unless the preview branch ran, so the assert below fails when no
                // preview opened.
                int pages = -1;
                // シート表示 opens the sheet; its 印刷 opens the preview of its document.
                Run(() => Click(sheet, "DetailButton"), f => f.BeginInvoke((Action)(() =>
                {
                    // The sheet's print button opens the preview modally from inside this
                    // callback; the timer keeps ticking in that nested loop and calls back here
                    // with the PreviewForm.
                    if (f is PreviewForm)
                    {
                        var doc = Field<System.Drawing.Printing.PrintDocument>(f, "pd");
                        // PreviewPrintController renders pages into memory, so printing needs no
                        // printer and the page count can be read back.
                        var preview = new System.Drawing.Printing.PreviewPrintController();
                        doc.PrintController = preview;
                        doc.Print();
                        pages = preview.GetPreviewPageInfo().Length;
                    }
                    else
                    {
                        ((Button)typeof(MonsinEntryForm).GetField("printButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f)).PerformClick();
                    }
                    // Closes the preview first, then the sheet once its PerformClick returns.
                    f.Close();
                })));
                Assert.Equal(1, pages);
            }
        }

        /// <summary>Saves P1 and P2 and shows the main window until its list holds them.</summary>
        static ASSJKDataGridView ShowList(MainForm main)
        {
            var j = JissekiDataSet.Master.Jisseki;
            j.AddJissekiRow(P1, 12, 0, "80");
            j.AddJissekiRow(P2, 12, 0, "70");
            // Saved so the data file holds both people before the window opens.
            JissekiDataSet.SaveJisseki();
            main.Show();
            var grid = Field<ASSJKDataGridView>(main, "TaishoushaListGrid");
            // Returns once the grid is bound with two rows, or at WaitFor's limit, leaving the
            // caller's asserts to fail.
            WaitFor(() => grid.DataSource != null && grid.Rows.Count == 2);
            return grid;
        }

        [Fact]
        public void PersonListIncludesExcludesNotesAndDeletes()
        {
            using (var main = new MainForm())
            {
                var grid = ShowList(main);
                Func<string, string> listed = id => JissekiDataSet.Master.Taishousha.FindByTaishoushaID(id).ShuukeiTaishousha;
                int tick = Field<DataGridViewColumn>(main, "cShuukeiTaishou").Index;
                int memo = Field<DataGridViewColumn>(main, "cRemarks").Index;

                // 11: a click on P1's tick excludes P1; leaving the cell keeps it so.
                grid.CurrentCell = grid[tick, 0];
                // OnCellContentClick is protected, so it is raised by reflection on P1's tick
                // cell, which was made current first.
                Call(grid, typeof(DataGridView), "OnCellContentClick", new DataGridViewCellEventArgs(tick, 0));
                // Moving to another row ends the tick cell's edit; the asserts check that the
                // exclusion survives it in memory and on disk.
                grid.CurrentCell = grid[memo, 1];
                Assert.Equal("0", listed(P1));
                Assert.Equal("0", JissekiDataSet.GetJissekiValue(Saved().Jisseki, P1, ID.ShuukeiTaishousha, 0));

                // The right-click menu then offers only 集計対象に含める, which includes P1 again.
                Call(main, typeof(MainForm), "TaishoushaListGrid_CellContextMenuStripNeeded", grid, new DataGridViewCellContextMenuStripNeededEventArgs(0, 0));
                var include = Field<ToolStripMenuItem>(main, "tsmShuukeiTaishousha");
                Assert.True(include.Enabled);
                Assert.False(Field<ToolStripMenuItem>(main, "tsmShuukeiTaishouOff").Enabled);
                // The confirmation names P1 and is answered OK, which performs the include.
                Assert.Equal(new[] { "対象者ID=" + P1 + "の対象者を集計対象に含めます。" }, Run(() => include.PerformClick(), ok: m => true));
                Assert.Equal("1", listed(P1));
                Assert.Equal("1", JissekiDataSet.GetJissekiValue(Saved().Jisseki, P1, ID.ShuukeiTaishousha, 0));

                // 12: a memo typed into P2's row is saved.
                grid.CurrentCell = grid[memo, 1];
                // BeginEdit puts a text box in the memo cell; EndEdit commits its text, which the
                // check below finds on disk.
                grid.BeginEdit(false);
                grid.EditingControl.Text = "memo";
                grid.EndEdit();
                Assert.Equal("memo", JissekiDataSet.GetJissekiValue(Saved().Jisseki, P2, ID.Memo, 0));

                // Issue 16, 2: on a team code, not a terminal's, the Delete key deletes nothing, as
                // the right-click menu offers no delete.
                SettingDataSet.AreaID = "1310101";
                // An empty list means the key press opened no message box at all.
                Assert.Empty(Run(() => Call(main, typeof(MainForm), "TaishoushaListGrid_KeyDown", grid, new KeyEventArgs(Keys.Delete)), ok: m => true));
                SettingDataSet.AreaID = Area;
                Assert.Equal(2, grid.Rows.Count);

                // 9: the Delete key removes P2 after two confirmations.
                var messages = Run(() => Call(main, typeof(MainForm), "TaishoushaListGrid_KeyDown", grid, new KeyEventArgs(Keys.Delete)), ok: m => true);
                // The current cell is still on P2's row from the memo edit, so the key acts on P2:
                // two confirmations, then the result at index 2.
                Assert.Equal(3, messages.Count);
                Assert.Equal("削除しました。\r\n(対象者ID=" + P2 + ")", messages[2]);
                Assert.Equal(1, grid.Rows.Count);
                Assert.DoesNotContain(Saved().Jisseki, r => r.TaishoushaID == P2);

                // Right double-click reloads the masters.
                MasterDataSet.SelectionMasters.Clear();
                // The lists were emptied first, so 性別 can only come back through the reload.
                Assert.Equal(new[] { "マスタの再読込を実行します。" },
                    Run(() => Call(main, typeof(MainForm), "MainForm_MouseDoubleClick", main, new MouseEventArgs(MouseButtons.Right, 2, 10, 10, 0)), ok: m => true));
                Assert.True(MasterDataSet.SelectionMasters.ContainsKey("性別"));

                // 18: 終了 closes the main window.
                Click(main, "CloseButton");
                // Accepts the window being either disposed or only hidden after 終了.
                Assert.True(main.IsDisposed || !main.Visible);
            }
        }

        /// <summary>
        /// Issue 16, 24: a master file that cannot be read stops the loading with a message; the
        /// list stays empty and only 終了 can be pressed.
        /// </summary>
        [Fact]
        public void LoadErrorIsShownAndTheButtonsStayOff()
        {
            string csv = Path.Combine(MasterDataSet.MasterDirectory, "ItemMaster.csv");
            var masters = MasterDataSet.Master;
            // The CSV is moved aside and the cached Master cleared, so loading must meet the
            // missing file; finally restores both for other tests.
            File.Move(csv, csv + ".off");
            MasterDataSet.Master = null;
            try
            {
                using (var main = new MainForm())
                {
                    var grid = Field<ASSJKDataGridView>(main, "TaishoushaListGrid");
                    Func<string, bool> enabled = name => Field<Button>(main, name).Enabled;
                    var messages = Run(() =>
                    {
                        main.Show();
                        // Stops on either outcome, a bound grid or the buttons' error state, so
                        // the asserts below decide which happened.
                        WaitFor(() => grid.DataSource != null || enabled("CloseButton") && !enabled("AddTaishoushaButton"));
                    });

                    // Assert.Single also proves exactly one message box appeared.
                    Assert.StartsWith("データの読み込み中にエラーが発生しました。", Assert.Single(messages));
                    Assert.Null(grid.DataSource);
                    Assert.False(enabled("AddTaishoushaButton"));
                    Assert.True(enabled("CloseButton"));
                }
            }
            finally
            {
                File.Move(csv + ".off", csv);
                MasterDataSet.Master = masters;
            }
        }

        /// <summary>Issue 9, 5: in ham-ken mode a right click on チーム指標作成 copies every person five times.</summary>
        [Fact]
        public void HamKenRightClickOnTeamIndicatorsCopiesThePeople()
        {
            // set at start when the default data folder holds a ham-ken folder
            Program.hamkenMode = true;
            // hamkenMode is static and shared, so finally resets it whatever the outcome.
            try
            {
                using (var main = new MainForm())
                {
                    var grid = ShowList(main);
                    var button = Field<Button>(main, "TeamSihyouButton");

                    // OnMouseUp is raised directly with the right button, since PerformClick
                    // raises only Click.
                    Assert.Equal(new[] { "対象者情報を複製します。" },
                        Run(() => Call(button, typeof(Control), "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)), ok: m => true));
                    // Two listed people plus five copies of each: 2 + 2 x 5 = 12 rows, each with
                    // its own ID on disk.
                    Assert.Equal(12, grid.Rows.Count);
                    Assert.StartsWith("対象者一覧  (12件", Field<GroupBox>(main, "groupBox1").Text);
                    Assert.Equal(12, Saved().Jisseki.Select(r => r.TaishoushaID).Distinct().Count());
                }
            }
            finally
            {
                Program.hamkenMode = false;
            }
        }

        [Fact]
        public void SettingsChangeTheYearAndKeepIt()
        {
            // Writes the 2024 setting to its file, so the reload after Restart has a file to read.
            SettingDataSet.Save();
            using (var menu = new SetteiMenuForm())
            {
                menu.Show();
                Click(menu, "prevNendoButton");
                // One step back from 2024 gives 2023, shown in era form as 令和05年度.
                Assert.Equal("令和05年度", Field<GengouNendoBox>(menu, "gengouNendoBox1").Text);
            }
            // Dropping the cached settings and reading 2023 back shows the change was saved, not
            // only held in memory.
            Restart();
            Assert.Equal(2023, SettingDataSet.Nendo);
        }
    }
}
