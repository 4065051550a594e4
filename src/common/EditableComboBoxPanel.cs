/*
 * Combines a fixed drop-down list and a free-text box in one control, and exposes their combined
 * value through Text. The list's last item, an empty list or no selection counts as the free-text
 * choice and enables the text box; any other selection disables it. DataSource changes and
 * selection changes both go through SetTextBoxEnabled, so the enabled state follows each of them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class EditableComboBoxPanel : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        private ComboBoxEx comboBoxEx1;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBoxEx textBoxEx1;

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
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.comboBoxEx1 = new ComboBoxEx();
            this.textBoxEx1 = new TextBoxEx();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 66.66666F));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Controls.Add(this.comboBoxEx1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBoxEx1, 1, 0);
            this.tableLayoutPanel1.Dock = DockStyle.Top;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new Size(660, 26);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // comboBoxEx1
            // 
            this.comboBoxEx1.Dock = DockStyle.Fill;
            this.comboBoxEx1.FormattingEnabled = true;
            this.comboBoxEx1.Location = new Point(3, 3);
            this.comboBoxEx1.Modified = true;
            this.comboBoxEx1.Name = "comboBoxEx1";
            this.comboBoxEx1.Size = new Size(434, 20);
            this.comboBoxEx1.TabIndex = 0;
            this.comboBoxEx1.SelectedIndexChanged += new EventHandler(this.comboBoxEx1_SelectedIndexChanged);
            // 
            // textBoxEx1
            // 
            this.textBoxEx1.Dock = DockStyle.Fill;
            this.textBoxEx1.Enabled = false;
            this.textBoxEx1.EnterToTab = false;
            this.textBoxEx1.Location = new Point(443, 3);
            this.textBoxEx1.Name = "textBoxEx1";
            this.textBoxEx1.Size = new Size(214, 19);
            this.textBoxEx1.TabIndex = 1;
            // 
            // EditableComboBoxPanel
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Margin = new Padding(0);
            this.Name = "EditableComboBoxPanel";
            this.Size = new Size(660, 29);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public EditableComboBoxPanel()
        {
            InitializeComponent();

            this.comboBoxEx1.DropDownStyle = ComboBoxStyle.DropDownList;
            // With no data source yet, the text box takes the free text.
            SetTextBoxEnabled();
        }

        public string DisplayMember
        {
            get
            {
                return this.comboBoxEx1.DisplayMember;
            }
            set
            {
                this.comboBoxEx1.DisplayMember = value;
            }
        }

        public string ValueMember
        {
            get
            {
                return this.comboBoxEx1.ValueMember;
            }
            set
            {
                this.comboBoxEx1.ValueMember = value;
            }
        }

        public object DataSource
        {
            get
            {
                return this.comboBoxEx1.DataSource;
            }
            set
            {
                this.comboBoxEx1.DataSource = value;
                // Binding replaces the items and the selection, so the text box state is
                // recomputed here.
                SetTextBoxEnabled();
            }
        }


        /// <summary>
        /// Treats the last item as the free-text entry: with four items, index 3 counts, as do
        /// index -1, an empty list and no data source.
        /// </summary>
        private bool IsMiscSelected()
        {
            return this.comboBoxEx1.DataSource == null
                || this.comboBoxEx1.Items.Count == 0
                || this.comboBoxEx1.SelectedIndex < 0
                || this.comboBoxEx1.SelectedIndex == this.comboBoxEx1.Items.Count - 1;
        }

        private void comboBoxEx1_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetTextBoxEnabled();
        }

        private void SetTextBoxEnabled()
        {
            if (this.comboBoxEx1.DataSource == null || this.comboBoxEx1.Items.Count == 0)
            {
                this.textBoxEx1.Enabled = true;
                return;
            }
            this.textBoxEx1.Enabled = IsMiscSelected();
        }

        public override string Text {
            get
            {
                // Reads typed text when the free-text choice applies, and the shown list text
                // otherwise.
                return IsMiscSelected() ? this.textBoxEx1.Text : this.comboBoxEx1.Text;
            }
            set
            {
                // Null or empty clears both parts; with no selection, Text then reads the empty
                // text box.
                if (string.IsNullOrEmpty(value))
                {
                    this.comboBoxEx1.SelectedIndex = -1;
                    this.textBoxEx1.Text = string.Empty;
                    return;
                }

                bool found = false;
                // Selects each item in turn until its display text matches; each step raises
                // SelectedIndexChanged and updates the text box state.
                for (int i = 0; i < this.comboBoxEx1.Items.Count; i++)
                {
                    this.comboBoxEx1.SelectedIndex = i;
                    if (value.Equals(this.comboBoxEx1.Text))
                    {
                        this.textBoxEx1.Text = string.Empty;
                        found = true;
                        break;
                    }
                }

                // With no match the loop stops on the last item, the free-text choice, so the
                // value goes into the now enabled text box and Text reads it back.
                if (!found)
                {
                    this.textBoxEx1.Text = value;
                }
            }
        }
    }
}
