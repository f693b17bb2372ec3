using System.Drawing;
using System.Windows.Forms;
using DalsaVexDataCore;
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

        public frmBlockOwner()
        {
            Text = "所属板块";
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Size = new Size(QuoteFontManager.Caculate_Dpi_PX(560), QuoteFontManager.Caculate_Dpi_PX(320));
            _ctrlBlockOwner = new CtrlBlockOwner { Dock = DockStyle.Fill };
            Controls.Add(_ctrlBlockOwner);
            Shown += (sender, e) => _ctrlBlockOwner.GetData();
        }

        /// <summary>显示某证券的所属板块</summary>
        public void SetCode(int code)
        {
            _ctrlBlockOwner.CurrentCode = code;
            // 所属板块由数据中心在板块指数的成分到达时记下：取各板块指数的成分，到齐后重读
            DataCenterCore dc = DataCenterCore.CreateInstance();
            foreach (int index in dc.GetBlockItems(EnumBlockType.BT_Unkown))
            {
                dc.GetBlockStockListOrg(dc.GetBrimeVikPublishCode(index), (blockId, codes) =>
                {
                    if (IsHandleCreated && !IsDisposed)
                        BeginInvoke(new MethodInvoker(_ctrlBlockOwner.GetData));
                });
            }
        }
    }
}
