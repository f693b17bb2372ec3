/*
 * Draws the time axis under the trend charts and derives the per-unit ChartWidth that maps time to
 * x. It also formats the time tag that follows the mouse and moves a keyboard cursor one data
 * point at a time. Every method reads its layout margins, day count and cursor state from the
 * parent TrendContainer. IndexAdd writes that cursor state back to the parent. The day layout
 * gives each of DayCount days an equal share of the width, with the current day in the right-most
 * share.
 */
using System;
using System.Drawing;

using SolveZa.Base;
using SolveZa.Service;
using LorreNor;
namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 分时X轴
    /// </summary>
    public class TrendXTime : TrendChartBase
    {
        //x坐标原始位置
        private int _intialTimeY = 0;

        public TrendXTime()
        { 
        }

        public override void DrawBackground(Graphics graphics)
        {
            //必须等矩形框和数据都存在时检查数据和矩形框的范围
            if (ClientRectangle == new Rectangle(0, 0, 0, 0))
            {
                // An all-zero rectangle means layout has not run yet, so nothing is drawn.
                return;
            }
            base.DrawBackground(graphics);
           //时间
           PaintXMark(graphics);
        }

        /// <summary>
        /// Returns false when the rectangle is empty or the parent is not a TrendContainer, leaving
        /// ChartWidth unchanged. Otherwise ChartWidth is the width between the margins divided by
        /// the number of time units, call-auction units included. For example, width 500 with
        /// 50-pixel margins on each side and 8+0+0+0 units gives 400/8 = 50 pixels per unit.
        /// </summary>
        public override bool GetRowsCountAndRowsHeigth()
        {
            TrendContainer _trendContainer = ParentControl as TrendContainer;
            if (ClientRectangle.Height < 1 || ClientRectangle.Width < 1 || _trendContainer == null)
            {//无效的设置清除数据
                return false;
            }
            float _callAuction = _trendContainer.TempCallAuction;
            ChartWidth = ((ClientRectangle.Width - _trendContainer.PreXWidth - _trendContainer.SufXWidth)) * 1f / (CountWidth + PreTimeCount + SufTimeCount + _callAuction);
            return true;
        }

        /// <summary>
        /// 【m】绘制坐标轴的时间
        /// </summary>
        /// <param name="g">绘图对象</param>
        private void PaintXMark(Graphics g)
        {
            TrendContainer _trendContainer = (TrendContainer)ParentControl;
            if (_trendContainer == null)
            {
                return;
            }
            float _tempCallAuction = _trendContainer.TempCallAuction;
            _intialTimeY = ClientRectangle.Y;
            
            // Each day gets 1/DayCount of the width. _intialX is where the last day's share
            // begins. With DayCount 1 that is just the left margin; with DayCount 4 it is
            // 0.75*ChartWidth*CountWidth to the right of it.
            float _drawDayWidth=1f / (_trendContainer).DayCount;

            float _intialX = ClientRectangle.X + _trendContainer.PreXWidth + (1f - _drawDayWidth) * ChartWidth * CountWidth;
            //最后一天的起始放左边时间

            #region 时间轴的绘制
            if ( _trendContainer.DayCount <= 5)
            {//小于等于5天
                float _drawX;
                // The first tick sits after the pre-session and call-auction units, scaled to one
                // day's share.
                _drawX = _intialX + (PreTimeCount + _tempCallAuction) * ChartWidth * _drawDayWidth;

                #region 集合竞价分时线，第一日时间绘制 竞价
                // In single-day view with a call auction, the trade date is drawn at the left of
                // the day. The last four digits of the date number are printed as two two-digit
                // parts joined by "/".
                if (_trendContainer.DayCount == 1 && !_tempCallAuction.Equals(0))
                {
                    string sTmp = (Dc.GetTradeDate(Code) % 10000 / 100).ToString("D2") +
                        "/" + (Dc.GetTradeDate(Code) % 10000 % 100).ToString("D2");
                    g.DrawString(sTmp, QuoteFontManager.CurrentQuoteFont.FontArial9,
                        QuoteDrawService.BrushColorKlineTrendCor, new PointF(_intialX - 15, _intialTimeY));
                }
                #endregion

                for (int i = 0; i <= CountWidth; i++)
                {
                    // Labels go on even ticks only, reading ArrX[i/2], so ArrX needs at least
                    // CountWidth/2+1 entries.
                    if (i % 2 == 0)
                    {
                        g.DrawString(ArrX[i / 2].ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9, 
                            QuoteDrawService.BrushColorKlineTrendCor, new PointF(_drawX - 15, _intialTimeY));
                    }
                    // Each tick advances by one unit scaled to the day's share.
                    _drawX += ChartWidth * _drawDayWidth;
                }
            }

            else
            {//大于5天
                //最前一天的起始x坐标放左边时间
                string sTmp = (Dc.GetTradeDate(Code) % 10000 / 100).ToString("D2") +
                    "/" + (Dc.GetTradeDate(Code) % 10000 % 100).ToString("D2");
                // Beyond five days, tick times are dropped and only the last day's date is shown,
                // at its start.
                g.DrawString(sTmp, QuoteFontManager.CurrentQuoteFont.FontArial9,
                    QuoteDrawService.BrushColorKlineTrendCor, new PointF(_intialX - 15, _intialTimeY));
            }
            // Dates for the earlier days come from the history date list, where entry i+1 labels
            // the i-th day before the last. Day i=0 goes in the share just left of the last day
            // and later ones move further left. With DayCount 3, i=0 uses share 1 and i=1 uses
            // share 0.
            for (int i = 0; i < _trendContainer.DayCount - 1; i++)
            {
                //数据默认初值为：00/00
                string dayTmp = "00/00";
                // A null history list ends only this loop, while an empty list leaves the method.
                // A missing or zero entry keeps the "00/00" label.
                if (Dc.GetHisTradeDate(Code) == null)
                {
                    break;
                }
                if (Dc.GetHisTradeDate(Code).Count <= 0)
                {
                    return;
                }
                if (Dc.GetHisTradeDate(Code).Count > i + 1 && Dc.GetHisTradeDate(Code)[i + 1] != 0)
                {
                    dayTmp = (Dc.GetHisTradeDate(Code)[i + 1] % 10000 / 100).ToString("D2") +
                        "/" + (Dc.GetHisTradeDate(Code)[i + 1] % 10000 % 100).ToString("D2");
                }
                float _drawX = ClientRectangle.X + _trendContainer.PreXWidth +
                    ((_trendContainer.DayCount - 1 - (i + 1)) * _drawDayWidth * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount));
                g.DrawString(dayTmp, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, new PointF(_drawX - 15, _intialTimeY));
            }
            #endregion


        }

        public void PaintTimeValue(Graphics g)
        {
            TrendContainer _trendContainer = (TrendContainer)ParentControl;
            if (_trendContainer == null)
            {
                return;
            }
            #region 时间、价格标签
            int _time = 0;
            // The time value under the mouse is read as an HHMMSS-style integer. For example,
            // 93000 formats to "9:30": the hours are not padded and the minutes are two digits.
            _time = GetTimeValue(false, _trendContainer.MouseX);
            {

                string strRq;
                strRq = (_time / 10000).ToString() + ":" + ((_time % 10000) / 100).ToString("00");
                RectangleF _markRec = new RectangleF(0, 0, 0, 0);
                // The tag box is pinned to the right margin when the mouse is within one box width
                // of it, and to the left margin when the mouse is left of the plot. Otherwise it
                // starts at the mouse.
                if (ClientRectangle.X + ClientRectangle.Width - _trendContainer.SufXWidth - _trendContainer.MouseX <= ReticleTool.MarkRecWidth)
                {
                    _markRec = new RectangleF(ClientRectangle.X + ClientRectangle.Width -
                        _trendContainer.SufXWidth - ReticleTool.MarkRecWidth, ClientRectangle.Y,
                        ReticleTool.MarkRecWidth, ReticleTool.MarkRecHeight - 1);
                }
                else if (_trendContainer.MouseX >= ClientRectangle.X + _trendContainer.PreXWidth)
                {
                    _markRec = new RectangleF(_trendContainer.MouseX, ClientRectangle.Y,
                        ReticleTool.MarkRecWidth, ReticleTool.MarkRecHeight - 1);
                }
                else
                {
                    _markRec = new RectangleF(ClientRectangle.X + _trendContainer.PreXWidth, ClientRectangle.Y,
                        ReticleTool.MarkRecWidth, ReticleTool.MarkRecHeight - 1);
                }
                g.DrawString(strRq, QuoteFontManager.CurrentQuoteFont.FontArial9,
                    QuoteDrawService.BrushColorTitleContext, _markRec, QuoteDrawService.StringFormat_VCenter_HCenter);
            }
            #endregion 
        }

        /// <summary>
        /// 【m】快捷键前进后退
        /// </summary>
        /// <param name="price">价格</param>
        /// <param name="addFlag">指针增加减少方向判断true：增加，false：减少</param>
        /// <returns>返回鼠标移动偏移量</returns>
        public float IndexAdd(out float price,bool addFlag)
        {
            TrendContainer _trendContainer = (TrendContainer)ParentControl;
            price = 0;
            if (_trendContainer == null)
            {
                return 0f;
            }
            // The day index is reset to -1 (current day) before GetIndexByPositionX writes the
            // actual value through its out argument.
            _trendContainer.CurrentDayIndex = -1;
            float _tempCallAuction = _trendContainer.TempCallAuction;
            float _preX = _trendContainer.PreXWidth + ClientRectangle.X;
            float _width = 0f;
            float _maxX = 0f;
            // 每日分时线最多元素个数240
            if (_tempCallAuction.Equals(0f))
            {
                // Without a call auction, one step is one day's share divided into
                // DataCountOneDay-1 gaps. For example, 241 points, ChartWidth 50, 8 units and
                // DayCount 1 give 400/240 ≈ 1.67 pixels. _maxX is the x of LastPointIndex within
                // the last day's share.
                _width = (1f / (DataCountOneDay - 1f) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount)) * (1f / _trendContainer.DayCount);
                _maxX = LastPointIndex * _width + (1f - 1f / _trendContainer.DayCount) * ChartWidth * (CountWidth + PreTimeCount + SufTimeCount) + _trendContainer.PreXWidth + ClientRectangle.X;
            }
            else if(DataCurrentDay != null)
            {
                //集合竞价的数据个数复术->最后一个临时T索引LastPointIndexCallAuction
                _width = (1f / (DataCountOneDay - 1f + DataCurrentDay.PreMintDatas.Length)) * ChartWidth
                    * (CountWidth + _tempCallAuction + PreTimeCount + SufTimeCount);
                // With a call auction, the pre-market points join the gap count. The furthest
                // reachable x stops at the last auction point until the main session has data;
                // after that it adds LastPointIndex+1 further steps. If DataCurrentDay is null
                // here, the step and limit both stay 0.
                if (LastPointIndex == 0)
                {
                    _maxX = LastPointIndexCallAuction * _width + _trendContainer.PreXWidth + ClientRectangle.X;
                }
                else
                {
                    _maxX = (LastPointIndexCallAuction + LastPointIndex + 1) * _width + _trendContainer.PreXWidth + ClientRectangle.X;
                }
            }

            // Moving forward or back shifts PositionX by one step and clamps it between the plot's
            // left edge and _maxX. The comparisons use truncated integer pixels.
            if (addFlag)
            {
                if ((int)_trendContainer.PositionX > (int)(_maxX - _width))
                {
                    _trendContainer.PositionX = _maxX;
                }
                else if ((int)_trendContainer.PositionX < (int)_preX)
                {
                    _trendContainer.PositionX = _preX;
                }
                else
                {
                    _trendContainer.PositionX = _trendContainer.PositionX + _width;
                }
            }
            else
            {
                if ((int)_trendContainer.PositionX < (int)(_preX + _width))
                {
                    _trendContainer.PositionX = _preX;
                }
                else if ((int)_trendContainer.PositionX > (int)_maxX)
                {
                    _trendContainer.PositionX = _maxX;
                }
                else
                {
                    _trendContainer.PositionX = _trendContainer.PositionX - _width;
                }
            }
            // The mouse position follows the keyboard cursor so tags and crosshair draw at the
            // same place.
            _trendContainer.MouseX = _trendContainer.PositionX;
            _trendContainer.CurrentIndex = GetIndexByPositionX(true, _trendContainer.PositionX, out _trendContainer.CurrentDayIndex);
            OneDayTrendDataRec td;
            // Day index -1 reads the current day. Other days are looked up in DataPastDayDic by
            // history date entry CurrentDayIndex+1, and 0 is returned if the list or the entry is
            // missing.
            if (_trendContainer.CurrentDayIndex == -1)
            {
                td = DataCurrentDay;
            }
            else
            {
                if (Dc.GetHisTradeDate(Code) == null||Dc.GetHisTradeDate(Code).Count<=0|| !DataPastDayDic.TryGetValue(Dc.GetHisTradeDate(Code)[_trendContainer.CurrentDayIndex + 1], out td))
                {
                    return 0.0f;
                }
            }
            if (td == null)
            {
                return 0f;
            }
            // Past days and the current day without an auction index MintDatas directly. With an
            // auction, indices below the pre-market count read PreMintDatas, and higher indices
            // are shifted back by LastPointIndexCallAuction+1 into MintDatas.
            if ( _trendContainer.CurrentDayIndex != -1 || (_trendContainer.CurrentDayIndex == -1 && _tempCallAuction.Equals(0f)))
            {
                price = GetPrice(td.MintDatas[_trendContainer.CurrentIndex].Price, td, _trendContainer.CurrentIndex);
            }
            else
            {
                if (_trendContainer.CurrentIndex < DataCurrentDay.PreMintDatas.Length)
                {
                    price = GetPrice(td.PreMintDatas[_trendContainer.CurrentIndex].Price, td, _trendContainer.CurrentIndex);
                }
                else
                {
                    price = GetPrice(td.MintDatas[_trendContainer.CurrentIndex - LastPointIndexCallAuction-1].Price, td, _trendContainer.CurrentIndex - LastPointIndexCallAuction-1);
                }
            }

            // The return value is the new cursor x. The early exits return 0 instead.
            return _trendContainer.PositionX;
        }
    }
}
