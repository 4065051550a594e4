/*
 * Builds the list of person IDs to aggregate. JissekiDataSet supplies the candidates, restricted
 * by ShuuryoushaOnly, and each ID must then pass the team filter and the year filter; an empty
 * year set means no year condition.
 */
using System.Collections.Generic;
using System.Linq;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team
{
    /// <summary>
    /// 集計対象者の絞り込み条件
    /// </summary>
    public class ShuukeiTaishoushaFilter
    {
        /// <summary>
        /// 引継ありの者のみ対象
        /// </summary>
        public bool ShuuryoushaOnly { get; set; }

        private ShuukeiTaishoushaFilterForTeam teamFilter = new ShuukeiTaishoushaFilterForTeam();
        /// <summary>
        /// チーム階層の条件
        /// </summary>
        public ShuukeiTaishoushaFilterForTeam TeamFilter
        {
            get { return teamFilter; }
        }

        private ShuukeiTaishoushaFilterForNendo nendoFilter = new ShuukeiTaishoushaFilterForNendo();
        /// <summary>
        /// 年度の条件
        /// </summary>
        public ShuukeiTaishoushaFilterForNendo NendoFilter
        {
            get { return nendoFilter; }
            // The year set can be replaced whole, while the team filter object is fixed and can
            // only be changed in place.
            set { nendoFilter = value; }
        }

        /// <summary>
        /// 条件に合う対象者IDのリストを返します
        /// </summary>
        public List<string> GetTaishoushaIDList()
        {
            // For each ID, the year check reads the NendoItemID value from the master Jisseki data
            // and keeps the ID only when that value is in the set; the read is skipped when the
            // set is empty.
            return JissekiDataSet.GetTaishoushaIDList(ShuuryoushaOnly)
                .Where(id => TeamFilter.HitCheck(id)
                    && (NendoFilter.Count == 0
                        || NendoFilter.Contains(JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki, id, JissekiDataSet.NendoItemID, 0))))
                .ToList();
        }
    }
}
