/*
 * Names the choices for how printed grid text size is decided; no behaviour is attached here.
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 印刷時の文字サイズの決め方
    /// </summary>
    public enum ASSJKDataGridViewFontSizeMode
    {
        None,
        AdjustToCell,
        MinimumSizeInSameTypeCellEachRow,
        MinimumSizeInSameTypeAllCells
    }
}
