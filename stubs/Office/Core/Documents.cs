// Stand-in for office.dll (Microsoft.Office.Core), written from the first commit's callers: the file dialog that
// Application.FileDialog hands out, a workbook's custom document properties and the drawing line format of a
// chart series.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoFileDialogType
    {
        msoFileDialogSaveAs = 2
    }

    /// <summary>Excel's own Save As dialog: Show lets the user pick a file name, Execute saves there.</summary>
    [ComImport, Guid("000C0362-0000-0000-C000-000000000046")]
    public interface FileDialog
    {
        int FilterIndex { get; set; }
        string InitialFileName { get; set; }
        FileDialogSelectedItems SelectedItems { get; }
        int Show();
        void Execute();
    }

    /// <summary>The paths picked in a FileDialog (1-based).</summary>
    [ComImport, Guid("000C0363-0000-0000-C000-000000000046")]
    public interface FileDialogSelectedItems
    {
        int Count { get; }
        string Item(int Index);
    }

    public enum MsoDocProperties
    {
        msoPropertyTypeString = 4
    }

    /// <summary>A workbook's custom document properties, found by name or 1-based index.</summary>
    [ComImport, Guid("2DF8D04D-5BFA-101B-BDE5-00AA0044DE52")]
    public interface DocumentProperties : IEnumerable
    {
        DocumentProperty this[object Index] { get; }
        DocumentProperty Add(string Name, bool LinkToContent, object Type = null, object Value = null, object LinkSource = null);
    }

    [ComImport, Guid("2DF8D04E-5BFA-101B-BDE5-00AA0044DE52")]
    public interface DocumentProperty
    {
        string Name { get; set; }
        object Value { get; set; }
    }

    /// <summary>The line of a drawn shape (a chart series' line through ChartFormat.Line).</summary>
    [ComImport, Guid("000C0317-0000-0000-C000-000000000046")]
    public interface LineFormat
    {
        float Weight { get; set; }
    }
}
