/*
 * Edits a team ID as four digit-only boxes (PrefBox, CityBox, TeamBox, TerminalBox) and converts
 * between them and a TeamID object. Each box is zero-padded to its MaxLength when it loses focus,
 * and the whole control cancels validation while TeamID.IsWellFormed rejects the parts. On resize
 * the boxes are stretched by a common factor from their designer widths, while the gaps between
 * them stay fixed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common {
    public class TeamIDBox : UserControl {
        private class SizeAndLocation {
            public Size Size;
            public Point Location;
            public Padding Margin;
            public SizeAndLocation(Size size, Point location, Padding margin) {
                Size = size;
                Location = location;
            }
            public SizeAndLocation(TextBox box)
                : this(box.Size, box.Location, box.Margin) {
            }
        }
        private Dictionary<TextBox, SizeAndLocation> sizeAndLocationDic;
        private TextBox[] boxes;
        private Size defaultSize;
        private Padding defaultPadding;
        private int totalMarginBetweenBoxes;
        private TextBoxEx PrefBox;
        private TextBoxEx CityBox;
        private TextBoxEx TeamBox;
        private TextBoxEx TerminalBox;

        /// <summary>
        /// Reading rebuilds the TeamID from the current box text and returns its combined text;
        /// setting parses the value through that same object and copies its four parts back into
        /// the boxes.
        /// </summary>
        public string Text {
            get {
                if (teamID == null) {
                    teamID = new TeamID(PrefBox.Text, CityBox.Text, TeamBox.Text, TerminalBox.Text);
                } else {
                    teamID.SetIDs(PrefBox.Text, CityBox.Text, TeamBox.Text, TerminalBox.Text);
                }
                return teamID.Text;
            }
            set {
                teamID.SetID(value);
                PrefBox.Text = teamID.PrefID;
                CityBox.Text = teamID.CityID;
                TeamBox.Text = teamID.Team;
                TerminalBox.Text = teamID.TerminalID;
            }
        }
        public string RawText {
            get {
                // Each part is padded with spaces to its TeamID length before joining, so an empty
                // inner box still leaves a gap, while empty trailing boxes vanish in the TrimEnd.
                String s = PrefBox.Text.PadRight(TeamID.PrefLength)
                         + CityBox.Text.PadRight(TeamID.CityLength)
                         + TeamBox.Text.PadRight(TeamID.TeamLength)
                         + TerminalBox.Text.PadRight(TeamID.TerminalLength);
                s = s.TrimEnd();
                return s;
            }
        }

        TeamID teamID = new TeamID();

        private System.ComponentModel.IContainer components = null;

        public TeamIDBox() {
            InitializeComponent();
            defaultSize = Size;
            defaultPadding = Padding;
            boxes = new TextBox[] { PrefBox, CityBox, TeamBox, TerminalBox };
            sizeAndLocationDic = new Dictionary<TextBox, SizeAndLocation>();
            foreach (TextBox box in boxes) {
                sizeAndLocationDic.Add(box, new SizeAndLocation(box));
            }

            // Sums each box's gap to the previous box's right edge plus one; with the designer
            // layout this is 1 + 6 + 6 + 5 = 18.
            totalMarginBetweenBoxes = 0;
            int rightEndOfPrev = 0;
            foreach (TextBox box in boxes) {
                int margin = box.Left - rightEndOfPrev + 1;
                totalMarginBetweenBoxes += margin;
                rightEndOfPrev = box.Right;
            }
        }

        private void TeamIDBox_SizeChanged(object sender, EventArgs e) {
            // Scales only the width left after padding and gaps. With designer width 101, no
            // padding and 18 px of gaps, a new width of 184 gives (184 - 18) / 83 = 2, so the
            // boxes become 42, 52, 42 and 32 wide, each followed by a truncated 18 / 4 = 4 px gap,
            // at lefts 0, 46, 102 and 148.
            float scale = (float)(Width - Padding.Horizontal - totalMarginBetweenBoxes) / (defaultSize.Width - defaultPadding.Horizontal - totalMarginBetweenBoxes);
            Debug.WriteLine(String.Format("Width: {0}→{1}", defaultSize.Width, Width));

            int leftNext = defaultPadding.Left;

            try {
                foreach (TextBox box in boxes) {
                    // A failure on one box is swallowed so the remaining boxes are still placed.
                    try {

                        box.Left = leftNext;
                        int width = (int)(sizeAndLocationDic[box].Size.Width * scale);
                        box.Width = width;

                        Debug.WriteLine("[{0}] Left={1} Width={2}", box.Name, box.Left, box.Width);
                        leftNext += width + (int)(totalMarginBetweenBoxes / (float)boxes.Length);

                    } catch (Exception) { }
                }

            } catch (Exception) { }
        }

        public int PrefBoxWidth { get { return PrefBox.Width; } }
        public int CityBoxWidth { get { return CityBox.Width; } }
        public int TeamBoxWidth { get { return TeamBox.Width; } }
        public int TerminalBoxWidth { get { return TerminalBox.Width; } }

        private void CdBox_Validating(object sender, CancelEventArgs e) {
            TextBox box = (TextBox)sender;
            String oldStr = box.Text;
            // Removes every non-digit, then left-pads a non-empty shorter result with zeros to the
            // box's MaxLength, so "7a" in CityBox becomes "007"; an empty box stays empty.
            Regex regex = new Regex("[^\\d]");
            String str = regex.Replace(oldStr, "");
            if (!String.IsNullOrEmpty(str) && str.Length != box.MaxLength) {
                str = str.PadLeft(box.MaxLength, '0');
            }
            if (!oldStr.Equals(str)) {
                box.Text = str;
            }
        }

        private void TeamIDBox_Validating(object sender, CancelEventArgs e) {
            bool cancel = !TeamID.IsWellFormed(new String[] { PrefBox.Text, CityBox.Text, TeamBox.Text, TerminalBox.Text });
            e.Cancel = cancel;
            // Focus moves to the first empty box in order; if the parts are rejected with none
            // empty, validation is still cancelled but focus stays put.
            if (cancel) {
                TextBox[] teamBoxes = new TextBox[] { PrefBox, CityBox, TeamBox, TerminalBox };
                foreach (TextBox box in teamBoxes) {
                    if (String.IsNullOrEmpty(box.Text)) {
                        box.Focus();
                        box.SelectAll();
                        this.ActiveControl = box;
                        Select();
                        box.Select();
                        break;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.TerminalBox = new TextBoxEx();
            this.TeamBox = new TextBoxEx();
            this.CityBox = new TextBoxEx();
            this.PrefBox = new TextBoxEx();
            this.SuspendLayout();
            // 
            // TerminalBox
            // 
            this.TerminalBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.TerminalBox.Location = new System.Drawing.Point(82, 0);
            this.TerminalBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.TerminalBox.MaxLength = 1;
            this.TerminalBox.Name = "TerminalBox";
            this.TerminalBox.Size = new System.Drawing.Size(16, 19);
            this.TerminalBox.TabIndex = 3;
            this.TerminalBox.Text = "1";
            this.TerminalBox.WaterMarkFont = null;
            this.TerminalBox.WaterMarkText = null;
            this.TerminalBox.Validating += new System.ComponentModel.CancelEventHandler(this.CdBox_Validating);
            // 
            // TeamBox
            // 
            this.TeamBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.TeamBox.Location = new System.Drawing.Point(57, 0);
            this.TeamBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.TeamBox.MaxLength = 2;
            this.TeamBox.Name = "TeamBox";
            this.TeamBox.Size = new System.Drawing.Size(21, 19);
            this.TeamBox.TabIndex = 2;
            this.TeamBox.Text = "12";
            this.TeamBox.WaterMarkFont = null;
            this.TeamBox.WaterMarkText = null;
            this.TeamBox.Validating += new System.ComponentModel.CancelEventHandler(this.CdBox_Validating);
            // 
            // CityBox
            // 
            this.CityBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.CityBox.Location = new System.Drawing.Point(26, 0);
            this.CityBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.CityBox.MaxLength = 3;
            this.CityBox.Name = "CityBox";
            this.CityBox.Size = new System.Drawing.Size(26, 19);
            this.CityBox.TabIndex = 1;
            this.CityBox.Text = "123";
            this.CityBox.WaterMarkFont = null;
            this.CityBox.WaterMarkText = null;
            this.CityBox.Validating += new System.ComponentModel.CancelEventHandler(this.CdBox_Validating);
            // 
            // PrefBox
            // 
            this.PrefBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.PrefBox.Location = new System.Drawing.Point(0, 0);
            this.PrefBox.Margin = new System.Windows.Forms.Padding(3, 0, 3, 0);
            this.PrefBox.MaxLength = 2;
            this.PrefBox.Name = "PrefBox";
            this.PrefBox.Size = new System.Drawing.Size(21, 19);
            this.PrefBox.TabIndex = 0;
            this.PrefBox.Text = "12";
            this.PrefBox.WaterMarkFont = null;
            this.PrefBox.WaterMarkText = null;
            this.PrefBox.Validating += new System.ComponentModel.CancelEventHandler(this.CdBox_Validating);
            // 
            // TeamIDBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.TerminalBox);
            this.Controls.Add(this.TeamBox);
            this.Controls.Add(this.CityBox);
            this.Controls.Add(this.PrefBox);
            this.Name = "TeamIDBox";
            this.Size = new System.Drawing.Size(101, 19);
            this.SizeChanged += new System.EventHandler(this.TeamIDBox_SizeChanged);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.TeamIDBox_Validating);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
