/*
 * Holds an item ID and sub-number pair with value equality and a matching hash, so equal pairs act
 * as the same key; constructors taking the data set's item ID enum cast it to int.
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    using Data = fensaRex.ShokiShuuchuuJissekiKanri.Data;

    public class JissekiItemKey
    {
        public int ItemID { get; set; }
        public int ItemSubNo { get; set; }

        /// <summary>
        /// Sub-number defaults to 0, so a key built from 5 equals one built from (5, 0).
        /// </summary>
        public JissekiItemKey(int itemID)
            : this(itemID, 0) { }

        public JissekiItemKey(Data.JissekiDataSet.JissekiItemID itemID)
            : this((int)itemID) { }

        public JissekiItemKey(Data.JissekiDataSet.JissekiItemID itemID, int itemSubNo)
            : this((int)itemID, itemSubNo) { }

        public JissekiItemKey(int itemID, int itemSubNo)
        {
            this.ItemID = itemID;
            this.ItemSubNo = itemSubNo;
        }

        public override bool Equals(object obj)
        {
            // A null or non-key argument fails this cast and returns false.
            var tgt = obj as JissekiItemKey;
            if (tgt != null)
            {
                return ((this.ItemID == tgt.ItemID) && (this.ItemSubNo == tgt.ItemSubNo));
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Hashes the text form, for example "#5-0" for (5, 0), so keys equal under Equals
            // share a hash.
            return this.ToString().GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("#{0}-{1}", this.ItemID, this.ItemSubNo);
        }
    }
}
