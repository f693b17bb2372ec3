/*
 * Shows a scrollable list of forum posts for the current security code, under a title bar with
 * column headings and two buttons: one to write a new post, one to open the forum page. The posts
 * live in the shared BBSManager.BBSContent list. BBSManager.OnBBSReceived is handed to the UI
 * thread, which resets the scroll bar and repaints. The scroll bar position becomes CurrentIndex,
 * the first visible post. Mouse moves set MouseCurrentIndex, a row offset from CurrentIndex, and
 * both are added when a row is drawn or clicked. Clicks build forum URLs from the post link,
 * security code and market, and open them in a web panel or an app page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.BBS;
using DalsaVexDataCore;
using CyriTo;
using System.Linq;
using System.Drawing.Drawing2D;

namespace SolveZa.BBS
{
    /// <summary>
    /// Hosts a row-drawing chart and a vertical scroll bar, and paints the title bar and both
    /// buttons itself.
    /// </summary>
    public class BBSContainer: QuoteControlBase
    {
        /// <summary>
        /// Draws the rows from a first index, a visible row count and a hovered row offset, all
        /// supplied by DrawBackground.
        /// </summary>
        private BBSChart chart;
        /// <summary>
        /// Its position is the index in BBSContent of the first visible post.
        /// </summary>
        private VScrollContainer vScroll;

        public BBSContainer()
        {
            chart = new BBSChart();
            vScroll = new VScrollContainer();

           
            // The size may still be empty here, which makes VisibleRowCount -1. OnSizeChanged sets
            // the range again once the container is laid out.
            vScroll.SetScrollData(VisibleRowCount, BBSManager.BBSContent.Count);
            vScroll.PositionChanged += vScroll_PositionChanged;

            Charts.Add(chart);
            Charts.Add(vScroll);

            // This subscription is removed again in Dispose.
            BBSManager.OnBBSReceived += BBSManager_OnBBSReceived;

            #region shareholderUI
            _shareholdermenu = new ContextMenuStrip();
            // The item opens a fixed forum page. The menu it belongs to is only shown from
            // CalculateMouseIndex, when the pointer rests on a shareholder badge.
            _holderDetailItem = new ToolStripMenuItem("查看详情", null, (a, b) =>
            {
                InfoPanelUtility.ShowWebContent("升级成股东", EmQTCP.ConnectManager.ForumUrl + "gubapc/gudong.html");
            }, "detail");
            // Hides the menu as soon as the pointer leaves it, so a menu opened by hovering does
            // not stay open.
            _shareholdermenu.MouseLeave += _holderDetailItem_MouseLeave;
            _shareholdermenu.Items.Add(_holderDetailItem);
            #endregion

        }

        private void _holderDetailItem_MouseLeave(object sender, EventArgs e)
        {
            if (_shareholdermenu.Visible)
                _shareholdermenu.Hide();
        }

        /// <summary>
        /// Index in BBSContent of the top visible row. The scroll bar sets it, and a code change
        /// resets it to 0.
        /// </summary>
        private int CurrentIndex = 0;

        FrmReadPost readForm;

        #region Event Callback
        /// <summary>
        /// Invoke runs OnBbsRevice on the thread that owns the parent's handle. If that handle does
        /// not exist yet, the notice is dropped.
        /// </summary>
        void BBSManager_OnBBSReceived()
        {
            SafeDraw d = new SafeDraw(OnBbsRevice);
            if (ParentControl.IsHandleCreated)
                ParentControl.Invoke(d);
        }

        /// <summary>
        /// 收到论坛数据回调
        /// </summary>
        void OnBbsRevice()
        {
            // New data always starts at the top. The range is then recomputed from the new post
            // count.
            vScroll.Position = 0;
            vScroll.SetScrollData(VisibleRowCount, BBSManager.BBSContent.Count);
            if (ParentControl != null)
            {
                try
                {
                    // Repaints through the parent's InvalidateRegion. If the parent is not a
                    // CtrlCommon, the cast throws, and that error is logged here instead of being
                    // raised.
                    SafeDrawChart d = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);

                    if (ParentControl.IsHandleCreated)
                        ((CtrlCommon)ParentControl).Invoke(d, this);
                }
                catch (Exception ex)
                {
                    LogUtilities.LogMessage("BBSManager_OnBBSReceived：" + ex.ToString());
                }
            }
        }

        /// <summary>
        /// The hovered row is cleared because the row under the pointer now shows a different post.
        /// </summary>
        void vScroll_PositionChanged(int pos)
        {
            CurrentIndex = pos;
            MouseCurrentIndex = -1;
            InvalidateRegion(this);
        }
        #endregion

        public int VisibleRowCount
        {
            get
            {
                // Counts whole rows and subtracts one for the title row. Example: height 200 and
                // RowHeight 19 give 200 - 10 = 190, 190 / 19 = 10, and 10 - 1 = 9 rows.
                return (ClientRectangle.Height - ClientRectangle.Height % RowHeight) / RowHeight - 1;
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The scroll bar is a 12 px strip on the right, starting one row below the top. The
            // chart fills the rest below the 19 px title bar.
            vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12, ClientRectangle.Y + RowHeight, 12, ClientRectangle.Height - this.RowHeight);
            vScroll.SetScrollData(VisibleRowCount, BBSManager.BBSContent.Count);
            chart.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 19, ClientRectangle.Width-12, ClientRectangle.Height - 19);
            // The new-post button is 42x17 px, 290 px from the right edge. The forum button's
            // rectangle is placed relative to it during painting.
            _newpost = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 290, ClientRectangle.Y + 1, 42, 17);
            InvalidateRegion(this);
        }

        public override void RequestData()
        {
            // Posts for this code come back later through OnBBSReceived.
            BBSManager.RequestData(this.Code);
        }

        protected override void OnCodeChanged()
        {
            // Empties the shared list so posts from the previous code are neither drawn nor
            // clickable before new data arrives.
            BBSManager.BBSContent.Clear();
            CurrentIndex = 0;
            InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
            //绘制标题
            Rectangle titleRect = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, 19);
            // The title bar gradient brush is disposed right after the fill.
            LinearGradientBrush titleintesternalBrush = new LinearGradientBrush(titleRect, System.Drawing.Color.FromArgb(40, 40, 40), Color.FromArgb(25, 25, 25), LinearGradientMode.Vertical);
            //绘制标题背景
            graphics.FillRectangle(titleintesternalBrush, titleRect);
            titleintesternalBrush.Dispose();
            titleintesternalBrush = null;
            //绘制头顶线
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelHighLight, ClientRectangle.X, ClientRectangle.Y, ClientRectangle.X + ClientRectangle.Width - 1, ClientRectangle.Y);

            Rectangle titlesRect;
            // Headings sit at fixed offsets. The title column is Width - 375 px wide. The author
            // heading is right-aligned and ends 140 px from the right edge.
            titlesRect = new Rectangle(ClientRectangle.X + 5, ClientRectangle.Y + 2, 60, 19);
            graphics.DrawString("点击",QuoteFontManager.CurrentQuoteFont.Font8,QuoteDrawService.BrushBBSTitle, titlesRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            titlesRect = new Rectangle(ClientRectangle.X + 65, ClientRectangle.Y + 2, 50, 19);
            graphics.DrawString("回复",QuoteFontManager.CurrentQuoteFont.Font8,  QuoteDrawService.BrushBBSTitle, titlesRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            titlesRect = new Rectangle(ClientRectangle.X + 115, ClientRectangle.Y + 2, ClientRectangle.Width - 375, 19);
            graphics.DrawString("标题",QuoteFontManager.CurrentQuoteFont.Font8,  QuoteDrawService.BrushBBSTitle, titlesRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            titlesRect = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 260, ClientRectangle.Y + 2, 120, 19);
            graphics.DrawString("作者",QuoteFontManager.CurrentQuoteFont.Font8,  QuoteDrawService.BrushBBSTitle, titlesRect, QuoteDrawService.StringFormat_VCenter_HRight);
            titlesRect = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 135, ClientRectangle.Y + 2, 80, 19);
            graphics.DrawString("最后更新",QuoteFontManager.CurrentQuoteFont.Font8,  QuoteDrawService.BrushBBSTitle, titlesRect, QuoteDrawService.StringFormat_VCenter_HLeft);
            titlesRect = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 50, ClientRectangle.Y + 2, 50, 19);
            graphics.DrawString("发布日",QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSTitle, titlesRect, QuoteDrawService.StringFormat_VCenter_HLeft);

            //绘制 发新帖按钮
            if (_isNewPostSelected)
            {
                // Both branches draw the same button: a gradient fill, a border, a 1 px highlight
                // along the inner top and left edges, and the caption centred 2 px below the
                // middle. Only the colours change when the button is hovered.
                LinearGradientBrush newpostBrush = new LinearGradientBrush(_newpost, ColorThemeManager.CurrentColorTheme.BBSButtonMouseOnBackgroundBeginColor, ColorThemeManager.CurrentColorTheme.BBSButtonMouseOnBackgroundEndColor, LinearGradientMode.Vertical);
                graphics.FillRectangle(newpostBrush, _newpost);
                newpostBrush.Dispose();
                graphics.DrawRectangle(QuoteDrawService.PenBBSButtonMouseOnBorderHighlightColor, _newpost);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonMouseOnBorderHighlightColor, _newpost.X + 1, _newpost.Y + 1, _newpost.X + _newpost.Width - 1, _newpost.Y + 1);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonMouseOnBorderHighlightColor, _newpost.X + 1, _newpost.Y + 1, _newpost.X + 1, _newpost.Y + _newpost.Height - 1);
                graphics.DrawString("发新帖", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSButtonCaptionMouseOn, new PointF(_newpost.X + _newpost.Width / 2, _newpost.Y + _newpost.Height / 2 + 2), QuoteDrawService.StringFormat_VCenter_HCenter);
            }
            else
            {
                LinearGradientBrush newpostBrush = new LinearGradientBrush(_newpost, ColorThemeManager.CurrentColorTheme.BBSButtonBackgroundBeginColor, ColorThemeManager.CurrentColorTheme.BBSButtonBackgroundEndColor, LinearGradientMode.Vertical);
                graphics.FillRectangle(newpostBrush, _newpost);
                newpostBrush.Dispose();
                graphics.DrawRectangle(QuoteDrawService.PenBBSButtonBorderColor, _newpost);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonBorderHighlightColor, _newpost.X + 1, _newpost.Y + 1, _newpost.X + _newpost.Width - 1, _newpost.Y + 1);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonBorderHighlightColor, _newpost.X + 1, _newpost.Y + 1, _newpost.X + 1, _newpost.Y + _newpost.Height - 1);
                graphics.DrawString("发新帖", QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSButtonCaption, new PointF(_newpost.X + _newpost.Width / 2, _newpost.Y + _newpost.Height / 2 + 2), QuoteDrawService.StringFormat_VCenter_HCenter);
            }

            //绘制 进入股吧按钮
            string gupabTitle = string.Format("进入{0}吧", Dc.GetFieldDataString(Code, FieldIndex.StockName));
            // The button is sized to the text. Example: text 60 px wide gives a 65 px button at
            // _newpost.X - 75, which ends 10 px left of the new-post button.
            int gupabTitleWidth =Convert.ToInt32( graphics.MeasureString(gupabTitle, QuoteFontManager.CurrentQuoteFont.Font8).Width);
            _gubalink = new Rectangle(_newpost.X-gupabTitleWidth-15, _newpost.Y, gupabTitleWidth+5, 17);
            if (_isGubalinkSelected)
            {
                LinearGradientBrush newpostBrush = new LinearGradientBrush(_gubalink, ColorThemeManager.CurrentColorTheme.BBSButtonMouseOnBackgroundBeginColor, ColorThemeManager.CurrentColorTheme.BBSButtonMouseOnBackgroundEndColor, LinearGradientMode.Vertical);
                graphics.FillRectangle(newpostBrush, _gubalink);
                newpostBrush.Dispose();
                graphics.DrawRectangle(QuoteDrawService.PenBBSButtonMouseOnBorderHighlightColor, _gubalink);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonMouseOnBorderHighlightColor, _gubalink.X + 1, _gubalink.Y + 1, _gubalink.X + _gubalink.Width - 1, _gubalink.Y + 1);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonMouseOnBorderHighlightColor, _gubalink.X + 1, _gubalink.Y + 1, _gubalink.X + 1, _gubalink.Y + _gubalink.Height - 1);
                graphics.DrawString(gupabTitle, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSButtonCaptionMouseOn, new PointF(_gubalink.X + _gubalink.Width / 2, _gubalink.Y + _gubalink.Height / 2 + 2), QuoteDrawService.StringFormat_VCenter_HCenter);
            }
            else
            {
                LinearGradientBrush newpostBrush = new LinearGradientBrush(_gubalink, ColorThemeManager.CurrentColorTheme.BBSButtonBackgroundBeginColor, ColorThemeManager.CurrentColorTheme.BBSButtonBackgroundEndColor, LinearGradientMode.Vertical);
                graphics.FillRectangle(newpostBrush, _gubalink);
                newpostBrush.Dispose();
                graphics.DrawRectangle(QuoteDrawService.PenBBSButtonBorderColor, _gubalink);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonBorderHighlightColor, _gubalink.X + 1, _gubalink.Y + 1, _gubalink.X + _gubalink.Width - 1, _gubalink.Y + 1);
                graphics.DrawLine(QuoteDrawService.PenBBSButtonBorderHighlightColor, _gubalink.X + 1, _gubalink.Y + 1, _gubalink.X + 1, _gubalink.Y + _gubalink.Height - 1);
                graphics.DrawString(gupabTitle, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSButtonCaption, new PointF(_gubalink.X + _gubalink.Width / 2, _gubalink.Y + _gubalink.Height / 2 + 2), QuoteDrawService.StringFormat_VCenter_HCenter);
            }

            // Rows are drawn after the title bar, and the scroll bar is drawn last, over the right
            // strip.
            chart.DrawData(graphics, CurrentIndex, VisibleRowCount, MouseCurrentIndex);
            vScroll.DrawBackground(graphics);
        }

        /// <summary>
        /// _gubalink is only set in DrawBackground, so its hit test uses the rectangle from the
        /// last paint.
        /// </summary>
        private Rectangle _newpost, _gubalink;

        private bool _isNewPostSelected = false;

        private bool _isGubalinkSelected = false;

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            // The buttons are tested before the rows; over a button the row hover is cleared.
            if (_newpost.Contains(e.Location))
            {
                _isNewPostSelected = true;
                _isGubalinkSelected = false;
                MouseCurrentIndex = -1;
                this.ParentControl.Cursor = Cursors.Hand;
            }
            else if (_gubalink.Contains(e.Location))
            {
                _isGubalinkSelected = true;
                _isNewPostSelected = false;
                MouseCurrentIndex = -1;
                this.ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                _isGubalinkSelected = false;
                _isNewPostSelected = false;
                MouseCurrentIndex = CalculateMouseIndex(e.X, e.Y);
            }
               
            // Repaints on every move so the button and row highlights follow the pointer.
            this.InvalidateRegion(this);
        }

        public override void OnMouseHover(object sender, MouseEventArgs e)
        {
            base.OnMouseHover(sender, e);
            // Called only to open the shareholder menu. The returned row is ignored because
            // OnMouseMove already sets the hover.
            CalculateMouseIndex(e.X, e.Y, true);
        }

        public override bool OnMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Wheel input goes to the scroll bar, and the container reports it as handled.
            vScroll.OnMouseWheel(sender, e);
            return true;
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);

            // A hovered row is checked first. MouseCurrentIndex is an offset from CurrentIndex, so
            // their sum indexes BBSContent.
            if (MouseCurrentIndex >= 0 && MouseCurrentIndex + CurrentIndex < BBSManager.BBSContent.Count)
            {
                // Only the last two comma-separated parts are used, as code and id. Example:
                // "x,600000,123.html" gives code "600000" and id "123". A link with no comma does
                // nothing.
                string[] linkints = BBSManager.BBSContent[MouseCurrentIndex + CurrentIndex].Link.Split(new char[] { ',' });
                if (linkints.Length > 1)
                {
                    // 进入网页显示
                    string tit = string.Format("{0}", BBSManager.BBSContent[MouseCurrentIndex + CurrentIndex].Title);
                    string url;

                    // For the two index markets, the lower-cased market enum name is put in front
                    // of the code from the link.
                    switch (this.Market)
                    {
                        case MarketType.沪指:
                        case MarketType.深指:
                            // Trim removes any of the characters in htmlEnd from both ends, not
                            // the suffix ".html" as a unit.
                            url = string.Format(EmQTCP.ConnectManager.ForumUrl + "news_soft.aspx?code={0}{1}&id={2}",this.Market.ToString().ToLower(), linkints[linkints.Length - 2], linkints[linkints.Length - 1].Trim(htmlEnd));
                            break;
                        default:
                            url = string.Format(EmQTCP.ConnectManager.ForumUrl + "news_soft.aspx?code={0}&id={1}", linkints[linkints.Length - 2], linkints[linkints.Length - 1].Trim(htmlEnd));
                            break;
                    }
                    
                    InfoPanelUtility.ShowWebContent(tit, url);
                }
            }
            else if (_newpost.Contains(e.Location))
            {
                // 新增加帖
                string code = Dc.GetFieldDataString(Code, FieldIndex.CODE);
                string tit;

                // Builds the new-post URL from the security's own code. Index markets get the same
                // lower-cased market-name prefix as row links.
                switch (Market)
                {
                    case MarketType.沪指:
                    case MarketType.深指:
                        tit = string.Format(EmQTCP.ConnectManager.ForumUrl + "softpost.html?code={0}{1}", Market.ToString().ToLower(), code.ToString().ToLower());
                        break;
                    default:
                        tit = string.Format(EmQTCP.ConnectManager.ForumUrl + "softpost.html?code={0}", code);
                        break;
                }

                InfoPanelUtility.ShowWebContent("股吧发表新主题", tit);

                InvalidateRegion(this);
            }
            else if (_gubalink.Contains(e.Location))
            {
                string code = Dc.GetFieldDataString(Code, FieldIndex.CODE);
                string gupaUrl = EmQTCP.ConnectManager.ForumUrl;

                // Listed markets use the bare code, and index markets put the market name in front
                // of it without lower-casing. Any other market keeps the bare forum base URL.
                switch (Market)
                {
                    case MarketType.上海证券交易所A股市场:
                    case MarketType.上海证券交易所B股市场:
                    case MarketType.深圳证券交易所A股市场:
                    case MarketType.深圳证券交易所B股市场:
                    case MarketType.香港创业板:
                    case MarketType.香港交易所证券市场:
                    case MarketType.美国柜台市场:
                    case MarketType.美国主板:
                    case MarketType.美国创业板:
                    case MarketType.美国指数:
                    case MarketType.美国期货:
                    case MarketType.美国期权:
                        gupaUrl = string.Format(EmQTCP.ConnectManager.ForumUrl + "topic,{0}.html", code);
                        break;
                    case MarketType.沪指:
                    case MarketType.深指:
                        gupaUrl = string.Format(EmQTCP.ConnectManager.ForumUrl + "topic,{0}{1}.html", Market, code);
                        break;
                }

                // This link opens as an application page through the IApp service, not in the web
                // info panel.
                var app = ServiceHelper.GetService<IApp>();
				app.OpenPage(string.Empty, gupaUrl, false);
            }
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Only the button highlights are cleared here. The hovered row stays as the last move
            // set it.
            _isNewPostSelected = false;
            _isGubalinkSelected = false;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }

        /// <summary>
        /// The set of characters trimmed from the id part of a post link.
        /// </summary>
        char[] htmlEnd = new char[] { '.', 'h', 't', 'm', 'l' };
        /// <summary>
        /// A row offset from CurrentIndex, or -1 when no post title is under the pointer.
        /// </summary>
        int MouseCurrentIndex = -1;

        /// <summary>
        /// Returns the visible row offset only when the pointer is over a post's title text, and
        /// sets the cursor to match. With showMenu, hovering the badge area of a non-fixed post
        /// whose ShareHolder is 2 opens the shareholder menu.
        /// </summary>
        public int CalculateMouseIndex(int x, int y, bool showMenu = false)
        {
            // The title row counts as row -1. Example: RowHeight 19 and a pointer 45 px below the
            // top give 45 / 19 = 2, so row offset 1.
            int index = Convert.ToInt32((y - ClientRectangle.Y) / RowHeight) - 1;
            if (index < 0 || index + CurrentIndex >= BBSManager.BBSContent.Count)
            {
                this.ParentControl.Cursor = Cursors.Default;
                return -1;
            }

            // Measured in Font10 to get the width of the clickable title.
            float titleWidth = QuoteFontManager.GraphicsMeasure.MeasureString(BBSManager.BBSContent[index + CurrentIndex].Title, QuoteFontManager.CurrentQuoteFont.Font10).Width;
            if (y > ClientRectangle.Y && y < ClientRectangle.Y + ClientRectangle.Height)
            {
                // The title starts after a badge picture PicWidth px wide, 115 px from the left.
                int right = ClientRectangle.X + 115 + BBSManager.BBSContent[index + CurrentIndex].PicWidth;
                if (!BBSManager.BBSContent[index + CurrentIndex].Fixed && BBSManager.BBSContent[index + CurrentIndex].ShareHolder == 2)
                {
                    int outerRight = right;

                    // The menu trigger zone is at most 35 px wide, even when the picture is wider.
                    if (BBSManager.BBSContent[index + CurrentIndex].PicWidth > 35)
                    {
                        outerRight = ClientRectangle.X + 115 + 35;
                    }

                    if (x > ClientRectangle.X + 115 && x < outerRight)
                    {
                        if (showMenu)
                        {
                            // Screen position 2 px up and left of the pointer, so the menu opens
                            // under it. It is kept at 0 or above.
                            int magx = Control.MousePosition.X - 2;
                            int magy = Control.MousePosition.Y - 2;

                            if (magx < 0)
                                magx = 0;

                            if (magy < 0)
                                magy = 0;

                            _shareholdermenu.Show(magx, magy);
                        }
                    }
                }

                // Outside the title text, the pointer over the same row still yields -1.
                if (x >= right && x < right + titleWidth)
                {
                    this.ParentControl.Cursor = Cursors.Hand;
                    return index;
                }
                else
                {
                    this.ParentControl.Cursor = Cursors.Default;
                }
            }
            else
            {
                index = -1;
                this.ParentControl.Cursor = Cursors.Default;
            }

            return -1;
        }

        #region shareholderUI
        private System.Windows.Forms.ContextMenuStrip _shareholdermenu;

        private ToolStripMenuItem _holderDetailItem;
        #endregion

        public override void Dispose()
        {
            chart = null;
            // Unhooks the scroll bar and the BBSManager event, so no callback reaches this
            // container after disposal.
            if (null != vScroll)
                vScroll.PositionChanged -= vScroll_PositionChanged;
            BBSManager.OnBBSReceived -= BBSManager_OnBBSReceived;
            base.Dispose();
        }
    }
}
