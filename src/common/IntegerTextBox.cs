/*
 * Integer-only variant of NumTextBox: it shows plain digits while focused and group separators
 * otherwise, and it rounds any parsed number to a whole value.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// 整数のみを受け付けるテキストボックスコントロール
    /// </summary>
    public class IntegerTextBox : NumTextBox
    {
        private System.ComponentModel.IContainer components = null;

        private string formatStringWithFocus = "#0";
        private string formatStringWithoutFocus = "#,0";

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
            this.FormatStringWithFocus = "#0";
            this.FormatStringWithoutFocus = "#,0";
            this.ResumeLayout(false);
        }

        public IntegerTextBox()
            : base()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// The default values match the field initializers, so the designer leaves the default
        /// formats out of generated code.
        /// </summary>
        [DefaultValue("#0")]
        public override string FormatStringWithFocus
        {
            get
            {
                return formatStringWithFocus;
            }
            set
            {
                formatStringWithFocus = value;
            }
        }

        [DefaultValue("#,0")]
        public override string FormatStringWithoutFocus
        {
            get
            {
                return formatStringWithoutFocus;
            }
            set
            {
                formatStringWithoutFocus = value;
            }
        }

        /// <summary>
        /// Null or DBNull from the base parser passes through unchanged. Any other result is cast
        /// to decimal and rounded half away from zero, so 2.5 becomes 3, -2.5 becomes -3 and 2.4
        /// becomes 2.
        /// </summary>
        protected override object GetParsedValue(string text)
        {
            object val = base.GetParsedValue(text);
            if (DBStatic.IsNullOrDBNull(val))
            {
                return val;
            }
            decimal decVal = (decimal)val;
            return Math.Round(decVal, 0, MidpointRounding.AwayFromZero);
        }
    }
}
