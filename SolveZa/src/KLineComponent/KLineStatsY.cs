/*
 * Shows, on the y-axis strip at the right of the control, the price that a given y row stands for.
 * Each chart band is described by one index across six parallel lists: start row, end row, max,
 * min, number conversion flag and coordinate type. Callers fill these lists so that all of them
 * have at least as many entries as YStartList. DrawStatsY finds every band containing y, inverts
 * that band's price scale in CalPrcie and paints the formatted value in a box just above y.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LorreNor;

namespace SolveZa.KLineComponent
{
    /// <summary> y轴信息提示
    /// 
    /// </summary>
    class KLineStatsY : KLineBase
    {
        private List<int> _yStartList;

        public List<int> YStartList
        {
            get { return _yStartList; }
            set { _yStartList = value; }
        }
        private List<int> _yEndList;

        public List<int> YEndList
        {
            get { return _yEndList; }
            set { _yEndList = value; }
        }
        private List<double> _maxPriceList;

        public List<double> MaxPriceList
        {
            get { return _maxPriceList; }
            set { _maxPriceList = value; }
        }
        private List<double> _minPriceList;

        public List<double> MinPriceList
        {
            get { return _minPriceList; }
            set { _minPriceList = value; }
        }
        private List<bool> _needConvertList;

        public List<bool> NeedConvertList
        {
            get { return _needConvertList; }
            set { _needConvertList = value; }
        }
        private List<CoordType> _corList;

        public List<CoordType> CorList
        {
            get { return _corList; }
            set { _corList = value; }
        }

        public KLineStatsY()
        {
            YStartList = new List<int>();
            YEndList = new List<int>();
            MaxPriceList = new List<double>();
            MinPriceList = new List<double>();
            NeedConvertList = new List<bool>();
            CorList=new List<CoordType>();
        }
        /// <summary>设置绘图区域
        /// 
        /// </summary>
        public override void SetChartRect()
        {
            // The strip is the rightmost CoordinateWidth pixels of the client area, as computed by
            // AdjustCoordYRect.
            CoordYArea = AdjustCoordYRect(ClientRectangle);
        }
        /// <summary>绘图逻辑
        /// 
        /// </summary>
        public void DrawStatsY(Graphics graph, float y)
        {
            KLineContainer container = (KLineContainer)ParentControl;
            // No label is drawn while the container has no bar data.
            if (container == null || container.KData == null || container.KData.Count == 0) return;
            for (int i = 0; i < YStartList.Count; i++)
            {
                // Bounds are inclusive, so a y on a shared border matches both bands and draws
                // twice in the same place.
                if (YStartList[i] <= y && YEndList[i] >= y)
                {
                    double value = CalPrcie(y, MaxPriceList[i], MinPriceList[i], YStartList[i], YEndList[i],CorList[i]);
                    string strValue = "0";
                    if (NeedConvertList[i]) strValue = NumberConvert(value, true); else strValue = NumberConvert(value, false);
                    DrawDetail(graph, y, strValue);
                }
            }
        }
        /// <summary>根据坐标点计算价格
        /// 
        /// </summary>
        private double CalPrcie(float y, double max, double min, float start, float end,CoordType corType)
        {
            double result = 0;
            if (corType == CoordType.Normal || corType == CoordType.Percentage)
            {
                // Linear inverse: price per pixel times the distance up from the band bottom.
                // Example: range 10..12 over rows 0..200 gives 0.01 per pixel, so y = 50 yields 10
                // + 150 × 0.01 = 11.5.
                double data = (max - min) / (end - start);
                result = min + (end - y) * data;
            }
            else if (corType == CoordType.Logarithmic)
            { 
                // Logarithmic inverse: the height above the bottom is converted to decades, then
                // the price is min × 10^decades. Range 10..100 over rows 0..200 with y = 100 gives
                // 0.5 decade, about 31.6. Other coordinate types return 0.
                double data = (end - y) / ((end - start) / Math.Log10(max / min));
                result = min * Math.Pow(10, data);
            }
            return result;
        }
        private void DrawDetail(Graphics graph, float y, string value)
        {
            int height = 16;
            // A 16-pixel-high box whose bottom edge sits at y, inset 2 pixels from the strip's
            // left edge, with the value centred in the same rectangle.
            graph.FillRectangle(QuoteDrawService.BrushColorQuoteBorder, new Rectangle(this.CoordYArea.X + 2, (int)y - height, this.CoordYArea.Width - 3, height));
            Rectangle rect = new Rectangle(this.CoordYArea.X + 2, (int)y - height, this.CoordYArea.Width - 3, height);
            graph.DrawString(value, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorTitleContext, rect, QuoteDrawService.StringFormat_VCenter_HCenter);
        }
        private Rectangle AdjustCoordYRect(Rectangle rect)
        {
            return new Rectangle(rect.X + this.ClientRectangle.Width - ((KLineContainer)this.ParentControl).CoordinateWidth,
                rect.Y, ((KLineContainer)this.ParentControl).CoordinateWidth, rect.Height);
        }
    }
}
