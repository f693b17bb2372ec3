/*
 * Builds an uppercase initial-letter string for text: each multi-byte character becomes a letter
 * picked from a fixed table of code thresholds, and each single-byte character passes through
 * unchanged.
 */
using System.Text;

namespace RenreLin.ST
{
    public class GetChineseSpell
    {
        /// <summary>
        /// 获得字符串拼音
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        public static string GetSpecialChineseSpell(string strText)
        {
            // A null strText throws here; an empty one returns an empty string.
            int len = strText.Length;
            string myStr = "";
            for (int i = 0; i < len; i++)
            {
                myStr += getSpell(strText.Substring(i, 1));
            }
            return myStr;
        }

        /// <summary>
        /// 获得单个汉字的拼音首字母。
        /// </summary>
        /// <param name="cnChar">单个汉字</param>
        /// <returns>单个大写字母</returns>
        public static string getSpell(string cnChar)
        {
            byte[] arrCN = Encoding.Default.GetBytes(cnChar);
            // A character that encodes to a single byte in Encoding.Default is returned as it is;
            // for longer encodings only the first two bytes form the code.
            if (arrCN.Length > 1)
            {
                int area = (short)arrCN[0];
                int pos = (short)arrCN[1];
                // The first byte is the high part: bytes 0xC1 and 0x20 give 193 * 256 + 32 =
                // 49440.
                int code = (area << 8) + pos;
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                for (int i = 0; i < 26; i++)
                {
                    int max = 55290;
                    if (i != 25) max = areacode[i + 1];
                    // Index i covers the half-open range from areacode[i] up to the next entry, or
                    // up to the fixed bound for the last index, and maps to the letter A plus i; a
                    // code outside every range yields "*".
                    if (areacode[i] <= code && code < max)
                    {
                        return Encoding.Default.GetString(new byte[] { (byte)(65 + i) });
                    }
                }
                return "*";
            }
            else return cnChar;
        }
    }
}
