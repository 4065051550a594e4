namespace fensaRex.ShokiShuuchuuJissekiKanri.Settei
{
    partial class SetteiMenuForm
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
            this.changeTeamIDButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.label1 = new System.Windows.Forms.Label();
            this.nendoLabel = new System.Windows.Forms.Label();
            this.prevNendoButton = new System.Windows.Forms.Button();
            this.gengouNendoBox1 = new fensaRex.ShokiShuuchuuJissekiKanri.common.GengouNendoBox();
            this.nextNendoButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.closeButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton();
            this.SuspendLayout();
            // 
            // changeTeamIDButton
            // 
            this.changeTeamIDButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.changeTeamIDButton.Location = new System.Drawing.Point(12, 12);
            this.changeTeamIDButton.Name = "changeTeamIDButton";
            this.changeTeamIDButton.Size = new System.Drawing.Size(300, 48);
            this.changeTeamIDButton.TabIndex = 0;
            this.changeTeamIDButton.Text = "端末コード・パスワード変更";
            this.changeTeamIDButton.UseVisualStyleBackColor = true;
            this.changeTeamIDButton.Click += new System.EventHandler(this.changeTeamIDButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Location = new System.Drawing.Point(319, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(409, 48);
            this.label1.TabIndex = 1;
            this.label1.Text = "端末コードとパスワードを変更します（変更後はログインからやり直します）";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nendoLabel
            // 
            this.nendoLabel.Font = new System.Drawing.Font("メイリオ", 14F);
            this.nendoLabel.Location = new System.Drawing.Point(12, 67);
            this.nendoLabel.Name = "nendoLabel";
            this.nendoLabel.Size = new System.Drawing.Size(90, 48);
            this.nendoLabel.TabIndex = 2;
            this.nendoLabel.Text = "運用年度";
            this.nendoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // prevNendoButton
            // 
            this.prevNendoButton.Location = new System.Drawing.Point(104, 79);
            this.prevNendoButton.Name = "prevNendoButton";
            this.prevNendoButton.Size = new System.Drawing.Size(52, 24);
            this.prevNendoButton.TabIndex = 3;
            this.prevNendoButton.Text = "前年度";
            this.prevNendoButton.UseVisualStyleBackColor = true;
            this.prevNendoButton.Click += new System.EventHandler(this.prevNendoButton_Click);
            // 
            // gengouNendoBox1
            // 
            this.gengouNendoBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.gengouNendoBox1.Location = new System.Drawing.Point(162, 81);
            this.gengouNendoBox1.Name = "gengouNendoBox1";
            this.gengouNendoBox1.Size = new System.Drawing.Size(92, 19);
            this.gengouNendoBox1.TabIndex = 4;
            this.gengouNendoBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.gengouNendoBox1.WaterMarkFont = null;
            this.gengouNendoBox1.WaterMarkText = null;
            // 
            // nextNendoButton
            // 
            this.nextNendoButton.Location = new System.Drawing.Point(260, 79);
            this.nextNendoButton.Name = "nextNendoButton";
            this.nextNendoButton.Size = new System.Drawing.Size(52, 24);
            this.nextNendoButton.TabIndex = 5;
            this.nextNendoButton.Text = "翌年度";
            this.nextNendoButton.UseVisualStyleBackColor = true;
            this.nextNendoButton.Click += new System.EventHandler(this.nextNendoButton_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(319, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(409, 48);
            this.label2.TabIndex = 6;
            this.label2.Text = "費用計算やチーム情報に使う年度を変更します";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // closeButton
            // 
            this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.closeButton.Font = new System.Drawing.Font("メイリオ", 14F);
            this.closeButton.Location = new System.Drawing.Point(12, 133);
            this.closeButton.Name = "closeButton";
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "閉じる";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // SetteiMenuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(740, 193);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nextNendoButton);
            this.Controls.Add(this.gengouNendoBox1);
            this.Controls.Add(this.prevNendoButton);
            this.Controls.Add(this.nendoLabel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.changeTeamIDButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "SetteiMenuForm";
            this.Text = "設定変更等";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton changeTeamIDButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label nendoLabel;
        private System.Windows.Forms.Button prevNendoButton;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.GengouNendoBox gengouNendoBox1;
        private System.Windows.Forms.Button nextNendoButton;
        private System.Windows.Forms.Label label2;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.MenuButton closeButton;
    }
}
