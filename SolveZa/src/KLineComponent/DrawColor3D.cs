/*
 * Draws one signed value per visible bar as a vertical column from a zero baseline: positive
 * values rise above it in one brush and negative ones hang below it in another. Only entries from
 * CurrentIndex through the next CurrentNumber are drawn. Each filled rectangle is also added to
 * QuoteDataStruPath, which is cleared at the start of each DrawQuote.
 */
using System;
using LorreNor;
using System.Windows.Forms;
using SolveZa.Service;
using System.Drawing;

namespace SolveZa.KLineComponent
{
    public class DrawColor3D : DrawBase
    {
        public DrawColor3D()
            : base()
        {
        }

        #region 图像数据
        /// <summary>
        /// 涨跌颜色块 非绘图板 使用
        /// </summary>
        public override void DrawQuote(Graphics graphics)
        {
            // Cleared first so the path holds only the rectangles of this pass.
            DrawData.QuoteDataStruPath.Reset();

            CalculateIndexDistince();

            DrawLine(graphics);

        }

        /// <summary>
        /// 绘制柱形线
        /// </summary>
        /// <param name="graph"></param>
        private void DrawLine(Graphics graph)
        {

            // The grandparent control must be a KLineContainer; any other type makes this cast
            // throw.
            ParentContainer = (KLineContainer)(ParentControl.ParentControl);
            // Nothing is drawn before a window is set, or when max equals min, which would make
            // the scale below divide by zero.
            if (ParentContainer.CurrentIndex < 0 || ParentControl.AllMaxQuota.Equals(ParentControl.AllMinQuota))
            {
                return;
            }

            int lineWidth = KLineBase.AdjustBarWidth(ParentContainer.BarWidth);

            // Pixels per unit: a height of 200, SufDivideRightHeight 0, max 10 and min -10 give 10
            // px per unit, which puts the zero baseline O_Y 100 px above the bottom.
            double perWidth = (ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight) / (ParentControl.AllMaxQuota - ParentControl.AllMinQuota);
            float coordY = ParentControl.DataArea.Y + ParentControl.DataArea.Height - ParentControl.SufDivideRightHeight;

            if (double.IsNaN(ParentControl.AllMinQuota) || double.IsNaN(perWidth))
            {
                return;
            }

            float O_Y = Convert.ToInt32(coordY - (0 - ParentControl.AllMinQuota) * perWidth);

            Brush aBr = null;

            RectangleF rc = new RectangleF(0, 0, 0, 0);
            for (int i = ParentContainer.CurrentIndex; i < ParentContainer.CurrentIndex + ParentContainer.CurrentNumber; i++)
            {
                // Skips indexes past the loaded data and infinite scales or values.
                if (DrawData.QuoteDataList.Count <= i || double.IsInfinity(perWidth) || float.IsInfinity(DrawData.QuoteDataList[i]))
                {
                    continue;
                }

                float value = DrawData.QuoteDataList[i];

                if (float.IsNaN(value))
                {
                    continue;
                }

                // Continuing the example, 5 maps 150 px above the bottom, giving a 50-px bar that
                // ends on the baseline; -3 maps 70 px up, giving a 30-px bar that starts at the
                // baseline.
                float Y = Convert.ToSingle(coordY - (value - ParentControl.AllMinQuota) * perWidth);
                float dHeight = Math.Abs(O_Y - Y);
                if (dHeight > 0 && dHeight < 1)//如果大于0小鱼1，很可能两者之间的差没有超过1，显示不了
                {
                    dHeight = 1;
                }
                // Columns are 1.5 bar widths apart, offset 1.25 bar widths from DataArea.X plus
                // half the adjusted line width, and floored to a whole pixel.
                int startX = Convert.ToInt32(Math.Floor(ParentControl.DataArea.X + (i - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f - 0 + (0.5) * lineWidth));

                if (value > 0)
                {
                    aBr = QuoteDrawService.BrushColorRedName;

                    // Positive bars run from the value down to the baseline.
                    rc.X = startX - lineWidth / 2f;
                    rc.Y = Y;
                    rc.Width = lineWidth;
                    rc.Height = dHeight;
                }
                else if (value < 0)
                {
                    aBr = QuoteDrawService.BrushColorDDXDown;

                    rc.X = startX - lineWidth / 2f;
                    // Negative bars start at the baseline and extend downward.
                    rc.Y = O_Y;
                    rc.Width = lineWidth;
                    rc.Height = dHeight;
                }
                if (aBr != null)
                {
                    graph.FillRectangle(aBr, rc);
                    DrawData.QuoteDataStruPath.AddRectangle(rc);
                }
            }
        }

        #endregion
    }
}
