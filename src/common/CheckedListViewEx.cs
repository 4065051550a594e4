/*
 * Shows a captioned checkbox list backed by a DataTable with checkstate and key columns. Assigning
 * DataSource rebuilds the items sorted by key, and each item is tagged with its row. A user click
 * writes the new state back to that row, unchecks the other rows in single-select mode and then
 * raises CheckBoxClicked. The filling flag keeps the check handler from reacting while the code
 * itself changes check marks.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 見出し付きのチェックボックス付きリスト
    /// DataSourceにCheckedList&lt;string, string&gt;を設定すると、列 checkstate, key のDataTableとして保持します。
    /// </summary>
    public class CheckedListViewEx : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private ListView listView1;
        private ColumnHeader columnHeader1;

        private DataTable table;
        /// <summary>
        /// True while items are filled or unchecked by code; listView1_ItemChecked returns at once
        /// while it is set.
        /// </summary>
        private bool filling = false;

        public CheckedListViewEx()
        {
            InitializeComponent();
        }

        #region プロパティ

        /// <summary>
        /// 見出し
        /// </summary>
        [Category("追加項目")]
        [Description("見出しを取得、設定します")]
        public string LabelText
        {
            get { return label1.Text; }
            set { label1.Text = value; }
        }

        /// <summary>
        /// 下位のリストを持つ場合はtrue
        /// </summary>
        [Category("追加項目")]
        public bool HasChild { get; set; }

        private bool multiSelect = true;
        /// <summary>
        /// falseの場合はチェックできる項目は1つだけ
        /// </summary>
        [Category("追加項目")]
        public bool MultiSelect
        {
            get { return multiSelect; }
            set { multiSelect = value; }
        }

        /// <summary>
        /// 設定はnullかCheckedList&lt;string, string&gt;。取得するとDataTable(checkstate, key)を返します。
        /// </summary>
        [Category("追加項目")]
        public object DataSource
        {
            get { return table; }
            // A CheckedList is converted to a table; any other value is cast to DataTable, so null
            // or an unrelated type empties the list.
            set
            {
                CheckedList<string, string> list = value as CheckedList<string, string>;
                if (list != null)
                {
                    table = list.ToDataTable();
                }
                else
                {
                    table = value as DataTable;
                }
                FillItems();
            }
        }

        #endregion

        /// <summary>
        /// チェックボックスがクリックされた（DataSourceのテーブルに反映した後で発生）
        /// </summary>
        public event EventHandler<TeamSelectorFormBase.CheckedListItemClickedEventArgs> CheckBoxClicked;

        private void FillItems()
        {
            filling = true;
            listView1.BeginUpdate();
            try
            {
                listView1.Items.Clear();
                if (table != null)
                {
                    // An empty filter with sort "key" takes all rows ordered by key; the row kept
                    // in Tag links each item back to the table.
                    foreach (DataRow row in table.Select("", "key"))
                    {
                        ListViewItem item = new ListViewItem(DBStatic.DBToString(row["key"]));
                        // Setting Checked fires ItemChecked here, and the handler ignores it
                        // because filling is true.
                        item.Checked = (bool)row["checkstate"];
                        item.Tag = row;
                        listView1.Items.Add(item);
                    }
                }
            }
            finally
            {
                // Sits in finally so the list resumes drawing and filling is reset even when
                // reading a row throws.
                listView1.EndUpdate();
                filling = false;
            }
        }

        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            DataRow row = e.Item.Tag as DataRow;
            // 読み込み中と、状態が変わらない場合は何もしない
            if (filling || row == null || (bool)row["checkstate"] == e.Item.Checked)
            {
                return;
            }
            row["checkstate"] = e.Item.Checked;

            // Unchecking in single-select mode leaves the others alone, so zero checked items is
            // allowed.
            if (!MultiSelect && e.Item.Checked)
            {
                // 単一選択の場合は他のチェックを外す
                filling = true;
                try
                {
                    // Each other checked item is cleared in both the list and its row; with
                    // filling set, these changes trigger no nested work and no CheckBoxClicked, so
                    // only the clicked item is reported.
                    foreach (ListViewItem other in listView1.Items)
                    {
                        if (other != e.Item && other.Checked)
                        {
                            other.Checked = false;
                            ((DataRow)other.Tag)["checkstate"] = false;
                        }
                    }
                }
                finally
                {
                    filling = false;
                }
            }

            if (CheckBoxClicked != null)
            {
                // The key is taken with as string, so a non-string key arrives as null.
                CheckedListItem<string, string> item = new CheckedListItem<string, string>(row["key"] as string, e.Item.Checked);
                CheckBoxClicked(this, new TeamSelectorFormBase.CheckedListItemClickedEventArgs(item));
            }
        }

        private void listView1_Resize(object sender, EventArgs e)
        {
            // Keeps the single column just inside the client width and never below 10; a client
            // width of 150 gives 146.
            columnHeader1.Width = Math.Max(listView1.ClientSize.Width - 4, 10);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the caption docked at the top and a headerless detail list with checkboxes
        /// filling the rest, and wires the check and resize handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 20);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 20);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(150, 130);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
            this.listView1.Resize += new System.EventHandler(this.listView1_Resize);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 146;
            // 
            // CheckedListViewEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.label1);
            this.Name = "CheckedListViewEx";
            this.Size = new System.Drawing.Size(150, 150);
            this.ResumeLayout(false);
        }
    }
}
