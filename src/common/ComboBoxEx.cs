using System;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 変更フラグ付きコンボボックス
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        /// <summary>
        /// 選択または文字列が変更された場合はtrue。読み込み後は呼び出し側でクリアします。
        /// </summary>
        public bool Modified { get; set; }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            Modified = true;
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Modified = true;
            base.OnTextChanged(e);
        }
    }
}
