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
    public class TeamAndImportJobTests : IDisposable
    {
        const string Terminal = "13101012";
        const string P1 = Terminal + "-000001";
        const string P2 = Terminal + "-000002";

        readonly string dir = NewMachine();

        public TeamAndImportJobTests()
        {
            SettingDataSet.AreaID = Terminal;
            SettingDataSet.Nendo = 2024;
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        static IEnumerable<Control> All(Control c)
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
        static Action<Form> Later(Action<Form> action)
        {
            return f => f.BeginInvoke(action, f);
        }

        /// <summary>Answers a file dialog (Mono's own form) with the given path.</summary>
        static void ChooseFile(Form dialog, string path)
        {
            var owner = TeamAndImportJobTests.dialog(dialog);
            Func<string, object> field = name => typeof(FileDialog).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            ((ComboBox)field("fileNameComboBox")).Text = path;
            ((Button)field("openSaveButton")).PerformClick();
        }

        /// <summary>The common dialog (print or file dialog) a Mono dialog form belongs to.</summary>
        static object dialog(Form f)
        {
            return f.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        static JissekiDataSet Load(string areaID, string file)
        {
            var ds = new JissekiDataSet();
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
            j.AddJissekiRow(p1, (int)ID.HoumonShoyouJikan, 0, "60");
            j.AddJissekiRow(p1, (int)ID.HoumonTantouShokushu, 0, "保健師");
            j.AddJissekiRow(p1, (int)ID.KaigiShoyouJikan, 0, "30");
            j.AddJissekiRow(p1, (int)ID.TankaNendo, 0, 2024.ToGengouNendo());
            j.AddJissekiRow(p2, 12, 0, "75");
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
                    hiyou.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "保健師").Cells[1].Value = 4000m;
                    Field<IntegerTextBox>(form, "KaigiHeikinHiyouBox").Text = "3000";
                    var geppou = Field<DataGridView>(form, "geppouGrid");
                    geppou.Rows[2].Cells[1].Value = "20";   // 活動日数, April
                    geppou.Rows[3].Cells[1].Value = "40";   // 訪問件数, April
                    Click(form, "saveButton");
                    form.Close();
                }), m => m.Contains("費用を再計算します"));

                Assert.Equal(new[] { "チームID=" + Terminal + "、単価基準=" + 2024.ToGengouNendo() + " の対象者1名の費用を再計算します。", "保存しました。" }, messages);
            }

            var saved = Load(Terminal, Path.Combine(dir, "data", Dir.DataFileName)).Jisseki;
            const string team = Terminal + "-チーム";
            Assert.Equal("4000", JissekiDataSet.GetJissekiValue(saved, team, MasterDataSet.GetItemID("チーム費用", "保健師"), 2024));
            Assert.Equal("3000", JissekiDataSet.GetJissekiValue(saved, team, ID.TeamHiyouHeikin, 2024));
            Assert.Equal("20", JissekiDataSet.GetJissekiValue(saved, team, MasterDataSet.GetItemID("チーム月次", "活動日数"), 202404));
            Assert.Equal("40", JissekiDataSet.GetJissekiValue(saved, team, MasterDataSet.GetItemID("チーム月次", "訪問件数"), 202404));
            // 60 min at 4000 yen/h + 30 min at 3000 yen/h
            Assert.Equal("5,500.0", JissekiDataSet.GetJissekiValue(saved, P1, ID.Hiyou, 0));
            Assert.Null(JissekiDataSet.GetJissekiValue(saved, P2, ID.Hiyou, 0));

            // Opened again, the page shows what was saved.
            using (var form = new TeamJouhou())
            {
                form.Show();
                Assert.Equal("3,000", Field<IntegerTextBox>(form, "KaigiHeikinHiyouBox").Text);
                var geppou = Field<DataGridView>(form, "geppouGrid");
                Assert.Equal("20", geppou.Rows[2].Cells[1].FormattedValue);
                Assert.Equal("2", geppou.Rows[5].Cells[1].FormattedValue);
            }
        }

        [Fact]
        public void TeamIndicatorsArePrintedAndSaved()
        {
            AddPeople(P1, P2);
            string file = Path.Combine(dir, "shihyo.csv");
            using (var form = new TeamSoukatu())
            {
                form.Show();
                Assert.Empty(Run(() => Click(form, "shuukeiButton")));

                // 印刷: the preview, then the print dialog's OK sends the pages to the default printer.
                var doc = Field<PrintDocument>(form, "printDocument1");
                int printed = 0;
                string printer = null;
                doc.EndPrint += (s, e) => { if (!doc.PrintController.IsPreview) { printed++; printer = doc.PrinterSettings.PrinterName; } };
                Assert.Empty(Run(() => Click(form, "printButton"), f =>
                {
                    if (f is PreviewForm)
                    {
                        f.BeginInvoke((Action)(() => { Click(f, "printButton"); f.Close(); }));
                    }
                    else
                    {
                        f.BeginInvoke((Action)(() => Field<Button>(dialog(f), "accept_button").PerformClick()));
                    }
                }));
                Assert.Equal(1, printed);
                Assert.Equal(new PrinterSettings().PrinterName, printer);

                // ファイル保存
                Assert.Equal(new[] { "チームデータを " + file + " に保存しました。" }, Run(() => Click(form, "saveButton"), Later(f => ChooseFile(f, file))));
            }
            var lines = File.ReadAllLines(file, CSV.SJISEncoding);
            Assert.Contains(lines, l => l.Contains("\"対象者数\",\"2\""));
        }
    }
}
