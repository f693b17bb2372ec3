/*
 * Carries the clicked host control's ID, the collapse direction and its current state to
 * WinformCollapsingHandler subscribers.
 */
namespace GalraNix.Globals
{
    public struct WinformCollapsingEventArgs
    {
        // 宿主控件：选区或者自定义控件
	    public string ActiveControlID;
        public GalraNix.Globals.Direct CollapsingDirection;
        public GalraNix.Globals.ContractionState ClickedHostCurrentState;
    }

    public delegate void WinformCollapsingHandler(WinformCollapsingEventArgs collArgs);
}
