/*
 * Base panel for one repeat of a repeated input block, identified by ItemSubNo. Derived panels
 * supply the item ID list, the control for each item, the entry controls and the lookup from
 * control to item ID. The base has none of these, so GetValues returns an empty dictionary and
 * ClearValue does nothing. Values come back as text keyed by item ID plus ItemSubNo, and the panel
 * raises DataChanged and ValueControlValidated for its parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 繰り返し入力欄（訪問・会議など）の基底パネル
    /// 保存後にグループパネルが変更フラグをクリアできるよう、IJissekiSingleValueControlを実装します。
    /// </summary>
    public class RepeatablePanel : UserControl, IJissekiSingleValueControl
    {
        /// <summary>
        /// 繰り返し番号
        /// </summary>
        public int ItemSubNo { get; set; }

        private bool modified;
        /// <summary>
        /// 変更されている場合はtrue
        /// </summary>
        public virtual bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        public void ClearModifiedFlag()
        {
            Modified = false;
        }

        /// <summary>
        /// 項目IDに対応する入力欄を返します。このパネルにない項目はnull
        /// </summary>
        public virtual Control GetControl(int itemID)
        {
            return null;
        }

        /// <summary>
        /// 入力欄を返します
        /// </summary>
        public virtual IEnumerable<Control> GetDataEntryControls()
        {
            return new List<Control>();
        }

        /// <summary>
        /// このパネルで入力する項目IDのリストを返します
        /// </summary>
        protected virtual JissekiDataSet.JissekiItemID[] GetItemIDList()
        {
            return new JissekiDataSet.JissekiItemID[0];
        }

        /// <summary>
        /// 入力欄の項目IDを返します。このパネルの入力欄でない場合は-1
        /// </summary>
        public virtual int GetItemID(Control c)
        {
            return -1;
        }

        /// <summary>
        /// 入力欄をクリア
        /// </summary>
        public virtual void ClearValue()
        {
            // Only Text is cleared; Modified is left as it was.
            foreach (Control c in GetDataEntryControls())
            {
                c.Text = string.Empty;
            }
        }

        /// <summary>
        /// 入力値を(項目ID, 繰り返し番号)をキーにして返します
        /// </summary>
        public Dictionary<JissekiItemKey, string> GetValues()
        {
            Dictionary<JissekiItemKey, string> values = new Dictionary<JissekiItemKey, string>();
            // Items without a control in this panel are skipped; an item ID listed twice makes Add
            // throw on the duplicate key.
            foreach (JissekiDataSet.JissekiItemID id in GetItemIDList())
            {
                Control c = GetControl((int)id);
                if (c != null)
                {
                    // With ItemSubNo 2 the value for item X is stored under (X, 2), so repeats of
                    // the same item stay apart.
                    values.Add(new JissekiItemKey(id, ItemSubNo), c.Text);
                }
            }
            return values;
        }

        /// <summary>
        /// 入力値が変更された
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// The sender is forwarded as given, so handlers see whichever object the derived panel
        /// passes rather than always this panel.
        /// </summary>
        protected void OnDataChanged(object sender)
        {
            if (DataChanged != null)
            {
                DataChanged(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 入力欄の値が確定した
        /// </summary>
        public event JissekiGroupPanel.ValueControlValidatedEventHandler ValueControlValidated;

        protected void OnValueControlValidated(Control c)
        {
            if (ValueControlValidated != null)
            {
                // A control this panel does not own gives item ID -1 in the key; Panel is null
                // when the parent is not a JissekiGroupPanel.
                JissekiGroupPanel.ValueControlEventArgs e = new JissekiGroupPanel.ValueControlEventArgs(new JissekiItemKey(GetItemID(c), ItemSubNo));
                e.Panel = Parent as JissekiGroupPanel;
                ValueControlValidated(this, e);
            }
        }
    }
}
