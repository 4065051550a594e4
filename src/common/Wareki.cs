/*
 * Converts dates to and from Japanese era notation. It uses one shared ja-JP culture whose
 * calendar the type initializer switches to the Japanese calendar. Formatting goes through that
 * culture, while parsing uses a separate ja-JP instance left on its default calendar.
 */
using System;
using System.Globalization;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class Wareki
    {
        public static Calendar warekiCalendar = null;
        public static CultureInfo warekiCultureInfo = null;
        public static DateTimeFormatInfo warekiFormatInfo = null;

        static int _id = 0;
        // Era dates (R06.05.01) parse only in a Japanese culture; under Mono the current culture follows LANG.
        static readonly CultureInfo parseCulture = new CultureInfo("ja-JP");

        static Wareki()
        {


            if (warekiCalendar == null)
            {
                warekiCalendar = new JapaneseCalendar();
            }
            if (warekiCultureInfo == null)
            {
                warekiCultureInfo = new CultureInfo("ja-JP");  //カルチャー情報を生成
                warekiFormatInfo = warekiCultureInfo.DateTimeFormat;
                // warekiFormatInfo is this same format object, so setting the calendar after that
                // assignment still affects it.
                warekiCultureInfo.DateTimeFormat.Calendar = warekiCalendar;
            }
        }

        //和暦で表示
        public static string ToShortFormat(DateTime hiduke)
        {
            // The era letter is placed before a two-digit era year, month and day, separated by
            // dots.
            return string.Format("{0}{1}", GetEraAlphabet(hiduke),
                      hiduke.ToString("yy.MM.dd", warekiCultureInfo));
        }

        public static string GetEraAlphabet(DateTime hiduke)
        {
            string retstr = "";
            int iEra = warekiFormatInfo.Calendar.GetEra(hiduke);  //年号を取得

            string alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";

            // Each letter is asked for its era number and the first match wins; if none matches,
            // the result is empty and the output has no prefix.
            for (int i = 0; i < alphabet.Length; i++)
            {
                if (warekiFormatInfo.GetEra(alphabet[i].ToString()) == iEra)
                {
                    retstr = alphabet[i].ToString(); //対応する年号のアルファベット
                    break;
                }
            }

            return retstr;
        }

        //和暦の「年」のみ取得
        public static int GetWarekiNen(DateTime hiduke)
        {
            try
            {
                return Convert.ToInt32(hiduke.ToString("yyy", warekiCultureInfo));
            }
            catch (Exception)
            {
                // If formatting fails, today's era year is returned instead, so callers cannot
                // tell the fallback from a real result.
                return Convert.ToInt32(DateTime.Today.ToString("yyy", warekiCultureInfo));
            }


        }

        //日付として解釈できるかどうか
        public static bool IsDate(string hiduke)
        {
            // Null is rejected up front; otherwise the rules match ToDate, so true here means
            // ToDate will not throw.
            if (hiduke == null) return false;
            DateTime result = DateTime.Today;
            return DateTime.TryParse(hiduke, parseCulture, DateTimeStyles.None, out result);

        }

        //日付に変換して返す
        public static DateTime ToDate(string hiduke)
        {
            return DateTime.Parse(hiduke, parseCulture);

        }

        public static bool TryParse(string hiduke, out DateTime result)
        {
            return DateTime.TryParse(hiduke, parseCulture, DateTimeStyles.None, out result);
        }

        public static DateTime Parse(string hiduke)
        {
            return DateTime.Parse(hiduke, parseCulture);
        }

        //元号の漢字を返す
        public static string GetGengouText()
        {
            // Returns the same fixed era name whatever the date.
            return "平成";
        }
    }


}
