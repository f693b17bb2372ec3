using LorreNor;
using SolveZa.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 宏观监控：左表为个股关联的市场指标（5/20/60日、年初至今涨跌幅），右表为经济指标（前值、中值、较前值）
    /// </summary>
    class MacroIndexMonitorContainer : QuoteControlBase
    {
        MacroIndexMonitorReportContainer _LeftGridContainer;
        MacroIndexMonitorReportContainer _RightGridContainer;
        ReqIndicatorsReportDataPacket _LeftReqDataPacket;
        ReqIndicatorsReportDataPacket _RightReqDataPacket;

        public MacroIndexMonitorContainer()
        {
            _LeftGridContainer = CreateGridContainer(ReportConfigDefines.Rep_MacroIndexLeft);
            _RightGridContainer = CreateGridContainer(ReportConfigDefines.Rep_MacroIndexRight);
        }

        private MacroIndexMonitorReportContainer CreateGridContainer(string reportType)
        {
            MacroIndexMonitorReportContainer gridContainer = new MacroIndexMonitorReportContainer(ReportConfigDefines.ST_MacroIndex, reportType);
            gridContainer.KeyIndex = FieldIndex.MineCode;
            gridContainer.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);
            gridContainer.SetGridRowHeight(QuoteFontManager.Caculate_Dpi_PX(21));
            gridContainer.ShowHScroll = true;
            gridContainer.ShowVScroll = true;
            Charts.Add(gridContainer);
            return gridContainer;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // 左右两表各占一半，中间留一像素
            Rectangle rect = this.ClientRectangle;
            int leftWidth = rect.Width / 2;
            _LeftGridContainer.ClientRectangle = new Rectangle(rect.X, rect.Y, leftWidth, rect.Height);
            _RightGridContainer.ClientRectangle = new Rectangle(rect.X + leftWidth + 1, rect.Y, rect.Width - leftWidth - 1, rect.Height);
        }

        public override void RequestData()
        {
            if (this.Code == 0)
                return;
            _LeftReqDataPacket = new ReqIndicatorsReportDataPacket(this.Code, IndicateRequestType.LeftIndicatorsReport);
            _RightReqDataPacket = new ReqIndicatorsReportDataPacket(this.Code, IndicateRequestType.RightIndicatorsReport);
            Cm.Request(_LeftReqDataPacket);
            Cm.Request(_RightReqDataPacket);
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            ResIndicatorsReportDataPacket res = e.DataPacket as ResIndicatorsReportDataPacket;
            if (res == null)
                return;
            List<Dictionary<FieldIndex, object>> dataSource = new List<Dictionary<FieldIndex, object>>();
            if (_LeftReqDataPacket != null && res.MsgId == _LeftReqDataPacket.MsgId && res.LeftItems != null)
            {
                foreach (StockIndicatorLeftItem item in res.LeftItems)
                {
                    Dictionary<FieldIndex, object> curDataRow = NewRow(item, item.MacroId, item.MacroName, item.ReportDate, item.Current, item.Frequency);
                    curDataRow[FieldIndex.UpDownRange5Day] = item.DifferRangeDay5;
                    curDataRow[FieldIndex.UpDownRange20Day] = item.DifferRangeDay20;
                    curDataRow[FieldIndex.UpDownRange60Day] = item.DifferRangeDay60;
                    curDataRow[FieldIndex.UpDownRangeYear] = item.DifferRangeYTD;
                    dataSource.Add(curDataRow);
                }
                ShowRows(_LeftGridContainer, dataSource);
            }
            else if (_RightReqDataPacket != null && res.MsgId == _RightReqDataPacket.MsgId && res.RightItems != null)
            {
                foreach (StockIndicatorRightItem item in res.RightItems)
                {
                    Dictionary<FieldIndex, object> curDataRow = NewRow(item, item.MacroId, item.MacroName, item.ReportDate, item.Current, item.Frequency);
                    curDataRow[FieldIndex.PreClosePrice] = item.Previous;
                    curDataRow[FieldIndex.AveragePrice] = item.Central;
                    curDataRow[FieldIndex.UpDownAmount] = item.Compare;
                    dataSource.Add(curDataRow);
                }
                ShowRows(_RightGridContainer, dataSource);
            }
        }

        private static Dictionary<FieldIndex, object> NewRow(StockIndicatorItem item, string macroId, string macroName, DateTime reportDate, float current, DateFrequency frequency)
        {
            Dictionary<FieldIndex, object> curDataRow = new Dictionary<FieldIndex, object>();
            curDataRow[FieldIndex.AppendMacIndex] = item;
            curDataRow[FieldIndex.MineCode] = macroId;
            curDataRow[FieldIndex.CnName] = macroName;
            curDataRow[FieldIndex.ShortDate] = reportDate.ToString("yyyyMMdd");
            curDataRow[FieldIndex.Vr] = current;
            curDataRow[FieldIndex.DateFrequency] = frequency;
            return curDataRow;
        }

        private void ShowRows(MacroIndexMonitorReportContainer gridContainer, List<Dictionary<FieldIndex, object>> dataSource)
        {
            gridContainer.DataSource = dataSource;
            var safeDraw = new QuoteControlBase.SafeDraw(gridContainer.DrawGrid);
            if (ParentControl != null && ParentControl.IsHandleCreated)
                ParentControl.Invoke(safeDraw);
        }
    }
}
