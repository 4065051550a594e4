namespace fensaRex.ShokiShuuchuuJissekiKanri.Jisseki
{
    partial class MonsinSintaiEntryForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.SuspendLayout();
            // 
            // MonsinSintaiEntryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(944, 682);
            this.Name = "MonsinSintaiEntryForm";
            this.QuestionsType = "DASC";
            this.ZeroScoreText = "-";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
