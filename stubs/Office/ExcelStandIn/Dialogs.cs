// Stand-in for Excel, written from the first commit's callers: Excel's own dialogs the add-in opens —
// Application.InputBox (Type 8 picks a range by its address) and Application.FileDialog (Save As / Open).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;

namespace ExcelStandIn
{
    static class Dialogs
    {
        /// <summary>Asks for a value; type 1 number, 2 text, 4 boolean, 8 a range (typed as an address). Cancel gives false.</summary>
        public static object InputBox(ApplicationClass app, string prompt, string title, string initial, int type)
        {
            if ((type & 8) != 0 && initial == null)
            {
                var sel = app.Selection as CellRange;
                if (sel != null) initial = sel.get_Address(true, true, XlReferenceStyle.xlA1, Type.Missing, Type.Missing);
            }
            while (true)
            {
                string text = Ask(prompt, title, initial ?? "");
                if (text == null) return false;
                try
                {
                    if ((type & 8) != 0) return app.get_Range(text.TrimStart('='), Type.Missing);
                    if ((type & 1) != 0) return double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
                    if ((type & 4) != 0) return bool.Parse(text);
                    return text;
                }
                catch (Exception ex) when (ex is COMException || ex is FormatException)
                {
                    MessageBox.Show((type & 8) != 0 ? "The reference you typed isn't valid." : "Number or value not valid.", title);
                    initial = text;
                }
            }
        }

        static string Ask(string prompt, string title, string initial)
        {
            using (var form = new Form { Text = title, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterScreen,
                ClientSize = new Size(360, 110), MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var label = new Label { Text = prompt, Location = new Point(10, 10), Size = new Size(340, 20) };
                var box = new TextBox { Text = initial, Location = new Point(10, 35), Size = new Size(340, 20) };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(194, 72), Size = new Size(75, 25) };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(275, 72), Size = new Size(75, 25) };
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.AcceptButton = ok; form.CancelButton = cancel;
                return form.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }
    }

    /// <summary>Application.FileDialog(msoFileDialogSaveAs): Show lets the user pick a file, Execute then saves the active workbook there.</summary>
    public sealed class StandInFileDialog : Microsoft.Office.Core.FileDialog
    {
        readonly ApplicationClass app;
        readonly PickedFiles picked = new PickedFiles();

        internal StandInFileDialog(ApplicationClass a)
        {
            app = a;
            FilterIndex = 1;
            InitialFileName = "";
        }

        public int FilterIndex { get; set; }
        public string InitialFileName { get; set; }
        public FileDialogSelectedItems SelectedItems { get { return picked; } }

        public int Show()
        {
            using (var d = new SaveFileDialog())
            {
                d.Filter = "Excel Workbook (*.xlsx)|*.xlsx|Excel 97-2003 Workbook (*.xls)|*.xls|All files (*.*)|*.*";
                d.FilterIndex = FilterIndex;
                d.FileName = InitialFileName;
                picked.Paths.Clear();
                if (d.ShowDialog() != DialogResult.OK) return 0;
                picked.Paths.Add(d.FileName);
                return -1;
            }
        }

        public void Execute()
        {
            if (picked.Paths.Count == 0) return;
            var book = app.ActiveWorkbook as Book;
            if (book == null) throw new COMException("Execute method of FileDialog object failed", unchecked((int)0x800A03EC));
            book.SaveAs(picked.Paths[0]);
        }
    }

    public sealed class PickedFiles : FileDialogSelectedItems
    {
        internal readonly List<string> Paths = new List<string>();
        public int Count { get { return Paths.Count; } }
        public string Item(int Index)
        {
            if (Index < 1 || Index > Paths.Count) throw new COMException("Invalid procedure call or argument", unchecked((int)0x800A0005));
            return Paths[Index - 1];
        }
    }
}
