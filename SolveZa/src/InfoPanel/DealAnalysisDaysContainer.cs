/*
 * Hosts a DealAnalysisChart under a three-tab strip and feeds it capital-flow figures for the
 * current Code. A ReqCapitalFlow subscription is sent when Code is non-zero. When a matching
 * response arrives, or the user switches tab, the figures are read back from
 * Dc.GetCapitalFlowData. Tab 0, 1 or 2 takes FlowDays[1], [2] or [3], divides each amount by 10000
 * and writes it into the chart's arrays, then repaints. OnSizeChanged stacks the title, the tabs
 * and the chart vertically.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SolveZa.Base;
using SolveZa.CommonControls;
using LorreNor;
using EmQTCP;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 多日透析
    /// </summary>
    class DealAnalysisDaysContainer : QuoteControlBase
    {
        /// <summary>
        /// The chart is a DealAnalysisChart; its drawing code is not in this file, only its
        /// BuyVolume and SellVolume arrays are filled here.
        /// </summary>
        private DealAnalysisChart _analysisChart;
        private HTabContainer _hTab;

        /// <summary>
        /// The chart is added to Charts before the tab strip. The tab-change event is wired here so
        /// that a click refills the chart. The initial 30-pixel tab width is replaced by a third of
        /// the control's width on resize.
        /// </summary>
        public DealAnalysisDaysContainer()
        {
            _analysisChart = new DealAnalysisChart();
            this.Charts.Add(_analysisChart);

            _hTab = new HTabContainer();
            _hTab.CoverBackGround = true;
            _hTab.TabItemWidth = 30;
            _hTab.SetTabCaption(new string[] { "3天", "5天", "10天" });
            _hTab.ActiveChangedHandle += new HTabContainer.ActiveChanged(HTabActiveChangedHandle);
            this.Charts.Add(_hTab);
        }

        /// <summary>
        /// Ignores both arguments and reads _hTab.ActiveIndex instead. If no capital-flow data
        /// exists for Code, nothing changes and no repaint is requested. An index outside 0..2
        /// leaves the arrays as they were but still repaints.
        /// </summary>
        void HTabActiveChangedHandle(int old, int active)
        {
            var data = Dc.GetCapitalFlowData(this.Code);
            if (data == null) return;
            switch (_hTab.ActiveIndex)
            {
                case 0:
                    // Dividing by 10000 puts the raw amounts in the unit named by the chart's axis
                    // label. Array indexes follow the chart's order, from 0 for small to 3 for
                    // super.
                    _analysisChart.BuyVolume[0] = data.FlowDays[1].SmallBuy / 10000.0;
                    _analysisChart.BuyVolume[1] = data.FlowDays[1].MiddleBuy / 10000.0;
                    _analysisChart.BuyVolume[2] = data.FlowDays[1].LargeBuy / 10000.0;
                    _analysisChart.BuyVolume[3] = data.FlowDays[1].SuperBuy / 10000.0;
                    _analysisChart.SellVolume[0] = data.FlowDays[1].SmallSell / 10000.0;
                    _analysisChart.SellVolume[1] = data.FlowDays[1].MiddleSell / 10000.0;
                    _analysisChart.SellVolume[2] = data.FlowDays[1].LargeSell / 10000.0;
                    _analysisChart.SellVolume[3] = data.FlowDays[1].SuperSell / 10000.0;
                    break;
                case 1:
                    _analysisChart.BuyVolume[0] = data.FlowDays[2].SmallBuy / 10000.0;
                    _analysisChart.BuyVolume[1] = data.FlowDays[2].MiddleBuy / 10000.0;
                    _analysisChart.BuyVolume[2] = data.FlowDays[2].LargeBuy / 10000.0;
                    _analysisChart.BuyVolume[3] = data.FlowDays[2].SuperBuy / 10000.0;
                    _analysisChart.SellVolume[0] = data.FlowDays[2].SmallSell / 10000.0;
                    _analysisChart.SellVolume[1] = data.FlowDays[2].MiddleSell / 10000.0;
                    _analysisChart.SellVolume[2] = data.FlowDays[2].LargeSell / 10000.0;
                    _analysisChart.SellVolume[3] = data.FlowDays[2].SuperSell / 10000.0;
                    break;
                case 2:
                    _analysisChart.BuyVolume[0] = data.FlowDays[3].SmallBuy / 10000.0;
                    _analysisChart.BuyVolume[1] = data.FlowDays[3].MiddleBuy / 10000.0;
                    _analysisChart.BuyVolume[2] = data.FlowDays[3].LargeBuy / 10000.0;
                    _analysisChart.BuyVolume[3] = data.FlowDays[3].SuperBuy / 10000.0;
                    _analysisChart.SellVolume[0] = data.FlowDays[3].SmallSell / 10000.0;
                    _analysisChart.SellVolume[1] = data.FlowDays[3].MiddleSell / 10000.0;
                    _analysisChart.SellVolume[2] = data.FlowDays[3].LargeSell / 10000.0;
                    _analysisChart.SellVolume[3] = data.FlowDays[3].SuperSell / 10000.0;
                    break;
            }
            InvalidateRegion(this);
        }

        /// <summary>
        /// Lays out by rows of RowHeight: the title at half a row, the tabs one row tall from 1.5
        /// rows down, and the chart filling everything from 3 rows down. Example: Y 0, Height 300
        /// and RowHeight 18 put the tabs at 27 to 45 and the chart at 54 with height 246. Each tab
        /// gets a third of the width by integer division.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            _analysisChart.ClientRectangle = new Rectangle(
                this.ClientRectangle.X,
                Convert.ToInt32(this.ClientRectangle.Y + 3 * this.RowHeight),
                this.ClientRectangle.Width,
                Convert.ToInt32(this.ClientRectangle.Height - 3 * this.RowHeight)
                );
            if (_hTab != null)
            {
                _hTab.TabItemWidth = this.ClientRectangle.Width / 3;
                _hTab.ClientRectangle = new Rectangle(
                    this.ClientRectangle.X,
                    this.ClientRectangle.Y + Convert.ToInt32(1.5f * this.RowHeight),
                    this.ClientRectangle.Width,
                    this.RowHeight
                    );
            }
            InvalidateRegion(this);
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Acts only on capital-flow responses for this Code, and only when the parent is a
            // CtrlCommon whose handle exists. The repaint goes through Control.Invoke, which
            // requires a created handle.
            if (e.DataPacket is ResCapitalFlowDataPacket && ((ResCapitalFlowDataPacket)e.DataPacket).CapitalFlowData.Code == this.Code && base.ParentControl.IsHandleCreated && base.ParentControl is CtrlCommon)
            {
                // Reads the figures from Dc rather than from the packet, and applies the same
                // tab-to-FlowDays mapping as the tab handler.
                var data = Dc.GetCapitalFlowData(this.Code);
                if(_hTab != null)
                {
                    switch (_hTab.ActiveIndex)
                    {
                        case 0:
                            _analysisChart.BuyVolume[0] = data.FlowDays[1].SmallBuy / 10000.0;
                            _analysisChart.BuyVolume[1] = data.FlowDays[1].MiddleBuy / 10000.0;
                            _analysisChart.BuyVolume[2] = data.FlowDays[1].LargeBuy / 10000.0;
                            _analysisChart.BuyVolume[3] = data.FlowDays[1].SuperBuy / 10000.0;
                            _analysisChart.SellVolume[0] = data.FlowDays[1].SmallSell / 10000.0;
                            _analysisChart.SellVolume[1] = data.FlowDays[1].MiddleSell / 10000.0;
                            _analysisChart.SellVolume[2] = data.FlowDays[1].LargeSell / 10000.0;
                            _analysisChart.SellVolume[3] = data.FlowDays[1].SuperSell / 10000.0;
                            break;
                        case 1:
                            _analysisChart.BuyVolume[0] = data.FlowDays[2].SmallBuy / 10000.0;
                            _analysisChart.BuyVolume[1] = data.FlowDays[2].MiddleBuy / 10000.0;
                            _analysisChart.BuyVolume[2] = data.FlowDays[2].LargeBuy / 10000.0;
                            _analysisChart.BuyVolume[3] = data.FlowDays[2].SuperBuy / 10000.0;
                            _analysisChart.SellVolume[0] = data.FlowDays[2].SmallSell / 10000.0;
                            _analysisChart.SellVolume[1] = data.FlowDays[2].MiddleSell / 10000.0;
                            _analysisChart.SellVolume[2] = data.FlowDays[2].LargeSell / 10000.0;
                            _analysisChart.SellVolume[3] = data.FlowDays[2].SuperSell / 10000.0;
                            break;
                        case 2:
                            _analysisChart.BuyVolume[0] = data.FlowDays[3].SmallBuy / 10000.0;
                            _analysisChart.BuyVolume[1] = data.FlowDays[3].MiddleBuy / 10000.0;
                            _analysisChart.BuyVolume[2] = data.FlowDays[3].LargeBuy / 10000.0;
                            _analysisChart.BuyVolume[3] = data.FlowDays[3].SuperBuy / 10000.0;
                            _analysisChart.SellVolume[0] = data.FlowDays[3].SmallSell / 10000.0;
                            _analysisChart.SellVolume[1] = data.FlowDays[3].MiddleSell / 10000.0;
                            _analysisChart.SellVolume[2] = data.FlowDays[3].LargeSell / 10000.0;
                            _analysisChart.SellVolume[3] = data.FlowDays[3].SuperSell / 10000.0;
                            break;
                    }
                }
                else
                {
                    // With no tab strip, the first period, FlowDays[1], is shown, the same as tab
                    // 0.
                    _analysisChart.BuyVolume[0] = data.FlowDays[1].SmallBuy / 10000.0;
                    _analysisChart.BuyVolume[1] = data.FlowDays[1].MiddleBuy / 10000.0;
                    _analysisChart.BuyVolume[2] = data.FlowDays[1].LargeBuy / 10000.0;
                    _analysisChart.BuyVolume[3] = data.FlowDays[1].SuperBuy / 10000.0;
                    _analysisChart.SellVolume[0] = data.FlowDays[1].SmallSell / 10000.0;
                    _analysisChart.SellVolume[1] = data.FlowDays[1].MiddleSell / 10000.0;
                    _analysisChart.SellVolume[2] = data.FlowDays[1].LargeSell / 10000.0;
                    _analysisChart.SellVolume[3] = data.FlowDays[1].SuperSell / 10000.0;
                }
                // Invoke runs the parent's InvalidateRegion on the thread that owns the parent
                // control and waits until it returns.
                SafeDrawChart safeDrawChart = new SafeDrawChart(((CtrlCommon)base.ParentControl).InvalidateRegion);
                base.ParentControl.Invoke(safeDrawChart, this);
            }
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            // Builds one capital-flow request for Code and records its MsgId in CurrentMsgId
            // before returning it as the only packet.
            ReqCapitalFlow req = new ReqCapitalFlow();
            req.Code = this.Code;
            CurrentMsgId = req.MsgId;
            return new List<DataPacket>() {(DataPacket)req};
        }

        public override void SubscribeData()
        {
            // A Code of 0 skips subscribing entirely, so no request is built.
            if (this.Code == 0) return;
            base.SubscribeData();
        }

        public override void DrawBackground(Graphics graphics)
        {
            // Draws the base background first, then the title half a row below the top, in the
            // space above the tab strip.
            base.DrawBackground(graphics);
            graphics.DrawString("历史成交透析", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushColorNormal, this.ClientRectangle.X + 5, this.ClientRectangle.Y + this.RowHeight * 0.5f);
        }

        public override void Dispose()
        {
            // Disposes the chart, which releases its brushes, and then the tab strip, clearing
            // each field before the base Dispose runs.
            if (_analysisChart != null)
            {
                _analysisChart.Dispose();
                _analysisChart = null;
            }
            if (_hTab != null)
            {
                _hTab.Dispose();
                _hTab = null;
            }
            base.Dispose();
        }
    }
}
