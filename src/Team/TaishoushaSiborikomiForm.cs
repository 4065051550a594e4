/*
 * Lets the user choose fiscal years, team-hierarchy entries and a "handed-over only" flag, and
 * writes those choices into a ShuukeiTaishoushaFilter. Setting Jouken copies a filter's values
 * into the controls. Clicks on the year or team list, and changes to the checkbox, build a
 * temporary filter through SetJoukens and show the matching head count in the caption. Pressing
 * Apply writes the control state back into the filter object held in Jouken, so Jouken must be set
 * before Apply or SetJoukens receives null. The views dictionary links each hierarchy level to its
 * list and is used both to fill and to read back the team choices.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using fensaRex.ShokiShuuchuuJissekiKanri.common;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Team
{
    // 対象者絞り込みの抽出条件をコントロールで設定する
    public class TaishoushaSiborikomiForm : TeamSelectorFormBase
    {
        #region Form Designer Generated

        /// <summary>
        /// Holds designer-created components; Dispose releases them only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private fensaRex.ShokiShuuchuuJissekiKanri.common.CheckBoxEx shuuryoushaOnlyCheck;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: all four lists allow a single selection only, and SetChildIndex(…, 0)
        /// brings each control to the front in turn, so the checkbox added last ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
			this.shuuryoushaOnlyCheck = new fensaRex.ShokiShuuchuuJissekiKanri.common.CheckBoxEx();
			this.SuspendLayout();
			// 
			// nendoList
			// 
			this.nendoList.MultiSelect = false;
			// 
			// teamList
			// 
			this.teamList.MultiSelect = false;
			// 
			// cityList
			// 
			this.cityList.MultiSelect = false;
			// 
			// prefList
			// 
			this.prefList.MultiSelect = false;
			// 
			// shuuryoushaOnlyCheck
			// 
			this.shuuryoushaOnlyCheck.AutoSize = true;
			this.shuuryoushaOnlyCheck.ItemID = 0;
			this.shuuryoushaOnlyCheck.Location = new System.Drawing.Point(13, 292);
			this.shuuryoushaOnlyCheck.Name = "shuuryoushaOnlyCheck";
			this.shuuryoushaOnlyCheck.Size = new System.Drawing.Size(133, 16);
			this.shuuryoushaOnlyCheck.TabIndex = 6;
			this.shuuryoushaOnlyCheck.Text = "引継ありの者のみ対象";
			this.shuuryoushaOnlyCheck.UseVisualStyleBackColor = true;
			this.shuuryoushaOnlyCheck.CheckedChanged += new System.EventHandler(this.shuuryoushaOnlyCheck_CheckedChanged);
			// 
			// TaishoushaSiborikomiForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.ClientSize = new System.Drawing.Size(702, 328);
			this.Controls.Add(this.shuuryoushaOnlyCheck);
			this.Name = "TaishoushaSiborikomiForm";
			this.TeamSelectMode = fensaRex.ShokiShuuchuuJissekiKanri.common.TeamSelectMode.Single;
			this.Text = "年度・チーム選択";
			this.ApplyButtonClicked += new System.EventHandler(this.TaishoushaSiborikomiForm_ApplyButtonClicked);
			this.Controls.SetChildIndex(this.nendoList, 0);
			this.Controls.SetChildIndex(this.teamList, 0);
			this.Controls.SetChildIndex(this.cityList, 0);
			this.Controls.SetChildIndex(this.prefList, 0);
			this.Controls.SetChildIndex(this.shuuryoushaOnlyCheck, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        
        
        #endregion

        #region 抽出条件

        /// <summary>
        /// 引継ありの者のみ対象
        /// </summary>
        public bool ShuuryoushaOnly
        {
            // Reads and writes the checkbox directly; assigning a different value raises
            // CheckedChanged, which recounts the matching people.
            get
            {
                return shuuryoushaOnlyCheck.Checked;
            }
            set
            {
                shuuryoushaOnlyCheck.Checked = value;
            }
        }

        /// <summary>
        /// チーム
        /// </summary>
        public ShuukeiTaishoushaFilterForTeam TeamFilter
        {
            // For each hierarchy level in the filter, builds one item per distinct TaishoushaID in
            // master Jisseki, checks the filter's keys and binds the list to that level's view;
            // the views indexer throws for any level other than the Pref, City and Team entries
            // added by InitViews.
            set
            {
                string[] teamIDs = GetTeamIDList(JissekiDataSet.Master.Jisseki);

                foreach (KeyValuePair<TeamIDType, HashSet<string>> pair in value)
                {
                    TeamIDType type = pair.Key;
                    HashSet<string> taishoushaTeamIDSet = pair.Value;
                    CheckedList<string, string> clist = GetTeamIDPartList(value, teamIDs, type);

                    clist.SetCheck(taishoushaTeamIDSet, true);

                    CheckedListViewEx clistView = views[type];
                    if (clistView != null)
                    {
                        clistView.DataSource = clist;
                    }
                }
            }
        }

        /// <summary>
        /// Maps every ID through the level's TeamSelectorInfo.GetKeyToCheck and yields one
        /// unchecked item per ID; when the filter has no info for the level, an empty list is
        /// returned and the view is bound to nothing.
        /// </summary>
        private static CheckedList<string, string> GetTeamIDPartList(ShuukeiTaishoushaFilterForTeam value, string[] teamIDs, TeamIDType type)
        {
            CheckedList<string, string> clist;
            
            // チーム絞込み条件をチーム階層に適合するチームID
            {
                TeamSelectorInfo tsInfo = value.GetTeamSelectorInfo(type);
                if (tsInfo != null)
                {
                    clist = new CheckedList<string, string>(
                        teamIDs.AsEnumerable().Select(x => new CheckedListItem<string, string>(tsInfo.GetKeyToCheck(x), false))
                        );
                    
                    return clist;
                }
                return new CheckedList<string, string>();
            }
        }
        /// <summary>
        /// Returns the distinct TaishoushaID values of all rows in first-seen order, e.g. rows for
        /// A, B, A give [A, B].
        /// </summary>
        private static string[] GetTeamIDList(JissekiDataSet.JissekiDataTable jisseki)
        {
            // 集計対象となるキャリアのチームIDとそれに対応したチーム階層のメンバー一覧
            string[] taishoushaTeamIDs = jisseki.AsEnumerable()
                .Select(x => x.TaishoushaID).Distinct().ToArray();
            return taishoushaTeamIDs;
        }
        /// <summary>
        /// Rebuilds the year list from master data on every assignment, then checks the years held
        /// in the given filter.
        /// </summary>
        public ShuukeiTaishoushaFilterForNendo NendoFilter
        {
            set
            {
                CheckedList<string, string> items = GetNendoList();
                items.SetCheck(value, true);
                nendoList.DataSource = items;
            }
        }

        /// <summary>
        /// Only rows whose ItemID is NendoItemID and whose ItemValue is non-empty supply years;
        /// repeated years collapse into one item.
        /// </summary>
        private static CheckedList<string, string> GetNendoList()
        {
            CheckedList<string, string> items = new CheckedList<string, string>(
            JissekiDataSet.Master.Jisseki
                .Where(x => x.ItemID == JissekiDataSet.NendoItemID && !string.IsNullOrEmpty(x.ItemValue))
                .Select(x => x.ItemValue).Distinct().Select(x => new CheckedListItem<string, string>(x))
                );
            return items;
        }
        #endregion

        #region チーム階層(都道府県、市町村、末端チーム)
        /// <summary>
        /// Filled by InitViews in the constructor, before the Jouken setter or SetJoukens can use
        /// it.
        /// </summary>
        Dictionary<TeamIDType, CheckedListViewEx> views;
        void InitViews()
        {
            views = new Dictionary<TeamIDType, CheckedListViewEx>();
            views.Add(TeamIDType.Pref, prefList);
            views.Add(TeamIDType.City, cityList);
            views.Add(TeamIDType.Team, teamList);
        }
        #endregion

        /// <summary>
        /// Designer caption captured once, so each recount rebuilds the caption rather than
        /// appending to the previous count.
        /// </summary>
        string baseCaption;

        //　コンストラクター
        public TaishoushaSiborikomiForm()
        {
            InitializeComponent();
            baseCaption = this.Text;

            InitViews();
            // The first count is shown when the form appears; later counts follow list clicks and
            // checkbox changes.
            this.Shown += new EventHandler((sender, e) => { UpdateTaishoushaSuu(); });
            nendoList.CheckBoxClicked += new EventHandler<CheckedListItemClickedEventArgs>(nendoList_CheckBoxClicked);
            // The team list reuses the year list's handler because both only trigger a recount;
            // the Pref and City lists are not wired here.
            teamList.CheckBoxClicked += new EventHandler<CheckedListItemClickedEventArgs>(nendoList_CheckBoxClicked);
            shuuryoushaOnlyCheck.CheckedChanged += new EventHandler(shuuryoushaOnlyCheck_CheckedChanged);
        }

        void nendoList_CheckBoxClicked(object sender, CheckedListItemClickedEventArgs e)
        {
            UpdateTaishoushaSuu();
        }

        /// <summary>
        /// Uses a new filter so the preview never touches Jouken; e.g. with base caption X and 12
        /// matching IDs the caption becomes "X (対象者:12人)".
        /// </summary>
        void UpdateTaishoushaSuu()
        {
            ShuukeiTaishoushaFilter filter = new ShuukeiTaishoushaFilter();
            SetJoukens(filter);
            List<string> taishoushaIDList = filter.GetTaishoushaIDList();
            this.Text = string.Format("{0} (対象者:{1}人)", baseCaption, taishoushaIDList.Count());
        }

       

        /// <summary>
        /// Runs the parameterless constructor first so the controls and views exist before Jouken
        /// copies the filter into them.
        /// </summary>
        public TaishoushaSiborikomiForm(ShuukeiTaishoushaFilter jouken) : this()
        {
            Jouken = jouken;
        }

        /// <summary>
        /// Only the setter is public; a null value throws on its first member access.
        /// </summary>
        public ShuukeiTaishoushaFilter Jouken
        {
            private get
            {
                return jouken;
            }
            set
            {
                jouken = value;
                ShuuryoushaOnly = value.ShuuryoushaOnly;
                TeamFilter = value.TeamFilter;
                NendoFilter = value.NendoFilter;
            }
        }
        
        //　APPLyボタンを押した時の処理
        // 条件を記憶させる
        ShuukeiTaishoushaFilter jouken;
       
        /// <summary>
        /// Writes into the same object that was passed in, so a caller holding that reference sees
        /// the applied choices.
        /// </summary>
        private void TaishoushaSiborikomiForm_ApplyButtonClicked(object sender, EventArgs e)
        {
            SetJoukens(Jouken);
        }
        /// <summary>
        /// Replaces the year filter with a new object and overwrites each hierarchy level's entry
        /// in TeamFilter with the keys checked in its view.
        /// </summary>
        void SetJoukens(ShuukeiTaishoushaFilter jouken)
        {

            jouken.ShuuryoushaOnly = shuuryoushaOnlyCheck.Checked;
            jouken.NendoFilter =
                    new ShuukeiTaishoushaFilterForNendo(GetCheckedKeys(nendoList));
            // チーム階層
            foreach (KeyValuePair<TeamIDType, CheckedListViewEx> pair in views)
            {
                jouken.TeamFilter[pair.Key] = GetCheckedKeys(pair.Value);
            }
        }

        /// <summary>
        /// チェックされたキーのコレクションを返します。
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        private HashSet<string> GetCheckedKeys(CheckedListViewEx view)
        {
            HashSet<string> result = new HashSet<string>();
            // Only a DataTable source is read; with any other DataSource the result is an empty
            // set.
            DataTable table = view.DataSource as DataTable;
            if (table != null)
            {
                // Commits pending row changes on the table before the rows are filtered.
                table.AcceptChanges();
                // The expression "checkstate" keeps the rows whose checkstate column is true; the
                // keys go into a set, so repeated keys collapse.
                foreach (DataRow row in table.Select("checkstate"))
                {
                    string key = row["key"] as string;
                    result.Add(key);
                    System.Diagnostics.Debug.WriteLine(key);
                }
            }
            return result;
        }

        private void shuuryoushaOnlyCheck_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTaishoushaSuu();
        }
    }

}
