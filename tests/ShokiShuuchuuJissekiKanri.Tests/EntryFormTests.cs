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
using ID = fensaRex.ShokiShuuchuuJissekiKanri.Data.JissekiDataSet.JissekiItemID;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// 入力画面・問診票・チーム指標・対象者絞込を、プログラムと同じ開き方で操作する。
    /// マスタは同梱のCSV、データフォルダは一時フォルダ。メッセージボックスは Dialogs が答えて閉じる。
    /// </summary>
    [Collection("static data")]
    public class EntryFormTests : IDisposable
    {
        const string Area = "13101011";
        const string P1 = Area + "-000001";
        const string P2 = Area + "-000002";
        const string P3 = Area + "-000003";
        const string P4 = "13101021-000001";
        readonly string tmp;

        public EntryFormTests()
        {
            tmp = Path.Combine(Path.GetTempPath(), "sjk-forms-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", tmp);
            Dir.JissekiDataDirectory = tmp;
            SettingDataSet.AreaID = Area;
            SettingDataSet.Nendo = 2024;
            JissekiDataSet.Master = new JissekiDataSet();
        }

        public void Dispose()
        {
            JissekiDataSet.Master = new JissekiDataSet();
            Directory.Delete(tmp, true);
        }

        [Fact]
        public void PersonFormSavesWhatIsEntered()
        {
            using (var dialogs = new Dialogs())
            using (var form = new TaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.AddNew, P1))
            {
                form.Show();
                Ui.WaitFor(() => Ui.All(form).OfType<KaigiPanel>().Any());
                var panels = Ui.All(form).OfType<JissekiGroupPanel>().ToList();
                Func<int, Control> item = id => panels.Select(p => p.GetControl(id, 0)).First(c => c != null);
                item(12).Text = "80";
                item(11).Text = "女";
                var visit = Ui.All(form).OfType<HoumonPanel>().Single(p => p.ItemSubNo == 0);
                visit.GetControl((int)ID.HoumonHiduke).Text = "2024/05/01";
                visit.GetControl((int)ID.HoumonShoyouJikan).Text = "60";
                visit.GetControl((int)ID.HoumonTantouShokushu).Text = "保健師";
                Ui.All(form).OfType<KaigiPanel>().Single(p => p.ItemSubNo == 0).GetControl((int)ID.KaigiShoyouJikan).Text = "30";

                // 未保存の新規対象者: 確認でキャンセルすると閉じない
                dialogs.Answer = DialogResult.Cancel;
                form.Close();
                Assert.Equal(new[] { "新規対象者を保存せずに閉じますか？" }, dialogs.Messages);
                Assert.True(form.Visible);

                dialogs.Answer = DialogResult.OK;
                Ui.All(form).OfType<Button>().Single(b => b.Text == "保存").PerformClick();
                Assert.Contains("保存しました。", dialogs.Messages);
                form.Close();
                Assert.False(form.Visible);
                Assert.Equal(2, dialogs.Messages.Count);
            }

            var saved = new JissekiDataSet();
            Assert.True(JissekiDataSet.LoadJisseki(Area, saved, Path.Combine(tmp, Dir.DataFileName)));
            Func<int, int, string> value = (id, subNo) => JissekiDataSet.GetJissekiValue(saved.Jisseki, P1, id, subNo);
            Assert.Equal("80", value(12, 0));
            Assert.Equal("女", value(11, 0));
            Assert.Equal("R06.05.01", value((int)ID.HoumonHiduke, 0));
            Assert.Equal("60", value((int)ID.HoumonShoyouJikan, 0));
            Assert.Equal("保健師", value((int)ID.HoumonTantouShokushu, 0));
            Assert.Equal("30", value((int)ID.KaigiShoyouJikan, 0));
            Assert.Equal("TRUE", value((int)ID.ShuukeiTaishousha, 0));
            Assert.NotNull(value((int)ID.Created, 0));
            Assert.Equal(P1, JissekiDataSet.Master.Taishousha.Single().TaishoushaID);
        }

        [Fact]
        public void DascSheetGivesScoreAndWanderingFlag()
        {
            JissekiDataSet.Master.Jisseki.AddJissekiRow(P1, 12, 0, "80");
            JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, P1);
            using (var dialogs = new Dialogs())
            using (var form = new TaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.Edit, P1))
            {
                form.Show();
                Ui.WaitFor(() => Ui.All(form).OfType<QuestionsPanel>().Any());
                var sheet = Ui.All(form).OfType<JissekiGroupPanel>().Select(p => p.GetControl((int)ID.MonsinDASC, 0)).OfType<QuestionsPanel>().Single();
                decimal score = 0, scoreWithoutWandering = 0;
                string haikai = null, haikaiWithout = null;
                dialogs.When<MonsinDASCEntryForm>(f =>
                {
                    var grid = Ui.All(f).OfType<DataGridView>().Single();
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        // 設問5は c (3点)、設問10は D (4点、主コード d に直る)、他は a (1点)
                        row.Cells["cAnswer"].Value = row.Index == 4 ? "c" : row.Index == 9 ? "D" : "a";
                    }
                    Ui.All(f).OfType<Button>().Single(b => b.Text == "アセスメント保存").PerformClick();
                    score = f.ScoreAsDecimal;
                    haikai = f.Haikai;
                    grid.Rows[4].Cells["cAnswer"].Value = "a";
                    scoreWithoutWandering = f.ScoreAsDecimal;
                    haikaiWithout = f.Haikai;
                    f.Close();
                });
                Ui.All(sheet).OfType<Button>().Single(b => b.Name == "DetailButton").PerformClick();

                Assert.Equal(19 + 3 + 4, score);
                Assert.Equal("あり", haikai);
                Assert.Equal(24, scoreWithoutWandering);
                Assert.Equal("", haikaiWithout);
                // 保存後の変更は閉じるときに確認される
                Assert.Equal(new[] { "保存しました。", "変更を保存せずに閉じますか？" }, dialogs.Messages);
                var answers = JissekiDataSet.Master.MonsinJisseki.Where(r => r.TaishoushaID == P1 && (int)r["ItemID"] == (int)ID.MonsinDASC).ToList();
                Assert.Equal(21, answers.Count);
                Assert.Equal("d", answers.Single(r => (int)r["QuestionNo"] == 10)["Answer"]);
                var copied = sheet.GetValues();
                Assert.Equal("26", copied[new JissekiItemKey(ID.MonsinDASC)]);
                Assert.Equal("1", copied[new JissekiItemKey(ID.MonsinDASCHaikai)]);
            }
        }

        /// <summary>P1, P2: 2024年度 (P1は引継あり)、P3: 2025年度、P4: 別のチームで2024年度</summary>
        static void AddPeople()
        {
            var j = JissekiDataSet.Master.Jisseki;
            foreach (var p in new[] { new[] { P1, "2024", "80" }, new[] { P2, "2024", "70" }, new[] { P3, "2025", "90" }, new[] { P4, "2024", "60" } })
            {
                JissekiDataSet.SetJissekiValue(j, p[0], 701, 0, p[1]);
                JissekiDataSet.SetJissekiValue(j, p[0], 12, 0, p[2]);
            }
            JissekiDataSet.SetJissekiValue(j, P1, 49, 0, "あり");
            foreach (var p in new[] { P1, P2, P3, P4 })
            {
                JissekiDataSet.GetTaishoushaRow(j, p);
            }
        }

        /// <summary>集計表の行（項目名の行）の、空でない表示値</summary>
        static List<string> ReportRow(Form form, string itemName)
        {
            var grid = Ui.All(form).OfType<DataGridView>().Single();
            var row = grid.Rows.Cast<DataGridViewRow>().First(r => r.Cells.Cast<DataGridViewCell>().Any(c => (c.FormattedValue as string) == itemName));
            return row.Cells.Cast<DataGridViewCell>().Select(c => c.FormattedValue as string).Where(s => !string.IsNullOrEmpty(s)).ToList();
        }

        static string After(List<string> row, string label)
        {
            return row[row.LastIndexOf(label) + 1];
        }

        [Fact]
        public void TeamIndicatorsCountThePeopleEntered()
        {
            AddPeople();
            using (var dialogs = new Dialogs())
            using (var form = new TeamSoukatu())
            {
                form.Show();
                Ui.All(form).OfType<Button>().Single(b => b.Text == "集計").PerformClick();

                Assert.Empty(dialogs.Messages);
                Assert.Equal("4", After(ReportRow(form, "対象者数"), "対象者数"));
                var years = ReportRow(form, "対象年度");
                Assert.Equal("3", After(years, "2024年度"));
                Assert.Equal("1", After(years, "2025年度"));
                var ages = ReportRow(form, "年齢");
                Assert.Equal("1", After(ages, "64歳以下"));
                Assert.Equal("1", After(ages, "65-74歳"));
                Assert.Equal("1", After(ages, "75-84歳"));
                Assert.Equal("1", After(ReportRow(form, "引継ありの人数"), "値あり件数"));
            }
        }

        [Fact]
        public void PersonFilterKeepsAndDropsThePeople()
        {
            AddPeople();
            using (var dialogs = new Dialogs())
            using (var form = new TeamSoukatu())
            {
                form.Show();
                var filterButton = Ui.All(form).OfType<Button>().Single(b => b.Text == "対象者絞込");
                string caption = null;
                dialogs.When<TaishoushaSiborikomiForm>(f =>
                {
                    Ui.Check(f, "nendoList", "2024");
                    Ui.Check(f, "teamList", "01");
                    caption = f.Text;
                    Ui.All(f).OfType<Button>().Single(b => b.Text == "設定").PerformClick();
                });
                filterButton.PerformClick();

                Assert.StartsWith("年度・チーム選択 (対象者:2人)", caption);
                Assert.Equal(new[] { P1, P2 }, form.shuukeiTaishoushaFilter.GetTaishoushaIDList().OrderBy(x => x));
                Ui.All(form).OfType<Button>().Single(b => b.Text == "集計").PerformClick();
                Assert.Equal("2", After(ReportRow(form, "対象者数"), "対象者数"));

                // 開き直すと前回の条件がチェックされている。引継ありのみにすると P1 だけ
                List<string> checkedYears = null, teams = null;
                dialogs.When<TaishoushaSiborikomiForm>(f =>
                {
                    checkedYears = Ui.Items(f, "nendoList").Where(i => i.Checked).Select(i => i.Text).ToList();
                    teams = Ui.Items(f, "teamList").Select(i => (i.Checked ? "+" : "") + i.Text).ToList();
                    Ui.All(f).OfType<CheckBox>().Single(c => c.Text == "引継ありの者のみ対象").Checked = true;
                    Ui.All(f).OfType<Button>().Single(b => b.Text == "設定").PerformClick();
                });
                filterButton.PerformClick();

                Assert.Equal(new[] { "2024" }, checkedYears);
                Assert.Equal(new[] { "+01", "02" }, teams);
                Assert.Equal(new[] { P1 }, form.shuukeiTaishoushaFilter.GetTaishoushaIDList());
                Assert.Empty(dialogs.Messages);
            }
        }
    }

    static class Ui
    {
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

        /// <summary>画面の処理が進むまでメッセージを処理する</summary>
        public static void WaitFor(Func<bool> done)
        {
            var until = DateTime.Now.AddSeconds(30);
            while (!done() && DateTime.Now < until)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            Assert.True(done());
        }

        public static IEnumerable<ListViewItem> Items(Form f, string listName)
        {
            return All(f).Single(c => c.Name == listName).Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>();
        }

        /// <summary>一覧の項目のチェックボックスをクリックする</summary>
        public static void Check(Form f, string listName, string key)
        {
            Items(f, listName).Single(i => i.Text == key).Checked = true;
        }
    }

    /// <summary>
    /// 開いたモーダル画面を操作し、メッセージボックスには Answer で答えて閉じる（テストが止まらないように）。
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        readonly Timer timer = new Timer { Interval = 50 };
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly List<KeyValuePair<Type, Action<Form>>> actions = new List<KeyValuePair<Type, Action<Form>>>();
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        readonly List<Exception> errors = new List<Exception>();

        public Dialogs()
        {
            timer.Tick += Tick;
            timer.Start();
            Application.ThreadException += OnThreadException;
        }

        void OnThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            errors.Add(e.Exception);
        }

        public void When<T>(Action<T> action) where T : Form
        {
            actions.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => action((T)f)));
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || seen.Contains(f))
                {
                    continue;
                }
                if (f.GetType().Name == "MessageBoxForm")
                {
                    seen.Add(f);
                    var text = f.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                    Messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    var answer = Answer;
                    f.BeginInvoke(new Action(() =>
                    {
                        var button = Ui.All(f).OfType<Button>().FirstOrDefault(b => b.DialogResult == answer || b.Text == answer.ToString());
                        if (button != null)
                        {
                            button.PerformClick();
                        }
                        else
                        {
                            f.Close();
                        }
                    }));
                    continue;
                }
                var pending = actions.FirstOrDefault(a => a.Key == f.GetType());
                if (pending.Value != null)
                {
                    seen.Add(f);
                    actions.Remove(pending);
                    var form = f;
                    f.BeginInvoke(new Action(() =>
                    {
                        try
                        {
                            pending.Value(form);
                        }
                        catch (Exception ex)
                        {
                            errors.Add(ex);
                        }
                        finally
                        {
                            if (form.Visible)
                            {
                                form.Close();
                            }
                        }
                    }));
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            Application.ThreadException -= OnThreadException;
            if (errors.Count > 0)
            {
                throw new AggregateException(errors);
            }
        }
    }
}
