using System;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.KlineTinyComponent;
using SolveZa.TrendWidgets;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 报价页右侧的小图：上为分时、下为日 K 线（各占一半高度），代码随报价列表的选中行变化。
    /// 只建要显示的一个时，它占满整个区域。
    /// </summary>
    public class KLineAndTrendContainer : QuoteControlBase
    {
        private readonly TrendContainer _Trend;
        private readonly TinyKlineContainerConstructor _KLine;

        public KLineAndTrendContainer(bool hasTrend, bool hasKLine)
        {
            if (hasTrend)
            {
                _Trend = CreateTrendContainerInstance.CreateTrendInstance(MarketType.SHA, 2, true, true, true, false, false, false, true, false);
                _Trend.IsSaveImg = false;
                _Trend.HasBorder = true;
                _Trend.HasFullBorder = false;
                _Trend.JumpAfterDoubleClick = true;
                Charts.Add(_Trend);
            }
            if (hasKLine)
            {
                _KLine = new TinyKlineContainerConstructor(2);
                _KLine.HasCoordinateX = true;
                _KLine.HasTitle = true;
                _KLine.HasCoordinateY = true;
                _KLine.HideLastData = true;
                _KLine.HasBorder = true;
                _KLine.HasFullBorder = false;
                Charts.Add(_KLine);
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            Rectangle r = ClientRectangle;
            if (_Trend != null && _KLine != null)
            {
                int half = r.Height / 2;
                _Trend.ClientRectangle = new Rectangle(r.X, r.Y, r.Width, half);
                _KLine.ClientRectangle = new Rectangle(r.X, r.Y + half, r.Width, r.Height - half);
            }
            else if (_Trend != null)
            {
                _Trend.ClientRectangle = r;
            }
            else if (_KLine != null)
            {
                _KLine.ClientRectangle = r;
            }
            base.OnSizeChanged(e);
        }
    }
}
