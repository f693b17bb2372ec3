using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.CommonControls
{
    /// <summary>
    /// 个股页左侧的竖排页签（分时、K线、成交明细……）：每个页签一格，文字竖写，点中即切换
    /// </summary>
    public class VTabContainerNew : QuoteControlBase
    {
        private readonly List<string> _listTabString = new List<string>();
        private readonly List<string> _listTabStringId = new List<string>();
        private int _activeIndex;

        /// <summary>活动页签变化时引发（旧序号，新序号）</summary>
        public event ActiveChanged ActiveChangedHandle;

        /// <summary>各页签的 Id，与标题一一对应</summary>
        public List<string> ListTabStringId
        {
            get { return _listTabStringId; }
        }

        public int ActiveIndex
        {
            get { return _activeIndex; }
            set
            {
                int old = _activeIndex;
                _activeIndex = value;
                if (old != value && ActiveChangedHandle != null)
                {
                    ActiveChangedHandle(old, value);
                }
                InvalidateRegion(this);
            }
        }

        public void SetTabCaption(string[] captions)
        {
            _listTabString.Clear();
            _listTabString.AddRange(captions);
            if (_activeIndex >= _listTabString.Count)
            {
                _activeIndex = 0;
            }
            InvalidateRegion(this);
        }

        /// <summary>只改序号，不引发事件也不重画；越界的序号不理</summary>
        public void SetIndexOnly(int index)
        {
            if (index >= 0 && index < _listTabString.Count)
            {
                _activeIndex = index;
            }
        }

        private int ItemHeight
        {
            get { return _listTabString.Count == 0 ? 0 : Math.Min(ClientRectangle.Height / _listTabString.Count, QuoteFontManager.Caculate_Dpi_PX(80)); }
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            int h = ItemHeight;
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                for (int i = 0; i < _listTabString.Count; i++)
                {
                    Rectangle rect = new Rectangle(ClientRectangle.X, ClientRectangle.Y + i * h, ClientRectangle.Width - 1, h - 1);
                    graphics.DrawRectangle(QuoteDrawService.PenBarBorderColor, rect);
                    // 竖写：每个字一行
                    graphics.DrawString(string.Join("\n", Array.ConvertAll(_listTabString[i].ToCharArray(), c => c.ToString())), QuoteFontManager.CurrentQuoteFont.Font9,
                        i == _activeIndex ? QuoteDrawService.BrushColorHTabFontSelect : QuoteDrawService.BrushVTabTextNormalColor, rect, format);
                }
            }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            int h = ItemHeight;
            if (h <= 0 || !ClientRectangle.Contains(e.Location))
            {
                return;
            }
            int index = (e.Y - ClientRectangle.Y) / h;
            if (index < _listTabString.Count)
            {
                ActiveIndex = index;
            }
        }
    }
}
