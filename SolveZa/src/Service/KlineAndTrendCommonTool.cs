#region

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using LorreNor;

#endregion

namespace SolveZa.Service
{
    /// <summary>
    ///     走势、K线画图的工具类
    /// </summary>
    public class KlineAndTrendCommonTool
    {
        public static int CombineKlineDataDate(OneKLineDataRec data)
        {
            return CombineDate(data.Year, data.Month, data.Day);
        }

        public static int CombineDate(int year, int month, int day)
        {
            // Packs a date into one sortable integer, e.g. 2023, 5, 7 gives 20230507; the second
            // plus is a unary plus and changes nothing.
            return year * 10000 + month * 100 + +day;
        }

        public static int CombineKlineDataTime(OneKLineDataRec data)
        {
            return CombineTIme(data.Hour, data.Minute, data.Second);
        }

        public static int CombineTIme(int hour, int minute, int second)
        {
            // Same packing for time, e.g. 9:30:05 gives 93005; the hour is not zero-padded.
            return hour * 10000 + minute * 100 + second;
        }

        public static void SetCursor(Bitmap cursor, Point hotPoint, Control parent)
        {
            var hotx = hotPoint.X; //热点的水平位置 
            var hoty = hotPoint.Y; //热点的垂直位置
            // The bitmap is enlarged and the image offset so that the hot point lands at the
            // centre of the new bitmap, where the cursor hotspot sits. For a 16x16 image with hot
            // point (4,4) the canvas is 32x32 and the image is drawn at (12,12).
            var newmap = new Bitmap(cursor.Width*2, cursor.Height*2);
            var graphic = Graphics.FromImage(newmap);
            // A fully transparent fill keeps the added margin invisible around the cursor.
            graphic.Clear(Color.FromArgb(0, 0, 0, 0));
            graphic.DrawImage(cursor, cursor.Width - hotx, cursor.Height - hoty, cursor.Width, cursor.Height);
            parent.Cursor = new Cursor(newmap.GetHicon());
            graphic.Dispose();
            newmap.Dispose();
        }
    }
}
