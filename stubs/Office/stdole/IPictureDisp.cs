// Stand-in for stdole, written from the first commit's callers: they only hold and pass IPictureDisp values
// (menu icons converted by AxHost for the Excel 2003 command bars).
using System.Runtime.InteropServices;

namespace stdole
{
    /// <summary>An OLE picture as command-bar buttons take it.</summary>
    [ComImport, Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IPictureDisp
    {
    }
}
