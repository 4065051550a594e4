/*
 * Rewrites a person ID by swapping its leading team ID for a new one.
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 対象者IDの先頭のチームIDを付け替える
    /// </summary>
    public class TaishoushaIDConverter
    {
        protected string oldTeamID;
        protected string newTeamID;
        protected int lengthToReplace;

        public TaishoushaIDConverter(string oldTeamID, string newTeamID)
        {
            this.oldTeamID = oldTeamID;
            this.newTeamID = newTeamID;
            this.lengthToReplace = oldTeamID.Length;
        }

        public virtual string Convert(string oldTaishoushaID)
        {
            // Drops as many leading characters as the old team ID has, without comparing them; old
            // "12" and new "345" turn "12007" into "345007", and an ID shorter than the old team
            // ID throws.
            return this.newTeamID + oldTaishoushaID.Substring(this.lengthToReplace);
        }
    }
}
