using LorreNor;
using SolveZa.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SolveZa.SimpleReportForm
{
    /// <summary>
    /// 持有个股的基金（个股页）
    /// </summary>
    class HeaveFundReport : QuoteControlBase
    {
        SimpleReportFormContainer _GridContainer;
        ReqFinanceHeaveFundReprotDataPacket _ReqDataPacket;

        /// <summary>
        /// 持股基金列表（内码）
        /// </summary>
        List<int> _Funds;

        public HeaveFundReport()
        {
            _GridContainer = new SimpleReportFormContainer(MarketType.LDZS, ReportConfigDefines.ST_FundHeave, ReportConfigDefines.Rep_HeaveFund);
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
            // 换代码时先清掉上一只股票的行
            if (_Funds != null && _Funds.Count > 0)
            {
                _Funds.Clear();
                ShowFunds();
            }
            base.OnCodeChanged();
        }

        public override void RequestData()
        {
            if (this.Code == 0)
                return;

            _ReqDataPacket = new ReqFinanceHeaveFundReprotDataPacket();
            _ReqDataPacket.Code = this.Code;
            this.CurrentMsgId = _ReqDataPacket.MsgId;
            Cm.Request(_ReqDataPacket);
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResFinanceHeaveFundReprotDataPacket && this.CurrentMsgId == e.DataPacket.MsgId)
            {
                _Funds = Dc.GetFieldDataListInt(this.Code, FieldIndex.FundFundReprot) ?? new List<int>(0);
                ShowFunds();
            }
        }

        private void ShowFunds()
        {
            List<Dictionary<FieldIndex, object>> dataSource = new List<Dictionary<FieldIndex, object>>(_Funds.Count);
            foreach (int code in _Funds)
            {
                Dictionary<FieldIndex, object> curDataRow = new Dictionary<FieldIndex, object>();
                curDataRow[FieldIndex.StockCode] = Dc.GetFieldDataString(code, FieldIndex.Code);
                curDataRow[FieldIndex.StockName] = Dc.GetFieldDataString(code, FieldIndex.StockName);
                curDataRow[FieldIndex.FundParaname] = Dc.GetFieldDataString(code, FieldIndex.FundParaname);
                curDataRow[FieldIndex.FundHoldShare] = Dc.GetFieldDataSingle(code, FieldIndex.FundHoldShare);
                curDataRow[FieldIndex.FundHoldValue] = Dc.GetFieldDataSingle(code, FieldIndex.FundHoldValue);
                curDataRow[FieldIndex.FundNetValueRange] = Dc.GetFieldDataSingle(code, FieldIndex.FundNetValueRange);
                curDataRow[FieldIndex.FundDecYearhb] = Dc.GetFieldDataSingle(code, FieldIndex.FundDecYearhb);
                curDataRow[FieldIndex.FundFmanager] = Dc.GetFieldDataString(code, FieldIndex.FundFmanager);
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
