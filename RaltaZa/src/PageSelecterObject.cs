/*
 * Holds one page label's text and its drawing rectangle.
 */
using System.Drawing;

namespace RaltaZa
{
    public class PageSelecterObject
    {
        // 页面的文字
        private string pageText;
        private Rectangle pageTextRegion;

        public string PageText
        {
            get { return pageText; }
            set { pageText = value; }
        }
        public Rectangle PageTextRegion
        {
            get { return pageTextRegion; }
            set { pageTextRegion = value; }
        }

        public Rectangle GetTextRegion()
        {
            // The rectangle moves 1 left and 3 up and gets 1 narrower: (10,20,50,15) becomes
            // (9,17,49,15).
            return new Rectangle(pageTextRegion.X - 1, pageTextRegion.Y - 3, pageTextRegion.Width - 1, pageTextRegion.Height);
        }
    }
}
