using System.Text;

namespace GalraNix.Helper
{
    /// <summary>
    /// 通用计算类(名称用于日志)
    /// </summary>
    public class CommonCalculation
    {
        private readonly string name;

        // GB2312 一级汉字按拼音首字母分区的起始区位码(A..Z，无 I、U、V)
        private static readonly int[] areaStarts = { 0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8, 0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1, 0xD7FA };
        private const string areaLetters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        public CommonCalculation(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// 字符串转整数，不能转换时为0
        /// </summary>
        public int ConvertStrToInt(string value)
        {
            int result;
            return int.TryParse(value, out result) ? result : 0;
        }

        /// <summary>
        /// 取汉字拼音首字母(其他字符原样保留，字母转大写)
        /// </summary>
        public string GetHeadCharacters(string text)
        {
            StringBuilder sb = new StringBuilder();
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }
            Encoding gb = Encoding.GetEncoding(936);
            foreach (char c in text)
            {
                byte[] bytes = gb.GetBytes(c.ToString());
                if (bytes.Length < 2)
                {
                    sb.Append(char.ToUpperInvariant(c));
                    continue;
                }
                int code = bytes[0] * 256 + bytes[1];
                char head = c;
                for (int i = 0; i < areaLetters.Length; i++)
                {
                    if (code >= areaStarts[i] && code < areaStarts[i + 1])
                    {
                        head = areaLetters[i];
                        break;
                    }
                }
                sb.Append(head);
            }
            return sb.ToString();
        }
    }
}
