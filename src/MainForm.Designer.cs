using System.ComponentModel;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using System;
using System.Collections.Generic;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    public partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            this.cmsGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmDeleteTaishousha = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChangeTaishoushaID = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmShuukeiTaishouOff = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmShuukeiTaishousha = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmShuukeiTaishouCheck = new System.Windows.Forms.ToolStripMenuItem();
            this.EditTeamInfoButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.TeamSihyouButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.CloseButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.TaishoushaListGrid = new fensaRex.ShokiShuuchuuJissekiKanri.common.ASSJKDataGridView(this.components);
            this.cTaishoushaID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cCreated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cLastUpdated = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cShuukeiTaishou = new fensaRex.ShokiShuuchuuJissekiKanri.common.DataGridViewCheckBoColumnEx();
            this.cNendo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cSex = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAge = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFukusuukai = new fensaRex.ShokiShuuchuuJissekiKanri.common.DataGridViewCheckBoColumnEx();
            this.cClosed = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cRemarks = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cDetail = new System.Windows.Forms.DataGridViewButtonColumn();
            this.AddTaishoushaButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.menuButton2 = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DataImportButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.fileSaveWorker = new System.ComponentModel.BackgroundWorker();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.setteiButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.cmsGrid.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.TaishoushaListGrid)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsGrid
            // 
            this.cmsGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmDeleteTaishousha,
            this.tsmChangeTaishoushaID,
            this.toolStripSeparator1,
            this.tsmShuukeiTaishouOff,
            this.tsmShuukeiTaishousha,
            this.toolStripSeparator2,
            this.tsmShuukeiTaishouCheck});
            this.cmsGrid.Name = "contextMenuStrip1";
            this.cmsGrid.Size = new System.Drawing.Size(196, 126);
            // 
            // tsmDeleteTaishousha
            // 
            this.tsmDeleteTaishousha.Name = "tsmDeleteTaishousha";
            this.tsmDeleteTaishousha.Size = new System.Drawing.Size(195, 22);
            this.tsmDeleteTaishousha.Text = "対象者情報削除 (&D)";
            this.tsmDeleteTaishousha.Click += new System.EventHandler(this.tsmDeleteTaishousha_Click);
            // 
            // tsmChangeTaishoushaID
            // 
            this.tsmChangeTaishoushaID.Name = "tsmChangeTaishoushaID";
            this.tsmChangeTaishoushaID.Size = new System.Drawing.Size(195, 22);
            this.tsmChangeTaishoushaID.Text = "対象者ID変更 (&C)";
            this.tsmChangeTaishoushaID.Click += new System.EventHandler(this.tsmChangeTaishoushaID_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(192, 6);
            // 
            // tsmShuukeiTaishouOff
            // 
            this.tsmShuukeiTaishouOff.Name = "tsmShuukeiTaishouOff";
            this.tsmShuukeiTaishouOff.Size = new System.Drawing.Size(195, 22);
            this.tsmShuukeiTaishouOff.Text = "集計対象から外す (&O)";
            this.tsmShuukeiTaishouOff.Click += new System.EventHandler(this.tsmShuukeiTaishousha_Click);
            // 
            // tsmShuukeiTaishousha
            // 
            this.tsmShuukeiTaishousha.Name = "tsmShuukeiTaishousha";
            this.tsmShuukeiTaishousha.Size = new System.Drawing.Size(195, 22);
            this.tsmShuukeiTaishousha.Text = "集計対象に含める (&T)";
            this.tsmShuukeiTaishousha.Click += new System.EventHandler(this.tsmShuukeiTaishousha_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(192, 6);
            // 
            // tsmShuukeiTaishouCheck
            // 
            this.tsmShuukeiTaishouCheck.Name = "tsmShuukeiTaishouCheck";
            this.tsmShuukeiTaishouCheck.Size = new System.Drawing.Size(195, 22);
            this.tsmShuukeiTaishouCheck.Text = "集計対象 (&S)";
            this.tsmShuukeiTaishouCheck.Click += new System.EventHandler(this.tsmShuukeiTaishou_Click);
            // 
            // EditTeamInfoButton
            // 
            this.EditTeamInfoButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.EditTeamInfoButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.EditTeamInfoButton.Location = new System.Drawing.Point(6, 66);
            this.EditTeamInfoButton.Name = "EditTeamInfoButton";
            this.EditTeamInfoButton.Size = new System.Drawing.Size(231, 48);
            this.EditTeamInfoButton.TabIndex = 0;
            this.EditTeamInfoButton.Text = "チーム情報";
            this.EditTeamInfoButton.UseVisualStyleBackColor = true;
            this.EditTeamInfoButton.Click += new System.EventHandler(this.EditTeamInfoButton_Click);
            // 
            // TeamSihyouButton
            // 
            this.TeamSihyouButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TeamSihyouButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.TeamSihyouButton.Location = new System.Drawing.Point(6, 82);
            this.TeamSihyouButton.Name = "TeamSihyouButton";
            this.TeamSihyouButton.Size = new System.Drawing.Size(231, 48);
            this.TeamSihyouButton.TabIndex = 0;
            this.TeamSihyouButton.Text = "チーム指標作成";
            this.TeamSihyouButton.UseVisualStyleBackColor = true;
            this.TeamSihyouButton.Click += new System.EventHandler(this.TeamSihyouButton_Click);
            this.TeamSihyouButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TeamSihyouButton_MouseClick);
            // 
            // CloseButton
            // 
            this.CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.CloseButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.CloseButton.Location = new System.Drawing.Point(18, 619);
            this.CloseButton.Name = "CloseButton";
            this.CloseButton.Size = new System.Drawing.Size(231, 48);
            this.CloseButton.TabIndex = 3;
            this.CloseButton.Text = "終了";
            this.CloseButton.UseVisualStyleBackColor = true;
            this.CloseButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.TaishoushaListGrid);
            this.groupBox1.Location = new System.Drawing.Point(261, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(671, 658);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "対象者一覧";
            // 
            // TaishoushaListGrid
            // 
            this.TaishoushaListGrid.AllowUserToAddRows = false;
            this.TaishoushaListGrid.AllowUserToDeleteRows = false;
            this.TaishoushaListGrid.AllowUserToOrderColumns = true;
            this.TaishoushaListGrid.Anchor = System.Windows.Forms.AnchorStyles.None;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.TaishoushaListGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.TaishoushaListGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.TaishoushaListGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cTaishoushaID,
            this.cLastUpdated,
            this.cShuukeiTaishou,
            this.cNendo,
            this.cSex,
            this.cAge,
            this.cFukusuukai,
            this.cClosed,
            this.cRemarks,
            this.cDetail,
            this.cCreated});
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.TaishoushaListGrid.DefaultCellStyle = dataGridViewCellStyle4;
            this.TaishoushaListGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TaishoushaListGrid.Location = new System.Drawing.Point(3, 15);
            this.TaishoushaListGrid.Name = "TaishoushaListGrid";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.TaishoushaListGrid.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.TaishoushaListGrid.RowTemplate.Height = 27;
            this.TaishoushaListGrid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.TaishoushaListGrid.Size = new System.Drawing.Size(665, 640);
            this.TaishoushaListGrid.TabIndex = 0;
            this.TaishoushaListGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.TaishoushaListGrid_CellContentClick);
            this.TaishoushaListGrid.CellContextMenuStripNeeded += new System.Windows.Forms.DataGridViewCellContextMenuStripNeededEventHandler(this.TaishoushaListGrid_CellContextMenuStripNeeded);
            this.TaishoushaListGrid.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.TaishoushaListGrid_CellMouseClick);
            this.TaishoushaListGrid.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.TaishoushaListGrid_CellEndEdit);
            this.TaishoushaListGrid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.TaishoushaListGrid_CellFormatting);
            this.TaishoushaListGrid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.TaishoushaListGrid_CellPainting);
            this.TaishoushaListGrid.Sorted += new System.EventHandler(this.TaishoushaListGrid_Sorted);
            this.TaishoushaListGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.TaishoushaListGrid_Paint);
            this.TaishoushaListGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TaishoushaListGrid_KeyDown);
            // 
            // cTaishoushaID
            // 
            this.cTaishoushaID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cTaishoushaID.DataPropertyName = "taishoushaID";
            this.cTaishoushaID.HeaderText = "対象者ID";
            this.cTaishoushaID.MinimumWidth = 60;
            this.cTaishoushaID.Name = "cTaishoushaID";
            this.cTaishoushaID.ReadOnly = true;
            this.cTaishoushaID.Width = 77;
            // 
            // cCreated
            // 
            this.cCreated.DataPropertyName = "create_ts";
            dataGridViewCellStyle6.Format = "yyyy/MM/dd";
            this.cCreated.DefaultCellStyle = dataGridViewCellStyle6;
            this.cCreated.HeaderText = "入力日時";
            this.cCreated.Name = "cCreated";
            this.cCreated.ReadOnly = true;
            this.cCreated.Visible = false;
            // 
            // cLastUpdated
            // 
            this.cLastUpdated.DataPropertyName = "lastupdated";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "yyyy/MM/dd";
            this.cLastUpdated.DefaultCellStyle = dataGridViewCellStyle7;
            this.cLastUpdated.HeaderText = "更新日";
            this.cLastUpdated.Name = "cLastUpdated";
            this.cLastUpdated.ReadOnly = true;
            this.cLastUpdated.Width = 70;
            // 
            // cShuukeiTaishou
            // 
            this.cShuukeiTaishou.DataPropertyName = "ShuukeiTaishousha";
            this.cShuukeiTaishou.FalseValue = "0";
            this.cShuukeiTaishou.HeaderText = "集計対象";
            this.cShuukeiTaishou.Name = "cShuukeiTaishou";
            this.cShuukeiTaishou.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cShuukeiTaishou.TrueValue = "1";
            this.cShuukeiTaishou.Width = 45;
            // 
            // cNendo
            // 
            this.cNendo.DataPropertyName = "nendo";
            this.cNendo.HeaderText = "年度";
            this.cNendo.Name = "cNendo";
            this.cNendo.ReadOnly = true;
            this.cNendo.Width = 35;
            // 
            // cSex
            // 
            this.cSex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cSex.DataPropertyName = "taishoushasex";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.cSex.DefaultCellStyle = dataGridViewCellStyle8;
            this.cSex.HeaderText = "性別";
            this.cSex.Name = "cSex";
            this.cSex.ReadOnly = true;
            this.cSex.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cSex.Width = 32;
            // 
            // cAge
            // 
            this.cAge.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.cAge.DataPropertyName = "taishoushaage";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.cAge.DefaultCellStyle = dataGridViewCellStyle9;
            this.cAge.HeaderText = "年齢";
            this.cAge.Name = "cAge";
            this.cAge.ReadOnly = true;
            this.cAge.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cAge.Width = 32;
            // 
            // cFukusuukai
            // 
            this.cFukusuukai.CSVFalseValue = "×";
            this.cFukusuukai.CSVTrueValue = "";
            this.cFukusuukai.DataPropertyName = "fukusuukai";
            this.cFukusuukai.FalseValue = "FALSE";
            this.cFukusuukai.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cFukusuukai.HeaderText = "複数";
            this.cFukusuukai.Name = "cFukusuukai";
            this.cFukusuukai.ReadOnly = true;
            this.cFukusuukai.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cFukusuukai.TrueValue = "TRUE";
            this.cFukusuukai.Width = 32;
            // 
            // cClosed
            // 
            this.cClosed.DataPropertyName = "closed";
            this.cClosed.FalseValue = false;
            this.cClosed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.cClosed.HeaderText = "引継あり";
            this.cClosed.Name = "cClosed";
            this.cClosed.ReadOnly = true;
            this.cClosed.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cClosed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.cClosed.TrueValue = true;
            this.cClosed.Width = 60;
            // 
            // cRemarks
            // 
            this.cRemarks.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.cRemarks.DataPropertyName = "taishoushaMemo";
            this.cRemarks.HeaderText = "メモ欄";
            this.cRemarks.Name = "cRemarks";
            this.cRemarks.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // cDetail
            // 
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Wingdings", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.cDetail.DefaultCellStyle = dataGridViewCellStyle10;
            this.cDetail.HeaderText = "編集";
            this.cDetail.MinimumWidth = 80;
            this.cDetail.Name = "cDetail";
            this.cDetail.Text = "?";
            this.cDetail.Width = 80;
            // 
            // AddTaishoushaButton
            // 
            this.AddTaishoushaButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.AddTaishoushaButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.AddTaishoushaButton.Location = new System.Drawing.Point(6, 120);
            this.AddTaishoushaButton.Name = "AddTaishoushaButton";
            this.AddTaishoushaButton.Size = new System.Drawing.Size(231, 48);
            this.AddTaishoushaButton.TabIndex = 1;
            this.AddTaishoushaButton.Text = "対象者情報";
            this.AddTaishoushaButton.UseVisualStyleBackColor = true;
            this.AddTaishoushaButton.Click += new System.EventHandler(this.AddTaishoushaButton_Click);
            // 
            // menuButton2
            // 
            this.menuButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.menuButton2.Font = new System.Drawing.Font("メイリオ", 14F);
            this.menuButton2.Location = new System.Drawing.Point(6, 136);
            this.menuButton2.Name = "menuButton2";
            this.menuButton2.Size = new System.Drawing.Size(231, 48);
            this.menuButton2.TabIndex = 1;
            this.menuButton2.Text = "データファイル出力";
            this.menuButton2.UseVisualStyleBackColor = true;
            this.menuButton2.Click += new System.EventHandler(this.menuButton2_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.EditTeamInfoButton);
            this.groupBox2.Controls.Add(this.AddTaishoushaButton);
            this.groupBox2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox2.Location = new System.Drawing.Point(12, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(243, 177);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "実績データ入力・編集";
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.ForestGreen;
            this.label1.Location = new System.Drawing.Point(3, 22);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(5);
            this.label1.Size = new System.Drawing.Size(237, 41);
            this.label1.TabIndex = 2;
            this.label1.Text = "チームの基本情報および支援対象者の情報を入力します";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.menuButton2);
            this.groupBox3.Controls.Add(this.TeamSihyouButton);
            this.groupBox3.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox3.Location = new System.Drawing.Point(12, 204);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(243, 196);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "データ確認・ファイル出力";
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.ForeColor = System.Drawing.Color.Crimson;
            this.label2.Location = new System.Drawing.Point(3, 22);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(5);
            this.label2.Size = new System.Drawing.Size(237, 53);
            this.label2.TabIndex = 3;
            this.label2.Text = "保存されたデータからチーム指標を作成、また、提出用のデータファイルを出力します";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label3);
            this.groupBox4.Controls.Add(this.DataImportButton);
            this.groupBox4.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox4.Location = new System.Drawing.Point(12, 406);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(243, 134);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "データ統合・取込";
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.ForeColor = System.Drawing.Color.CornflowerBlue;
            this.label3.Location = new System.Drawing.Point(3, 22);
            this.label3.Name = "label3";
            this.label3.Padding = new System.Windows.Forms.Padding(5);
            this.label3.Size = new System.Drawing.Size(237, 49);
            this.label3.TabIndex = 4;
            this.label3.Text = "他のPCで作成されたデータファイルを取り込み、統合します";
            // 
            // DataImportButton
            // 
            this.DataImportButton.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DataImportButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.DataImportButton.Location = new System.Drawing.Point(6, 74);
            this.DataImportButton.Name = "DataImportButton";
            this.DataImportButton.Size = new System.Drawing.Size(231, 48);
            this.DataImportButton.TabIndex = 0;
            this.DataImportButton.Text = "統合・取込";
            this.DataImportButton.UseVisualStyleBackColor = true;
            this.DataImportButton.Click += new System.EventHandler(this.DataImportButton_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // fileSaveWorker
            // 
            this.fileSaveWorker.WorkerReportsProgress = true;
            this.fileSaveWorker.WorkerSupportsCancellation = true;
            this.fileSaveWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.fileSaveWorker_DoWork);
            this.fileSaveWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.fileSaveWorker_RunWorkerCompleted);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 659);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(944, 23);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            this.statusStrip1.Visible = false;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(134, 18);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(300, 17);
            // 
            // setteiButton
            // 
            this.setteiButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.setteiButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.setteiButton.Location = new System.Drawing.Point(18, 554);
            this.setteiButton.Name = "setteiButton";
            this.setteiButton.Size = new System.Drawing.Size(231, 48);
            this.setteiButton.TabIndex = 0;
            this.setteiButton.Text = "設定変更等";
            this.setteiButton.UseVisualStyleBackColor = true;
            this.setteiButton.Click += new System.EventHandler(this.setteiButton_Click);
            this.setteiButton.MouseClick += new System.Windows.Forms.MouseEventHandler(this.setteiButton_MouseClick);
            this.setteiButton.MouseUp += new System.Windows.Forms.MouseEventHandler(this.setteiButton_MouseUp);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(944, 682);
            this.Controls.Add(this.setteiButton);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.CloseButton);
            this.Name = "MainForm";
            this.Text = "メインメニュー";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MainForm_MouseDoubleClick);
            this.cmsGrid.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.TaishoushaListGrid)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Declared in the designer part; MainForm.cs depends on these field names.
        /// </summary>
        private ASSJKDataGridView TaishoushaListGrid;
        private MenuButton EditTeamInfoButton;
        private MenuButton TeamSihyouButton;
        private MenuButton CloseButton;
        private GroupBox groupBox1;
        private MenuButton AddTaishoushaButton;
        private MenuButton menuButton2;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private ContextMenuStrip cmsGrid;
        private ToolStripMenuItem tsmDeleteTaishousha;
        private Label label1;
        private Label label2;
        private GroupBox groupBox4;
        private Label label3;
        private MenuButton DataImportButton;
        private BackgroundWorker backgroundWorker1;
        private ToolStripMenuItem tsmChangeTaishoushaID;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem tsmShuukeiTaishousha;
        private ToolStripMenuItem tsmShuukeiTaishouOff;
        /// <summary>
        /// Used only when SaveJisseki is called with async true.
        /// </summary>
        private BackgroundWorker fileSaveWorker;
        private ToolStripMenuItem tsmShuukeiTaishouCheck;
        private StatusStrip statusStrip1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripProgressBar toolStripProgressBar1;
        private MenuButton setteiButton;
        private DataGridViewTextBoxColumn cTaishoushaID;
        private DataGridViewTextBoxColumn cCreated;
        private DataGridViewTextBoxColumn cLastUpdated;
        /// <summary>
        /// Column values are strings "1" and "0", matching what the handlers write into
        /// ShuukeiTaishousha.
        /// </summary>
        private fensaRex.ShokiShuuchuuJissekiKanri.common.DataGridViewCheckBoColumnEx cShuukeiTaishou;
        private DataGridViewTextBoxColumn cNendo;
        private DataGridViewTextBoxColumn cSex;
        private DataGridViewTextBoxColumn cAge;
        /// <summary>
        /// Column values are the strings "TRUE" and "FALSE".
        /// </summary>
        private DataGridViewCheckBoColumnEx cFukusuukai;
        private DataGridViewCheckBoxColumn cClosed;
        /// <summary>
        /// Only edits here trigger the memo save in CellEndEdit, so the column must stay editable.
        /// </summary>
        private DataGridViewTextBoxColumn cRemarks;
        /// <summary>
        /// The designer width of 80 is overridden to 40 by SetupDataGridViewColumns when the form
        /// is shown.
        /// </summary>
        private DataGridViewButtonColumn cDetail;
        private ToolStripSeparator toolStripSeparator2;

    }
}
