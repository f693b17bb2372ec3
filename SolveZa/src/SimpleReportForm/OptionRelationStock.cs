/*
 * Shows a quote report over the option market, anchored to the security linked to the current
 * option Code. On a code change the linked security code is read locally. If it reads as zero, a
 * request is sent, and the matching reply triggers a second read. ShowRelationStock turns the
 * linked code into a sector ID through its option block and detail record, configures the report,
 * and fetches data only when the parent CtrlCommon is active. RequestData and CancelSubscribeData
 * start and stop the report's work thread alongside the base handlers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using SolveZa.Base;

using LorreNor;
using EmQTCP;

namespace SolveZa.SimpleReportForm
{
    internal class OptionRelationStock : QuoteControlBase
    {
        private SolveZa.ReportForm.CodeTopMarketQuoteReportContainer _QuoteReport;

        public OptionRelationStock()
        {
            _QuoteReport = new SolveZa.ReportForm.CodeTopMarketQuoteReportContainer(MarketType.MARKET_OPTION, ReportConfigDefines.ST_Option, "StockRelationOption", false, false);
            _QuoteReport.SetFieldIndexList(ReportForm.ReportFormRequestFieldMananger.ReqOptionMarketQuoteFields);
            _QuoteReport.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);

            this.Charts.Add(_QuoteReport);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A collapsed area gives the report a zero-size rectangle. Otherwise the report fills
            // the width but stops 5 pixels short of the bottom.
            if (ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
            {
                _QuoteReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 0, 0);
            }
            else
            {
                _QuoteReport.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y,
                    ClientRectangle.Width, ClientRectangle.Height - 5);
            }
        }

        protected override void OnCodeChanged()
        {
            int subSecurityUniCode = DllImportHelper.GetFieldDataInt32(Code, FieldIndex.iField_OptionContractMarket);

            // A zero value means the linked security code is not available locally yet, so it is
            // requested instead of shown.
            if (subSecurityUniCode == 0)
            {
                RequestSubSecurityUniCode();
            }
            else
            {
                ShowRelationStock(subSecurityUniCode);
            }
        }

        private void RequestSubSecurityUniCode()
        {
            ReqOptionLinkedSecurityDataPacket reqPacket = new ReqOptionLinkedSecurityDataPacket(Code);
            // Storing the message ID lets the reply handler react only to the latest request. A
            // reply whose MsgId differs is ignored.
            msgID = reqPacket.MsgId;

            Cm.Request(reqPacket);
        }

        int msgID = 0;

        string _BlockID = string.Empty;

        private void ShowRelationStock(int subSecurityUniCode)
        {
            // An unknown block, a zero code or a missing detail record leaves the sector empty.
            if (subSecurityUniCode != 0)
            {
                OptionBlockType blockType = (OptionBlockType)Dc.GetFieldDataInt32(subSecurityUniCode, FieldIndex.iField_OptionBlock);
                if (blockType == OptionBlockType.Na)
                {
                    _BlockID = string.Empty;
                }
                else
                {
                    StockOptionRec stockRec = null;
                    // Clearing the ID before the lookup leaves it empty whenever
                    // TryGetOptionStockDetailRecs yields no record.
                    _BlockID = string.Empty;
                    Dc.TryGetOptionStockDetailRecs(blockType, subSecurityUniCode, out stockRec);
                    if (stockRec != null)
                    {
                        _BlockID = stockRec.BlockIdTotal.ToString();
                    }
                }
            }
            else
            {
                _BlockID = string.Empty;
            }


            // The top code and sector are set even when they are zero or empty, which replaces any
            // earlier sector on the report.
            _QuoteReport.SetTopCode(subSecurityUniCode);
            _QuoteReport.SectorID = _BlockID;
            // The current option Code is passed as a one-item list to SetGridRedCode.
            _QuoteReport.SetGridRedCode(new List<int> { Code });

            // When the parent is not an active CtrlCommon, the report keeps the new settings
            // without requesting or subscribing.
            if (ParentControl is CtrlCommon && (ParentControl as CtrlCommon).Active)
            {
                _QuoteReport.RequestData();
                _QuoteReport.SubscribeData();
            }
        }

        public override void RequestData()
        {
            base.RequestData();
            // The work thread starts after the base request.
            _QuoteReport.StartWorkThread();
        }

        public override void CancelSubscribeData()
        {
            // The work thread is stopped before the base class cancels its subscriptions.
            _QuoteReport.StopWorkThread();
            base.CancelSubscribeData();
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResOptionLinkedSecurityDataPacket
                && msgID == e.DataPacket.MsgId)
            {
                // The linked code is read again after the reply. If it is still zero,
                // ShowRelationStock shows an empty sector and no new request is sent.
                int subSecurityUniCode = DllImportHelper.GetFieldDataInt32(Code, FieldIndex.iField_OptionContractMarket);
                ShowRelationStock(subSecurityUniCode);
            }

            // Every packet, matched or not, still reaches the base handler.
            base.Cm_DoCMReceiveData(sender, e);
        }
    }
}
