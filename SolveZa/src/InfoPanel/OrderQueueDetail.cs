using System;
using System.Drawing;
using LorreNor;
using SolveZa.Base;
using SolveZa.OrderQueue;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 买卖盘某一档的委托队列明细（点买卖盘弹出的小窗里）：订阅该代码的委托队列，按买/卖画出各笔委托；
    /// 队列行数变了就让窗口按行数改高（OnCallResize 返回能放下的行数）
    /// </summary>
    class OrderQueueDetail : QuoteControlBase
    {
        private OrderQueueChart _chart;

        /// <summary>按行数改窗口高度，返回实际放得下的行数</summary>
        public event Func<int, int> OnCallResize;

        /// <summary>队列所属代码（弹窗换档时直接赋值）</summary>
        public new int Code
        {
            get { return base.Code; }
            set { SetCode(value); }
        }

        /// <summary>这一档的价格</summary>
        public float Price { get; set; }

        public bool IsBuy { get; set; }

        /// <summary>窗口已按队列行数展开过</summary>
        public bool HasExpanded { get; set; }

        private OrderQueueChart Chart
        {
            get
            {
                if (_chart == null || _chart.Code != Code)
                {
                    _chart = new OrderQueueChart(Code, IsBuy);
                    _chart.ParentControl = ParentControl;
                }
                _chart.ClientRectangle = ClientRectangle;
                return _chart;
            }
        }

        public override void SubscribeData()
        {
            if (Code == 0)
            {
                return;
            }
            ReqOrderQueueDataPacket reqOrder = new ReqOrderQueueDataPacket();
            reqOrder.Code = Code;
            Cm.Request(reqOrder);
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (!(e.DataPacket is ResOrderQueueDataPacket) || !ParentControl.IsHandleCreated || !(ParentControl is CtrlCommon))
            {
                return;
            }
            if (!HasExpanded && OnCallResize != null && Dc.GetOrderQueueData(Code, IsBuy) != null)
            {
                HasExpanded = true;
                OnCallResize(Chart.LayoutRowCount);
            }
            SafeDrawChart sd = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
            ParentControl.Invoke(sd, this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            if (Code == 0)
            {
                return;
            }
            Chart.DrawChart(graphics, Dc.GetOrderQueueData(Code, IsBuy), 0, IsBuy, Code);
        }
    }
}
