/*
 * Extracts the team ID from an old-format person ID with a single regular expression.
 */
using System.Text.RegularExpressions;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// Ver.2の対象者ID（チームIDは1～7桁）
    /// </summary>
    public class TaishoushaIDOldVer
    {
        /// <summary>
        /// The whole ID must be 1 to V2WholeIDLength digits captured as teamid, then the delimiter,
        /// then either digits or the literal チーム.
        /// </summary>
        private static Regex idRegex = new Regex(string.Format(@"^(?<teamid>{0}){1}(\d+|チーム)$",
            Extensions.GetRegexRangeStringForNumber(TeamID.V2WholeIDLength), TaishoushaID.DelimiterBetweenTeamAndTaishousha));

        /// <summary>
        /// チームIDの部分。形式が違えばnull
        /// </summary>
        public static string GetTeamID(string id)
        {
            // Null or non-matching input returns null instead of throwing.
            if (id == null || !idRegex.IsMatch(id))
            {
                return null;
            }
            return idRegex.Match(id).Groups["teamid"].Value;
        }
    }
}
