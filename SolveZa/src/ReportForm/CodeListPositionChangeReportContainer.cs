using LorreNor;

namespace SolveZa.ReportForm
{
    /// <summary>
    /// 基于代码列表的增仓排名报表：与资金流向的代码列表报表相同的应答处理，请求净流入报表的增仓字段。
    /// </summary>
    internal class CodeListPositionChangeReportContainer : CodeListMoneyFlowReportContainer
    {
        private OrgDataPacket _reqDataPacket = null;

        public CodeListPositionChangeReportContainer(MarketType marketType, string sectorType, string reportType, bool vScrollEnable, bool hScrollEnable)
            : base(marketType, sectorType, reportType, vScrollEnable, hScrollEnable)
        {
        }

        public override void RequestData()
        {
            CancelSubscribeData();
            if (this._SectorElementCache != null && this._SectorElementCache.Count == 0)
            {
                return;
            }
            ReqCustomNetInFlowReportOrgDataPacket req = new ReqCustomNetInFlowReportOrgDataPacket();
            req.FieldIndexList = ReportFormRequestFieldMananger.ReqPositionChangeReportFields;
            req.FieldFlag = 1;
            req.CustomCodeList = this._SectorElementCache;
            _reqDataPacket = req;
            CurrentMsgId = req.MsgId;
            Cm.Request(req);
        }

        public override void CancelSubscribeData()
        {
            base.CancelSubscribeData();
            if (_reqDataPacket != null)
            {
                _reqDataPacket.IsPush = false;
                Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }
    }
}
