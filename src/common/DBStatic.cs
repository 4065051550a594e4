/*
 * Helpers that treat null and DBNull alike when reading database values.
 */
using System;

namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    /// <summary>
    /// DBの値を扱う共通処理
    /// </summary>
    public static class DBStatic
    {
        public static bool IsNullOrDBNull(object value)
        {
            return value == null || value is DBNull;
        }

        public static bool IsNullOrDBNullOrEmptyString(object value)
        {
            // The || stops before ToString on null or DBNull, so only real values are converted;
            // "" counts as empty.
            return IsNullOrDBNull(value) || value.ToString().Length == 0;
        }

        /// <summary>
        /// null と DBNull は ""
        /// </summary>
        public static string DBToString(object value)
        {
            // Example: DBNull.Value gives "" and 5 gives "5".
            return IsNullOrDBNull(value) ? "" : value.ToString();
        }
    }
}
