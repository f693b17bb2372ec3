/*
 * Cuts one icon out of the ExcelMenuIcon resource by drawing the rectangle at point, of size
 * sizable, into a new bitmap of that size. For example, point (16,0) with size 16×16 copies pixels
 * x 16–31, y 0–15.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TalvaTix.RibbonUtilities
{
    class ImageHelper
    {
        public static Image GetImage(string name, Point point, Size sizable, string ns)
        {
            Image result = null;
            Image image = TalvaTix.Properties.Resources.ExcelMenuIcon;
            Bitmap b1 = new Bitmap(sizable.Width, sizable.Height);
            Graphics g = Graphics.FromImage(b1);
            try
            {
                g.DrawImage(image, new Rectangle(new Point(0, 0), sizable), new Rectangle(point, sizable), GraphicsUnit.Pixel);
                // The full-size thumbnail is a separate image, so it survives b1 being disposed in
                // finally; on any error the method logs and returns null.
                result = b1.GetThumbnailImage(b1.Width, b1.Height, null, new IntPtr());
            }
            catch (Exception e)
            {
                GalraNix.Helper.LogHelper.Error(e);
                result = null;
            }
            finally
            {
                b1.Dispose();
            }
            return result;
        }
    }
}
