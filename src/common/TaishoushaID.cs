/*
 * Builds and parses subject IDs of the form team ID, delimiter, short ID, where the short ID is a
 * zero-padded number of Length digits or the literal "チーム" for a team's own record. Three regexes
 * built once in the static constructor recognize a team ID followed by a short ID in two numeric
 * patterns or by "チーム". GetShortID pads whatever numeric part it finds, and GetLongID joins a team
 * ID to that result.
 */
using System;
using System.Text.RegularExpressions;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class TaishoushaID
    {
        public static String DelimiterBetweenTeamAndTaishousha = "-";
        public static Regex fullTaishoushaIDRegex;
        public static Regex fullTaishoushaIDRegexShorten;
        public static Regex fullTaishoushaIDRegexForTeamInfo;
        public static int Length = 6;
        /// <summary>
        /// The patterns are fixed when the type is first used, so later changes to Length or the
        /// delimiter affect GetShortID(int) and IsTaishoushaIDForTeam but not these regexes.
        /// </summary>
        static TaishoushaID()
        {
            String teamIdRegexRange = Extensions.GetRegexRangeStringForNumber(TeamID.WholeIDLength);
            String shortIdRegexLength = Extensions.GetRegexLengthStringForNumber(Length);

            fullTaishoushaIDRegex = new Regex(
                String.Format(
                    "^(?<teamid>{0}){1}(?<taishoushashortid>{2})$",
                    teamIdRegexRange,
                    DelimiterBetweenTeamAndTaishousha,
                    shortIdRegexLength
                )
            );

            fullTaishoushaIDRegexShorten = new Regex(
                String.Format(
                    "^(?<teamid>{0}){1}(?<taishoushashortid>{2})$",
                    teamIdRegexRange,
                    DelimiterBetweenTeamAndTaishousha,
                    Extensions.GetRegexRangeStringForNumber(Length)
                )
            );

            fullTaishoushaIDRegexForTeamInfo = new Regex(
                String.Format(
                    "^(?<teamid>{0}){1}(?<taishoushashortid>{2})$",
                    teamIdRegexRange,
                    DelimiterBetweenTeamAndTaishousha,
                    "チーム"
                )
            );
        }

        public static Boolean IsTaishoushaIDForTeam(String wholeID)
        {
            return (wholeID!=null && wholeID.EndsWith(DelimiterBetweenTeamAndTaishousha + "チーム"));
        }

        /// <summary>
        /// Checks in order: a full ID returns its short part unchanged, "チーム" returns itself, an ID
        /// matching the second pattern has its number re-padded, and anything else is parsed as a
        /// bare number; e.g. "42" gives "000042" and non-numeric text gives null.
        /// </summary>
        public static string GetShortID(string value)
        {
            if (fullTaishoushaIDRegex.IsMatch(value))
            {
                return fullTaishoushaIDRegex.Match(value).Groups["taishoushashortid"].Value;
            }
            else if (value == "チーム")
            {
                return value;
            }
            else if (fullTaishoushaIDRegexShorten.IsMatch(value))
            {
                String s = fullTaishoushaIDRegexShorten.Match(value).Groups["taishoushashortid"].Value;
                int n;
                if(int.TryParse(s, out n)){
                    return GetShortID(n);
                }else{
                    return null;
                }
            }
            else
            {
                int n;
                if (int.TryParse(value, out n))
                {
                    return GetShortID(n);
                }
                else
                {
                    return null;
                }
            }
        }
        public static string GetShortID(int n)
        {
            // With Length 6 the format is "{0:000000}", so 42 gives "000042"; values with more
            // than six digits are not cut, and a negative value keeps its sign.
            return String.Format("{0:"+ "".PadRight(Length, '0') +"}", n);
        }

        public static string GetLongID(string teamID, string taishoushaID)
        {
            // When GetShortID returns null, String.Format writes it as empty, so the result ends
            // with the delimiter.
            String taishoushaShortID = GetShortID(taishoushaID);
            return String.Format("{0}{1}{2}", teamID, DelimiterBetweenTeamAndTaishousha, taishoushaShortID);
        }
        public static string GetLongID(string teamID, int taishoushaID)
        {
            return GetLongID(teamID, GetShortID(taishoushaID));
        }

        public static string GetTeamID(string taishoushaID)
        {
            if (fullTaishoushaIDRegex.IsMatch(taishoushaID))
            {
                return fullTaishoushaIDRegex.Match(taishoushaID).Groups["teamid"].Value;
            }
            else if (fullTaishoushaIDRegexForTeamInfo.IsMatch(taishoushaID))
            {
                return fullTaishoushaIDRegexForTeamInfo.Match(taishoushaID).Groups["teamid"].Value;
            }
            return null;
        }
    }
}
