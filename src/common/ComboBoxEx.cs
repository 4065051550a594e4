/*
 * Flags a combo box as modified when the user commits a selection, types text, or changes the
 * selection while it has focus; the flag is only ever set here, so callers must reset it.
 */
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
        /// 利用者が選択または文字列を変更した場合はtrue。
        /// プログラムからの値の設定（読み込み、選択イベントによるクリア）では変わりません。
        /// </summary>
        public bool Modified { get; set; }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            Modified = true;
            base.OnSelectionChangeCommitted(e);
        }

        /// <summary>
        /// Monoはキーボードでの選択ではSelectionChangeCommittedを発生させないので、フォーカスがあるときの選択変更も利用者の変更とします。
        /// </summary>
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            // A selection changed by code while the box has focus also counts as a user change.
            if (Focused)
            {
                Modified = true;
            }
            base.OnSelectedIndexChanged(e);
        }

        protected override void OnTextUpdate(EventArgs e)
        {
            Modified = true;
            base.OnTextUpdate(e);
        }
    }
}
