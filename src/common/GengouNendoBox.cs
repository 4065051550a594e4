/*
 * Converts between a Western year and its Japanese-era fiscal-year text. Nendo maps a fiscal year
 * and a month to a yyyymm number, moving months before April into the following calendar year.
 * GengouNendoBox keeps the year in seireki and shows it as era text for April 1 of that year,
 * formatted with Wareki.warekiFormatInfo. Setting Seireki updates both the year and the text,
 * while setting Text parses era text back into seireki only. The box is read-only, out of the tab
 * order and centred by default.
 */
using System;


using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using fensaRex.ShokiShuuchuuJissekiKanri.Data;
namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class Nendo
    {
        public static int NendoStartMonth = 4;
        /// <summary>
        /// Months before NendoStartMonth count in the next calendar year. For example, nendo 2016
        /// with m=2 gives 201702 and with m=5 gives 201605. Zero or negative months use nendo
        /// unchanged, so m=0 gives 201600.
        /// </summary>
        public static int GetSubNoForMonth(int nendo, int m)
        {
            return 0 < m && m < NendoStartMonth ?
                (nendo + 1) * 100 + m :
                nendo * 100 + m;
        }
    }
    /// <summary>
    /// 年度表示テキスト
    /// </summary>
    public class GengouNendoBox : TextBoxEx
    {
        private static string warekiFormat = "gggyyy年度";
        //平成２８年４月１日
        private static DateTime kijunGappi = new DateTime(2016, 4, 1);
        /// <summary>
        /// Captures everything up to the last 年 and requires 度 at the end, so "&lt;era&gt;28年度"
        /// yields "&lt;era&gt;28年".
        /// </summary>
        private static string warekiRegex = @"(?<GENGOUNEN>.+年)度$";
        private static Regex reWarekiNendo = new Regex(warekiRegex);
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
            // GengouNendoBox
            // 
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReadOnly = true;
            this.TabStop = false;
            this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ResumeLayout(false);
        }

        #region private fields
        private System.ComponentModel.IContainer components = null;
        private int seireki = 2016;
        #endregion private fields
        #region public properties

        [DefaultValue(2016)]
        public int Seireki
        {
            get { return seireki; }
            // Values of zero or less are ignored. The year is kept with the text shown for it.
            set
            {
                if (value <= 0) { return; }
                // If formatting throws, for example for a year beyond DateTime's range, the
                // exception is swallowed and both the text and seireki keep their previous values.
                try
                {
                    base.Text = GetNendoText(value);
                    seireki = value;
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Builds the kijunGappi month and day in the given year, then formats it with the era-year
        /// pattern. The result names the fiscal year that begins on that date.
        /// </summary>
        public static string GetNendoText(int value)
        {
            DateTime dt = new DateTime(value, kijunGappi.Month, kijunGappi.Day);
            return dt.ToString(warekiFormat, Wareki.warekiFormatInfo);
        }

        public void Reload()
        {
            // Going through the Seireki setter refreshes the displayed text as well as the year.
            Seireki = SettingDataSet.Nendo;
        }
        public new string Text
        {
            get
            {
                return base.Text;
            }
            // Only seireki is written here; base.Text keeps its current content. Fiscal-year text
            // such as "<era>28年度" is rewritten to "<era>28年4月1日" before Wareki.ToDate. Any other
            // text goes to Wareki.ToDate unchanged.
            set
            {
                if (reWarekiNendo.IsMatch(value))
                {
                    string wareki = string.Format("{0}{1}月{2}日"
                        , reWarekiNendo.Match(value)
                                        .Groups["GENGOUNEN"].Value
                        , kijunGappi.Month
                        , kijunGappi.Day);
                    DateTime dt = Wareki.ToDate(wareki);
                    seireki = dt.Year;
                }
                else
                {
                    seireki = Wareki.ToDate(value).Year;
                }
            }
        }
        /// <summary>
        /// These DefaultValue attributes match the values set in InitializeComponent, so the
        /// designer does not serialize them while they are unchanged.
        /// </summary>
        [DefaultValue(true)]
        public new bool ReadOnly
        {
            get
            {
                return base.ReadOnly;
            }
            set
            {
                base.ReadOnly = value;
            }
        }
        [DefaultValue(false)]
        public new bool TabStop
        {
            get
            {
                return base.TabStop;
            }
            set
            {
                base.TabStop = value;
            }
        }
        #endregion public properties
        #region constructors
        public GengouNendoBox()
        {
            InitializeComponent();
        }
        #endregion constructors
    }
}
