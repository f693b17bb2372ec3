// Stand-in for Excel, written from the first commit's callers: the Application object the host creates and hands
// to the add-in (OnConnection). It owns the open workbooks and Excel's settings, and offers the host two hooks for
// what Excel would get from other add-ins: FunctionHandler (worksheet functions Excel itself does not know, such as
// the EM_* functions of the VBA add-in or RTD) and MacroHandler (Application.Run of an add-in macro).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using ExcelStandIn;

namespace Microsoft.Office.Interop.Excel
{
    public class ApplicationClass : Application
    {
        readonly string version;
        internal readonly List<Book> Books = new List<Book>();
        internal int BookCounter;
        Book activeBook;
        XlCalculation calculation = XlCalculation.xlCalculationAutomatic;
        readonly ThreadSettings multiThreaded = new ThreadSettings();
        readonly RtdSettings rtd = new RtdSettings();
        readonly AddInList addIns = new AddInList();
        object statusBar = false;

        /// <summary>The workbook lock: every read and write of cells takes it, so a worker thread and the host may share a workbook.</summary>
        public readonly object SyncRoot = new object();

        /// <summary>Returned by FunctionHandler for a function it does not know; the cell then shows #NAME?.</summary>
        public static readonly object UnknownFunction = new object();

        /// <summary>Evaluates a worksheet function Excel does not know: (name, arguments, calling cell) → value. References come as
        /// Range objects, omitted arguments as Type.Missing. No handler, or UnknownFunction returned, gives #NAME?. It is called
        /// on the thread that reads the cell, holding SyncRoot.</summary>
        public Func<string, object[], Range, object> FunctionHandler;

        /// <summary>Runs a macro for Application.Run: (macro name, arguments) → result. Null: no macro can be found, as in
        /// an Excel without the add-in that holds it.</summary>
        public Func<string, object[], object> MacroHandler;

        /// <summary>Raised by Quit: the host closes its window.</summary>
        public event EventHandler QuitRequested;

        public ApplicationClass() : this("14.0") { }

        /// <param name="version">What Version reports ("11.0" makes the add-in build Excel 2003 menus, which this stand-in lacks).</param>
        public ApplicationClass(string version)
        {
            this.version = version;
            ScreenUpdating = DisplayAlerts = EnableEvents = EnableAutoComplete = true;
            Width = 1024; Height = 768;
            WindowState = XlWindowState.xlNormal;
        }

        internal Book ActiveBook
        {
            get { return activeBook; }
            set { activeBook = value; }
        }

        internal void CloseBook(Book b)
        {
            lock (SyncRoot)
            {
                int i = Books.IndexOf(b);
                Books.Remove(b);
                if (activeBook == b) activeBook = Books.Count == 0 ? null : Books[Math.Max(0, Math.Min(i, Books.Count) - 1)];
            }
        }

        Sheet ActiveSheetOrFail()
        {
            if (activeBook == null || activeBook.Active == null)
                throw new COMException("Method 'Range' of object '_Global' failed", unchecked((int)0x800A03EC));
            return activeBook.Active;
        }

        public string Version { get { return version; } }

        /// <summary>The handle of the host's main window (the host sets it).</summary>
        public int Hwnd { get; set; }

        public bool Visible { get; set; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public XlWindowState WindowState { get; set; }
        public bool ScreenUpdating { get; set; }
        public bool DisplayAlerts { get; set; }
        public bool EnableEvents { get; set; }
        public bool EnableAutoComplete { get; set; }

        public Workbooks Workbooks { get { return new BookCollection(this); } }
        public Workbook ActiveWorkbook { get { return activeBook; } }

        public Range ActiveCell
        {
            get
            {
                if (activeBook == null || activeBook.Active == null) return null;
                Sheet s = activeBook.Active;
                return new CellRange(s, new Rect(s.ActiveRow, s.ActiveCol, s.ActiveRow, s.ActiveCol));
            }
        }

        public Window ActiveWindow { get { return activeBook == null ? null : new BookWindow(this, activeBook); } }

        public dynamic Selection
        {
            get
            {
                if (activeBook == null || activeBook.Active == null) return null;
                return new CellRange(activeBook.Active, activeBook.Active.Selection);
            }
        }

        /// <summary>Application.Range: an address on the active sheet, or "Sheet2!A1" on another sheet of the active workbook.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            return ActiveSheetOrFail().AllCells.get_Range(Cell1, Cell2);
        }

        public Range Union(Range Arg1, Range Arg2, object Arg3, object Arg4, object Arg5, object Arg6, object Arg7, object Arg8,
            object Arg9, object Arg10, object Arg11, object Arg12, object Arg13, object Arg14, object Arg15, object Arg16, object Arg17,
            object Arg18, object Arg19, object Arg20, object Arg21, object Arg22, object Arg23, object Arg24, object Arg25,
            object Arg26, object Arg27, object Arg28, object Arg29, object Arg30)
        {
            var parts = new List<CellRange>();
            foreach (object o in new object[] { Arg1, Arg2, Arg3, Arg4, Arg5, Arg6, Arg7, Arg8, Arg9, Arg10, Arg11, Arg12, Arg13, Arg14, Arg15,
                Arg16, Arg17, Arg18, Arg19, Arg20, Arg21, Arg22, Arg23, Arg24, Arg25, Arg26, Arg27, Arg28, Arg29, Arg30 })
            {
                if (Values.IsMissing(o)) continue;
                var r = o as CellRange;
                if (r == null) throw new COMException("Method 'Union' of object '_Application' failed", unchecked((int)0x800A03EC));
                parts.Add(r);
            }
            if (parts.Any(p => p.Sheet != parts[0].Sheet)) throw new COMException("Method 'Union' of object '_Application' failed", unchecked((int)0x800A03EC));
            var areas = new List<Rect>();
            foreach (CellRange p in parts)
                foreach (Rect a in p.Areas)
                    if (!areas.Any(x => x.Contains(a))) { areas.RemoveAll(x => a.Contains(x)); areas.Add(a); }
            return new CellRange(parts[0].Sheet, areas.ToArray(), RangeKind.Cells);
        }

        public dynamic InputBox(string Prompt, object Title, object Default, object Left, object Top, object HelpFile, object HelpContextID, object Type)
        {
            return Dialogs.InputBox(this, Prompt, Values.IsMissing(Title) ? "Input" : Title.ToString(),
                Values.IsMissing(Default) ? null : Default.ToString(), Values.IsMissing(Type) ? 2 : Convert.ToInt32(Type));
        }

        public dynamic ConvertFormula(object Formula, XlReferenceStyle FromReferenceStyle, object ToReferenceStyle, object ToAbsolute, object RelativeTo)
        {
            var to = Values.IsMissing(ToReferenceStyle) ? FromReferenceStyle : (XlReferenceStyle)Convert.ToInt32(ToReferenceStyle);
            int baseRow = 1, baseCol = 1;
            var rel = RelativeTo as CellRange ?? ActiveCell as CellRange;
            if (rel != null) { baseRow = rel.Row; baseCol = rel.Column; }
            return FormulaText.Convert(Convert.ToString(Formula), FromReferenceStyle == XlReferenceStyle.xlA1, to == XlReferenceStyle.xlA1,
                Values.IsMissing(ToAbsolute) ? null : Convert.ToInt32(ToAbsolute), baseRow, baseCol);
        }

        /// <summary>Runs an add-in macro through the host's MacroHandler.</summary>
        public dynamic Run(object Macro, params object[] Args)
        {
            string name = Convert.ToString(Macro);
            if (MacroHandler == null)
                throw new COMException("Cannot run the macro '" + name + "'. The macro may not be available in this workbook or all macros may be disabled.", unchecked((int)0x800A03EC));
            return MacroHandler(name, Args ?? new object[0]);
        }

        /// <summary>Calculation mode; going back to automatic calculates what is due.</summary>
        public XlCalculation Calculation
        {
            get { return calculation; }
            set
            {
                calculation = value;
                if (value == XlCalculation.xlCalculationAutomatic)
                    foreach (Book b in Books.ToList()) b.CalculateDue();
            }
        }

        public MultiThreadedCalculation MultiThreadedCalculation { get { return multiThreaded; } }
        public RTD RTD { get { return rtd; } }

        /// <summary>The status bar text; false gives Excel's own text back.</summary>
        public dynamic StatusBar { get { return statusBar; } set { statusBar = value; } }

        /// <summary>Excel 2003 menus and toolbars; this stand-in reports a later Excel and has none.</summary>
        public Microsoft.Office.Core.CommandBars CommandBars
        {
            get { throw new NotSupportedException("The Excel stand-in has no Excel 2003 command bars (it reports version " + version + ")."); }
        }

        public Microsoft.Office.Core.FileDialog get_FileDialog(Microsoft.Office.Core.MsoFileDialogType fileDialogType)
        {
            if (fileDialogType != Microsoft.Office.Core.MsoFileDialogType.msoFileDialogSaveAs)
                throw new COMException("Invalid procedure call or argument", unchecked((int)0x800A0005));
            return new StandInFileDialog(this);
        }

        public AddIns AddIns { get { return addIns; } }

        /// <summary>Closes every workbook without saving and asks the host to close.</summary>
        public void Quit()
        {
            lock (SyncRoot)
            {
                Books.Clear();
                activeBook = null;
            }
            var handler = QuitRequested;
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}

namespace ExcelStandIn
{
    using Microsoft.Office.Interop.Excel;

    public sealed class BookWindow : Window
    {
        readonly ApplicationClass app; readonly Book book;
        internal BookWindow(ApplicationClass a, Book b) { app = a; book = b; }
        string caption;
        public dynamic Caption { get { return caption ?? book.BookName; } set { caption = Convert.ToString(value); } }
        public bool FreezePanes
        {
            get { return book.Active != null && book.Active.FreezePanes; }
            set { if (book.Active != null) book.Active.FreezePanes = value; }
        }
    }

    public sealed class ThreadSettings : MultiThreadedCalculation
    {
        public int ThreadCount { get; set; } = Environment.ProcessorCount;
    }

    /// <summary>Application.RTD: ThrottleInterval is the least time (ms) between two refreshes of RTD cells; the host reads it.</summary>
    public sealed class RtdSettings : RTD
    {
        public int ThrottleInterval { get; set; } = 2000;
    }

    public sealed class AddInList : AddIns
    {
        internal readonly List<AddInFile> Items = new List<AddInFile>();

        public int Count { get { return Items.Count; } }

        public AddIn this[object Index]
        {
            get
            {
                AddInFile a = Index is string
                    ? Items.FirstOrDefault(x => string.Equals(x.Name, (string)Index, StringComparison.OrdinalIgnoreCase)
                        || string.Equals(System.IO.Path.GetFileNameWithoutExtension(x.Name), (string)Index, StringComparison.OrdinalIgnoreCase))
                    : Convert.ToInt32(Index) >= 1 && Convert.ToInt32(Index) <= Items.Count ? Items[Convert.ToInt32(Index) - 1] : null;
                if (a == null) throw new COMException("Unable to get the Item property of the AddIns class", unchecked((int)0x800A03EC));
                return a;
            }
        }

        /// <summary>Makes an add-in file known (not yet installed); the same file again gives the same add-in.</summary>
        public AddIn Add(string Filename, object CopyFile)
        {
            string full = System.IO.Path.GetFullPath(Filename);
            AddInFile a = Items.FirstOrDefault(x => string.Equals(x.FullName, full, StringComparison.OrdinalIgnoreCase));
            if (a != null) return a;
            if (!System.IO.File.Exists(full)) throw new COMException("Add method of AddIns class failed", unchecked((int)0x800A03EC));
            a = new AddInFile { FullName = full };
            Items.Add(a);
            return a;
        }
    }

    /// <summary>A known add-in file; Installed says whether it is loaded. The stand-in cannot run VBA: what the add-in
    /// file would provide comes from the host's FunctionHandler and MacroHandler.</summary>
    public sealed class AddInFile : AddIn
    {
        internal string FullName;
        public string Name { get { return System.IO.Path.GetFileName(FullName); } }
        public bool Installed { get; set; }
    }
}
