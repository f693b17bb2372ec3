// Stand-in for Excel, written from the first commit's callers: Excel's Range object over the in-memory sheet —
// addressing (Cells[r, c], Offset, Resize, Range["A1"], Address in A1/R1C1), values (Value/Value2 of one cell or a
// 1-based object[,] as Excel gives), formulas, formats, merging, column fitting and the cell searches the add-in uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    public enum RangeKind { Cells, Rows, Columns }

    /// <summary>Excel's Range: one or more rectangles on one sheet, seen as cells, rows or columns.</summary>
    public sealed class CellRange : Range
    {
        internal readonly Sheet Sheet;
        internal readonly Rect[] Areas;
        internal readonly RangeKind Kind;

        internal const int Fail = unchecked((int)0x800A03EC);

        public CellRange(Sheet sheet, Rect area, RangeKind kind = RangeKind.Cells) : this(sheet, new[] { area }, kind) { }

        public CellRange(Sheet sheet, Rect[] areas, RangeKind kind)
        {
            Sheet = sheet;
            Areas = areas;
            Kind = kind;
        }

        internal Rect First { get { return Areas[0]; } }
        object Sync { get { return Sheet.Sync; } }
        Book Book { get { return Sheet.Book; } }

        static COMException Error(string message) { return new COMException(message, Fail); }

        static int ToInt(object o, int missing)
        {
            return Values.IsMissing(o) ? missing : Convert.ToInt32(o);
        }

        // ---- identity and navigation ----

        public Microsoft.Office.Interop.Excel.Application Application { get { return Book.App; } }
        public Worksheet Worksheet { get { return Sheet; } }
        public dynamic Parent { get { return Sheet; } }
        public Range Cells { get { return new CellRange(Sheet, Areas, RangeKind.Cells); } }
        public Range Rows { get { return new CellRange(Sheet, Areas, RangeKind.Rows); } }
        public Range Columns { get { return new CellRange(Sheet, Areas, RangeKind.Columns); } }
        public int Row { get { return First.R1; } }
        public int Column { get { return First.C1; } }

        public int Count
        {
            get
            {
                long n = 0;
                foreach (Rect a in Areas) n += Kind == RangeKind.Rows ? a.Rows : Kind == RangeKind.Columns ? a.Cols : a.Size;
                if (n > int.MaxValue) throw new COMException("Overflow", unchecked((int)0x800A0006));
                return (int)n;
            }
        }

        /// <summary>Range.Item: Cells[row, col] relative to the top-left cell; a single index counts cells row by row,
        /// or picks the n-th row/column of a Rows/Columns range.</summary>
        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get
            {
                Rect a = First;
                if (Values.IsMissing(ColumnIndex))
                {
                    int n = Convert.ToInt32(RowIndex);
                    if (Kind == RangeKind.Rows) return Checked(new Rect(a.R1 + n - 1, a.C1, a.R1 + n - 1, a.C2), RangeKind.Rows);
                    if (Kind == RangeKind.Columns) return Checked(new Rect(a.R1, a.C1 + n - 1, a.R2, a.C1 + n - 1), RangeKind.Columns);
                    int r = a.R1 + (n - 1) / a.Cols, c = a.C1 + (n - 1) % a.Cols;
                    return Checked(new Rect(r, c, r, c), RangeKind.Cells);
                }
                int col = ColumnIndex is string ? A1.ColumnIndex((string)ColumnIndex) : Convert.ToInt32(ColumnIndex);
                int row = Convert.ToInt32(RowIndex);
                return Checked(new Rect(a.R1 + row - 1, a.C1 + col - 1, a.R1 + row - 1, a.C1 + col - 1), RangeKind.Cells);
            }
        }

        CellRange Checked(Rect r, RangeKind kind)
        {
            if (r.R1 < 1 || r.C1 < 1 || r.R2 > A1.MaxRows || r.C2 > A1.MaxCols) throw Error("Exception from HRESULT: 0x800A03EC");
            return new CellRange(Sheet, r, kind);
        }

        /// <summary>Range.Range / Worksheet.Range / Application.Range: text addresses are taken relative to this range's
        /// top-left cell; Range objects stand for themselves; two arguments give the rectangle spanning both.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Sheet sheet;
            Rect[] one = Resolve(Cell1, out sheet);
            if (Values.IsMissing(Cell2)) return new CellRange(sheet, one, RangeKind.Cells);
            Sheet sheet2;
            Rect[] two = Resolve(Cell2, out sheet2);
            if (sheet2 != sheet) throw Error("Method 'Range' of object '_Worksheet' failed");
            return new CellRange(sheet, one.Concat(two).Aggregate((x, y) => x.Union(y)), RangeKind.Cells);
        }

        Rect[] Resolve(object cell, out Sheet sheet)
        {
            var r = cell as CellRange;
            if (r != null) { sheet = r.Sheet; return r.Areas; }
            var text = cell as string;
            if (text == null) throw Error("Method 'Range' of object '_Worksheet' failed");
            List<ParsedRef> refs = A1.ParseAreas(text);
            if (refs == null) throw Error("Exception from HRESULT: 0x800A03EC");
            sheet = Sheet;
            var rects = new List<Rect>();
            foreach (ParsedRef p in refs)
            {
                if (p.Sheet != null)
                {
                    sheet = Book.FindSheet(p.Sheet);
                    if (sheet == null || (First.R1 != 1 || First.C1 != 1)) throw Error("Exception from HRESULT: 0x800A03EC");
                }
                Rect a = p.Rect;
                int dr = First.R1 - 1, dc = First.C1 - 1;
                if (p.WholeColumns) dr = 0;
                if (p.WholeRows) dc = 0;
                rects.Add(Shift(a, dr, dc));
            }
            return rects.ToArray();
        }

        static Rect Shift(Rect a, int dr, int dc)
        {
            var s = new Rect(a.R1 + dr, a.C1 + dc, a.R2 + dr, a.C2 + dc);
            if (s.R1 < 1 || s.C1 < 1 || s.R2 > A1.MaxRows || s.C2 > A1.MaxCols) throw Error("Exception from HRESULT: 0x800A03EC");
            return s;
        }

        public Range get_Offset(object RowOffset, object ColumnOffset)
        {
            int dr = ToInt(RowOffset, 0), dc = ToInt(ColumnOffset, 0);
            return new CellRange(Sheet, Areas.Select(a => Shift(a, dr, dc)).ToArray(), Kind);
        }

        public Range get_Resize(object RowSize, object ColumnSize)
        {
            Rect a = First;
            int rows = ToInt(RowSize, a.Rows), cols = ToInt(ColumnSize, a.Cols);
            if (rows < 1 || cols < 1) throw Error("Exception from HRESULT: 0x800A03EC");
            return Checked(new Rect(a.R1, a.C1, a.R1 + rows - 1, a.C1 + cols - 1), Kind);
        }

        public string get_Address(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            bool rowAbs = Values.IsMissing(RowAbsolute) || Convert.ToBoolean(RowAbsolute);
            bool colAbs = Values.IsMissing(ColumnAbsolute) || Convert.ToBoolean(ColumnAbsolute);
            int baseRow = 1, baseCol = 1;
            var rel = RelativeTo as CellRange;
            if (rel != null) { baseRow = rel.Row; baseCol = rel.Column; }
            string addr = string.Join(",", Areas.Select(a => ReferenceStyle == XlReferenceStyle.xlR1C1
                ? A1.FormatR1C1(a, rowAbs, colAbs, baseRow, baseCol) : A1.Format(a, rowAbs, colAbs)));
            if (!Values.IsMissing(External) && Convert.ToBoolean(External))
            {
                string prefix = "[" + Book.BookName + "]" + Sheet.Name;
                addr = (A1.SheetPrefix(prefix).StartsWith("'") || prefix.IndexOf(' ') >= 0 ? "'" + prefix.Replace("'", "''") + "'!" : prefix + "!") + addr;
            }
            return addr;
        }

        public string get_AddressLocal(object RowAbsolute, object ColumnAbsolute, XlReferenceStyle ReferenceStyle, object External, object RelativeTo)
        {
            return get_Address(RowAbsolute, ColumnAbsolute, ReferenceStyle, External, RelativeTo);
        }

        // ---- values ----

        object Read(Func<int, int, object> cell)
        {
            lock (Sync)
            {
                Rect a = First;
                if (a.Size == 1) return cell(a.R1, a.C1);
                if (a.Size > 50000000) throw new OutOfMemoryException("Not enough memory.");
                Array arr = Array.CreateInstance(typeof(object), new[] { a.Rows, a.Cols }, new[] { 1, 1 });
                foreach (var rc in Sheet.StoredIn(a)) arr.SetValue(cell(rc.Key, rc.Value), rc.Key - a.R1 + 1, rc.Value - a.C1 + 1);
                return arr;
            }
        }

        /// <summary>Writes one value to every cell, or an array from the top-left cell (cells past a smaller array get #N/A).</summary>
        void Write(object value, Action<int, int, object> put)
        {
            lock (Sync)
            {
                var arr = value as Array;
                foreach (Rect a in Areas)
                {
                    if (arr == null)
                    {
                        if (a.Size > 10000000) throw Error("Exception from HRESULT: 0x800A03EC");
                        if (Values.IsMissing(value)) { Sheet.ClearContents(a); }
                        else for (int r = a.R1; r <= a.R2; r++) for (int c = a.C1; c <= a.C2; c++) put(r, c, value);
                    }
                    else
                    {
                        int rows, cols;
                        Func<int, int, object> at;
                        if (arr.Rank == 2)
                        {
                            int lr = arr.GetLowerBound(0), lc = arr.GetLowerBound(1);
                            rows = arr.GetLength(0); cols = arr.GetLength(1);
                            at = (i, j) => arr.GetValue(lr + i, lc + j);
                        }
                        else
                        {
                            int l = arr.GetLowerBound(0);
                            rows = 1; cols = arr.GetLength(0);
                            at = (i, j) => arr.GetValue(l + j);
                        }
                        if (a.Size > 10000000) throw Error("Exception from HRESULT: 0x800A03EC");
                        for (int r = a.R1; r <= a.R2; r++)
                            for (int c = a.C1; c <= a.C2; c++)
                            {
                                int i = r - a.R1, j = c - a.C1;
                                // a one-row or one-column array repeats down or across, as in Excel
                                if (rows == 1 && i > 0 && cols > 1) i = 0;
                                if (cols == 1 && j > 0 && rows > 1) j = 0;
                                object v = i < rows && j < cols ? at(i, j) : ExcelError.NA;
                                put(r, c, v);
                            }
                    }
                    Book.Changed(Sheet, a);
                }
            }
        }

        public dynamic get_Value(object RangeValueDataType)
        {
            return Read((r, c) => Values.ToClient(Sheet.CellValue(r, c), (string)Sheet.Format(r, c, "NumberFormat")));
        }

        public void set_Value(object RangeValueDataType, object value)
        {
            Write(value, (r, c, v) => Sheet.Put(r, c, v, true));
        }

        public dynamic Value
        {
            get { return get_Value(Type.Missing); }
            set { set_Value(Type.Missing, value); }
        }

        public dynamic Value2
        {
            get { return Read((r, c) => Values.ToClient2(Sheet.CellValue(r, c))); }
            set { Write((object)value, (r, c, v) => Sheet.Put(r, c, v, false)); }
        }

        object FormulaOf(int r, int c)
        {
            Cell cell = Sheet.Get(r, c);
            if (cell == null) return "";
            if (cell.Formula != null) return cell.Formula;
            return Values.ToFormulaText(cell.Value, (string)Sheet.Format(r, c, "NumberFormat"));
        }

        public dynamic Formula
        {
            get { return Read(FormulaOf); }
            set { Write((object)value, (r, c, v) => Sheet.Put(r, c, v, true)); }
        }

        public dynamic FormulaArray
        {
            get
            {
                lock (Sync)
                {
                    Cell cell = Sheet.Get(First.R1, First.C1);
                    return cell != null && cell.Formula != null ? cell.Formula : FormulaOf(First.R1, First.C1);
                }
            }
            set
            {
                string f = Convert.ToString(value);
                if (!f.StartsWith("=")) { Formula = value; return; }
                lock (Sync)
                {
                    Rect a = First;
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++) Sheet.PutFormula(r, c, f, a);
                    Book.Changed(Sheet, a);
                }
            }
        }

        public dynamic HasFormula
        {
            get
            {
                lock (Sync)
                {
                    Rect a = First;
                    int with = Sheet.StoredIn(a).Count(rc => Sheet.Get(rc.Key, rc.Value).Formula != null);
                    if (with == 0) return false;
                    if (with == a.Size) return true;
                    return null;
                }
            }
        }

        // ---- formats ----

        internal object GetFormat(string prop)
        {
            lock (Sync)
            {
                Rect a = First;
                object first = Sheet.Format(a.R1, a.C1, prop);
                if (a.Size > 65536) return first;
                for (int r = a.R1; r <= a.R2; r++)
                    for (int c = a.C1; c <= a.C2; c++)
                        if (!Equals(Sheet.Format(r, c, prop), first)) return null;
                return first;
            }
        }

        internal void SetFormat(string prop, object value)
        {
            if (value is Enum) value = Convert.ToInt32(value);
            else if (value is float || value is int || value is long || value is decimal || value is short)
                value = prop.EndsWith("Size") || prop.EndsWith(".Color") ? Convert.ToDouble(value) : value;
            lock (Sync)
            {
                foreach (Rect a in Areas) Sheet.SetFormat(a, prop, value);
            }
        }

        public dynamic NumberFormat { get { return GetFormat("NumberFormat"); } set { SetFormat("NumberFormat", Convert.ToString(value)); } }
        public dynamic NumberFormatLocal { get { return GetFormat("NumberFormat"); } set { SetFormat("NumberFormat", Convert.ToString(value)); } }
        public dynamic HorizontalAlignment { get { return GetFormat("HorizontalAlignment"); } set { SetFormat("HorizontalAlignment", value); } }
        public dynamic VerticalAlignment { get { return GetFormat("VerticalAlignment"); } set { SetFormat("VerticalAlignment", value); } }
        public dynamic WrapText { get { return GetFormat("WrapText"); } set { SetFormat("WrapText", Convert.ToBoolean(value)); } }
        public Font Font { get { return new RangeFont(this); } }
        public Interior Interior { get { return new RangeInterior(this); } }
        public Borders Borders { get { return new RangeBorders(this); } }
        public FormatConditions FormatConditions { get { return new ConditionalFormats(this); } }

        public dynamic ColumnWidth
        {
            get
            {
                lock (Sync)
                {
                    Rect a = First;
                    double w = Sheet.ColumnWidth(a.C1);
                    for (int c = a.C1 + 1; c <= a.C2; c++) if (Sheet.ColumnWidth(c) != w) return null;
                    return w;
                }
            }
            set
            {
                double w = Convert.ToDouble(value);
                if (w < 0 || w > 255) throw Error("Unable to set the ColumnWidth property of the Range class");
                lock (Sync)
                {
                    foreach (Rect a in Areas) for (int c = a.C1; c <= a.C2; c++) Sheet.ColumnWidths[c] = w;
                }
            }
        }

        public dynamic BorderAround(object LineStyle, XlBorderWeight Weight, XlColorIndex ColorIndex, object Color)
        {
            var style = new Dictionary<string, object>
            {
                { "LineStyle", Values.IsMissing(LineStyle) ? (int)XlLineStyle.xlContinuous : Convert.ToInt32(LineStyle) },
                { "Weight", (int)Weight }, { "ColorIndex", (int)ColorIndex },
            };
            if (!Values.IsMissing(Color)) style["Color"] = Convert.ToDouble(Color);
            lock (Sync)
            {
                foreach (Rect a in Areas) Sheet.Outlines.Add(new KeyValuePair<Rect, Dictionary<string, object>>(a, style));
            }
            return true;
        }

        /// <summary>Merges each area (each row of it when Across): the top-left value stays, the other values go.</summary>
        public void Merge(object Across)
        {
            bool across = !Values.IsMissing(Across) && Convert.ToBoolean(Across);
            lock (Sync)
            {
                foreach (Rect a in Areas)
                {
                    var parts = across ? Enumerable.Range(a.R1, a.Rows).Select(r => new Rect(r, a.C1, r, a.C2)) : new[] { a };
                    foreach (Rect m in parts)
                    {
                        if (m.Size == 1) continue;
                        Sheet.Merged.RemoveAll(x => x.Intersects(m));
                        foreach (var rc in Sheet.StoredIn(m).ToList())
                            if (!(rc.Key == m.R1 && rc.Value == m.C1)) Sheet.Put(rc.Key, rc.Value, null, false);
                        Sheet.Merged.Add(m);
                    }
                    Book.Changed(Sheet, a);
                }
            }
        }

        /// <summary>Fits column widths (Columns) or row heights (Rows) to the text shown in the range's cells.</summary>
        public dynamic AutoFit()
        {
            if (Kind == RangeKind.Cells) throw Error("AutoFit method of Range class failed");
            lock (Sync)
            {
                foreach (Rect a in Areas)
                {
                    if (Kind == RangeKind.Columns)
                    {
                        var widest = new Dictionary<int, double>();
                        foreach (var rc in Sheet.StoredIn(a))
                        {
                            if (Sheet.Merged.Any(m => m.Contains(rc.Key, rc.Value) && m.Cols > 1)) continue;
                            double w = TextWidth(Values.Display(Sheet.CellValue(rc.Key, rc.Value), (string)Sheet.Format(rc.Key, rc.Value, "NumberFormat")));
                            double size = Convert.ToDouble(Sheet.Format(rc.Key, rc.Value, "Font.Size"));
                            w = w * size / 11.0;
                            double old;
                            if (!widest.TryGetValue(rc.Value, out old) || w > old) widest[rc.Value] = w;
                        }
                        for (int c = a.C1; c <= a.C2 && c <= A1.MaxCols; c++)
                        {
                            double w;
                            if (widest.TryGetValue(c, out w) && w > 0) Sheet.ColumnWidths[c] = Math.Min(255, Math.Round(w + 0.71, 2));
                            else Sheet.ColumnWidths.Remove(c);
                            if (a.C2 - a.C1 > 1000 && !widest.Keys.Any(k => k > c)) break;
                        }
                    }
                    else
                    {
                        var lines = new Dictionary<int, int>();
                        foreach (var rc in Sheet.StoredIn(a))
                        {
                            string text = Values.Display(Sheet.CellValue(rc.Key, rc.Value), (string)Sheet.Format(rc.Key, rc.Value, "NumberFormat"));
                            int n = 1 + text.Count(ch => ch == '\n');
                            if (true.Equals(Sheet.Format(rc.Key, rc.Value, "WrapText")))
                                n = Math.Max(n, (int)Math.Ceiling(TextWidth(text) / Sheet.ColumnWidth(rc.Value)));
                            int old;
                            if (!lines.TryGetValue(rc.Key, out old) || n > old) lines[rc.Key] = n;
                        }
                        foreach (var l in lines) Sheet.RowHeights[l.Key] = l.Value * Sheet.DefaultRowHeight;
                    }
                }
            }
            return true;
        }

        /// <summary>Width of a text in Excel column units (characters of the default font; East Asian characters count double).</summary>
        static double TextWidth(string text)
        {
            double w = 0, line = 0;
            foreach (char ch in text)
            {
                if (ch == '\n') { w = Math.Max(w, line); line = 0; continue; }
                line += ch >= 0x2E80 ? 2 : 1;
            }
            return Math.Max(w, line);
        }

        public dynamic Select()
        {
            lock (Sync)
            {
                Sheet.Activate();
                Sheet.Selection = First;
                Sheet.ActiveRow = First.R1; Sheet.ActiveCol = First.C1;
            }
            return true;
        }

        public dynamic Activate()
        {
            lock (Sync)
            {
                Sheet.Activate();
                if (!(First.Size == 1 && Sheet.Selection.Contains(First))) Sheet.Selection = First;
                Sheet.ActiveRow = First.R1; Sheet.ActiveCol = First.C1;
            }
            return true;
        }

        public dynamic Clear()
        {
            lock (Sync)
            {
                foreach (Rect a in Areas)
                {
                    Sheet.ClearContents(a);
                    Sheet.ClearFormats(a);
                    Book.Changed(Sheet, a);
                }
            }
            return true;
        }

        // ---- searches ----

        /// <summary>The cells on this sheet whose formulas read this range directly.</summary>
        public Range DirectDependents
        {
            get
            {
                lock (Sync)
                {
                    var found = new List<Rect>();
                    foreach (CellRef f in Book.FormulaCells)
                    {
                        if (f.Sheet != Sheet) continue;
                        Cell cell = Sheet.Get(f.Row, f.Col);
                        if (cell.Precedents == null) Sheet.Prepare(cell);
                        if (cell.Precedents.Any(p => p.Key == Sheet && Areas.Any(a => a.Intersects(p.Value))))
                            found.Add(new Rect(f.Row, f.Col, f.Row, f.Col));
                    }
                    if (found.Count == 0) throw Error("No cells were found.");
                    return new CellRange(Sheet, Pack(found), RangeKind.Cells);
                }
            }
        }

        /// <summary>SpecialCells(xlCellTypeFormulas[, value kinds]): the formula cells of the range (of the used range when
        /// the range is one cell, as Excel does).</summary>
        public Range SpecialCells(XlCellType Type, object Value)
        {
            if (Type != XlCellType.xlCellTypeFormulas) throw Error("SpecialCells method of Range class failed");
            int kinds = Values.IsMissing(Value) ? 23 : Convert.ToInt32(Value);
            lock (Sync)
            {
                Rect[] scope = First.Size == 1 && Areas.Length == 1 ? new[] { Sheet.Used() } : Areas;
                var found = new List<Rect>();
                foreach (Rect a in scope)
                    foreach (var rc in Sheet.StoredIn(a))
                    {
                        Cell cell = Sheet.Get(rc.Key, rc.Value);
                        if (cell.Formula == null) continue;
                        object v = Sheet.CellValue(rc.Key, rc.Value);
                        int kind = v is double ? 1 : v is bool ? 4 : v is ExcelError ? 16 : 2;
                        if ((kinds & kind) != 0) found.Add(new Rect(rc.Key, rc.Value, rc.Key, rc.Value));
                    }
                if (found.Count == 0) throw Error("No cells were found.");
                return new CellRange(Sheet, Pack(found), RangeKind.Cells);
            }
        }

        /// <summary>Joins single cells into rectangles: neighbours in a row first, then equal row pieces stacked below each other.</summary>
        static Rect[] Pack(List<Rect> cells)
        {
            var rows = new List<Rect>();
            foreach (Rect c in cells.OrderBy(x => x.R1).ThenBy(x => x.C1))
            {
                if (rows.Count > 0)
                {
                    Rect last = rows[rows.Count - 1];
                    if (last.R1 == c.R1 && last.C2 + 1 == c.C1) { rows[rows.Count - 1] = new Rect(last.R1, last.C1, last.R2, c.C2); continue; }
                }
                rows.Add(c);
            }
            var blocks = new List<Rect>();
            foreach (Rect r in rows)
            {
                int i = blocks.FindIndex(b => b.C1 == r.C1 && b.C2 == r.C2 && b.R2 + 1 == r.R1);
                if (i >= 0) blocks[i] = new Rect(blocks[i].R1, r.C1, r.R2, r.C2);
                else blocks.Add(r);
            }
            return blocks.ToArray();
        }

        /// <summary>Text to Columns on a one-column range: each cell's text is split at the chosen delimiters (fixed widths are
        /// not read: such a cell stays one piece) and every piece is entered again (so text that reads as a number or date becomes one), from Destination rightwards.</summary>
        public dynamic TextToColumns(object Destination, XlTextParsingType DataType, XlTextQualifier TextQualifier, object ConsecutiveDelimiter,
            object Tab, object Semicolon, object Comma, object Space, object Other, object OtherChar, object FieldInfo,
            object DecimalSeparator, object ThousandsSeparator, object TrailingMinusNumbers)
        {
            Rect a = First;
            if (a.Cols != 1) throw Error("Text to Columns can only convert one column at a time.");
            Func<object, bool> on = o => !Values.IsMissing(o) && Convert.ToBoolean(o);
            var delims = new List<char>();
            if (DataType == XlTextParsingType.xlDelimited)
            {
                if (on(Tab)) delims.Add('\t');
                if (on(Semicolon)) delims.Add(';');
                if (on(Comma)) delims.Add(',');
                if (on(Space)) delims.Add(' ');
                if (on(Other) && !Values.IsMissing(OtherChar) && OtherChar.ToString().Length > 0) delims.Add(OtherChar.ToString()[0]);
            }
            char quote = TextQualifier == XlTextQualifier.xlTextQualifierDoubleQuote ? '"' : '\0';
            bool merge = on(ConsecutiveDelimiter);
            var dest = Destination as CellRange;
            int dr = dest == null ? a.R1 : dest.Row, dc = dest == null ? a.C1 : dest.Column;
            Sheet target = dest == null ? Sheet : dest.Sheet;
            lock (Sync)
            {
                var rows = Sheet.StoredIn(a).Select(rc => rc.Key).ToList();
                int widest = 1;
                foreach (int r in rows)
                {
                    Cell cell = Sheet.Get(r, a.C1);
                    if (cell == null || cell.Formula != null) continue;
                    string text = Values.ToFormulaText(cell.Value, (string)Sheet.Format(r, a.C1, "NumberFormat"));
                    List<string> pieces = Split(text, delims, quote, merge);
                    widest = Math.Max(widest, pieces.Count);
                    for (int i = 0; i < pieces.Count; i++) target.Put(dr + r - a.R1, dc + i, pieces[i], true);
                }
                target.Book.Changed(target, new Rect(dr, dc, dr + a.Rows - 1, dc + widest - 1));
            }
            return true;
        }

        static List<string> Split(string text, List<char> delims, char quote, bool merge)
        {
            var pieces = new List<string>();
            var sb = new StringBuilder();
            bool quoted = false, lastWasDelim = false;
            for (int i = 0; i < text.Length; i++)
            {
                char ch = text[i];
                if (quote != '\0' && ch == quote)
                {
                    if (quoted && i + 1 < text.Length && text[i + 1] == quote) { sb.Append(quote); i++; continue; }
                    quoted = !quoted; continue;
                }
                if (!quoted && delims.Contains(ch))
                {
                    if (merge && lastWasDelim) continue;
                    pieces.Add(sb.ToString()); sb.Clear(); lastWasDelim = true; continue;
                }
                sb.Append(ch); lastWasDelim = false;
            }
            pieces.Add(sb.ToString());
            return pieces;
        }

        // ---- enumeration ----

        public IEnumerator GetEnumerator()
        {
            foreach (Rect a in Areas)
            {
                if (Kind == RangeKind.Rows)
                    for (int r = a.R1; r <= a.R2; r++) yield return new CellRange(Sheet, new Rect(r, a.C1, r, a.C2), RangeKind.Rows);
                else if (Kind == RangeKind.Columns)
                    for (int c = a.C1; c <= a.C2; c++) yield return new CellRange(Sheet, new Rect(a.R1, c, a.R2, c), RangeKind.Columns);
                else
                    for (int r = a.R1; r <= a.R2; r++)
                        for (int c = a.C1; c <= a.C2; c++) yield return new CellRange(Sheet, new Rect(r, c, r, c));
            }
        }

        public override string ToString()
        {
            return Sheet.Name + "!" + string.Join(",", Areas.Select(x => A1.Format(x, false, false)));
        }
    }
}
