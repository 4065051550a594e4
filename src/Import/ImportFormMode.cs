namespace fensaRex.ShokiShuuchuuJissekiKanri.Import
{
    /// <summary>
    /// 取込画面のモード
    /// </summary>
    public enum ImportFormMode
    {
        SameVersionData,
        PreviousVersionData
    }
}
