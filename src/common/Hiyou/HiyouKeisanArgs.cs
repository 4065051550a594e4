/*
 * Holds the inputs and results of one cost calculation for a single TaishoushaID: the visit and
 * meeting totals, their status texts, the accumulated detail lines and the problems. HiyouGoukei
 * adds the two totals, and Status turns non-blank status texts into one message. The team ID for
 * team information is resolved from the stored value or from the TaishoushaID when it is read.
 */
using System;
using System.Collections.Generic;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common.Hiyou
{
    public class HiyouKeisanArgs
    {
        public bool DataUmu = false;
        public bool KeisanKahi = true;
        public decimal HoumonHiyouGoukei = 0;
        public decimal KaigiHiyouGoukei = 0;
        public string HoumonHiyouStatus = "";
        public string KaigiHiyouStatus = "";
        public List<string> DetailList = new List<string>();
        public HiyouKeisanProblems Problems = new HiyouKeisanProblems();
        string teamIDForTeamJouhou;

        public string TaishoushaID { get; private set; }
        public string TeamIDForTeamJouhou
        {
            get
            {
                // When no team ID was given, it is derived from TaishoushaID on every read,
                // because the derived value is not stored back into the field.
                var teamIDForJouhou = teamIDForTeamJouhou;
                if(teamIDForJouhou == null)
                {
                    var teamID = fensaRex.ShokiShuuchuuJissekiKanri.common.TaishoushaID.GetTeamID(this.TaishoushaID);
                    teamIDForJouhou = TeamID.GetTeamIDForTeamJouhou(teamID, TeamIDType.Terminal);
                }
                return TeamID.GetTaishoushaIDForTeamJouhou(teamIDForJouhou, TeamIDType.Terminal);
            }
            private set
            {
                teamIDForTeamJouhou = value;
            }
        }
        public string Status
        {
            get
            {
                // Example: HoumonHiyouStatus "A" and KaigiHiyouStatus "" give "(計算不可:A)", because
                // Trim drops the trailing space left by the empty second status.
                if(!string.IsNullOrWhiteSpace(HoumonHiyouStatus) || !string.IsNullOrWhiteSpace(KaigiHiyouStatus))
                {
                    return "(計算不可:" + string.Format("{0} {1}", HoumonHiyouStatus, KaigiHiyouStatus).Trim() + ")";
                }
                else return "";
            }
        }
        string detail;
        public string Detail { get { return detail; } set { detail = value; } }
        /// <summary>
        /// Appends to Detail with CRLF between entries, with no leading separator for the first
        /// entry, and also keeps each piece in DetailList. Assigning Detail directly does not
        /// update DetailList.
        /// </summary>
        public void AddDetail(string detail)
        {
            if(!string.IsNullOrEmpty(Detail)) Detail += "\r\n";
            Detail += detail;
            DetailList.Add(detail);
        }
        public decimal TaishoushaSuu { get; private set; }
        public decimal HiyouGoukei
        {
            get
            {
                // Example: 1200 + 300 gives 1500.
                return HoumonHiyouGoukei + KaigiHiyouGoukei;
            }
        }

        /// <summary>
        /// Passes null, so TeamIDForTeamJouhou falls back to deriving the team ID from
        /// taishoushaID.
        /// </summary>
        public HiyouKeisanArgs(string taishoushaID) : this(taishoushaID, null) { }
        public HiyouKeisanArgs(string taishoushaID, string teamIDForTeamJouhou)
        {
            this.TaishoushaID = taishoushaID;
            this.TaishoushaSuu = 0;
            this.teamIDForTeamJouhou = teamIDForTeamJouhou;
        }
    }
}
