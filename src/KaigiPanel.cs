/*
 * Provides a single-row repeat panel for a meeting, holding a date box and a duration-in-minutes
 * box laid out with labels in a five-column table. The panel maps item IDs to its two boxes and
 * back, lists the boxes for input checking, and clears them. Both boxes share one TextChanged
 * handler and one Validated handler, which forward to the base class's OnDataChanged and
 * OnValueControlValidated. Its Modified state comes only from the two boxes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using System.Collections.Generic;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    /// <summary>
    /// 会議パネル
    /// </summary>
    public class KaigiPanel : RepeatablePanel
    {
        /// <summary>
        /// 変更されている場合はtrue
        /// </summary>
        public override bool Modified
        {
            get
            {
                // The getter ignores base.Modified, so setting it to true reports true only once
                // one of the boxes is itself modified.
                return this.KaigiHidukeBox.Modified || this.KaigiShoyouJikanBox.Modified;
            }
            set
            {
                base.Modified = value;
                // Setting false also clears both boxes' flags, so the getter returns false right
                // after the call.
                if (!value)
                {
                    this.KaigiHidukeBox.Modified = false;
                    this.KaigiShoyouJikanBox.Modified = false;
                }
            }
        }

        private System.ComponentModel.IContainer components = null;

        #region [brararia] 見直しの自動設定コンボボックス表示制御

        private TableLayoutPanel tableLayoutPanel1;
        private bool showHousinKetteiCombo;
        private Label label1;
        private Label label2;
        private HidukeTextBox KaigiHidukeBox;
        private NumTextBox KaigiShoyouJikanBox;
        private Label label4;

        /// <summary>
        /// 見直しの自動設定コンボボックスが表示されている場合はtrue
        /// </summary>
        public bool ShowHousinKetteiCombo
        {
            // The flag is only stored and returned here; nothing else in this panel reads it.
            get => this.showHousinKetteiCombo;
            set => this.showHousinKetteiCombo = value;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// 会議パネルのコンストラクタ
        /// </summary>
        public KaigiPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 会議パネルのオーバーライドされたコンストラクタ
        /// </summary>
        /// <param name="itemSubNo">会議回数</param>
        public KaigiPanel(int itemSubNo)
            : this()
        {
            // ItemSubNo is set after the chained constructor has built the controls.
            this.ItemSubNo = itemSubNo;
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// ロードハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void KaigiPanel_Load(object sender, EventArgs e)
        {
        }
        #endregion

        #region to be moved in RepeatablePanel

        /// <summary>
        /// 該当する記録日程入力ボックスを返します
        /// </summary>
        /// <param name="itemID">基本情報、サービス種別区分、各会議...などの定数</param>
        /// <returns></returns>
        public override Control GetControl(int itemID)
        {
            // Only the meeting date and meeting duration IDs resolve; any other ID gives null, so
            // callers must check before use.
            switch (itemID)
            {
                case (int)JissekiDataSet.JissekiItemID.KaigiHiduke:
                    return this.KaigiHidukeBox;
                case (int)JissekiDataSet.JissekiItemID.KaigiShoyouJikan:
                    return this.KaigiShoyouJikanBox;
                default:
                    return null;

            }
        }
        #endregion

        #region [brararia] 入力チェックリファクタリングのために各パネル等に追加したメソッド群 

        /// <summary>
        /// 入力チェックが必要なアイテムのリストを返します
        /// </summary>
        /// <returns></returns>
        protected override JissekiDataSet.JissekiItemID[] GetItemIDList()
        {
            // These two IDs, in this order, are the items the shared input checking visits on this
            // panel.
            return new JissekiDataSet.JissekiItemID[] {
                JissekiDataSet.JissekiItemID.KaigiHiduke,//会議日付
                JissekiDataSet.JissekiItemID.KaigiShoyouJikan//会議所要時間
            };
        }

        /// <summary>
        /// 入力アイテムIDを返します
        /// </summary>
        /// <param name="c">入力欄</param>
        /// <returns></returns>
        public override int GetItemID(Control c)
        {
            if (c == this.KaigiHidukeBox)
            {
                return (int)JissekiDataSet.JissekiItemID.KaigiHiduke;
            }
            else if (c == this.KaigiShoyouJikanBox)
            {
                return (int)JissekiDataSet.JissekiItemID.KaigiShoyouJikan;
            }
            // A control that is not one of the two boxes gives -1, which is the reverse of
            // GetControl's null case.
            return -1;

        }

        /// <summary>
        /// 入力欄を返します
        /// </summary>
        /// <returns></returns>
        public override IEnumerable<Control> GetDataEntryControls()
        {
            // A new list is built on each call, so callers may change it without affecting the
            // panel.
            List<Control> controls = new List<Control>(new Control[]{
                KaigiHidukeBox,//会議日付
                KaigiShoyouJikanBox});//会議所要時間

            return controls;
        }
        /// <summary>
        /// 入力欄をクリア
        /// </summary>
        public override void ClearValue()
        {
            // Assigning an empty Text raises TextChanged on any box that had text, which reaches
            // OnDataChanged through the shared handler.
            this.KaigiHidukeBox.Text = string.Empty;
            this.KaigiShoyouJikanBox.Text = string.Empty;

        }
        #endregion

        /// <summary>
        /// Both boxes use this handler; sender tells the base class which box changed.
        /// </summary>
        private void KaigiHidukeBox_TextChanged(object sender, EventArgs e)
        {
            this.OnDataChanged(sender);
        }

        /// <summary>
        /// This handler is also shared by both boxes, and it needs sender to be a Control.
        /// </summary>
        private void KaigiHidukeBox_Validated(object sender, EventArgs e)
        {
            this.OnValueControlValidated((Control)sender);
        }
        /// <summary>
        /// パネル上で使用されているリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region [Windows フォーム デザイナで生成されたコード]

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KaigiPanel));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.KaigiHidukeBox = new fensaRex.ShokiShuuchuuJissekiKanri.common.HidukeTextBox();
			this.KaigiShoyouJikanBox = new fensaRex.ShokiShuuchuuJissekiKanri.common.NumTextBox();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.ColumnCount = 5;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 91F));
			this.tableLayoutPanel1.Controls.Add(this.label4, 4, 0);
			this.tableLayoutPanel1.Controls.Add(this.label2, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.KaigiHidukeBox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.KaigiShoyouJikanBox, 3, 0);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(355, 26);
			this.tableLayoutPanel1.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Dock = System.Windows.Forms.DockStyle.Left;
			this.label4.Location = new System.Drawing.Point(273, 0);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(17, 26);
			this.label4.TabIndex = 8;
			this.label4.Text = "分";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Dock = System.Windows.Forms.DockStyle.Left;
			this.label2.Location = new System.Drawing.Point(168, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(53, 26);
			this.label2.TabIndex = 2;
			this.label2.Text = "所要時間";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Dock = System.Windows.Forms.DockStyle.Left;
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 26);
			this.label1.TabIndex = 0;
			this.label1.Text = "会議日付";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// KaigiHidukeBox
			// 
			this.KaigiHidukeBox.Location = new System.Drawing.Point(62, 3);
			this.KaigiHidukeBox.Name = "KaigiHidukeBox";
			this.KaigiHidukeBox.Size = new System.Drawing.Size(100, 19);
			this.KaigiHidukeBox.TabIndex = 6;
			this.KaigiHidukeBox.Value = ((object)(resources.GetObject("KaigiHidukeBox.Value")));
			this.KaigiHidukeBox.WaterMarkFont = null;
			this.KaigiHidukeBox.WaterMarkText = null;
			this.KaigiHidukeBox.TextChanged += new System.EventHandler(this.KaigiHidukeBox_TextChanged);
			this.KaigiHidukeBox.Validated += new System.EventHandler(this.KaigiHidukeBox_Validated);
			// 
			// KaigiShoyouJikanBox
			// 
			this.KaigiShoyouJikanBox.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.KaigiShoyouJikanBox.Location = new System.Drawing.Point(227, 3);
			this.KaigiShoyouJikanBox.Name = "KaigiShoyouJikanBox";
			this.KaigiShoyouJikanBox.Size = new System.Drawing.Size(40, 19);
			this.KaigiShoyouJikanBox.TabIndex = 7;
			this.KaigiShoyouJikanBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.KaigiShoyouJikanBox.Value = ((object)(resources.GetObject("KaigiShoyouJikanBox.Value")));
			this.KaigiShoyouJikanBox.WaterMarkFont = null;
			this.KaigiShoyouJikanBox.WaterMarkText = null;
			this.KaigiShoyouJikanBox.TextChanged += new System.EventHandler(this.KaigiHidukeBox_TextChanged);
			this.KaigiShoyouJikanBox.Validated += new System.EventHandler(this.KaigiHidukeBox_Validated);
			// 
			// KaigiPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Name = "KaigiPanel";
			this.Size = new System.Drawing.Size(355, 26);
			this.Load += new System.EventHandler(this.KaigiPanel_Load);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }

}
