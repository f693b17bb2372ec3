/*
 * Base for the K-line chart panels: it splits the control into title, plotting, Y-axis and X-axis
 * rectangles, and draws a Y scale in one of three forms (linear, logarithmic, or percent from an
 * opening price). It also zooms and scrolls the bar window and runs indicator formulas through
 * native calls. Almost every method casts ParentControl to KLineContainer and reads or writes that
 * container's shared view state: BarWidth, CurrentIndex, CurrentNumber, CurrentOffset and KData.
 * The visible window always ends CurrentOffset bars before the end of KData and starts at
 * CurrentIndex. The tick count in _intervalSum persists between draws, so each scale draw starts
 * from the count the previous draw left.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using DalsaVexInd;
using EmQTCP;
using SolveZa.Base;
using System.Drawing.Imaging;
using DalsaVexDataIO;
using DalsaVexDataCore;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 所有K线组件的基类。
    /// </summary>
    public class KLineBase : QuoteChartBase
    {
        #region fields
        private bool _hasCoordinateY;                           // 是否显示Y轴。
        private bool _hasTitle;                                  // 是否显示标题区域。
        public bool NeedConvert;                              // 是否需要将指标值转换为以万、亿为单位，默认为否。
        private float _intervalYMax = 40;                       // 坐标值间隔于y轴的最大间隔
        private float _intervalYMin = 35;                       // 坐标值间隔于y轴的最小间隔
        private float _intervalCurrent;                         // 坐标值当前间隔
        /// <summary>
        /// Tick count for the linear and logarithmic scales. It starts at 15 and is never reset, so
        /// each draw nudges it up or down from its last value until the spacing fits the 35–40
        /// pixel band.
        /// </summary>
        private float _intervalSum = 15;                       // 坐标值总个数
        /// <summary>
        /// Backs Cross_Area, which KLineCross fills from its client rectangle and uses as the span
        /// of the crosshair lines.
        /// </summary>
        private Rectangle _crossArea;

        /// <summary>
        /// Backs Box_Area; ReviseEndPoint measures bar positions from its X.
        /// </summary>
        private Rectangle _boxArea;

        /// <summary>
        /// 画线区域
        /// </summary>
        public Rectangle DataArea;
        /// <summary>
        /// 标题区域
        /// </summary>
        public Rectangle TitleArea;
        /// <summary>
        /// Y轴区域
        /// </summary>
        public Rectangle CoordYArea;
        /// <summary>
        /// X轴区域
        /// </summary>
        public Rectangle CoordXArea;

        private List<float> _positionYList;
        /// <summary>
        /// Indicators shown by this panel. CalculateIndicatorData recomputes each one, and
        /// NumberConvert switches to the container's price format when the container's IndiKline is
        /// in this list.
        /// </summary>
        private List<DalsaVexInd.Indicator> _data;

        /// <summary>
        /// 父容器对象
        /// </summary>
        public QuoteControlBase ParentControl;

        /// <summary>
        /// 连接管理。
        /// </summary>
        protected ConnectManager Cm;

        /// <summary>
        /// 尺寸。
        /// </summary>
        public ApplySize Apply_Size;

        /// <summary>
        /// Pixels held back at the bottom of the Y area. DrawCoordinateY spreads its ticks over the
        /// height minus this value; when it is non-zero, that method draws no bottom line and does
        /// not lift the last label.
        /// </summary>
        private int _sufDivideRightHeight;

        #endregion // fields

        #region properties
        /// <summary>
        /// 标识该图形是否显示Y轴。
        /// </summary>
        public bool HasCoordinateY
        {
            get { return _hasCoordinateY; }
            set { _hasCoordinateY = value; }
        }

        /// <summary>
        /// 标识该图形是否显示标题区域。
        /// </summary>
        public bool HasTitle
        {
            get { return _hasTitle; }
            set { _hasTitle = value; }
        }

        /// <summary>
        /// 用于表示是否显示除权区域
        /// </summary>
        public int SufDivideRightHeight 
        {
            get { return _sufDivideRightHeight; }
            set { _sufDivideRightHeight = value; }
        }

        /// <summary>
        /// 游标画线区域
        /// </summary>
        public Rectangle Cross_Area
        {
            get { return _crossArea; }
            set { _crossArea = value; }
        }

        /// <summary>
        /// 定点分析画线区域
        /// </summary>
        public Rectangle Box_Area
        {
            get { return _boxArea; }
            set { _boxArea = value; }
        }

        /// <summary>
        /// Y轴区域的点位。
        /// </summary>
        public List<float> PositionYList
        {
            get { return _positionYList; }
            set { _positionYList = value; }
        }

        /// <summary>
        /// Indicator list of this panel; the getter and setter act on the same field that Dispose
        /// clears.
        /// </summary>
        public List<DalsaVexInd.Indicator> Data
        {
            get { return _data; }
            set { _data = value; }
        }

        #endregion // properties

        #region method

        /// <summary>
        /// 构造函数
        /// </summary>
        public KLineBase()
        {
            // Kept in the protected Cm field for subclasses; nothing in this class reads it.
            this.Cm = ConnectManager.CreateInstance();

            this.Apply_Size = new ApplySize();
            this.Apply_Size.Size = 0;

            // The constructor sets the same values as the field initializers, so each new panel
            // starts with 15 ticks and a 35–40 pixel spacing band.
            this._intervalYMax = 40f;
            this._intervalYMin = 35f;
            this._intervalSum = 15f;
            _positionYList = new List<float>(0);
        }

        /// <summary>
        /// 绘制横向分割线和纵坐标轴
        /// </summary>
        /// <param name="graph"></param>
        protected virtual void DrawLine(Graphics graph)
        {
            //绘制横向分割线。
            this.DrawSplitLine(graph);
            //绘制纵坐标轴
            this.DrawCoordYLine(graph);
        }

        /// <summary>
        /// 绘制刻度和文字。
        /// </summary>
        /// <param name="graph">画笔</param>
        /// <param name="max">坐标最大值</param>
        /// <param name="min">坐标最小值</param>
        protected void DrawCoordinateY(Graphics graph, double max, double min, bool convert)
        {
            #region 计算刻度数量
            // _intervalSum is a float, so this is float division. Example: height 600, nothing
            // reserved, 15 ticks gives a spacing of 40, which is already inside the band.
            this._intervalCurrent = (this.CoordYArea.Height - SufDivideRightHeight) / this._intervalSum;
            //防止除0操作
            if (this._intervalCurrent <= 0)
            {
                // Returns without drawing when the reserved bottom part takes up the whole Y area
                // or more.
                return;
            }

            // 调整下坐标数目
            while (this._intervalCurrent > this._intervalYMax)
            {
                _intervalSum++;
                this._intervalCurrent = (this.CoordYArea.Height - SufDivideRightHeight) / this._intervalSum;
            }

            // Removes ticks while the spacing is too narrow. Example: height 300 goes from 15
            // ticks (20 px) down to 8 (37.5 px). This loop runs last, so when no count fits, the
            // spacing ends above the band. Below 35 px total height the count reaches 0 (spacing
            // becomes infinite); the next call's first loop then climbs back up from 1.
            while (this._intervalCurrent < this._intervalYMin)
            {
                _intervalSum--;
                this._intervalCurrent = (this.CoordYArea.Height - SufDivideRightHeight) / this._intervalSum;
            }
            #endregion

            //Y轴x方向坐标
            float CoordinateX = CoordYArea.X;

            //计算每个刻度值的间隔
            double valueDifferent = (max - min) / this._intervalSum;

            // Bottom pixel row of the Y area. Both the zero-tick fallback line and the Y axis end
            // here.
            int baseLine = CoordYArea.Y + CoordYArea.Height;
            // Horizontal lines run from the plotting area across the Y-axis column to its right
            // edge.
            int dataRightPos = DataArea.X + DataArea.Width + CoordYArea.Width;
            //绘制Y轴刻度尺
            if (ParentControl is KLineContainer && (ParentControl as KLineContainer).HasCoordinateY == true)
            {
                // The axis starts OffsetHeight above the Y area, so it also runs beside the title
                // strip.
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, CoordYArea.Y - ((KLineContainer)ParentControl).OffsetHeight + 1), new PointF(CoordinateX, baseLine));
            }

            //启动坐标太小，导致后面无法画出坐标
            if (this._intervalSum <= 0)
            {
                // With no ticks left, only the bottom frame line is drawn.
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(DataArea.X + 1, baseLine), new PointF(dataRightPos, baseLine));
                return;
            }
            float stringLeft = DataArea.X + 1;

            float stringRight = DataArea.X + DataArea.Width;

            // Draws _intervalSum + 1 ticks from top to bottom, with values falling in equal steps.
            // Example: max 20, min 10, 10 ticks gives labels 20, 19, …, 10, with the last one at
            // min.
            for (int i = 0; i <= this._intervalSum; ++i)
            {
                //坐标纵坐标
                float CoordinateY = CoordYArea.Y + i * this._intervalCurrent ;
                //绘制刻度
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, CoordinateY), new PointF(CoordinateX + 10, CoordinateY));

                //绘制虚线
                graph.DrawLine(QuoteDrawService.PenTrendFrameDash, new PointF(stringLeft, CoordinateY), new PointF(stringRight, CoordinateY));

                //绘制文本
                double valueTemp = max - i * valueDifferent;
                string drawValue;
                if (convert == true)
                {
                    // The unit-converting branch of NumberConvert ignores the price format; the
                    // plain branch uses it.
                    drawValue = NumberConvert(valueTemp,true);
                }
                else
                {
                    drawValue = NumberConvert(valueTemp,false);
                }
                // The label box is one spacing tall and centred on the tick, so the text sits
                // level with its line.
                RectangleF drawRect = new RectangleF(CoordYArea.X + 10, CoordinateY - this._intervalCurrent / 2f +1, CoordYArea.Width - 10, this._intervalCurrent );
            
                //最后一个刻度绘制底部横线
                if (i == this._intervalSum && this.SufDivideRightHeight == 0)
                {
                    // Closes the bottom of the panel at the last tick. This happens only when no
                    // bottom area is reserved.
                    graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(DataArea.X + 1, CoordinateY), new PointF(dataRightPos, CoordinateY));
                    // The last label box is moved up by a quarter spacing so the text stays above
                    // the bottom line.
                    drawRect = new RectangleF(CoordYArea.X + 10, CoordinateY - this._intervalCurrent * 0.75f + 1, CoordYArea.Width - 10, this._intervalCurrent );
                }
                graph.DrawString(drawValue, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, drawRect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }

        // 绘制对数坐标尺
        protected void DrawCoordinateYLog(Graphics graph, double max, double min)
        {
            #region 计算刻度数量
            // Same tick-count fitting as the linear scale, over the full height; nothing is held
            // back for SufDivideRightHeight here.
            this._intervalCurrent = CoordYArea.Height / this._intervalSum;
            if (this._intervalCurrent <= 0)
            {
                return;
            }

            // 调整下坐标数目
            while (this._intervalCurrent > this._intervalYMax)
            {
                _intervalSum++;
                this._intervalCurrent = CoordYArea.Height / this._intervalSum;
            }

            while (this._intervalCurrent < this._intervalYMin)
            {
                _intervalSum--;
                this._intervalCurrent = CoordYArea.Height / this._intervalSum;
            }
            #endregion

            // Pixels per power of ten between min and max. This needs positive bounds that differ.
            // Example: max 100, min 10, height 400 gives 400 px per decade.
            float per = Convert.ToSingle(CoordYArea.Height / Math.Log10(max / min));
            //Y轴x方向坐标
            float CoordinateX = CoordYArea.X;

            //计算每个刻度值的间隔
            double valueDifferent = (max - min) / this._intervalSum;

            int baseLine = CoordYArea.Y + CoordYArea.Height;
            int dataRightPos = DataArea.X + DataArea.Width + CoordYArea.Width;
            //绘制Y轴刻度尺
            if (ParentControl is KLineContainer && (ParentControl as KLineContainer).HasCoordinateY == true)
            {
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, CoordYArea.Y - ((KLineContainer)ParentControl).OffsetHeight + 1), new PointF(CoordinateX, baseLine));
            }

            //启动坐标太小，导致后面无法画出坐标
            if (this._intervalSum <= 0)
            {
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(DataArea.X + 1, baseLine), new PointF(dataRightPos, baseLine));
                return;
            }
            float stringLeft = DataArea.X + 1;

            float stringRight = DataArea.X + DataArea.Width;

            for (int i = 0; i <= this._intervalSum; ++i)
            {
                // Label values still fall in equal steps, but each tick is placed at
                // log10(value/min)·per above the baseline. With the numbers above, 55 sits about
                // 296 px up; max lands on the top edge and min on the baseline.
                double valueTemp = max - i * valueDifferent;

                //绘制文本
                string drawValue;

                // Log labels always use the plain (unconverted) format.
                drawValue = NumberConvert(valueTemp,false);

                //坐标纵坐标
                float CoordinateY = Convert.ToSingle(baseLine - Math.Log10(valueTemp / min) * per);

                //绘制刻度
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, CoordinateY), new PointF(CoordinateX + 10, CoordinateY));

                //绘制虚线
                graph.DrawLine(QuoteDrawService.PenTrendFrameDash, new PointF(stringLeft, CoordinateY), new PointF(stringRight, CoordinateY));

                // Label boxes keep the linear spacing height even though log ticks are spaced
                // unevenly.
                RectangleF drawRect = new RectangleF(CoordYArea.X + 10, CoordinateY - this._intervalCurrent / 2f + 1, CoordYArea.Width - 10, this._intervalCurrent);

                //最后一个刻度绘制底部横线
                if (i == this._intervalSum)
                {
                    // The last tick's value is min, so this line falls on the baseline.
                    graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(DataArea.X + 1, CoordinateY), new PointF(dataRightPos, CoordinateY));
                    drawRect = new RectangleF(CoordYArea.X + 10, CoordinateY - this._intervalCurrent * 0.75f + 1, CoordYArea.Width - 10, this._intervalCurrent);
                }
                graph.DrawString(drawValue, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, drawRect, QuoteDrawService.StringFormat_VCenter_HRight);
            }
        }

        // 绘制百分比坐标尺
        protected void DrawCoordinateYPer(Graphics graph, double max, double min)
        {
            // Upper limit on the number of percent steps across the whole range.
            int count = 10;
            float eveLeft = 0;
            // 以开盘价为基准计算百分比，调整下坐标数目
            float open = ((KLineContainer)ParentControl).KData[((KLineContainer)ParentControl).CurrentIndex].Open;
            // Pixels per price unit on a linear mapping from min at the bottom to max at the top.
            double per = CoordYArea.Height / (max - min);
            float baseLine = CoordYArea.Y + CoordYArea.Height;
            // Y position of the opening price, where the 0% line goes.
            float baseLinePoint = Convert.ToSingle(baseLine - (open - min) * per);
            // Distance from the open to the top and to the bottom, as percentages of the open.
            double sumUp = (max - open) / open * 100;
            double sumDown = (open - min) / open * 100;
            int sum;
            // The step grows by 5 percentage points until the rounded number of steps is at most
            // 10. Example: max 12, min 9, open 10 gives 20% up and 10% down; a 5% step yields 6
            // steps, so 5% is used. The step is never below 5%.
            do
            {
                eveLeft += 5;
                sum = Convert.ToInt32((sumUp + sumDown) / eveLeft);
            } while (sum > count);
            #region 计算左侧刻度数量

            //Y轴x方向坐标
            float CoordinateX = CoordYArea.X;

            //计算坐标间隔
            float CoordAdd = open * (1 + eveLeft / 100);
            // Y position of open plus one step; its distance from the 0% line is the pixel height
            // of one step.
            float CoordAddPoint = Convert.ToSingle(baseLine - (CoordAdd - min) * per);
            // The mapping is linear, so every step above or below the open is the same number of
            // pixels.
            float eveHeight = Convert.ToSingle(baseLinePoint - CoordAddPoint);
            int index = 1;
            float stringLeft = DataArea.X + 1;
            float stringRight = DataArea.X + DataArea.Width;
            // 当间隔小于最大坐标数目
            RectangleF drawRect;
            // 画上部基线
            while (CoordAddPoint > CoordYArea.Y)
            {
                //绘制刻度
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, CoordAddPoint), new PointF(CoordinateX + 10, CoordAddPoint));

                //绘制虚线
                graph.DrawLine(QuoteDrawService.PenTrendFrameDash, new PointF(stringLeft, CoordAddPoint), new PointF(stringRight, CoordAddPoint));

                // Labels above the open read 5%, 10%, … (step times index), centred on their tick.
                drawRect = new RectangleF(CoordYArea.X + 10, CoordAddPoint - eveHeight / 2  + 1 , CoordYArea.Width - 10, eveHeight );
                graph.DrawString(Convert.ToString(index * eveLeft) + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, drawRect, QuoteDrawService.StringFormat_VCenter_HRight);
                index += 1;
                // Steps upward one eveHeight at a time; the loop stops once a tick would reach the
                // top of the Y area.
                CoordAddPoint = Convert.ToSingle(baseLinePoint - eveHeight * index);
            }
            // 画下部分刻度
            CoordAddPoint = Convert.ToSingle(baseLinePoint + eveHeight);
            // Restarts the step counter for the ticks below the open.
            index = 1;
            // Text height is measured once so labels near the bottom can be clamped inside the
            // area.
            float height = graph.MeasureString("%", QuoteFontManager.CurrentQuoteFont.FontArial9).Height;
            while (CoordAddPoint < baseLine)
            {
                //绘制刻度
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, CoordAddPoint), new PointF(CoordinateX + 10, CoordAddPoint));

                //绘制虚线
                graph.DrawLine(QuoteDrawService.PenTrendFrameDash, new PointF(stringLeft, CoordAddPoint), new PointF(stringRight, CoordAddPoint));

                drawRect = new RectangleF(CoordYArea.X + 10, CoordAddPoint - eveHeight / 2  + 1 , CoordYArea.Width - 10, eveHeight );
                // A label that would cross the baseline is pinned just above it instead of being
                // centred on its tick.
                if (CoordAddPoint + height / 2 + 1 > baseLine)
                {
                    drawRect = new RectangleF(CoordYArea.X + 10, baseLine - height - 1 , CoordYArea.Width - 10, height );
                }
                // Below-open labels get a minus sign and the falling colour.
                graph.DrawString("-" + index * eveLeft + "%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorDown, drawRect, QuoteDrawService.StringFormat_VCenter_HRight);
                index += 1;
                CoordAddPoint = Convert.ToSingle(baseLinePoint + eveHeight * index);
            }

            //横轴
            graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, baseLinePoint), new PointF(CoordinateX + 10, baseLinePoint));

            //绘制虚线
            graph.DrawLine(QuoteDrawService.PenTrendFrameDash, new PointF(stringLeft, baseLinePoint), new PointF(stringRight, baseLinePoint));
            drawRect = new RectangleF(CoordYArea.X + 10, baseLinePoint - eveHeight / 2 + 1 , CoordYArea.Width - 10, eveHeight );
            // The 0% label is clamped the same way when the open is close to the bottom.
            if (baseLinePoint + height / 2 + 1 > baseLine)
            {
                drawRect = new RectangleF(CoordYArea.X + 10, baseLine - height - 1 , CoordYArea.Width - 10, height );
            }
            // The 0% line and its label are drawn after both loops.
            graph.DrawString("0%", QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, drawRect, QuoteDrawService.StringFormat_VCenter_HRight);
            #endregion
            // The vertical axis is drawn last, over the tick marks.
            if (ParentControl is KLineContainer && (ParentControl as KLineContainer).HasCoordinateY == true)
            {
                //绘制Y轴刻度尺
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(CoordinateX, CoordYArea.Y - ((KLineContainer)ParentControl).OffsetHeight + 1), new PointF(CoordinateX, baseLine));
            }
            //绘制横向分割线。
            graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(DataArea.X + 1, baseLine), new PointF(DataArea.X + DataArea.Width + CoordYArea.Width, baseLine));

        }

        /// <summary>
        /// 画主图横轴线,线向左延伸CoordinateWidth距离
        /// </summary>
        /// <param name="graph"></param>
        private void DrawSplitLine(Graphics graph)
        {
            // The line starts one pixel right of the plotting area's left edge, matching the other
            // horizontal frame lines.
            float left = DataArea.X + 1;
            int height = CoordYArea.Y + CoordYArea.Height;                  //绘图区域高度划分
            int right = DataArea.X + DataArea.Width + CoordYArea.Width;
            ///绘制水平线。
            graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(left, height), new PointF(right, height));
        }

        /// <summary>
        /// 画纵轴线
        /// </summary>
        /// <param name="graph"></param>
        private void DrawCoordYLine(Graphics graph)
        {
            float left = CoordYArea.X;
            // Reaches up through the title strip; the +1 below keeps it off the top pixel row. The
            // cast runs before the type check below.
            int top = CoordYArea.Y - ((KLineContainer)ParentControl).OffsetHeight ;          //绘图区域高度划分
            int height = CoordYArea.Y + CoordYArea.Height;
            ///绘制纵轴线。
            if (ParentControl is KLineContainer && (ParentControl as KLineContainer).HasCoordinateY == true)
            {
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(left, top+1), new PointF(left, height));
            }
        }

        /// <summary>
        /// 将数值转换为以万亿为单位的数值并加上单位后的字符串表示
        /// </summary>
        /// <param name="value">需要转换的值</param>
        /// <param name="convert">是否需要转化</param>
        /// <returns>转换后的字符串</returns>
        protected string NumberConvert(Double value, bool convert)
        {
            string str;
            // Default two decimals; only the main K-line indicator switches to the container's
            // price format.
            string format = "F2";
            if (this.Data != null )
            {
                // Applies when this panel shows the container's IndiKline indicator.
                if (this.Data.Contains(((SolveZa.KLineComponent.KLineContainer)this.ParentControl).IndiKline))
                {
                    format = ((SolveZa.KLineComponent.KLineContainer)this.ParentControl).PriceFormat;
                }
            }


            if (convert)
            {
                // Thresholds are checked from largest to smallest, with a positive and a negative
                // bound each time, so the sign is kept.
                double numvalue = Convert.ToDouble(value);
                if (numvalue >= 10000000000 || numvalue <= -10000000000)
                {
                    // At 10 billion and above, whole units of 亿 (10^8). Example: 12,345,678,901
                    // becomes "123亿".
                    str = string.Format("{0:F0}亿", numvalue / 100000000);
                }
                else if (numvalue >= 100000000 || numvalue <= -100000000)
                {
                    // Between 10^8 and 10^10, two decimals in 亿. Example: 250,000,000 becomes
                    // "2.50亿".
                    str = string.Format("{0:F2}亿", numvalue / 100000000);
                }
                else if (numvalue >= 1000000 || numvalue <= -1000000)
                {
                    // Between 10^6 and 10^8, whole units of 万 (10^4). Example: 3,456,789 becomes
                    // "346万".
                    str = string.Format("{0:F0}万",numvalue/10000); //亿和万的计算单位
                }
                else if (numvalue >= 10000 || numvalue <= -10000)
                {
                    // Between 10^4 and 10^6, two decimals in 万. Example: 12,345 becomes "1.23万".
                    str = string.Format("{0:F2}万", numvalue / 10000); //亿和万的计算单位  ;
                }
                else if (numvalue.Equals(0))
                {
                    // Exact zero gets a fixed text; any other small value falls through to F2
                    // below.
                    str = "0.00";
                }
                else
                {
                    str = numvalue.ToString("F2");
                }
            }
            else
            {
                // Without conversion, the format chosen above is used: F2, or the container's
                // PriceFormat.
                str = value.ToString(format);
            }
            return str;
        }

        /// <summary>
        /// 将YYYYMMDD格式的日期转换为年"YYYY"
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        protected string YearConvert(int date)
        {
            // Integer division by 10000 removes the four month and day digits.
            int year = date / 10000;
            return year.ToString();
        }

        /// <summary>
        /// 将YYYYMMDD格式的日期转换为月"MM"
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        protected string MonthConvert(int date)
        {
            // Taking the value mod 10000 leaves MMDD; dividing by 100 leaves MM, padded to two
            // digits.
            int month = (date % 10000) / 100;
            return month.ToString("D2");
        }

        /// <summary>
        /// 将YYYYMMDD格式的日期转换为日"DD"
        /// </summary>
        /// <param name="date"></param>
        /// <returns></returns>
        protected string DayConvert(int date)
        {
            // The value mod 100 is DD; the mod 10000 step has no effect on the result.
            int day = ((date % 10000) % 100);
            return day.ToString("D2");
        }

        /// <summary>
        /// 计算周几
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <returns></returns>
        protected string CalWeek(int year, int month, int day)
        {
            // The DateTime constructor throws ArgumentOutOfRangeException for an impossible date,
            // such as month 13.
            DateTime dt = new DateTime(year, month, day);
            DayOfWeek date = dt.DayOfWeek;
            string week = "";
            // DayOfWeek numbers Sunday as 0 and Saturday as 6, so Sunday maps to 日 and the others
            // to 一 through 六. The default case cannot occur, so the empty string is never
            // returned.
            switch (Convert.ToInt32(date))
            {
                case 1:
                    week = "一";
                    break;
                case 2:
                    week = "二";
                    break;
                case 3:
                    week = "三";
                    break;
                case 4:
                    week = "四";
                    break;
                case 5:
                    week = "五";
                    break;
                case 6:
                    week = "六";
                    break;
                case 0:
                    week = "日";
                    break;
                default:
                    break;
            }

            return week;
        }

        /// <summary>
        /// 定点分析画框的时候，结束位置修正到K线点的处理
        /// </summary>
        /// <param name="end"></param>
        /// <returns></returns>
        protected Point ReviseEndPoint(Point end)
        {
            KLineContainer kparent = (KLineContainer)ParentControl;

            // Bars repeat every 1.5 × BarWidth after a BarWidth lead. Example: BarWidth 8,
            // Box_Area.X 0, end.X 47 gives 39 / 12 = 3.25, rounded to bar 3.
            int intIndex = Convert.ToInt32(( end.X - kparent.BarWidth - Box_Area.X) / ( 1.5 * kparent.BarWidth));// 判断应该处在第几条k线上面
            if (intIndex < 0)
            {
                intIndex = 0;
            }
            // Keeps the index on a visible bar.
            if (intIndex >= kparent.CurrentNumber)
            {
                intIndex = kparent.CurrentNumber - 1;
            }
            // Snaps X to the bar centre: the index × 1.5 × BarWidth plus 1.75 × BarWidth. In the
            // example that is 36 + 14 = 50. Only X is changed; Y is kept as given.
            Int32 x = Convert.ToInt32(Math.Floor(intIndex * 1.5 * kparent.BarWidth + 1.75 * kparent.BarWidth + Box_Area.X));
            // Stores the absolute KData index of the bar the box ends on, so the container can use
            // it beyond this view.
            kparent.BoxEndIndex = kparent.CurrentIndex + intIndex;
            return new Point(x, end.Y);
        }

        /// <summary>
        /// 将画线区域修正到标题区域以下
        /// </summary>
        /// <param name="rect">需要修正的区域</param>
        /// <returns>修正之后的区域</returns>
        protected Rectangle AdjustDataRect(Rectangle rect)
        {
            // The plotting area starts 2 pixels below the title strip (OffsetHeight), is narrowed
            // by the Y-axis column plus 2, and is shortened by the same vertical amount so that
            // its bottom edge stays in place.
            KLineContainer parent = (KLineContainer)ParentControl;
            // 底部距离要让出2个像素来画 X轴区域的基线
            return new Rectangle(rect.X, rect.Y + parent.OffsetHeight + 2, rect.Width - parent.CoordinateWidth - 2, rect.Height - parent.OffsetHeight - 2);
        }

        /// <summary>
        /// 将区域修正为标题区域
        /// </summary>
        /// <param name="rect">需要修正的区域</param>
        /// <returns>修正之后的区域</returns>
        protected Rectangle AdjustTitleRect(Rectangle rect)
        {
            KLineContainer parent = (KLineContainer)ParentControl;
            // The title strip is the top OffsetHeight pixels minus a 2-pixel margin, as wide as
            // the plotting area.
            return new Rectangle(rect.X, rect.Y + 2, rect.Width - parent.CoordinateWidth - 2, parent.OffsetHeight - 2);
        }

        /// <summary>
        /// 将区域修正为Y轴刻度尺区域
        /// </summary>
        /// <param name="rect">需要修正的区域</param>
        /// <returns>修正之后的区域</returns>
        protected Rectangle AdjustCoordYRect(Rectangle rect)
        {
            KLineContainer parent = (KLineContainer)ParentControl;
            // The Y-axis column is CoordinateWidth wide at the right of the client area and starts
            // under the title. Example: client width 800, CoordinateWidth 60 puts it at X 740.
            return new Rectangle(rect.X + ClientRectangle.Width - parent.CoordinateWidth, rect.Y +  parent.OffsetHeight  , parent.CoordinateWidth, rect.Height - parent.OffsetHeight );
        }

        /// <summary>
        /// 将区域修正为X轴刻度尺区域
        /// </summary>
        /// <param name="rect">需要修正的区域</param>
        /// <returns>修正之后的区域</returns>
        protected Rectangle AdjustCoordXRect(Rectangle rect)
        {
            KLineContainer parent = (KLineContainer)ParentControl;
            // The X-axis area keeps the full height and is only narrowed like the plotting area.
            return new Rectangle(rect.X, rect.Y, rect.Width - parent.CoordinateWidth - 2, rect.Height );
        }

        /// <summary>
        /// 加大K线
        /// </summary>
        public void WidenBarWidth()
        {
            KLineContainer kparent = (KLineContainer)ParentControl;
            // Each widening multiplies the bar width by 1.5, up to MaxBarWidth.
            kparent.BarWidth *= 1.5f;
            
            if (kparent.BarWidth > kparent.MaxBarWidth)
                kparent.BarWidth = kparent.MaxBarWidth;
            // A bar takes 1.5 × BarWidth; one bar is dropped as margin. Example: width 600 and bar
            // width 6 give round(66.7) − 1 = 66 bars.
            kparent.CurrentNumber = Convert.ToInt32(DataArea.Width / (kparent.BarWidth * 1.5)) - 1;
            // The window is counted back from the end of KData, so the last visible bar stays the
            // same while the window shrinks; the start is clamped at 0.
            kparent.CurrentIndex = kparent.KData.Count - kparent.CurrentNumber - kparent.CurrentOffset;
            if (kparent.CurrentIndex < 0)
                kparent.CurrentIndex = 0;
        }

        /// <summary>
        /// 缩小K线
        /// </summary>
        public void ThinBarWidth()
        {
            KLineContainer kparent = (KLineContainer)ParentControl;
            // Number of bars that fit at the current width, before any shrinking.
            int num = Convert.ToInt32(DataArea.Width / (kparent.BarWidth * 1.5)) - 1;

            // If more bars already fit than there are, the width is left alone and the view jumps
            // to the full data.
            if (kparent.KData.Count > 0 && num > kparent.KData.Count)           // 当前显示的K线数量大于拥有的K线数量时不再继续缩小。
            {
                kparent.CurrentIndex = 0;
                kparent.CurrentOffset = 0;
            }
            else
                if (kparent.KData.Count > 0 && num == kparent.KData.Count && kparent.HasData == false)               // 如果取到的数量和出来应该显示的数量一致则全部置为和数量一致。
            {
                kparent.CurrentNumber = kparent.KData.Count;
                kparent.CurrentIndex = 0;
                kparent.CurrentOffset = 0;
            }
            else
            {
                //缩小K线的操作会引起周期变化所以去掉周期变化标识
                kparent.FlagCodeChange = false;

                // Shrinks by the same factor of 1.5 that WidenBarWidth uses to grow.
                kparent.BarWidth /= 1.5f;
                if (kparent.BarWidth <= kparent.MaxBarWidth)
                    kparent.FlagCheckBarWidth = true;

                // Example: 100 bars, width 600, bar width 4 shrunk to 2.67 gives round(150) − 1 =
                // 149 bars. The start then comes out as −49, so it becomes 0; the offset −49
                // becomes 0, and CurrentNumber is cut to the 100 bars that exist.
                kparent.CurrentNumber = Convert.ToInt32(DataArea.Width / (kparent.BarWidth * 1.5)) - 1;
                kparent.CurrentIndex = kparent.KData.Count - kparent.CurrentNumber - kparent.CurrentOffset;
                if (kparent.CurrentIndex < 0)
                {
                    kparent.CurrentIndex = 0;
                    // When the window would start before the first bar, the offset from the end is
                    // raised instead, so the window begins at bar 0.
                    kparent.CurrentOffset = kparent.KData.Count - kparent.CurrentNumber;
                    if (kparent.CurrentOffset < 0)
                    {
                        kparent.CurrentOffset = 0;
                        kparent.CurrentNumber = kparent.KData.Count;
                    }
                }

            }

        }

        /// <summary>
        /// 获取组件图表。
        /// </summary>
        public override void SetChartData()
        {
           
        }

        public void SetChartAfterDivideData()
        {
            
        }


        protected void modifyData()
        {
            KLineContainer kparent = (KLineContainer)ParentControl;

            // Without data the window is left as it is.
            if (kparent.KData == null)
                return;

            // Caps the window at the available bars, but only when there are some; with an empty
            // KData, CurrentNumber keeps its value.
            if (kparent.CurrentNumber > kparent.KData.Count && kparent.KData.Count > 0)
                kparent.CurrentNumber = kparent.KData.Count;

            if (kparent.CurrentOffset < 0)
                kparent.CurrentOffset = 0;

            if (kparent.CurrentNumber < 0)
                kparent.CurrentNumber = 0;

            // Recomputes the start from the end of the data. Example: 50 bars, window 50, offset
            // 10 gives −10, so the start becomes 0 and the offset 0.
            kparent.CurrentIndex = kparent.KData.Count - kparent.CurrentOffset - kparent.CurrentNumber;
            if (kparent.CurrentIndex < 0)
            {
                kparent.CurrentIndex = 0;
                // Shifts the offset so the window still starts at bar 0 and spans CurrentNumber
                // bars.
                kparent.CurrentOffset = kparent.KData.Count - kparent.CurrentNumber;
            }

        }

        /// <summary>
        /// 动态读取公式的参数个数和参数的最大最小值
        /// </summary>
        /// <param name="indicator"></param>
        /// <param name="type"></param>
        public static void GetParaDataBy(DalsaVexInd.Indicator indicator, int type)
        {
            FormulaPara[] param;
            Formula forumulaData = new Formula();
            // Looks up the formula by type and indicator name; the result fills forumulaData in
            // place.
            DllImportHelper.GetDbFormulaByName(type, indicator.IndicatorName, ref forumulaData);
            // Turns the native parameter pointer into paracount managed entries.
            param = DllImportHelper.ConvertToArray<FormulaPara>(forumulaData.para, forumulaData.paracount);
            indicator.ParaData = param;
            indicator.ParaCount = forumulaData.paracount;
            // ParaData, ParaCount and Formula are set before the tip check, so they are filled
            // even when there are no tip names. CalcluateSingleIndicator later reads Formula.name.
            indicator.Formula = forumulaData;
            // Parameter tips come back as one ANSI string with one line per parameter.
            string s = Marshal.PtrToStringAnsi(forumulaData.paramtip);
            if (string.IsNullOrEmpty(s))
            {
                return;
            }
            // Splitting on both CR and LF and dropping empty entries gives one element per
            // non-blank line.
            string[] array = s.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            indicator.ParaTipName = new string[array.Length];
            for (int index = 1; index <= array.Length; index++)
            {
                int signIndex = array[index - 1].IndexOf('#');
                indicator.ParaTipName[index - 1] = array[index - 1].Substring(signIndex + index / 10 + 2);
            }
        }

        /// <summary>
        ///对 K 线柱状图的宽度进行调整使其在显示的时候能够均匀画出来
        /// </summary>
        /// <param name="tempBarWidth"></param>
        /// <returns></returns>
        public static int AdjustBarWidth(float tempBarWidth)
        {
            int currentBarWidth = 1;
            // Widths of 2 or less become 1 pixel.
            if (tempBarWidth > 2)
            {
                // Wider bars are floored and made even by dropping an odd pixel. Examples: 7.9
                // gives 6, 8.3 gives 8, 2.5 gives 2.
                if (Convert.ToInt32(Math.Floor(tempBarWidth)) % 2 == 1)
                {
                    currentBarWidth = Convert.ToInt32(Math.Floor(tempBarWidth)) - 1;
                }
                else
                {
                    currentBarWidth = Convert.ToInt32(Math.Floor(tempBarWidth));
                }
            }

            return currentBarWidth;
        }


        public override void Dispose()
        {
            // Drops references to the container, connection manager and lists before the base
            // disposal.
            ParentControl = null;
            Cm = null;
            _positionYList = null;
            _data = null;
            Data = null;
            Apply_Size = null ;

            base.Dispose();
        }
        

        /// <summary>
        /// 计算诸如均线，expma，boll线，量价分布等指标数据
        /// </summary>
        public void CalculateIndicatorData()
        {
           KLineContainer parent = null;
            
            // A parent that is not a KLineContainer leaves parent null, and then nothing is
            // computed.
            if (ParentControl is KLineContainer)
            {
                parent = (KLineContainer)ParentControl;         // 记录父容器
            }
            // Recomputes only when there are bars and an indicator list.
            if (parent != null && parent.KData != null && parent.KData.Count > 0 && Data != null)
            {
                foreach (DalsaVexInd.Indicator indicator in Data)
                {
                    //计算单个的指标并为其返回值赋值
                    CalcluateSingleIndicator(indicator);
                }
            }
        }
        /// <summary>
        /// 单独计算某个指标并为其QuoteData赋值
        /// </summary>
        /// <param name="indi"></param>
        protected void CalcluateSingleIndicator(DalsaVexInd.Indicator indi)
        {
            KLineContainer parent = null;

            if (ParentControl is KLineContainer)
            {
                parent = (KLineContainer)ParentControl;         // 记录父容器
            }
            //连续点击均线的时候会叠加
            indi.QuoteData.Clear();
            FmFormulaOutput foResult = new FmFormulaOutput();
            // QuoteData has already been cleared at this point, so a Type_Block indicator, or a
            // panel without a KLineContainer parent, ends up with no points.
            if (parent == null || indi.Formtype == Formulatype.Type_Block)                         // 画客户端公式时不做计算
            {
                return;
            }

            // These five indicators go through the extra-constant call, which also takes the
            // market as an int.
            if (indi.IndicatorName == "资金博弈" || indi.IndicatorName == "资金趋势" || indi.IndicatorName == "DDX" || indi.IndicatorName == "DDY" || indi.IndicatorName == "DDZ")
            {
                // For these three markets the container's SpecifiedMarketDivideType is used; all
                // other markets use DivideType.
                if (Market == MarketType.Market_Foreign || Market == MarketType.Market_Hongkong || Market == MarketType.Market_Singapore)
                {
                    DllImportHelper.ExecuteFormulaWithExtraConst((int)indi.Formtype, indi.IndicatorName, Code, parent.KLineCycle, (int)Market, parent.SpecifiedMarketDivideType, ref foResult);
                }
                else
                {
                    DllImportHelper.ExecuteFormulaWithExtraConst((int)indi.Formtype, indi.IndicatorName, Code, parent.KLineCycle,(int)Market, parent.DivideType, ref foResult);
                }
                
            }
            else
            {
                // Markets in HasDivideRightTypeList use DivideType; the rest use
                // SpecifiedMarketDivideType, the reverse of the branch above.
                if (SecurityAttribute.HasDivideRightTypeList.Contains(Market))//为了外盘外汇走流程
                {
                    // This branch passes Formula.name rather than IndicatorName, so indi.Formula
                    // must already be loaded, as GetParaDataBy does.
                    LorreNor.DllImportHelper.ExecuteFormula((int)indi.Formtype, indi.Formula.name, Code, parent.KLineCycle,  parent.DivideType, ref foResult);
                }
                else
                {
                    LorreNor.DllImportHelper.ExecuteFormula((int)indi.Formtype, indi.Formula.name, Code, parent.KLineCycle, parent.SpecifiedMarketDivideType,  ref foResult);
                }
            }
            //执行结束

            //获取选中的数据点
            //若为-1,是没有选中的数据点，
            int intDataselected = -1;
            if (indi.QuoteData.Count > 0)
            {
                for (int i = 0; i < indi.QuoteData.Count; ++i)
                {
                    if (indi.QuoteData[i].FlagQuoteDataSelected == true)
                    {
                        intDataselected = i;
                        break;
                    }
                }
            }
            // One managed entry per output line of the formula, read from the native result.
            FM_FORMULA_OUTPUT[] fmout = DllImportHelper.ConvertToArray<FM_FORMULA_OUTPUT>(foResult.fmOutput, foResult.nOutputCount);
            for (int outputindex = 0; outputindex < fmout.Length; outputindex++)
            {
                // A non-zero normaloutput pointer selects the normal output reader, which also
                // gets the market and cycle. Otherwise the entry is read as a function output.
                if (fmout[outputindex].normaloutput.ToInt64() != 0)//为了兼容M1、M3这样的转换公式
                {
                    DalsaVexDataCore.GetKlineData.GetNormalFormulaOutput(indi, fmout[outputindex], parent.KDataCount, outputindex, intDataselected, parent.Market, parent.KLineCycle);
                }
                else
                {
                    DalsaVexDataCore.GetKlineData.GetFunctionFormulaOutput(indi, fmout[outputindex], parent.KDataCount, outputindex, intDataselected);
                }
            }
            // Receives the same foResult, so it must stay after the loop that reads
            // foResult.fmOutput.
            DllImportHelper.FreeFormulaOutput(ref foResult);
        }

        /// <summary>
        /// K线图画线区域与窗口之间的间距
        /// </summary>
        public class ApplySize
        {
            private int _id;                                                                // K线图表组件的标识

            private int _size;                                                              // K线图表应该预留的尺寸

            /// <summary>
            /// K线图表组件的标识
            /// </summary>
            public int ID
            {
                get
                {
                    return _id;
                }
                set
                {
                    _id = value;
                }
            }

            /// <summary>
            /// K线图表应该预留的尺寸
            /// </summary>
            public int Size
            {
                get
                {
                    return _size;
                }
                set
                {
                    _size = value;
                }
            }

        }

        #endregion // methods
    }

    
}
