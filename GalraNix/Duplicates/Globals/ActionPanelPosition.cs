/*
 * Four panel positions, explicitly numbered: Top 0, Left 1, Right 2, Bottom 3.
 */
namespace GalraNix.Globals
{
    public enum ActionPanelPosition
    {
        Top = 0,
        Left = 1,
        Right = 2,
        Bottom = 3
    }

}
