/*
 * Shows the log of an integration/import run in a read-only grid bound to a DataView supplied by
 * the caller. The designer builds a fixed set of columns, each bound to a field of that view, and
 * keeps the grid hidden. The second constructor binds the view, copies column visibility from the
 * caller's grid by matching column names, and only then shows the grid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Import
{
    /// <summary>
    /// 統合・取込処理のログ表示画面
    /// </summary>
    public class ImportLogForm : BaseForm
    {
        /// <summary>
        /// デバッグ用
        /// </summary>
        public ImportLogForm()
        {
            // Leaves the grid unbound and hidden, so this form shows no log rows.
            InitializeComponent();
        }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="form">呼び出し元の画面</param>
        /// <param name="view">データソース</param>
        /// <param name="grid">このgridに表示してるレイアウトを継承するため</param>
        public ImportLogForm(Form form, DataView view, DataGridView grid)
        {
            InitializeComponent();
            // Stops the grid from adding a column for every field of the view, so only the
            // designer's columns appear.
            TaishoushaIDGrid.AutoGenerateColumns = false;
            TaishoushaIDGrid.DataSource = view;

            //列の設定を引き継ぐ
            string name;
            // Matching is by column Name. Caller columns with no same-named column here are
            // ignored, and columns here that the caller lacks keep their designer visibility.
            foreach(DataGridViewColumn col in grid.Columns)
            {
                name = col.Name ;
                if (TaishoushaIDGrid.Columns.Contains(name))
                {
                    // For example, if the caller's grid hides c2_TeamID, this grid hides its team
                    // ID column too.
                    TaishoushaIDGrid.Columns[name].Visible = col.Visible;
                }
            }
            // The grid becomes visible only after binding and the visibility copy.
            TaishoushaIDGrid.Visible = true;
        }

        #region イベント処理
        /// <summary>
        /// 閉じるボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TaishoushaIDGrid = new fensaRex.ShokiShuuchuuJissekiKanri.common.ASSJKDataGridView(this.components);
            this.CloseButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.c1_OldID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cSkip = new fensaRex.ShokiShuuchuuJissekiKanri.common.DataGridViewCheckBoColumnEx();
            this.c1_NewID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c1_Handle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c1_ItemID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c1_ItemSubNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c1_ItemName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c1_ItemValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c2_TeamID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c2_FileName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.c1_c2_Remarks = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.TaishoushaIDGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // TaishoushaIDGrid
            // 
            this.TaishoushaIDGrid.AllowUserToAddRows = false;
            this.TaishoushaIDGrid.AllowUserToDeleteRows = false;
            this.TaishoushaIDGrid.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.TaishoushaIDGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TaishoushaIDGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.c1_OldID,
            this.cSkip,
            this.c1_NewID,
            this.c1_Handle,
            this.c1_ItemID,
            this.c1_ItemSubNo,
            this.c1_ItemName,
            this.c1_ItemValue,
            this.c2_TeamID,
            this.c2_FileName,
            this.c1_c2_Remarks});
            this.TaishoushaIDGrid.Location = new System.Drawing.Point(12, 12);
            this.TaishoushaIDGrid.Name = "TaishoushaIDGrid";
            this.TaishoushaIDGrid.ReadOnly = true;
            this.TaishoushaIDGrid.RowTemplate.Height = 21;
            this.TaishoushaIDGrid.Size = new System.Drawing.Size(920, 370);
            this.TaishoushaIDGrid.TabIndex = 4;
            this.TaishoushaIDGrid.Visible = false;
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseButton.Location = new System.Drawing.Point(832, 388);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(100, 24);
            this.CloseButton.TabIndex = 5;
            this.CloseButton.Text = "閉じる";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // c1_OldID
            // 
            this.c1_OldID.DataPropertyName = "oldid";
            this.c1_OldID.HeaderText = "変換前ID";
            this.c1_OldID.Name = "c1_OldID";
            this.c1_OldID.ReadOnly = true;
            this.c1_OldID.Width = 150;
            // 
            // cSkip
            // 
            this.cSkip.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
            this.cSkip.DataPropertyName = "selected";
            this.cSkip.FalseValue = "0";
            this.cSkip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cSkip.HeaderText = "対象";
            this.cSkip.Name = "cSkip";
            this.cSkip.ReadOnly = true;
            this.cSkip.TrueValue = "1";
            this.cSkip.Width = 35;
            // 
            // c1_NewID
            // 
            this.c1_NewID.DataPropertyName = "newid";
            this.c1_NewID.HeaderText = "変換後ID";
            this.c1_NewID.Name = "c1_NewID";
            this.c1_NewID.ReadOnly = true;
            this.c1_NewID.Width = 150;
            // 
            // c1_Handle
            // 
            this.c1_Handle.DataPropertyName = "handle";
            this.c1_Handle.HeaderText = "処理";
            this.c1_Handle.Name = "c1_Handle";
            this.c1_Handle.ReadOnly = true;
            // 
            // c1_ItemID
            // 
            this.c1_ItemID.DataPropertyName = "itemid";
            this.c1_ItemID.HeaderText = "項目ID";
            this.c1_ItemID.Name = "c1_ItemID";
            this.c1_ItemID.ReadOnly = true;
            // 
            // c1_ItemSubNo
            // 
            this.c1_ItemSubNo.DataPropertyName = "itemsubno";
            this.c1_ItemSubNo.HeaderText = "項目サブNo";
            this.c1_ItemSubNo.Name = "c1_ItemSubNo";
            this.c1_ItemSubNo.ReadOnly = true;
            // 
            // c1_ItemName
            // 
            this.c1_ItemName.DataPropertyName = "itemname";
            this.c1_ItemName.HeaderText = "項目名";
            this.c1_ItemName.Name = "c1_ItemName";
            this.c1_ItemName.ReadOnly = true;
            // 
            // c1_ItemValue
            // 
            this.c1_ItemValue.DataPropertyName = "itemvalue";
            this.c1_ItemValue.HeaderText = "項目値";
            this.c1_ItemValue.Name = "c1_ItemValue";
            this.c1_ItemValue.ReadOnly = true;
            // 
            // c2_TeamID
            // 
            this.c2_TeamID.DataPropertyName = "teamid";
            this.c2_TeamID.HeaderText = "チームID";
            this.c2_TeamID.Name = "c2_TeamID";
            this.c2_TeamID.ReadOnly = true;
            // 
            // c2_FileName
            // 
            this.c2_FileName.DataPropertyName = "filename";
            this.c2_FileName.HeaderText = "ファイル名";
            this.c2_FileName.Name = "c2_FileName";
            this.c2_FileName.ReadOnly = true;
            // 
            // c1_c2_Remarks
            // 
            this.c1_c2_Remarks.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.c1_c2_Remarks.DataPropertyName = "remarks";
            this.c1_c2_Remarks.HeaderText = "備考";
            this.c1_c2_Remarks.Name = "c1_c2_Remarks";
            this.c1_c2_Remarks.ReadOnly = true;
            // 
            // ImportLogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(944, 424);
            this.Controls.Add(this.CloseButton);
            this.Controls.Add(this.TaishoushaIDGrid);
            this.Name = "ImportLogForm";
            this.Text = "統合・取込処理ログ";
            ((System.ComponentModel.ISupportInitialize)(this.TaishoushaIDGrid)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
        #endregion

        #region インスタンス変数
        /// <summary>
        /// 統合・取込処理のログを表示するグリッド
        /// </summary>
        private ASSJKDataGridView TaishoushaIDGrid;
        private ExecButtonBase CloseButton;
        private DataGridViewTextBoxColumn c1_OldID;
        /// <summary>
        /// Bound to "selected" and read-only; a stored "1" shows as checked and "0" as unchecked.
        /// </summary>
        private DataGridViewCheckBoColumnEx cSkip;
        private DataGridViewTextBoxColumn c1_NewID;
        private DataGridViewTextBoxColumn c1_Handle;
        private DataGridViewTextBoxColumn c1_ItemID;
        private DataGridViewTextBoxColumn c1_ItemSubNo;
        private DataGridViewTextBoxColumn c1_ItemName;
        private DataGridViewTextBoxColumn c1_ItemValue;
        private DataGridViewTextBoxColumn c2_TeamID;
        private DataGridViewTextBoxColumn c2_FileName;
        private DataGridViewTextBoxColumn c1_c2_Remarks;
        /// <summary>
        /// リソース、および外部ファイルを後始末するため使います。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
