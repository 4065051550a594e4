/*
 * Drives the person entry form, the DASC assessment sheet, a generic question sheet, the team
 * indicator report and its person filter through real forms on the shipped masters. Data is saved
 * under the folder dir set up for Area. Run performs an action and returns the texts of the
 * message boxes shown, Later runs a step on the form that opens, and the ok argument answers
 * questions; without it, a closing question is answered Cancel. Tests that change a shipped master
 * row restore it in finally, so later tests see the original rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using fensaRex.ShokiShuuchuuJissekiKanri.Team;
using Xunit;
using static fensaRex.ShokiShuuchuuJissekiKanri.Tests.FormDriver;
using ID = fensaRex.ShokiShuuchuuJissekiKanri.Data.JissekiDataSet.JissekiItemID;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// Issue 4: the person form, the DASC sheet, the team indicators and the person filter, opened
    /// as the program opens them, on the shipped masters.
    /// </summary>
    [Collection("static data")]
    public class EntryFormTests : MachineTest
    {
        /// <summary>
        /// P1 to P3 belong to this terminal, while P4 belongs to team 02 of the same city.
        /// </summary>
        const string Area = "13101011";
        const string P1 = Area + "-000001";
        const string P2 = Area + "-000002";
        const string P3 = Area + "-000003";
        const string P4 = "13101021-000001";

        public EntryFormTests() : base(Area)
        {
        }

        /// <summary>The Shown handler builds the person form; this lets it run.</summary>
        static void Built(TaishoushaEntryForm form)
        {
            // The form is built by its Shown handler, so messages are pumped until a KaigiPanel
            // appears. The loop gives up after 3000 polls of 10 ms, about 30 seconds.
            for (int i = 0; i < 3000 && !All(form).OfType<KaigiPanel>().Any(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        [Fact]
        public void PersonFormSavesWhatIsEntered()
        {
            using (var owner = new Form())
            using (var form = new TaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.AddNew, P1))
            {
                owner.Show();
                bool openAfterCancel = false;
                var messages = Run(() => form.ShowDialog(owner), Later(f =>
                {
                    Built(form);
                    var panels = All(form).OfType<JissekiGroupPanel>().ToList();
                    // Finds an item's control by item ID at sub-number 0 in whichever group panel
                    // holds it.
                    Func<int, Control> item = id => panels.Select(p => p.GetControl(id, 0)).First(c => c != null);
                    // Items 12 and 11 are filled in. The first visit gets a date, minutes and a
                    // job type, and the first meeting gets its minutes.
                    item(12).Text = "80";
                    item(11).Text = "女";
                    var visit = All(form).OfType<HoumonPanel>().Single(p => p.ItemSubNo == 0);
                    visit.GetControl((int)ID.HoumonHiduke).Text = "2024/05/01";
                    visit.GetControl((int)ID.HoumonShoyouJikan).Text = "60";
                    visit.GetControl((int)ID.HoumonTantouShokushu).Text = "保健師";
                    All(form).OfType<KaigiPanel>().Single(p => p.ItemSubNo == 0).GetControl((int)ID.KaigiShoyouJikan).Text = "30";

                    // Not saved yet: the question comes before the form's own closing handler,
                    // and the answer Cancel keeps it open.
                    form.Close();
                    openAfterCancel = form.Visible;
                    // After the save, the second Close asks nothing, so only the save message
                    // follows the question.
                    Click(form, "SaveButton");
                    form.Close();
                }));

                Assert.Equal(new[] { "新規対象者を保存せずに閉じますか？", "保存しました。" }, messages);
                Assert.True(openAfterCancel);
                Application.DoEvents();
                // The owner must be enabled again once the modal dialog has closed.
                Assert.True(owner.Enabled);
            }

            var saved = new JissekiDataSet();
            // Read back from the data file itself, not from the master.
            Assert.True(JissekiDataSet.LoadJisseki(Area, saved, Path.Combine(dir, "data", Dir.DataFileName)));
            Func<ID, int, string> value = (id, subNo) => JissekiDataSet.GetJissekiValue(saved.Jisseki, P1, id, subNo);
            Assert.Equal("80", JissekiDataSet.GetJissekiValue(saved.Jisseki, P1, 12, 0));
            Assert.Equal("女", JissekiDataSet.GetJissekiValue(saved.Jisseki, P1, 11, 0));
            // The visit date typed as 2024/05/01 is stored in era form, R06.05.01, for Reiwa 6.
            Assert.Equal("R06.05.01", value(ID.HoumonHiduke, 0));
            Assert.Equal("60", value(ID.HoumonShoyouJikan, 0));
            Assert.Equal("保健師", value(ID.HoumonTantouShokushu, 0));
            Assert.Equal("30", value(ID.KaigiShoyouJikan, 0));
            // A new person is saved with the aggregation flag TRUE and a creation time.
            Assert.Equal("TRUE", value(ID.ShuukeiTaishousha, 0));
            Assert.NotNull(value(ID.Created, 0));
            Assert.Equal(P1, JissekiDataSet.Master.Taishousha.Single().TaishoushaID);
        }

        /// <summary>P1's person form, shown and built.</summary>
        static TaishoushaEntryForm PersonForm()
        {
            // Gives P1 a record and a person-list row so the form can open in Edit mode.
            JissekiDataSet.Master.Jisseki.AddJissekiRow(P1, 12, 0, "80");
            JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, P1);
            var form = new TaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.Edit, P1);
            form.Show();
            Built(form);
            return form;
        }

        static QuestionsPanel DascBox(TaishoushaEntryForm form)
        {
            // Exactly one question box for the DASC item must exist among the group panels.
            return All(form).OfType<JissekiGroupPanel>().Select(p => p.GetControl((int)ID.MonsinDASC, 0)).OfType<QuestionsPanel>().Single();
        }

        /// <summary>
        /// Opens the DASC sheet with the box's シート表示; answer fills its grid, then アセスメント保存
        /// and 閉じる. Returns the messages shown.
        /// </summary>
        static List<string> SaveDascSheet(QuestionsPanel box, Action<MonsinDASCEntryForm, DataGridView> answer, Func<string, bool> ok = null)
        {
            // The sheet opens modally from DetailButton, so answering, saving and closing run as a
            // Later step while it is shown.
            return Run(() => Click(box, "DetailButton"), Later(f =>
            {
                var dasc = (MonsinDASCEntryForm)f;
                answer(dasc, All(dasc).OfType<DataGridView>().Single());
                All(dasc).OfType<Button>().Single(b => b.Text == "アセスメント保存").PerformClick();
                dasc.Close();
            }), ok);
        }

        [Fact]
        public void DascSheetGivesScoreAndWanderingFlag()
        {
            using (var form = PersonForm())
            {
                var sheet = DascBox(form);
                var results = new List<object>();
                var messages = SaveDascSheet(sheet, (dasc, grid) =>
                {
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        // question 10 answered D (4 points, shown as its main code d), the others a (1 point)
                        row.Cells["cAnswer"].Value = row.Index == 9 ? "D" : "a";
                    }
                    // Twenty answers of a at 1 point each plus D on question 10 at 4 points make
                    // 24, with no flag. Changing question 5 from a to c adds 2, giving 26, and the
                    // flag turns to あり.
                    results.Add(dasc.ScoreAsDecimal);
                    results.Add(dasc.Haikai);
                    grid.Rows[4].Cells["cAnswer"].Value = "c";
                    results.Add(dasc.ScoreAsDecimal);
                    results.Add(dasc.Haikai);
                });

                Assert.Equal(new object[] { 24m, "", 26m, "あり" }, results);
                Assert.Equal(new[] { "保存しました。" }, messages);
                var answers = JissekiDataSet.Master.MonsinJisseki.Where(r => r.TaishoushaID == P1 && (int)r["ItemID"] == (int)ID.MonsinDASC).ToList();
                // The save leaves 21 answer rows for P1 in the master, and question 10 is stored
                // in lower case.
                Assert.Equal(21, answers.Count);
                Assert.Equal("d", answers.Single(r => (int)r["QuestionNo"] == 10)["Answer"]);
                // Closing the sheet copied the score and the flag back into the box, with the flag
                // as 1.
                var copied = sheet.GetValues();
                Assert.Equal("26", copied[new JissekiItemKey(ID.MonsinDASC)]);
                Assert.Equal("1", copied[new JissekiItemKey(ID.MonsinDASCHaikai)]);
            }
        }

        /// <summary>Issue 9, 1: a capital or digit answer typed over a filled sheet is counted once.</summary>
        [Fact]
        public void DascTotalCountsCapitalAndDigitAnswersOnce()
        {
            using (var form = PersonForm())
            {
                var box = DascBox(form);
                var totals = new List<decimal>();
                SaveDascSheet(box, (dasc, grid) =>
                {
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        row.Cells["cAnswer"].Value = "a";
                    }
                    // 21 x a (1 point each), then B (2) on question 1 and 3 (3) on question 2
                    grid.Rows[0].Cells["cAnswer"].Value = "B";
                    // Twenty-one answers of a make 21. B on question 1 replaces 1 point with 2,
                    // giving 22, and then 3 on question 2 replaces 1 point with 3, giving 24.
                    totals.Add(dasc.ScoreAsDecimal);
                    grid.Rows[1].Cells["cAnswer"].Value = "3";
                    totals.Add(dasc.ScoreAsDecimal);
                });

                Assert.Equal(new[] { 22m, 24m }, totals);
                // The box receives the last total once the sheet closes.
                Assert.Equal("24", box.GetValues()[new JissekiItemKey(ID.MonsinDASC)]);
            }
        }

        /// <summary>Issue 16, 22: a sheet whose answers cannot be written says so.</summary>
        [Fact]
        public void DascSheetSaysWhenItCannotSave()
        {
            using (var form = PersonForm())
            {
                // a folder where the data file goes
                Directory.CreateDirectory(Path.Combine(dir, "data", Dir.DataFileName));
                // The directory at the data file's path makes the write fail, and ok answers yes,
                // so closing goes ahead after the error.
                var messages = SaveDascSheet(DascBox(form), (dasc, grid) => grid.Rows[0].Cells["cAnswer"].Value = "b", m => true);

                // The error message comes first, then the question about closing with unsaved
                // changes.
                Assert.StartsWith("保存中にエラーが発生しました。", messages[0]);
                Assert.Equal("変更を保存せずに閉じますか？", messages[1]);
            }
        }

        /// <summary>Issue 16, 26: on a sheet scoring 1 and 10, a click on the 10-point answer records and totals 10.</summary>
        [Fact]
        public void SheetTellsTenPointsFromOne()
        {
            var m = MasterDataSet.Master;
            // A temporary question type T10 with one question, whose answers scoring 1 and 10 are
            // added under the same key 99 in the shared master.
            var rows = new[] { m.QuestionsMaster.Rows.Add("T10", 1, "設問1", 99), m.QuestionsAnswerMaster.Rows.Add(99, 1m, "少し"), m.QuestionsAnswerMaster.Rows.Add(99, 10m, "とても") };
            try
            {
                using (var sheet = MonsinEntryForm.GetMonsinEntryForm("T10"))
                {
                    sheet.Show();
                    var grid = All(sheet).OfType<DataGridView>().Single();
                    // A click on the 10-point column's cell in row 0 must record 10, not 1, and
                    // the score must follow.
                    Call(grid, typeof(DataGridView), "OnCellClick", new DataGridViewCellEventArgs(grid.Columns["cAnswer10Pts"].Index, 0));

                    Assert.Equal("10", grid.Rows[0].Cells["cAnswer"].Value);
                    Assert.Equal(10m, sheet.ScoreAsDecimal);
                }
            }
            finally
            {
                foreach (var r in rows)
                {
                    // Removing the rows restores the shipped masters for the tests that follow.
                    r.Table.Rows.Remove(r);
                }
            }
        }

        /// <summary>Issue 16, 4: a selection rule that also names an item of another group opens the form and still applies.</summary>
        [Fact]
        public void SelectionRuleNamingAnotherGroupsItemOpensTheForm()
        {
            var item49 = MasterDataSet.Master.ItemMaster.FindByItemID(49);
            object rule = item49["SelectionEvent"];
            // Item 49's selection rule is replaced for this test and restored in finally. The form
            // must still open and apply the rule, which leaves item 50 disabled.
            item49["SelectionEvent"] = "<あり>E=50+51+12D=<!>E=D=50+51+12";
            try
            {
                using (var form = PersonForm())
                {
                    Assert.False(All(form).OfType<JissekiGroupPanel>().Select(p => p.GetControl(50, 0)).Single(c => c != null).Enabled);
                }
            }
            finally
            {
                item49["SelectionEvent"] = rule;
            }
        }

        /// <summary>Issue 9, 3: after a DASC sheet and the person are saved, closing asks nothing.</summary>
        [Fact]
        public void PersonFormClosesWithoutAskingAfterDascSheetAndSave()
        {
            using (var form = PersonForm())
            {
                var box = DascBox(form);
                SaveDascSheet(box, (dasc, grid) => grid.Rows[0].Cells["cAnswer"].Value = "b");
                // focus leaving the DASC box, as the clicks on 保存 and on 閉じる do
                Action left = () => All(form).OfType<JissekiGroupPanel>().Single(p => p.Contains(box)).OnValueControlValidated(box);
                // Validation is fired before the save and again before the close, with ok
                // answering yes, so any question asked would show up in messages.
                var messages = Run(() =>
                {
                    left();
                    Click(form, "SaveButton");
                    left();
                    form.Close();
                }, ok: m => true);

                Assert.Equal(new[] { "保存しました。" }, messages);
            }
        }

        /// <summary>P1, P2: year 2024 (P1 handed over); P3: 2025; P4: another team, 2024.</summary>
        static void AddPeople()
        {
            // Each person gets a year under item 701 and a number under item 12, and each
            // person-list row is refreshed. P1 alone then gets item 49 and is refreshed once more.
            var j = JissekiDataSet.Master.Jisseki;
            foreach (var p in new[] { new[] { P1, "2024", "80" }, new[] { P2, "2024", "70" }, new[] { P3, "2025", "90" }, new[] { P4, "2024", "60" } })
            {
                JissekiDataSet.SetJissekiValue(j, p[0], 701, 0, p[1]);
                JissekiDataSet.SetJissekiValue(j, p[0], 12, 0, p[2]);
                JissekiDataSet.GetTaishoushaRow(j, p[0]);
            }
            JissekiDataSet.SetJissekiValue(j, P1, 49, 0, "あり");
            JissekiDataSet.GetTaishoushaRow(j, P1);
        }

        /// <summary>The non-empty texts of the report row whose item name is itemName.</summary>
        static List<string> ReportRow(TeamSoukatu form, string itemName)
        {
            var grid = Field<ASSJKDataGridView>(form, "assjkDataGridView1");
            // Takes the first row holding itemName in any cell and returns its non-empty texts
            // from left to right.
            var row = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => (c.FormattedValue as string) == itemName));
            return row.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue as string).Where(s => !string.IsNullOrEmpty(s)).ToList();
        }

        static string After(List<string> row, string label)
        {
            // LastIndexOf is used because a label can repeat the item name, as 対象者数 does, and the
            // value follows the label's last occurrence.
            return row[row.LastIndexOf(label) + 1];
        }

        [Fact]
        public void TeamIndicatorsCountThePeopleEntered()
        {
            AddPeople();
            using (var form = new TeamSoukatu())
            {
                form.Show();
                Assert.Empty(Run(() => Click(form, "shuukeiButton")));

                // All four persons, P4 included, are counted. 2024 holds P1, P2 and P4, and 2025
                // holds P3.
                Assert.Equal("4", After(ReportRow(form, "対象者数"), "対象者数"));
                var years = ReportRow(form, "対象年度");
                Assert.Equal("3", After(years, "2024年度"));
                Assert.Equal("1", After(years, "2025年度"));
                var ages = ReportRow(form, "年齢");
                // The item 12 values 60, 70 and 80 land one in each of these three brackets; 90 is
                // not checked.
                Assert.Equal("1", After(ages, "64歳以下"));
                Assert.Equal("1", After(ages, "65-74歳"));
                Assert.Equal("1", After(ages, "75-84歳"));
                // Only P1 has item 49 set.
                Assert.Equal("1", After(ReportRow(form, "引継ありの人数"), "値あり件数"));
            }
        }

        /// <summary>Issue 18, 6: a population filter of two items keeps the people holding both.</summary>
        [Fact]
        public void TeamIndicatorsDaysAverageOverAFilterOfTwoItems()
        {
            AddPeople();
            var j = JissekiDataSet.Master.Jisseki;
            // P1 and P2 handed over; P1 man, 10 days; P2 woman, 20 days
            JissekiDataSet.SetJissekiValue(j, P2, 49, 0, "あり");
            foreach (var p in new[] { new[] { P1, "男", "2024/04/11" }, new[] { P2, "女", "2024/04/21" } })
            {
                JissekiDataSet.SetJissekiValue(j, p[0], 11, 0, p[1]);
                JissekiDataSet.SetJissekiValue(j, p[0], 13, 0, "2024/04/01");
                JissekiDataSet.SetJissekiValue(j, p[0], 20, 0, p[2]);
            }
            // The filter of report item 18 is set to require two items at once. It is restored
            // with AcceptChanges so the row is not left modified.
            var row = MasterDataSet.Master.TeamReportMaster.Single(r => r.ItemID == 18);
            object shipped = row["PopulationFilter"];
            row["PopulationFilter"] = "#49=あり#11=女";
            try
            {
                using (var form = new TeamSoukatu())
                {
                    form.Show();
                    Assert.Empty(Run(() => Click(form, "shuukeiButton")));
                    // Only P2 passes both parts: 1 to 21 April is 20 days over one person, 20.
                    // Keeping either part alone would also take P1's 10 days and give 15.
                    Assert.Equal("20", After(ReportRow(form, "把握からアセスメントまで"), "日数合計÷対象者数"));
                }
            }
            finally
            {
                row["PopulationFilter"] = shipped;
                row.AcceptChanges();
            }
        }

        static IEnumerable<ListViewItem> Items(Form f, string list)
        {
            // The checked list wraps a ListView named listView1, whose items carry the check
            // state.
            return Field<ListView>(Field<CheckedListViewEx>(f, list), "listView1").Items.Cast<ListViewItem>();
        }

        [Fact]
        public void PersonFilterKeepsAndDropsThePeople()
        {
            AddPeople();
            using (var form = new TeamSoukatu())
            {
                form.Show();
                string caption = null;
                Assert.Empty(Run(() => Click(form, "taishoushaFilterButton"), Later(f =>
                {
                    // Year 2024 and team 01 keep P1 and P2, since P3 is from 2025 and P4 from team
                    // 02.
                    Items(f, "nendoList").Single(i => i.Text == "2024").Checked = true;
                    Items(f, "teamList").Single(i => i.Text == "01").Checked = true;
                    caption = f.Text;
                    All(f).OfType<Button>().Single(b => b.Text == "設定").PerformClick();
                })));

                // The caption, read before 設定 is pressed, already counts the persons the current
                // checks select.
                Assert.StartsWith("年度・チーム選択 (対象者:2人)", caption);
                Assert.Equal(new[] { P1, P2 }, form.shuukeiTaishoushaFilter.GetTaishoushaIDList().OrderBy(x => x));
                Assert.Empty(Run(() => Click(form, "shuukeiButton")));
                Assert.Equal("2", After(ReportRow(form, "対象者数"), "対象者数"));

                // Opened again, the dialog shows the checks it was given, one line per team;
                // handed-over persons only leaves P1.
                List<string> years = null, teams = null;
                Run(() => Click(form, "taishoushaFilterButton"), Later(f =>
                {
                    years = Items(f, "nendoList").Where(i => i.Checked).Select(i => i.Text).ToList();
                    // A leading + marks a checked team, and each team is listed once.
                    teams = Items(f, "teamList").Select(i => (i.Checked ? "+" : "") + i.Text).ToList();
                    Field<CheckBoxEx>(f, "shuuryoushaOnlyCheck").Checked = true;
                    All(f).OfType<Button>().Single(b => b.Text == "設定").PerformClick();
                }));

                Assert.Equal(new[] { "2024" }, years);
                Assert.Equal(new[] { "+01", "02" }, teams);
                // With shuuryoushaOnlyCheck also checked, only P1 remains.
                Assert.Equal(new[] { P1 }, form.shuukeiTaishoushaFilter.GetTaishoushaIDList());
            }
        }
    }
}
