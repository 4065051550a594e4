/*
 * A one-row panel for a questionnaire score, made of a text box for the score, a button that opens
 * the detailed questionnaire form, and a checkbox shown only for the "DASC" type. Item IDs map to
 * one of these controls, and values are read and written as strings, with the checkbox as "1" or
 * "0". The item row given to the constructor fixes which IDs GetValues reports and which key and
 * caption the detail form gets; the parameterless constructor leaves it unset. When the detail
 * form reports a save, its score and, for DASC, its Haikai answer are copied back and the panel is
 * marked modified.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public partial class QuestionsPanel : UserControl , IJissekiValueControl , IJissekiSingleValueControl
    {
        /// <summary>
        /// Set only by the row constructor. GetIDList and DetailButton_Click read its ItemID and
        /// ItemName, so both need a panel built with a row.
        /// </summary>
        MasterDataSet.ItemMasterRow itemRow;
        private string questionsType;

        /// <summary>
        /// Raised by form_MonsinDataSaved; cleared through ClearModifiedFlag or the setter.
        /// </summary>
        private bool modified = false;
        
        public void ClearModifiedFlag()
        {
            Modified = false;
        }

        public bool Modified
        { 
            get
            {
                return modified;
            }
            set
            {
                modified = value;
                // Only clearing cascades to the checkbox; setting true leaves the checkbox's own
                // flag alone.
                if (!value)
                {
                    checkBox1.ClearModifiedFlag();
                }
            }
        }

        public string QuestionsType
        {
            get { return questionsType; }
            set
            {
                questionsType = value;
                // Exact, case-sensitive match: only "DASC" shows the checkbox, and any other type,
                // including "", hides it.
                switch (value)
                {
                    case "DASC":
                        checkBox1.Visible = true;
                        break;
                    default:
                        checkBox1.Visible = false;
                        break;
                }
            }
        }


        public Control GetControl(int itemID)
        {
            // The start and end (Shuuryouji) variants of each score share the one text box, just
            // as the two Haikai IDs share the checkbox. IDs not listed give null, which SetValue
            // and GetValue treat as no control.
            switch ((JissekiDataSet.JissekiItemID)itemID)
            {
                case JissekiDataSet.JissekiItemID.MonsinDASC:
                case JissekiDataSet.JissekiItemID.MonsinDBD13:
                case JissekiDataSet.JissekiItemID.MonsinZarit8:
                case JissekiDataSet.JissekiItemID.MonsinDASCShuuryouji:
                case JissekiDataSet.JissekiItemID.MonsinDBD13Shuuryouji:
                case JissekiDataSet.JissekiItemID.MonsinZarit8Shuuryouji:
                    return numTextBox1;
                case JissekiDataSet.JissekiItemID.MonsinDASCHaikai:
                case JissekiDataSet.JissekiItemID.MonsinDASCHaikaiShuuryouji:
                    return checkBox1;
                default:
                    return null;
            }
        }

        public Dictionary<JissekiItemKey, string> GetValues()
        {
            Dictionary<JissekiItemKey, string> values = new Dictionary<JissekiItemKey, string>();

            // Each ID from GetIDList appears once, so Add never meets a duplicate key, and an
            // unrecognised row gives an empty dictionary. For a DASC row the result holds the
            // score text and the Haikai flag, e.g. "12" and "1".
            foreach (var item in GetIDList())
            {
                JissekiItemKey key = new JissekiItemKey(item);
                string value = GetValue((int)item, 0);
                values.Add(key, value);
            }

            return values;
        }

        private JissekiDataSet.JissekiItemID[] GetIDList()
        {
            // Either member of a DASC pair yields the whole pair, so a panel made from the Haikai
            // row still reports the score too.
            JissekiDataSet.JissekiItemID id = (JissekiDataSet.JissekiItemID)itemRow.ItemID;
            switch (id)
            {
                case JissekiDataSet.JissekiItemID.MonsinDASC:
                case JissekiDataSet.JissekiItemID.MonsinDASCHaikai:
                    return new JissekiDataSet.JissekiItemID[] {
                        JissekiDataSet.JissekiItemID.MonsinDASC,
                        JissekiDataSet.JissekiItemID.MonsinDASCHaikai
                    };
                case JissekiDataSet.JissekiItemID.MonsinDASCShuuryouji:
                case JissekiDataSet.JissekiItemID.MonsinDASCHaikaiShuuryouji:
                    return new JissekiDataSet.JissekiItemID[]{
                        JissekiDataSet.JissekiItemID.MonsinDASCShuuryouji,
                        JissekiDataSet.JissekiItemID.MonsinDASCHaikaiShuuryouji
                    };
                case JissekiDataSet.JissekiItemID.MonsinDBD13:
                case JissekiDataSet.JissekiItemID.MonsinZarit8:
                case JissekiDataSet.JissekiItemID.MonsinDBD13Shuuryouji:
                case JissekiDataSet.JissekiItemID.MonsinZarit8Shuuryouji:
                    return new JissekiDataSet.JissekiItemID[] { id };
            }
            // IDs outside these cases yield an empty list.
            return new JissekiDataSet.JissekiItemID[] { };
        }

        public void SetValue(int itemID, int itemSubNo, string value)
        {
            Control c = GetControl(itemID);
            if (c != null)
            {
                // itemSubNo is not used. The checkbox is ticked only for exactly "1", so "0", ""
                // or null untick it.
                if (c is CheckBoxEx)
                {
                    ((CheckBoxEx)c).Checked = value == "1";
                }
                else if (c is TextBoxEx)
                {
                    ((TextBoxEx)c).Text = value;
                }
            }
        }

        public string GetValue(int itemID, int itemSubNo)
        {
            Control c = GetControl(itemID);
            // Returns null when the ID maps to no control, or to a control that is neither
            // CheckBoxEx nor TextBoxEx.
            if (c != null)
            {
                if (c is CheckBoxEx)
                {
                    return ((CheckBoxEx)c).Checked ? "1" : "0";
                }
                else if (c is TextBoxEx)
                {
                    // The raw displayed text is returned, not a parsed number.
                    return ((TextBoxEx)c).Text;
                }
            }
            return null;
        }



        /// <summary>
        /// Passes "" so the checkbox starts hidden and itemRow stays null.
        /// </summary>
        public QuestionsPanel()
            : this("")
        {
        }

        private QuestionsPanel(string questionsType)
        {
            // InitializeComponent must run first because the QuestionsType setter touches
            // checkBox1.
            InitializeComponent();
            QuestionsType = questionsType;
        }

        /// <summary>
        /// ItemSubType chooses the type, so a row whose subtype is "DASC" shows the checkbox.
        /// </summary>
        public QuestionsPanel(MasterDataSet.ItemMasterRow itemRow)
            : this(itemRow.ItemSubType)
        {
            this.itemRow = itemRow;
        }

        private void DetailButton_Click(object sender, EventArgs e)
        {
            // The form class is chosen from questionsType. The save handler is attached before the
            // form is shown, so a save inside the modal dialog updates this panel.
            MonsinEntryForm form = MonsinEntryForm.GetMonsinEntryForm(questionsType);
            form.MonsinDataSaved += new EventHandler(form_MonsinDataSaved);
            form.SetFormCaption(itemRow.ItemName);
            TaishoushaEntryForm tf = this.FindForm() as TaishoushaEntryForm;
            // The dialog is shown only when the panel sits on a TaishoushaEntryForm, whose key
            // supplies the taishoushaID paired with this row's ItemID; using disposes the form
            // once the dialog closes.
            if (tf != null)
            {
                string taishoushaID = tf.Key.TaishoushaID;
                int itemID = itemRow.ItemID;
                form.SetKey(taishoushaID, itemID);
                using (form)
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// モニタリングスコアが変更されたときのイベントハンドラ
        /// </summary>
        void form_MonsinDataSaved(object sender, EventArgs e)
        {
            MonsinEntryForm form = sender as MonsinEntryForm;
            if (form != null)
            {
                numTextBox1.Text = form.Score;
                // Only the DASC form carries Haikai; the checkbox is ticked when that answer is
                // neither null, DBNull nor empty.
                if (form is MonsinDASCEntryForm)
                {
                    checkBox1.Checked = !DBStatic.IsNullOrDBNullOrEmptyString(((MonsinDASCEntryForm)form).Haikai);
                }
                // Modified is set because these values came from the dialog rather than from
                // typing here; Validate() then runs validation on the panel.
                Modified = true;
                Validate();
            }
        }
    }

}
