namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
    partial class TeamSelectorFormBase {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.nendoList = new fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx();
            this.teamList = new fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx();
            this.cityList = new fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx();
            this.prefList = new fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx();
            this.cancelButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.applyButton = new fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase();
            this.SuspendLayout();
            // 
            // nendoList
            // 
            this.nendoList.DataSource = null;
            this.nendoList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.nendoList.HasChild = false;
            this.nendoList.LabelText = "対象年度";
            this.nendoList.Location = new System.Drawing.Point(13, 13);
            this.nendoList.MultiSelect = true;
            this.nendoList.Name = "nendoList";
            this.nendoList.Size = new System.Drawing.Size(150, 272);
            this.nendoList.TabIndex = 0;
            this.nendoList.CheckBoxClicked += new System.EventHandler<fensaRex.ShokiShuuchuuJissekiKanri.common.TeamSelectorFormBase.CheckedListItemClickedEventArgs>(this.nendoList_CheckBoxClicked);
            // 
            // teamList
            // 
            this.teamList.DataSource = null;
            this.teamList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.teamList.HasChild = false;
            this.teamList.LabelText = "チーム";
            this.teamList.Location = new System.Drawing.Point(225, 14);
            this.teamList.MultiSelect = true;
            this.teamList.Name = "teamList";
            this.teamList.Size = new System.Drawing.Size(150, 272);
            this.teamList.TabIndex = 1;
            this.teamList.CheckBoxClicked += new System.EventHandler<fensaRex.ShokiShuuchuuJissekiKanri.common.TeamSelectorFormBase.CheckedListItemClickedEventArgs>(this.prefList_CheckBoxClicked);
            // 
            // cityList
            // 
            this.cityList.DataSource = null;
            this.cityList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cityList.HasChild = false;
            this.cityList.LabelText = "市町村";
            this.cityList.Location = new System.Drawing.Point(381, 14);
            this.cityList.MultiSelect = true;
            this.cityList.Name = "cityList";
            this.cityList.Size = new System.Drawing.Size(150, 272);
            this.cityList.TabIndex = 2;
            this.cityList.CheckBoxClicked += new System.EventHandler<fensaRex.ShokiShuuchuuJissekiKanri.common.TeamSelectorFormBase.CheckedListItemClickedEventArgs>(this.prefList_CheckBoxClicked);
            // 
            // prefList
            // 
            this.prefList.DataSource = null;
            this.prefList.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.prefList.HasChild = false;
            this.prefList.LabelText = "都道府県";
            this.prefList.Location = new System.Drawing.Point(537, 14);
            this.prefList.MultiSelect = true;
            this.prefList.Name = "prefList";
            this.prefList.Size = new System.Drawing.Size(150, 272);
            this.prefList.TabIndex = 3;
            this.prefList.CheckBoxClicked += new System.EventHandler<fensaRex.ShokiShuuchuuJissekiKanri.common.TeamSelectorFormBase.CheckedListItemClickedEventArgs>(this.prefList_CheckBoxClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.ClickToClose = true;
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(510, 292);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(180, 24);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = "キャンセル";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // applyButton
            // 
            this.applyButton.ClickToClose = true;
            this.applyButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.applyButton.Location = new System.Drawing.Point(324, 292);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(180, 24);
            this.applyButton.TabIndex = 5;
            this.applyButton.Text = "設定";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // TeamSelectorFormBase
            // 
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(702, 328);
            this.Controls.Add(this.applyButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.prefList);
            this.Controls.Add(this.cityList);
            this.Controls.Add(this.teamList);
            this.Controls.Add(this.nendoList);
            this.Name = "TeamSelectorFormBase";
            this.Text = "対象年度・チーム選択";
            this.ResumeLayout(false);
        }

        #endregion

        private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase cancelButton;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.ExecButtonBase applyButton;
        protected internal fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx nendoList;
        protected internal fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx teamList;
        protected internal fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx cityList;
        protected internal fensaRex.ShokiShuuchuuJissekiKanri.common.CheckedListViewEx prefList;
    }
}
