/*
 * Handles the repeatable meeting rows of an entry form, each row a KaigiPanel made in
 * GetDataEntryControl, and adjusts the remark texts for the first row and for the add button.
 * GetHiyou turns the rows into a meeting cost: it reads the team average hourly rate from the
 * master data, sums each row's time through GetDataEntryStatus, multiplies the two and divides by
 * 60. A missing, unparsable or zero rate, or a zero time in any row, yields DBNull instead of a
 * number.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 会議・カンファレンスの入力欄を管理するクラス
    /// </summary>
    public class JissekiGroupPanelForKaigi : JissekiGroupPanelForRepeat, IHiyouGroupPanel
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

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        public JissekiGroupPanelForKaigi()
            : base()
        {
            InitializeComponent();
        }

        protected override string GetRemarksLabelText(int rowIndex)
        {
            // Only the first row gets the meeting-specific instruction; later rows use the base
            // text.
            if (rowIndex == 0)
            {
                return "対象者が取り扱われたチーム員会議を実施した日付・取扱時間を入力\r\n\u3000※日付・時間は半角数字（日付入力は「手引き」を参照）";
            }

            return base.GetRemarksLabelText(rowIndex);
        }

        protected override string GetRemarksLabelTextForButton()
        {
            // Prefixes the base button caption with the word for meeting.
            return "会議" + base.GetRemarksLabelTextForButton();
        }


        protected override RepeatablePanel GetDataEntryControl(int itemSubNo)
        {
            KaigiPanel p = new KaigiPanel(itemSubNo);
            // Row events are wired here as each panel is created.
            p.DataChanged += new EventHandler(panel_DataChanged);
            p.ValueControlValidated += new JissekiGroupPanel.ValueControlValidatedEventHandler(panel_ValueControlValidated);
            return p;
        }

        void panel_ValueControlValidated(object sender, JissekiGroupPanel.ValueControlEventArgs e)
        {
        }

        void panel_DataChanged(object sender, EventArgs e)
        {
        }


        public object GetHiyou()
        {
            // チーム員会議費のチーム平均時給を取得
            object teamHeikin = JissekiDataSet.GetJissekiValue(JissekiDataSet.Master.Jisseki
                , "チーム"
                , JissekiDataSet.JissekiItemID.TeamHiyouHeikin
                , 0
                );
            if (DBStatic.IsNullOrDBNull(teamHeikin)) return DBNull.Value;
            decimal teamHeikinDec = 0;
            // The rate is read as a string; if it does not parse or is zero, the cost is
            // undefined.
            if (decimal.TryParse((string)teamHeikin, out teamHeikinDec) == false || teamHeikinDec == 0)
            {
                return DBNull.Value;
            }

            // チーム員会議費の計算
            decimal shoyoJikan = 0;
            // Each value is cast to KaigiPanel, the type this class creates for its rows.
            foreach (KaigiPanel p in panelDictionary.Values)
            {
                KaigiPanelDataEntryStatus status = GetDataEntryStatus(p);
                if (status.JikanError)
                {
                    return DBNull.Value;
                }
                shoyoJikan += status.ShoyouJikan;
            }
            // Time counts as minutes against an hourly rate: rows of 30 and 90 minutes at a rate
            // of 2400 give 120 * 2400 / 60 = 4800.
            return shoyoJikan * teamHeikinDec / 60;
        }


        /// <summary>
        /// Scans one row's item values: a non-empty date sets HidukeFlag, and a time that parses to
        /// a nonzero number sets JikanFlag and ShoyouJikan.
        /// </summary>
        private static KaigiPanelDataEntryStatus GetDataEntryStatus(KaigiPanel p)
        {
            KaigiPanelDataEntryStatus status = new KaigiPanelDataEntryStatus();

            foreach (KeyValuePair<JissekiItemKey, string> kvp in p.GetValues())
            {
                switch ((JissekiDataSet.JissekiItemID)kvp.Key.ItemID)
                {
                    case JissekiDataSet.JissekiItemID.KaigiHiduke:
                        status.HidukeFlag = kvp.Value != "";
                        break;
                    case JissekiDataSet.JissekiItemID.KaigiShoyouJikan:
                        // A parsed zero is an error, but text that fails to parse leaves
                        // ShoyouJikan at 0 with no flag set, so that row adds nothing to the cost.
                        if (decimal.TryParse(kvp.Value, out status.ShoyouJikan))
                        {
                            if (status.ShoyouJikan != 0)
                            {
                                status.JikanFlag = true;
                            }
                            else
                            {
                                status.JikanError = true;
                            }
                        }
                        break;
                }
            }
            return status;
        }


        /// <summary>
        /// Holds the per-row result of GetDataEntryStatus; a new instance starts with all flags
        /// false and zero time.
        /// </summary>
        class KaigiPanelDataEntryStatus
        {
            public bool HidukeFlag = false;
            public bool JikanFlag = false;
            public bool JikanError = false;

            public decimal ShoyouJikan = 0;
        }
    }
}
