/*
 * Builds regex fragments for runs of digits and formats a year in era notation through
 * GengouNendoBox.
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 共通の拡張メソッド等
    /// </summary>
    public static class Extensions
    {
        /// <summary>
        /// 1～n桁の数字
        /// </summary>
        public static string GetRegexRangeStringForNumber(int n)
        {
            // n = 3 gives \d{1,3}; the fragment has no anchors, so callers add ^ and $.
            return @"\d{1," + n + "}";
        }

        /// <summary>
        /// n桁の数字
        /// </summary>
        public static string GetRegexLengthStringForNumber(int n)
        {
            // n = 3 gives \d{3}.
            return @"\d{" + n + "}";
        }

        /// <summary>
        /// 年度を元号表記にする
        /// </summary>
        public static string ToGengouNendo(this int nendo)
        {
            return GengouNendoBox.GetNendoText(nendo);
        }
    }
}
