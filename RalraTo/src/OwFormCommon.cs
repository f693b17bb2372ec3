/*
 * Helpers for custom-drawn WinForms UI build GraphicsPath outlines (a rounded rectangle, a
 * downward-pointing triangle), map a date to its Chinese weekday name, and crop a region out of an
 * image. Both image overloads copy a rectangle of the source into a new bitmap of the requested
 * size; one takes an already loaded image, the other loads from a file and logs failures.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Win32;

namespace RalraTo
{
    public class OwFormCommon
    {
        /// <summary>
        /// One StringFormat instance shared by every caller, so changing its properties changes it
        /// for all users.
        /// </summary>
        public static readonly StringFormat EmptyStringFormat = new StringFormat();

        /// <summary>
        /// Traces clockwise from the top-left corner; each corner arc sits in a square of side 2 ×
        /// cornerRadius, e.g. radius 5 on (0,0,100,50) puts the top-left arc in (0,0,10,10),
        /// starting at 180° and sweeping 90°.
        /// </summary>
        public static GraphicsPath GetRoundRectangle(int cornerRadius, RectangleF rect)
        {
            GraphicsPath path = new GraphicsPath();

            path.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);       // 画左上角的1/4圆弧
            path.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);   // 画上边界线
            path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);  // 画右上角的1/4圆弧
            path.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);       // 画右边界线
            
             path.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);   // 画右下角的1/4圆弧
            path.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);    // 画下边界线
            path.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);   // 画左下角的1/4圆弧
            path.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);        // 画左边界线
            // Joins the left edge back to the starting arc so the shape can be filled.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Tip is at (x, y) and the base is the horizontal segment at y − height spanning x ±
        /// width/2; e.g. x=10, y=20, width=8, height=6 gives tip (10,20) and base (14,14)–(6,14),
        /// which points down in screen coordinates.
        /// </summary>
        public static GraphicsPath GetInvertedTriangle(float x, float y, float width, float height)
        {
            GraphicsPath path = new GraphicsPath();

            path.AddLine(x, y, x + width / 2, y - height);      
            path.AddLine(x + width / 2, y - height, x - width / 2, y - height); 
            // Adds the third side from the base back to the tip.
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Returns an empty string for any value outside the seven named days.
        /// </summary>
        public static string GetWeek(DateTime date)
        {
            DayOfWeek dw = date.DayOfWeek;
            string week = string.Empty;
            switch (dw)
            {
                case DayOfWeek.Monday: week = ("星期一"); break;
                case DayOfWeek.Tuesday: week = ("星期二"); break;
                case DayOfWeek.Wednesday: week = ("星期三"); break;
                case DayOfWeek.Thursday: week = ("星期四"); break;
                case DayOfWeek.Friday: week = ("星期五"); break;
                case DayOfWeek.Saturday: week = ("星期六"); break;
                case DayOfWeek.Sunday: week = ("星期日"); break;
            }
            return week;
        }

        /// <summary>
        /// Copies the size-sized block starting at startPos into a new bitmap, then disposes the
        /// source, so callers must not use the passed image afterwards; returns null for a null
        /// image.
        /// </summary>
        public static Image GetImage(Image image, Point startPos, Size size)
        {
            if (image != null)
            {
                Image tmpImg = new Bitmap(size.Width, size.Height);
                Graphics tmpGraphics = Graphics.FromImage(tmpImg);
                tmpGraphics.DrawImage(image, new Rectangle(0, 0, size.Width, size.Height), new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
                tmpGraphics.Dispose();
                image.Dispose();
                return tmpImg;
            }
            return null;
        }

        /// <summary>
        /// Returns null when the file does not exist or loading or drawing throws; the exception
        /// message and stack trace are logged.
        /// </summary>
        public static Image GetImage(string path,Point startPos,Size size)
        {
            if (File.Exists(path))
            {
                try
                {
                    Image image = Image.FromFile(path);
                    if (image != null)
                    {
                        Image tmpImg = new Bitmap(size.Width, size.Height);
                        Graphics tmpGraphics = Graphics.FromImage(tmpImg);
                        tmpGraphics.DrawImage(image, new Rectangle(0, 0, size.Width, size.Height), new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
                        tmpGraphics.Dispose();
                        image.Dispose();
                        return tmpImg;
                    }
                    
                }
                catch (Exception ex)
                {
                    FileHelper.WriteLog("发生错误", ex.Message + "\r\n" + ex.StackTrace);
                }
            }
            return null;
        }

    }


}
