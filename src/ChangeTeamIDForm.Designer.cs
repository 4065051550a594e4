namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    partial class ChangeTeamIDForm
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
            this.currentAreaIDLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.teamIDBox1 = new fensaRex.ShokiShuuchuuJissekiKanri.common.TeamIDBox();
            this.passwordBox = new System.Windows.Forms.TextBox();
            this.passwordConfirmBox = new System.Windows.Forms.TextBox();
            this.okButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.cancelButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(130, 19);
            this.label1.TabIndex = 0;
            this.label1.Text = "現在の端末コード";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // currentAreaIDLabel
            // 
            this.currentAreaIDLabel.Location = new System.Drawing.Point(148, 12);
            this.currentAreaIDLabel.Name = "currentAreaIDLabel";
            this.currentAreaIDLabel.Size = new System.Drawing.Size(180, 19);
            this.currentAreaIDLabel.TabIndex = 1;
            this.currentAreaIDLabel.Text = "currentAreaIDLabel";
            this.currentAreaIDLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(130, 19);
            this.label2.TabIndex = 2;
            this.label2.Text = "新しい端末コード";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // teamIDBox1
            // 
            this.teamIDBox1.Location = new System.Drawing.Point(148, 42);
            this.teamIDBox1.Name = "teamIDBox1";
            this.teamIDBox1.Size = new System.Drawing.Size(101, 19);
            this.teamIDBox1.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(130, 19);
            this.label3.TabIndex = 4;
            this.label3.Text = "新しいパスワード";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // passwordBox
            // 
            this.passwordBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.passwordBox.Location = new System.Drawing.Point(148, 72);
            this.passwordBox.Name = "passwordBox";
            this.passwordBox.Size = new System.Drawing.Size(180, 19);
            this.passwordBox.TabIndex = 5;
            this.passwordBox.UseSystemPasswordChar = true;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 102);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 19);
            this.label4.TabIndex = 6;
            this.label4.Text = "パスワード（確認）";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // passwordConfirmBox
            // 
            this.passwordConfirmBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.passwordConfirmBox.Location = new System.Drawing.Point(148, 102);
            this.passwordConfirmBox.Name = "passwordConfirmBox";
            this.passwordConfirmBox.Size = new System.Drawing.Size(180, 19);
            this.passwordConfirmBox.TabIndex = 7;
            this.passwordConfirmBox.UseSystemPasswordChar = true;
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(12, 140);
            this.okButton.Name = "okButton";
            this.okButton.TabIndex = 8;
            this.okButton.Text = "変更";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.CausesValidation = false;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(212, 140);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // ChangeTeamIDForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(404, 176);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.passwordConfirmBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.passwordBox);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.teamIDBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.currentAreaIDLabel);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeTeamIDForm";
            this.Text = "端末コード・パスワード変更";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label currentAreaIDLabel;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.TeamIDBox teamIDBox1;
        private System.Windows.Forms.TextBox passwordBox;
        private System.Windows.Forms.TextBox passwordConfirmBox;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase okButton;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase cancelButton;
    }
}
