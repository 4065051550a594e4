/*
 * Base for data entry forms that asks before a form with unsaved changes closes. Derived forms set
 * or override DataModified and may override the message text; OnFormClosing shows the prompt and
 * cancels the close unless the answer is OK.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// データ入力フォームの基底クラス
    /// 変更がある場合は、閉じる前に確認メッセージを表示します。
    /// </summary>
    public class DataEntryFormBase : BaseForm
    {
        /// <summary>
        /// データ読み込み中の場合はtrue
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LoadingData { get; set; }

        private bool dataModified;
        /// <summary>
        /// データが変更されている場合はtrue
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool DataModified
        {
            get { return dataModified; }
            set { dataModified = value; }
        }

        /// <summary>
        /// 変更を保存せずに閉じるときの確認メッセージ
        /// </summary>
        protected virtual string GetFormClosingConfirmationMessage()
        {
            return "変更を保存せずに閉じますか？";
        }

        /// <summary>
        /// 確認はFormClosingイベントの前に行うので、派生フォームのハンドラはe.Cancelを見て処理できます。
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // A close that is already cancelled, or a form without changes, skips the prompt
            // entirely.
            if (!e.Cancel && DataModified)
            {
                // Any answer other than OK keeps the form open.
                if (MsgBox.ShowConfirm(GetFormClosingConfirmationMessage(), MessageBoxIcon.Warning) != DialogResult.OK)
                {
                    e.Cancel = true;
                }
            }
            base.OnFormClosing(e);
        }
    }
}
