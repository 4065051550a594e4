namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    /// <summary>
    /// 対象者入力画面のキー（新規の場合は ""）
    /// </summary>
    public class TaishoushaKey
    {
        public TaishoushaKey(string taishoushaID)
        {
            this.TaishoushaID = taishoushaID;
        }

        public string TaishoushaID { get; private set; }
    }
}
