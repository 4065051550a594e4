/*
 * Wraps MessageBox.Show so each dialog uses the application name as its caption; each helper fixes
 * the buttons and icon and passes them to the four-argument ShowDialog, which returns the button
 * the user pressed.
 */
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class MsgBox
    {
        /// <summary>
        /// 既定のメッセージボックスキャプション
        /// </summary>
        public static string caption { get { return Program.AppName; } }
        /// <summary>
        /// YesNoの確認メッセージボックスを表示する
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static DialogResult ShowQuestion(string msg)
        {
            const MessageBoxButtons btn = MessageBoxButtons.YesNo;
            const MessageBoxIcon icon = MessageBoxIcon.Question;

            return ShowDialog(msg, btn, icon);
        }
        public static DialogResult ShowDialog(string msg, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Without an explicit choice the first button is the default, e.g. Yes for
            // ShowQuestion and OK for ShowInfo and ShowError.
            return ShowDialog(msg, buttons, icon, MessageBoxDefaultButton.Button1);
        }
        public static DialogResult ShowDialog(string msg, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(msg, caption, buttons, icon, defaultButton);
        }
        /// <summary>情報メッセージを表示する
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static DialogResult ShowInfo(string msg)
        {
            return ShowDialog(msg, MessageBoxButtons.OK, MessageBoxIcon.Information);

        }
        /// <summary> エラーメッセージを表示する
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static DialogResult ShowError(string msg)
        {
            return ShowDialog(msg, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// OK/Cancelの確認メッセージを表示する
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static DialogResult ShowConfirm(string msg, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2)
        {
            // Cancel (the second button) is the default unless the caller passes Button1, so
            // pressing Enter does not confirm.
            const MessageBoxButtons btn = MessageBoxButtons.OKCancel;

            return ShowDialog(msg, btn, icon, defaultButton);
        }

        /// <summary>
        /// Yes/No/Cancelの確認メッセージボックスを表示する
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public static DialogResult ShowYesNoCancel(string msg, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton = MessageBoxDefaultButton.Button2)
        {
            // By default No (the second button) is preselected; Cancel is the third button.
            const MessageBoxButtons btn = MessageBoxButtons.YesNoCancel;

            return ShowDialog(msg, btn, icon, defaultButton);
        }

    }
}
