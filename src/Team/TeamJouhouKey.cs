/*
 * Pairs a team ID with a year to identify one team information screen.
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.Team
{
    /// <summary>
    /// チーム情報画面のキー
    /// </summary>
    public class TeamJouhouKey
    {
        public string TeamID { get; set; }
        public int Nendo { get; set; }
    }
}
