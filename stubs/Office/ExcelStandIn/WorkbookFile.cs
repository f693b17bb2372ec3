// Stand-in for Excel, written from the first commit's callers: the file a workbook is saved to (SaveCopyAs, SaveAs,
// Close with saving) and opened from (Workbooks.Open / Workbooks.Add(template)). Whatever the file name's extension,
// the stand-in writes one plain XML format: sheets with their cells (values, formulas, formats), merged areas, column
// widths, row heights, custom properties and the workbook's custom document properties. Charts and conditional
// formats are not written. A file in any other format is refused as Excel refuses a file it cannot read.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    static class WorkbookFile
    {
        const string Root = "excel-stand-in-workbook";
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        internal static XlFileFormat FormatOf(string path)
        {
            switch (Path.GetExtension(path).ToLowerInvariant())
            {
                case ".xls": return XlFileFormat.xlExcel8;
                case ".xlsm": return XlFileFormat.xlOpenXMLWorkbookMacroEnabled;
                case ".xla": return XlFileFormat.xlAddIn;
                case ".xlam": return XlFileFormat.xlOpenXMLAddIn;
                default: return XlFileFormat.xlOpenXMLWorkbook;
            }
        }

        static void Typed(XElement e, object v)
        {
            if (v == null) return;
            string t, s;
            if (v is double) { t = "n"; s = ((double)v).ToString("R", Inv); }
            else if (v is bool) { t = "b"; s = (bool)v ? "1" : "0"; }
            else if (v is ExcelError) { t = "e"; s = ((ExcelError)v).Text; }
            else if (v is int) { t = "i"; s = ((int)v).ToString(Inv); }
            else if (v is DateTime) { t = "d"; s = ((DateTime)v).ToString("o", Inv); }
            else if (v is float || v is long || v is decimal || v is short) { t = "n"; s = Convert.ToDouble(v, Inv).ToString("R", Inv); }
            else { t = "s"; s = v.ToString(); }
            e.SetAttributeValue("t", t);
            e.Add(new XText(s));
        }

        static object Untyped(XElement e)
        {
            var t = (string)e.Attribute("t");
            string s = e.Value;
            switch (t)
            {
                case null: return null;
                case "n": return double.Parse(s, Inv);
                case "b": return s == "1";
                case "e": return ExcelError.FromText(s);
                case "i": return int.Parse(s, Inv);
                case "d": return DateTime.Parse(s, Inv, DateTimeStyles.RoundtripKind);
                default: return s;
            }
        }

        static string RectText(Rect r) { return r.R1 + "," + r.C1 + "," + r.R2 + "," + r.C2; }

        static Rect ParseRect(string s)
        {
            int[] n = s.Split(',').Select(x => int.Parse(x, Inv)).ToArray();
            return new Rect(n[0], n[1], n[2], n[3]);
        }

        internal static void Save(Book book, string path)
        {
            XElement root;
            lock (book.App.SyncRoot)
            {
                root = new XElement(Root, new XAttribute("version", "1"), new XAttribute("active", book.Active == null ? 0 : book.Active.Index));
                foreach (var p in book.DocProperties.Items)
                {
                    var e = new XElement("docprop", new XAttribute("name", p.Key)); Typed(e, p.Value); root.Add(e);
                }
                foreach (Sheet s in book.SheetList)
                {
                    var se = new XElement("sheet", new XAttribute("name", s.Name), new XAttribute("visible", (int)s.Visible),
                        new XAttribute("calc", s.EnableCalculation), new XAttribute("freeze", s.FreezePanes),
                        new XAttribute("selection", RectText(s.Selection)), new XAttribute("active", s.ActiveRow + "," + s.ActiveCol));
                    foreach (var p in s.Properties.Items)
                    {
                        var e = new XElement("prop", new XAttribute("name", p.Key)); Typed(e, p.Value); se.Add(e);
                    }
                    foreach (var w in s.ColumnWidths.OrderBy(x => x.Key))
                        se.Add(new XElement("col", new XAttribute("c", w.Key), new XAttribute("width", w.Value.ToString("R", Inv))));
                    foreach (var h in s.RowHeights.OrderBy(x => x.Key))
                        se.Add(new XElement("row", new XAttribute("r", h.Key), new XAttribute("height", h.Value.ToString("R", Inv))));
                    foreach (Rect m in s.Merged) se.Add(new XElement("merge", new XAttribute("area", RectText(m))));
                    foreach (var o in s.Outlines)
                    {
                        var oe = new XElement("outline", new XAttribute("area", RectText(o.Key)));
                        foreach (var kv in o.Value) { var pe = new XElement("p", new XAttribute("name", kv.Key)); Typed(pe, kv.Value); oe.Add(pe); }
                        se.Add(oe);
                    }
                    foreach (AreaFormat a in s.AreaFormats)
                    {
                        var ae = new XElement("format", new XAttribute("area", RectText(a.Area)), new XAttribute("p", a.Prop), new XAttribute("seq", a.Seq));
                        Typed(ae, a.Value); se.Add(ae);
                    }
                    foreach (var kv in s.Store.OrderBy(x => x.Key))
                    {
                        Cell cell = kv.Value;
                        int r = (int)(kv.Key >> 15), c = (int)(kv.Key & 0x7FFF);
                        var ce = new XElement("cell", new XAttribute("r", r), new XAttribute("c", c));
                        if (cell.Formula != null) ce.SetAttributeValue("f", cell.Formula);
                        if (cell.ArrayArea.HasValue) ce.SetAttributeValue("array", RectText(cell.ArrayArea.Value));
                        if (cell.Value != null) { var ve = new XElement("v"); Typed(ve, cell.Value); ce.Add(ve); }
                        if (cell.Formats != null)
                            foreach (var f in cell.Formats)
                            {
                                var fe = new XElement("fmt", new XAttribute("p", f.Key), new XAttribute("seq", f.Value.Value)); Typed(fe, f.Value.Key); ce.Add(fe);
                            }
                        se.Add(ce);
                    }
                    root.Add(se);
                }
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) throw new COMException("Microsoft Excel cannot access the file '" + path + "'.", unchecked((int)0x800A03EC));
            new XDocument(root).Save(path);
        }

        internal static Book Load(ApplicationClass app, string path)
        {
            XElement root;
            try
            {
                root = XDocument.Load(path).Root;
            }
            catch (XmlException) { root = null; }
            if (root == null || root.Name.LocalName != Root)
                throw new COMException("Excel cannot open the file '" + Path.GetFileName(path) + "' because the file format or file extension is not valid.", unchecked((int)0x800A03EC));
            var book = new Book(app, Path.GetFileName(path)) { FullPath = Path.GetFullPath(path), Format = FormatOf(path) };
            long seq = 0;
            foreach (XElement p in root.Elements("docprop"))
                book.DocProperties.Items.Add(new KeyValuePair<string, object>((string)p.Attribute("name"), Untyped(p)));
            foreach (XElement se in root.Elements("sheet"))
            {
                var s = new Sheet(book, (string)se.Attribute("name"));
                book.SheetList.Add(s);
                foreach (XElement p in se.Elements("prop"))
                    s.Properties.Items.Add(new KeyValuePair<string, object>((string)p.Attribute("name"), Untyped(p)));
                foreach (XElement w in se.Elements("col")) s.ColumnWidths[(int)w.Attribute("c")] = double.Parse((string)w.Attribute("width"), Inv);
                foreach (XElement h in se.Elements("row")) s.RowHeights[(int)h.Attribute("r")] = double.Parse((string)h.Attribute("height"), Inv);
                foreach (XElement m in se.Elements("merge")) s.Merged.Add(ParseRect((string)m.Attribute("area")));
                foreach (XElement o in se.Elements("outline"))
                    s.Outlines.Add(new KeyValuePair<Rect, Dictionary<string, object>>(ParseRect((string)o.Attribute("area")),
                        o.Elements("p").ToDictionary(p => (string)p.Attribute("name"), p => Untyped(p))));
                foreach (XElement a in se.Elements("format"))
                {
                    var af = new AreaFormat { Area = ParseRect((string)a.Attribute("area")), Prop = (string)a.Attribute("p"), Seq = (long)a.Attribute("seq"), Value = Untyped(a) };
                    s.AreaFormats.Add(af);
                    seq = Math.Max(seq, af.Seq);
                }
                foreach (XElement ce in se.Elements("cell"))
                {
                    int r = (int)ce.Attribute("r"), c = (int)ce.Attribute("c");
                    Cell cell = s.GetOrAdd(r, c);
                    XElement v = ce.Element("v");
                    cell.Value = v == null ? null : Untyped(v);
                    var f = (string)ce.Attribute("f");
                    if (f != null)
                    {
                        cell.Formula = f;
                        var arr = (string)ce.Attribute("array");
                        if (arr != null) cell.ArrayArea = ParseRect(arr);
                        cell.Dirty = true;
                        book.FormulaCells.Add(new CellRef(s, r, c));
                    }
                    foreach (XElement fe in ce.Elements("fmt"))
                    {
                        if (cell.Formats == null) cell.Formats = new Dictionary<string, KeyValuePair<object, long>>();
                        long fs = (long)fe.Attribute("seq");
                        cell.Formats[(string)fe.Attribute("p")] = new KeyValuePair<object, long>(Untyped(fe), fs);
                        seq = Math.Max(seq, fs);
                    }
                }
                string[] sel = ((string)se.Attribute("selection") ?? "1,1,1,1").Split(',');
                s.Selection = ParseRect(string.Join(",", sel));
                string[] act = ((string)se.Attribute("active") ?? "1,1").Split(',');
                s.ActiveRow = int.Parse(act[0], Inv); s.ActiveCol = int.Parse(act[1], Inv);
                s.FreezePanes = (bool?)se.Attribute("freeze") ?? false;
                s.LoadVisibility((XlSheetVisibility)((int?)se.Attribute("visible") ?? -1));
                s.EnableCalculation = (bool?)se.Attribute("calc") ?? true;
            }
            if (book.SheetList.Count == 0)
                throw new COMException("Excel cannot open the file '" + Path.GetFileName(path) + "' because the file format or file extension is not valid.", unchecked((int)0x800A03EC));
            book.FormatSeq = seq;
            foreach (CellRef f in book.FormulaCells) f.Sheet.Prepare(f.Sheet.Get(f.Row, f.Col));
            int active = (int?)root.Attribute("active") ?? 1;
            book.Active = book.SheetList[Math.Max(0, Math.Min(active, book.SheetList.Count) - 1)];
            return book;
        }
    }
}
