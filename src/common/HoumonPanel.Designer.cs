namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    partial class HoumonPanel
    {
        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HoumonPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ShokushuComboBox4 = new ComboBoxEx();
            this.ShokushuComboBox3 = new ComboBoxEx();
            this.ShokushuComboBox2 = new ComboBoxEx();
            this.label3 = new System.Windows.Forms.Label();
            this.ShokushuComboBox1 = new ComboBoxEx();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.HoumonHidukeBox = new HidukeTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.ShoyouJikanBox = new NumTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.btnExpand = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Controls.Add(this.ShokushuComboBox4, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.ShokushuComboBox3, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.ShokushuComboBox2, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.ShokushuComboBox1, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnExpand, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(455, 81);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ShokushuComboBox4
            // 
            this.ShokushuComboBox4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShokushuComboBox4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ShokushuComboBox4.Enabled = false;
            this.ShokushuComboBox4.FormattingEnabled = true;
            this.ShokushuComboBox4.Items.AddRange(new object[] {
            "あり",
            "なし"});
            this.ShokushuComboBox4.Location = new System.Drawing.Point(240, 58);
            this.ShokushuComboBox4.Modified = false;
            this.ShokushuComboBox4.Name = "ShokushuComboBox4";
            this.ShokushuComboBox4.Size = new System.Drawing.Size(172, 20);
            this.ShokushuComboBox4.TabIndex = 6;
            this.ShokushuComboBox4.Visible = false;
            this.ShokushuComboBox4.SelectedIndexChanged += new System.EventHandler(this.ShokushuComboBox1_SelectedIndexChanged);
            this.ShokushuComboBox4.Validated += new System.EventHandler(this.HoumonValueControl_Validated);
            // 
            // ShokushuComboBox3
            // 
            this.ShokushuComboBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShokushuComboBox3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ShokushuComboBox3.Enabled = false;
            this.ShokushuComboBox3.FormattingEnabled = true;
            this.ShokushuComboBox3.Items.AddRange(new object[] {
            "あり",
            "なし"});
            this.ShokushuComboBox3.Location = new System.Drawing.Point(62, 58);
            this.ShokushuComboBox3.Modified = false;
            this.ShokushuComboBox3.Name = "ShokushuComboBox3";
            this.ShokushuComboBox3.Size = new System.Drawing.Size(172, 20);
            this.ShokushuComboBox3.TabIndex = 5;
            this.ShokushuComboBox3.Visible = false;
            this.ShokushuComboBox3.SelectedIndexChanged += new System.EventHandler(this.ShokushuComboBox1_SelectedIndexChanged);
            this.ShokushuComboBox3.Validated += new System.EventHandler(this.HoumonValueControl_Validated);
            // 
            // ShokushuComboBox2
            // 
            this.ShokushuComboBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShokushuComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ShokushuComboBox2.FormattingEnabled = true;
            this.ShokushuComboBox2.Items.AddRange(new object[] {
            "あり",
            "なし"});
            this.ShokushuComboBox2.Location = new System.Drawing.Point(240, 29);
            this.ShokushuComboBox2.Modified = false;
            this.ShokushuComboBox2.Name = "ShokushuComboBox2";
            this.ShokushuComboBox2.Size = new System.Drawing.Size(172, 20);
            this.ShokushuComboBox2.TabIndex = 3;
            this.ShokushuComboBox2.SelectedIndexChanged += new System.EventHandler(this.ShokushuComboBox1_SelectedIndexChanged);
            this.ShokushuComboBox2.Validated += new System.EventHandler(this.HoumonValueControl_Validated);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Left;
            this.label3.Location = new System.Drawing.Point(3, 26);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 29);
            this.label3.TabIndex = 1;
            this.label3.Text = "訪問職種";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ShokushuComboBox1
            // 
            this.ShokushuComboBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShokushuComboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ShokushuComboBox1.FormattingEnabled = true;
            this.ShokushuComboBox1.Items.AddRange(new object[] {
            "あり",
            "なし"});
            this.ShokushuComboBox1.Location = new System.Drawing.Point(62, 29);
            this.ShokushuComboBox1.Modified = false;
            this.ShokushuComboBox1.Name = "ShokushuComboBox1";
            this.ShokushuComboBox1.Size = new System.Drawing.Size(172, 20);
            this.ShokushuComboBox1.TabIndex = 2;
            this.ShokushuComboBox1.SelectedIndexChanged += new System.EventHandler(this.ShokushuComboBox1_SelectedIndexChanged);
            this.ShokushuComboBox1.TextChanged += new System.EventHandler(this.ShokushuComboBox1_TextChanged);
            this.ShokushuComboBox1.Validated += new System.EventHandler(this.HoumonValueControl_Validated);
            // 
            // flowLayoutPanel1
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.flowLayoutPanel1, 4);
            this.flowLayoutPanel1.Controls.Add(this.label4);
            this.flowLayoutPanel1.Controls.Add(this.HoumonHidukeBox);
            this.flowLayoutPanel1.Controls.Add(this.label5);
            this.flowLayoutPanel1.Controls.Add(this.ShoyouJikanBox);
            this.flowLayoutPanel1.Controls.Add(this.label6);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(412, 26);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Left;
            this.label4.Location = new System.Drawing.Point(3, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 25);
            this.label4.TabIndex = 0;
            this.label4.Text = "訪問日付";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HoumonHidukeBox
            // 
            this.HoumonHidukeBox.Location = new System.Drawing.Point(62, 3);
            this.HoumonHidukeBox.Name = "HoumonHidukeBox";
            this.HoumonHidukeBox.Size = new System.Drawing.Size(100, 19);
            this.HoumonHidukeBox.TabIndex = 1;
            this.HoumonHidukeBox.Value = resources.GetObject("HoumonHidukeBox.Value");
            this.HoumonHidukeBox.WaterMarkFont = null;
            this.HoumonHidukeBox.WaterMarkText = null;
            this.HoumonHidukeBox.TextChanged += new System.EventHandler(this.HoumonHidukeBox_TextChanged);
            this.HoumonHidukeBox.Validated += new System.EventHandler(this.HoumonValueControl_Validated);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Left;
            this.label5.Location = new System.Drawing.Point(168, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 25);
            this.label5.TabIndex = 2;
            this.label5.Text = "所要時間";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ShoyouJikanBox
            // 
            this.ShoyouJikanBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.ShoyouJikanBox.Location = new System.Drawing.Point(227, 3);
            this.ShoyouJikanBox.Name = "ShoyouJikanBox";
            this.ShoyouJikanBox.Size = new System.Drawing.Size(40, 19);
            this.ShoyouJikanBox.TabIndex = 3;
            this.ShoyouJikanBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ShoyouJikanBox.Value = resources.GetObject("ShoyouJikanBox.Value");
            this.ShoyouJikanBox.WaterMarkFont = null;
            this.ShoyouJikanBox.WaterMarkText = null;
            this.ShoyouJikanBox.TextChanged += new System.EventHandler(this.HoumonHidukeBox_TextChanged);
            this.ShoyouJikanBox.Validated += new System.EventHandler(this.HoumonValueControl_Validated);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Dock = System.Windows.Forms.DockStyle.Left;
            this.label6.Location = new System.Drawing.Point(273, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(17, 25);
            this.label6.TabIndex = 4;
            this.label6.Text = "分";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnExpand
            // 
            this.btnExpand.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExpand.Location = new System.Drawing.Point(418, 29);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(34, 23);
            this.btnExpand.TabIndex = 4;
            this.btnExpand.Text = "＋";
            this.btnExpand.UseVisualStyleBackColor = true;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 25);
            this.label1.TabIndex = 1;
            this.label1.Text = "訪問日付";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(168, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 25);
            this.label2.TabIndex = 4;
            this.label2.Text = "所要時間";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // HoumonPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "HoumonPanel";
            this.Size = new System.Drawing.Size(455, 81);
            this.Load += new System.EventHandler(this.HoumonPanel_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label3;
        private ComboBoxEx ShokushuComboBox1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private ComboBoxEx ShokushuComboBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnExpand;
        private ComboBoxEx ShokushuComboBox4;
        private ComboBoxEx ShokushuComboBox3;
        private System.Windows.Forms.Label label4;
        private HidukeTextBox HoumonHidukeBox;
        private System.Windows.Forms.Label label5;
        private NumTextBox ShoyouJikanBox;
        private System.Windows.Forms.Label label6;
    }
}
