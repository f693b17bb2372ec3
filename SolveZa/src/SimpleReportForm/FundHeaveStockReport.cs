using LorreNor;
using SolveZa.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SolveZa.SimpleReportForm
{
    /// <summary>
    /// 基金重仓股
    /// </summary>
    class FundHeaveStockReport : QuoteControlBase
    {
        SimpleReportFormContainer _GridContainer;
        OrgDataPacket _ReqDataPacket;

        /// <summary>
        /// 重仓股列表（内码）
        /// </summary>
        List<int> _Stocks;

        public FundHeaveStockReport()
        {
            _GridContainer = new SimpleReportFormContainer(MarketType.LDZS, ReportConfigDefines.ST_FundHeave, ReportConfigDefines.Rep_FundHeaveStock);
            _GridContainer.KeyIndex = FieldIndex.StockCode;
            _GridContainer.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);
            _GridContainer.SetGridRowHeight(QuoteFontManager.Caculate_Dpi_PX(21));
            _GridContainer.ShowHScroll = false;
            _GridContainer.ShowVScroll = true;
            Charts.Add(_GridContainer);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _GridContainer.ClientRectangle = this.ClientRectangle;
        }

        protected override void OnCodeChanged()
        {
            // 换代码时先清掉上一只基金的行
            if (_Stocks != null && _Stocks.Count > 0)
            {
                _Stocks.Clear();
                ShowStocks();
            }
            base.OnCodeChanged();
        }

        public override void RequestData()
        {
            if (this.Code == 0)
                return;

            switch (Dc.GetMarketType(this.Code))
            {
                // 理财产品用理财请求，其他用基金请求（同 FundManager）
                case MarketType.TQ:
                case MarketType.TR:
                case MarketType.TT:
                case MarketType.TU:
                case MarketType.TV:
                case MarketType.TW:
                    _ReqDataPacket = new ReqFinanceHeaveStockReport();
                    break;
                default:
                    _ReqDataPacket = new ReqFundHeaveStockReport();
                    break;
            }
            ((ReqFundManager)_ReqDataPacket).Code = this.Code;
            this.CurrentMsgId = _ReqDataPacket.MsgId;
            Cm.Request(_ReqDataPacket);
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // ResFinanceHeaveStockReport 是 ResFundHeaveStockReport 的子类
            if (e.DataPacket is ResFundHeaveStockReport && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                _Stocks = Dc.GetFieldDataListInt(this.Code, FieldIndex.FundHoldShareList) ?? new List<int>(0);
                ShowStocks();
            }
        }

        private void ShowStocks()
        {
            List<Dictionary<FieldIndex, object>> dataSource = new List<Dictionary<FieldIndex, object>>(_Stocks.Count);
            foreach (int code in _Stocks)
            {
                Dictionary<FieldIndex, object> curDataRow = new Dictionary<FieldIndex, object>();
                curDataRow[FieldIndex.StockCode] = Dc.GetFieldDataString(code, FieldIndex.Code);
                curDataRow[FieldIndex.StockName] = Dc.GetFieldDataString(code, FieldIndex.StockName);
                curDataRow[FieldIndex.FundHoldShare] = Dc.GetFieldDataSingle(code, FieldIndex.FundHoldShare);
                curDataRow[FieldIndex.FundHoldValue] = Dc.GetFieldDataSingle(code, FieldIndex.FundHoldValue);
                curDataRow[FieldIndex.FundStockValueRange] = Dc.GetFieldDataSingle(code, FieldIndex.FundStockValueRange);
                curDataRow[FieldIndex.BGQDate] = Dc.GetFieldDataInt32(code, FieldIndex.BGQDate);
                dataSource.Add(curDataRow);
            }

            _GridContainer.DataSource = dataSource;
            var safeDraw = new QuoteControlBase.SafeDraw(_GridContainer.DrawGrid);
            if (ParentControl != null && ParentControl.IsHandleCreated)
                ParentControl.Invoke(safeDraw);
        }
    }
}
