/*
 * Runs the team and import windows the way the main window opens them. The cases are team
 * information with cost recalculation, team indicators printed and saved, the data file exports,
 * merging another terminal's submission, and importing Ver.2 data. The class inherits dir and its
 * set-up from MachineTest, built with the terminal code 13101012. AddPeople seeds P1 with a visit,
 * a meeting, a job type and a rate year, and P2 with an age only. Modal windows are driven through
 * Run with callbacks that receive each window as it opens. File and print dialogs are answered
 * through their private fields by reflection, using dialog and ChooseFile. Results are checked by
 * loading the saved files with Load.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Import;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using fensaRex.ShokiShuuchuuJissekiKanri.Team;
using Xunit;
using static fensaRex.ShokiShuuchuuJissekiKanri.Tests.FormDriver;
using ID = fensaRex.ShokiShuuchuuJissekiKanri.Data.JissekiDataSet.JissekiItemID;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// Jobs 13-16 and 2: team information, team indicators' print and file, data file output, the
    /// Ver.2 import and the merge of other terminals' data, run as the main window opens them.
    /// </summary>
    [Collection("static data")]
    public class TeamAndImportJobTests : MachineTest
    {
        /// <summary>
        /// The eight-digit terminal code; P1 and P2 are its persons 000001 and 000002.
        /// </summary>
        const string Terminal = "13101012";
        const string P1 = Terminal + "-000001";
        const string P2 = Terminal + "-000002";

        public TeamAndImportJobTests() : base(Terminal)
        {
        }

        /// <summary>Answers a file dialog (Mono's own form) with the given path.</summary>
        static void ChooseFile(Form dialog, string path)
        {
            var owner = TeamAndImportJobTests.dialog(dialog);
            // Looks up Mono's private FileDialog fields by name. Setting the name box and pressing
            // its button completes the dialog as a user would.
            Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            ((ComboBox)field("fileNameComboBox")).Text = path;
            ((Button)field("openSaveButton")).PerformClick();
        }

        /// <summary>The common dialog (print or file dialog) a Mono dialog form belongs to.</summary>
        static object dialog(Form f)
        {
            // If the form type has no non-public owner field, GetField returns null and GetValue
            // then throws a NullReferenceException.
            return f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        static JissekiDataSet Load(string areaID, string file)
        {
            var ds = new JissekiDataSet();
            // Fails the test at once when the file cannot be read under areaID, so callers always
            // get a loaded set.
            Assert.True(JissekiDataSet.LoadJisseki(areaID, ds, file));
            return ds;
        }

        /// <summary>
        /// P1: one visit of 60 min by a 保健師 and a 30-min meeting, cost year 2024; P2: 75 years old.
        /// </summary>
        static void AddPeople(string p1, string p2)
        {
            var j = JissekiDataSet.Master.Jisseki;
            j.AddJissekiRow(p1, 12, 0, "80");
            // The ID alias turns named item IDs into the int keys that AddJissekiRow takes.
            j.AddJissekiRow(p1, (int)ID.HoumonShoyouJikan, 0, "60");
            j.AddJissekiRow(p1, (int)ID.HoumonTantouShokushu, 0, "保健師");
            j.AddJissekiRow(p1, (int)ID.KaigiShoyouJikan, 0, "30");
            // The rate year is stored as the era year that ToGengouNendo gives for 2024. The
            // recalculation message quotes the same text.
            j.AddJissekiRow(p1, (int)ID.TankaNendo, 0, 2024.ToGengouNendo());
            j.AddJissekiRow(p2, 12, 0, "75");
            // The person table is built from the value rows and then committed, so later saves
            // start from unchanged rows.
            JissekiDataSet.Master.Taishousha.Merge(JissekiDataSet.GetTaishoushaMaster(j));
            JissekiDataSet.Master.AcceptChanges();
        }

        [Fact]
        public void TeamInfoIsSavedAndCostsAreRecalculated()
        {
            AddPeople(P1, P2);
            using (var form = new TeamJouhou())
            {
                var messages = Run(() => form.ShowDialog(), Later(f =>
                {
                    var hiyou = Field<DataGridView>(form, "hiyouGrid");
                    // Sets the hourly rate for 保健師 to 4000. P1's visit was by that job type, so
                    // this rate prices it.
                    hiyou.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "保健師").Cells[1].Value = 4000m;
                    Field<IntegerTextBox>(form, "KaigiHeikinHiyouBox").Text = "3000";
                    var geppou = Field<DataGridView>(form, "geppouGrid");
                    geppou.Rows[2].Cells[1].Value = "20";   // 活動日数, April
                    geppou.Rows[3].Cells[1].Value = "40";   // 訪問件数, April
                    Click(form, "saveButton");
                    form.Close();
                }), m => m.Contains("費用を再計算します"));

                // The recalculation counts one person: P1, the only one with visit or meeting
                // time.
                Assert.Equal(new[] { "チームID=" + Terminal + "、単価基準=" + 2024.ToGengouNendo() + " の対象者1名の費用を再計算します。", "保存しました。" }, messages);
            }

            var saved = Load(Terminal, Path.Combine(dir, "data", Dir.DataFileName)).Jisseki;
            const string team = Terminal + "-チーム";
            Assert.Equal("4000", JissekiDataSet.GetJissekiValue(saved, team, MasterDataSet.GetItemID("チーム費用", "保健師"), 2024));
            Assert.Equal("3000", JissekiDataSet.GetJissekiValue(saved, team, ID.TeamHiyouHeikin, 2024));
            // Monthly values use the subitem yyyymm, so April of 2024 is stored under 202404.
            Assert.Equal("20", JissekiDataSet.GetJissekiValue(saved, team, MasterDataSet.GetItemID("チーム月次", "活動日数"), 202404));
            Assert.Equal("40", JissekiDataSet.GetJissekiValue(saved, team, MasterDataSet.GetItemID("チーム月次", "訪問件数"), 202404));
            // 60 min at 4000 yen/h + 30 min at 3000 yen/h
            Assert.Equal("5,500.0", JissekiDataSet.GetJissekiValue(saved, P1, ID.Hiyou, 0));
            // P2, with only an age, gets no cost row at all.
            Assert.Null(JissekiDataSet.GetJissekiValue(saved, P2, ID.Hiyou, 0));

            // Opened again, the page shows what was saved.
            using (var form = new TeamJouhou())
            {
                form.Show();
                // On reopening, the saved 3000 is shown formatted as 3,000.
                Assert.Equal("3,000", Field<IntegerTextBox>(form, "KaigiHeikinHiyouBox").Text);
                var geppou = Field<DataGridView>(form, "geppouGrid");
                Assert.Equal("20", geppou.Rows[2].Cells[1].FormattedValue);
                // The derived row shows 2, which equals 40 visits over 20 activity days.
                Assert.Equal("2", geppou.Rows[5].Cells[1].FormattedValue);
            }
        }

        [Fact]
        public void ANonNumberInAGridCellLeavesItEmpty()
        {
            // For each grid, this collects focus, edit state and shown text after the commit. The
            // values are checked once the dialog has closed.
            var left = new List<object>();
            using (var form = new TeamJouhou())
            {
                var messages = Run(() => form.ShowDialog(), Later(f =>
                {
                    // "abc" typed into April's 活動日数 and into 看護師's 単価, each then committed
                    foreach (var grid in new[] { Field<DataGridView>(form, "geppouGrid"), Field<DataGridView>(form, "hiyouGrid") })
                    {
                        // Row 2, column 1 in each grid is the cell that receives the text.
                        grid.CurrentCell = grid.Rows[2].Cells[1];
                        grid.BeginEdit(true);
                        grid.EditingControl.Text = "abc";
                        grid.EndEdit();
                        left.Add(grid.Focused);
                        left.Add(grid.IsCurrentCellInEditMode);
                        left.Add(grid.CurrentCell.FormattedValue);
                    }
                    Field<DataGridView>(form, "geppouGrid").Rows[3].Cells[1].Value = "40";
                    Click(form, "saveButton");
                    form.Close();
                }));
                Assert.Equal(new[] { "保存しました。" }, messages);
            }
            // In both grids, the rejected text leaves the grid focused, out of edit mode and
            // showing an empty cell. No error message precedes the save.
            Assert.Equal(new object[] { true, false, "", true, false, "" }, left);
            var saved = Load(Terminal, Path.Combine(dir, "data", Dir.DataFileName)).Jisseki;
            // A valid value entered after the rejected ones is still saved.
            Assert.Equal("40", JissekiDataSet.GetJissekiValue(saved, Terminal + "-チーム", MasterDataSet.GetItemID("チーム月次", "訪問件数"), 202404));
        }

        [Fact]
        public void TeamIndicatorsArePrintedAndSaved()
        {
            AddPeople(P1, P2);
            string file = Path.Combine(dir, "shihyo.csv");
            using (var form = new TeamSoukatu())
            {
                form.Show();
                // Tallying must finish without showing any message, since the print and save below
                // use its result.
                Assert.Empty(Run(() => Click(form, "shuukeiButton")));

                // 印刷: the preview, then the print dialog's OK sends the pages to the default printer.
                var doc = Field<PrintDocument>(form, "printDocument1");
                int printed = 0;
                string printer = null;
                // EndPrint also fires for the preview run. Counting only non-preview runs counts
                // the real print and records its printer.
                doc.EndPrint += (s, e) => { if (!doc.PrintController.IsPreview) { printed++; printer = doc.PrinterSettings.PrinterName; } };
                Assert.Empty(Run(() => Click(form, "printButton"), f =>
                {
                    if (f is PreviewForm)
                    {
                        // BeginInvoke queues the clicks on the window's message loop, so they run
                        // once the preview is up rather than while it is still opening.
                        f.BeginInvoke((Action)(() => { Click(f, "printButton"); f.Close(); }));
                    }
                    else
                    {
                        // Any other window here is the print dialog, and its Mono owner's
                        // accept_button confirms it.
                        f.BeginInvoke((Action)(() => Field<Button>(dialog(f), "accept_button").PerformClick()));
                    }
                }));
                Assert.Equal(1, printed);
                // A new PrinterSettings names the default printer, which is where the job must go.
                Assert.Equal(new PrinterSettings().PrinterName, printer);

                // ファイル保存
                Assert.Equal(new[] { "チームデータを " + file + " に保存しました。" }, Run(() => Click(form, "saveButton"), Later(f => ChooseFile(f, file))));
            }
            var lines = File.ReadAllLines(file, CSV.SJISEncoding);
            // 対象者数 2 shows that both P1 and P2 were counted.
            Assert.Contains(lines, l => l.Contains("\"対象者数\",\"2\""));
        }

        [Fact]
        public void DataFilesAreWritten()
        {
            AddPeople(P1, P2);
            // The only team row in the master, so the team CSV has exactly one data line.
            JissekiDataSet.Master.Jisseki.AddJissekiRow(Terminal + "-チーム", (int)ID.TeamHiyouHeikin, 2024, "3000");
            string dat = Path.Combine(dir, "実績-" + Terminal + ".dat");
            string persons = Path.Combine(dir, "persons.csv");
            string team = Path.Combine(dir, "team.csv");
            using (var form = new ExportDataForm())
            {
                form.Show();
                // 提出用データ
                Assert.Equal(new[] { "保存しました。" }, Run(() => Click(form, "menuButton1"), Later(f => ChooseFile(f, dat))));
                // 対象者情報CSV: its own window, saved from there
                Assert.Equal(new[] { "保存しました。" }, Run(() => Click(form, "exportTaishoushaCSVButton"), f =>
                {
                    if (f is ExportTaishoushaData)
                    {
                        f.BeginInvoke((Action)(() => { Click(f, "saveButton"); f.Close(); }));
                    }
                    else
                    {
                        // Any other window in this step is the save dialog opened from
                        // ExportTaishoushaData, and it receives the persons path.
                        Later(x => ChooseFile(x, persons))(f);
                    }
                }));
                // チーム情報CSV
                Assert.Equal(new[] { "保存しました。" }, Run(() => Click(form, "exportTeamCSVButton"), Later(f => ChooseFile(f, team))));
            }

            var sent = Load(Terminal, dat);
            // The submission file holds as many value rows as the master.
            Assert.Equal(JissekiDataSet.Master.Jisseki.Count, sent.Jisseki.Count);
            Assert.Equal("保健師", JissekiDataSet.GetJissekiValue(sent.Jisseki, P1, ID.HoumonTantouShokushu, 0));
            var personLines = File.ReadAllLines(persons, CSV.SJISEncoding);
            Assert.Contains(personLines, l => l.StartsWith("\"" + P2 + "\"") && l.EndsWith("\"75\""));
            var teamLines = File.ReadAllLines(team, CSV.SJISEncoding);
            // A header plus the single team row added above.
            Assert.Equal(2, teamLines.Length);
            Assert.Equal("\"" + Terminal + "\",\"2024\",\"チーム費用平均\",\"4001\",\"チーム員会議の平均費用\",\"3000\"", teamLines[1]);
        }

        /// <summary>Waits, pumping messages, until the form's status line reads text.</summary>
        static void WaitForStatus(Form form, string text)
        {
            var status = Field<Label>(form, "statusLabel");
            // Waits up to 1000 rounds of 10 ms, about ten seconds, letting the form process its
            // messages. On timeout it returns quietly and leaves the failure to the caller's
            // assertions.
            for (int i = 0; i < 1000 && status.Text != text; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void AnotherTerminalsSubmissionIsMergedInIntegrationMode()
        {
            // The terminal 13101012 writes its submission file...
            AddPeople(P1, P2);
            string file = Path.Combine(dir, "実績-" + Terminal + ".dat");
            // Saved while the area ID is still 13101012, so the file belongs to that terminal.
            JissekiDataSet.SaveJisseki(JissekiDataSet.Master, file);

            // ...which the team's integration terminal (team code 1310101) merges; it holds the
            // main terminal's data with the team's rates.
            JissekiDataSet.Master = new JissekiDataSet();
            SettingDataSet.AreaID = "1310101";
            var j = JissekiDataSet.Master.Jisseki;
            j.AddJissekiRow("13101011-000001", 12, 0, "70");
            // The team's rates, 3000 for meetings and 4000 for 保健師, equal the ones in the team
            // information test, so P1's cost comes out the same.
            j.AddJissekiRow("13101011-チーム", (int)ID.TeamHiyouHeikin, 2024, "3000");
            j.AddJissekiRow("13101011-チーム", MasterDataSet.GetItemID("チーム費用", "保健師"), 2024, "4000");
            JissekiDataSet.Master.Taishousha.Merge(JissekiDataSet.GetTaishoushaMaster(j));
            using (var form = new ImportForm())
            {
                var messages = Run(() => form.ShowDialog(), Later(f =>
                {
                    Field<TextBox>(form, "textBoxEx5").Text = file;
                    Click(form, "mergeDataButton");
                    // The window is closed only after its status line reports completion.
                    WaitForStatus(form, "取込を完了しました。");
                    form.Close();
                }), m => m.Contains("で統合します"));

                // The confirmation names the area ID found in the file, 13101012, not this
                // terminal's 1310101.
                Assert.Equal(new[] { "ファイル '" + file + "' を\r\n地域ID " + Terminal + " で統合します。", "取込を完了しました。" }, messages);
                // The Ver.1 data panel is disabled on this form after the merge.
                Assert.False(Field<Panel>(form, "ImportVer1DataPanel").Enabled);
            }

            var merged = Load("1310101", Path.Combine(dir, "data", Dir.DataFileName));
            // Persons of both terminals now share one file saved under 1310101, with team rows
            // excluded from the list.
            Assert.Equal(new[] { "13101011-000001", P1, P2 }, merged.Jisseki.Select(x => x.TaishoushaID).Where(x => !x.Contains("チーム")).Distinct().OrderBy(x => x));
            // the merged terminal's costs are recalculated with the team's rates
            Assert.Equal("5,500.0", JissekiDataSet.GetJissekiValue(merged.Jisseki, P1, ID.Hiyou, 0));
            // The in-memory person table is rebuilt to hold the merged persons too.
            Assert.Equal(new[] { "13101011-000001", P1, P2 }, JissekiDataSet.Master.Taishousha.Select(x => x.TaishoushaID).OrderBy(x => x));
        }

        /// <summary>
        /// A Ver.2 data folder: settings with the 7-digit team ID, and jisseki.dat in the same
        /// container under that ID, holding a person with a visit and the team's rate.
        /// </summary>
        static void WriteVer2Data()
        {
            // The Ver.2 directory must exist before the settings file is written into it.
            Directory.CreateDirectory(Dir.OldVersions.V2JissekiDataDirectory);
            var settings = new SettingDataSet();
            settings.Setting.AddSettingRow("AreaID", "1310101");
            settings.WriteXml(Path.Combine(Dir.OldVersions.V2JissekiDataDirectory, "settings.xml"));
            var v2 = new JissekiDataSet();
            v2.Jisseki.AddJissekiRow("1310101-000005", 12, 0, "81");
            v2.Jisseki.AddJissekiRow("1310101-000005", (int)ID.HoumonShoyouJikan, 0, "30");
            v2.Jisseki.AddJissekiRow("1310101-チーム", (int)ID.TeamHiyouHeikin, 2024, "2500");
            // SaveJisseki takes no area ID argument, so the static one is switched to 1310101 for
            // the Ver.2 file and then restored.
            string areaID = SettingDataSet.AreaID;
            SettingDataSet.AreaID = "1310101";
            JissekiDataSet.SaveJisseki(v2, Dir.OldVersions.V2DataFilePath);
            SettingDataSet.AreaID = areaID;
        }

        static List<string> ImportVer2(ImportForm form, Action<ImportForm> fill)
        {
            // Fills the form through fill, presses the previous-version import button and closes
            // the window. It returns what Run collected.
            return Run(() => form.ShowDialog(), Later(f =>
            {
                fill(form);
                Click(form, "importPreviousVersionDataButton");
                form.Close();
            }));
        }

        [Fact]
        public void Ver2DataIsTakenInFromTheMenu()
        {
            WriteVer2Data();
            JissekiDataSet.Master.Jisseki.AddJissekiRow(P1, 12, 0, "80");
            using (var form = new ImportForm())
            {
                var messages = ImportVer2(form, f =>
                {
                    var tabs = Field<TabControl>(f, "ImportModeTab");
                    // tabPage1 is the Ver.2 import tab, as its title confirms.
                    tabs.SelectedTab = Field<TabPage>(f, "tabPage1");
                    Assert.Equal("Ver.2のデータを取込", tabs.SelectedTab.Text);
                    Field<TextBox>(f, "fileNameTextBox").Text = Dir.OldVersions.V2DataFilePath;
                    // The team ID the Ver.2 file was saved under is supplied so that it can be
                    // read.
                    Field<TextBox>(f, "ver1DataAreaCdBox").Text = "1310101";
                });
                Assert.Equal(new[] { "取込を完了しました。" }, messages);
            }

            // the Ver.2 data replaces the terminal's own
            var saved = Load(Terminal, Path.Combine(dir, "data", Dir.DataFileName)).Jisseki;
            // The IDs are rewritten to this terminal's prefix: 1310101-000005 becomes
            // 13101012-000005, and the team row follows the same rule.
            Assert.Equal("81", JissekiDataSet.GetJissekiValue(saved, Terminal + "-000005", 12, 0));
            Assert.Equal("30", JissekiDataSet.GetJissekiValue(saved, Terminal + "-000005", ID.HoumonShoyouJikan, 0));
            Assert.Equal("2500", JissekiDataSet.GetJissekiValue(saved, Terminal + "-チーム", ID.TeamHiyouHeikin, 2024));
            // P1, added before the import, is gone because the imported data replaces it.
            Assert.Null(JissekiDataSet.GetJissekiValue(saved, P1, 12, 0));
            Assert.Equal(new[] { Terminal + "-000005" }, JissekiDataSet.Master.Taishousha.Select(x => x.TaishoushaID));
        }

        [Fact]
        public void Ver2DataFoundAtFirstStartIsOffered()
        {
            // A fresh directory has no Ver.2 data until WriteVer2Data creates it.
            Assert.False(Dir.OldVersions.V2DataExists);
            WriteVer2Data();
            Assert.True(Dir.OldVersions.V2DataExists);
            // As Program opens it after the first set-up: file and team ID come filled in.
            using (var form = new ImportForm(ImportFormMode.PreviousVersionData))
            {
                // An empty fill: in this mode the form already has the file and team ID.
                Assert.Equal(new[] { "取込を完了しました。" }, ImportVer2(form, f => { }));
            }
            Assert.Equal("81", JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, Terminal + "-000005", 12, 0));
        }

        [Fact]
        public void TheLogWindowShowsTheItemSubNumber()
        {
            // A minimal log table with the handle and itemsubno columns the log window reads.
            var log = new System.Data.DataTable();
            log.Columns.Add("handle", typeof(string));
            log.Columns.Add("itemsubno", typeof(int));
            log.Rows.Add("年度情報設定", 2024);
            using (var form = new ImportLogForm(new Form(), new System.Data.DataView(log), new DataGridView()))
            {
                form.Show();
                // The column named c1_ItemSubNo carries the log's subitem 2024 through unchanged.
                Assert.Equal(2024, Field<DataGridView>(form, "TaishoushaIDGrid").Rows[0].Cells["c1_ItemSubNo"].Value);
            }
        }
    }
}
