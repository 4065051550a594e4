/*
 * Date entry box that accepts shorthand input and rewrites it as a normalised date when the
 * control validates. GetHidukeValue turns the typed text into a form Wareki.TryParse can read. It
 * returns a DateTime with no time part, or DBNull.Value if parsing fails. The Value getter
 * re-parses the text on every read, and the Value setter formats a date back into text. Validating
 * runs one such round trip, so unreadable input ends up cleared.
 */
using System;

using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class HidukeTextBox : TextBoxEx
    {
        #region patterns
        /// <summary>
        /// re8 reads year, month and day, and re4 reads month and day. re6 reads a two-digit era
        /// year plus month and day. reW reads a non-digit era prefix followed by 4 to 7 digits.
        /// </summary>
        private static Regex re8 = new Regex(@"^[0-9]{8}$");
        private static Regex re6 = new Regex(@"^(?<EE>\d{2})(?<MM>\d{2})(?<DD>\d{2})$");
        private static Regex re4 = new Regex(@"^[0-9]{4}$");
        private static Regex reW = new Regex(@"^([^0-9]+)([0-9]{4,7})$");
        #endregion patterns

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
            this.SuspendLayout();
            // 
            // HidukeTextBox
            // 
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HidukeTextBox_KeyDown);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.HidukeTextBox_Validating);
            this.ResumeLayout(false);
        }
        #region public properties

        public object Value
        {
            get {
                return GetHidukeValue(Text);
            }
            set {
                // Restores Modified after writing Text, so assigning Value from code does not mark
                // the box as edited by the user.
                bool oldModified = Modified;
                if (DBStatic.IsNullOrDBNull(value))
                {
                    Text = "";
                }
                else if (value.GetType() == typeof(DateTime))
                {
                    Text = Wareki.ToShortFormat((DateTime)value);
                }
                else if (value is string)
                {
                    Text = (string)value;
                }
                else
                {
                    // Any other type, such as a number, clears the box.
                    Text = "";
                }
                Modified = oldModified;
            }
        }
        #endregion public properties

        #region constructors
        public HidukeTextBox()
        {
            InitializeComponent();
        }
        #endregion constructors

        #region event handlers
        private void HidukeTextBox_Validating(object sender, CancelEventArgs e)
        {
            // e.Cancel is never set, so focus can leave even when the text cannot be parsed. In
            // that case DBNull.Value is written back and the text is cleared.
            Value = GetHidukeValue(Text);
        }
        #endregion event handlers

        private static object GetHidukeValue(string text)
        {
            string parsingTarget = text;
            DateTime date = DateTime.Now;
            bool matched = false;
            if (text != null)
            {
                matched = false;
                // re8 is tried before re4. A six-digit string matches neither and falls through to
                // re6 below.
                foreach (Regex re in new Regex[] { re8 , re4 })
                {
                    if (re.IsMatch(text))
                    {
                        // For 8 digits the year is everything except the last four, so "20160401"
                        // gives "2016/04/01". For 4 digits the current year is used, so "0401"
                        // gives April 1 of this year.
                        string eeStr = text.Length > 4 ? text.Substring(0, text.Length - 4) : DateTime.Today.Year.ToString();
                        parsingTarget = string.Format("{0}/{1}/{2}",
                            eeStr,
                            text.Substring(text.Length - 4, 2),
                            text.Substring(text.Length - 2, 2)
                            );
                        matched = true;
                        break;
                    }
                }
                if (!matched)
                {
                    if (re6.IsMatch(text))
                    {
                        string eeStr = re6.Match(text).Groups["EE"].Value;
                        string mmStr = re6.Match(text).Groups["MM"].Value;
                        string ddStr = re6.Match(text).Groups["DD"].Value;
                        // Six digits are read as an era year under a fixed era prefix, so "280401"
                        // becomes year 28 of that era, April 1.
                        parsingTarget = string.Format("{0}{1}/{2}/{3}", "平成", eeStr, mmStr, ddStr);
                        matched = true;
                    }
                    else if (reW.IsMatch(text))
                    {
                        string warekiStr = reW.Matches(text)[0].Groups[1].Value;
                        string seiki8Str = reW.Matches(text)[0].Groups[2].Value;
                        // The last four digits are the month and day, and any digits before them
                        // are the era year, so "H280401" becomes "H28/04/01". With exactly four
                        // digits, the current era year from Wareki.GetWarekiNen is used.
                        string eeStr = seiki8Str.Length>4 ?seiki8Str.Substring(0, seiki8Str.Length - 4)
                            :Wareki.GetWarekiNen(DateTime.Today).ToString();
                        parsingTarget = string.Format("{0}{1}/{2}/{3}", warekiStr,
                            eeStr,
                            seiki8Str.Substring(seiki8Str.Length- 4, 2),
                            seiki8Str.Substring(seiki8Str.Length - 2, 2));
                        matched = true;
                    }
                }
            }
            // Text that matches no pattern, including null, goes to Wareki.TryParse unchanged. A
            // failed parse gives DBNull.Value.
            if (Wareki.TryParse(parsingTarget, out date))
            {
                return date.Date;
            }
            return DBNull.Value;

        }

        private void HidukeTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3 && e.Control && !e.Shift && !e.Alt)
            {
                using (System.Windows.Forms.MonthCalendar cal = new System.Windows.Forms.MonthCalendar())
                {
                    object v = Value;
                    if (v != null && v.GetType() == typeof(DateTime))
                    {
                        cal.SetDate((DateTime)v);
                    }
                }
            }
        }


    }
}
