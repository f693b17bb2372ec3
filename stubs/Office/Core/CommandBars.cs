// Stand-in for office.dll (Microsoft.Office.Core), written from the first commit's callers: the Excel 2003 menu
// and toolbar types, declared only so that the add-in's version-11 code compiles. The Excel stand-in reports a
// later version, so the add-in builds its ribbon instead and never asks for command bars.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    public enum MsoControlType
    {
        msoControlButton = 1,
        msoControlPopup = 10
    }

    public enum MsoBarPosition
    {
        msoBarTop = 1
    }

    [ComImport, Guid("000C0302-0000-0000-C000-000000000046")]
    public interface CommandBars
    {
        CommandBar this[object Index] { get; }
        CommandBar ActiveMenuBar { get; }
        CommandBar Add(object Name = null, object Position = null, object MenuBar = null, object Temporary = null);
    }

    [ComImport, Guid("000C0304-0000-0000-C000-000000000046")]
    public interface CommandBar
    {
        CommandBarControls Controls { get; }
        bool Visible { get; set; }
        CommandBarControl FindControl(object Type = null, object Id = null, object Tag = null, object Visible = null, object Recursive = null);
        void Delete();
    }

    [ComImport, Guid("000C0306-0000-0000-C000-000000000046")]
    public interface CommandBarControls : IEnumerable
    {
        CommandBarControl this[object Index] { get; }
        int Count { get; }
        CommandBarControl Add(object Type = null, object Id = null, object Parameter = null, object Before = null, object Temporary = null);
    }

    [ComImport, Guid("000C0308-0000-0000-C000-000000000046")]
    public interface CommandBarControl
    {
        string Caption { get; set; }
        string Tag { get; set; }
        bool BeginGroup { get; set; }
        void Delete(object Temporary = null);
    }

    // Click and Mask are what the designer's command_Click handler and its mask icons are for; the helper that would
    // create the buttons (AddCommandButton) is missing from both copies of the add-in.
    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    [ComImport, Guid("000C030E-0000-0000-C000-000000000046")]
    public interface CommandBarButton : CommandBarControl
    {
        stdole.IPictureDisp Picture { get; set; }
        stdole.IPictureDisp Mask { get; set; }
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    [ComImport, Guid("000C030A-0000-0000-C000-000000000046")]
    public interface CommandBarPopup : CommandBarControl
    {
        CommandBarControls Controls { get; }
    }
}
