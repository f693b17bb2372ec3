// Stand-in for Excel, written from the first commit's callers: cell rectangles and the A1 / R1C1 reference syntax
// (parsing "Sheet1!$A$1:B2", "A:A", "3:3", "A1,C3"; formatting addresses as Range.Address gives them).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace ExcelStandIn
{
    /// <summary>A rectangle of cells, 1-based and inclusive.</summary>
    public struct Rect : IEquatable<Rect>
    {
        public readonly int R1, C1, R2, C2;

        public Rect(int r1, int c1, int r2, int c2)
        {
            R1 = Math.Min(r1, r2); R2 = Math.Max(r1, r2);
            C1 = Math.Min(c1, c2); C2 = Math.Max(c1, c2);
        }

        public int Rows { get { return R2 - R1 + 1; } }
        public int Cols { get { return C2 - C1 + 1; } }
        public long Size { get { return (long)Rows * Cols; } }
        public bool Contains(int r, int c) { return r >= R1 && r <= R2 && c >= C1 && c <= C2; }
        public bool Contains(Rect o) { return o.R1 >= R1 && o.R2 <= R2 && o.C1 >= C1 && o.C2 <= C2; }
        public bool Intersects(Rect o) { return o.R1 <= R2 && o.R2 >= R1 && o.C1 <= C2 && o.C2 >= C1; }
        public Rect Union(Rect o) { return new Rect(Math.Min(R1, o.R1), Math.Min(C1, o.C1), Math.Max(R2, o.R2), Math.Max(C2, o.C2)); }
        public bool Equals(Rect o) { return R1 == o.R1 && C1 == o.C1 && R2 == o.R2 && C2 == o.C2; }
        public override bool Equals(object obj) { return obj is Rect && Equals((Rect)obj); }
        public override int GetHashCode() { return (R1 * 31 + C1) * 31 + R2 * 7 + C2; }
        public override string ToString() { return A1.Format(this, false, false); }
    }

    /// <summary>One parsed reference: the rectangle, which parts were written absolute, and an optional sheet name.</summary>
    public sealed class ParsedRef
    {
        public string Sheet;
        public Rect Rect;
        public bool AbsR1, AbsC1, AbsR2, AbsC2;
        public bool WholeColumns, WholeRows;
    }

    public static class A1
    {
        public const int MaxRows = 1048576;
        public const int MaxCols = 16384;

        public static string ColumnName(int col)
        {
            var sb = new StringBuilder();
            while (col > 0)
            {
                int m = (col - 1) % 26;
                sb.Insert(0, (char)('A' + m));
                col = (col - 1) / 26;
            }
            return sb.ToString();
        }

        public static int ColumnIndex(string letters)
        {
            int n = 0;
            foreach (char ch in letters.ToUpperInvariant())
            {
                if (ch < 'A' || ch > 'Z') return -1;
                n = n * 26 + (ch - 'A' + 1);
                if (n > MaxCols) return -1;
            }
            return n;
        }

        static readonly Regex CellRx = new Regex(@"^(\$?)([A-Za-z]{1,3})(\$?)([0-9]{1,7})$", RegexOptions.Compiled);
        static readonly Regex ColRx = new Regex(@"^(\$?)([A-Za-z]{1,3})$", RegexOptions.Compiled);
        static readonly Regex RowRx = new Regex(@"^(\$?)([0-9]{1,7})$", RegexOptions.Compiled);

        /// <summary>Splits "Sheet1!A1" / "'My sheet'!A1" into sheet name and reference.</summary>
        public static string SplitSheet(string text, out string sheet)
        {
            sheet = null;
            int bang = text.LastIndexOf('!');
            if (bang < 0) return text;
            string s = text.Substring(0, bang);
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'') s = s.Substring(1, s.Length - 2).Replace("''", "'");
            sheet = s;
            return text.Substring(bang + 1);
        }

        /// <summary>Parses one A1 area ("A1", "$A$1:B2", "A:C", "2:5"), optionally sheet-qualified.</summary>
        public static ParsedRef ParseArea(string text)
        {
            string sheet;
            string body = SplitSheet(text.Trim(), out sheet);
            string[] parts = body.Split(':');
            if (parts.Length > 2 || parts.Length == 0) return null;
            var r = new ParsedRef { Sheet = sheet };
            if (parts.Length == 1)
            {
                Match m = CellRx.Match(parts[0]);
                if (!m.Success) return null;
                int c = ColumnIndex(m.Groups[2].Value), row = int.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture);
                if (c < 1 || row < 1 || row > MaxRows) return null;
                r.Rect = new Rect(row, c, row, c);
                r.AbsC1 = r.AbsC2 = m.Groups[1].Length > 0;
                r.AbsR1 = r.AbsR2 = m.Groups[3].Length > 0;
                return r;
            }
            Match a = CellRx.Match(parts[0]), b = CellRx.Match(parts[1]);
            if (a.Success && b.Success)
            {
                int c1 = ColumnIndex(a.Groups[2].Value), r1 = int.Parse(a.Groups[4].Value, CultureInfo.InvariantCulture);
                int c2 = ColumnIndex(b.Groups[2].Value), r2 = int.Parse(b.Groups[4].Value, CultureInfo.InvariantCulture);
                if (c1 < 1 || c2 < 1 || r1 < 1 || r2 < 1 || r1 > MaxRows || r2 > MaxRows) return null;
                r.Rect = new Rect(r1, c1, r2, c2);
                r.AbsC1 = a.Groups[1].Length > 0; r.AbsR1 = a.Groups[3].Length > 0;
                r.AbsC2 = b.Groups[1].Length > 0; r.AbsR2 = b.Groups[3].Length > 0;
                return r;
            }
            a = ColRx.Match(parts[0]); b = ColRx.Match(parts[1]);
            if (a.Success && b.Success)
            {
                int c1 = ColumnIndex(a.Groups[2].Value), c2 = ColumnIndex(b.Groups[2].Value);
                if (c1 < 1 || c2 < 1) return null;
                r.Rect = new Rect(1, c1, MaxRows, c2);
                r.AbsC1 = a.Groups[1].Length > 0; r.AbsC2 = b.Groups[1].Length > 0;
                r.WholeColumns = true;
                return r;
            }
            a = RowRx.Match(parts[0]); b = RowRx.Match(parts[1]);
            if (a.Success && b.Success)
            {
                int r1 = int.Parse(a.Groups[2].Value, CultureInfo.InvariantCulture), r2 = int.Parse(b.Groups[2].Value, CultureInfo.InvariantCulture);
                if (r1 < 1 || r2 < 1 || r1 > MaxRows || r2 > MaxRows) return null;
                r.Rect = new Rect(r1, 1, r2, MaxCols);
                r.AbsR1 = a.Groups[1].Length > 0; r.AbsR2 = b.Groups[1].Length > 0;
                r.WholeRows = true;
                return r;
            }
            return null;
        }

        /// <summary>Parses "A1:B2,C3" (areas separated by commas) into parsed areas; null when any part is not a reference.</summary>
        public static List<ParsedRef> ParseAreas(string text)
        {
            var list = new List<ParsedRef>();
            foreach (string part in SplitTopLevel(text, ','))
            {
                ParsedRef p = ParseArea(part);
                if (p == null) return null;
                list.Add(p);
            }
            return list.Count == 0 ? null : list;
        }

        static IEnumerable<string> SplitTopLevel(string text, char sep)
        {
            int start = 0; bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == '\'') quoted = !quoted;
                else if (text[i] == sep && !quoted) { yield return text.Substring(start, i - start); start = i + 1; }
            }
            yield return text.Substring(start);
        }

        /// <summary>Formats a rectangle the way Range.Address does in A1 style ("$A$1", "$A$1:$B$2", "$A:$B", "$3:$3").</summary>
        public static string Format(Rect r, bool rowAbs, bool colAbs)
        {
            string cd = colAbs ? "$" : "", rd = rowAbs ? "$" : "";
            if (r.R1 == 1 && r.R2 == MaxRows && !(r.C1 == 1 && r.C2 == MaxCols))
                return cd + ColumnName(r.C1) + ":" + cd + ColumnName(r.C2);
            if (r.C1 == 1 && r.C2 == MaxCols && !(r.R1 == 1 && r.R2 == MaxRows))
                return rd + r.R1 + ":" + rd + r.R2;
            string a = cd + ColumnName(r.C1) + rd + r.R1;
            if (r.Rows == 1 && r.Cols == 1) return a;
            return a + ":" + cd + ColumnName(r.C2) + rd + r.R2;
        }

        /// <summary>Formats a rectangle in R1C1 style; relative parts are written against the base cell ("R[1]C[-2]").</summary>
        public static string FormatR1C1(Rect r, bool rowAbs, bool colAbs, int baseRow, int baseCol)
        {
            Func<int, bool, int, string, string> part = (n, abs, b, letter) =>
                abs ? letter + n : (n == b ? letter : letter + "[" + (n - b) + "]");
            if (r.R1 == 1 && r.R2 == MaxRows)
            {
                string c1 = part(r.C1, colAbs, baseCol, "C");
                return r.C1 == r.C2 ? c1 : c1 + ":" + part(r.C2, colAbs, baseCol, "C");
            }
            if (r.C1 == 1 && r.C2 == MaxCols)
            {
                string r1 = part(r.R1, rowAbs, baseRow, "R");
                return r.R1 == r.R2 ? r1 : r1 + ":" + part(r.R2, rowAbs, baseRow, "R");
            }
            string a = part(r.R1, rowAbs, baseRow, "R") + part(r.C1, colAbs, baseCol, "C");
            if (r.Rows == 1 && r.Cols == 1) return a;
            return a + ":" + part(r.R2, rowAbs, baseRow, "R") + part(r.C2, colAbs, baseCol, "C");
        }

        /// <summary>Quotes a sheet name for a reference when it needs it ("'My sheet'!").</summary>
        public static string SheetPrefix(string sheet)
        {
            if (Regex.IsMatch(sheet, @"^[A-Za-z_\p{L}][\w\p{L}.]*$") && ParseArea(sheet) == null) return sheet + "!";
            return "'" + sheet.Replace("'", "''") + "'!";
        }
    }
}
