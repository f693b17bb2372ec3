/*
 * Shows an index bar made of one market-quote report container that fills the control. Each
 * request looks up the block code for the current index code and points the container at that
 * block. The serial number is reset only when the block changes. It then issues the base request
 * and starts the container's work thread. Cancelling stops that thread before the base cancel
 * runs.
 */
#region

using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using SolveZa.Base;
using SolveZa.ReportForm;

#endregion

namespace SolveZa.SimpleReportForm
{
    /// <summary>
    ///     报表样式_简版报表_指数条
    /// </summary>
    internal class IndexElement : QuoteControlBase
    {
        private readonly MarketQuoteReportContainer _QuoteReportContainer;
        private string _IndexBlockID = string.Empty; //指数代码对应的板块代码

        public IndexElement()
        {
            _QuoteReportContainer =
                new MarketQuoteReportContainer(MarketType.市场_None, ReportConfigDefines.Rep_MarketQuote, true, true);
            _QuoteReportContainer.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);
            Charts.Add(_QuoteReportContainer);
        }

        protected override void OnCodeChanged()
        {
            // Clearing the sector means the next RequestData always sees a different block and
            // resets the serial number, even when the new code maps to the same block.
            _QuoteReportContainer.SectorID = string.Empty;
            base.OnCodeChanged();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            if (_QuoteReportContainer != null)
            {
                // A zero or negative size collapses the container to an empty rectangle at the
                // same origin.
                if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
                {
                    _QuoteReportContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 0, 0);
                    return;
                }

                _QuoteReportContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, Width,
                    Height);
            }
        }

        public override void RequestData()
        {
            _IndexBlockID = Dc.GetEmIndexPublishCode(Code);
            if (!string.IsNullOrEmpty(_IndexBlockID))
            {
                if (_QuoteReportContainer.SectorID != _IndexBlockID)
                {
                    _QuoteReportContainer.SectorID = _IndexBlockID;
                    _QuoteReportContainer.SetSerialNumber(0);
                }
            }
            else
            {
                // An index with no block code leaves the container's sector empty.
                _QuoteReportContainer.SectorID = string.Empty;
            }

            base.RequestData();
            _QuoteReportContainer.StartWorkThread();
        }

        public override void CancelSubscribeData()
        {
            _QuoteReportContainer.StopWorkThread();
            base.CancelSubscribeData();
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
        }
    }
}
