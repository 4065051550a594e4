/*
 * Calculates, for one person (TaishoushaID), the visit support cost and the meeting cost from
 * Jisseki rows, and stores totals, status text, detail lines and problems in a HiyouKeisanArgs.
 * Unit prices are read from master Jisseki under the entering team's ID and the year from
 * SettingDataSet. Durations are in minutes, so each amount is price per hour × minutes / 60,
 * rounded to one decimal place. Calc runs the visit step first and the meeting step only if the
 * visit step succeeds; both steps set the RowFilter of the shared JissekiView before reading it.
 * HiyouKeisanProblems gathers problems by item and key and lists each person's ID once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common.Hiyou
{
    /// <summary> 費用計算
    /// 会議費、訪問支援額を計算する
    /// SetJissekiTable() のあと、Calc() で対象キャリアの計算。
    /// </summary>
    public class HiyouKeisan
    {
        /// <summary>
        /// Shared by the calculation steps; each step sets its own RowFilter before reading, so
        /// results depend on the filter set most recently.
        /// </summary>
        DataView JissekiView;
        /// <summary>
        /// Replaces the view over master Jisseki made by the constructor; the sort order is set
        /// only here.
        /// </summary>
        public void SetJissekiTable(JissekiDataSet.JissekiDataTable value)
        {
            JissekiView = new DataView(value);
            JissekiView.Sort = "taishoushaid, itemid, itemsubno, itemvalue";
        }
        public HiyouKeisan()
            : this(null) { }

        string teamIDForTeamJouhou = null;
        public HiyouKeisan(string teamIDForTeamJouhou)
        {
            // With no argument, the team ID comes from SettingDataSet.AreaID only when it is a
            // terminal team; otherwise it stays null and is used as is in the unit-price lookups.
            if (teamIDForTeamJouhou == null)
            {
                string areaID = SettingDataSet.AreaID; // アプリで設定されている所属チームID
                TeamIDType type = TeamID.GetIDType(areaID);
                switch (type)
                {
                    case TeamIDType.Terminal: // areaIDは末端チーム
                        this.teamIDForTeamJouhou = areaID;
                        break;
                    default: // 末端のみを受け付ける。それ以外は受け付けない(業務ではありえないので)
                        this.teamIDForTeamJouhou = null;
                        break;
                }
            }
            else
            {
                this.teamIDForTeamJouhou = teamIDForTeamJouhou;
            }
            JissekiView = new DataView(JissekiDataSet.Master.Jisseki);
        }
        public HiyouKeisanArgs Calc(string taishoushaID)
        {
            HiyouKeisanArgs args = new HiyouKeisanArgs(taishoushaID, this.teamIDForTeamJouhou);
            // && short-circuits, so meeting cost is calculated only after visit cost succeeds;
            // args are returned either way, and callers tell outcomes apart through KeisanKahi,
            // the status fields and Problems.
            bool ok = CalcHoumonHiyouGoukei(args) && CalcKaigiHiyouGoukei(args);
            return args;
        }
        
        private bool CalcKaigiHiyouGoukei(HiyouKeisanArgs args)
        {
            // 全体にかかる共通の会議費を取得する
            int nendo = SettingDataSet.Nendo; //  入力者の所属チームの年度
            string taishoushaID = args.TaishoushaID;// 対象者ID
            string teamID = args.TeamIDForTeamJouhou; // 入力者の末端のチームID

            decimal kaigiHiyou = 0;
            JissekiDataSet.JissekiRow r = JissekiDataSet.Master.Jisseki.FindByTaishoushaIDItemSubNoItemID(teamID, nendo, (int)JissekiDataSet.JissekiItemID.TeamHiyouHeikin);// 4001 会議平均費用

            // A missing or non-numeric average meeting cost for the team and year stops the
            // calculation with a problem entry.
            if (r == null || !Decimal.TryParse(r.ItemValue, out kaigiHiyou))
            {
                args.KaigiHiyouStatus = "会議平均費用不正";
                args.KeisanKahi = false;
                args.Problems.Add(new HiyouKeisanProblem("会議平均費用", "", ""));
                return false;
            }

            // Quotes in the ID are doubled so they stay inside the filter's string literal; empty
            // values are excluded.
            JissekiView.RowFilter = string.Format("TaishoushaID='{0}' AND ItemID={1} AND ItemValue<>''", EscapeFilterValue(taishoushaID), (int)JissekiDataSet.JissekiItemID.KaigiShoyouJikan);
            if (JissekiView.Count == 0)
            {
                // With no meeting time rows, the step succeeds and adds nothing to the meeting
                // total.
                return true; // 会議費は関係ないので0円で戻ってくる
            }

            // 対象者の個票から会議所要時間を取得し、会議費を合計する
            string detail = "";
            foreach (DataRowView rv in JissekiView)
            {
                JissekiDataSet.JissekiRow r2 = rv.Row as JissekiDataSet.JissekiRow;
                if (r2 != null)
                {
                    decimal h会議所要時間 = 0;
                    if (!Decimal.TryParse(r2.ItemValue, out h会議所要時間))
                    {
                        args.KaigiHiyouStatus = "所要時間不正";
                        args.KeisanKahi = false;
                        args.Problems.Add(new HiyouKeisanProblem("個票", "会議所要時間", taishoushaID));
                        return false;
                    }

                    // ここまで来れば採用する
                    args.DataUmu = true;
                    
                    // E.g. 3000 per hour for 45 minutes gives 2250; each row is rounded before
                    // summing, with banker's rounding (the Math.Round default), so 1000 × 10 / 60
                    // = 166.66… adds 166.7.
                    decimal w = kaigiHiyou * h会議所要時間 / 60;
                    System.Diagnostics.Debug.WriteLine("会議単価：{0} 時間：{1} 金額：{2}", kaigiHiyou, h会議所要時間, w);
                    args.KaigiHiyouGoukei += Math.Round(w,1);

                    if (!string.IsNullOrEmpty(detail)) detail += "\r\n";
                    detail += string.Format("会議単価 {0:#,0}円/時×{1}分＝{2}円", kaigiHiyou, h会議所要時間, w);
                }
            }
            args.AddDetail(detail);

            System.Diagnostics.Debug.WriteLine("{1}>会議費用合計：{0}", args.KaigiHiyouGoukei, args.TaishoushaID);
            // When reached through Calc, the visit step has already set KeisanKahi to true.
            return args.KeisanKahi;
        }
        /// <summary>
        /// Per visit sub number, requires a non-zero duration and at least one of the four
        /// staff-type items, prices each type by its team unit price, and stops at the first
        /// problem.
        /// </summary>
        private bool CalcHoumonHiyouGoukei(HiyouKeisanArgs args)
        {
            // 訪問支援額の計算
            int nendo = SettingDataSet.Nendo; //  入力者の所属チームの年度
            string taishoushaID = args.TaishoushaID;// 対象者ID
            string teamID = args.TeamIDForTeamJouhou; // 入力者の末端のチームID
            
            args.HoumonHiyouStatus = "";

            // Sub numbers come from duration rows and type rows, so a visit that has a type but no
            // duration row fails with 所要時間不明.
            List<int> houmonItemSubNos = GetHoumonItemSubNoList(taishoushaID);
            JissekiDataSet.JissekiDataTable jissekiTable = (JissekiDataSet.JissekiDataTable)JissekiView.Table;
            decimal houmonHiyouGoukei = 0;
            foreach (int itemSubNo in houmonItemSubNos)
            {
                string detail = "";

                JissekiDataSet.JissekiRow shoyouJikanRow = jissekiTable.FindByTaishoushaIDItemSubNoItemID(taishoushaID, itemSubNo, (int)JissekiDataSet.JissekiItemID.HoumonShoyouJikan); // 訪問所要時間
                if (shoyouJikanRow == null)
                {
                    args.HoumonHiyouStatus = "所要時間不明";
                    args.KeisanKahi = false;
                    args.Problems.Add(new HiyouKeisanProblem("個票", "訪問所要時間", taishoushaID));
                    return false;
                }

                if (shoyouJikanRow != null)
                {
                    decimal h訪問職種所要時間 = 0;
                    // Zero is rejected along with non-numeric text, so a visit never costs 0
                    // through its duration.
                    if (!Decimal.TryParse(shoyouJikanRow.ItemValue, out h訪問職種所要時間) || h訪問職種所要時間 == 0)
                    {
                        args.HoumonHiyouStatus = "所要時間不正";
                        args.KeisanKahi = false;
                        args.Problems.Add(new HiyouKeisanProblem("個票", "訪問所要時間", taishoushaID));
                        return false;
                    }

                    // 訪問職種
                    List<JissekiDataSet.JissekiRow> houmonRows = new List<JissekiDataSet.JissekiRow>(); // 費用の計算の対象となる職種の行
                    JissekiDataSet.JissekiItemID[] itemIDs = new JissekiDataSet.JissekiItemID[] // 訪問支援に対応する項目ID
                    { JissekiDataSet.JissekiItemID.HoumonTantouShokushu, JissekiDataSet.JissekiItemID.HoumonTantouShokushu2, JissekiDataSet.JissekiItemID.HoumonTantouShokushu3, JissekiDataSet.JissekiItemID.HoumonTantouShokushu4 };
                    for (int i = 0; i < itemIDs.Length; i++)
                    {
                        JissekiDataSet.JissekiItemID itemID = itemIDs[i];
                        JissekiDataSet.JissekiRow j = jissekiTable.FindByTaishoushaIDItemSubNoItemID(taishoushaID, itemSubNo, (int)itemID);// 訪問・職種
                        if (j != null && !string.IsNullOrEmpty(j.ItemValue))
                        {
                            houmonRows.Add(j);
                        }
                    }

                    if (houmonRows.Count == 0)
                    {
                        args.HoumonHiyouStatus = "訪問職種不明";
                        args.KeisanKahi = false;
                        args.Problems.Add(new HiyouKeisanProblem("個票", "訪問職種", taishoushaID));
                        return false;
                    }

                    foreach (JissekiDataSet.JissekiRow houmonRow in houmonRows)
                    {
                        string shokushu = houmonRow.ItemValue;
                        // The unit-price item ID comes from MasterDataSet.GetItemID for "チーム費用"
                        // and the staff type; the row is keyed by team ID and year in master
                        // Jisseki.
                        JissekiDataSet.JissekiRow tankaRow = JissekiDataSet.Master.Jisseki.FindByTaishoushaIDItemSubNoItemID(teamID, nendo, MasterDataSet.GetItemID("チーム費用", shokushu));
                        if (tankaRow == null)
                        {
                            args.HoumonHiyouStatus = string.Format("職種単価不明({0})", shokushu);
                            args.KeisanKahi = false;
                            args.Problems.Add(new HiyouKeisanProblem("職種単価", shokushu, taishoushaID));
                            return false;
                        }


                        // DataUmu is set once a unit-price row is found, even if a later type or
                        // visit then fails.
                        args.DataUmu = true;

                        decimal h職種単価 = 0;
                        if (!Decimal.TryParse(tankaRow.ItemValue, out h職種単価))
                        {
                            // 格納前に検査しているので、ここにはこない。
                        }

                        // E.g. types priced 4000 and 3000 per hour on a 30-minute visit give 2000
                        // + 1500 = 3500; each amount is rounded here and the total again on
                        // assignment.
                        decimal teikaGaku = Math.Round(h職種単価 * h訪問職種所要時間 / 60,1);
                        houmonHiyouGoukei += teikaGaku;

                        System.Diagnostics.Debug.WriteLine("職種：{3} 単価：{0} 時間：{1} 金額：{2}", h職種単価, h訪問職種所要時間, teikaGaku, shokushu);

                        if (!string.IsNullOrEmpty(detail)) detail += "\r\n";
                        detail += string.Format("{0}({1:#,0}円/時)×{2}(分)={3:#,0}円", shokushu, h職種単価, h訪問職種所要時間, teikaGaku);
                    }
                }
                // One detail entry per visit, with one line per staff type.
                args.AddDetail(detail);
            }
            System.Diagnostics.Debug.WriteLine("{1}>訪問支援額合計：{0}", houmonHiyouGoukei, args.TaishoushaID);
            args.HoumonHiyouGoukei = Math.Round(houmonHiyouGoukei,1);
            // Success sets KeisanKahi to true, replacing any earlier false on the same args.
            args.KeisanKahi = true;
            return true;
        }
        /// <summary>
        /// Collects the distinct sub numbers of the person's non-empty duration and staff-type
        /// rows, in view order.
        /// </summary>
        private List<int> GetHoumonItemSubNoList(string taishoushaID)
        {
            List<int> houmonItemSubNos = new List<int>();
            JissekiView.RowFilter = string.Format("TaishoushaID='{0}' AND ItemID IN ({1}, {2}) AND ItemValue<>''", EscapeFilterValue(taishoushaID), (int)JissekiDataSet.JissekiItemID.HoumonShoyouJikan, houmonShokushuJissekiItemIDFilter);
            foreach (DataRowView item in JissekiView)
            {
                int itemSubNo = (int)item["ItemSubNo"];
                if (!houmonItemSubNos.Contains(itemSubNo))
                {
                    houmonItemSubNos.Add(itemSubNo);
                }
            }
            return houmonItemSubNos;
        }

        /// <summary>
        /// Doubles single quotes for DataView filter literals; null stays null, which string.Format
        /// inserts as empty text.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        protected virtual string GetTeamIDForTeamJouhou(string taishoushaID)
        {
            // Asks TeamID for the terminal-level team ID of the given person.
            return TeamID.GetTeamIDForTeamJouhou(taishoushaID, TeamIDType.Terminal);
        }

        /// <summary>
        /// Built once as a comma-joined list of the four staff-type item IDs for the IN clause.
        /// </summary>
        static string houmonShokushuJissekiItemIDFilter = string.Join(",", new int[] { (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu, (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu2, (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu3, (int)JissekiDataSet.JissekiItemID.HoumonTantouShokushu4 });
    }
    /// <summary>
    /// Value-type key: two instances are equal when Item and Key match exactly, and the hash comes
    /// from the "Item/Key" text, so equal keys hash alike.
    /// </summary>
    public class HiyouKeisanProblemKey
    {
        public string Item;
        public string Key;

        public HiyouKeisanProblemKey(string item,string key)
        {
            this.Item = item;
            this.Key = key;
        }
        public override bool Equals(object obj)
        {
            if (obj is HiyouKeisanProblemKey)
            {
                HiyouKeisanProblemKey k = (HiyouKeisanProblemKey)obj;
                return (this.Item == k.Item && this.Key == k.Key);
            }
            else return false;
        }
        public override int GetHashCode()
        {
            return string.Format("{0}/{1}", Item, Key).GetHashCode();
        }
    }
    public class HiyouKeisanProblem
    {
        public HiyouKeisanProblemKey Key { get; private set; }
        public string TaishoushaID { get; private set; }

        public HiyouKeisanProblem(string item, string key, string taishoushaID)
        {
            this.Key=new HiyouKeisanProblemKey(item, key);
            this.TaishoushaID = taishoushaID;
        }
    }
    /// <summary>
    /// Maps each problem key to the IDs of the people affected, keeping each ID only once per key;
    /// e.g. adding (個票, 訪問所要時間, A) twice leaves one A.
    /// </summary>
    public class HiyouKeisanProblems : Dictionary<HiyouKeisanProblemKey, List<string>>
    {
        public void Add(HiyouKeisanProblem problem)
        {
            HiyouKeisanProblemKey key = problem.Key;
            string taishoushaID = problem.TaishoushaID;
            
            // The list is created the first time a key appears.
            if (!this.ContainsKey(key))
            {
                this.Add(key, new List<string>());
            }
            List<string> values = this[key];
            if ( !values.Contains(taishoushaID))
            {
                this[key].Add(taishoushaID);
            }
        }
        public void Append(HiyouKeisanProblems problems)
        {
            // Merges another set with the same rules: missing keys are added, and only IDs not yet
            // listed are appended.
            foreach (HiyouKeisanProblemKey key in problems.Keys)
            {
                if (!this.ContainsKey(key))
                {
                    this.Add(key, new List<string>());
                }
                List<string> values = problems[key];
                foreach (string value in values)
                {
                    if (!this[key].Contains(value))
                    {
                        this[key].Add(value);
                    }

                }
            }

        }
    }
}
