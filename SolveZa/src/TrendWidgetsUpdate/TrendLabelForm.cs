using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Controls;

namespace SolveZa.TrendWidgetsUpdate
{
    /// <summary>
    /// 分时数据浮窗：承载 CtrlTrendLabel，按标题列表逐行显示十字光标所在分钟的数据
    /// </summary>
    public class TrendLabelForm : Form
    {
        public int _rowHeight;
        public List<KeyValuePair<string, FieldIndex>> _titleList;

        /// <summary>所属分时容器</summary>
        public TrendContainer ParentContainer;

        /// <summary>打开浮窗的行情控件（键盘事件转给它）</summary>
        public Control ParentCtrlCommon;

        /// <summary>标签控件</summary>
        public CtrlTrendLabel CtrlLabel;

        /// <summary>证券市场（决定显示的行）</summary>
        public MarketType Market;

        public TrendLabelForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            _rowHeight = QuoteFontManager.CurrentQuoteFont.Font8.Height + 2;
            _titleList = new List<KeyValuePair<string, FieldIndex>>
            {
                new KeyValuePair<string, FieldIndex>("时间", FieldIndex.E_RCV_OffsetTime),
                new KeyValuePair<string, FieldIndex>("价格", FieldIndex.E_RCV_Price),
                new KeyValuePair<string, FieldIndex>("均价", FieldIndex.E_RCV_AverPrice),
                new KeyValuePair<string, FieldIndex>("涨跌幅", FieldIndex.E_RCV_Increase),
                new KeyValuePair<string, FieldIndex>("振幅", FieldIndex.E_RCV_ShockRam),
                new KeyValuePair<string, FieldIndex>("成交量", FieldIndex.E_RCV_Amount),
                new KeyValuePair<string, FieldIndex>("成交额", FieldIndex.E_RCV_AmountValue),
                new KeyValuePair<string, FieldIndex>("换手率", FieldIndex.E_RCV_TurnOverRatio),
            };
            CtrlLabel = new CtrlTrendLabel { Dock = DockStyle.Fill, ParentControl = this };
            Controls.Add(CtrlLabel);
        }

        /// <summary>显示前按当前布局定大小并重画</summary>
        public void OnFormShow()
        {
            int width = ParentContainer == null ? QuoteFontManager.Caculate_Dpi_PX(55) : ParentContainer.PreXWidth;
            ClientSize = new Size(width + 1, _rowHeight * (_titleList.Count * 2 + 1) + 1);
            CtrlLabel.LabelChart.ClientRectangle = new Rectangle(0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            CtrlLabel.Invalidate();
        }

        /// <summary>关闭浮窗并放掉标签</summary>
        public void DisposeForm()
        {
            CtrlLabel.DisposeCtrl();
            Close();
        }
    }
}
