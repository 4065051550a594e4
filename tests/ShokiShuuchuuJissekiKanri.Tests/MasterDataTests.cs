/*
 * Checks the master CSV files that ship with the program. LoadShippedMasters first vets each
 * table's file by plain comma splitting, field counts and primary-key uniqueness, then returns
 * MasterDataSet.Master for the tests to read. One test pins the item IDs, groups, types, selection
 * values and DASC questions that the test names as hard-coded; the other checks the links between
 * tables that the cost, selection-event, team-page and team-report jobs join on.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using Xunit;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Tests
{
    public class MasterDataTests
    {
        /// <summary>
        /// A duplicate or empty key makes CSV.Import show a modal message box, so the shipped files
        /// are checked for that before they are loaded.
        /// </summary>
        static MasterDataSet LoadShippedMasters()
        {
            // Table names from an empty MasterDataSet give the file names, e.g. table ItemMaster
            // reads ItemMaster.csv.
            foreach (DataTable t in new MasterDataSet().Tables)
            {
                var lines = File.ReadAllLines(Path.Combine(MasterDataSet.MasterDirectory, t.TableName + ".csv"));
                var header = lines[0].Split(',').ToList();
                // A row's key is its primary-key values joined with '|', each column found by its
                // position in the header.
                var keys = lines.Skip(1).Select(l => l.Split(',')).Select(v => string.Join("|", t.PrimaryKey.Select(k => v[header.IndexOf(k.ColumnName)])));
                // Every line, header included, must split into as many fields as the header, so a
                // comma inside a value fails here.
                Assert.All(lines, l => Assert.Equal(header.Count, l.Split(',').Length));
                // Equal counts before and after Distinct mean no key occurs twice.
                Assert.Equal(keys.Count(), keys.Distinct().Count());
            }
            return MasterDataSet.Master;
        }

        [Fact]
        public void ShippedMastersHoldTheHardCodedItems()
        {
            var m = LoadShippedMasters();

            Assert.Equal(new[] { "1", "2", "3", "4", "5", "6", "7" }, m.ItemGroupMaster.Select(g => g.ItemGroup));
            // item ID, group, type ("-" = any), visible
            var fixedItems = "1 1 - 0|2 1 - 0|3 1 - 0|4 1 - 0|5 1 - 0|11 1 選択 1|12 1 整数 1|701 1 - 1|70 1 計算 1|71 1 年度 1|" +
                "22 3 日付 1|23 3 数値 1|24 3 選択 1|25 3 選択 1|26 3 選択 1|27 3 選択 1|35 4 日付 1|36 4 数値 1|49 5 選択 1|" +
                "80 2 調査票 1|81 2 調査票付属 1|84 2 調査票 1|86 2 調査票 1|82 6 調査票 1|83 6 調査票付属 1|85 6 調査票 1|87 6 調査票 1|" +
                "4001 チーム費用平均 - 1";
            // An entry like "12 1 整数 1" requires item 12 in group 1, of type 整数, visible; a "-"
            // type is compared with the row's own type, so it always passes.
            foreach (var f in fixedItems.Split('|').Select(s => s.Split(' ')))
            {
                var row = m.ItemMaster.FindByItemID(int.Parse(f[0]));
                Assert.True(row != null, "item " + f[0]);
                Assert.Equal(f[1], row.ItemGroup);
                Assert.Equal(f[2] == "-" ? row.ItemType : f[2], row.ItemType);
                Assert.Equal(f[3] == "1", row.ItemVisible);
            }
            Assert.Equal(11, MasterDataSet.GetItemID("1", "性別"));
            Assert.Equal(12, MasterDataSet.GetItemID("1", "年齢"));
            Assert.Equal(4001, MasterDataSet.GetItemID("チーム費用平均", "チーム員会議の平均費用"));
            Assert.Equal("DASC", m.ItemMaster.FindByItemID(80).ItemSubType);
            Assert.Equal("DASC", m.ItemMaster.FindByItemID(82).ItemSubType);
            // Ordinal sorting puts the empty value first and keeps the order independent of
            // culture.
            Assert.Equal(new[] { "", "あり", "なし" }, MasterDataSet.SelectionMasters["引継"].Select(s => s.SelectionValue).OrderBy(s => s, System.StringComparer.Ordinal));

            // DASC: answer points 1-4 only, and questions 5 and 6 exist for the wandering check.
            var dasc = m.QuestionsMaster.Where(q => q.QuestionsType == "DASC").ToList();
            Assert.Contains(dasc, q => (int)q["QuestionNo"] == 5);
            Assert.Contains(dasc, q => (int)q["QuestionNo"] == 6);
            // The points of every answer row whose type a DASC question uses, made distinct and
            // sorted, must be exactly 1 to 4.
            Assert.Equal(new decimal[] { 1, 2, 3, 4 }, m.QuestionsAnswerMaster.Where(a => dasc.Any(q => q.AnswerType == (int)a["AnswerType"])).Select(a => a.AnswerPts).Distinct().OrderBy(p => p));
            // Each questionnaire sub type named by an item needs questions of that type.
            foreach (var type in m.ItemMaster.Where(i => i.ItemType == "調査票").Select(i => i.ItemSubType).Distinct())
            {
                Assert.Contains(m.QuestionsMaster, q => q.QuestionsType == type);
            }
        }

        [Fact]
        public void ShippedMastersAreConsistentForTheJobs()
        {
            var m = LoadShippedMasters();
            var items = m.ItemMaster.ToList();

            // Job-type names are the same in the four places the cost calculation joins.
            var shokushu = MasterDataSet.SelectionMasters["職種"].Select(s => s.SelectionValue).Where(s => s != "").OrderBy(s => s).ToList();
            Assert.NotEmpty(shokushu);
            Assert.Equal(shokushu, m.ShokushuMaster.Select(s => s.ShokushuName).OrderBy(s => s));
            var hiyouItems = items.Where(i => i.ItemGroup == "チーム費用").OrderBy(i => i.ItemID).ToList();
            Assert.Equal(shokushu, hiyouItems.Select(i => i.ItemName).OrderBy(s => s));
            Assert.Equal(shokushu, items.Where(i => i.ItemGroup == "チーム費用備考").Select(i => i.ItemName).OrderBy(s => s));
            // The チーム費用 IDs, ordered, must run without gaps from the lowest, e.g. five items from
            // ID n are n to n+4.
            Assert.Equal(Enumerable.Range(hiyouItems[0].ItemID, hiyouItems.Count), hiyouItems.Select(i => i.ItemID));

            foreach (var item in items.Where(i => i.ItemVisible))
            {
                if (item.ItemType == "選択" || item.ItemType == "自由選択")
                {
                    Assert.True(MasterDataSet.SelectionMasters.ContainsKey(item.ItemSubType), "selections of " + item.ItemID);
                }
                if (item.ItemType == "調査票付属")
                {
                    // An attached item's sub type holds its host's ID; the host must be in the
                    // same group and come earlier by ItemOrder, and a missing host throws here.
                    var host = m.ItemMaster.FindByItemID(int.Parse(item.ItemSubType));
                    Assert.True(host.ItemGroup == item.ItemGroup && (int)host["ItemOrder"] < (int)item["ItemOrder"], "host of " + item.ItemID);
                }
                if (item.SelectionEvent != "")
                {
                    // Rules read <value>E=idsD=ids with ids joined by '+', e.g. "<あり>E=23+24D=25"
                    // names items 23, 24 and 25.
                    var rules = Regex.Matches(item.SelectionEvent, @"<(.+?)>E=([0-9+]*)D=([0-9+]*)").Cast<Match>().ToList();
                    // The matches joined must rebuild the whole string, so any text outside a rule
                    // fails.
                    Assert.Equal(item.SelectionEvent, string.Concat(rules.Select(r => r.Value)));
                    // Both id lists are merged; the empty pieces an empty list leaves are skipped.
                    foreach (var id in rules.SelectMany(r => (r.Groups[2].Value + "+" + r.Groups[3].Value).Split('+')).Where(s => s != ""))
                    {
                        var target = m.ItemMaster.FindByItemID(int.Parse(id));
                        Assert.True(target != null && target.ItemVisible && target.ItemGroup == item.ItemGroup, "event target " + id);
                    }
                }
            }

            // The team page: inputs 0-4 (index 2 = days) stored as チーム月次 items, averages from index 5.
            var geppou = m.TeamGeppouItemMaster.ToList();
            Assert.True(geppou.Count >= 7);
            for (int i = 0; i < geppou.Count; i++)
            {
                // GetItemID returns -1 for a name it does not find, so rows from index 5 must have
                // no チーム月次 item.
                Assert.Equal(i >= 5, (bool)geppou[i]["ItemCalc"]);
                Assert.Equal(i < 5, MasterDataSet.GetItemID("チーム月次", geppou[i].ItemName) != -1);
            }

            var shuukeiTypes = new[] {
                "対象者数", "職種単価", "職種単価(その他)", "会議平均費用", "対象者出現割合", "合計", "除算",
                "平均値＋実施人数", "平均値＋実施人数＋介入時との差異", "費用合計÷対象者数", "日数合計÷対象者数", "最短日数合計÷対象者数",
                "対象者数÷対象者数", "対象者数(指定値以外)÷対象者数", "対象者数÷対象者数2",
                "値あり件数÷対象者数", "値あり件数÷対象者数＋平均値", "合計÷対象者数", "値あり件数", "回答別件数",
                "値範囲別件数", "値範囲別件数＋平均値", "値範囲別件数＋平均値＋徘徊リスク", "値範囲別件数＋平均値＋介入時との差異", "日数値範囲別件数＋平均値" };
            var report = m.TeamReportMaster.ToList();
            // Except in both directions makes the two type sets equal while letting a type appear
            // in many rows.
            Assert.Empty(shuukeiTypes.Except(report.Select(r => r.ShuukeiType)));
            Assert.Empty(report.Select(r => r.ShuukeiType).Except(shuukeiTypes));
            foreach (var r in report.Where(r => r.ShuukeiType.Contains("値範囲別件数")))
            {
                Assert.Contains(m.TeamReportValueRangeMaster, v => (int)v["ItemID"] == r.ItemID);
            }
            foreach (var r in report.Where(r => r.PercentType == "対別項目"))
            {
                // TakeWhile keeps only the rows before r, so the item a percentage refers to must
                // come earlier in the report.
                Assert.Contains(report.TakeWhile(x => x != r), x => (int)x["ItemNo"] == r.PercentItemID);
            }
        }
    }
}
