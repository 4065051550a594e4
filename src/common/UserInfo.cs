/*
 * Derives a password string for an area ID by interleaving a fixed constant with the ID's
 * characters in reverse order.
 */
namespace fensaRex.ShokiShuuchuuJissekiKanri.common
{
    public class UserInfo
    {
        public UserInfo()
        {
        }

        public string GetPasswordForAreaID()
        {
            return GetPasswordForAreaID(fensaRex.ShokiShuuchuuJissekiKanri.Data.SettingDataSet.AreaID);
        }

        public static string GetPasswordForAreaID(string areaID)
        {
            string hOUJINNO = "PWD_SALT";
            // The ID is left-padded with spaces to the constant's length and then read backwards,
            // each character following one character of the constant. For ID "12" and the
            // 8-character constant, the 16-character result has '2' at position 2, '1' at position
            // 4, and spaces at positions 6 through 16. A null ID becomes all spaces. For an ID
            // longer than the constant, only its first characters are used, reversed.
            string padedStr = string.Format("{0}", areaID).PadLeft(hOUJINNO.Length, ' ');
            string pdstr = "";
            for (int i = 0; i < hOUJINNO.Length; i++)
            {
                pdstr += hOUJINNO.Substring(i, 1) + padedStr.Substring(hOUJINNO.Length - i - 1, 1);
            }
            return pdstr;
        }
        public string UserID
        {
            get { return string.Empty; }
        }
    }
}
