namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    partial class QuestionsPanel
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QuestionsPanel));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.numTextBox1 = new IntegerTextBox();
            this.DetailButton = new System.Windows.Forms.Button();
            this.checkBox1 = new CheckBoxEx();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel1.Controls.Add(this.numTextBox1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.DetailButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox1, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(243, 26);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // numTextBox1
            // 
            this.numTextBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.numTextBox1.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.numTextBox1.Location = new System.Drawing.Point(110, 4);
            this.numTextBox1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 3);
            this.numTextBox1.Name = "numTextBox1";
            this.numTextBox1.Size = new System.Drawing.Size(50, 19);
            this.numTextBox1.TabIndex = 1;
            this.numTextBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numTextBox1.Value = resources.GetObject("numTextBox1.Value");
            this.numTextBox1.WaterMarkFont = null;
            this.numTextBox1.WaterMarkText = null;
            // 
            // DetailButton
            // 
            this.DetailButton.Dock = System.Windows.Forms.DockStyle.Left;
            this.DetailButton.Location = new System.Drawing.Point(3, 3);
            this.DetailButton.Name = "DetailButton";
            this.DetailButton.Size = new System.Drawing.Size(80, 20);
            this.DetailButton.TabIndex = 0;
            this.DetailButton.Text = "シート表示";
            this.DetailButton.UseVisualStyleBackColor = true;
            this.DetailButton.Click += new System.EventHandler(this.DetailButton_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkBox1.ItemID = 0;
            this.checkBox1.Location = new System.Drawing.Point(166, 3);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(72, 20);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "徘徊リスク";
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // QuestionsPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "QuestionsPanel";
            this.Size = new System.Drawing.Size(243, 26);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private IntegerTextBox numTextBox1;
        private System.Windows.Forms.Button DetailButton;
        private CheckBoxEx checkBox1;
    }
}
