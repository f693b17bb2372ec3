/*
 * Draws the title strip above a news panel: a vertical gradient background, the centred title text
 * and, when asked for, "more" and "hide" buttons on the right. Button clicks are raised again as
 * the OnMoreBtnClick and OnHideBtnClick events, and OnSizeChanged places whichever buttons were
 * created.
 */
#region NameSpace
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using LorreNor;
using EmQTCP;
using SolveZa;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.SectorCtrl;
#endregion

namespace SolveZa.NewsReport
{
    /// <summary>
    /// 快讯/研报/公告面板的标题面板类，包含左侧的文本标题和右侧的可能存在的功能按钮
    /// </summary>
    class NewsListViewTitle : QuoteControlBase
    {
        #region 属性
        /// <summary>
        /// 左侧的标题文本
        /// </summary>
        private string _Title = string.Empty;

        /// <summary>
        /// 右侧的 “更多”按钮
        /// </summary>
        private ButtonArrowsContainer _MoreBtn;
        /// <summary>
        /// 右侧隐藏面板按钮
        /// </summary>
        private ButtonArrowsContainer _HideBtn;
        #endregion

        #region 事件
        /// <summary>
        /// “更多”按钮被点击的事件
        /// </summary>
        public event EventHandler OnMoreBtnClick;
        /// <summary>
        /// 隐藏面板按钮被点击
        /// </summary>
        public event EventHandler OnHideBtnClick;
        #endregion

        #region 构造函数
        /// <summary>
        /// A button is created and added to Charts only when its flag is set; otherwise its field
        /// stays null, and Charts.Contains on null is false, which is how OnSizeChanged tells which
        /// buttons exist.
        /// </summary>
        public NewsListViewTitle(string title,bool moreBtn,bool hideBtn)
        {
            _Title = title;
            if (moreBtn)
            {
                _MoreBtn = new ButtonArrowsContainer();
                _MoreBtn.StrText = "更多>>";
                _MoreBtn.Style = ButtonArrowsContainer.BUTTONSTYLE.FUNCTION_NORMALTEXT;
                _MoreBtn.HideButtonClick += new ButtonArrowsContainer.HideButtonClickHandler(_MoreBtn_HideButtonClick);
                Charts.Add(_MoreBtn);
            }
            if (hideBtn)
            {
                _HideBtn = new ButtonArrowsContainer();
                _HideBtn.HideButtonClick += new ButtonArrowsContainer.HideButtonClickHandler(_HideBtn_HideButtonClick);
                Charts.Add(_HideBtn);
            }
        }
        #endregion

        #region 事件处理方法
        private void _MoreBtn_HideButtonClick(object sender, MouseEventArgs e)
        {
            // The event is raised again with the button as sender, and nothing happens when no one
            // has subscribed.
            if (OnMoreBtnClick != null)
                OnMoreBtnClick(sender, e);
        }
        private void _HideBtn_HideButtonClick(object sender, MouseEventArgs e)
        {
            if (OnHideBtnClick != null)
                OnHideBtnClick(sender, e);
        }
        #endregion

        protected override void OnSizeChanged(EventArgs e)
        {
            // Button width is 45 px scaled for DPI. Buttons are right-aligned with a 2 px margin,
            // and the hide button has a fixed height of 15. When both exist, "more" sits 2 px left
            // of "hide". Example: right edge 300 and width 45 put "hide" at x 253 and "more" at x
            // 206.
            int btnSize = QuoteFontManager.Caculate_Dpi_PX(45);
            if (!(Charts.Contains(_HideBtn)) && Charts.Contains(_MoreBtn))
            {
                _MoreBtn.ClientRectangle = new Rectangle(ClientRectangle.Right - btnSize - 2, ClientRectangle.Top + 1, btnSize, ClientRectangle.Height);
            }
            else if (Charts.Contains(_HideBtn) && !(Charts.Contains(_MoreBtn)))
            {
                _HideBtn.ClientRectangle = new Rectangle(ClientRectangle.Right - btnSize - 2, ClientRectangle.Top + 1, btnSize, 15);
            }
            else if (Charts.Contains(_HideBtn) && Charts.Contains(_MoreBtn))
            {
                _HideBtn.ClientRectangle = new Rectangle(ClientRectangle.Right - btnSize - 2, ClientRectangle.Top + 1, btnSize, 15);
                _MoreBtn.ClientRectangle = new Rectangle(_HideBtn.Left - btnSize - 2, ClientRectangle.Top + 1, btnSize, ClientRectangle.Height);
            }
            base.OnSizeChanged(e);
        }

        protected override void OnCodeChanged()
        {
            // Repaints on a code change even though the title text does not depend on the code.
            InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            // An inactive title draws nothing, not even its buttons.
            if (!Active) return;

            RectangleF drawRect = new RectangleF(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height);
            // An angle of 90 gives a top-to-bottom gradient. The brush is created on each paint
            // and disposed right after filling.
            LinearGradientBrush backBrush = new LinearGradientBrush(drawRect, ColorThemeManager.CurrentColorTheme.NewsTitleBackBeginColor, ColorThemeManager.CurrentColorTheme.NewsTitleBackEndColor, 90);
            graphics.FillRectangle(backBrush, drawRect);
            backBrush.Dispose();

            graphics.DrawLine(QuoteDrawService.PenNewsTitleBackUpLightColor, ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right, ClientRectangle.Top);
            // The right split line ends at y Height-1, not at Bottom-1.
            graphics.DrawLine(QuoteDrawService.PenNewsTitleSplitColor, ClientRectangle.Right - 1, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Height - 1);
            RectangleF textRect = new RectangleF(ClientRectangle.X, ClientRectangle.Y + 2, ClientRectangle.Width, ClientRectangle.Height - 1);
            graphics.DrawString(_Title, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushNewsTitleTextColor, textRect, QuoteDrawService.StringFormat_VCenter_HCenter);
            // Buttons are drawn last so they sit on top of the background and the text.
            foreach (QuoteChartBase chart in Charts)
                chart.DrawBackground(graphics);
        }

        public override void Dispose()
        {
            // Clearing the events drops references to subscribers before the base disposal.
            OnMoreBtnClick = null;
            OnHideBtnClick = null;
            base.Dispose();
        }
    }
}
