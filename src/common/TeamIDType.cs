namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// コードの種類。NA は不明（null または一致なし）、Country は全国
    /// </summary>
    public enum TeamIDType
    {
        NA,
        Country,
        Pref,
        City,
        Team,
        Terminal
    }
}
