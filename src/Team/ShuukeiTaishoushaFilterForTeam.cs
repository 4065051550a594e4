/*
 * Filters team IDs by splitting each one into prefecture, city and team parts, and it keeps one
 * set of accepted values for each part. Add fills those sets through TeamID.GetPart. HitCheck asks
 * each part's TeamSelectorInfo, held in a shared static dictionary, whether an ID passes against
 * that part's set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team {
	/// <summary>
	/// チーム用集計対象者保持クラス
	/// 列挙型で参照するグループとその値を保持します
	/// </summary>
	public class ShuukeiTaishoushaFilterForTeam : Dictionary<TeamIDType, HashSet<string>> {

		public static TeamIDType[] TeamIDTypes = new TeamIDType[] {
			TeamIDType.Pref, TeamIDType.City, TeamIDType.Team
		};

		/// <summary>
		/// 各グループのチーム選択情報オブジェクト
		/// </summary>
		private static Dictionary<TeamIDType, TeamSelectorInfo> infoArray;
		private static void InitInfoArray() {
			infoArray = new Dictionary<TeamIDType, TeamSelectorInfo>(TeamIDTypes.Length);
			var prefInfo = new TeamSelectorInfo(0, TeamID.PrefLength, null);
			// Each part's position is derived from the previous one plus the delimiter length, so
			// the prefecture, city and team order must be kept.
			var cityInfo = prefInfo.GetNextPartInfo(TeamID.DelimiterInTeamID.Length, TeamID.CityLength, null);
			var teamInfo = cityInfo.GetNextPartInfo(TeamID.DelimiterInTeamID.Length, TeamID.TeamLength, null);
			infoArray.Add(TeamIDType.Pref, prefInfo);
			infoArray.Add(TeamIDType.City, cityInfo);
			infoArray.Add(TeamIDType.Team, teamInfo);
		}
		public TeamSelectorInfo GetTeamSelectorInfo( TeamIDType type ) {
			if ( infoArray.ContainsKey( type ) ) {
				return infoArray[type];
			}
			// Null is returned only for a type outside the three added above.
			return null;
		}

		/// <summary>
		/// 条件が設定されているかどうか
		/// </summary>
		/// <returns></returns>
		public bool IsJoukenBlank() {
			foreach ( var valueSet in this.Values ) {
				// Returns false at the first non-empty set, so the filter counts as blank only
				// when every set is empty, as it is right after Clear.
				if ( 0 < valueSet.Count ) {
					return false;
				}
			}
			return true;
		}

		static ShuukeiTaishoushaFilterForTeam() {
			InitInfoArray();
		}

		public ShuukeiTaishoushaFilterForTeam():base(TeamIDTypes.Length) {
			// This is the hiding Clear, which inserts an empty set for every TeamIDTypes entry, so
			// the indexer lookups in Add always find a set.
			this.Clear();
			InitInfoArray();
		}
		/// <summary>
		/// チーム絞込み用チームIDリストで初期化
		/// </summary>
		/// <param name="teamIDList"></param>
		public ShuukeiTaishoushaFilterForTeam( IEnumerable<string> teamIDList )
			: this() {
			foreach (var teamID in teamIDList) {
				this.Add(teamID);
			}
		}
		/// <summary>
		/// ハッシュセットを全て空にする
		/// </summary>
		public new void Clear() {

			base.Clear();
			foreach (TeamIDType TeamIDType in TeamIDTypes) {
				base.Add(TeamIDType, new HashSet<string>());
			}
		}
		/// <summary>
		/// チームIDの各情報を取得して、該当するグループの配列に出力する
		/// </summary>
		/// <param name="teamID"></param>
		public void Add( string teamID ) {

			foreach (TeamIDType TeamIDType in TeamIDTypes) {
				var value = TeamID.GetPart(teamID, TeamIDType);
				var hashSet = this[TeamIDType];
				if ( !hashSet.Contains(value) ) {
					hashSet.Add(value);
				}
			}
		}

		public bool HitCheck( string teamID ) {


			// With no keys at all, every ID passes.
			if (Keys.Count()==0) {
				return true;
			}

			foreach (KeyValuePair<TeamIDType, HashSet<string>> pair in this) {
				var type = pair.Key;
				var set = pair.Value;
				// Any single part failing rejects the ID, so all parts must match. Keys without
				// selector info are skipped.
				if (infoArray.ContainsKey(type) && !infoArray[type].HitCheck(teamID, set)) {
					return false;
				}
			}
			return true;

		}
	}

}
