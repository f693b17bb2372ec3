using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DalsaVexDataCore;
using EmQTCP;
using LorreNor;
using SolveZa.Controls;

namespace SolveZa.Service
{
    /// <summary>
    /// 所属板块窗口：承载 CtrlBlockOwner，列出一只证券所属的各板块
    /// </summary>
    public class frmBlockOwner : Form
    {
        private readonly CtrlBlockOwner _ctrlBlockOwner;
        private readonly ConnectManager _cm = ConnectManager.CreateInstance();
        /// <summary>所属各板块指数的报价订阅（涨跌幅、领涨股及其涨跌幅）</summary>
        private ReqCustomReportOrgDataPacket _quotes;

        public frmBlockOwner()
        {
            Text = "所属板块";
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new Size(QuoteFontManager.Caculate_Dpi_PX(560), QuoteFontManager.Caculate_Dpi_PX(320));
            _ctrlBlockOwner = new CtrlBlockOwner { Dock = DockStyle.Fill };
            Controls.Add(_ctrlBlockOwner);
            Shown += (sender, e) => Reread();
            _cm.DoCMReceiveData += Cm_DoCMReceiveData;
            FormClosed += (sender, e) =>
            {
                _cm.DoCMReceiveData -= Cm_DoCMReceiveData;
                Subscribe(null);
            };
        }

        /// <summary>显示某证券的所属板块</summary>
        public void SetCode(int code)
        {
            _ctrlBlockOwner.CurrentCode = code;
            // 所属板块由数据中心在板块指数的成分到达时记下：取各板块指数的成分，到齐后重读
            DataCenterCore dc = DataCenterCore.CreateInstance();
            foreach (int index in dc.GetBlockItems(EnumBlockType.BT_Unkown))
            {
                dc.GetBlockStockListOrg(dc.GetEmIndexPublishCode(index), (blockId, codes) =>
                {
                    if (IsHandleCreated && !IsDisposed)
                        BeginInvoke(new MethodInvoker(Reread));
                });
            }
        }

        /// <summary>重读各板块，并订阅其板块指数的报价：推送到来时重读，涨跌幅与领涨股随行情走</summary>
        private void Reread()
        {
            _ctrlBlockOwner.GetData();
            List<int> blocks = DllImportHelper.GetFieldDataListInt(_ctrlBlockOwner.CurrentCode, FieldIndex.RelateIndexCode) ?? new List<int>();
            if (_quotes == null || !_quotes.CustomCodeList.SequenceEqual(blocks))
                Subscribe(blocks);
        }

        /// <summary>退掉旧的订阅，订阅这些板块指数（null 或空：只退订）</summary>
        private void Subscribe(List<int> blocks)
        {
            if (_quotes != null)
            {
                _quotes.IsPush = false;
                _cm.Request(_quotes);
                _quotes = null;
            }
            if (blocks == null || blocks.Count == 0)
                return;
            _quotes = new ReqCustomReportOrgDataPacket { CustomCodeList = blocks };
            // 涨跌幅由数据中心按最新价与昨收算出（CalculateFieldData），两者一起要
            _quotes.FieldIndexList = new List<short> { (short)ReqFieldIndexOrg.Code, (short)ReqFieldIndexOrg.Now, (short)ReqFieldIndexOrg.PreClose,
                (short)ReqFieldIndexOrg.DifferRange, (short)ReqFieldIndexOrg.LeadStockCode, (short)ReqFieldIndexOrg.DifferRangeLead1 };
            _cm.Request(_quotes);
        }

        private void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            ReqCustomReportOrgDataPacket quotes = _quotes;
            if (quotes != null && e.DataPacket != null && e.DataPacket.MsgId == quotes.MsgId && IsHandleCreated && !IsDisposed)
                BeginInvoke(new MethodInvoker(_ctrlBlockOwner.GetData));
        }
    }
}
