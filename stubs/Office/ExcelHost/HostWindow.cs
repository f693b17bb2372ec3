// Stand-in for Excel's main window: the add-in's ribbon on top, a formula bar, a grid of the active sheet (virtual:
// each visible cell is read from the in-memory workbook), task panes docked beside it, sheet tabs and a status bar.
// Typing into a cell or the formula bar enters a value or a formula, as in Excel.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ExcelStandIn;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public sealed class HostWindow : Form
    {
        readonly ApplicationClass app;
        internal readonly TabControl RibbonTabs = new TabControl { Dock = DockStyle.Top, Height = 128 };
        readonly Panel formulaBar = new Panel { Dock = DockStyle.Top, Height = 26 };
        readonly TextBox address = new TextBox { Dock = DockStyle.Left, Width = 80, ReadOnly = true };
        readonly TextBox formula = new TextBox { Dock = DockStyle.Fill };
        readonly ComboBox books = new ComboBox { Dock = DockStyle.Right, Width = 180, DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly DataGridView Grid = new DataGridView { Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };
        readonly Panel left = new Panel { Dock = DockStyle.Left, Visible = false, Width = 300 };
        readonly Panel right = new Panel { Dock = DockStyle.Right, Visible = false, Width = 300 };
        readonly ToolStrip sheetTabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        readonly StatusStrip status = new StatusStrip();
        readonly ToolStripStatusLabel statusText = new ToolStripStatusLabel { Spring = true, TextAlign = ContentAlignment.MiddleLeft };
        readonly Timer refresh = new Timer { Interval = 700 };
        string message = "就绪";
        string shownTabs;
        Workbook shownBook;

        public HostWindow(ApplicationClass app)
        {
            this.app = app;
            Text = "Excel (stand-in)";
            Size = new Size(1260, 780);
            StartPosition = FormStartPosition.CenterScreen;
            Grid.RowHeadersWidth = 56;
            Grid.ColumnCount = 26;
            Grid.RowCount = 200;
            for (int c = 0; c < Grid.ColumnCount; c++) { Grid.Columns[c].HeaderText = ColumnName(c + 1); Grid.Columns[c].SortMode = DataGridViewColumnSortMode.NotSortable; Grid.Columns[c].Width = 90; }
            Grid.CellValueNeeded += Grid_CellValueNeeded;
            Grid.CellValuePushed += Grid_CellValuePushed;
            Grid.CellEnter += delegate { SelectCell(); };
            Grid.RowPostPaint += (s, e) => TextRenderer.DrawText(e.Graphics, (e.RowIndex + 1).ToString(), Grid.Font,
                new System.Drawing.Rectangle(e.RowBounds.Left, e.RowBounds.Top, Grid.RowHeadersWidth - 4, e.RowBounds.Height), Color.DimGray, TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
            formula.KeyDown += Formula_KeyDown;
            books.SelectedIndexChanged += delegate
            {
                var b = books.SelectedItem as Workbook;
                if (b != null && b != app.ActiveWorkbook) { b.Activate(); RefreshView(); }
            };
            formulaBar.Controls.Add(formula);
            formulaBar.Controls.Add(books);
            formulaBar.Controls.Add(address);
            status.Items.Add(statusText);
            Controls.Add(Grid);
            Controls.Add(left);
            Controls.Add(right);
            Controls.Add(formulaBar);
            Controls.Add(RibbonTabs);
            Controls.Add(sheetTabs);
            Controls.Add(status);
            refresh.Tick += delegate { RefreshView(); };
            refresh.Start();
            FormClosed += delegate { refresh.Stop(); refresh.Dispose(); };
        }

        internal static string ColumnName(int c)
        {
            string s = "";
            for (; c > 0; c = (c - 1) / 26) s = (char)('A' + (c - 1) % 26) + s;
            return s;
        }

        Worksheet ActiveSheet
        {
            get
            {
                Workbook b = app.ActiveWorkbook;
                return b == null ? null : b.ActiveSheet as Worksheet;
            }
        }

        Range CellAt(int row, int col)
        {
            Worksheet s = ActiveSheet;
            return s == null ? null : (Range)s.Cells[row + 1, col + 1];
        }

        /// <summary>The text a cell shows (its value through its number format).</summary>
        internal static string CellText(Range cell)
        {
            object v = cell.Value2;
            if (v is int)
            {
                ExcelError e = ExcelError.FromCode((int)v);
                if (e != null) return e.Text;
            }
            return Values.Display(v, Convert.ToString(cell.NumberFormat));
        }

        void Grid_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            try
            {
                Range r = CellAt(e.RowIndex, e.ColumnIndex);
                bool editing = Grid.IsCurrentCellInEditMode && Grid.CurrentCell.RowIndex == e.RowIndex && Grid.CurrentCell.ColumnIndex == e.ColumnIndex;
                e.Value = r == null ? "" : editing ? Convert.ToString(r.Formula) : CellText(r); // the in-cell editor shows the formula, as in Excel
            }
            catch (Exception ex) { e.Value = "#ERR " + ex.Message; }
        }

        void Grid_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            Range r = CellAt(e.RowIndex, e.ColumnIndex);
            if (r != null) Enter(r, Convert.ToString(e.Value));
        }

        /// <summary>Enters typed text into a cell as Excel does: "=..." a formula, a number a number, else text.</summary>
        internal void Enter(Range r, string text)
        {
            try
            {
                double d;
                if (string.IsNullOrEmpty(text)) r.Clear();
                else if (text.StartsWith("=")) r.Formula = text;
                else if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) r.Value2 = d;
                else r.Value2 = text;
            }
            catch (Exception ex) { ShowMessage(ex.Message); }
            Grid.Invalidate();
            SelectCell();
        }

        void Formula_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.Enter || Grid.CurrentCell == null) return;
            e.SuppressKeyPress = true;
            Range r = CellAt(Grid.CurrentCell.RowIndex, Grid.CurrentCell.ColumnIndex);
            if (r != null) Enter(r, formula.Text);
        }

        /// <summary>The grid's current cell becomes Excel's active cell.</summary>
        void SelectCell()
        {
            if (Grid.CurrentCell == null) return;
            Range r = CellAt(Grid.CurrentCell.RowIndex, Grid.CurrentCell.ColumnIndex);
            if (r == null) return;
            r.Select();
            address.Text = ColumnName(Grid.CurrentCell.ColumnIndex + 1) + (Grid.CurrentCell.RowIndex + 1);
            if (!formula.Focused) formula.Text = Convert.ToString(r.Formula);
        }

        internal void ShowMessage(string text)
        {
            message = text;
            statusText.Text = text;
        }

        /// <summary>Follows what the add-in changed: workbooks, sheets, the active cell, the status bar and the cells.</summary>
        internal void RefreshView()
        {
            if (IsDisposed) return;
            var list = new List<Workbook>();
            foreach (Workbook b in app.Workbooks) list.Add(b);
            if (!list.SequenceEqual(books.Items.Cast<Workbook>()))
            {
                books.Items.Clear();
                books.Items.AddRange(list.ToArray());
            }
            if (app.ActiveWorkbook != null && books.SelectedItem != app.ActiveWorkbook) books.SelectedItem = app.ActiveWorkbook;
            Workbook book = app.ActiveWorkbook;
            string tabsNow = "";
            if (book != null)
                foreach (Worksheet s in book.Worksheets)
                    if (s.Visible == XlSheetVisibility.xlSheetVisible) tabsNow += s.Name + (ReferenceEquals(s, (object)book.ActiveSheet) ? "*" : "") + "|";
            if (tabsNow != shownTabs || book != shownBook)
            {
                shownTabs = tabsNow;
                shownBook = book;
                sheetTabs.Items.Clear();
                if (book != null)
                    foreach (Worksheet s in book.Worksheets)
                    {
                        if (s.Visible != XlSheetVisibility.xlSheetVisible) continue;
                        Worksheet sheet = s;
                        var tab = new ToolStripButton(s.Name) { Checked = ReferenceEquals(s, (object)book.ActiveSheet) };
                        tab.Click += delegate { sheet.Activate(); RefreshView(); };
                        sheetTabs.Items.Add(tab);
                    }
            }
            Worksheet active = ActiveSheet;
            if (active != null)
            {
                Range used = active.UsedRange;
                int rows = Math.Max(200, used.Row + used.Rows.Count + 20), cols = Math.Max(26, used.Column + used.Columns.Count + 5);
                if (Grid.RowCount < rows) Grid.RowCount = rows;
                while (Grid.ColumnCount < cols)
                {
                    int i = Grid.Columns.Add(ColumnName(Grid.ColumnCount + 1), ColumnName(Grid.ColumnCount + 1));
                    Grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable; Grid.Columns[i].Width = 90;
                }
                Range cell = app.ActiveCell;
                if (cell != null && Grid.CurrentCell != null && (cell.Row != Grid.CurrentCell.RowIndex + 1 || cell.Column != Grid.CurrentCell.ColumnIndex + 1)
                    && !Grid.IsCurrentCellInEditMode && cell.Row <= Grid.RowCount && cell.Column <= Grid.ColumnCount)
                    Grid.CurrentCell = Grid[cell.Column - 1, cell.Row - 1];
            }
            object bar = app.StatusBar;
            statusText.Text = bar is string ? (string)bar : message;
            Grid.Invalidate();
        }

        /// <summary>Shows or hides a task pane beside the grid.</summary>
        internal void ShowPane(TaskPane pane, bool show)
        {
            if (InvokeRequired) { Invoke((MethodInvoker)delegate { ShowPane(pane, show); }); return; }
            left.Controls.Remove(pane.Frame);
            right.Controls.Remove(pane.Frame);
            if (show)
            {
                Panel side = pane.DockPosition == Microsoft.Office.Core.MsoCTPDockPosition.msoCTPDockPositionLeft ? left : right;
                pane.Frame.Dock = DockStyle.Fill;
                side.Width = Math.Max(pane.Width, 200);
                // the pane takes its full size before its content's windows are made: mono sets an anchored child's
                // distances to its parent's edges from the sizes it has then
                side.Visible = true;
                pane.Frame.Size = side.ClientSize;
                side.Controls.Add(pane.Frame);
                pane.Frame.BringToFront();
            }
            left.Visible = left.Controls.Count > 0;
            right.Visible = right.Controls.Count > 0;
        }

        /// <summary>The task panes shown now (titles).</summary>
        public IEnumerable<string> ShownPanes
        {
            get { return left.Controls.Cast<Control>().Concat(right.Controls.Cast<Control>()).Select(c => c.Controls[1].Controls[0].Text); }
        }
    }
}
