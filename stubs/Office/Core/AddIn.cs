// Stand-in for office.dll (Microsoft.Office.Core), written from the first commit's callers: the add-in object the
// host passes to OnConnection, the ribbon contract and the custom task panes.
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>The host's record of a loaded COM add-in; Object is what VBA gets from COMAddIns(progId).Object.</summary>
    [ComImport, Guid("000C033A-0000-0000-C000-000000000046")]
    public interface COMAddIn
    {
        object Object { get; set; }
    }

    /// <summary>Implemented by the add-in: the host asks it for its ribbon XML.</summary>
    [ComImport, Guid("000C0396-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    /// <summary>Handed to the ribbon's onLoad callback; lets the add-in have its controls' callbacks asked again.</summary>
    [ComImport, Guid("000C03A7-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRibbonUI
    {
        void InvalidateControl(string ControlID);
    }

    /// <summary>The ribbon control a callback is made for.</summary>
    [ComImport, Guid("000C0395-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IRibbonControl
    {
        string Id { get; }
    }

    /// <summary>Implemented by the add-in: the host hands it the factory that makes task panes.</summary>
    [ComImport, Guid("000C033E-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICustomTaskPaneConsumer
    {
        void CTPFactoryAvailable(ICTPFactory CTPFactoryInst);
    }

    /// <summary>Makes a task pane holding a new instance of the control registered under CTPAxID (a ProgId).</summary>
    [ComImport, Guid("000C033D-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICTPFactory
    {
        CustomTaskPane CreateCTP(string CTPAxID, string CTPTitle, object CTPParentWindow = null);
    }

    /// <summary>A task pane docked beside the workbook window.</summary>
    [ComImport, Guid("000C033B-0000-0000-C000-000000000046")]
    public interface _CustomTaskPane
    {
        bool Visible { get; set; }
        object ContentControl { get; }
        int Width { get; set; }
        MsoCTPDockPosition DockPosition { get; set; }
        void Delete();
    }

    [ComImport, Guid("000C033B-0000-0000-C000-000000000046")]
    public interface CustomTaskPane : _CustomTaskPane
    {
    }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0,
        msoCTPDockPositionRight = 2
    }
}
