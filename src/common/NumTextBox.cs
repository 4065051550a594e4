/*
 * A right-aligned numeric text box that keeps a cached decimal-or-DBNull value alongside its text.
 * Every text change, typed or set through Text, is reparsed with decimal.TryParse. Enter and
 * Validating rewrite the text with the focused or unfocused format, then put the cached value
 * back, because that rewrite itself raises TextChanged. Subclasses can replace parsing and
 * formatting through the virtual members.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// Keeps DecimalValue, a decimal or DBNull, in step with the typed text. The box shows
    /// FormatStringWithFocus on Enter and FormatStringWithoutFocus on Validating.
    /// </summary>
    public class NumTextBox : TextBoxEx 
    {
        /// <summary>
        /// Dispose only acts on this when it is non-null.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Returned for null, DBNull or unconvertible values by the object overload of
        /// GetFormattedString; if it is not itself a number, reparsing the shown text gives DBNull.
        /// </summary>
        [DefaultValue("")] [Description("nullの場合に表示する文字列")]
        public string NullString = "";


        /// <summary>
        /// Format passed to decimal.ToString while the box has focus; an empty format gives the
        /// general form, e.g. 1234.50m shows as "1234.50".
        /// </summary>
        private string formatStringWithFocus = "";
        [DefaultValue("")]
        virtual public string FormatStringWithFocus
        {
            get { return formatStringWithFocus; }
            set { formatStringWithFocus = value; }
        }

        private string formatStringWithoutFocus = "";
        [DefaultValue("")]
        virtual public string FormatStringWithoutFocus
        {
            get { return formatStringWithoutFocus; }
            set { formatStringWithoutFocus = value; }
        }

        //数値または DBNull
        object DecimalValue = DBNull.Value;

        //オブジェクト or instanceof decimal
        virtual public object Value
        {
            get { return DecimalValue; }
            set
            {
                // null and DBNull both become DBNull. Setting Value does not rewrite the text,
                // which is reformatted from it at the next Enter or Validating.
                if (DBStatic.IsNullOrDBNull(value))
                {
                    DecimalValue = DBNull.Value;
                }
                else if (value.GetType() == typeof(decimal))
                {
                    DecimalValue = value;
                }
                else
                {
                    // Other types go through Convert.ToDecimal, e.g. int 5 becomes 5m; a failed
                    // conversion, such as a non-numeric string, stores DBNull instead of throwing.
                    try
                    {
                        DecimalValue = Convert.ToDecimal(value);
                    }
                    catch (Exception)
                    {
                        DecimalValue = DBNull.Value;
                    }
                }
            }
        }


        override public string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // Parses again after base.Text so that DecimalValue matches the new text, whatever
                // the TextChanged handler did.
                DecimalValue = GetParsedValue(value);
            }
        }

        virtual protected object GetParsedValue(string text)
        {
            decimal d = 0;
            // Uses the current culture, so "1,234.5" parses where comma grouping applies, but text
            // with a currency sign, or a partly typed "-", gives DBNull.
            if (decimal.TryParse(text, out d))
            {
                return d;
            }
            else
            {
                return DBNull.Value;
            }
        }

        virtual protected string GetFormattedString(object d, bool focused)
        {
            if (DBStatic.IsNullOrDBNull(d))
            {
                return NullString;
            }
            else if (d.GetType() == typeof(decimal))
            {
                // A decimal goes straight to the typed overload; other numeric values such as an
                // int are converted first.
                return GetFormattedString((decimal)d, focused);
            }
            else
            {
                try
                {
                    return GetFormattedString(Convert.ToDecimal(d), focused);
                }
                catch (Exception)
                {
                    return NullString;
                }
            }
        }

        virtual public string GetFormattedString(decimal d, bool focused)
        {
            // For example, the format "#,0" turns 1234m into "1,234" in a culture that uses comma
            // grouping.
            return focused ? d.ToString(FormatStringWithFocus) : d.ToString(FormatStringWithoutFocus);
        }



        public NumTextBox()
        {
            InitializeComponent();
            // Right alignment is set after InitializeComponent, so every instance starts
            // right-aligned.
            TextAlign = HorizontalAlignment.Right;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // NumTextBox
            // 
            this.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.TextChanged += new System.EventHandler(this.NumTextBox_TextChanged);
            this.Enter += new System.EventHandler(this.NumTextBox_Enter);
            this.Validating += new CancelEventHandler(NumTextBox_Validating);
            this.ResumeLayout(false);

        }
        #endregion

        void NumTextBox_Validating(object sender, CancelEventArgs e)
        {
            // Modified is captured before the rewrite and restored after it, so reformatting
            // leaves the flag as the user's edits set it.
            var m = Modified;
            // Writing base.Text raises TextChanged, which parses the formatted string back into
            // DecimalValue, so the value is put back too: a rounded or symbol-bearing display
            // keeps the value entered.
            var v = DecimalValue;
            base.Text = GetFormattedString(DecimalValue, false);
            DecimalValue = v;
            Modified = m;
        }

        virtual protected object GetNumValue()
        {
            // Parses the text now shown rather than returning DecimalValue. After Validating has
            // applied an unfocused format that TryParse rejects, this gives DBNull while Value
            // keeps the number.
            return GetParsedValue(Text);
        }

        private void NumTextBox_Enter(object sender, EventArgs e)
        {
            // Same save-and-restore as in Validating: TextChanged reparses the focused text, so
            // the stored value is put back afterwards. Modified is not saved here.
            var v = DecimalValue;
            base.Text = GetFormattedString(DecimalValue, true);
            DecimalValue = v;
        }

        /// <summary>
        /// テキストのプロパティ値が変更されるたびに発行
        /// </summary>
        private void NumTextBox_TextChanged(object sender, EventArgs e)
        {
            // Runs for typed input and for every programmatic write, keeping DecimalValue current
            // on each keystroke; Enter and Validating undo its result for their own writes.
            DecimalValue = GetParsedValue(base.Text);
        }
    }
}
