/*
 * Names the ways teams can be selected: NA, Single or Multi.
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// チーム選択の方法
    /// </summary>
    public enum TeamSelectMode
    {
        NA,
        Single,
        Multi
    }
}
