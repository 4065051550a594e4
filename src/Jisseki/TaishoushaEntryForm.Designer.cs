namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    partial class TaishoushaEntryForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab1_2 = new System.Windows.Forms.TabPage();
            this.table1_2 = new System.Windows.Forms.TableLayoutPanel();
            this.tabLabel1 = new System.Windows.Forms.Label();
            this.tabLabel2 = new System.Windows.Forms.Label();
            this.tab3_4 = new System.Windows.Forms.TabPage();
            this.table3_4 = new System.Windows.Forms.TableLayoutPanel();
            this.tabLabel3 = new System.Windows.Forms.Label();
            this.tabLabel4 = new System.Windows.Forms.Label();
            this.tab5_6 = new System.Windows.Forms.TabPage();
            this.table5_6 = new System.Windows.Forms.TableLayoutPanel();
            this.tabLabel7 = new System.Windows.Forms.Label();
            this.tabLabel6 = new System.Windows.Forms.Label();
            this.tabLabel5 = new System.Windows.Forms.Label();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.printButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.SaveButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.CancelButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.txtID = new fensaRex.ShokiShuuchuuJissekiKanri.common.TextBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.sameTaishoushaCheckBox = new fensaRex.ShokiShuuchuuJissekiKanri.common.CheckBoxEx();
            this.oldTaishoushaID = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ShuukeiTaishoushaCheckBox = new fensaRex.ShokiShuuchuuJissekiKanri.common.CheckBoxEx();
            this.tableLayoutPanel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tab1_2.SuspendLayout();
            this.table1_2.SuspendLayout();
            this.tab3_4.SuspendLayout();
            this.table3_4.SuspendLayout();
            this.tab5_6.SuspendLayout();
            this.table5_6.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tabControl1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(944, 682);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab1_2);
            this.tabControl1.Controls.Add(this.tab3_4);
            this.tabControl1.Controls.Add(this.tab5_6);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 34);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(938, 609);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Layout += new System.Windows.Forms.LayoutEventHandler(this.tabControl1_Layout);
            // 
            // tab1_2
            // 
            this.tab1_2.Controls.Add(this.table1_2);
            this.tab1_2.Location = new System.Drawing.Point(4, 22);
            this.tab1_2.Name = "tab1_2";
            this.tab1_2.Padding = new System.Windows.Forms.Padding(3);
            this.tab1_2.Size = new System.Drawing.Size(930, 583);
            this.tab1_2.TabIndex = 4;
            this.tab1_2.Text = "tab1_2";
            this.tab1_2.UseVisualStyleBackColor = true;
            // 
            // table1_2
            // 
            this.table1_2.ColumnCount = 1;
            this.table1_2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table1_2.Controls.Add(this.tabLabel1, 0, 0);
            this.table1_2.Controls.Add(this.tabLabel2, 0, 2);
            this.table1_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table1_2.Location = new System.Drawing.Point(3, 3);
            this.table1_2.Name = "table1_2";
            this.table1_2.RowCount = 4;
            this.table1_2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.table1_2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table1_2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.table1_2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.table1_2.Size = new System.Drawing.Size(924, 577);
            this.table1_2.TabIndex = 0;
            // 
            // tabLabel1
            // 
            this.tabLabel1.AutoSize = true;
            this.tabLabel1.Location = new System.Drawing.Point(3, 0);
            this.tabLabel1.Name = "tabLabel1";
            this.tabLabel1.Size = new System.Drawing.Size(35, 12);
            this.tabLabel1.TabIndex = 0;
            this.tabLabel1.Text = "label1";
            // 
            // tabLabel2
            // 
            this.tabLabel2.AutoSize = true;
            this.tabLabel2.Location = new System.Drawing.Point(3, 510);
            this.tabLabel2.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tabLabel2.Name = "tabLabel2";
            this.tabLabel2.Size = new System.Drawing.Size(35, 12);
            this.tabLabel2.TabIndex = 1;
            this.tabLabel2.Text = "label2";
            // 
            // tab3_4
            // 
            this.tab3_4.Controls.Add(this.table3_4);
            this.tab3_4.Location = new System.Drawing.Point(4, 22);
            this.tab3_4.Name = "tab3_4";
            this.tab3_4.Padding = new System.Windows.Forms.Padding(3);
            this.tab3_4.Size = new System.Drawing.Size(930, 583);
            this.tab3_4.TabIndex = 3;
            this.tab3_4.Text = "tab3_4";
            this.tab3_4.UseVisualStyleBackColor = true;
            // 
            // table3_4
            // 
            this.table3_4.ColumnCount = 1;
            this.table3_4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table3_4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.table3_4.Controls.Add(this.tabLabel3, 0, 0);
            this.table3_4.Controls.Add(this.tabLabel4, 0, 2);
            this.table3_4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table3_4.Location = new System.Drawing.Point(3, 3);
            this.table3_4.Name = "table3_4";
            this.table3_4.RowCount = 4;
            this.table3_4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.table3_4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table3_4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.table3_4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.table3_4.Size = new System.Drawing.Size(924, 577);
            this.table3_4.TabIndex = 1;
            // 
            // tabLabel3
            // 
            this.tabLabel3.AutoSize = true;
            this.tabLabel3.Location = new System.Drawing.Point(3, 0);
            this.tabLabel3.Name = "tabLabel3";
            this.tabLabel3.Size = new System.Drawing.Size(35, 12);
            this.tabLabel3.TabIndex = 0;
            this.tabLabel3.Text = "label1";
            // 
            // tabLabel4
            // 
            this.tabLabel4.AutoSize = true;
            this.tabLabel4.Location = new System.Drawing.Point(3, 510);
            this.tabLabel4.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tabLabel4.Name = "tabLabel4";
            this.tabLabel4.Size = new System.Drawing.Size(35, 12);
            this.tabLabel4.TabIndex = 1;
            this.tabLabel4.Text = "label2";
            // 
            // tab5_6
            // 
            this.tab5_6.Controls.Add(this.table5_6);
            this.tab5_6.Location = new System.Drawing.Point(4, 22);
            this.tab5_6.Name = "tab5_6";
            this.tab5_6.Padding = new System.Windows.Forms.Padding(3);
            this.tab5_6.Size = new System.Drawing.Size(930, 583);
            this.tab5_6.TabIndex = 5;
            this.tab5_6.Text = "tab5_6";
            this.tab5_6.UseVisualStyleBackColor = true;
            // 
            // table5_6
            // 
            this.table5_6.ColumnCount = 1;
            this.table5_6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table5_6.Controls.Add(this.tabLabel7, 0, 4);
            this.table5_6.Controls.Add(this.tabLabel6, 0, 2);
            this.table5_6.Controls.Add(this.tabLabel5, 0, 0);
            this.table5_6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table5_6.Location = new System.Drawing.Point(3, 3);
            this.table5_6.Name = "table5_6";
            this.table5_6.RowCount = 6;
            this.table5_6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.table5_6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.table5_6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.table5_6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.table5_6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.table5_6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.table5_6.Size = new System.Drawing.Size(924, 577);
            this.table5_6.TabIndex = 2;
            // 
            // tabLabel7
            // 
            this.tabLabel7.AutoSize = true;
            this.tabLabel7.Location = new System.Drawing.Point(3, 510);
            this.tabLabel7.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tabLabel7.Name = "tabLabel7";
            this.tabLabel7.Size = new System.Drawing.Size(35, 12);
            this.tabLabel7.TabIndex = 3;
            this.tabLabel7.Text = "label2";
            // 
            // tabLabel6
            // 
            this.tabLabel6.AutoSize = true;
            this.tabLabel6.Location = new System.Drawing.Point(3, 440);
            this.tabLabel6.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tabLabel6.Name = "tabLabel6";
            this.tabLabel6.Size = new System.Drawing.Size(35, 12);
            this.tabLabel6.TabIndex = 2;
            this.tabLabel6.Text = "label2";
            // 
            // tabLabel5
            // 
            this.tabLabel5.AutoSize = true;
            this.tabLabel5.Location = new System.Drawing.Point(3, 0);
            this.tabLabel5.Name = "tabLabel5";
            this.tabLabel5.Size = new System.Drawing.Size(35, 12);
            this.tabLabel5.TabIndex = 0;
            this.tabLabel5.Text = "label1";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.AutoSize = true;
            this.flowLayoutPanel2.Controls.Add(this.printButton);
            this.flowLayoutPanel2.Controls.Add(this.SaveButton);
            this.flowLayoutPanel2.Controls.Add(this.CancelButton);
            this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
            this.flowLayoutPanel2.Location = new System.Drawing.Point(383, 649);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(558, 30);
            this.flowLayoutPanel2.TabIndex = 2;
            // 
            // printButton
            // 
            this.printButton.Location = new System.Drawing.Point(3, 3);
            this.printButton.Name = "printButton";
            this.printButton.Size = new System.Drawing.Size(180, 24);
            this.printButton.TabIndex = 2;
            this.printButton.Text = "印刷";
            this.printButton.UseVisualStyleBackColor = true;
            this.printButton.Click += new System.EventHandler(this.printButton_Click);
            // 
            // SaveButton
            // 
            this.SaveButton.Location = new System.Drawing.Point(189, 3);
            this.SaveButton.Name = "SaveButton";
            this.SaveButton.Size = new System.Drawing.Size(180, 24);
            this.SaveButton.TabIndex = 0;
            this.SaveButton.Text = "保存";
            this.SaveButton.UseVisualStyleBackColor = true;
            this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.ClickToClose = true;
            this.CancelButton.Location = new System.Drawing.Point(375, 3);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(180, 24);
            this.CancelButton.TabIndex = 1;
            this.CancelButton.Text = "閉じる";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.label1);
            this.flowLayoutPanel1.Controls.Add(this.txtID);
            this.flowLayoutPanel1.Controls.Add(this.label2);
            this.flowLayoutPanel1.Controls.Add(this.sameTaishoushaCheckBox);
            this.flowLayoutPanel1.Controls.Add(this.oldTaishoushaID);
            this.flowLayoutPanel1.Controls.Add(this.label3);
            this.flowLayoutPanel1.Controls.Add(this.ShuukeiTaishoushaCheckBox);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(467, 25);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(22, 25);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID：";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtID
            // 
            this.txtID.EnterToTab = false;
            this.txtID.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtID.Location = new System.Drawing.Point(31, 3);
            this.txtID.Name = "txtID";
            this.txtID.ReadOnly = true;
            this.txtID.Size = new System.Drawing.Size(147, 19);
            this.txtID.TabIndex = 1;
            this.txtID.WaterMarkFont = null;
            this.txtID.WaterMarkText = null;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Right;
            this.label2.Location = new System.Drawing.Point(184, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(9, 25);
            this.label2.TabIndex = 2;
            this.label2.Text = "(";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // sameTaishoushaCheckBox
            // 
            this.sameTaishoushaCheckBox.AutoSize = true;
            this.sameTaishoushaCheckBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.sameTaishoushaCheckBox.ItemID = 0;
            this.sameTaishoushaCheckBox.Location = new System.Drawing.Point(199, 3);
            this.sameTaishoushaCheckBox.Name = "sameTaishoushaCheckBox";
            this.sameTaishoushaCheckBox.Size = new System.Drawing.Size(117, 19);
            this.sameTaishoushaCheckBox.TabIndex = 3;
            this.sameTaishoushaCheckBox.Text = "複数回支援： 元ID";
            this.sameTaishoushaCheckBox.UseVisualStyleBackColor = true;
            this.sameTaishoushaCheckBox.CheckedChanged += new System.EventHandler(this.sameTaishoushaCheckBox_CheckedChanged);
            // 
            // oldTaishoushaID
            // 
            this.oldTaishoushaID.Location = new System.Drawing.Point(322, 3);
            this.oldTaishoushaID.Mask = "999999";
            this.oldTaishoushaID.Name = "oldTaishoushaID";
            this.oldTaishoushaID.Size = new System.Drawing.Size(49, 19);
            this.oldTaishoushaID.TabIndex = 4;
            this.oldTaishoushaID.TextChanged += new System.EventHandler(this.oldTaishoushaID_TextChanged);
            this.oldTaishoushaID.Validating += new System.ComponentModel.CancelEventHandler(this.oldTaishoushaID_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Right;
            this.label3.Location = new System.Drawing.Point(377, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(9, 25);
            this.label3.TabIndex = 5;
            this.label3.Text = ")";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ShuukeiTaishoushaCheckBox
            // 
            this.ShuukeiTaishoushaCheckBox.AutoSize = true;
            this.ShuukeiTaishoushaCheckBox.Checked = true;
            this.ShuukeiTaishoushaCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShuukeiTaishoushaCheckBox.Dock = System.Windows.Forms.DockStyle.Right;
            this.ShuukeiTaishoushaCheckBox.ItemID = 0;
            this.ShuukeiTaishoushaCheckBox.Location = new System.Drawing.Point(392, 3);
            this.ShuukeiTaishoushaCheckBox.Name = "ShuukeiTaishoushaCheckBox";
            this.ShuukeiTaishoushaCheckBox.Size = new System.Drawing.Size(72, 19);
            this.ShuukeiTaishoushaCheckBox.TabIndex = 6;
            this.ShuukeiTaishoushaCheckBox.Text = "集計対象";
            this.ShuukeiTaishoushaCheckBox.UseVisualStyleBackColor = true;
            this.ShuukeiTaishoushaCheckBox.Visible = false;
            this.ShuukeiTaishoushaCheckBox.CheckedChanged += new System.EventHandler(this.ShuukeiTaishoushaCheckBox_CheckedChanged_1);
            // 
            // TaishoushaEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(944, 682);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "TaishoushaEntryForm";
            this.Text = "対象者情報編集 [ID:?????]";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TaishoushaEntryForm_FormClosing);
            this.Load += new System.EventHandler(this.TaishoushaEntryForm_Load);
            this.Shown += new System.EventHandler(this.TaishoushaEntryForm_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tab1_2.ResumeLayout(false);
            this.table1_2.ResumeLayout(false);
            this.table1_2.PerformLayout();
            this.tab3_4.ResumeLayout(false);
            this.table3_4.ResumeLayout(false);
            this.table3_4.PerformLayout();
            this.tab5_6.ResumeLayout(false);
            this.table5_6.ResumeLayout(false);
            this.table5_6.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private common.ExecButtonBase SaveButton;
        private common.ExecButtonBase CancelButton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab3_4;
        private common.ExecButtonBase printButton;
        private System.Windows.Forms.TabPage tab1_2;
        private System.Windows.Forms.TabPage tab5_6;
        private System.Windows.Forms.TableLayoutPanel table1_2;
        private System.Windows.Forms.Label tabLabel1;
        private System.Windows.Forms.Label tabLabel2;
        private System.Windows.Forms.TableLayoutPanel table3_4;
        private System.Windows.Forms.Label tabLabel3;
        private System.Windows.Forms.Label tabLabel4;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private common.TextBoxEx txtID;
        private System.Windows.Forms.TableLayoutPanel table5_6;
        private System.Windows.Forms.Label tabLabel5;
        private System.Windows.Forms.Label tabLabel6;
        private System.Windows.Forms.Label label2;
        private common.CheckBoxEx sameTaishoushaCheckBox;
        private System.Windows.Forms.Label label3;
        private common.CheckBoxEx ShuukeiTaishoushaCheckBox;
        private System.Windows.Forms.Label tabLabel7;
        private System.Windows.Forms.MaskedTextBox oldTaishoushaID;
    }
}
