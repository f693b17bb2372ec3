using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// K 线数据浮窗：承载 KLineStatistics，按标题列表逐行显示十字光标所在 K 线的数据
    /// </summary>
    public class KlineLabelForm : Form
    {
        public int _labelWidth;
        public int _rowHeight;
        public List<KeyValuePair<string, FieldIndex>> _titleList;

        private readonly KLineStatistics _statistics;

        public KlineLabelForm(KLineContainer container)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            _labelWidth = QuoteFontManager.Caculate_Dpi_PX(64);
            _rowHeight = QuoteFontManager.CurrentQuoteFont.Font8.Height + 2;
            _titleList = new List<KeyValuePair<string, FieldIndex>>
            {
                new KeyValuePair<string, FieldIndex>("时间", FieldIndex.DateField),
                new KeyValuePair<string, FieldIndex>("开盘", FieldIndex.KLineOpen),
                new KeyValuePair<string, FieldIndex>("最高", FieldIndex.KLineHigh),
                new KeyValuePair<string, FieldIndex>("最低", FieldIndex.KLineLow),
                new KeyValuePair<string, FieldIndex>("收盘", FieldIndex.KLineClose),
                new KeyValuePair<string, FieldIndex>("涨跌", FieldIndex.UpDown),
                new KeyValuePair<string, FieldIndex>("涨幅", FieldIndex.UpPercent),
                new KeyValuePair<string, FieldIndex>("振幅", FieldIndex.Wave),
                new KeyValuePair<string, FieldIndex>("成交量", FieldIndex.KLineVolume),
                new KeyValuePair<string, FieldIndex>("成交额", FieldIndex.Amount),
                new KeyValuePair<string, FieldIndex>("换手率", FieldIndex.Turnover),
            };
            _statistics = new KLineStatistics { ParentContainer = container };
            LabelHost host = new LabelHost(_statistics) { Dock = DockStyle.Fill };
            Controls.Add(host);
            ClientSize = new Size(_labelWidth + 1, _rowHeight * (_titleList.Count * 2 + 2) + 1);
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>浮窗里的行情控件，只放一个统计容器</summary>
        private class LabelHost : CtrlCommon
        {
            private readonly QuoteControlBase _content;

            public LabelHost(QuoteControlBase content)
            {
                _content = content;
                ControlBases.Add(content);
                content.ParentControl = this;
                content.Active = true;
                IsInstanceCreated = true;
            }

            protected override void OnSizeChanged(System.EventArgs e)
            {
                base.OnSizeChanged(e);
                if (_content != null)
                    _content.ClientRectangle = new Rectangle(0, 0, Width, Height);
            }
        }
    }
}
