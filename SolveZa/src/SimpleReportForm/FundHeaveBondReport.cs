using LorreNor;
using SolveZa.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SolveZa.SimpleReportForm
{
    /// <summary>
    /// 基金重仓债券
    /// </summary>
    class FundHeaveBondReport : QuoteControlBase
    {
        SimpleReportFormContainer _GridContainer;
        OrgDataPacket _ReqDataPacket;

        /// <summary>
        /// 重仓债券列表（内码）
        /// </summary>
        List<int> _Stocks;

        public FundHeaveBondReport()
        {
            _GridContainer = new SimpleReportFormContainer(MarketType.LDZS, ReportConfigDefines.ST_FundHeave, ReportConfigDefines.Rep_FundHeaveBond);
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
                    _ReqDataPacket = new ReqFinanceKeyBondReport();
                    break;
                default:
                    _ReqDataPacket = new ReqKeyBondReport();
                    break;
            }
            ((ReqFundManager)_ReqDataPacket).Code = this.Code;
            this.CurrentMsgId = _ReqDataPacket.MsgId;
            Cm.Request(_ReqDataPacket);
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // ResFinanceKeyBondReport 是 ResKeyBondReport 的子类
            if (e.DataPacket is ResKeyBondReport && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                _Stocks = Dc.GetFieldDataListInt(this.Code, FieldIndex.FundHoldBondList) ?? new List<int>(0);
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
                curDataRow[FieldIndex.FundHoldValue] = Dc.GetFieldDataSingle(code, FieldIndex.FundHoldValue);
                curDataRow[FieldIndex.FundNetValueRange] = Dc.GetFieldDataSingle(code, FieldIndex.FundNetValueRange);
                curDataRow[FieldIndex.FundBondRange] = Dc.GetFieldDataSingle(code, FieldIndex.FundBondRange);
                curDataRow[FieldIndex.BondTomrtyyear] = Dc.GetFieldDataSingle(code, FieldIndex.BondTomrtyyear);
                curDataRow[FieldIndex.BondStrZtpj] = Dc.GetFieldDataString(code, FieldIndex.BondStrZtpj);
                curDataRow[FieldIndex.BondType] = Dc.GetFieldDataString(code, FieldIndex.BondType);
                curDataRow[FieldIndex.BondMarket] = Dc.GetFieldDataString(code, FieldIndex.BondMarket);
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
