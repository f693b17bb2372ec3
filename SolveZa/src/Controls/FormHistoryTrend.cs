using System.Windows.Forms;

namespace SolveZa.Controls
{
    /// <summary>
    /// 历史分时窗口：承载一个 CtrlHistoryTrendShow（某一历史交易日的分时）
    /// </summary>
    public class FormHistoryTrend : Form
    {
        /// <summary>窗口里的历史分时控件</summary>
        public CtrlHistoryTrendShow CtrlHistoryTrend;

        public FormHistoryTrend(int code, LorreNor.MarketType marketType)
        {
            Text = "历史分时";
            StartPosition = FormStartPosition.CenterParent;
            CtrlHistoryTrend = new CtrlHistoryTrendShow(code, marketType) { Dock = DockStyle.Fill, ParentControl = this };
            Controls.Add(CtrlHistoryTrend);
        }
    }
}
