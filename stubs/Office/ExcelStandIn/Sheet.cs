// Stand-in for Excel, written from the first commit's callers: a worksheet and the cells it keeps. Values and
// formulas live per cell; formats are kept per cell or per rectangle (whichever was set last wins), so that
// formatting whole columns costs no more than formatting one cell.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    public sealed class Cell
    {
        public object Value;          // the constant, or the formula's last result
        public string Formula;        // "=..." or null
        public Rect? ArrayArea;       // set on every cell of an array formula
        internal bool Fresh, Dirty, Busy;
        internal Node Parsed;
        internal List<KeyValuePair<Sheet, Rect>> Precedents;
        internal Dictionary<string, KeyValuePair<object, long>> Formats;
        public bool IsEmpty { get { return Value == null && Formula == null && (Formats == null || Formats.Count == 0); } }
    }

    sealed class AreaFormat
    {
        public Rect Area; public string Prop; public object Value; public long Seq;
    }

    /// <summary>A worksheet: Excel's Worksheet object and the cells it holds.</summary>
    public sealed class Sheet : Worksheet
    {
        internal readonly Book Book;
        string name;
        internal readonly Dictionary<long, Cell> Store = new Dictionary<long, Cell>();
        internal readonly List<AreaFormat> AreaFormats = new List<AreaFormat>();
        internal readonly List<Rect> Merged = new List<Rect>();
        internal readonly Dictionary<int, double> ColumnWidths = new Dictionary<int, double>();
        internal readonly Dictionary<int, double> RowHeights = new Dictionary<int, double>();
        internal readonly List<KeyValuePair<Rect, Dictionary<string, object>>> Outlines = new List<KeyValuePair<Rect, Dictionary<string, object>>>();
        internal readonly List<ConditionalFormat> Conditions = new List<ConditionalFormat>();
        internal readonly List<EmbeddedChart> Charts = new List<EmbeddedChart>();
        internal readonly PropertyList Properties = new PropertyList();
        internal Rect Selection = new Rect(1, 1, 1, 1);
        internal int ActiveRow = 1, ActiveCol = 1;
        internal bool FreezePanes;
        XlSheetVisibility visible = XlSheetVisibility.xlSheetVisible;
        bool enableCalculation = true;

        public const double DefaultColumnWidth = 8.43;
        public const double DefaultRowHeight = 14.25;

        internal static readonly Dictionary<string, object> Defaults = new Dictionary<string, object>
        {
            { "NumberFormat", "General" }, { "HorizontalAlignment", 1 }, { "VerticalAlignment", -4107 }, { "WrapText", false },
            { "Font.Bold", false }, { "Font.Italic", false }, { "Font.Underline", -4142 }, { "Font.Name", "Calibri" },
            { "Font.Size", 11.0 }, { "Font.Color", 0.0 }, { "Font.ColorIndex", -4105 },
            { "Interior.Color", 16777215.0 }, { "Interior.ColorIndex", -4142 },
            { "Borders.LineStyle", -4142 }, { "Borders.Weight", 2 }, { "Borders.Color", 0.0 }, { "Borders.ColorIndex", -4105 },
        };

        internal Sheet(Book book, string name)
        {
            Book = book;
            this.name = name;
        }

        internal object Sync { get { return Book.App.SyncRoot; } }

        static long Key(int r, int c) { return ((long)r << 15) | (uint)c; }
        static int RowOf(long k) { return (int)(k >> 15); }
        static int ColOf(long k) { return (int)(k & 0x7FFF); }

        internal Cell Get(int r, int c)
        {
            Cell cell;
            Store.TryGetValue(Key(r, c), out cell);
            return cell;
        }

        internal Cell GetOrAdd(int r, int c)
        {
            long k = Key(r, c);
            Cell cell;
            if (!Store.TryGetValue(k, out cell)) Store[k] = cell = new Cell();
            return cell;
        }

        /// <summary>The stored cells inside a rectangle, row by row (without walking empty space of huge rectangles).</summary>
        internal IEnumerable<KeyValuePair<int, int>> StoredIn(Rect r)
        {
            if (r.Size <= Store.Count * 4L)
            {
                for (int i = r.R1; i <= r.R2; i++)
                    for (int j = r.C1; j <= r.C2; j++)
                        if (Store.ContainsKey(Key(i, j))) yield return new KeyValuePair<int, int>(i, j);
                yield break;
            }
            foreach (long k in Store.Keys.OrderBy(x => x).ToList())
                if (r.Contains(RowOf(k), ColOf(k))) yield return new KeyValuePair<int, int>(RowOf(k), ColOf(k));
        }

        // ---- values and formulas ----

        /// <summary>A cell's value, calculating its formula first when it is due.</summary>
        internal object CellValue(int r, int c)
        {
            lock (Sync)
            {
                Cell cell = Get(r, c);
                if (cell == null) return null;
                if (cell.Formula != null && (cell.Fresh || (cell.Dirty && Book.App.Calculation == XlCalculation.xlCalculationAutomatic && enableCalculation)))
                    Calculate(cell, r, c);
                return cell.Value;
            }
        }

        internal IEnumerable<object> ValuesIn(Rect r)
        {
            var list = new List<object>();
            foreach (var rc in StoredIn(r)) list.Add(CellValue(rc.Key, rc.Value));
            return list;
        }

        internal void Calculate(Cell cell, int r, int c)
        {
            if (cell.Busy) { cell.Value = 0.0; return; } // circular reference: Excel shows 0
            cell.Busy = true;
            try
            {
                if (cell.Parsed == null) Prepare(cell);
                if (cell.Parsed == null) { cell.Value = ExcelError.Name; return; }
                if (cell.ArrayArea.HasValue && !(cell.ArrayArea.Value.R1 == r && cell.ArrayArea.Value.C1 == c))
                {
                    // an array formula's other cells show what its top-left cell gives
                    Rect a = cell.ArrayArea.Value;
                    cell.Value = CellValue(a.R1, a.C1);
                }
                else
                    cell.Value = Evaluator.Evaluate(cell.Parsed, this, r, c);
            }
            finally
            {
                cell.Busy = false;
                cell.Fresh = cell.Dirty = false;
            }
        }

        internal void Prepare(Cell cell)
        {
            try
            {
                cell.Parsed = FormulaParser.Parse(cell.Formula);
                cell.Precedents = new List<KeyValuePair<Sheet, Rect>>();
                Evaluator.CollectRefs(cell.Parsed, this, cell.Precedents);
            }
            catch (FormatException)
            {
                cell.Parsed = null;
                cell.Precedents = new List<KeyValuePair<Sheet, Rect>>();
            }
        }

        /// <summary>Stores what a client gave for one cell (a constant, or a formula when the text starts with '=').</summary>
        internal void Put(int r, int c, object clientValue, bool applyImpliedFormat)
        {
            bool textFormat = "@".Equals(Format(r, c, "NumberFormat"));
            string formula, implied;
            object v = Values.FromClient(clientValue, textFormat, out formula, out implied);
            if (formula != null) { PutFormula(r, c, formula, null); return; }
            Cell cell = v == null ? Get(r, c) : GetOrAdd(r, c);
            if (cell == null) return;
            if (cell.ArrayArea.HasValue) throw new COMException("You cannot change part of an array.", unchecked((int)0x800A03EC));
            cell.Value = v;
            cell.Formula = null; cell.Parsed = null; cell.Precedents = null; cell.Fresh = cell.Dirty = false;
            Book.FormulaCells.Remove(new CellRef(this, r, c));
            if (implied != null && applyImpliedFormat && "General".Equals(Format(r, c, "NumberFormat"))) SetCellFormat(r, c, "NumberFormat", implied);
            if (cell.IsEmpty) Store.Remove(Key(r, c));
        }

        internal void PutFormula(int r, int c, string formula, Rect? arrayArea)
        {
            Cell cell = GetOrAdd(r, c);
            cell.Formula = formula;
            cell.ArrayArea = arrayArea;
            cell.Parsed = null;
            cell.Value = null;
            cell.Fresh = true;
            Prepare(cell);
            Book.FormulaCells.Add(new CellRef(this, r, c));
        }

        internal void ClearContents(Rect r)
        {
            foreach (var rc in StoredIn(r).ToList())
            {
                Cell cell = Get(rc.Key, rc.Value);
                cell.Value = null; cell.Formula = null; cell.Parsed = null; cell.Precedents = null; cell.ArrayArea = null;
                Book.FormulaCells.Remove(new CellRef(this, rc.Key, rc.Value));
                if (cell.IsEmpty) Store.Remove(Key(rc.Key, rc.Value));
            }
        }

        // ---- formats ----

        internal object Format(int r, int c, string prop)
        {
            Cell cell = Get(r, c);
            KeyValuePair<object, long> own = default(KeyValuePair<object, long>);
            bool hasOwn = cell != null && cell.Formats != null && cell.Formats.TryGetValue(prop, out own);
            for (int i = AreaFormats.Count - 1; i >= 0; i--)
            {
                AreaFormat a = AreaFormats[i];
                if ((a.Prop == prop || a.Prop == "*") && a.Area.Contains(r, c))
                {
                    if (hasOwn && own.Value > a.Seq) return own.Key;
                    return a.Prop == "*" ? Defaults[prop] : a.Value;
                }
            }
            return hasOwn ? own.Key : Defaults[prop];
        }

        internal void SetCellFormat(int r, int c, string prop, object value)
        {
            Cell cell = GetOrAdd(r, c);
            if (cell.Formats == null) cell.Formats = new Dictionary<string, KeyValuePair<object, long>>();
            cell.Formats[prop] = new KeyValuePair<object, long>(value, ++Book.FormatSeq);
        }

        internal void SetFormat(Rect area, string prop, object value)
        {
            if (area.Size == 1) { SetCellFormat(area.R1, area.C1, prop, value); return; }
            AreaFormats.RemoveAll(a => a.Prop == prop && area.Contains(a.Area));
            AreaFormats.Add(new AreaFormat { Area = area, Prop = prop, Value = value, Seq = ++Book.FormatSeq });
        }

        internal void ClearFormats(Rect area)
        {
            AreaFormats.RemoveAll(a => area.Contains(a.Area));
            AreaFormats.Add(new AreaFormat { Area = area, Prop = "*", Seq = ++Book.FormatSeq });
            foreach (var rc in StoredIn(area).ToList())
            {
                Cell cell = Get(rc.Key, rc.Value);
                cell.Formats = null;
                if (cell.IsEmpty) Store.Remove(Key(rc.Key, rc.Value));
            }
            Merged.RemoveAll(m => area.Intersects(m));
            Outlines.RemoveAll(o => area.Contains(o.Key));
            Conditions.RemoveAll(f => area.Contains(f.Area));
        }

        internal double ColumnWidth(int c)
        {
            double w;
            return ColumnWidths.TryGetValue(c, out w) ? w : DefaultColumnWidth;
        }

        /// <summary>The smallest rectangle holding every stored cell (A1 on an empty sheet).</summary>
        internal Rect Used()
        {
            lock (Sync)
            {
                if (Store.Count == 0) return new Rect(1, 1, 1, 1);
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (long k in Store.Keys)
                {
                    int r = RowOf(k), c = ColOf(k);
                    if (r < r1) r1 = r; if (r > r2) r2 = r;
                    if (c < c1) c1 = c; if (c > c2) c2 = c;
                }
                return new Rect(r1, c1, r2, c2);
            }
        }

        // ---- Worksheet ----

        public Microsoft.Office.Interop.Excel.Application Application { get { return Book.App; } }

        public string Name
        {
            get { return name; }
            set
            {
                if (string.IsNullOrEmpty(value) || value.Length > 31 || value.IndexOfAny(new[] { '\\', '/', '?', '*', '[', ']', ':' }) >= 0)
                    throw new COMException("You typed an invalid name for a sheet.", unchecked((int)0x800A03EC));
                Sheet other = Book.FindSheet(value);
                if (other != null && other != this)
                    throw new COMException("That name is already taken. Try a different one.", unchecked((int)0x800A03EC));
                name = value;
            }
        }

        public int Index { get { return Book.SheetList.IndexOf(this) + 1; } }

        public XlSheetVisibility Visible
        {
            get { return visible; }
            set
            {
                if (value != XlSheetVisibility.xlSheetVisible && Book.SheetList.Count(s => s.visible == XlSheetVisibility.xlSheetVisible && s != this) == 0)
                    throw new COMException("Unable to set the Visible property of the Worksheet class", unchecked((int)0x800A03EC));
                visible = value;
                if (value != XlSheetVisibility.xlSheetVisible && Book.Active == this)
                    Book.Active = Book.SheetList.First(s => s.visible == XlSheetVisibility.xlSheetVisible);
            }
        }

        internal void LoadVisibility(XlSheetVisibility v) { visible = v; }

        /// <summary>Every cell of the sheet.</summary>
        public Range Cells { get { return AllCells; } }

        internal CellRange AllCells { get { return new CellRange(this, new Rect(1, 1, A1.MaxRows, A1.MaxCols)); } }

        public Range UsedRange { get { return new CellRange(this, Used()); } }

        public Range get_Range(object Cell1, object Cell2)
        {
            return AllCells.get_Range(Cell1, Cell2);
        }

        public bool EnableCalculation
        {
            get { return enableCalculation; }
            set
            {
                bool was = enableCalculation;
                enableCalculation = value;
                if (value && !was) Book.MarkAllDirty(this);
            }
        }

        public CustomProperties CustomProperties { get { return new SheetCustomProperties(this); } }

        public dynamic ChartObjects(object Index)
        {
            var all = new ChartObjectList(this);
            if (Values.IsMissing(Index)) return all;
            int i = Convert.ToInt32(Index);
            if (i < 1 || i > Charts.Count) throw new COMException("Unable to get the ChartObjects property of the Worksheet class", unchecked((int)0x800A03EC));
            return Charts[i - 1];
        }

        public void Activate()
        {
            if (visible != XlSheetVisibility.xlSheetVisible)
                throw new COMException("Activate method of Worksheet class failed", unchecked((int)0x800A03EC));
            Book.App.ActiveBook = Book;
            Book.Active = this;
        }

        public void Delete()
        {
            if (Book.SheetList.Count == 1 || (visible == XlSheetVisibility.xlSheetVisible && Book.SheetList.Count(s => s.visible == XlSheetVisibility.xlSheetVisible) == 1))
                throw new COMException("A workbook must contain at least one visible worksheet.", unchecked((int)0x800A03EC));
            Book.RemoveSheet(this);
        }

        /// <summary>Removes the tracer arrows Excel draws for precedents/dependents; the stand-in draws none.</summary>
        public void ClearArrows()
        {
        }

        public override string ToString() { return name; }
    }
}
