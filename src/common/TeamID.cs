/*
 * Models a hierarchical ID made of four fixed-width parts (pref, city, team, terminal), and
 * classifies, splits, pads and truncates such IDs. It also builds a table of team IDs from data
 * rows. Every method shares the static state set in the static constructor: the part widths, the
 * empty delimiter and the regex and part dictionaries. Instances hold the four parts separately:
 * SetID classifies a whole string with GetIDType, slices it with GetPart and hands the slices to
 * SetIDs, which normalises them, and Text joins them again through ConvertToDelimitedForm. The
 * team-info helpers cut an ID to a chosen level and append the default terminal code, and
 * GetTeamTable uses them with the area ID from settings to decide which rows to list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Data;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;


namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class TeamID
    {
        public const int V2WholeIDLength = 7;
        /// <summary>
        /// Terminal code that GetTeamIDForTeamJouhou appends when it reduces an ID to team level,
        /// and the value IsMainTerminal compares the terminal part against.
        /// </summary>
        public const string DefaultTerminalIDForTeamInfo = "1";
        
        /// <summary>
        /// The widths and the delimiter are mutable statics set in the static constructor, and
        /// every length property reads them live. The TeamIDPart objects receive the widths as ints
        /// when they are built, so changing a width later leaves those parts on the old values.
        /// </summary>
        public static int PrefLength;
        public static int CityLength;
        public static int TeamLength;
        public static int TerminalLength;

        public static string DelimiterInTeamID;

        /// <summary>
        /// Length of a complete terminal-level ID: the four widths plus three delimiters. With the
        /// defaults 2+3+2+1 and an empty delimiter this is 8.
        /// </summary>
        public static int WholeIDLength
        {
            get
            {
                return TeamID.PrefLength + DelimiterInTeamID.Length + TeamID.CityLength + DelimiterInTeamID.Length + TeamID.TeamLength + DelimiterInTeamID.Length + TeamID.TerminalLength;
            }
        }

        /// <summary>
        /// Terminal-level length minus the terminal width and its delimiter, which is the
        /// team-level length: 8 - 1 = 7 by default.
        /// </summary>
        public static int WholeIDLengthWithoutTerminalCd
        {
            get
            {
                return WholeIDLength - (TeamID.TerminalLength + TeamID.DelimiterInTeamID.Length);
            }
        }

        /// <summary>
        /// Length of an ID cut at the given level. With the defaults this is Terminal 8, Team 7,
        /// City 5 and Pref 2; Country, NA and any other value fall back to the full 8.
        /// </summary>
        public static int FullIDLength(TeamIDType type)
        {
            switch (type)
            {
                case TeamIDType.Terminal:
                    return WholeIDLength;
                case TeamIDType.Team:
                    return WholeIDLengthWithoutTerminalCd;
                case TeamIDType.City:
                    return TeamID.PrefLength + TeamID.DelimiterInTeamID.Length + TeamID.CityLength;
                case TeamIDType.Pref:
                    return TeamID.PrefLength;
                default:
                    return TeamID.WholeIDLength;
            }
        }

        /// <summary>
        /// Part descriptors keyed by level. Several methods walk this with foreach and pair each
        /// entry with a positional argument, so they rely on it enumerating Pref, City, Team,
        /// Terminal in the order added.
        /// </summary>
        public static Dictionary<TeamIDType, TeamIDPart> TeamIDPartInfoDictionary;
        /// <summary>
        /// Regex-to-level tables scanned by GetIDType and GetOldVerIDType; the level returned is
        /// that of the first regex that matches during enumeration.
        /// </summary>
        private static Dictionary<Regex, TeamIDType> checkerDictionary;
        private static Dictionary<Regex, TeamIDType> OldVerTeamIDCheckers;


        /// <summary>
        /// The widths are assigned before InitCheckerDictionary runs because the part objects take
        /// them at construction.
        /// </summary>
        static TeamID()
        {
            TeamID.PrefLength = 2;
            TeamID.CityLength = 3;
            TeamID.TeamLength = 2;
            TeamID.TerminalLength = 1;
            TeamID.DelimiterInTeamID = "";

            InitCheckerDictionary();

            // The older checkers only count digits: 2, 4, 6 or 7 digits map to Pref, City, Team
            // and Terminal, independent of the configured widths.
            OldVerTeamIDCheckers = new Dictionary<Regex, TeamIDType>();
            OldVerTeamIDCheckers.Add(new Regex(@"^(?<TEAMID>\d{2})$"), TeamIDType.Pref);
            OldVerTeamIDCheckers.Add(new Regex(@"^(?<TEAMID>\d{4})$"), TeamIDType.City);
            OldVerTeamIDCheckers.Add(new Regex(@"^(?<TEAMID>\d{6})$"), TeamIDType.Team);
            OldVerTeamIDCheckers.Add(new Regex(@"^(?<TEAMID>\d{7})$"), TeamIDType.Terminal);
        }

        private static void InitCheckerDictionary()
        {
            TeamIDPartInfoDictionary = new Dictionary<TeamIDType, TeamIDPart>();

            TeamIDPart prefInfo = new TeamIDPart(TeamID.PrefLength);
            // Each part after Pref is constructed with the part above it, forming the Pref, City,
            // Team, Terminal chain.
            TeamIDPart cityInfo = new TeamIDPart(TeamID.CityLength, prefInfo);
            TeamIDPart teamInfo = new TeamIDPart(TeamID.TeamLength, cityInfo);
            TeamIDPart terminalInfo = new TeamIDPart(TeamID.TerminalLength, teamInfo);

            TeamIDPartInfoDictionary.Add(TeamIDType.Pref, prefInfo);
            TeamIDPartInfoDictionary.Add(TeamIDType.City, cityInfo);
            TeamIDPartInfoDictionary.Add(TeamIDType.Team, teamInfo);
            TeamIDPartInfoDictionary.Add(TeamIDType.Terminal, terminalInfo);

            checkerDictionary = new Dictionary<Regex, TeamIDType>();

            // An empty string and any value starting with "00" are classified as Country; the part
            // regexes decide the other levels.
            checkerDictionary.Add(new Regex(@"^(00.*)$"), TeamIDType.Country);
            checkerDictionary.Add(new Regex(@"^$"), TeamIDType.Country);
            checkerDictionary.Add(prefInfo.FullMatchRegex, TeamIDType.Pref);
            checkerDictionary.Add(cityInfo.FullMatchRegex, TeamIDType.City);
            checkerDictionary.Add(teamInfo.FullMatchRegex, TeamIDType.Team);
            checkerDictionary.Add(terminalInfo.FullMatchRegex, TeamIDType.Terminal);
        }

        /// <summary>
        /// Returns the level of a whole ID by trying each checker regex, so "" gives Country. Null,
        /// or a value no regex matches, yields NA.
        /// </summary>
        public static TeamIDType GetIDType(string value)
        {
            if (value != null)
            {
                foreach (Regex checker in checkerDictionary.Keys)
                {
                    if (checker.IsMatch(value))
                    {
                        return checkerDictionary[checker];
                    }
                }
            }

            return TeamIDType.NA;
        }

        /// <summary>
        /// Same scan against the digit-count checkers: "1234567" gives Terminal, while "12345"
        /// matches none and gives NA.
        /// </summary>
        public static TeamIDType GetOldVerIDType(string id)
        {
            if (id != null)
            {
                foreach (KeyValuePair<Regex, TeamIDType> checker in OldVerTeamIDCheckers)
                {
                    if (checker.Key.IsMatch(id))
                    {
                        return checker.Value;
                    }
                }
            }

            return TeamIDType.NA;
        }

        /// <summary>
        /// One validation problem found by ConvertToDelimitedForm, tagged with the level of the
        /// offending part.
        /// </summary>
        public class TeamIDError
        {
            public TeamIDType TeamIDType;
            public string Message;

            public TeamIDError(TeamIDType type, string message)
            {
                this.TeamIDType = type;
                this.Message = message;
            }
        }

        public class TeamIDErrors : List<TeamIDError>
        {
            public TeamIDErrors()
            {
            }
        }

        /// <summary>
        /// Output of ConvertToDelimitedForm: the joined ID, which is null when the first part is
        /// empty, and the error list, which is null in the all-nines case.
        /// </summary>
        public class TeamIDResult
        {
            public string TeamID;
            public TeamIDErrors Errors;

            public TeamIDResult(string teamID, TeamIDErrors errors)
            {
                this.TeamID = teamID;
                this.Errors = errors;
            }
        }

        /// <summary>
        /// True only when each of the first four parts is exactly its width in nines ("99", "999",
        /// "99", "9" by default). A missing, null or different part makes it false.
        /// </summary>
        private static bool IsCountryModeTeamID(string[] parts)
        {
            int[] lengths = new int[]
            {
                TeamID.PrefLength
                , TeamID.CityLength
                , TeamID.TeamLength
                , TeamID.TerminalLength
            };

            for (int i = 0; i < lengths.Length; i++)
            {
                if (parts.Length <= i || parts[i] == null || !parts[i].Equals("".PadRight(lengths[i], '9')))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Joins four part strings into one ID, normalising each part and collecting errors instead
        /// of throwing. The all-nines combination is treated as the Country ID and returns "" at
        /// once.
        /// </summary>
        public static TeamIDResult ConvertToDelimitedForm(string pref, string city, string team, string terminal)
        {
            if (IsCountryModeTeamID(new string[]
                {
                    pref
                    , city
                    , team
                    , terminal
                }))
            {
                return new TeamIDResult("", null);
            }

            TeamIDErrors errors = new TeamIDErrors();

            // Once a part is empty, all later parts are dropped. result stays null until the first
            // non-empty part is appended.
            bool skipping = false;
            string result = null;
            int part_index = 0;
            foreach (KeyValuePair<TeamIDType, TeamIDPart> pair in TeamID.TeamIDPartInfoDictionary)
            {
                TeamIDPart info = pair.Value;
                // The array is indexed by part_index in step with the dictionary enumeration, so
                // the dictionary order must match pref, city, team, terminal.
                string str = new string[]
                {
                    pref
                    ,city
                    ,team
                    ,terminal
                }[part_index++];

                if (skipping || string.IsNullOrEmpty(str))
                {
                    // A non-empty part after an empty one, such as a team given with an empty
                    // city, is reported as an error but not included in the result.
                    if (skipping && !string.IsNullOrEmpty(str))
                    {
                        errors.Add(new TeamIDError(pair.Key, "余計なコードが入力されているか、上位のコードが空になっています。"));
                    }
                    skipping = true;
                    continue;
                }

                string to_add;

                if (info.IsMatch(str))
                {
                    to_add = str;
                }
                else
                {
                    // A part that fails its pattern is still used. A wrong length is reported,
                    // then the value is left-padded with zeros and cut to its rightmost digits:
                    // city "12" becomes "012" and "12345" becomes "345", each with an error. A
                    // right-length part that fails only the pattern passes through unchanged and
                    // adds no error.
                    if (info.Length != str.Length)
                    {
                        errors.Add(new TeamIDError(pair.Key, String.Format("コードの長さが正しくありません。正しい桁数は{0}桁です。", info.Length)));
                    }

                    to_add = str.PadLeft(info.Length, '0');
                    to_add = to_add.Substring(to_add.Length - info.Length);
                }

                // No delimiter goes before the first part. With the empty default delimiter the
                // parts are simply concatenated: "12", "345", "67", "1" gives "12345671".
                if (string.IsNullOrEmpty(result))
                {
                    result = to_add;
                }
                else
                {
                    result += TeamID.DelimiterInTeamID + to_add;
                }
            }

            return new TeamIDResult(result, errors);
        }

        /// <summary>
        /// Concatenation of the normalised parts, built by SetIDs.
        /// </summary>
        private string idAsNumericForm;

        private string prefID;
        /// <summary>
        /// The four part properties are set only through SetIDs, which keeps every level below the
        /// first empty part as "".
        /// </summary>
        public string PrefID
        {
            get { return this.prefID; }
            private set { this.prefID = value; }
        }

        private string cityID;
        public string CityID
        {
            get { return this.cityID; }
            private set { this.cityID = value; }
        }

        private string team;
        public string Team
        {
            get { return this.team; }
            private set { this.team = value; }
        }

        private string terminalID;
        public string TerminalID
        {
            get { return this.terminalID; }
            private set { this.terminalID = value; }
        }

        /// <summary>
        /// A default instance uses "", which GetIDType classifies as Country, so all four parts
        /// become empty.
        /// </summary>
        public TeamID()
            : this("")
        {
        }

        public TeamIDType AreaIDType = TeamIDType.Team;


        public TeamID(string value)
        {
            SetID(value);
        }

        public TeamID(string pref, string city, string team, string terminal)
        {
            SetIDs(pref, city, team, terminal);
        }

        /// <summary>
        /// Rebuilds the joined ID from the stored parts on every read. A null TeamID from the
        /// conversion, which happens when the first part is empty, is returned as "".
        /// </summary>
        public string Text
        {
            get
            {
                var info = TeamID.ConvertToDelimitedForm(this.PrefID, this.CityID, this.Team, this.TerminalID);
                return info.TeamID ?? "";
            }
        }

        /// <summary>
        /// Classifies a whole ID and splits it by level; Pref-level input is used whole because it
        /// contains only the pref part. An NA value matches no case and leaves the parts as they
        /// were, which is null on a new instance.
        /// </summary>
        public void SetID(string id)
        {
            switch (TeamID.GetIDType(id))
            {
                case TeamIDType.Country:
                    SetIDs("", "", "", "");
                    break;

                case TeamIDType.Pref:
                    SetIDs(
                        id
                        , ""
                        , ""
                        , ""
                        );
                    break;

                case TeamIDType.City:
                    SetIDs(
                        TeamID.GetPart(id, TeamIDType.Pref)
                        , TeamID.GetPart(id, TeamIDType.City)
                        , ""
                        , ""
                        );
                    break;

                case TeamIDType.Team:
                    SetIDs(
                        TeamID.GetPart(id, TeamIDType.Pref)
                        , TeamID.GetPart(id, TeamIDType.City)
                        , TeamID.GetPart(id, TeamIDType.Team)
                        , ""
                        );
                    break;

                case TeamIDType.Terminal:
                    SetIDs(
                        TeamID.GetPart(id, TeamIDType.Pref)
                        , TeamID.GetPart(id, TeamIDType.City)
                        , TeamID.GetPart(id, TeamIDType.Team)
                        , TeamID.GetPart(id, TeamIDType.Terminal)
                        );
                    break;
            }
        }

        /// <summary>
        /// Resets all parts before filling them so nothing from an earlier ID survives. Only four
        /// exact "" values take the early return; null parts go through the loop, where null counts
        /// as empty.
        /// </summary>
        public void SetIDs(string pref, string city, string team, string terminal)
        {
            this.PrefID = "";
            this.CityID = "";
            this.Team = "";
            this.TerminalID = "";

            if (pref == "" && city == "" && team == "" && terminal == "")
            {
                this.idAsNumericForm = "";
                return;
            }

            this.idAsNumericForm = "";

            Dictionary<TeamIDType, string> ids = new Dictionary<TeamIDType, string>();
            ids.Add(TeamIDType.Pref, pref);
            ids.Add(TeamIDType.City, city);
            ids.Add(TeamIDType.Team, team);
            ids.Add(TeamIDType.Terminal, terminal);

            bool skipping = false;

            // The first null or empty part switches on skipping, which forces it and every lower
            // part to "". Other parts are normalised by their TeamIDPart before they are stored.
            foreach (TeamIDType id_type in ids.Keys)
            {
                string str = ids[id_type];
                if (skipping || string.IsNullOrEmpty(str))
                {
                    skipping = true;
                    str = "";
                }
                else
                {
                    str = TeamIDPartInfoDictionary[id_type].GetWellFormedID(str);
                    this.idAsNumericForm += str;
                }
                SetID(id_type, str);
            }
        }

        /// <summary>
        /// Stores one part by level; Country, NA and other levels are ignored.
        /// </summary>
        private void SetID(TeamIDType type, string s)
        {
            switch (type)
            {
                case TeamIDType.Pref:
                    this.PrefID = s;
                    break;
                case TeamIDType.City:
                    this.CityID = s;
                    break;
                case TeamIDType.Team:
                    this.Team = s;
                    break;
                case TeamIDType.Terminal:
                    this.TerminalID = s;
                    break;
            }
        }

        /// <summary>
        /// Checks one part string against its level's pattern. Country or NA has no entry, so the
        /// dictionary indexer throws KeyNotFoundException.
        /// </summary>
        public static bool CheckParts(string value, TeamIDType type)
        {
            TeamIDPart part = TeamIDPartInfoDictionary[type];
            return part.IsMatch(value);
        }

        /// <summary>
        /// Cuts one part out of a full ID using the part's start offset and width. An ID too short
        /// for that part gives null, and so do a null ID or a level without a part, because the
        /// resulting exception is caught.
        /// </summary>
        public static string GetPart(string fullTeamID, TeamIDType type)
        {
            try
            {
                TeamIDPart part = TeamIDPartInfoDictionary[type];
                int start = part.GetStartPosInFullID();
                if (fullTeamID.Length < start + part.Length)
                {
                    return null;
                }
                return fullTeamID.Substring(start, part.Length);
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// The table has a value column and a display column and is keyed on teamid, so adding the
        /// same teamid twice throws a ConstraintException.
        /// </summary>
        private static DataTable GetBlankTeamTable()
        {
            DataTable teamTable = new DataTable();

            teamTable.Columns.Add("teamid", typeof(string));
            teamTable.Columns.Add("teamiddisp", typeof(string));
            teamTable.PrimaryKey = new DataColumn[1] { teamTable.Columns["teamid"] };

            return teamTable;
        }

        /// <summary>
        /// A missing data set yields the empty table rather than an exception.
        /// </summary>
        public static DataTable GetTeamTable(JissekiDataSet jd)
        {
            if(jd==null)
            {
                return GetBlankTeamTable();
            }
            
            return GetTeamTable(jd.Taishousha, jd.Jisseki);
        }

        /// <summary>
        /// Lists team IDs according to the configured area ID. A terminal-level area lists only
        /// itself. A team-level area lists one row whose key is the team ID plus the default
        /// terminal code and whose display is the area ID, so "1234567" gives key "12345671". Any
        /// other area lists the IDs found in either table, sorted.
        /// </summary>
        public static DataTable GetTeamTable(JissekiDataSet.TaishoushaDataTable tt, JissekiDataSet.JissekiDataTable jt)
        {
            DataTable teamTable = GetBlankTeamTable();

            string terminalID = SettingDataSet.AreaID;

            switch (TeamID.GetIDType(terminalID))
            {
                case TeamIDType.Terminal:
                    teamTable.Rows.Add(terminalID, terminalID);
                    return teamTable;
                case TeamIDType.Team:
                    {
                        var team = GetTeamIDForTeamJouhou(terminalID, TeamIDType.Team);
                        teamTable.Rows.Add(team, terminalID);
                    }
                    return teamTable;
            }

            var teamIDsFromTaishousha = GetTeamIDFromTaishoushaRows(tt);
            var teamIDsFromJisseki = GetTeamIDFromJissekiRows(jt);
            var teamIDsUpperLevel = GenerateUpperLevelTeamIDFromTeamID(teamIDsFromTaishousha);

            // Union removes duplicates, which the primary key on teamid requires.
            var allTeamIDs = teamIDsFromTaishousha
                .Union(teamIDsFromJisseki)
                .OrderBy(x => x);

            foreach (string id in allTeamIDs)
            {
                teamTable.Rows.Add(id, id);
            }

            return teamTable;
        }

        /// <summary>
        /// Takes the first WholeIDLength characters (8 by default) of each target ID long enough to
        /// have them and returns each prefix once; shorter IDs are dropped. The query is deferred
        /// and runs when the caller enumerates it.
        /// </summary>
        private static IEnumerable<string> GetTeamIDFromTaishoushaRows(JissekiDataSet.TaishoushaDataTable table)
        {
            var teamIDs =
              from x in table.AsEnumerable()
              where (x.TaishoushaID.Length >= WholeIDLength)
              select x.TaishoushaID.Substring(0, WholeIDLength)
              into partial_key
              group partial_key
              by partial_key
              into groups
              select groups.Key;
            return teamIDs;
        }

        /// <summary>
        /// Groups rows by target ID so each distinct ID is tested once against the TaishoushaID
        /// team-info regex, then returns the "teamid" group of each match. Different IDs can yield
        /// the same team ID, which the caller's Union removes.
        /// </summary>
        private static IEnumerable<string> GetTeamIDFromJissekiRows(JissekiDataSet.JissekiDataTable table)
        {
            var groupedByResult =
                from x in table.AsEnumerable()
                group x
                by x.TaishoushaID;

            var taishoushaIDs = from x in groupedByResult
                                where TaishoushaID.fullTaishoushaIDRegexForTeamInfo.IsMatch(x.Key)
                                select TaishoushaID.fullTaishoushaIDRegexForTeamInfo.Match(x.Key).Groups["teamid"].Value;

            return taishoushaIDs;
        }

        /// <summary>
        /// Expands each ID to its team, city, pref and country forms through GetTeamIDForTeamJouhou
        /// and returns each result once, team forms first. For "12345671" this adds "12345671",
        /// "12345", "12" and "".
        /// </summary>
        private static IEnumerable<string> GenerateUpperLevelTeamIDFromTeamID(IEnumerable<string> idList)
        {
            var list = new List<string>();

            foreach (TeamIDType idType in new TeamIDType[]{
                TeamIDType.Team
                ,TeamIDType.City
                ,TeamIDType.Pref
                ,TeamIDType.Country})
            {
                var result = from x in idList
                             select TeamID.GetTeamIDForTeamJouhou(x, idType)
                                 into partial_key
                                 group partial_key
                                 by partial_key
                                     into groups
                                     where !list.Contains(groups.Key)
                                     select groups.Key;

                // ToArray runs the query, including the Contains check against earlier levels,
                // before AddRange changes the list.
                list.AddRange(result.ToArray<string>());
            }

            return list;
        }

        /// <summary>
        /// Cuts an ID to the team-level length (7 by default), so "12345671" becomes "1234567".
        /// Null, empty or shorter IDs are returned as given.
        /// </summary>
        public static string GetTeamIDWithoutTerminalCd(string teamID) 
        {
            if (!string.IsNullOrEmpty(teamID) && teamID.Length>=TeamID.FullIDLength (TeamIDType.Team))
            {
                return teamID.Substring(0, TeamID.FullIDLength(TeamIDType.Team));
            }

            return teamID;
        }

        /// <summary>
        /// Reduces an ID to the given level. Team and Terminal keep the team-level prefix and
        /// append the default terminal code, so "12345678" becomes "12345671". City keeps 5
        /// characters, Pref 2 and Country none, giving "". Null, an ID shorter than the level, or
        /// NA and other levels return the input unchanged.
        /// </summary>
        public static string GetTeamIDForTeamJouhou(string teamID, TeamIDType type)
        {
            if (teamID == null)
            {
              return teamID;  
            } 

            // This starting value is replaced in every branch of the switch below.
            int lengthTruncated = PrefLength + DelimiterInTeamID.Length + CityLength + DelimiterInTeamID.Length + TeamLength;
            switch (type)
            { 
                case TeamIDType.Team:
                    lengthTruncated = PrefLength + DelimiterInTeamID.Length + CityLength + DelimiterInTeamID.Length + TeamLength;
                    break;

                case TeamIDType.Terminal:
                    lengthTruncated = PrefLength + DelimiterInTeamID.Length + CityLength + DelimiterInTeamID.Length + TeamLength;
                    break;

                case TeamIDType.City:
                    lengthTruncated = PrefLength + DelimiterInTeamID.Length + CityLength;
                    break;

                case TeamIDType.Pref:
                    lengthTruncated = PrefLength;
                    break;

                case TeamIDType.Country:
                    lengthTruncated = 0;
                    break;

                default:
                    lengthTruncated = -1;
                    break;
            }

            if (lengthTruncated >= 0 && teamID.Length >= lengthTruncated)
            {
                string result = teamID.Substring(0, lengthTruncated);

                switch (type){
                    case TeamIDType.Terminal:
                    case TeamIDType.Team:
                        result += DefaultTerminalIDForTeamInfo;
                        break;
                }

                return result;
            }
            
            return teamID;
        }

        /// <summary>
        /// Passes the ID to TaishoushaID.GetLongID together with a fixed label string.
        /// </summary>
        public static string GetTaishoushaIDForTeamJouhou(string teamID, TeamIDType type)
        {
            return TaishoushaID.GetLongID(teamID, "チーム");
        }

        /// <summary>
        /// Normalises the ID to team level with terminal code "1" first, so every terminal of a
        /// team maps to the same long ID.
        /// </summary>
        public static string GetTaishoushaIDForCommonTeamJouhou(string teamID)
        {
            string team1 = GetTeamIDForTeamJouhou(teamID, TeamIDType.Team);

    		return TeamID.GetTaishoushaIDForTeamJouhou( team1, TeamIDType.Team);
        }

        /// <summary>
        /// Checks only the widths and order of up to four parts. Each non-empty part must have its
        /// level's exact width, and no non-empty part may follow an empty one. ("12","345","","")
        /// is true, ("12","","67") and ("1") are false, no arguments is true, and arguments beyond
        /// four are never examined.
        /// </summary>
        public static bool IsWellFormed(params string[] cd)
        {
            bool result = true;
            int i = 0;
            bool metEmptyPart = false;
            foreach (KeyValuePair<TeamIDType, TeamIDPart> pair in TeamID.TeamIDPartInfoDictionary)
            {
                if (!(i < cd.Length))
                {
                    break;
                }

                if (metEmptyPart)
                {
                    if (!string.IsNullOrEmpty(cd[i]))
                    {
                        result = false;
                        break;
                    }
                }
                else
                {
                    if (string.IsNullOrEmpty(cd[i]))
                    {
                        metEmptyPart = true;
                    }
                    else if (cd[i].Length != pair.Value.Length)
                    {
                        result = false;
                        break;
                    }
                }

                i++;
            }

            return result;
        }

        /// <summary>
        /// True when the terminal part equals the default terminal code "1". A null ID or one too
        /// short gives a null part and so false.
        /// </summary>
        public static bool IsMainTerminal(string teamID)
        {
            string terminalid = TeamID.GetPart(teamID, TeamIDType.Terminal);

            return DefaultTerminalIDForTeamInfo.Equals(terminalid);
        }

        /// <summary>
        /// Applies the check to the area ID configured in settings.
        /// </summary>
        public static bool IsMainTerminal()
        {
            return TeamID.IsMainTerminal(SettingDataSet.AreaID);
        }
    }
}
