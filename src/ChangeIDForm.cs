/*
 * Dialog that renames one subject ID across the in-memory data and saves it. The constructor keeps
 * the old ID and its team part. The OK handler checks the new short ID and refuses one that
 * already appears in the subject list or in Jisseki. It then rewrites TaishoushaID on every
 * matching Jisseki, MonsinJisseki and Taishousha row of JissekiDataSet.Master and writes the data
 * file. If any step throws, RejectChanges is called, the message is shown and the dialog stays
 * open.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    /// <summary>
    /// 対象者IDの変更画面。実績・問診回答・対象者一覧の対象者IDを書き換えて保存します。
    /// </summary>
    public partial class ChangeIDForm : BaseForm
    {
        private string oldTaishoushaID;
        private string teamID;

        public ChangeIDForm(string oldTaishoushaID)
        {
            InitializeComponent();
            this.oldTaishoushaID = oldTaishoushaID;
            // 端末コード部分は元の対象者IDのものを引き継ぐ
            this.teamID = TaishoushaID.GetTeamID(oldTaishoushaID) ?? SettingDataSet.AreaID;
            this.oldIDLabel.Text = oldTaishoushaID;
            // Only the short part is typed into the text box. The label shows the fixed team part
            // and delimiter, and GetLongID joins the two when OK is pressed.
            this.teamIDLabel.Text = this.teamID + TaishoushaID.DelimiterBetweenTeamAndTaishousha;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (TaishoushaID.GetShortID(this.taishoushaIDTextBox1.Text) == null)
            {
                MsgBox.ShowError("対象者IDを正しく入力してください。");
                return;
            }
            string newID = TaishoushaID.GetLongID(this.teamID, this.taishoushaIDTextBox1.Text);

            JissekiDataSet mstr = JissekiDataSet.Master;
            // Jisseki is searched as well because the subject list is derived from it and leaves
            // out team-information IDs.
            if (mstr.Taishousha.FindByTaishoushaID(newID) != null || mstr.Jisseki.Any(x => x.TaishoushaID == newID))
            {
                MsgBox.ShowError(string.Format("対象者ID（{0}）は既に使われています。", newID));
                return;
            }

            try
            {
                // RejectChanges で今回の変更だけを戻せるよう、先に確定させる
                mstr.AcceptChanges();

                // Each query is copied with ToArray before its loop, so the key changes made
                // inside the loop do not act on a live enumeration.
                foreach (JissekiDataSet.JissekiRow row in mstr.Jisseki.Where(x => x.TaishoushaID == oldTaishoushaID).ToArray())
                {
                    row.TaishoushaID = newID;
                }
                foreach (JissekiDataSet.MonsinJissekiRow row in mstr.MonsinJisseki.Where(x => x.TaishoushaID == oldTaishoushaID).ToArray())
                {
                    row.TaishoushaID = newID;
                }
                // The derived list row is renamed in place, so callers see the new ID without
                // rebuilding the list.
                foreach (JissekiDataSet.TaishoushaRow row in mstr.Taishousha.Where(x => x.TaishoushaID == oldTaishoushaID).ToArray())
                {
                    row.TaishoushaID = newID;
                }

                mstr.AcceptChanges();

                JissekiDataSet.SaveJisseki();
            }
            catch (Exception ex)
            {
                mstr.RejectChanges();
                MsgBox.ShowError("対象者IDの変更中にエラーが発生しました。\r\n" + ex.Message);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
