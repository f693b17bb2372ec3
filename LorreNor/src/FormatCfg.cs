/*
 * Converts raw field text into display text through small rules, and picks the .NET type a field
 * is exported as. A Format groups optional rules: ZeroRule decides whether a value counts as zero
 * and what to show then, CalculateRule applies arithmetic and a number format, NRule applies a
 * .NET format string, PRule prepends a prefix, QRule appends a suffix and SRule renders dates,
 * times and volumes. Each rule maps a string to a string, so one rule's output can feed the next.
 * Parse failures give back the input in NRule and PRule, and an empty string in CalculateRule and
 * SRule's numeric modes.
 */
using System;
using System.Collections.Generic;

namespace LorreNor
{
    public class FieldInfoCfgHelper
    {
        /// <summary>
        /// Returns the type named by ExportTypeStr, or, when that is null or empty, one derived
        /// from the numeric value of fieldIndex.
        /// </summary>
        public static Type GetExportType(string ExportTypeStr, FieldIndex fieldIndex)
        {
            if (ExportTypeStr == null || ExportTypeStr == string.Empty)
            {
                // Bands by index value: below 300 Int32, 300 to 799 Single, 800 to 999 Double,
                // 1000 to 1199 Int64, 1200 to 8999 String, 9000 and up Object; for example an
                // index of 950 gives Double.
                short index = (short)fieldIndex;
                if (index < 300) return typeof(System.Int32);
                if (index < 800) return typeof(System.Single);
                if (index < 1000) return typeof(System.Double);
                if (index < 1200) return typeof(System.Int64);
                if (index < 9000) return typeof(System.String);
                return typeof(System.Object);
            }
            else
            {
                // Names must match exactly, case included, so "int32" or any other unknown text
                // falls to Object.
                switch (ExportTypeStr)
                {
                    case "Int32":
                        return typeof(System.Int32);
                    case "Single":
                        return typeof(System.Single);
                    case "Double":
                        return typeof(System.Double);
                    case "Int64":
                        return typeof(System.Int64);
                    case "String":
                        return typeof(System.String);
                    default:
                        return typeof(System.Object);
                }
            }
        }
    }
	/// <summary>
	/// Every rule field, the CalculateRules list included, starts null because the constructor
	/// assigns nothing.
	/// </summary>
	public class Format
	{
		public ZeroRule ZeroRule;
        public System.Collections.Generic.List<CalculateRule> CalculateRules;
        public NRule NRule;
        public PRule PRule;
        public QRule QRule;
        public SRule SRule;
		public Format()
		{
		}
	}

    /// <summary>
    /// Pairs a field index with its color settings, a display Format, a separate ExportFormat and
    /// the Type used for export; all start null or at their default.
    /// </summary>
    public class FieldInfo
    {
        public FieldIndex FieldIndex;
        public System.Collections.Generic.List<string> ColorSetting;
        public Format Format;
        public Format ExportFormat;
        public System.Type ExportType;

        public FieldInfo()
        { }
    }

	public class ZeroRule
	{
		public CompareTarget CompareTarget;
		public ZeroTypeFlag ZeroTypeFlag;
		public FieldIndex ComparedIndex;
		/// <summary>
		/// Static and writable, so assigning it changes the zero text of every ZeroRule at once.
		/// </summary>
		public static string HorStr = "─";

		public ZeroRule(CompareTarget compareTarget, FieldIndex comparedIndex, ZeroTypeFlag zeroTypeFlag)
		{
			CompareTarget = compareTarget;
			ZeroTypeFlag = zeroTypeFlag;
			ComparedIndex = comparedIndex;
		}

		/// <summary>
		/// Any flag other than ZeroTypeFlag.E gives the shared HorStr text for a zero value; E
		/// gives an empty string.
		/// </summary>
		public string ZeroStr
		{
			get
			{
				if (ZeroTypeFlag != ZeroTypeFlag.E)
					return HorStr;
				else
					return string.Empty;
			}
		}

		/// <summary>
		/// For CompareTarget.I the separately supplied comparedIndexValue is tested; for every
		/// other target originalData itself is parsed.
		/// </summary>
		public bool IsZero(string originalData, float comparedIndexValue)
		{
			switch (CompareTarget)
			{
				case CompareTarget.I:
					// float.Epsilon is the smallest positive float, so this passes only for zero
					// or values of that tiny magnitude, in effect an exact-zero test.
					return comparedIndexValue <= 0.0f + float.Epsilon && comparedIndexValue >= 0.0f - float.Epsilon ? true : false;
				default:
					double data;
					// The same exact-zero test, applied to the parsed double.
					if (double.TryParse(originalData, out data))
					{
						return data <= 0.0 + double.Epsilon && data >= 0.0 - double.Epsilon ? true : false;
					}
					else
					{
						long l;
						// Reached only when double parsing fails; here a negative long counts as
						// zero, and text that neither type parses is never zero.
						if (long.TryParse(originalData, out l))
						{
							return l < 0 ? true : false;
						}
						else
						{
							return false;
						}
					}
			}
		}
	}
    
    /// <summary>
    /// Valuse zooms/operats with the FieldIndex.
    /// </summary>
	public class CalculateRule
	{
        public CalMethod CalMethod;
        public float ZoomNum;
        public string NumFormat;

		public CalculateRule(CalMethod calMethod, float zoomNum, string numFormat)
		{
            CalMethod = calMethod;
			ZoomNum = zoomNum;
            NumFormat = numFormat;
		}

        /// <summary>
        /// Parses originalData as a double, applies ZoomNum by CalMethod (A adds, C subtracts, D
        /// divides, M multiplies, any other leaves it) and formats the result with NumFormat;
        /// unparseable input gives an empty string. Example: "12.5" with D, 10 and "F2" gives
        /// "1.25".
        /// </summary>
        public string GetCalculatedString(string originalData)
        {
            string rtnStr = string.Empty;
            double origValue;
            if (double.TryParse(originalData, out origValue))
            {
                switch (CalMethod)
                {
                    case CalMethod.A:
                        origValue += ZoomNum;
                        break;
                    case CalMethod.C:
                        origValue -= ZoomNum;
                        break;
                    case CalMethod.D:
                        // A zero ZoomNum skips the division, so the value passes through unscaled
                        // instead of becoming infinity.
                        if (ZoomNum != 0)
                            origValue /= ZoomNum;
                        break;
                    case CalMethod.M:
                        origValue *= ZoomNum;
                        break;
                    default:
                        break;
                }
                rtnStr = origValue.ToString(NumFormat);
            }
            return rtnStr;
        }
	}

    /// <summary>
    /// Negative number consideration rule.
    /// </summary>
    public class NRule
    {
        /// <summary>
        /// Align with .NET string format
        /// </summary>
        public string FormatStr;

        /// <param name="format">Align with .NET string format</param>
        public NRule(string format)
        {
            FormatStr = format;
        }
        /// <summary>
        /// Tries double first, then long, formatting with FormatStr; text that neither parses is
        /// returned as is. With a sectioned format such as "0.00;(0.00)", "-3.5" becomes "(3.50)".
        /// </summary>
        public string GetNFormatString(string strValue)
        {
            double dVal;
            if (double.TryParse(strValue, out dVal))
            {
                return dVal.ToString(FormatStr);
            }
            else
            {
                long lVal;
                if (long.TryParse(strValue, out lVal))
                {
                    return lVal.ToString(FormatStr);
                }
                else
                    return strValue;
            }
        }
    }

    /// <summary>
    /// Positive nubmer consideration rule.
    /// Adds the profix string in face of positive number.
    /// </summary>
    public class PRule
    {
        public string Profix;
        public PRule(string profix)
        {
            Profix = profix;
        }
        /// <summary>
        /// "$0" is a special Profix that adds "+" only when the text parses as a double greater
        /// than zero, so "3.2" becomes "+3.2" while "0", "-1" and non-numeric text stay unchanged.
        /// Any other Profix is prepended to all input, numeric or not.
        /// </summary>
        public string GetProfixedString(string originalData)
        {
            string rtn = originalData;
            // Profix must not be null, since Equals is called on it.
            if (Profix.Equals("$0"))
            {
                double dVal;
                if (double.TryParse(originalData, out dVal) && dVal > 0.0d)
                {
                    rtn = string.Format("+{0}", originalData);
                }
            }
            else
            {
                rtn = string.Format("{0}{1}", Profix, originalData);
            }
            return rtn;
        }
    }

    /// <summary>
    /// adds a suffix string behind the number.
    /// </summary>
    public class QRule
	{
		public string Suffix;
		public QRule(string suffix)
		{
			Suffix = suffix;
		}
        /// <summary>
        /// Appends Suffix to every input; a null Suffix adds nothing, because string.Format writes
        /// null arguments as empty text.
        /// </summary>
        public string GetSuffixedString(string originalData)
        {
            return string.Format("{0}{1}", originalData, Suffix);
        }
	}

    /// <summary>
    /// formats the number as a date, a time or a volume.
    /// </summary>
    public class SRule
    {
        public string SpecialContent;
        public SRule(string specialContent)
        {
            SpecialContent = specialContent;
        }
        /// <summary>
        /// Picks the rendering by exact SpecialContent text: "Normal" passes input through, unknown
        /// content gives "Undefined", and input a mode cannot parse gives an empty string.
        /// </summary>
        public string GetSpecialedString(string originalData)
        {
            string strVal = string.Empty;
            int iVal;
            double dVal;
            long lVal;
            switch (SpecialContent)
            {
                case "Date":
                    if (int.TryParse(originalData, out iVal))// This is s Int32. Conver it to a Date by spliting.
                    {
                        // Splits an integer of the form yyyymmdd: the last two digits are the day,
                        // the next two the month and the rest the year, zero-padded to 4, 2 and 2
                        // digits; the parts are not checked as a real date.
                        int Day = iVal % 100;
                        int Month = (iVal - Day) % 10000 / 100;
                        int Year = (iVal - Day - Month * 100) / 10000;
                        strVal = Year.ToString("D4") + "-" + Month.ToString("D2") + "-" + Day.ToString("D2");
                    }
                    break;
                case "Time":
                    if (int.TryParse(originalData, out iVal))
                    {
                        // The same split for hhmmss: 93005 gives second 5, minute 30 and hour 9,
                        // so "09:30:05".
                        int Second = iVal % 100;
                        int Minute = (iVal - Second) % 10000 / 100;
                        int Hour = (iVal - Second - Minute * 100) / 10000;
                        strVal = Hour.ToString("D2") + ":" + Minute.ToString("D2") + ":" + Second.ToString("D2");
                    }
                    break;
                case "Volume":
                    if (double.TryParse(originalData, out dVal))
                    {
                        // Values strictly between -10000 and 10000, zero excluded, print as a
                        // whole number without scaling; zero skips this branch and ends in the
                        // final F0 case as "0".
                        if ((dVal < 10000 && dVal > 0) || (dVal > -10000 && dVal < 0))
                        {
                            return string.Format("{0:F0}", dVal);
                        }
                        else
                        {
                            // Scales into units of 万 (ten thousand); values that still reach 10000
                            // of those are divided again into 亿 (hundred million). Example: 123456
                            // becomes 12.3456 and prints "12.35万"; 500000000 becomes 50000, then
                            // 5, and prints "5.00亿".
                            dVal = dVal / 10000;
                            if (dVal >= 1000000 || dVal <= -1000000)
                            {
                                dVal = dVal / 10000;
                                strVal = string.Format("{0:F0}亿", dVal);
                            }
                            else if (dVal >= 10000 || dVal <= -10000)
                            {
                                dVal = dVal / 10000;
                                strVal = string.Format("{0:F2}亿", dVal);
                            }
                            else if (dVal >= 100 || dVal <= -100)
                                strVal = string.Format("{0:F0}万", dVal);
                            else if (dVal >= 1 || dVal <= -1)
                                strVal = string.Format("{0:F2}万", dVal);
                            else
                                strVal = string.Format("{0:F0}", dVal);
                        }
                    }
                    else
                    {
                        // Reached only when double parsing fails; repeats the same bands with
                        // integer division, which drops remainders, so the F2 cases always end in
                        // ".00".
                        if (long.TryParse(originalData, out lVal))
                        {
                            if ((lVal < 10000 && lVal > 0) || (lVal > -10000 && lVal < 0))
                            {
                                return string.Format("{0:F0}", lVal);
                            }
                            else
                            {
                                lVal = lVal / 10000;
                                if (lVal >= 1000000 || lVal <= -1000000)
                                {
                                    lVal = lVal / 10000;
                                    strVal = string.Format("{0:F0}亿", lVal);
                                }
                                else if (lVal >= 10000 || lVal <= -10000)
                                {
                                    lVal = lVal / 10000;
                                    strVal = string.Format("{0:F2}亿", lVal);
                                }
                                else if (lVal >= 100 || lVal <= -100)
                                    strVal = string.Format("{0:F0}万", lVal);
                                else if (lVal >= 1 || lVal <= -1)
                                    strVal = string.Format("{0:F2}万", lVal);
                                else
                                    strVal = string.Format("{0:F0}", lVal);
                            }
                        }
                    }
                    break;
                case "Normal":
                    strVal = originalData;
                    break;
                default:
                    strVal = "Undefined";
                    break;
            }
            return strVal;
        }
    }
}
