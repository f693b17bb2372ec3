/*
 * Requests index futures detail data for the current Code and repaints the parent when the
 * matching reply arrives. AddSubscribePacket builds a single request and stores its MsgId in
 * CurrentMsgId. The receive handler runs the repaint only for the right packet type and code, and
 * only when the parent is a CtrlCommon.
 */
using LorreNor;
using System.Collections.Generic;
using SolveZa.Controls;
using SolveZa.Base;
using DalsaVexDataIO;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 股指期货 概要
    /// </summary>
    class IfGaiyao : InfoPanelChartBase
    {
        #region Initialize
        public IfGaiyao() : base(false) {IsFixedRowHeight = false; }
        #endregion
        public override string ChartName
        {
            get { return @"ifgaiyao"; }
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            // With no code selected there is nothing to subscribe to, so the caller gets null
            // instead of an empty list.
            if (Code == 0) return null;
            var dp = new ReqIndexFuturesDetailDataPacket() { Code = Code };
            var dps = new List<DataPacket>();
            dps.Add(dp);
            CurrentMsgId = dp.MsgId;
            return dps;
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResIndexFuturesDetailDataPacket && (e.DataPacket as ResIndexFuturesDetailDataPacket).Code == Code && ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                // The reply may arrive off the UI thread, so InvalidateRegion is marshalled onto
                // the parent control through Invoke.
                QuoteControlBase.SafeDrawChart safeDraw = new QuoteControlBase.SafeDrawChart((ParentControl as CtrlCommon).InvalidateRegion);
                ParentControl.Invoke(safeDraw, this);
            }
        }
    }
}
