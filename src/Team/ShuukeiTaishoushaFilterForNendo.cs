/*
 * Holds a string set of years used as the year condition; the constructors start it empty or copy
 * from a given sequence.
 */
using System.Collections.Generic;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team
{
    /// <summary>
    /// 年度による集計対象者の絞り込み条件（空の場合は条件なし）
    /// </summary>
    public class ShuukeiTaishoushaFilterForNendo : HashSet<string>
    {
        public ShuukeiTaishoushaFilterForNendo()
            : base()
        {
        }

        /// <summary>
        /// Repeated years in nendoList collapse into one entry.
        /// </summary>
        public ShuukeiTaishoushaFilterForNendo(IEnumerable<string> nendoList)
            : base(nendoList)
        {
        }
    }
}
