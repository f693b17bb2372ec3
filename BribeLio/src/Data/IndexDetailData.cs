using System;
using System.Collections.Generic;
using EmQTCP;
using LorreNor;

namespace BribeLio.Data
{
    /// <summary>
    /// 指数详情数据：订阅一组指数的详情推送，每收到一个代码的详情即通知一次（字段存入数据中心）。
    /// </summary>
    public class IndexDetailData
    {
        public delegate void IndexDataReceivedHandler(int code);

        /// <summary>
        /// 收到某个订阅代码的详情
        /// </summary>
        public event IndexDataReceivedHandler DataReceived;

        private readonly List<int> _codes;
        private readonly ConnectManager _cm;
        private readonly List<DataPacket> _packets = new List<DataPacket>();

        public IndexDetailData(List<int> codes)
        {
            _codes = codes;
            _cm = ConnectManager.CreateInstance();
        }

        /// <summary>
        /// 开始订阅
        /// </summary>
        public void Start()
        {
            _cm.DoCMReceiveData -= Cm_DoCMReceiveData;
            _cm.DoCMReceiveData += Cm_DoCMReceiveData;
            _packets.Clear();
            foreach (int code in _codes)
            {
                ReqStockDetailLev2DataPacket packet = new ReqStockDetailLev2DataPacket();
                packet.Code = code;
                packet.IsPush = true;
                _packets.Add(packet);
            }
            if (_packets.Count > 0)
                _cm.Request(_packets);
        }

        /// <summary>
        /// 停止订阅：同一 MsgId 的非推送请求取消推送
        /// </summary>
        public void Stop()
        {
            _cm.DoCMReceiveData -= Cm_DoCMReceiveData;
            foreach (DataPacket packet in _packets)
                packet.IsPush = false;
            _cm.Request(_packets);
            _packets.Clear();
        }

        void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            ResStockDetailLev2DataPacket packet = e.DataPacket as ResStockDetailLev2DataPacket;
            if (packet != null && _codes.Contains(packet.Code) && DataReceived != null)
                DataReceived(packet.Code);
        }
    }
}
