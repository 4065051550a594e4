/*
 * Exercises the data layer against real files: saving and reloading person records, rebuilding the
 * person list from record rows, aggregation flag texts, deleting a person's rows, cost
 * calculation, and saving settings with a password hash. xUnit creates a new instance for each
 * test. The constructor therefore gives each test a fresh temporary folder, a fixed area ID,
 * fiscal year 2019 and an empty master data set. Dispose resets the master and deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.common.Hiyou;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using Xunit;
using ID = fensaRex.ShokiShuuchuuJissekiKanri.Data.JissekiDataSet.JissekiItemID;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    /// <summary>
    /// 実績データの保存・読込、対象者一覧、集計対象フラグ、値の設定・削除、費用計算。
    /// データフォルダと設定フォルダは一時フォルダ。
    /// </summary>
    [Collection("static data")]
    public class DataLayerTests : IDisposable
    {
        /// <summary>
        /// A terminal-level ID ending in 1. Person IDs add a hyphen and 6 digits, and Team is the
        /// team-information row ID for that terminal.
        /// </summary>
        const string Area = "13101011";
        const string P1 = Area + "-000001";
        const string P2 = Area + "-000002";
        const string Team = Area + "-チーム";
        readonly string tmp;

        public DataLayerTests()
        {
            tmp = Path.Combine(Path.GetTempPath(), "sjk-data-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(tmp);
            // The config home and the data directory both point into tmp, so Dispose's recursive
            // delete removes whatever the test saved there.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", tmp);
            Dir.JissekiDataDirectory = tmp;
            SettingDataSet.AreaID = Area;
            SettingDataSet.Nendo = 2019;
            // Replaced before each test, so rows added by one test never reach another.
            JissekiDataSet.Master = new JissekiDataSet();
        }

        public void Dispose()
        {
            JissekiDataSet.Master = new JissekiDataSet();
            Directory.Delete(tmp, true);
        }

        [Fact]
        public void SavedDataOpensOnlyWithTheRightID()
        {
            var ds = JissekiDataSet.Master;
            ds.Jisseki.AddJissekiRow(P1, (int)ID.Memo, 0, "メモ");
            ds.Jisseki.AddJissekiRow(P1, (int)ID.HoumonShoyouJikan, 2, "30");
            ds.MonsinJisseki.AddMonsinJissekiRow(P1, (int)ID.MonsinDASC, 0, 5, "3");
            // Builds a person-list row for P1, which the reload below must not bring back.
            JissekiDataSet.GetTaishoushaRow(ds.Jisseki, P1);
            JissekiDataSet.SaveJisseki();
            var file = Path.Combine(tmp, Dir.DataFileName);

            var loaded = new JissekiDataSet();
            // Loading needs the same area ID the file was saved with, and values come back as
            // stored text.
            Assert.True(JissekiDataSet.LoadJisseki(Area, loaded, file));
            Assert.Equal("30", JissekiDataSet.GetJissekiValue(loaded.Jisseki, P1, ID.HoumonShoyouJikan, 2));
            Assert.Equal("メモ", JissekiDataSet.GetJissekiValue(loaded.Jisseki, P1, ID.Memo, 0));
            Assert.Equal("3", loaded.MonsinJisseki[0]["Answer"]);
            Assert.Equal(0, loaded.Taishousha.Count);

            var wrong = new JissekiDataSet();
            // A different area ID fails and leaves the target tables empty, not partly filled.
            Assert.False(JissekiDataSet.LoadJisseki("13101012", wrong, file));
            Assert.Equal(0, wrong.Jisseki.Count);

            var bytes = File.ReadAllBytes(file);
            // Cutting off the last 20 bytes, and then emptying the file, must each make loading
            // return false.
            File.WriteAllBytes(file, bytes.Take(bytes.Length - 20).ToArray());
            Assert.False(JissekiDataSet.LoadJisseki(Area, new JissekiDataSet(), file));
            File.WriteAllBytes(file, new byte[0]);
            Assert.False(JissekiDataSet.LoadJisseki(Area, new JissekiDataSet(), file));
        }

        [Fact]
        public void PersonListIsBuiltFromJissekiRows()
        {
            var jt = JissekiDataSet.Master.Jisseki;
            // P1 gets flag FALSE, a non-empty old ID, item 49 and a memo; P2 gets flag TRUE and an
            // empty old ID. The team row must not become a person.
            jt.AddJissekiRow(P1, (int)ID.Created, 0, "2019/04/05 10:20:30");
            jt.AddJissekiRow(P1, (int)ID.ShuukeiTaishousha, 0, "FALSE");
            jt.AddJissekiRow(P1, (int)ID.OldTaishoushaID, 0, "1310101-12");
            jt.AddJissekiRow(P1, 49, 0, "あり");
            jt.AddJissekiRow(P1, (int)ID.Memo, 0, "メモ");
            jt.AddJissekiRow(P2, (int)ID.ShuukeiTaishousha, 0, "TRUE");
            jt.AddJissekiRow(P2, (int)ID.OldTaishoushaID, 0, "");
            jt.AddJissekiRow(Team, 4001, 2019, "3000");
            JissekiDataSet.SaveJisseki();

            JissekiDataSet.Master = new JissekiDataSet();
            var messages = new List<string>();
            JissekiDataSet.Master.DataLoadingStatusChanged += (s, e) => messages.Add(e.Message);
            // InitMaster loads the saved file into the new master, raising status messages, and
            // builds the person list from the record rows.
            JissekiDataSet.InitMaster();
            var tt = JissekiDataSet.Master.Taishousha;

            Assert.NotEmpty(messages);
            Assert.Equal(new[] { P1, P2 }, tt.Select(x => x.TaishoushaID).OrderBy(x => x));
            var r1 = tt.FindByTaishoushaID(P1);
            // The flag text is normalized, FALSE to 0 and TRUE to 1. Fukusuukai follows the old
            // ID: TRUE where it is non-empty, FALSE where it is empty. P1 is Closed and P2 is not,
            // and P1's Created text is parsed into the Create_ts date.
            Assert.Equal("0", r1.ShuukeiTaishousha);
            Assert.Equal("TRUE", r1.Fukusuukai);
            Assert.True(r1.Closed);
            Assert.Equal("メモ", r1.TaishoushaMemo);
            Assert.Equal(new DateTime(2019, 4, 5, 10, 20, 30), r1["Create_ts"]);
            var r2 = tt.FindByTaishoushaID(P2);
            Assert.Equal("1", r2.ShuukeiTaishousha);
            Assert.Equal("FALSE", r2.Fukusuukai);
            Assert.False(r2.Closed);
            // P2 has no memo row, so its memo stays null rather than empty.
            Assert.True(r2.IsTaishoushaMemoNull());
            Assert.Equal(new List<string> { P2 }, JissekiDataSet.GetTaishoushaIDList(false));
            Assert.Empty(JissekiDataSet.GetTaishoushaIDList(true));

            // 保存後の一覧の更新：新しい対象者は追加、既存の対象者は更新
            var p3 = Area + "-000003";
            JissekiDataSet.Master.Jisseki.AddJissekiRow(p3, (int)ID.Memo, 0, "新規");
            // GetTaishoushaRow adds a row for a new person and refreshes an existing one from its
            // current record rows, so the count grows only by p3.
            JissekiDataSet.SetJissekiValue(JissekiDataSet.Master.Jisseki, P1, ID.ShuukeiTaishousha, 0, "1");
            JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, p3);
            JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, P1);
            Assert.Equal("新規", tt.FindByTaishoushaID(p3).TaishoushaMemo);
            Assert.Equal("1", tt.FindByTaishoushaID(P1).ShuukeiTaishousha);
            Assert.Equal(3, tt.Count);
        }

        [Fact]
        public void AggregationFlagValues()
        {
            // No flag value at all counts as included. 1 and TRUE are included and 0 is not, while
            // the mixed-case False is not a flag value; false is written as 0.
            Assert.True(JissekiDataSet.IsShuukeiTaishou(null));
            Assert.True(JissekiDataSet.IsShuukeiTaishou("1"));
            Assert.True(JissekiDataSet.IsShuukeiTaishou("TRUE"));
            Assert.False(JissekiDataSet.IsShuukeiTaishou("0"));
            Assert.False(JissekiDataSet.IsShuukeiTaishoushaValue("False"));
            Assert.Equal("0", JissekiDataSet.GetShuukeiTaishoushaValue(false));

            var jt = JissekiDataSet.Master.Jisseki;
            // Setting the flag twice rewrites one row, with 0 and then 1, rather than adding a
            // second row.
            JissekiDataSet.SetShuukeiTaishou(jt, P1, false);
            Assert.Equal("0", JissekiDataSet.GetJissekiValue(jt, P1, ID.ShuukeiTaishousha, 0));
            JissekiDataSet.SetShuukeiTaishou(jt, P1, true);
            Assert.Equal("1", JissekiDataSet.GetJissekiValue(jt, P1, ID.ShuukeiTaishousha, 0));
            Assert.Equal(1, jt.Count);
        }

        [Fact]
        public void SaveOfAPersonReplacesRowsAndReportsCreated()
        {
            var jt = JissekiDataSet.Master.Jisseki;
            Assert.Null(JissekiDataSet.GetJissekiValue(jt, P1, ID.Memo, 0));
            var keep = new List<ID> { ID.Created, ID.Memo };
            var report = new List<ID> { ID.Created };
            // With no rows to delete, nothing is reported.
            Assert.Empty(JissekiDataSet.DeleteJisseki(jt, P1, null, keep, report));

            JissekiDataSet.SetJissekiValue(jt, P1, ID.Created, "2019/04/01 09:00:00");
            JissekiDataSet.SetJissekiValue(jt, P1, ID.Memo, 0, "メモ");
            jt.AddJissekiRow(P1, (int)ID.HoumonShoyouJikan, 1, "30");
            jt.AddJissekiRow(P2, (int)ID.HoumonShoyouJikan, 1, "40");
            // AcceptChanges marks the rows unchanged, so a plain Delete would only mark them. The
            // re-add below then shows they were taken out of the table.
            jt.AcceptChanges();

            // Rows of items in keep survive, and of those, the items in report that held a value
            // are returned, here Created. The other P1 rows go, and P2's rows are untouched.
            Assert.Equal(new List<ID> { ID.Created }, JissekiDataSet.DeleteJisseki(jt, P1, null, keep, report));
            Assert.Null(JissekiDataSet.GetJissekiValue(jt, P1, ID.HoumonShoyouJikan, 1));
            Assert.Equal("メモ", JissekiDataSet.GetJissekiValue(jt, P1, ID.Memo, 0));
            Assert.Equal("40", JissekiDataSet.GetJissekiValue(jt, P2, ID.HoumonShoyouJikan, 1));
            // 同じキーをすぐ追加できる（行は物理的に取り除かれている）
            jt.AddJissekiRow(P1, (int)ID.HoumonShoyouJikan, 1, "45");

            jt.AddJissekiRow(Team, 4001, 2019, "3000");
            jt.AddJissekiRow(Team, 4001, 2018, "2000");
            jt.AcceptChanges();
            // Deleting the team row for year 2019 removes only that year's rows: the 2018 value
            // stays and the 2019 key can be added again.
            JissekiDataSet.DeleteJisseki(Team, 2019);
            Assert.Null(JissekiDataSet.GetJissekiValue(jt, Team, ID.TeamHiyouHeikin, 2019));
            Assert.Equal("2000", JissekiDataSet.GetJissekiValue(jt, Team, 4001, 2018));
            jt.AddJissekiRow(Team, 4001, 2019, "3500");
        }

        [Fact]
        public void CostOfVisitsAndMeetings()
        {
            var im = MasterDataSet.Master.ItemMaster;
            // Uses the first job type of the チーム費用 group, or adds one with item ID 9001 when the
            // master has none.
            var shokushu = im.Where(x => !x.IsItemGroupNull() && x.ItemGroup == "チーム費用").Select(x => x.ItemName).FirstOrDefault();
            if (shokushu == null)
            {
                shokushu = "看護師";
                var r = im.NewRow();
                r["ItemID"] = 9001;
                r["ItemGroup"] = "チーム費用";
                r["ItemName"] = shokushu;
                im.Rows.Add(r);
            }
            var jt = JissekiDataSet.Master.Jisseki;
            // The 2019 rates are 4000 for the job type and 3000 under item 4001. P1 has visits of
            // 30 and 45 minutes with that job type, the second through the second job item at
            // sub-number 2, plus a 60-minute meeting. P2's visit has no job type.
            jt.AddJissekiRow(Team, MasterDataSet.GetItemID("チーム費用", shokushu), 2019, "4000");
            jt.AddJissekiRow(Team, 4001, 2019, "3000");
            jt.AddJissekiRow(P1, (int)ID.HoumonShoyouJikan, 1, "30");
            jt.AddJissekiRow(P1, (int)ID.HoumonTantouShokushu, 1, shokushu);
            jt.AddJissekiRow(P1, (int)ID.HoumonShoyouJikan, 2, "45");
            jt.AddJissekiRow(P1, (int)ID.HoumonTantouShokushu2, 2, shokushu);
            jt.AddJissekiRow(P1, (int)ID.KaigiShoyouJikan, 1, "60");
            jt.AddJissekiRow(P2, (int)ID.HoumonShoyouJikan, 1, "30");

            var ok = new HiyouKeisan().Calc(P1);
            Assert.Equal("", ok.Status);
            // The totals fit hourly rates: 75 minutes at 4000 gives 5000 for visits, and 60
            // minutes at 3000 adds 3000 for 8000. An empty Status goes with a completed
            // calculation.
            Assert.Equal(5000m, ok.HoumonHiyouGoukei);
            Assert.Equal(8000m, ok.HiyouGoukei);
            Assert.Equal("(計算不可:訪問職種不明)", new HiyouKeisan().Calc(P2).Status);

            // In 2020 no rate exists for the job type, so the status names it.
            SettingDataSet.Nendo = 2020;
            Assert.Equal(string.Format("(計算不可:職種単価不明({0}))", shokushu), new HiyouKeisan().Calc(P1).Status);
        }

        [Fact]
        public void SettingsAndPasswordHashAreSavedInTheSettingsFolder()
        {
            // Save writes settings.xml into the settings folder, and CheckPassword must accept
            // only the exact text that was set.
            SettingDataSet.Save();
            AccountDataSet.SetPassword("himitsu-123");
            Assert.True(AccountDataSet.CheckPassword("himitsu-123"));
            Assert.False(AccountDataSet.CheckPassword("himitsu-124"));
            Assert.Equal(1, AccountDataSet.AccountTable.Count);

            var saved = new SettingDataSet();
            saved.ReadXml(Path.Combine(Dir.AppDataPath, "settings.xml"));
            Assert.Equal(Area, saved.Setting.FindByItemKey("AreaID").ItemValue);
            Assert.Equal("2019", saved.Setting.FindByItemKey("Nendo").ItemValue);
            var files = Directory.GetFiles(Dir.AppDataPath);
            // Exactly two files end up in the settings folder, and neither holds the password text
            // in readable form.
            Assert.Equal(2, files.Length);
            Assert.DoesNotContain(files, f => File.ReadAllText(f).Contains("himitsu"));
        }
    }
}
