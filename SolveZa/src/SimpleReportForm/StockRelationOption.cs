/*
 * Shows an option quote report for the current code's option block, filling this control's area
 * except a 5 pixel strip at the bottom. The report's work thread runs while data is subscribed.
 */
using System;
using System.Drawing;

using LorreNor;
using SolveZa.Base;
using SolveZa.ReportForm;

namespace SolveZa.SimpleReportForm
{
    //相关期权
    internal class StockRelationOption: QuoteControlBase
    {
        private MarketQuoteReportContainer _QuoteReport;
        private string _BlockID = string.Empty;

        public StockRelationOption()
        {
            _QuoteReport = new MarketQuoteReportContainer(MarketType.mkHuShen, ReportConfigDefines.ST_Option, "StockRelationOption", false, false);
            _QuoteReport.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);

            Charts.Add(_QuoteReport);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero or negative size collapses the report to an empty rectangle at the same
            // origin.
            if ((ClientRectangle.Width <= 0) || (ClientRectangle.Height <= 0))
            {
                _QuoteReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 0, 0);
                return;
            }
            _QuoteReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height - 5);
        }

        protected override void OnCodeChanged()
        {
            // The OPT_System value is cast to OptionBlockType. Na clears the block ID; otherwise
            // the block's total ID becomes the report's SectorID. If no record is found, _BlockID
            // keeps its previous value.
            OptionBlockType eOptionBlockType = (OptionBlockType)Dc.GetFieldDataInt32(Code, FieldIndex.OPT_System);
            if (eOptionBlockType == OptionBlockType.Na)
            {
                this._BlockID = string.Empty;
            }
            else
            {
                StockOptionRec rec = null;
                Dc.TryGetOptionStockDetailRecs(eOptionBlockType, Code, out rec);
                if (rec != null)
                    this._BlockID = rec.BlockIdTotal.ToString();
            }
            _QuoteReport.SectorID = _BlockID;
        }

        public override void RequestData()
        {
            base.RequestData();

            _QuoteReport.StartWorkThread();
        }

        public override void CancelSubscribeData()
        {
            // The work thread is stopped with the subscription; RequestData starts it again.
            _QuoteReport.StopWorkThread();
            base.CancelSubscribeData();
        }
    }
}
