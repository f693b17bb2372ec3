using System.Collections.Generic;
using SolveZa.Service;
using EmQTCP;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 沪深证券概要（分时旁的信息面板）：各行的字段来自布局配置（Chart），数据由详细行情推送
    /// </summary>
    internal class Gaiyao : InfoPanelChartBase
    {
        public bool IsDynRowHeight;

        public Gaiyao() : base(false)
        {
        }

        /// <summary>
        /// 动态行高时按客户区高度平分各行，但不低于 MinRowHeight
        /// </summary>
        public override int RowHeight
        {
            get
            {
                if (IsDynRowHeight && LayoutRowCount > 0)
                {
                    int rowHeight = ClientRectangle.Height / LayoutRowCount;
                    return rowHeight < MinRowHeight ? MinRowHeight : rowHeight;
                }
                return base.RowHeight;
            }
        }

        public override string ChartName
        {
            get { return "gaiyao"; }
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            if (Code == 0)
            {
                return null;
            }
            ReqNOrderStockDetailLevel2DataPacket packet = new ReqNOrderStockDetailLevel2DataPacket();
            packet.Code = Code;
            CurrentMsgId = packet.MsgId;
            return new List<DataPacket> { packet };
        }

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            bool isValid = e.DataPacket is ResNOrderStockDetailLev2DataPacket
                && ((ResNOrderStockDetailLev2DataPacket)e.DataPacket).Codes.Contains(Code);
            if (isValid && ThreadSafeCheck && ParentControl is CtrlCommon)
            {
                var safeDraw = new QuoteControlBase.SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
                ParentControl.Invoke(safeDraw, new object[] { this });
            }
        }
    }
}
