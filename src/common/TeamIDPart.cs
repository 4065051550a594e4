/*
 * Describes one fixed-width digit segment of a layered code, linked to its parent segment. Each
 * full pattern is the parent's pattern plus the escaped delimiter and this segment's digits. From
 * this chain come both a regex for the whole code up to this level and this segment's start offset
 * within it.
 */
using System.Text.RegularExpressions;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// コードの一部（都道府県、市町村、チーム、端末）。上位の部分とつながる
    /// </summary>
    public class TeamIDPart
    {
        private TeamIDPart parent;
        private string fullPattern;

        public int Length { get; private set; }

        /// <summary>
        /// この階層までのコード全体に一致する正規表現
        /// </summary>
        public Regex FullMatchRegex { get; private set; }

        public TeamIDPart(int length)
            : this(length, null)
        {
        }

        public TeamIDPart(int length, TeamIDPart parent)
        {
            this.Length = length;
            this.parent = parent;
            string digits = Extensions.GetRegexLengthStringForNumber(length);
            // With a parent of length 2 and this length 3, the pattern is the parent's \d{2}, the
            // escaped delimiter, then \d{3}.
            this.fullPattern = (parent == null ? digits : parent.fullPattern + Regex.Escape(TeamID.DelimiterInTeamID) + digits);
            this.FullMatchRegex = new Regex("^" + this.fullPattern + "$");
        }

        public bool IsMatch(string value)
        {
            // Checks only this segment's own digits, not the whole code.
            return Regex.IsMatch(value, "^" + Extensions.GetRegexLengthStringForNumber(this.Length) + "$");
        }

        /// <summary>
        /// 0で左詰めし、右からLength桁を取る
        /// </summary>
        public string GetWellFormedID(string value)
        {
            // With Length 3, "7" becomes "007" and "12345" becomes "345".
            string s = value.PadLeft(this.Length, '0');
            return s.Substring(s.Length - this.Length);
        }

        public int GetStartPosInFullID()
        {
            if (this.parent == null)
            {
                return 0;
            }
            // A root parent of length 2 with a one-character delimiter puts this segment at offset
            // 3.
            return this.parent.GetStartPosInFullID() + this.parent.Length + TeamID.DelimiterInTeamID.Length;
        }
    }
}
