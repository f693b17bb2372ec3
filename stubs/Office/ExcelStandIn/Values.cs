// Stand-in for Excel, written from the first commit's callers: what a cell can hold (number, text, boolean, error),
// how a value given through COM is stored (strings are read as if typed: numbers, dates, TRUE/FALSE, formulas), and
// how a stored value is shown through a number format (Range.Text).
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace ExcelStandIn
{
    /// <summary>A cell error (#N/A, #DIV/0! ...). Through Value/Value2 it reaches the callers as Excel's Int32 code.</summary>
    public sealed class ExcelError
    {
        public readonly string Text;
        public readonly int Code;
        ExcelError(string text, int code) { Text = text; Code = code; }

        public static readonly ExcelError Null = new ExcelError("#NULL!", -2146826288);
        public static readonly ExcelError Div0 = new ExcelError("#DIV/0!", -2146826281);
        public static readonly ExcelError Value = new ExcelError("#VALUE!", -2146826273);
        public static readonly ExcelError Ref = new ExcelError("#REF!", -2146826265);
        public static readonly ExcelError Name = new ExcelError("#NAME?", -2146826259);
        public static readonly ExcelError Num = new ExcelError("#NUM!", -2146826252);
        public static readonly ExcelError NA = new ExcelError("#N/A", -2146826246);
        static readonly ExcelError[] All = { Null, Div0, Value, Ref, Name, Num, NA };

        public static ExcelError FromText(string text)
        {
            foreach (ExcelError e in All) if (string.Equals(e.Text, text, StringComparison.OrdinalIgnoreCase)) return e;
            return null;
        }

        public static ExcelError FromCode(int code)
        {
            foreach (ExcelError e in All) if (e.Code == code) return e;
            return null;
        }

        public override string ToString() { return Text; }
    }

    public static class Values
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static bool IsMissing(object o)
        {
            return o == null || o is System.Reflection.Missing || o is DBNull;
        }

        /// <summary>A .NET value handed to the workbook, turned into what a cell holds (double, string, bool, ExcelError or null).
        /// A string comes back as (null, formula) when it is a formula.</summary>
        public static object FromClient(object v, bool textFormat, out string formula, out string impliedFormat)
        {
            formula = null; impliedFormat = null;
            if (IsMissing(v)) return null;
            if (v is string) return FromTyped((string)v, textFormat, out formula, out impliedFormat);
            if (v is bool) return v;
            if (v is DateTime) { impliedFormat = DateFormatFor((DateTime)v); return ((DateTime)v).ToOADate(); }
            if (v is ExcelError) return v;
            if (v is double || v is float || v is int || v is long || v is short || v is byte || v is decimal
                || v is uint || v is ulong || v is ushort || v is sbyte)
                return Convert.ToDouble(v, Inv);
            if (v is char) return v.ToString();
            return FromTyped(v.ToString(), textFormat, out formula, out impliedFormat);
        }

        static string DateFormatFor(DateTime d)
        {
            return d.TimeOfDay == TimeSpan.Zero ? "yyyy/m/d" : "yyyy/m/d h:mm";
        }

        static readonly Regex DateRx = new Regex(@"^(\d{4})[-/](\d{1,2})[-/](\d{1,2})(?:[ T](\d{1,2}):(\d{2})(?::(\d{2}))?)?$", RegexOptions.Compiled);
        static readonly Regex TimeRx = new Regex(@"^(\d{1,2}):(\d{2})(?::(\d{2}))?$", RegexOptions.Compiled);

        /// <summary>Reads text the way Excel reads what is typed into a cell.</summary>
        public static object FromTyped(string s, bool textFormat, out string formula, out string impliedFormat)
        {
            formula = null; impliedFormat = null;
            if (s.Length == 0) return null;
            if (textFormat) return s;
            if (s[0] == '\'') return s.Substring(1);
            if (s[0] == '=' && s.Length > 1) { formula = s; return null; }
            string t = s.Trim();
            if (string.Equals(t, "TRUE", StringComparison.OrdinalIgnoreCase)) return true;
            if (string.Equals(t, "FALSE", StringComparison.OrdinalIgnoreCase)) return false;
            ExcelError err = ExcelError.FromText(t);
            if (err != null) return err;
            double d;
            if (t.EndsWith("%") && double.TryParse(t.Substring(0, t.Length - 1), NumberStyles.Float | NumberStyles.AllowThousands, Inv, out d))
            {
                impliedFormat = "0%";
                return d / 100;
            }
            if (t.Length > 0 && (char.IsDigit(t[0]) || t[0] == '-' || t[0] == '+' || t[0] == '.')
                && double.TryParse(t, NumberStyles.Float | NumberStyles.AllowThousands, Inv, out d))
                return d;
            Match m = DateRx.Match(t);
            if (m.Success)
            {
                try
                {
                    var dt = new DateTime(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value), int.Parse(m.Groups[3].Value),
                        m.Groups[4].Success ? int.Parse(m.Groups[4].Value) : 0, m.Groups[5].Success ? int.Parse(m.Groups[5].Value) : 0,
                        m.Groups[6].Success ? int.Parse(m.Groups[6].Value) : 0);
                    impliedFormat = DateFormatFor(dt);
                    return dt.ToOADate();
                }
                catch (ArgumentOutOfRangeException) { return s; }
            }
            m = TimeRx.Match(t);
            if (m.Success)
            {
                int h = int.Parse(m.Groups[1].Value), mi = int.Parse(m.Groups[2].Value), se = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : 0;
                if (h < 24 && mi < 60 && se < 60)
                {
                    impliedFormat = "h:mm";
                    return new TimeSpan(h, mi, se).TotalDays;
                }
            }
            return s;
        }

        /// <summary>A stored value as Value2 hands it out (errors become their Int32 code).</summary>
        public static object ToClient2(object v)
        {
            var e = v as ExcelError;
            return e != null ? e.Code : v;
        }

        /// <summary>A stored value as Value hands it out: like Value2, but numbers in date-formatted cells come as DateTime.</summary>
        public static object ToClient(object v, string numberFormat)
        {
            if (v is double && IsDateFormat(numberFormat))
            {
                double d = (double)v;
                if (d > -657435 && d < 2958466) return DateTime.FromOADate(d);
            }
            return ToClient2(v);
        }

        /// <summary>The text of a stored value as the formula bar shows a constant.</summary>
        public static string ToFormulaText(object v, string numberFormat)
        {
            if (v == null) return "";
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            if (v is double)
            {
                double d = (double)v;
                if (IsDateFormat(numberFormat) && d >= 0 && d < 2958466)
                {
                    DateTime dt = DateTime.FromOADate(d);
                    return dt.TimeOfDay == TimeSpan.Zero ? dt.ToString("yyyy/M/d", Inv) : dt.ToString("yyyy/M/d H:mm:ss", Inv);
                }
                return d.ToString("R", Inv);
            }
            return v.ToString();
        }

        public static bool IsDateFormat(string fmt)
        {
            if (string.IsNullOrEmpty(fmt) || fmt == "General" || fmt == "@") return false;
            string bare = Regex.Replace(fmt, "\"[^\"]*\"|\\[[^\\]]*\\]|\\\\.", "");
            return Regex.IsMatch(bare, "[yYdD]|[hH]|[sS]") || Regex.IsMatch(bare, "^[mM]+$") || Regex.IsMatch(bare, "[mM][^0#?]*[dDyY]|[dDyY][^0#?]*[mM]");
        }

        /// <summary>Range.Text of one cell: the value shown through its number format.</summary>
        public static string Display(object v, string fmt)
        {
            if (v == null) return "";
            if (v is string) return (string)v;
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            if (v is ExcelError) return ((ExcelError)v).Text;
            double d = Convert.ToDouble(v, Inv);
            if (string.IsNullOrEmpty(fmt) || fmt == "General" || fmt == "@") return General(d);
            if (IsDateFormat(fmt))
            {
                if (d < 0 || d >= 2958466) return new string('#', 8);
                try { return DateTime.FromOADate(d).ToString(DateFormatToNet(fmt), Inv); }
                catch (FormatException) { return General(d); }
            }
            string net = Regex.Replace(fmt, "\\[[^\\]]*\\]", "");
            net = Regex.Replace(net, "_.", " ");
            net = Regex.Replace(net, "\\*.", "");
            net = net.Replace("@", "");
            try { return d.ToString(net, Inv); }
            catch (FormatException) { return General(d); }
        }

        public static string General(double d)
        {
            if (d == Math.Floor(d) && Math.Abs(d) < 1e11) return d.ToString("0", Inv);
            double a = Math.Abs(d);
            if (a >= 1e-9 && a < 1e11)
            {
                int intDigits = a >= 1 ? (int)Math.Floor(Math.Log10(a)) + 1 : 1;
                int dec = Math.Max(0, 10 - intDigits);
                return Math.Round(d, dec).ToString("0." + new string('#', Math.Max(1, dec)), Inv);
            }
            return d.ToString("0.#####E+00", Inv);
        }

        /// <summary>Excel date/time format codes to .NET ones (m is minutes after h or before s, month elsewhere).</summary>
        static string DateFormatToNet(string fmt)
        {
            string f = Regex.Replace(fmt, "\\[[^\\]]*\\]", "");
            var sb = new StringBuilder();
            bool ampm = Regex.IsMatch(f, "AM/PM|A/P", RegexOptions.IgnoreCase);
            bool lastWasHour = false;
            for (int i = 0; i < f.Length;)
            {
                char ch = f[i];
                if (ch == '"')
                {
                    int j = f.IndexOf('"', i + 1); if (j < 0) j = f.Length - 1;
                    sb.Append('\'').Append(f, i + 1, j - i - 1).Append('\''); i = j + 1; continue;
                }
                if (ch == '\\' && i + 1 < f.Length) { sb.Append('\\').Append(f[i + 1]); i += 2; continue; }
                if (string.Compare(f, i, "AM/PM", 0, 5, StringComparison.OrdinalIgnoreCase) == 0) { sb.Append("tt"); i += 5; continue; }
                int run = 1; while (i + run < f.Length && char.ToLowerInvariant(f[i + run]) == char.ToLowerInvariant(ch)) run++;
                char lc = char.ToLowerInvariant(ch);
                if (lc == 'y') { sb.Append(run <= 2 ? "yy" : "yyyy"); lastWasHour = false; }
                else if (lc == 'd') { sb.Append(run == 1 ? "%d" : run == 2 ? "dd" : run == 3 ? "ddd" : "dddd"); lastWasHour = false; }
                else if (lc == 'h') { sb.Append(ampm ? (run == 1 ? "%h" : "hh") : (run == 1 ? "%H" : "HH")); lastWasHour = true; }
                else if (lc == 's') { sb.Append(run == 1 ? "%s" : "ss"); lastWasHour = false; }
                else if (lc == 'm')
                {
                    int k = i + run; while (k < f.Length && !char.IsLetter(f[k])) k++;
                    bool minutes = lastWasHour || (k < f.Length && char.ToLowerInvariant(f[k]) == 's');
                    if (minutes) sb.Append(run == 1 ? "%m" : "mm");
                    else sb.Append(run == 1 ? "%M" : run == 2 ? "MM" : run == 3 ? "MMM" : "MMMM");
                    lastWasHour = false;
                }
                else { sb.Append(new string(ch, run)); }
                i += run;
            }
            string s = sb.ToString();
            return s.Length == 2 && s[0] == '%' ? s : s.Replace("%", "");
        }
    }
}
