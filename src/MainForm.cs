/*
 * Runs the main menu: Load disables the buttons, Shown sets up the grid columns and starts
 * backgroundWorker1, which builds the shared JissekiDataSet.Master while reporting stage codes to
 * the status strip, and RunWorkerCompleted binds a sorted DataView of the person table to the grid
 * and restores the buttons. Right-click and Delete-key handling fill rightClickedRows and
 * rightClickedRow, which the delete, ID change and include-in-totals actions then read, so a
 * selection helper must run before those actions. Each data change is written to the person row
 * and, for flags and memos, to the Jisseki item rows, then saved synchronously and reflected in
 * the count shown on the list's group box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using fensaRex.ShokiShuuchuuJissekiKanri.Team;
using fensaRex.ShokiShuuchuuJissekiKanri.Import;
using fensaRex.ShokiShuuchuuJissekiKanri.Settei;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    public partial class MainForm : BaseForm
    {
        /// <summary>
        /// The constructor only builds the controls; data loading waits for Load and Shown.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only two columns react to a click: the edit button column opens the entry form for that
        /// row, and the include-in-totals checkbox column flips the row's flag; clicks in other
        /// columns do nothing.
        /// </summary>
        private void TaishoushaListGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;     // ヘッダ行は無視

            if (e.ColumnIndex == this.cDetail.Index) {
                // クリックした中に明細行があったら対象者エントリフォームを開く
                this.EditTaishousha(e.RowIndex);
            }
            else if (e.ColumnIndex == this.cShuukeiTaishou.Index) {
                // 集計対象に含めるかチェック変更
                InvertShuukeiTaishouFlag(e.RowIndex);
            }
        }

        /// <summary>
        /// 集計対象チェックの反転
        /// </summary>
        /// <param name="rowIndex"></param>
        private void InvertShuukeiTaishouFlag(int rowIndex)
        {
            // An index outside the grid's rows returns without any change.
            if (rowIndex < 0 || TaishoushaListGrid.Rows.Count <= rowIndex) {
                return;
            }
            // A grid row without a DataRowView, or whose row is not a TaishoushaRow, is skipped
            // silently.
            DataRowView rowView = this.TaishoushaListGrid.Rows[rowIndex].DataBoundItem as DataRowView;
            if (rowView != null) {
                var targetRow = rowView.Row as JissekiDataSet.TaishoushaRow;

                if (targetRow != null) {
                    // 対象行であったら、集計対象を反転させる
                    bool val = !JissekiDataSet.IsShuukeiTaishoushaValue(targetRow.ShuukeiTaishousha);
                    // val is the negated current flag, and GetShuukeiTaishoushaValue turns it back
                    // into the string form the person row stores.
                    string valstr = JissekiDataSet.GetShuukeiTaishoushaValue(val);

                    targetRow.ShuukeiTaishousha = valstr;       // 対象者節の更新
                    // The flag lives in two places, the person row and the Jisseki item rows, and
                    // both are updated before the save so they stay in step.
                    JissekiDataSet.SetShuukeiTaishou(JissekiDataSet.Master.Jisseki, targetRow.TaishoushaID, val);

                    // 対象者節データの変更をファイルに保存（同期処理）
                    this.SaveJisseki(false);

                    // リスト表示をリフレッシュ
                    this.TaishoushaListGrid.Invalidate();
                    // The group box title shows how many people are excluded, so it is recomputed
                    // after each flip.
                    this.UpdateRecordCountLabel();
                }
            }
        }

        /// <summary>
        /// Asks for a person ID first; the dialog also reports whether the ID is new, which picks
        /// AddNew or Edit mode for the entry form. Any result other than OK does nothing.
        /// </summary>
        private void AddTaishoushaButton_Click(object sender, EventArgs e)
        {
            using (NewIDForm form = new NewIDForm()) {
                DialogResult ret = form.ShowDialog();
                string taishoushaID;
                switch (ret) {
                    case DialogResult.OK:
                        taishoushaID = form.TaishoushaID;
                        if (form.IsNewTaishoushaID) {
                            this.OpenTaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.AddNew, taishoushaID);
                        }
                        else {
                            this.OpenTaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.Edit, taishoushaID);
                        }
                        // Runs after the modal entry form has closed, so a person added there is
                        // counted.
                        this.UpdateRecordCountLabel();
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the entry form in Edit mode for the person bound to the grid row; the
        /// GetTaishoushaRow lookup runs only after the modal form has closed.
        /// </summary>
        private void EditTaishousha(int rowIndex)
        {
            TaishoushaEntryForm.TaishoushaEntryFormMode mode = TaishoushaEntryForm.TaishoushaEntryFormMode.Edit;

            DataRowView rowView = TaishoushaListGrid.Rows[rowIndex].DataBoundItem as DataRowView;
            if (rowView != null) {
                var row = rowView.Row as JissekiDataSet.TaishoushaRow;

                if (row != null) {
                    this.OpenTaishoushaEntryForm(mode, row.TaishoushaID);
                    JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, row.TaishoushaID);
                }
                else {
                    this.OpenTaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode.AddNew, string.Empty);
                    JissekiDataSet.GetTaishoushaRow(JissekiDataSet.Master.Jisseki, row.TaishoushaID);
                    UpdateRecordCountLabel();
                }
            }
        }

        /// <summary>
        /// 対象者ID入力のためのフォームを開く
        /// </summary>
        /// <param name="mode">開始モード</param>
        /// <param name="key">開始時の対象者ID</param>
        private void OpenTaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode mode, string key)
        {
            // The flag is cleared before the lookup, so GetTaishoushaEntryForm returns null, a
            // fresh form is built without close handlers, and the using block disposes it once
            // ShowDialog returns.
            this.KeepHiddenTaishoushaEntryForm = false;
            var form = this.GetTaishoushaEntryForm(mode, key);
            // 表示されていないフォームを流用できない場合には、新しく生成する

            if (form == null) {
                form = new TaishoushaEntryForm(mode, key);
                // Only while keeping is on does a new form get the handlers that turn closing into
                // hiding, and get tracked in forms for later reuse.
                if (this.KeepHiddenTaishoushaEntryForm) {
                    form.FormClosing += new FormClosingEventHandler(form_FormClosing);
                    form.FormClosed += new FormClosedEventHandler(form_FormClosed);
                    this.forms.Add(form);
                }
            }
            using (form) {
                form.ShowDialog();
            }
        }

        /// <summary>
        /// 非表示になっている対象者入力フォームを取得し、モードと対象者IDを設定する
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private TaishoushaEntryForm GetTaishoushaEntryForm(TaishoushaEntryForm.TaishoushaEntryFormMode mode, string key)
        {
            // Reuses the first tracked form that is not visible, giving it the new mode and key;
            // returns null when keeping is off, the list is null, or every tracked form is
            // visible.
            TaishoushaEntryForm form = null;
            if (this.forms != null && this.KeepHiddenTaishoushaEntryForm) {
                foreach (var f in this.forms) {
                    if (!f.Visible) {
                        form = f;
                        f.Mode = mode;
                        f.Key = new TaishoushaKey(key);
                        break;
                    }
                }
            }
            return form;
        }

        /// <summary>
        /// フォームを閉じるときに実行されるイベントを、キャンセルして代わりに非表示にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Shutdown, application exit and owner closing let the close go ahead; only a user or
            // unspecified close is turned into Hide plus Cancel, and only while keeping is on.
            switch (e.CloseReason) {
                case CloseReason.WindowsShutDown:
                case CloseReason.ApplicationExitCall:
                    break;

                case CloseReason.FormOwnerClosing:
                    // 何もしない
                    break;

                case CloseReason.None:
                case CloseReason.UserClosing: {
                        // ユーザーによる[×ボタン]押下 入力内容を消さない
                        if (this.KeepHiddenTaishoushaEntryForm) {
                            // Hide runs only if no other handler has already cancelled and the
                            // form is still shown; Cancel is set either way.
                            if (!e.Cancel && ((Form)sender).Visible) {
                                ((Form)sender).Hide();
                            }
                            e.Cancel = true;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// 対象者入力画面が閉じられたときに呼び出される
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Hides a tracked entry form after it closes while keeping is on; any exception here
            // is swallowed so closing the form never fails.
            try {
                TaishoushaEntryForm form = sender as TaishoushaEntryForm;
                if (form != null && this.forms != null && this.KeepHiddenTaishoushaEntryForm) {
                    form.Hide();
                }
            }
            catch {
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Adding people is allowed only when the area ID is of Terminal type. This is set
            // before the blanket disable below, which records only buttons that are enabled, so on
            // other areas the add button stays disabled after loading.
            TeamIDType teamType = TeamID.GetIDType(SettingDataSet.AreaID);
            switch (teamType) {
                // 本番ターミナル
                case TeamIDType.Terminal:
                    this.AddTaishoushaButton.Enabled = true;
                    break;

                default:
                    this.AddTaishoushaButton.Enabled = false;
                    break;
            }
            // Buttons stay disabled until backgroundWorker1 finishes loading, when
            // RunWorkerCompleted re-enables them if the load did not fail.
            this.EnableButtons(false);      // データ読み込み終わるまではボタン無効
        }

        /// <summary>
        /// Runs from Shown before the data source is assigned: with AutoGenerateColumns off,
        /// binding fills only the columns set up in InitializeComponent, matched by their
        /// DataPropertyName, instead of adding a column for every table field.
        /// </summary>
        private void SetupDataGridViewColumns()
        {
            var col = this.cDetail;
            col.Text = "?";
            // Every button cell shows the column's Text rather than a bound value; the width set
            // here replaces the 80 set in InitializeComponent.
            col.UseColumnTextForButtonValue = true;
            col.DefaultCellStyle.Font = new Font("Wingdings", 12);
            col.MinimumWidth = 40;
            col.Width = 40;

            // Row headers use the default cell font's family at 12 points.
            this.TaishoushaListGrid.RowHeadersDefaultCellStyle.Font = new Font(this.TaishoushaListGrid.DefaultCellStyle.Font.FontFamily, 12);
            this.TaishoushaListGrid.RowTemplate.Resizable = DataGridViewTriState.False;
            this.TaishoushaListGrid.AutoGenerateColumns = false;
        }

        /// <summary>
        /// Closes every tracked entry form that is not already disposed or disposing, so kept forms
        /// do not outlive the main form.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.forms == null) return;
            foreach (var f in this.forms) {
                if (f != null && f.Disposing == false && f.IsDisposed == false) {
                    f.Close();
                }
            }
        }

        /// <summary>
        /// Each menu button opens its dialog modally and disposes it when the dialog returns.
        /// </summary>
        private void EditTeamInfoButton_Click(object sender, EventArgs e)
        {
            using (TeamJouhou formJouhou = new TeamJouhou()) {
                formJouhou.ShowDialog();
            }
        }

        private void menuButton2_Click(object sender, EventArgs e)
        {
            using (ExportDataForm f = new ExportDataForm()) {
                f.ShowDialog();
            }
        }

        private void TeamSihyouButton_Click(object sender, EventArgs e)
        {
            using (TeamSoukatu form = new TeamSoukatu()) {
                form.ShowDialog();
            }
        }

        private void TaishoushaListGrid_Sorted(object sender, EventArgs e)
        {
        }

        private void TaishoushaListGrid_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            Debug.WriteLine("CellEndEdit");
            // cRemarks is the memo column, the only text column here that is not read-only.
            if (e.RowIndex < 0 || e.ColumnIndex != this.cRemarks.Index) {
                Debug.WriteLine("CellEndEdit:途中でRETURN");
                return;      // ヘッダ行、無関係の列の編集は無視
            }

            DataRowView rowView = this.TaishoushaListGrid.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (rowView != null) {
                Debug.WriteLine("CellEndEdit:変更処理開始");
                var targetRow = rowView.Row as JissekiDataSet.TaishoushaRow;

                if (targetRow != null) {
                    // A null memo is stored as an empty string; it is copied into the Jisseki
                    // table as item Memo, sub-number 0, under the person ID, then saved
                    // synchronously so the edit is on disk before the next action.
                    string memo = targetRow.IsTaishoushaMemoNull()
                        ? ""
                        : targetRow.TaishoushaMemo;
                    string oid = targetRow.TaishoushaID;

                    Debug.WriteLine("{0}={1}", oid, memo);
                    JissekiDataSet.SetJissekiValue(JissekiDataSet.Master.Jisseki, oid, JissekiDataSet.JissekiItemID.Memo, 0, memo);

                    SaveJisseki(false);
                }
            }
        }

        private void TaishoushaListGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Deleting is Terminal-only, as the right-click menu offers it.
            if (e.KeyCode == Keys.Delete && this.TaishoushaListGrid.CurrentCell != null && this.TaishoushaListGrid.CurrentCell.RowIndex >= 0
                && TeamID.GetIDType(SettingDataSet.AreaID) == TeamIDType.Terminal) {
                // The Delete key builds the selection the same way a right click does, filling
                // rightClickedRows, then runs the same deletion path with its two confirmations.
                int rowIndex = TaishoushaListGrid.CurrentRow.Index;
                int count = this.multiRowSelection ? SelectMultiRows(rowIndex) : SelectSingleRow(rowIndex);

                this.DeleteTaishousha();
            }
        }

        private void tsmDeleteTaishousha_Click(object sender, EventArgs e)
        {
            this.DeleteTaishousha();
        }

        /// <summary>
        /// 対象者の削除
        /// </summary>
        private void DeleteTaishousha()
        {
            // Deletes the people in rightClickedRows, so a right click or the Delete key must have
            // filled that list first; without a current cell, a clicked row or any selected ID it
            // returns without a message.
            if (this.TaishoushaListGrid.CurrentCell == null) return;

            var oids = this.rightClickedRows == null ? null : this.rightClickedRows.AsEnumerable().Select(x => x.TaishoushaID).ToArray();
            string oid = this.GetClickedTaishoushaID();
            if (DBStatic.IsNullOrDBNullOrEmptyString(oid)) {
                return;
            }

            if (oids == null || oids.Length == 0) {
                return;
            }

            JissekiDataSet mstr = JissekiDataSet.Master;

            // 対象者が行を削除してよいかの確認
            {
                // One person is named by oids[0], several by their count; for example three
                // selected rows give a message about 3 people. Both prompts default to the second
                // button.
                string msg = oids.Length == 1
                                ? string.Format("対象者情報を削除します。\r\n(対象者ID＝{0})", oids[0])
                                : string.Format("選択されている{0}人の対象者情報を削除します。", oids.Length);
                var dialogResult = MsgBox.ShowConfirm(msg, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (dialogResult != DialogResult.OK) return;

                msg = oids.Length == 1
                                ? string.Format("削除すると元に戻すことはできません。\r\nよろしいですか？" + "\r\n(対象者ID={0})", oid)
                                : string.Format("削除すると元に戻すことはできません。\r\nよろしいですか？" + "\r\n({0}人)", oids.Length);

                dialogResult = MsgBox.ShowConfirm(msg, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                if (dialogResult != DialogResult.OK) {
                    return;
                }
            }

            // 実績回答・問診回答の削除
            try {
                // Accepting first leaves every row Unchanged, so Delete only marks rows as Deleted
                // rather than removing them, which keeps the foreach over Rows valid and leaves
                // only these deletions for RejectChanges to undo.
                mstr.Jisseki.AcceptChanges();
                foreach (JissekiDataSet.JissekiRow row in mstr.Jisseki.Rows) {
                    if (oids.Contains(row.TaishoushaID)) {
                        row.Delete();
                    }
                }

                mstr.MonsinJisseki.AcceptChanges();
                foreach (JissekiDataSet.MonsinJissekiRow row in mstr.MonsinJisseki.Rows) {
                    if (oids.Contains(row.TaishoushaID)) {
                        row.Delete();
                    }
                }

                // 対象者節の削除
                mstr.Taishousha.AcceptChanges();
                foreach (JissekiDataSet.TaishoushaRow row in mstr.Taishousha.Rows) {
                    if (oids.Contains(row.TaishoushaID)) {
                        row.Delete();
                    }
                }

                // Accepting now drops the marked rows from all three tables before the file is
                // written and before the grid's current-rows view is repainted.
                mstr.Jisseki.AcceptChanges();
                mstr.MonsinJisseki.AcceptChanges();
                mstr.Taishousha.AcceptChanges();

                // 対象者節データの登録
                SaveJisseki(false);     // 同期呼び出し

                // 対象者数の表示
                this.UpdateRecordCountLabel();

                {
                    string msg = oids.Length == 1
                                    ? string.Format("削除しました。\r\n(対象者ID={0})", oids[0])
                                    : string.Format("削除しました。\r\n({0}人)", oids.Length);
                    MsgBox.ShowInfo(msg);
                }
            }
            catch (Exception e) {
                // On failure each table rolls back its pending deletions, restoring rows that were
                // marked but not yet accepted.
                mstr.Jisseki.RejectChanges();
                mstr.MonsinJisseki.RejectChanges();
                mstr.Taishousha.RejectChanges();
                MsgBox.ShowError("データ削除中にエラーが発生しました。\r\n" + e.Message);
            }
        }

        /// <summary>
        /// 右クリックされた対象者IDを取得する
        /// </summary>
        /// <returns></returns>
        private string GetClickedTaishoushaID()
        {
            // Returns the ID from the row last set by the selection helpers, or null when none is
            // set.
            return this.rightClickedRow != null ? this.rightClickedRow.TaishoushaID : null;
        }

        /// <summary>
        /// 右クリックされた可能性がある際に呼び出される
        /// </summary>
        private void TaishoushaListGrid_CellContextMenuStripNeeded(object sender, DataGridViewCellContextMenuStripNeededEventArgs e)
        {
            // Right clicks on data rows first rebuild the selection, then pick the menu; header
            // clicks and clicks that yield no person row get no menu.
            if (e.RowIndex >= 0) {
                int idx = e.RowIndex;
                int count = this.multiRowSelection ? SelectMultiRows(idx) : SelectSingleRow(idx);

                if (this.rightClickedRow == null || this.rightClickedRows.Count == 0) {
                    e.ContextMenuStrip = null;
                }
                else {
                    e.ContextMenuStrip = cmsGrid;

                    {
                        // Deleting needs a Terminal area ID, and changing an ID also needs exactly
                        // one selected person.
                        TeamIDType teamType = TeamID.GetIDType(SettingDataSet.AreaID);
                        bool isTerminal = teamType == TeamIDType.Terminal;
                        this.tsmDeleteTaishousha.Enabled = isTerminal;
                        this.tsmChangeTaishoushaID.Enabled = isTerminal && rightClickedRows.Count == 1;
                    }

                    bool allRowsTrue;
                    bool allRowsFalse;
                    // For example, two included people and one excluded give mixed flags, so both
                    // the include and the exclude items stay enabled; the toggle item is always
                    // hidden from this menu.
                    this.GetShuukeiTaishouStatus(out allRowsTrue, out allRowsFalse);

                    this.tsmShuukeiTaishouCheck.Visible = false;

                    // いずれもfalse ⇒ 集計対象に含める、集計対象から外すの選択肢を表示
                    if (!allRowsTrue && !allRowsFalse) {
                        this.tsmShuukeiTaishousha.Enabled = true;      // 集計対象に含める
                        this.tsmShuukeiTaishouOff.Enabled = true;      // 集計対象から外す
                    }
                    else if (allRowsTrue) {
                        // いずれもTrue ⇒ 集計対象から外すの選択肢を表示
                        this.tsmShuukeiTaishousha.Enabled = false;      // 集計対象に含める
                        this.tsmShuukeiTaishouOff.Enabled = true;      // 集計対象から外す
                    }
                    else {
                        // いずれもFalse ⇒ 集計対象に含めるの選択肢を表示
                        this.tsmShuukeiTaishousha.Enabled = true;      // 集計対象に含める
                        this.tsmShuukeiTaishouOff.Enabled = false;      // 集計対象から外す
                    }
                }
            }
            else {
                e.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Mono's DataGridView never raises CellContextMenuStripNeeded, so under Mono a right
        /// click asks that handler for the menu and shows it.
        /// </summary>
        private void TaishoushaListGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Type.GetType("Mono.Runtime") resolves only under Mono, so elsewhere this handler
            // returns at once and the grid raises the menu event itself.
            if (e.Button != MouseButtons.Right || Type.GetType("Mono.Runtime") == null) return;
            var args = new DataGridViewCellContextMenuStripNeededEventArgs(e.ColumnIndex, e.RowIndex);
            this.TaishoushaListGrid_CellContextMenuStripNeeded(sender, args);
            // The menu opens at the current screen position of the mouse cursor.
            if (args.ContextMenuStrip != null) args.ContextMenuStrip.Show(Control.MousePosition);
        }

        /// <summary>
        /// 対象行における 集計対象情報 の真偽を取得する
        /// </summary>
        /// <param name="allRowsTrue"></param>
        /// <param name="allRowsFalse"></param>
        private void GetShuukeiTaishouStatus(out bool allRowsTrue, out bool allRowsFalse)
        {
            // Both flags start true and each row clears one of them: an included row clears
            // allRowsFalse, an excluded row clears allRowsTrue. With an empty list both stay true,
            // which the caller avoids by checking Count first.
            allRowsTrue = true;
            allRowsFalse = true;
            foreach (var row in this.rightClickedRows) {
                if (JissekiDataSet.IsShuukeiTaishou(row.ShuukeiTaishousha)) {       // true
                    allRowsFalse = false;
                }
                else {
                    allRowsTrue = false;
                }
            }
        }

        /// <summary>
        /// DataGridView上の指定された行ひとつだけをクリックした状態であるとして、選択状態を設定する
        /// </summary>
        /// <param name="rowIndex"></param>
        private int SelectSingleRow(int rowIndex)
        {
            // Replaces the selection with just the bound row at rowIndex and returns 1, or clears
            // it and returns 0 when the grid row has no DataRowView.
            DataRowView rowView = TaishoushaListGrid.Rows[rowIndex].DataBoundItem as DataRowView;
            this.rightClickedRows.Clear();
            if (rowView == null) {
                this.rightClickedRow = null;
                return 0;
            }
            else {
                this.rightClickedRow = rowView.Row as JissekiDataSet.TaishoushaRow;
                this.rightClickedRows.Add(this.rightClickedRow);
                return 1;
            }
        }

        /// <summary>
        /// 右クリックされた時に選択されているセルに従って選択行を設定して、選択行数を返す
        /// </summary>
        /// <returns></returns>
        private int SelectMultiRows(int rowIndex)
        {
            // If the clicked row holds a selected cell, the selection becomes the clicked row plus
            // every row owning a selected cell, each once; otherwise all cells are deselected and
            // the current cell moves to the clicked row. For example, cells selected in rows 2 and
            // 5 and a right click on row 5 give both rows.
            bool isTheTargetIsIncludedInTheSelectedCells = IsRowIncludingAnySelectedCell(rowIndex);

            // 右クリックされた行を他の行が全て選択を解除された状態であるとして、
            // このメソッドを終える時点でCurrentCellを右クリックされた行に残す
            this.rightClickedRows.Clear();

            // The clicked row is always first in the list, so the single-person prompts and
            // GetClickedTaishoushaID refer to it.
            this.rightClickedRow = GetTaishoushaRow(rowIndex);
            this.rightClickedRows.Add(this.rightClickedRow);

            if (isTheTargetIsIncludedInTheSelectedCells) {
                // 右クリックされた行にセルが含まれている場合には、
                // 選択セルを包括する行の選択状態を設定する
                foreach (DataGridViewCell cell in TaishoushaListGrid.SelectedCells) {
                    SelectGridRowAndAddToRightClickedRows(cell);
                }
            }
            else {
                // 右クリックされた行にセルが含まれていない場合には、
                // 右クリックされた行を除く全ての行の選択状態を解除する
                foreach (DataGridViewCell cell in TaishoushaListGrid.SelectedCells) {
                    cell.Selected = false;
                }
                // CurrentCellの対象となるセルのindex
                DataGridViewCell currentCell = TaishoushaListGrid.CurrentCell;
                try {
                    // The current cell keeps its column when one exists, else uses the ID column;
                    // an exception from this assignment is swallowed and the current cell stays as
                    // it was.
                    TaishoushaListGrid.CurrentCell = currentCell == null ? TaishoushaListGrid[cTaishoushaID.Index, rowIndex] : TaishoushaListGrid[currentCell.ColumnIndex, rowIndex];
                }
                catch (Exception) {
                    // フィルタ変更等でセルが一つもないリストの中で右クリックされた場合
                }
            }

            TaishoushaListGrid.Rows[rowIndex].Selected = true;
            this.rightClickedRow = GetTaishoushaRow(rowIndex);
            // The count includes the clicked row and counts each selected row once.
            return this.rightClickedRows == null ? 0 : this.rightClickedRows.Count;
        }
        /// <summary>
        /// 指定されたgrid上のセルの属する行を、rightClickedRowのコレクションに加えたうえで、選択状態とする
        /// </summary>
        /// <param name="cell"></param>
        private void SelectGridRowAndAddToRightClickedRows(DataGridViewCell cell)
        {
            // データソースからリストアップした対象者行
            DataGridViewRow rowView = cell.OwningRow;

            // Contains compares row references, so a row with several selected cells is added only
            // once.
            JissekiDataSet.TaishoushaRow taishoushaRow = this.GetTaishoushaRow(rowView.Index);
            if (!rightClickedRows.Contains(taishoushaRow)) {
                rightClickedRows.Add(taishoushaRow);
            }

            // 選択に関してもセルの所属するグリッド行で包括して表現することにする
            rowView.Selected = true;
        }

        /// <summary>
        /// オーナグリッドにおいて、指定された行に所属する選択済セルの有無を判定する
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private bool IsRowIncludingAnySelectedCell(int rowIndex)
        {
            bool result = false;
            foreach (DataGridViewCell cell in TaishoushaListGrid.SelectedCells) {
                if (cell.RowIndex == rowIndex) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 指定された行より対象者ID情報を取得する
        /// </summary>
        /// <param name="rowIndex"></param>
        /// <returns></returns>
        private JissekiDataSet.TaishoushaRow GetTaishoushaRow(int rowIndex)
        {
            // Returns null for an index outside the grid, for a row with no DataRowView, and when
            // reading the bound item throws IndexOutOfRangeException.
            if (TaishoushaListGrid.Rows.Count <= rowIndex || rowIndex < 0) {
                return null;
            }

            var gridRow = TaishoushaListGrid.Rows[rowIndex];
            if (gridRow != null) {
                // GridRowのDataSourceを参照する
                try {
                    DataRowView rowView = gridRow.DataBoundItem as DataRowView;
                    // DataBoundItemがNullの場合の例外処理的挙動
                    if (rowView != null) {
                        return rowView.Row as JissekiDataSet.TaishoushaRow;
                    }
                }
                // 最終行以下の行上でmouseDownイベントを仕掛けた場合に発生しうる潜在的なバグを考慮
                catch (IndexOutOfRangeException) {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// A right double-click on the form, after confirmation, clears and reloads the master
        /// tables, and the cursor is reset in finally even if reloading throws. A left double-click
        /// forwards its arguments to TeamSihyouButton_MouseClick.
        /// </summary>
        private void MainForm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // 右ダブルクリック：マスタの再読み込み
            if ((e.Button == MouseButtons.Right) && (MsgBox.ShowConfirm("マスタの再読込を実行します。",
                                                                        MessageBoxIcon.Warning,
                                                                        MessageBoxDefaultButton.Button2) == DialogResult.OK)) {
                this.Cursor = Cursors.WaitCursor;
                try {
                    MasterDataSet.Master.Clear();
                    MasterDataSet.SelectionMasters.Clear();
                    MasterDataSet.InitMasters(MasterDataSet.Master);
                }
                finally {
                    this.Cursor = Cursors.Default;
                }
            }
                // 左ダブルクリック
            else if (e.Button == MouseButtons.Left) {
                TeamSihyouButton_MouseClick(this.TeamSihyouButton, e);
            }
        }

        private void DataImportButton_Click(object sender, EventArgs e)
        {
            this.ImportData();
        }

        private void ImportData()
        {

            // The count label follows every row change and deletion while the import dialog is
            // open; a new delegate for the same method and target compares equal, so the removals
            // in finally detach these handlers even if the dialog throws.
            JissekiDataSet.Master.Taishousha.RowChanged += new DataRowChangeEventHandler(Taishousha_RowChanged);
            JissekiDataSet.Master.Taishousha.RowDeleted += new DataRowChangeEventHandler(Taishousha_RowChanged);
            try {
                using (ImportForm f = new ImportForm()) {
                    f.ShowDialog();
                }
            }
            finally {

                JissekiDataSet.Master.Taishousha.RowChanged -= new DataRowChangeEventHandler(Taishousha_RowChanged);
                JissekiDataSet.Master.Taishousha.RowDeleted -= new DataRowChangeEventHandler(Taishousha_RowChanged);
                this.UpdateRecordCountLabel();
            }
        }

        private void Taishousha_RowChanged(object sender, DataRowChangeEventArgs e)
        {
            Debug.WriteLine("Updating count label");
            this.UpdateRecordCountLabel();
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Painting first lets the form appear before the wait cursor and the load start. An
            // exception from starting the worker is swallowed, which leaves the buttons disabled
            // and the wait cursor showing.
            this.Refresh();
            this.Cursor = Cursors.WaitCursor;
            try {
                SetupDataGridViewColumns();
                this.backgroundWorker1.RunWorkerAsync();
            }
            catch (Exception) {

            }
            finally {
            }
        }

        /// <summary>
        /// Runs on a worker thread, so all screen feedback goes through ReportProgress, whose
        /// percentage doubles as a stage code that ProgressChanged maps to a status text. A new
        /// Master replaces the shared dataset, and the status handler is attached before InitMaster
        /// so the loader's messages reach the strip.
        /// </summary>
        void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            this.backgroundWorker1.ReportProgress(0);

            JissekiDataSet.Master = new JissekiDataSet();
            JissekiDataSet.Master.DataLoadingStatusChanged += new EventHandler<JissekiDataSet.JissekiDataEventArgs>(Master_DataLoadingStatusChanged);
            JissekiDataSet.InitMaster();


            this.backgroundWorker1.ReportProgress(90);

            // Only the main terminal removes teams not registered for this area; when any were
            // removed, the result message stays visible for half a second before completion hides
            // the strip.
            if (TeamID.IsMainTerminal(SettingDataSet.AreaID)) {
                // 登録されていないチームを検索して、必要なら削除
                JissekiDataSet.CutOffResult r = JissekiDataSet.CutOffSuperfluousTeamInfo(JissekiDataSet.Master.Jisseki, SettingDataSet.AreaID);
                this.backgroundWorker1.ReportProgress(91, r);
                if (r.Count > 0) {
                    // 0.5秒見せる
                    System.Threading.Thread.Sleep(500);
                }
            }
        }

        void Master_DataLoadingStatusChanged(object sender, JissekiDataSet.JissekiDataEventArgs e)
        {
            // Forwards loader messages as code 99; any exception from ReportProgress is swallowed
            // so a status message never interrupts loading.
            try {
                this.backgroundWorker1.ReportProgress(99, e);
            }
            catch {
            }
        }

        void Master_TaishoushaListGenerated(object sender, EventArgs e)
        {
            // Code 100 hides the status strip.
            this.backgroundWorker1.ReportProgress(100);
        }

        void Master_JissekiDataLoaded(object sender, EventArgs e)
        {
            // Code 50 shows the person-extraction stage text.
            this.backgroundWorker1.ReportProgress(50);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.statusStrip1.Visible = false;
            // A failed load binds nothing and leaves the buttons disabled, but 終了.
            if (e.Error != null) {
                this.Cursor = Cursors.Default;
                this.CloseButton.Enabled = true;
                MsgBox.ShowError("データの読み込み中にエラーが発生しました。\r\n" + e.Error.Message);
                return;
            }
            // The view shows current rows only, sorted by TaishoushaID with no filter, so accepted
            // deletions disappear from the grid.
            this.taishoushaView = new DataView(JissekiDataSet.Master.Taishousha
                                                , ""
                                                , "TaishoushaID"
                                                , DataViewRowState.CurrentRows);
            this.TaishoushaListGrid.DataSource = this.taishoushaView;
            this.UpdateRecordCountLabel();
            this.Cursor = Cursors.Default;

            // Restores exactly the buttons that were enabled when loading began.
            this.EnableButtons(true);
        }

        private void EnableButtons(bool flag)
        {
            EnableButtons(this, flag);
        }

        /// <summary>
        /// Disabling walks the control tree: a control with children is searched but not itself
        /// changed, and each enabled Button is disabled and recorded in OriginalFlags. Enabling
        /// turns every recorded button back on and empties the record, so buttons already disabled
        /// before the walk stay disabled. A second disable before an enable would call
        /// Dictionary.Add with a key already present, which throws.
        /// </summary>
        private void EnableButtons(Control p, bool flag)
        {
            if (flag == false) {
                foreach (Control c in p.Controls) {
                    if (c.HasChildren) {
                        EnableButtons(c, flag);
                        continue;
                    }

                    if (c is Button) {
                        Button b = (Button)c;

                        if (b.Enabled) {
                            b.Enabled = false;
                            this.OriginalFlags.Add(b, true);
                        }
                    }
                }
            }
            else {
                foreach (var b in OriginalFlags.Keys) {
                    b.Enabled = this.OriginalFlags[b];
                }
                this.OriginalFlags.Clear();
            }
        }

        /// <summary>
        /// 対象者行数カウンタの指示器の表示を更新する
        /// </summary>
        private void UpdateRecordCountLabel()
        {
            // For example, 1234 person rows with 3 excluded give the title 対象者一覧
            // (1,234件、うち集計対象外3件); with none excluded the trailing part is empty.
            int count = JissekiDataSet.Master.Taishousha.Rows.Count;
            int shuukeiTaishougai = CountShuukeiTaishougai();

            string msg = string.Format("{0} ({1:#,0}件{2})"
                                        , "対象者一覧 "
                                        , count
                                        , shuukeiTaishougai > 0
                                            ? String.Format("、うち集計対象外{0:#,0}件", shuukeiTaishougai)
                                            : "");
            this.groupBox1.Text = msg;
        }

        /// <summary>
        /// 対象者情報のうちで、集計対象から外されている対象者数を計算する
        /// </summary>
        /// <returns></returns>
        private static int CountShuukeiTaishougai()
        {
            // A row counts as excluded when IsShuukeiTaishou returns false for its flag string.
            return JissekiDataSet.Master.Taishousha.Count(x => !JissekiDataSet.IsShuukeiTaishou(x.ShuukeiTaishousha));
        }

        private void tsmChangeTaishoushaID_Click(object sender, EventArgs e)
        {
            // Needs a right-clicked row; the dialog carries out the change, and its result leads
            // to no further step here.
            if (this.rightClickedRow == null) return;

            string oldOid = this.rightClickedRow.TaishoushaID;
            using (ChangeIDForm form = new ChangeIDForm(oldOid)) {
                DialogResult ret = form.ShowDialog();
                switch (ret) {
                    case DialogResult.OK:
                        break;
                }
            }
        }

        /// <summary>
        /// 集計対象の対象者に含める／含めない 処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmShuukeiTaishousha_Click(object sender, EventArgs e)
        {
            // Both the include and the exclude menu items are wired here, and the item that raised
            // the click picks the value: include writes "1", exclude "0", to every selected row,
            // in both the person row and the Jisseki item, before one synchronous save.
            bool val = sender == this.tsmShuukeiTaishousha;
            string msg = val
                            ? "集計対象に含めます。"
                            : "集計対象から外します。\r\nチーム指標作成時に集計対象から外されます。";

            string oid = GetClickedTaishoushaID();
            // The prompt names the count when more than one row is selected, else the clicked
            // person's ID.
            string info = this.rightClickedRows.Count > 1
                            ? string.Format("選択中の{0}人", this.rightClickedRows.Count)
                            : string.Format("対象者ID={0}", oid);

            var dialogResult = MsgBox.ShowConfirm(string.Format("{0}の対象者を{1}", info, msg)
                , MessageBoxIcon.Warning
                , MessageBoxDefaultButton.Button1);
            if (dialogResult != DialogResult.OK) {
                return;
            }
            // OKであったら更新処理
            foreach (var row in this.rightClickedRows) {
                if (row != null) {
                    string valstr = val ? "1" : "0";
                    row.ShuukeiTaishousha = valstr;
                    JissekiDataSet.SetJissekiValue(JissekiDataSet.Master.Jisseki, row.TaishoushaID, JissekiDataSet.JissekiItemID.ShuukeiTaishousha, 0, valstr);
                }
            }
            this.TaishoushaListGrid.Invalidate();
            this.UpdateRecordCountLabel();
            this.SaveJisseki(false);        // 同期処理
        }

        private void TaishoushaListGrid_Paint(object sender, PaintEventArgs e)
        {
        }

        private void TaishoushaListGrid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
        }

        private void TaishoushaListGrid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // 対象者IDのセルだったら
            if (e.RowIndex >= 0 && e.ColumnIndex == this.cTaishoushaID.Index) {
                var row = GetTaishoushaRow(e.RowIndex);
                // Only ID cells of data rows are restyled: a flag of "0", or "False" in any letter
                // case, paints the cell grey whether selected or not, and other rows are given the
                // grid's default colours back.
                if (row != null && (row.ShuukeiTaishousha == "0" || string.Equals(row.ShuukeiTaishousha, "False", StringComparison.CurrentCultureIgnoreCase))) {
                    e.CellStyle.BackColor = Color.Gray;
                    e.CellStyle.SelectionBackColor = Color.Gray;
                }
                else {
                    if (e.CellStyle.BackColor != this.TaishoushaListGrid.DefaultCellStyle.BackColor) {
                        e.CellStyle.BackColor = this.TaishoushaListGrid.DefaultCellStyle.BackColor;
                    }
                    if (e.CellStyle.SelectionBackColor != this.TaishoushaListGrid.DefaultCellStyle.BackColor) {
                        e.CellStyle.SelectionBackColor = this.TaishoushaListGrid.DefaultCellStyle.SelectionBackColor;
                    }
                }
            }
        }

        /// <summary>
        /// With async false, as every caller in this form passes, the save finishes before
        /// returning and any exception is shown as an error message. With async true it only starts
        /// fileSaveWorker, so the cursor is reset before the save ends and a save error goes to
        /// fileSaveWorker's completion event instead.
        /// </summary>
        private void SaveJisseki(bool async)
        {
            Debug.WriteLine("保存処理開始:" + DateTime.Now.ToLongTimeString());
            this.Cursor = Cursors.WaitCursor;
            try {
                if (async) {
                    this.fileSaveWorker.RunWorkerAsync();
                }
                else {
                    JissekiDataSet.SaveJisseki();
                }
            }
            catch (Exception e) {
                MsgBox.ShowError(e.Message);
            }
            finally {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        private void fileSaveWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            JissekiDataSet.SaveJisseki();
        }

        private void fileSaveWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Logs when an asynchronous save has finished.
            Debug.WriteLine("保存終了:" + DateTime.Now.ToLongTimeString());
        }

        private void tsmShuukeiTaishou_Click(object sender, EventArgs e)
        {
            // The new value is the negation of this item's Checked state and is applied to every
            // selected row, like the include and exclude handler.
            bool val = this.tsmShuukeiTaishouCheck.Checked;
            bool newval = !val;
            string msg = newval
                            ? "集計対象に含めます。"
                            : "集計対象から外します。\r\nチーム指標作成時に集計対象から外されます。";

            string oid = GetClickedTaishoushaID();
            string info = this.rightClickedRows.Count > 1
                            ? string.Format("選択中の{0}人", this.rightClickedRows.Count)
                            : string.Format("対象者ID={0}", oid);

            var dialogResult = MsgBox.ShowConfirm(string.Format("{0}の対象者を{1}", info, msg)
                , MessageBoxIcon.Warning
                , MessageBoxDefaultButton.Button1);
            if (dialogResult != DialogResult.OK) {
                return;
            }

            // OKであったら更新処理
            foreach (var row in this.rightClickedRows) {
                if (row != null) {
                    string valstr = newval ? "1" : "0";
                    row.ShuukeiTaishousha = valstr;
                    JissekiDataSet.SetJissekiValue(JissekiDataSet.Master.Jisseki, row.TaishoushaID, JissekiDataSet.JissekiItemID.ShuukeiTaishousha, 0, valstr);
                }
            }

            this.UpdateRecordCountLabel();
            // Repainting the whole form lets the ID cells pick up the new grey or default colours.
            this.Refresh();
            this.SaveJisseki(false);        // 同期処理
        }

        /// <summary>
        /// 右クリック時に選択されている対象者行
        /// </summary>
        private List<JissekiDataSet.TaishoushaRow> rightClickedRows = new List<JissekiDataSet.TaishoushaRow>();

        /// <summary>
        /// DataGridViewのデフォルトの右クリック動作を無視してここで行を選択する
        /// </summary>
        private bool multiRowSelection = true;

        private DataView teamView = new DataView();
        /// <summary>
        /// Replaced and bound to the grid when loading completes.
        /// </summary>
        private DataView taishoushaView = new DataView();
        /// <summary>
        /// Entry forms kept for reuse; a new form is added only while KeepHiddenTaishoushaEntryForm
        /// is true.
        /// </summary>
        private List<TaishoushaEntryForm> forms = new List<TaishoushaEntryForm>();
        /// <summary>
        /// When true, closing an entry form hides it instead; OpenTaishoushaEntryForm sets it to
        /// false before each open.
        /// </summary>
        public bool KeepHiddenTaishoushaEntryForm = false;

        /// <summary>
        /// 読み込み中に無効にしたボタンと元の有効状態
        /// </summary>
        private Dictionary<Button, bool> OriginalFlags = new Dictionary<Button, bool>();

        /// <summary>
        /// 右クリックされた対象者行
        /// </summary> 
        JissekiDataSet.TaishoushaRow rightClickedRow = null;

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The progress bar takes the stage code as its value. Codes 91 and 99 carry a
            // UserState, a cut-off result or a loader event argument, whose message becomes the
            // status text; 0 shows the strip and 100 hides it.
            this.toolStripProgressBar1.Value = e.ProgressPercentage;

            switch (e.ProgressPercentage) {
                case 0:
                    this.statusStrip1.Visible = true;
                    this.toolStripStatusLabel1.Text = "ファイル読み込み中...";
                    break;
                case 50:
                    this.toolStripStatusLabel1.Text = "対象者情報抽出中...";
                    break;
                case 90:
                    this.toolStripStatusLabel1.Text = "チーム情報チェック中...";
                    break;
                case 91:
                    this.toolStripStatusLabel1.Text = ((JissekiDataSet.CutOffResult)e.UserState).Msg;
                    break;
                case 99:
                    JissekiDataSet.JissekiDataEventArgs taishoushaDataEventArgs = e.UserState as JissekiDataSet.JissekiDataEventArgs;
                    if (taishoushaDataEventArgs != null) {
                        this.statusStrip1.Visible = true;
                        this.toolStripStatusLabel1.Text = taishoushaDataEventArgs.Message;
                    }
                    break;
                case 100:
                    this.statusStrip1.Visible = false;
                    break;
            }
        }

        private void setteiButton_Click(object sender, EventArgs e)
        {
            using (SetteiMenuForm f = new SetteiMenuForm()) {
                f.ShowDialog();
            }
            // The settings dialog can set Program.RebootMode, in which case the main form closes
            // right after it.
            if (Program.RebootMode) {
                this.Close();
            }
        }

        /// <summary>
        /// Wired to MouseUp: in hamkenMode a right-button release, after confirmation, duplicates
        /// every person five times.
        /// </summary>
        private void TeamSihyouButton_MouseClick(object sender, MouseEventArgs e)
        {
            // 観察モード以外だったら無効
            if (Program.hamkenMode && (e.Button == MouseButtons.Right)) {
                var res = MsgBox.ShowConfirm("対象者情報を複製します。", MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
                if (res == DialogResult.OK) {


                    DuplicateTaishousha(5);
                }
            }
        }

        /// <summary>
        /// 新しい対象者IDを生成して、対象者情報を指定回数だけ複製する
        /// </summary>
        /// <param name="count"></param>
        private void DuplicateTaishousha(int count)
        {
            // Takes every distinct non-team person ID in Jisseki; the largest in string order
            // gives the start number, one higher, and each copy draws the next number under its
            // source's team. For example, 3 people and count 5 make 15 new IDs, each given copies
            // of its source's Jisseki and MonsinJisseki rows. With no person IDs, Max throws on
            // the empty list.
            List<string> oids = JissekiDataSet.Master.Jisseki.AsEnumerable().Where(x => !TaishoushaID.IsTaishoushaIDForTeam(x.TaishoushaID)).Select(x => x.TaishoushaID).Distinct().ToList();
            string maxOid = oids.Max(x => x);
            int qid = Convert.ToInt32(TaishoushaID.GetShortID(maxOid)) + 1;

            for (int i = 0; i < count; i++) {
                foreach (var oid in oids) {
                    string teamId = TaishoushaID.GetTeamID(oid);
                    string newOid = TaishoushaID.GetLongID(teamId, qid++);

                    {
                        var tRows = from row in JissekiDataSet.Master.Jisseki where row.TaishoushaID == oid select row;
                        if (tRows.Count() > 0) {
                            var tTable = tRows.CopyToDataTable();
                            foreach (DataRow r in tTable.Rows) {
                                JissekiDataSet.Master.Jisseki.AddJissekiRow(newOid, (int)r["ItemID"], (int)r["ItemSubNo"], (string)r["ItemValue"]);
                            }
                        }
                    }
                    {
                        var mRows = from row in JissekiDataSet.Master.MonsinJisseki where row.TaishoushaID == oid select row;
                        if (mRows.Count() > 0) {
                            var mTable = mRows.CopyToDataTable();
                            foreach (DataRow r in mTable.Rows) {
                                JissekiDataSet.Master.MonsinJisseki.AddMonsinJissekiRow(newOid, (int)r["ItemID"], (int)r["ItemSubNo"], (int)r["QuestionNo"], (string)r["Answer"]);
                            }
                        }
                    }
                }
            }

            // The person list is rebuilt from the Jisseki rows, so the copies show at once.
            JissekiDataSet.Master.Taishousha.Clear();
            JissekiDataSet.Master.Taishousha.Merge(JissekiDataSet.GetTaishoushaMaster(JissekiDataSet.Master.Jisseki));

            // Accepting commits the added and rebuilt rows before the synchronous save and the
            // count refresh.
            JissekiDataSet.Master.AcceptChanges();
            JissekiDataSet.SaveJisseki();
            this.UpdateRecordCountLabel();
        }

        private void setteiButton_MouseClick(object sender, MouseEventArgs e)
        {
        }

        private void setteiButton_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) {
                // A right-button release shows the area ID and the data directory.
                MsgBox.ShowInfo(string.Format("チームID={0}\r\nDir={1}", SettingDataSet.AreaID, Dir.JissekiDataDirectory));
            }
        }

    }
}
