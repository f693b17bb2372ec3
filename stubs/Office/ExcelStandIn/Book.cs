// Stand-in for Excel, written from the first commit's callers: a workbook, its sheets collection and its custom
// document properties, the open-workbooks collection, and recalculation bookkeeping (which formula cells read
// which rectangles, so that a change marks exactly its dependents for recalculation).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    public struct CellRef : IEquatable<CellRef>
    {
        public readonly Sheet Sheet; public readonly int Row, Col;
        public CellRef(Sheet s, int r, int c) { Sheet = s; Row = r; Col = c; }
        public bool Equals(CellRef o) { return Sheet == o.Sheet && Row == o.Row && Col == o.Col; }
        public override bool Equals(object obj) { return obj is CellRef && Equals((CellRef)obj); }
        public override int GetHashCode() { return (Sheet.GetHashCode() * 31 + Row) * 31 + Col; }
    }

    /// <summary>A workbook: Excel's Workbook object with its sheets.</summary>
    public sealed class Book : Workbook
    {
        internal readonly ApplicationClass App;
        internal readonly List<Sheet> SheetList = new List<Sheet>();
        internal readonly HashSet<CellRef> FormulaCells = new HashSet<CellRef>();
        internal readonly PropertyList DocProperties = new PropertyList();
        internal long FormatSeq;
        internal Sheet Active;
        internal string BookName;
        internal string FullPath;           // null until saved or when opened from a template
        internal XlFileFormat Format;

        internal Book(ApplicationClass app, string name)
        {
            App = app;
            BookName = name;
            Format = app.Version == "11.0" ? XlFileFormat.xlExcel8 : XlFileFormat.xlOpenXMLWorkbook;
        }

        internal Sheet FindSheet(string name)
        {
            return SheetList.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        internal Sheet NewSheet(int position)
        {
            int n = 1;
            while (FindSheet("Sheet" + n) != null) n++;
            var s = new Sheet(this, "Sheet" + n);
            SheetList.Insert(position, s);
            return s;
        }

        internal void RemoveSheet(Sheet s)
        {
            lock (App.SyncRoot)
            {
                int i = SheetList.IndexOf(s);
                SheetList.Remove(s);
                FormulaCells.RemoveWhere(c => c.Sheet == s);
                if (Active == s)
                    Active = SheetList.Skip(Math.Max(0, i - 1)).Concat(SheetList).First(x => x.Visible == XlSheetVisibility.xlSheetVisible);
                // formulas that read the deleted sheet now give #REF!
                foreach (CellRef c in FormulaCells.ToList())
                {
                    Cell cell = c.Sheet.Get(c.Row, c.Col);
                    cell.Parsed = null; cell.Fresh = true;
                }
            }
        }

        /// <summary>Marks for recalculation every formula that reads the changed rectangle, and their dependents in turn.</summary>
        internal void Changed(Sheet sheet, Rect area)
        {
            lock (App.SyncRoot)
            {
                if (FormulaCells.Count == 0) return;
                var queue = new Queue<KeyValuePair<Sheet, Rect>>();
                queue.Enqueue(new KeyValuePair<Sheet, Rect>(sheet, area));
                while (queue.Count > 0)
                {
                    var changed = queue.Dequeue();
                    foreach (CellRef f in FormulaCells)
                    {
                        Cell cell = f.Sheet.Get(f.Row, f.Col);
                        if (cell == null || cell.Dirty || cell.Fresh || cell.Precedents == null) continue;
                        foreach (var p in cell.Precedents)
                        {
                            if (p.Key == changed.Key && p.Value.Intersects(changed.Value))
                            {
                                cell.Dirty = true;
                                queue.Enqueue(new KeyValuePair<Sheet, Rect>(f.Sheet, new Rect(f.Row, f.Col, f.Row, f.Col)));
                                break;
                            }
                        }
                    }
                }
            }
        }

        internal void MarkAllDirty(Sheet only)
        {
            lock (App.SyncRoot)
            {
                foreach (CellRef f in FormulaCells)
                    if (only == null || f.Sheet == only) f.Sheet.Get(f.Row, f.Col).Dirty = true;
            }
        }

        /// <summary>Calculates every formula that is due (Application.Calculate, or leaving manual calculation).</summary>
        internal void CalculateDue()
        {
            lock (App.SyncRoot)
            {
                foreach (CellRef f in FormulaCells.ToList())
                {
                    Cell cell = f.Sheet.Get(f.Row, f.Col);
                    if (cell != null && (cell.Fresh || cell.Dirty) && f.Sheet.EnableCalculation) f.Sheet.Calculate(cell, f.Row, f.Col);
                }
            }
        }

        internal void SaveAs(string path)
        {
            WorkbookFile.Save(this, path);
            FullPath = Path.GetFullPath(path);
            BookName = Path.GetFileName(path);
            Format = WorkbookFile.FormatOf(path);
        }

        // ---- Workbook ----

        public Microsoft.Office.Interop.Excel.Application Application { get { return App; } }
        public string Name { get { return BookName; } }
        public XlFileFormat FileFormat { get { return Format; } }
        public Sheets Worksheets { get { return new SheetCollection(this); } }
        public Sheets Sheets { get { return new SheetCollection(this); } }
        public dynamic ActiveSheet { get { return Active; } }
        public dynamic CustomDocumentProperties { get { return new DocProperties(this); } }

        public void Activate()
        {
            App.ActiveBook = this;
        }

        public dynamic LinkSources(object Type)
        {
            var links = new List<string>();
            lock (App.SyncRoot)
            {
                foreach (CellRef f in FormulaCells)
                    foreach (string link in FormulaText.Links(f.Sheet.Get(f.Row, f.Col).Formula))
                        if (!links.Contains(link, StringComparer.OrdinalIgnoreCase)) links.Add(link);
            }
            if (links.Count == 0) return null;
            Array a = Array.CreateInstance(typeof(object), new[] { links.Count }, new[] { 1 });
            for (int i = 0; i < links.Count; i++) a.SetValue(links[i], i + 1);
            return a;
        }

        public void ChangeLink(string Name, string NewName, XlLinkType Type)
        {
            lock (App.SyncRoot)
            {
                bool any = false;
                foreach (CellRef f in FormulaCells.ToList())
                {
                    Cell cell = f.Sheet.Get(f.Row, f.Col);
                    string changed = FormulaText.ChangeLink(cell.Formula, Name, NewName);
                    if (changed == null) continue;
                    f.Sheet.PutFormula(f.Row, f.Col, changed, cell.ArrayArea);
                    any = true;
                }
                if (!any) throw new COMException("Method 'ChangeLink' of object '_Workbook' failed", unchecked((int)0x800A03EC));
                MarkAllDirty(null);
            }
        }

        public void SaveCopyAs(object Filename)
        {
            if (Values.IsMissing(Filename)) throw new COMException("SaveCopyAs method of Workbook class failed", unchecked((int)0x800A03EC));
            WorkbookFile.Save(this, Filename.ToString());
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (!Values.IsMissing(SaveChanges) && Convert.ToBoolean(SaveChanges))
            {
                string path = Values.IsMissing(Filename) ? FullPath : Filename.ToString();
                if (path == null) throw new COMException("Close method of Workbook class failed", unchecked((int)0x800A03EC));
                SaveAs(path);
            }
            App.CloseBook(this);
        }

        public override string ToString() { return BookName; }
    }

    /// <summary>Workbook.Worksheets / Workbook.Sheets: 1-based, by position or name.</summary>
    public sealed class SheetCollection : Sheets
    {
        readonly Book book;
        internal SheetCollection(Book b) { book = b; }

        public int Count { get { return book.SheetList.Count; } }

        public dynamic this[object Index]
        {
            get
            {
                Sheet s = null;
                if (Index is string) s = book.FindSheet((string)Index);
                else if (!Values.IsMissing(Index))
                {
                    int i = Convert.ToInt32(Index);
                    if (i >= 1 && i <= book.SheetList.Count) s = book.SheetList[i - 1];
                }
                if (s == null) throw new COMException("Invalid index. (Exception from HRESULT: 0x8002000B (DISP_E_BADINDEX))", unchecked((int)0x8002000B));
                return s;
            }
        }

        public dynamic Add(object Before, object After, object Count, object Type)
        {
            lock (book.App.SyncRoot)
            {
                int pos;
                if (!Values.IsMissing(Before)) pos = ((Sheet)Before).Index - 1;
                else if (!Values.IsMissing(After)) pos = ((Sheet)After).Index;
                else pos = book.Active == null ? 0 : book.Active.Index - 1;
                int n = Values.IsMissing(Count) ? 1 : Convert.ToInt32(Count);
                Sheet added = null;
                for (int i = 0; i < n; i++) added = book.NewSheet(pos);
                book.Active = added;
                return added;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return book.SheetList.ToList().GetEnumerator();
        }
    }

    /// <summary>Application.Workbooks.</summary>
    public sealed class BookCollection : Workbooks
    {
        readonly ApplicationClass app;
        internal BookCollection(ApplicationClass a) { app = a; }

        public int Count { get { return app.Books.Count; } }

        public Workbook Add(object Template)
        {
            lock (app.SyncRoot)
            {
                Book b;
                if (Template is string)
                {
                    string path = (string)Template;
                    if (!File.Exists(path)) throw new COMException("Sorry, we couldn't find " + path + ".", unchecked((int)0x800A03EC));
                    b = WorkbookFile.Load(app, path);
                    int n = 1;
                    while (app.Books.Any(x => string.Equals(x.BookName, Path.GetFileNameWithoutExtension(path) + n, StringComparison.OrdinalIgnoreCase))) n++;
                    b.BookName = Path.GetFileNameWithoutExtension(path) + n;
                    b.FullPath = null;
                }
                else
                {
                    b = new Book(app, "Book" + (++app.BookCounter));
                    int sheets = Values.IsMissing(Template) ? 3 : 1;
                    for (int i = 0; i < sheets; i++) b.NewSheet(i);
                    b.Active = b.SheetList[0];
                }
                app.Books.Add(b);
                app.ActiveBook = b;
                return b;
            }
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            lock (app.SyncRoot)
            {
                string full = Path.GetFullPath(Filename);
                Book open = app.Books.FirstOrDefault(x => x.FullPath != null && string.Equals(x.FullPath, full, StringComparison.OrdinalIgnoreCase));
                if (open != null) { app.ActiveBook = open; return open; }
                if (!File.Exists(full)) throw new COMException("Sorry, we couldn't find " + Filename + ". Is it possible it was moved, renamed or deleted?", unchecked((int)0x800A03EC));
                Book b = WorkbookFile.Load(app, full);
                app.Books.Add(b);
                app.ActiveBook = b;
                return b;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return app.Books.ToList().GetEnumerator();
        }
    }

    /// <summary>Named values in order (custom document properties, worksheet custom properties).</summary>
    public sealed class PropertyList
    {
        internal readonly List<KeyValuePair<string, object>> Items = new List<KeyValuePair<string, object>>();

        internal int Find(string name)
        {
            return Items.FindIndex(p => string.Equals(p.Key, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>Workbook.CustomDocumentProperties.</summary>
    public sealed class DocProperties : DocumentProperties
    {
        readonly Book book;
        internal DocProperties(Book b) { book = b; }

        public DocumentProperty this[object Index]
        {
            get
            {
                int i = Index is string ? book.DocProperties.Find((string)Index) : Convert.ToInt32(Index) - 1;
                if (i < 0 || i >= book.DocProperties.Items.Count) throw new ArgumentException("Invalid procedure call or argument");
                return new DocProperty(book, book.DocProperties.Items[i].Key);
            }
        }

        public DocumentProperty Add(string Name, bool LinkToContent, object Type, object Value, object LinkSource)
        {
            if (book.DocProperties.Find(Name) >= 0) throw new COMException("An error occurred while adding the property " + Name, unchecked((int)0x80004005));
            object v = !Values.IsMissing(Type) && Convert.ToInt32(Type) == (int)MsoDocProperties.msoPropertyTypeString ? Convert.ToString(Value) : Value;
            book.DocProperties.Items.Add(new KeyValuePair<string, object>(Name, v));
            return new DocProperty(book, Name);
        }

        public IEnumerator GetEnumerator()
        {
            return book.DocProperties.Items.Select(p => (object)new DocProperty(book, p.Key)).ToList().GetEnumerator();
        }
    }

    public sealed class DocProperty : DocumentProperty
    {
        readonly Book book; string name;
        internal DocProperty(Book b, string n) { book = b; name = n; }

        int At()
        {
            int i = book.DocProperties.Find(name);
            if (i < 0) throw new COMException("The property has been deleted.", unchecked((int)0x80004005));
            return i;
        }

        public string Name
        {
            get { return book.DocProperties.Items[At()].Key; }
            set { int i = At(); book.DocProperties.Items[i] = new KeyValuePair<string, object>(value, book.DocProperties.Items[i].Value); name = value; }
        }

        public object Value
        {
            get { return book.DocProperties.Items[At()].Value; }
            set { int i = At(); book.DocProperties.Items[i] = new KeyValuePair<string, object>(name, value); }
        }
    }

    /// <summary>Worksheet.CustomProperties (names may repeat, as in Excel).</summary>
    public sealed class SheetCustomProperties : CustomProperties
    {
        readonly Sheet sheet;
        internal SheetCustomProperties(Sheet s) { sheet = s; }

        public int Count { get { return sheet.Properties.Items.Count; } }

        public CustomProperty this[object Index]
        {
            get
            {
                int i = Index is string ? sheet.Properties.Find((string)Index) : Convert.ToInt32(Index) - 1;
                if (i < 0 || i >= sheet.Properties.Items.Count) throw new COMException("Invalid index.", unchecked((int)0x8002000B));
                return new SheetCustomProperty(sheet, sheet.Properties.Items[i]);
            }
        }

        public CustomProperty Add(string Name, object Value)
        {
            var p = new KeyValuePair<string, object>(Name, Value);
            sheet.Properties.Items.Add(p);
            return new SheetCustomProperty(sheet, p);
        }
    }

    public sealed class SheetCustomProperty : CustomProperty
    {
        readonly Sheet sheet; readonly KeyValuePair<string, object> item;
        internal SheetCustomProperty(Sheet s, KeyValuePair<string, object> p) { sheet = s; item = p; }

        public string Name { get { return item.Key; } }

        public void Delete()
        {
            int i = sheet.Properties.Items.FindIndex(p => ReferenceEquals(p.Key, item.Key) && Equals(p.Value, item.Value));
            if (i >= 0) sheet.Properties.Items.RemoveAt(i);
        }
    }
}
