/*
 * Holds a name/value string pair. GetValue turns the value into a number: it splits off the
 * leading run of digits and dots and multiplies by the unit letters that follow.
 */
namespace LordeRex.Unit
{
    public class UnitNameValue
    {
        private string name;
        private string value;
        public UnitNameValue(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }

        /// <summary>
        /// 根据值中的单位获取对应的数字  万(W)  亿(Y)
        /// </summary>
        /// <returns></returns>
        public decimal GetValue()
        {
            if (value!=null && value.Length>0)
            {
                string numStr = "0123456789.";
                // Index of the first character that is neither a digit nor '.', or -1 if there is
                // none; e.g. "1.5W" gives 3.
                int startIndex = -1;
                int i = 0;
                foreach (char c in value)
                {
                    if (numStr.IndexOf(c) == -1)
                    {
                        startIndex = i;
                        break;
                    }
                    i++;
                }
                string valueStr = value;
                if (startIndex!=-1)
                {
                    valueStr = value.Substring(0, startIndex);
                }
                string nameStr = string.Empty;
                if (startIndex!=-1 && startIndex<value.Length)
                {
                    nameStr = value.Substring(startIndex);
                }
                decimal returnValue = 1M;
                // TryParse sets returnValue to 0 on failure, so the 1M start is always
                // overwritten; e.g. "W5" has an empty prefix and yields 0 whatever the units.
                decimal.TryParse(valueStr,out returnValue);
                if (nameStr!=null && nameStr.Length>0)
                {
                    // Each W multiplies by 10,000 and each Y by 100,000,000, cumulatively, and
                    // other characters are ignored: "1.5W" gives 15000, "2Y" gives 200000000,
                    // "3WW" gives 300000000.
                    foreach (char c in nameStr)
                    {
                        switch (c)
                        {
                            case 'W':
                                { returnValue = returnValue * 10000; break; }
                            case 'Y':
                                { returnValue = returnValue * 100000000; break; }
                        }
                    }
                }
                return returnValue;
            }
            // A null or empty value gives 0.
            return 0;
        }

    }
}
