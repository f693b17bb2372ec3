/*
 * Forms the base for panes of a compact K-line chart hosted in a TinyKLineContainer, which it
 * reaches through ParentControl. It reads and rewrites the container's shared bar width,
 * visible-bar count, start index and offset. Layout helpers carve title, data and Y-axis
 * rectangles out of a pane rectangle using the container's offset height and coordinate width.
 * DrawCoordinateY picks a tick count that keeps the spacing between 35 and 40 pixels and labels
 * each tick through NumberConvert. The zoom methods and modifyData keep the visible window inside
 * the loaded bars, and CalculateIndicatorData runs each indicator's native formula and collects
 * its outputs.
 */
using System;
using System.Collections.Generic;
using SolveZa.Base;
using DalsaVexDataCore;
using LorreNor;
using DalsaVexInd;
using System.Drawing;

namespace SolveZa.KlineTinyComponent
{
    /// <summary>
    /// KLine图基类类
    /// </summary>
    public class KLineBase : QuoteChartBase
    {
        #region 变量定义

        /// <summary>
        /// 是否有Y坐标
        /// </summary>
        /// <earg>每个图形部分可以有独立的坐标，也可以没有</earg>
        private bool _hasCoordinateY;

        /// <summary>
        /// 是否有分割标题
        /// </summary>
        /// <earg>按需设置</earg>
        private bool _hasTitle;

        /// <summary>
        /// 是否需要数字转换
        /// </summary>
        public bool NeedConvert;

        /// <summary>
        /// 坐标间隔大小
        /// </summary>
        private float _intervalYMax = 40;

        /// <summary>
        /// 坐标间隔大小
        /// </summary>
        private float _intervalYMin = 35;

        /// <summary>
        /// 坐标间隔大小
        /// </summary>
        private float _intervalCurrent;

        /// <summary>
        /// 坐标间隔大小
        /// </summary>
        private float _intervalSum = 15;

        /// <summary>
        /// 数据显示区域
        /// </summary>
        public Rectangle DataArea;

        /// <summary>
        /// 标题区域
        /// </summary>
        protected Rectangle TitleArea;

        /// <summary>
        /// Y轴坐标区域
        /// </summary>
        protected Rectangle CoordYArea;

        /// <summary>
        /// X周坐标区域
        /// </summary>
        protected Rectangle CoordXArea;

        /// <summary>
        /// 分割线位置
        /// </summary>
        private List<int> _positionYList = new List<int>(0);

        /// <summary>
        /// KLine数据集
        /// </summary>
        private List<Indicator> _data;

        /// <summary>
        /// 标识大小信息
        /// </summary>
        public ApplySize Apply_Size =  new ApplySize();
        #endregion

        #region 属性

        /// <summary>
        /// 是否有Y坐标
        /// </summary>
        /// <earg>每个图形部分可以有独立的坐标，也可以没有</earg>
        public bool HasCoordinateY
        {
            get { return _hasCoordinateY; }
            set { _hasCoordinateY = value; }
        }
        /// <summary>
        /// 是否有分割标题
        /// </summary>
        /// <earg>按需设置</earg>
        public bool HasTitle
        {
            get { return _hasTitle; }
            set { _hasTitle = value; }
        }
        /// <summary>
        /// 分割线位置
        /// </summary>
        public List<int> PositionYList
        {
            get { return _positionYList; }
            set { _positionYList = value; }
        }
        /// <summary>
        /// KLine数据集
        /// </summary>
        public List<Indicator> Data
        {
            get { return _data; }
            set { _data = value; }
        }
        /// <summary>
        /// 父控件
        /// </summary>
        public SolveZa.Base.QuoteControlBase ParentControl;

        #endregion

        #region 方法定义
        /// <summary>
        /// Runs after the base constructor, which has already assigned ChartID and a Dc; Dc is
        /// assigned again here from CreateInstance, and the size marker starts at 0.
        /// </summary>
        protected KLineBase()
        {
            Dc = DataCenterCore.CreateInstance();
            Apply_Size.Size = 0;
        }

        /// <summary>
        /// 画图
        /// </summary>
        /// <param name="graph">图形句柄</param>
        protected virtual void DrawLine(Graphics graph)
        {
            //分割线
            DrawSplitLine(graph);

            // The bottom boundary line is drawn first, then the Y-axis border, which appears only
            // when the parent is a TinyKLineContainer with HasCoordinateY set.
            DrawCoordYLine(graph);
        }

        /// <summary>
        /// 显示Y轴坐标
        /// </summary>
        /// <param name="graph">图形句柄</param>
        /// <param name="max">最大值</param>
        /// <param name="min">最小值</param>
        /// <param name="convert">是否进行数字转换</param>
        protected void DrawCoordinateY(Graphics graph, float max, float min, bool convert)
        {
            // _intervalSum is a field, so each call starts from the tick count the previous call
            // settled on and adjusts it to the current axis height.
            _intervalCurrent = CoordYArea.Height / _intervalSum;

            // A zero-height axis gives a zero interval, and returning here skips the adjustment
            // loops.
            if (_intervalCurrent <= 0) return;

            // Adding ticks shrinks the spacing until it is at most 40 pixels, and the next loop
            // then removes ticks until the spacing is at least 35. For a 300-pixel axis that
            // starts at 15 ticks, the spacing is 20, so the count drops to 8 and the spacing
            // becomes 37.5.
            while (_intervalCurrent > _intervalYMax)
            {
                _intervalSum = _intervalSum + 1;
                _intervalCurrent = CoordYArea.Height / _intervalSum;
            }
            while (_intervalCurrent < _intervalYMin)
            {
                _intervalSum = _intervalSum - 1;
                _intervalCurrent = (float) CoordYArea.Height/_intervalSum;
            }

            float x = CoordYArea.X;

            // This is the value step per tick: labels run from max at the top tick down to min at
            // the bottom one.
            var interval = (max - min)/_intervalSum;
            var y = CoordYArea.Y + CoordYArea.Height;
            // This right end is used only by the bottom line drawn when there are no ticks; it
            // extends 3 pixels past the Y-axis width.
            int dataX = DataArea.X + DataArea.Width + 3 + CoordYArea.Width;
            if (this.ParentControl is TinyKLineContainer && (this.ParentControl as TinyKLineContainer).HasCoordinateY)
            {
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(x, CoordYArea.Y - ((TinyKLineContainer) (ParentControl)).OffsetHeight + 1), new PointF(x, y));
            }
            if (_intervalSum <= 0)
            {
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(DataArea.X + 1, y), new PointF(dataX, y));
            }
            else
            {
                var dataXStart = DataArea.X + 1;
                float dataXEnd = DataArea.X + DataArea.Width;
                // The loop is inclusive, so _intervalSum intervals produce _intervalSum + 1 ticks,
                // gridlines and labels.
                for (int i = 0; i <= _intervalSum; i++)
                {
                    float yy = CoordYArea.Y + i * _intervalCurrent;
                    graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(x, yy), new PointF(x + 10, yy));
                    graph.DrawLine(QuoteDrawService.PenTrendFrameDash, new PointF(dataXStart, yy), new PointF(dataXEnd, yy));
                    var val = max - i * interval;
                    // The value is formatted plainly first and reformatted with unit suffixes when
                    // convert is set.
                    string value = NumberConvert(val, false);
                    if (convert)
                    {
                        value = NumberConvert(val, true);
                    }
                    // Each label box is one interval tall and centred vertically on its tick.
                    RectangleF yRectangle = new RectangleF(CoordYArea.X + 10, yy - (_intervalCurrent/2) + 1, CoordYArea.Width - 10,
                                                   _intervalCurrent);
                    // The bottom tick gets a solid line over the dashed grid. Its label is raised
                    // so its box starts three quarters of an interval above the tick, which keeps
                    // it above the bottom edge.
                    if (i == _intervalSum)
                    {
                        //线调整
                        graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(dataXStart, yy), new PointF(dataXEnd, yy));
                        yRectangle = new RectangleF(CoordYArea.X + 10, (yy - (_intervalCurrent * 0.75f) + 1), CoordYArea.Width - 10,
                                           _intervalCurrent);
                    }
                    graph.DrawString(value,
                                     QuoteFontManager.CurrentQuoteFont.FontArial9,
                                     QuoteDrawService.BrushColorKlineTrendCor, yRectangle,
                                     QuoteDrawService.StringFormat_VCenter_HRight);
                }
            }
        }

        /// <summary>
        /// 画分割线
        /// </summary>
        /// <param name="graph">图形句柄</param>
        private void DrawSplitLine(Graphics graph)
        {
            // Draws a solid line along the bottom of the pane, from the data area's left edge to
            // the data width plus the Y-axis width.
            float x1 = DataArea.X + 1;
            int y = CoordYArea.Y + CoordYArea.Height;
            int x2 = DataArea.X + DataArea.Width + CoordYArea.Width;
            graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(x1, y), new PointF(x2, y));
        }

        /// <summary>
        /// 画分割线
        /// </summary>
        /// <param name="graph">图形句柄</param>
        private void DrawCoordYLine(Graphics graph)
        {
            float x = CoordYArea.X;
            // The border starts OffsetHeight above the Y-axis area, so it reaches up through the
            // title strip.
            var y1 = CoordYArea.Y - ((TinyKLineContainer)(ParentControl)).OffsetHeight;
            int y2 = CoordYArea.Y + CoordYArea.Height;
            if (this.ParentControl is TinyKLineContainer && (this.ParentControl as TinyKLineContainer).HasCoordinateY)
                graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(x, y1 + 1), new PointF(x, y2));
        }

        /// <summary>
        /// 数字转换函数
        /// </summary>
        /// <param name="value">待转换的数字</param>
        /// <param name="convert">是否需要进行数字格式转换</param>
        /// <returns>转换后的字符串</returns>
        protected string NumberConvert(float value, bool convert)
        {
            string strReturn;
            // Plain values use two decimals unless this pane's Data contains the container's
            // IndiKline, in which case the container's PriceFormat applies. Whenever Data is
            // non-null, ParentControl must be a TinyKLineContainer for the cast to succeed.
            string format = "F2";
            if (Data!=null && Data.Contains(((TinyKLineContainer)(ParentControl)).IndiKline))
            {
                format = ((TinyKLineContainer)(ParentControl)).PriceFormat;
            }
            if (convert)
            {
                double dValue = Convert.ToDouble(value);
                // Thresholds are checked from largest down and apply equally to negatives:
                // 25,000,000,000 gives 250亿, 150,000,000 gives 1.50亿, 3,000,000 gives 300万, 12,345
                // gives 1.23万, and smaller values keep two decimals.
                if (dValue >= 10000000000 ||
                    (dValue <= -10000000000))
                {
                    strReturn = String.Format("{0:F0}", dValue / 100000000) + "亿";
                }
                else if ((dValue >= 100000000) ||
                         (dValue <= -100000000))
                {
                    strReturn = String.Format("{0:F2}", dValue / 100000000) + "亿";
                }
                else if ((dValue >= 1000000) ||
                         (dValue <= -1000000))
                {
                    strReturn = String.Format("{0:F0}", dValue / 10000) + "万";
                }
                else if ((dValue >= 10000) ||
                         (dValue <= -10000))
                {
                    strReturn = String.Format("{0:F2}", dValue / 10000) + "万";
                }
                else if (dValue.Equals(0.0))
                {
                    // Zero gets an explicit two-decimal string.
                    strReturn = "0.00";
                }
                else
                {
                    strReturn = dValue.ToString("F2");
                }
            }
            else
            {
                strReturn = value.ToString(format);
            }
            return strReturn;
        }

        /// <summary>
        /// 从日期中提取出年
        /// </summary>
        /// <param name="date">单个日期值</param>
        /// <returns>返回年份</returns>
        protected string YearConvert(int date)
        {
            // Dates are integers of the form yyyymmdd, so dividing by 10000 leaves the year
            // digits.
            return (date / 10000).ToString();
        }
        /// <summary>
        /// 从日期中提取出月
        /// </summary>
        /// <param name="date">单个日期值</param>
        /// <returns>返回月份</returns>
        protected string MonthConvert(int date)
        {
            // % 10000 drops the year, then / 100 leaves the month, padded to two digits.
            return (date % 10000 / 100).ToString("D2");
        }
        /// <summary>
        /// 从日期中提取出日
        /// </summary>
        /// <param name="date">单个日期值</param>
        /// <returns>返回日期</returns>
        protected string DayConvert(int date)
        {
            // The two modulos together equal date % 100, which is the day, padded to two digits.
            return (((date % 10000) % 100)).ToString("D2");
        }

        public string CalWeek(int year, int month, int day)
        {
            // The DateTime constructor throws ArgumentOutOfRangeException for an impossible year,
            // month or day.
            DateTime date = new DateTime(year, month, day);
            DayOfWeek week = date.DayOfWeek;
            string value = "";
            // DayOfWeek numbers Sunday as 0 and Saturday as 6; each number maps to a Chinese
            // weekday character, with Sunday mapping to 日.
            switch (Convert.ToInt32(week))
            {
                case 1:
                    value = "一";
                    break;
                case 2:
                    value = "二";
                    break;
                case 3:
                    value = "三";
                    break;
                case 4:
                    value = "四";
                    break;
                case 5:
                    value = "五";
                    break;
                case 6:
                    value = "六";
                    break;
                case 0:
                    value = "日";
                    break;
            }
            return value;
        }

        /// <summary>
        /// 调整数据区
        /// </summary>
        /// <param name="rect">主区域</param>
        /// <returns>调整后的区域</returns>
        protected Rectangle AdjustDataRect(Rectangle rect)
        {
            var kline = (TinyKLineContainer)(ParentControl);
            int x = rect.X;
            // The data area starts below a title strip of OffsetHeight plus 2 pixels and stops
            // short of the Y-axis width plus 2 pixels; its height shrinks by the same vertical
            // amount.
            var y = rect.Y + kline.OffsetHeight + 2;
            int width = rect.Width - kline.CoordinateWidth - 2;
            var height = rect.Height - kline.OffsetHeight - 2;

            return new Rectangle(x, y, width, height);
        }
        /// <summary>
        /// 调整标题区
        /// </summary>
        /// <param name="rect">主区域</param>
        /// <returns>调整后的区域</returns>
        protected Rectangle AdjustTitleRect(Rectangle rect)
        {
            var kline = (TinyKLineContainer)(ParentControl);
            // The title strip is 2 pixels down, OffsetHeight minus 2 tall, and as wide as the data
            // area.
            return new Rectangle(rect.X, rect.Y + 2, rect.Width - kline.CoordinateWidth - 2, kline.OffsetHeight - 2);
        }
        /// <summary>
        /// 调整Y轴区域
        /// </summary>
        /// <param name="rect">主区域</param>
        /// <returns>调整后的区域</returns>
        protected Rectangle AdjustCoordYRect(Rectangle rect)
        {
            var kline = (TinyKLineContainer)(ParentControl);
            // The Y axis is placed CoordinateWidth in from the right edge of ClientRectangle's
            // width, not rect's, and starts below the title strip.
            return new Rectangle(rect.X + ClientRectangle.Width - kline.CoordinateWidth, rect.Y + kline.OffsetHeight, kline.CoordinateWidth, rect.Height - kline.OffsetHeight);
        }
        /// <summary>
        /// 调整X轴区域
        /// </summary>
        /// <param name="rect">主区域</param>
        /// <returns>调整后的区域</returns>
        protected Rectangle AdjustCoordXRect(Rectangle rect)
        {
            var kline = (TinyKLineContainer)(ParentControl);
            // Uses the same width reduction as the data area and keeps the full height of rect.
            return new Rectangle(rect.X, rect.Y, rect.Width - kline.CoordinateWidth - 2, rect.Height);
        }

        /// <summary>
        /// 加宽柱间距
        /// </summary>
        public void WidenBarWidth()
        {
            var kline = (TinyKLineContainer)(ParentControl);
            // Each widening multiplies the bar width by 1.5, capped at MaxBarWidth.
            kline.BarWidth *= 1.5f;
            if (kline.BarWidth > kline.MaxBarWidth)
            {
                kline.BarWidth = kline.MaxBarWidth;
            }
            // Each bar is counted as taking 1.5 bar widths, including its gap, and one bar is held
            // back. For example, a 600-pixel data area with a bar width of 6 gives 600 / 9 ≈ 66.7,
            // which rounds to 67, minus 1 gives 66 bars.
            kline.CurrentNumber = Convert.ToInt32(DataArea.Width / (kline.BarWidth * 1.5)) - 1;
            // The window ends CurrentOffset bars before the newest bar, and the start index is
            // clamped at 0 when fewer bars exist than fit.
            kline.CurrentIndex = kline.KData.Count - kline.CurrentNumber - kline.CurrentOffset;
            if (kline.CurrentIndex < 0)
            {
                kline.CurrentIndex = 0;
            }
        }

        /// <summary>
        /// 缩减柱间距
        /// </summary>
        public void ThinBarWidth()
        {
            var kline = (TinyKLineContainer)(ParentControl);
            // This is how many bars fit at the current width, before any narrowing.
            var width = Convert.ToInt32(DataArea.Width / (kline.BarWidth * 1.5)) - 1;
            // When all loaded bars already fit, the width is not changed and the view is reset to
            // start at the first bar.
            if (kline.KData.Count > 0 && width > kline.KData.Count)
            {
                kline.CurrentIndex = 0;
                kline.CurrentOffset = 0;
                return;
            }
            // When the bars exactly fill the area and the container's HasData is false, every bar
            // is shown from the start without changing the width.
            if (kline.KData.Count > 0 && width == kline.KData.Count && !kline.HasData)
            {
                kline.CurrentNumber = kline.KData.Count;
                kline.CurrentIndex = 0;
                kline.CurrentOffset = 0;
                return;
            }

            kline.FlagCodeChange = false;
            // Narrowing divides by 1.5, the inverse of WidenBarWidth, and then recomputes how many
            // bars fit.
            kline.BarWidth /= 1.5f;
            kline.CurrentNumber = Convert.ToInt32(DataArea.Width / (kline.BarWidth * 1.5)) - 1;
            kline.CurrentIndex = kline.KData.Count - kline.CurrentNumber - kline.CurrentOffset;
            // If the window would start before the first bar, it is pinned to index 0 and the
            // offset absorbs the difference. If the offset then goes negative, it is zeroed and
            // every bar is shown.
            if (kline.CurrentIndex < 0)
            {
                kline.CurrentIndex = 0;
                kline.CurrentOffset = kline.KData.Count - kline.CurrentNumber;
                if (kline.CurrentOffset < 0)
                {
                    kline.CurrentOffset = 0;
                    kline.CurrentNumber = kline.KData.Count;
                }
            }
        }

        /// <summary>
        /// 调整数据当前位置
        /// </summary>
        protected void modifyData()
        {
            var kline = (TinyKLineContainer)(ParentControl);
            if (kline.KData == null)
            {
                return;
            }
            // CurrentNumber is clamped to the range 0 to KData.Count, and CurrentOffset to at
            // least 0, before the start index is derived.
            if (kline.CurrentNumber > kline.KData.Count)
            {
                kline.CurrentNumber = kline.KData.Count;
            }
            if (kline.CurrentOffset < 0)
            {
                kline.CurrentOffset = 0;
            }
            if (kline.CurrentNumber < 0)
            {
                kline.CurrentNumber = 0;
            }
            // The start index is the count minus the offset minus the shown bars. For example, 100
            // bars with 80 shown and an offset of 30 give -10, so the index becomes 0 and the
            // offset 20.
            kline.CurrentIndex = kline.KData.Count - kline.CurrentOffset - kline.CurrentNumber;
            if (kline.CurrentIndex < 0)
            {
                kline.CurrentIndex = 0;
                kline.CurrentOffset = kline.KData.Count - kline.CurrentNumber;
            }
        }

        /// <summary>
        /// 获取指标参数信息
        /// </summary>
        /// <param name="type">类型</param>
        public static void GetParaDataBy(Indicator indicator, int type)
        {
            Formula formula = new Formula();
            // The native helper fills formula from the formula store by type and indicator name;
            // its parameter array, parameter count and the formula itself are then copied onto the
            // indicator.
            DllImportHelper.GetDbFormulaByName(type, indicator.IndicatorName, ref formula);

            indicator.ParaData = LorreNor.DllImportHelper.ConvertToArray<LorreNor.FormulaPara>(formula.para, formula.paracount);
            indicator.ParaCount = formula.paracount;
            indicator.Formula = formula;
            // The parameter tips are read as an ANSI string from a native pointer; a null or empty
            // result leaves ParaTipName unchanged.
            string paraTips = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(formula.paramtip);
            if (string.IsNullOrEmpty(paraTips))
                return;
            // Splitting on both CR and LF with empty entries removed yields one tip per line,
            // whichever line ending is used.
            var paramTips = paraTips.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            indicator.ParaTipName = new string[paramTips.Length];
            for (int i = 1; i <= paramTips.Length; i++)
            {
                int index = paramTips[i-1].IndexOf('#');
                // The name starts two characters after '#', and i / 10 adds one more from the
                // tenth tip on: tip 9 skips 2 characters after '#' and tip 10 skips 3. A tip
                // without '#' gets -1 from IndexOf, so for tips 1 to 9 its name starts at index 1.
                indicator.ParaTipName[i-1] = paramTips[i-1].Substring(index + i / 10 + 2);
            }
        }

        public static int AdjustBarWidth(float tempBarWidth)
        {
            int barWidth = 1;
            // Widths of 2 or less become 1; larger ones are floored and then reduced to an even
            // number, so 5.7 gives 4, 6.3 gives 6 and 2.5 gives 2.
            if (tempBarWidth > 2)
            {
                if (Convert.ToInt32(Math.Floor(tempBarWidth)) % 2 == 1)
                {
                    barWidth = Convert.ToInt32(Math.Floor(tempBarWidth)) - 1;
                }
                else
                {
                    barWidth = Convert.ToInt32(Math.Floor(tempBarWidth));
                }
            }
            return barWidth;
        }
        #endregion

        public override void Dispose()
        {
            // Drops the references to the parent, split positions, indicator list and size marker,
            // then runs the base disposal.
            ParentControl = null;
            _positionYList = null;
            _data = null;
            Data = null;
            Apply_Size = null;
            base.Dispose();
        }

        /// <summary>
        /// kline数据计算
        /// </summary>
        public void CalculateIndicatorData()
        {
            TinyKLineContainer tempControl = null;
            if (this.ParentControl is TinyKLineContainer)
                tempControl = this.ParentControl as TinyKLineContainer;
            // Calculation runs only when the parent is a TinyKLineContainer with at least one
            // loaded bar and Data is set; otherwise the indicators' QuoteData is left untouched.
            if (tempControl != null && (tempControl != null && tempControl.KData != null && tempControl.KData.Count > 0) && (Data != null))
            {
                // One output structure is reused across all indicators.
                FmFormulaOutput outputStruct = new FmFormulaOutput();
                foreach (Indicator indicator in Data)
                {
                    // QuoteData is cleared for every indicator, including QuoteService ones, which
                    // are then skipped without running a formula.
                    indicator.QuoteData.Clear();
                    if (indicator.Formtype == Formulatype.QuoteService)
                        continue;
                    // The previous indicator's native output is freed before the structure is
                    // reused for the next one.
                    DllImportHelper.FreeFormulaOutput(ref outputStruct);
                    // The formula runs natively for this chart's Code with the container's cycle
                    // and divide type, and writes its result into outputStruct.
                    DllImportHelper.ExecuteFormula((int)indicator.Formtype, indicator.Formula.name, Code, tempControl.KLineCycle,
                                           tempControl.DivideType, ref outputStruct);

                    // Copies nOutputCount output entries out of native memory.
                    FM_FORMULA_OUTPUT[] outArray = DllImportHelper.ConvertToArray<FM_FORMULA_OUTPUT>(outputStruct.fmOutput, outputStruct.nOutputCount);
                    for (int i = 0; i < outArray.Length; i++)
                    {
                        // Only entries with a non-zero normal-output pointer are converted, and
                        // the entry's position i is passed along with the container's bar count,
                        // market and cycle.
                        if (outArray[i].normaloutput.ToInt64() != 0)
                        {
                            GetKlineData.GetNormalFormulaOutput(indicator, outArray[i], tempControl.KDataCount,
                            i, -1, tempControl.Market, tempControl.KLineCycle);
                        }
                    }
                }

                // The last indicator's native output is freed after the loop.
                DllImportHelper.FreeFormulaOutput(ref outputStruct);
            }
        }
    

        /// <summary>
        /// 显示型参数
        /// </summary>
        public class ApplySize
        {
            #region 成员属性

            /// <summary>
            /// the ID
            /// </summary>
            private int _iD;

            /// <summary>
            /// the size
            /// </summary>
            private int _size;

            /// <summary>
            /// 获取ID
            /// </summary>
            public int ID
            {
                get { return _iD; }
                set { _iD = value; }
            }
            /// <summary>
            /// 获取Size
            /// </summary>
            public int Size
            {
                get { return _size; }
                set { _size = value; }
            }
            #endregion 成员属性
        }
    }
}
