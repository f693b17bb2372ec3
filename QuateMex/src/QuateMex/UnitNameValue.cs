/*
 * Holds a name and a string value, and converts values such as "1.5W" into a decimal by reading a
 * leading number and applying multipliers for the unit letters after it.
 */
using System;
using QuateMex.Entity;

namespace QuateMex
{
    public class UnitNameValue
    {
        public UnitNameValue(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string value;

        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Digits and dots up to the first other character form the number; each later 'W'
        /// multiplies it by 10000 and each 'Y' by 100000000, and other characters are ignored.
        /// Example: "1.5W" splits into "1.5" and "W", giving 15000.
        /// </summary>
        public Decimal GetValue()
        {
            if (value != null && value.Length != 0)
            {
                string tmp = @"0123456789.";
                int cursor = -1;
                int counter = 0;
                foreach (char c in value)
                {
                    if (tmp.IndexOf(c) == -1)
                    {
                        cursor = counter;
                        break;
                    }
                    counter++;
                }
                string strDigital = value;
                if (cursor != -1)
                {
                    strDigital = value.Substring(0, cursor);
                }
                string strUnit = String.Empty;
                if (cursor != -1 && cursor < value.Length)
                {
                    strUnit = value.Substring(cursor);
                }
                Decimal decRetValue = new Decimal(1);
                // TryParse always assigns its out value, so the initial 1 is replaced; text
                // without a parsable leading number, such as "W", yields 0.
                Decimal.TryParse(strDigital, out decRetValue);
                if (strUnit != null && strUnit.Length > 0)
                {
                    foreach (char c in strUnit)
                    {
                        switch (c)
                        {
                            case 'W':
                                decRetValue *= new Decimal(10000);
                                break;
                            case 'Y':
                                decRetValue *= new Decimal(100000000);
                                break;
                            default:
                                break;
                        }
                    }
                }
                return decRetValue;
            }
            else
            {
                // A null or empty value gives 0.
                return 0;
            }
        }
    }
}
