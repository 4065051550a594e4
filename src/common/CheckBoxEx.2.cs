using System.ComponentModel;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// CheckBox拡張クラス
    /// </summary>
    public class CheckBoxEx : CheckBox
    {
        #region フィールド

        // 項目ID
        private int itemID;

        #endregion

        #region プロパティ

        /// <summary>
        /// 項目ID
        /// </summary>
        [Category("追加項目")]
        [Description("項目IDを取得、設定します")]
        public int ItemID
        {
            get
            {
                return this.itemID;
            }
            set
            {
                this.itemID = value;
            }
        }

        #endregion
    }
}
