/*
 * Maps text to uppercase initial letters, one character at a time. Each character is encoded with
 * the system default code page. Multi-byte results are looked up in a table of ascending code
 * ranges, and single-byte characters pass through unchanged.
 */
using System.Text;
using TalreRo.Data;

namespace RenreLin.ST
{
    public class GetChineseSpell
    {
        public static string GetSpecialChineseSpell(string strText)
        {
            int len = strText.Length;

            string myStr = "";
            for (int i = 0; i < len; i++)
            {
                // Builds the result by concatenating one result per character, so strText must not
                // be null.
                myStr += getSpell(strText.Substring(i, 1));
            }
            return myStr;
        }

        /// <summary>
        /// 获取单个字拼音的首字母
        /// </summary>
        /// <param name="cnChar"></param>
        /// <returns></returns>
        public static string getSpell(string cnChar)
        {
            byte[] arrCN = Encoding.Default.GetBytes(cnChar);
            if (arrCN.Length > 1)
            {
                int area = arrCN[0];
                int pos = arrCN[1];
                // The first two bytes form one number, high byte first. The range i that contains
                // it selects the letter 'A' + i. A value outside every range gives "*".
                int code = (area << 8) + pos;
                int[] areacode = { 45217, 45253, 45761, 46318, 46826, 47010, 47297, 47614, 48119, 48119, 49062, 49324, 49896, 50371, 50614, 50622, 50906, 51387, 51446, 52218, 52698, 52698, 52698, 52980, 53689, 54481 };
                for (int i = 0; i < 26; i++)
                {
                    int max = 55290;
                    if (i != 25) max = areacode[i + 1];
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
