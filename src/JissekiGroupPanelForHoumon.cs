/*
 * Provides the repeating group panel for visit-type records, where each repeat row is a
 * HoumonPanel keyed in panelDictionary. The overrides supply the note text shown beside the rows
 * and the button caption, create the row panels, and set every row's combo boxes to one fixed
 * width. GetHiyou walks every row and works out billing units from the occupation unit dictionary
 * that JissekiDataSet provides. It returns DBNull.Value instead of a number when a row names an
 * occupation the dictionary lacks, or when it has occupations but no usable duration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Jisseki;
using System.ComponentModel;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    /// <summary>
    /// 訪問系記録日程パネル（訪問介護・家事援助・通院介助）
    /// </summary>
    public class JissekiGroupPanelForHoumon : JissekiGroupPanelForRepeat, IHiyouGroupPanel
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public JissekiGroupPanelForHoumon() : base()
        {
            this.InitializeComponent();
        }

        #region Private Fields

        private int defaultCount = 5;

        #endregion

        #region Overridden Methods

        /// <summary>
        /// 入力スペース横に表示される注釈テキストを取得します
        /// </summary>
        /// <returns>入力スペース横に表示される注釈テキスト</returns>
        protected override string GetRemarksLabelText(int rowIndex)
        {
            string text = null;

            // Only the first row gets the visit-specific instructions; every other row falls back
            // to the base text.
            if (rowIndex == 0)
            {

                text = "チーム員が支援のため対象者の居宅に訪問した日付・所要時間・職種を入力\r\n　※日付・時間は半角数字（日付入力は「手引き」を参照）\r\n　※訪問職種枠（人数）の追加は［＋］から（最大4人まで）";

            }
            else
            {

                text = base.GetRemarksLabelText(rowIndex);
            }
            return text;
        }

        /// <summary>
        /// テキスト表示ボタン部分の文言を返します
        /// </summary>
        /// <returns></returns>
        protected override string GetRemarksLabelTextForButton()
        {
            // The base caption is prefixed with "訪問", so whatever the base returns is kept after
            // it.
            return "訪問" + base.GetRemarksLabelTextForButton();
        }

        /// <summary>
        /// データ表示用コントロールを返します
        /// </summary>
        /// <param name="itemSubNo"></param>
        /// <returns></returns>
        protected override RepeatablePanel GetDataEntryControl(int itemSubNo)
        {
            // Each new repeat row is a visit panel that carries its sub number, and both
            // ResizeComboBoxesWidth and GetHiyou cast rows back to this type.
            return new HoumonPanel(itemSubNo);
        }

        /// <summary>
        /// データ表示用コントロールのコンボボックスの横幅を調整します。
        /// 訪問サービス種別区分コンボボックスのみプロパティで設定可能な横幅が違うため、
        /// オーバーライドする必要があります。
        /// </summary>
        public override void ResizeComboBoxesWidth()
        {
            // The foreach casts each dictionary value to HoumonPanel, so any other panel type in
            // panelDictionary would raise InvalidCastException here.
            foreach (HoumonPanel panel in this.panelDictionary.Values)
            {
                foreach (Control combobox in panel.GetComboBoxes())
                {
                    // GetComboBoxes yields plain Controls, so only real ComboBox instances are
                    // resized, each to a width of 121.
                    if (combobox is ComboBox)
                    {
                        ResizeComboBoxWidth((ComboBox)combobox, 121);
                    }

                }
            }
        }

        #endregion

        #region IHiyouGroupPanel メンバー

        /// <summary>
        /// 訪問系サービスで発生する介護報酬の給付単位を返します。
        /// 単位の計算式は　（訪問日付・職種に対応する介護報酬給付単位）×（所要時間/60）　を全ての訪問に対して積算したものです。
        /// 該当しなければ０を返します。
        /// ただし、所要時間は訪問日付、職種名の項目と連続した行にあるものとする
        /// </summary>
        /// <returns></returns>
        public object GetHiyou()
        {
            // 職種名をキーとした給付単位の辞書
            Dictionary<string, decimal> dictionary = JissekiDataSet.GetShokushuTankaDictionary();
            // The total is summed across all rows and stays 0 when there are no rows.
            decimal units = 0;

            foreach (HoumonPanel panel in this.panelDictionary.Values)
            {
                // Duration and summed unit price are reset for each row, so one row's values never
                // carry into the next.
                decimal shoyouJikan = 0;
                decimal tantouTanka = 0;
                foreach (KeyValuePair<JissekiItemKey, string> pair in panel.GetValues())
                {
                    switch ((JissekiDataSet.JissekiItemID)pair.Key.ItemID)
                    {
                        // The visit date is read but takes no part in the calculation.
                        case JissekiDataSet.JissekiItemID.HoumonHiduke:
                            break;
                        // When TryParse fails, its out parameter sets shoyouJikan to 0, so
                        // unparsable text counts the same as a blank or zero duration. If the row
                        // holds several duration items, the last one read wins.
                        case JissekiDataSet.JissekiItemID.HoumonShoyouJikan:
                            // 所要時間
                            if (!decimal.TryParse(pair.Value, out shoyouJikan)
                                || (shoyouJikan == 0))
                            {
                                // 0分（所要時間がブランク、ゼロ）だったらこのセットはスキップ
                                break; ;
                            }

                            break;
                        // Up to four occupation slots add their unit prices together, because each
                        // visitor on the row is billed separately.
                        case JissekiDataSet.JissekiItemID.HoumonTantouShokushu:
                        case JissekiDataSet.JissekiItemID.HoumonTantouShokushu2:
                        case JissekiDataSet.JissekiItemID.HoumonTantouShokushu3:
                        case JissekiDataSet.JissekiItemID.HoumonTantouShokushu4:
                            // 職種名
                            string shokushuName = pair.Value;
                            if (!string.IsNullOrEmpty(shokushuName))
                            {
                                // A single unknown occupation name stops the whole calculation for
                                // every row, not just this one.
                                if (!dictionary.ContainsKey(shokushuName))
                                {
                                    // 辞書にない職種名はエラーなので計算を中止
                                    return DBNull.Value;
                                }
                                else
                                {
                                    tantouTanka += dictionary[shokushuName];// 該当する職種名の給付単位をアイテムに積算
                                }
                            }
                            break;
                    }
                }
                // A row whose occupations are all blank adds 0 and is skipped. A row that has
                // occupations but a zero duration makes the whole result DBNull.Value.
                if ((tantouTanka != 0)
                    && (shoyouJikan == 0))
                {

                    // 給付単位がセットされていて所要時間がブランクだったら計算中止
                    // ※もともと「訪問日付、職種名、所要時間」までセットで必須。
                    // ※所要時間に不正な値がセットされた場合は上記でスキップしている。
                    return DBNull.Value;
                }

                // For example, two occupations priced at 300 and 200 with a 90-minute visit add
                // (300+200)×90/60 = 750 units.
                units += tantouTanka * shoyouJikan / 60;
            }


            // The decimal total is returned boxed as object, which is why callers must also be
            // ready for DBNull.Value.
            return units;
        }
        #endregion

        #region Windows フォーム デザイナで生成されたコード

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            //
            // JissekiGroupPanelForHoumon
            //
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
