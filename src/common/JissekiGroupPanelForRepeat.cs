using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using System.Diagnostics;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class JissekiGroupPanelForRepeat : JissekiGroupPanel
    {
  protected override void Dispose(bool disposing)
  {
   if (disposing && (components != null)) {
    components.Dispose();
   }
   base.Dispose(disposing);
  }
  private System.ComponentModel.IContainer components = null;

  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
  }

        public override List<Control> GetDataEntryControls()
        {
            List<Control> controls = new List<Control>();
            foreach (RepeatablePanel panel in panelDictionary.Values)
            {
                controls.AddRange(panel.GetDataEntryControls());
            }
            return controls;
        }

        #region デザイン設定項目
        /// <summary>初期状態で配置される入力欄の数</summary>
        [DefaultValue(5)]
        [Description("初期状態で配置される入力欄の数")]
        public int DefaultPanelCount = 5;

        [DefaultValue("追加▼")]
  public string AddNewButtonText = "追加▼";
        #endregion

        protected Dictionary<int, RepeatablePanel> panelDictionary = new Dictionary<int, RepeatablePanel>();

        public JissekiGroupPanelForRepeat()
  {
   InitializeComponent();
  }

        protected override void ArrangePanel()
        {
            ArrangeAddNewButtonRow();
            ArrangeRepeatPanel();
        }

        private void ArrangeAddNewButtonRow()
        {
            //追加ボタン行配置
            this.RowCount++;
            this.RowStyles.Add(new RowStyle(SizeType.AutoSize));

            Button btnAddNewRow = new Button();
            btnAddNewRow.TabIndex = 999;
            btnAddNewRow.Text = AddNewButtonText;
            btnAddNewRow.Click += addNewRow_Click;
            this.Controls.Add(btnAddNewRow, 0, RowCount - 1);

            string remarks = GetRemarksLabelTextForButton();
            GetAndArrangeItemRemarksLabelControl(RowCount - 1, true, remarks);

        }

        protected virtual void ArrangeRepeatPanel()
        {
            for (int i = 0; i < DefaultPanelCount; i++)
            {
                AddNewRow();
            }
        }

        protected virtual RepeatablePanel GetDataEntryControl(int itemSubNo)
        {
            throw new Exception("未実装です。");
        }

        #region EventHandler

        protected virtual void addNewRow_Click(object sender, EventArgs e)
        {
            AddNewRow();
        }
        #endregion

        protected virtual void AddNewRow()
        {
            this.SuspendLayout();
            try
            {
                TableLayoutPanel l = this as TableLayoutPanel;
                if (l != null)
                {
                    //追加前の最後の行
                    int rowIndexAfter = RowCount - 1;

                    this.RowCount++;
                    this.RowStyles.Add(new RowStyle(SizeType.AutoSize));

                    //追加ボタンを1行後ろに
                    foreach (Control ctrl in this.Controls)
                    {
                        if (this.GetRow(ctrl) == rowIndexAfter)
                        {
                            this.SetRow(ctrl, rowIndexAfter + 1);
                        }
                    }

                    //ラベル（○回目）
                    Label countLabel = new Label();
                        string suffix = "{0}回目";
                        countLabel.Text = string.Format(suffix, (rowIndexAfter + 1));
                    countLabel.TextAlign = ContentAlignment.MiddleCenter;
                    countLabel.Dock = DockStyle.Fill;
                    countLabel.Font = this.Font;
                    countLabel.AutoSize = false;

                    this.Controls.Add(countLabel, 0, rowIndexAfter);

                    RepeatablePanel c = GetDataEntryControl(rowIndexAfter);
                    c.TabIndex = rowIndexAfter;
                    c.DataChanged += dataEntryControl_DataChanged;
                    this.Controls.Add(c, 1, rowIndexAfter);
                    AddValueControlToDictionary(c, null);
                    panelDictionary.Add(rowIndexAfter, c);
                    c.Validated += dataEntryControl_Validated;
                    c.ValueControlValidated += dataEntryControl_ValueControlValidated;

                    //解説
                    string remarks = GetRemarksLabelText(rowIndexAfter);
                    if (!string.IsNullOrEmpty(remarks))
                    {
                        GetAndArrangeItemRemarksLabelControl(rowIndexAfter, true, remarks);
                    }
                }
            }
            finally
            {
                this.ResumeLayout();
            }
        }


        void dataEntryControl_ValueControlValidated(object sender, ValueControlEventArgs e)
        {
            OnValueControlValidated(sender, e);
        }



        protected virtual string GetRemarksLabelText(int rowIndex)
        {
            return null;
        }

        protected virtual string GetRemarksLabelTextForButton()
        {
            return string.Format("回数枠の追加は［{0}］をクリック", AddNewButtonText);
        }

        void dataEntryControl_DataChanged(object sender, EventArgs e)
        {
            OnValueComboBoxSelectedIndexChanged(sender);
        }

        void dataEntryControl_Validated(object sender, EventArgs e)
        {
            
        }

        public override Jisseki.JissekiItemKey GetJissekiItemKey(Control c)
        {
            RepeatablePanel rp = c as RepeatablePanel;
            if (rp == null)
            {
                rp = c.Parent as RepeatablePanel;
                if (rp != null && panelDictionary.ContainsValue(rp))
                {
                    return new Jisseki.JissekiItemKey(rp.GetItemID(c), rp.ItemSubNo);
                }
            }

            return base.GetJissekiItemKey(c);
        }


        public override Dictionary<Jisseki.JissekiItemKey, string> GetValues()
        {
            Dictionary<Jisseki.JissekiItemKey, string> d = new Dictionary<Jisseki.JissekiItemKey, string>();

            foreach (KeyValuePair<int, RepeatablePanel> kvp in panelDictionary)
            {
                foreach (KeyValuePair<Jisseki.JissekiItemKey, string> kvp2 in kvp.Value.GetValues())
                {
                    d.Add(new Jisseki.JissekiItemKey(kvp2.Key.ItemID, kvp.Key), kvp2.Value);
                }
            }

            return d;
        }
        protected override void SetValue(Data.JissekiDataSet.JissekiRow row)
        {

            MasterDataSet.ItemMasterRow itemRow = MasterDataSet.Master.ItemMaster.FindByItemID(row.ItemID);
            if (itemRow == null || itemRow.IsItemGroupNull() || itemRow.ItemGroup != this.itemGroup)
            {
                return;
            }


            while (!panelDictionary.ContainsKey(row.ItemSubNo))
            {
                AddNewRow();
            }

            RepeatablePanel cl = panelDictionary[row.ItemSubNo];
            Control c = cl.GetControl(row.ItemID); 
            if (c != null)
            {
                c.Text = row.ItemValue;
#if DEBUG
                Debug.WriteLine("#{3}:{4}({1})({0}={2}/{5}", c.GetType().ToString(), row.ItemSubNo, row.ItemValue, row.ItemID, c.Name, c.Text);
#endif
                if (c is IJissekiSingleValueControl)
                {
                    ((IJissekiSingleValueControl)c).ClearModifiedFlag();
                }

            }
        }
    }
}
