/*
 * Team entry with a check flag. Items compare by TeamID alone, so collections treat two items with
 * the same ID as equal even if their names or flags differ. ExactlyEquals also requires matching
 * TeamName.
 */
using System;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class TeamListItem
    {
        #region フィールド
        public bool Checked;
        public string TeamID;
        public string TeamName;
        #endregion フィールド
        #region コンストラクタ
        /// <summary>
        /// The ID doubles as the display name.
        /// </summary>
        public TeamListItem(string teamID) : this(teamID, teamID) { }

        public TeamListItem(string teamID, string teamName) : this(teamID, teamName, false) { }

        public TeamListItem(string teamID, string teamName, bool isChecked)
        {
            this.Checked = isChecked;
            this.TeamID = teamID;
            this.TeamName = teamName;
        }
        #endregion コンストラクタ

        #region オーバーライド

        public override bool Equals(object obj)
        {
            // Requires exactly the same runtime type, so an instance of a subclass never equals a
            // TeamListItem. TeamID must not be null, because both Equals and GetHashCode call
            // methods on it.
            if (obj == null || obj.GetType() != this.GetType()) return false;
            return ((TeamListItem)obj).TeamID.Equals(this.TeamID);
        }

        public override int GetHashCode()
        {
            return this.TeamID.GetHashCode();
        }

        #endregion オーバーライド

        public bool ExactlyEquals(object obj)
        {
            // The other item's TeamName must not be null once the IDs match.
            return Equals(obj) && ((TeamListItem)obj).TeamName.Equals(TeamName);
        }

    }
}
