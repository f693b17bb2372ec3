/*
 * Holds a rectangle as four integer edges (left, top, right and bottom), which the constructor
 * sets together.
 */
namespace RenreLin.UI.Forms
{
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int _left, int _top, int _right, int _bottom)
        {
            Left = _left;
            Top = _top;
            Right = _right;
            Bottom = _bottom;
        }
    }
}
