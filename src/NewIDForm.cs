using System;
using System.Windows.Forms;

using fensaRex.ShokiShuuchuuJissekiKanri.Data;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri
{
    /// <summary>
    /// 新しい対象者のIDを入力する画面。登録済みのIDが入力された場合は IsNewTaishoushaID が false になります。
    /// </summary>
    public partial class NewIDForm : BaseForm
    {
        public NewIDForm()
        {
            InitializeComponent();
            // The label shows the area ID and delimiter that GetLongID later puts in front of the
            // typed part.
            this.teamIDLabel.Text = SettingDataSet.AreaID + common.TaishoushaID.DelimiterBetweenTeamAndTaishousha;
        }

        /// <summary>
        /// 入力された対象者ID（端末コード付き）
        /// </summary>
        public string TaishoushaID { get; private set; }

        /// <summary>
        /// 入力された対象者IDが未登録なら true
        /// </summary>
        public bool IsNewTaishoushaID { get; private set; }

        private void okButton_Click(object sender, EventArgs e)
        {
            // A null short ID means no usable ID was typed, so the dialog stays open and neither
            // property is set.
            if (common.TaishoushaID.GetShortID(this.taishoushaIDTextBox1.Text) == null)
            {
                MsgBox.ShowError("対象者IDを入力してください。");
                return;
            }

            string id = common.TaishoushaID.GetLongID(SettingDataSet.AreaID, this.taishoushaIDTextBox1.Text);
            this.TaishoushaID = id;
            // The lookup uses the full ID with the area prefix, the same form the label shows.
            this.IsNewTaishoushaID = JissekiDataSet.Master.Taishousha.FindByTaishoushaID(id) == null;

            // Both properties are set before this, so they are valid once ShowDialog returns OK.
            this.DialogResult = DialogResult.OK;
        }
    }
}
