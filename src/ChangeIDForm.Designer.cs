namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    partial class ChangeIDForm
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
            this.label1 = new System.Windows.Forms.Label();
            this.oldIDLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.teamIDLabel = new System.Windows.Forms.Label();
            this.taishoushaIDTextBox1 = new fensaRex.ShokiShuuchuuJissekiKanri.common.TaishoushaIDTextBox();
            this.okButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.cancelButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "現在の対象者ID";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // oldIDLabel
            // 
            this.oldIDLabel.Location = new System.Drawing.Point(138, 12);
            this.oldIDLabel.Name = "oldIDLabel";
            this.oldIDLabel.Size = new System.Drawing.Size(180, 19);
            this.oldIDLabel.TabIndex = 1;
            this.oldIDLabel.Text = "oldIDLabel";
            this.oldIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 19);
            this.label2.TabIndex = 2;
            this.label2.Text = "新しい対象者ID";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teamIDLabel
            // 
            this.teamIDLabel.Location = new System.Drawing.Point(138, 42);
            this.teamIDLabel.Name = "teamIDLabel";
            this.teamIDLabel.Size = new System.Drawing.Size(70, 19);
            this.teamIDLabel.TabIndex = 3;
            this.teamIDLabel.Text = "teamIDLabel";
            this.teamIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // taishoushaIDTextBox1
            // 
            this.taishoushaIDTextBox1.Location = new System.Drawing.Point(210, 42);
            this.taishoushaIDTextBox1.Name = "taishoushaIDTextBox1";
            this.taishoushaIDTextBox1.Size = new System.Drawing.Size(60, 19);
            this.taishoushaIDTextBox1.TabIndex = 4;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(12, 80);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 5;
            this.okButton.Text = "変更";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(212, 80);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ChangeIDForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(404, 116);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.taishoushaIDTextBox1);
            this.Controls.Add(this.teamIDLabel);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.oldIDLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeIDForm";
            this.Text = "対象者ID変更";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label oldIDLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label teamIDLabel;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.TaishoushaIDTextBox taishoushaIDTextBox1;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase okButton;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase cancelButton;
    }
}
