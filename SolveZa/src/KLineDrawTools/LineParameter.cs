/*
 * Holds the data for a drawn line shape: PointerParameter is one point placed by date and time on
 * the horizontal axis and by price on the vertical axis, and LineShape holds a tool type, a
 * colour, a dash style and a width along with its list of such points.
 */
#region

using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

#endregion

namespace SolveZa.KLineDrawTools
{
    public struct PointerParameter
    {
        public int Date; //横坐标参数--点的日期
        public int Time; //横坐标参数--点的时间
        public float Price; //纵坐标--点所对应的价格

        public PointerParameter(int date, int time, float price)
        {
            Date = date;
            Time = time;
            Price = price;
        }
    }

    public class LineShape
    {
        public ToolType LineShapeType;
        public Color Color;
        public DashStyle DashStyle;
        public int Width;
        public List<PointerParameter> Pointers;

        public LineShape(ToolType lineShapeType, Color color, DashStyle dashStyle, int width)
        {
            LineShapeType = lineShapeType;
            Color = color;
            DashStyle = dashStyle;
            Width = width;
            // The point list starts empty, with zero capacity.
            Pointers = new List<PointerParameter>(0);
        }
    }
}
