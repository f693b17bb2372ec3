/*
 * Shows the fund manager list of the current security in a simple grid. RequestData sends one of
 * two request packets chosen by market and remembers its MsgId. Cm_DoCMReceiveData accepts only
 * the reply to that message, reads the records from Dc, turns each record into a grid row and
 * redraws on the UI thread. A code change empties the grid so the previous security's managers do
 * not stay on screen.
 */
using LorreNor;
using SolveZa.Base;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.SimpleReportForm
{
    /// <summary>
    /// 基金经理
    /// </summary>
    class FundManager : QuoteControlBase
    {
        SimpleReportFormContainer _GridContainer;
        /// <summary>
        /// Last request sent; its MsgId is copied to CurrentMsgId so replies can be matched.
        /// </summary>
        OrgDataPacket _ReqDataPacket;

        /// <summary>
        /// 基金经理列表
        /// </summary>
        List<FundManagerDataRec> _FundManagers;

        public FundManager()
        {
            _GridContainer = new SimpleReportFormContainer(MarketType.LDZS, ReportConfigDefines.ST_FundHeave, ReportConfigDefines.Rep_FundManager);
            //基金经理名称
            _GridContainer.KeyIndex = FieldIndex.FM_Manager;
            _GridContainer.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);
            // Row height is 21 px, scaled for the screen DPI.
            _GridContainer.SetGridRowHeight(QuoteFontManager.Caculate_Dpi_PX(21));
            _GridContainer.ShowHScroll = false;
            _GridContainer.ShowVScroll = true;
            Charts.Add(_GridContainer);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Base sizing runs first, then the grid fills the whole client area.
            base.OnSizeChanged(e);
            _GridContainer.ClientRectangle = this.ClientRectangle;
        }

        protected override void OnCodeChanged()
        {
            // Only a non-empty list is cleared and redrawn; an empty or missing list already shows
            // nothing.
            if (_FundManagers != null && _FundManagers.Count > 0)
            {
                _FundManagers.Clear();
                ShowFundManager();
            }
            base.OnCodeChanged();
        }

        public override void RequestData()
        {
            // Code 0 means no security is set, so nothing is sent.
            if (this.Code == 0)
                return;

            MarketType market = Dc.GetMarketType(this.Code);
            // Markets TQ through TW use ReqFinanceManager, and all others use ReqFundManager.
            switch (market)
            {
                case MarketType.TQ:
                case MarketType.TR:
                case MarketType.TT:
                case MarketType.TU:
                case MarketType.TV:
                case MarketType.TW:
                    _ReqDataPacket = new ReqFinanceManager();
                    ((_ReqDataPacket as ReqFinanceManager)).Code = this.Code;
                    break;
                default:
                    _ReqDataPacket = new ReqFundManager();
                    ((_ReqDataPacket as ReqFundManager)).Code = this.Code;
                    break;
            }

            // Storing the id before sending lets Cm_DoCMReceiveData ignore replies to earlier
            // requests, for example after a quick code change.
            this.CurrentMsgId = _ReqDataPacket.MsgId;
            Cm.Request(_ReqDataPacket);
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Both reply types are read the same way, from Dc for the current Code.
            if (e.DataPacket is ResFundManager && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                _FundManagers = Dc.GetFieldDataFundManager(this.Code);
                // A null result becomes an empty list, so ShowFundManager, which reads
                // _FundManagers.Count, clears the grid instead of throwing.
                if (_FundManagers == null)
                    _FundManagers = new List<FundManagerDataRec>(0);

                ShowFundManager();
            }
            else if (e.DataPacket is ResFinanceManager && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                _FundManagers = Dc.GetFieldDataFundManager(this.Code);
                if (_FundManagers == null)
                    _FundManagers = new List<FundManagerDataRec>(0);

                ShowFundManager();
            }
        }

        /// <summary>
        /// Precondition: _FundManagers is not null; both callers ensure this.
        /// </summary>
        private void ShowFundManager()
        {
            List<Dictionary<FieldIndex, object>> dataSource = new List<Dictionary<FieldIndex, object>>(_FundManagers.Count);
            Dictionary<FieldIndex, object> curDataRow;
            // Each record becomes one row dictionary keyed by FieldIndex, and the grid reads its
            // columns by these keys.
            for (int i = 0; i < _FundManagers.Count; i++)
            {
                curDataRow = new Dictionary<FieldIndex, object>();
                curDataRow[FieldIndex.FM_Manager] = _FundManagers[i].ManagerName;
                curDataRow[FieldIndex.FM_EndDate] = _FundManagers[i].EndDate;
                curDataRow[FieldIndex.FM_BeginDate] = _FundManagers[i].StartDate;
                curDataRow[FieldIndex.FM_CurYrIncome] = _FundManagers[i].AyieldSinces;
                curDataRow[FieldIndex.FM_Rank] = _FundManagers[i].Rank;
                curDataRow[FieldIndex.FM_CumIncome] = _FundManagers[i].YieldSinces;
                curDataRow[FieldIndex.FM_Ratio] = _FundManagers[i].Cyjzhb;
                dataSource.Add(curDataRow);
            }

            _GridContainer.DataSource = dataSource;
            var safeDraw = new QuoteControlBase.SafeDraw(_GridContainer.DrawGrid);
            // Without a window handle the new data source is set but not drawn here.
            if (ParentControl != null && ParentControl.IsHandleCreated)
                ParentControl.Invoke(safeDraw);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
        }

        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
