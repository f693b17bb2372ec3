/*
 * Shows one of the user's custom stock groups in the full view. A header row holds a group-name
 * button, a drop-down arrow button and a right-aligned link that opens the group manager; below it
 * an embedded quote report lists the group's stocks. _blocks holds (id, display name) pairs from
 * Dc.UserBlock, and _currentBlockIndex picks the name drawn in the header, while the report's
 * SectorID decides which stocks are listed. Menu clicks and OnCustomBlockUpdated set both of
 * these. OnSizeChanged lays out the rectangles, DrawBackground paints them, and the mouse handlers
 * hit-test against them to set hover flags, navigate or open the group menu.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ReportForm;

namespace SolveZa.FullView
{
    /// <summary>
    /// 全景图->自选股容器
    /// </summary>
    internal class UserStockContainer : QuoteControlBase
    {
        #region Field
        /// <summary>
        /// Header row across the full width, RowHeight tall; the report sits below it.
        /// </summary>
        private Rectangle _headRect; //标题栏
        private Rectangle _contentRect;
        /// <summary>
        /// Group-name button: sized in OnSizeChanged to a fifth of the header, then resized in
        /// every DrawBackground to the measured name width, so hit-tests use the last painted
        /// width.
        /// </summary>
        private Rectangle _titleRect;
        /// <summary>
        /// Drop-down arrow button, 10 scaled pixels wide, placed 1 scaled pixel right of the title
        /// and moved whenever the title is resized.
        /// </summary>
        private Rectangle _arrowRect;
        private RectangleF _setUserStockRect; //设置
        /// <summary>
        /// Hover flags. OnMouseMove keeps at most one of the three set; DrawBackground reads them
        /// to pick colours.
        /// </summary>
        private bool _isTitleMouseOn;
        private bool _isArrowMouseOn;
        private bool _isUserStockMouseOn; //是否在设置自选股区域之上
        /// <summary>
        /// Index into _blocks of the group whose name the header shows; it defaults to 0, matching
        /// the first group selected in the constructor.
        /// </summary>
        private int _currentBlockIndex;
        /// <summary>
        /// Key is the group id passed to the report as SectorID and embedded in menu tags and
        /// navigation addresses; Value is the display name drawn in the header and menu.
        /// </summary>
        private List<KeyValuePair<string, string>> _blocks;
        private MarketQuoteReportContainer _userStockContainer;
        private ImageButtonContainer _initCustOrderBtn;
        /// <summary>
        /// Group picker, created on the first arrow click and refilled on every click.
        /// </summary>
        private ContextMenuStrip _userMenu;
        #endregion

        #region Constructor
        /// <summary>
        /// 自选股容器
        /// </summary>
        public UserStockContainer()
        {
            // With no groups, no group is selected here, and DrawBackground skips the header title
            // and arrow.
            this._blocks = Dc.UserBlock;
            this._initCustOrderBtn = new ImageButtonContainer("btnInitCustOrder")
            {
                BtnImageCommon = Dc.InitCustBlockOrderImg,
                BtnImageEnabled = Dc.InitCustBlockOrderImg,
                BtnImageMouseOn = Dc.InitCustBlockOrder_MouseOnImg
            };
            // The button is added to the report's Charts below, so it draws over the grid's
            // top-left corner; clicking it calls UseCustomerOrder on the report.
            this._initCustOrderBtn.Click += this.InitCustOrderBtn_Click;

            this._userStockContainer = new MarketQuoteReportContainer(MarketType.ShangHaiAndShenZhen,
                ReportConfigDefines.Rep_MarketQuoteZHP_Cust, false, false);
            List<string> l = new List<string>(1) { "SerialNumber" };
            // Hides the serial-number column of the grid.
            this._userStockContainer.HideGridTitle(l);
            this._userStockContainer.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);
            // The report owns drawing of the order button; this control only sets the button's
            // rectangle in OnSizeChanged.
            this._userStockContainer.Charts.Add(this._initCustOrderBtn);
            this._userStockContainer.MultiStock += this._userStockContainer_MultiStock;
            this.Charts.Add(this._userStockContainer);
            if (this._blocks.Count > 0)
            {
                // Selects the first group without requesting data (isRequest false);
                // _currentBlockIndex is already 0 for it.
                this.SetBlockId(this._blocks[0].Key, false);
            }
        }

        /// <summary>
        /// Opens the multi-stock view for the shown group, carrying over the grid's current sort
        /// column and direction.
        /// </summary>
        void _userStockContainer_MultiStock(object sender, System.EventArgs e)
        {
            FieldIndex sortIndex = FieldIndex.RepKey_MsSerial;
            SortMode mode = SortMode.None;
            // The out call overwrites both defaults above, so the starting values are never used.
            this._userStockContainer.GetGridSortInfo(out sortIndex, out mode);

            string site = "EM://quoteloader?view=quotemainview&container=qm_custholdstock&blockid={0}&reporttype=multiStockList&ms_sortfiledindex={1}&ms_sortmode={2}";
            string blockID = this._userStockContainer.SectorID;
            string _sortFieldIndex = sortIndex.ToString();
            // Only SortMode.Down maps to DESC; None and any other mode become ASC.
            string _sortMode = mode == SortMode.Down ? "DESC" : "ASC";
            // Placeholders {0}, {1} and {2} take the group id, the sort field's enum name and
            // DESC/ASC.
            string url = string.Format(site, blockID, _sortFieldIndex, _sortMode);
            GotoPage(url);

        }

        /// <summary>
        /// 设置分组
        /// </summary>
        /// <param name="sectorid"></param>
        /// <param name="isRequest">是否请求数据</param>
        public void SetBlockId(string sectorid, bool isRequest)
        {
            // Re-selecting the shown group only reloads its member cache and skips the repaint. A
            // new id is assigned and the header repainted. The method does not touch
            // _currentBlockIndex, so callers changing groups set it themselves, as
            // UserMenuItem_Click does before calling here.
            if (this._userStockContainer.SectorID == sectorid)
            {
                this._userStockContainer.RefreshSectorElementCache();
            }
            else
            {
                this._userStockContainer.SectorID = sectorid;

                //重绘区域，不背景橙黄闪烁
                this.InvalidateRegion(this);
            }

            // From the constructor this is false, so the initial group is not requested there.
            if (isRequest)
                this._userStockContainer.RequestData();
        }

        /// <summary>
        /// 自选股分类数据更新
        /// </summary>
        /// <param name="blockId"></param>
        /// <param name="lstUpdCodes"></param>
        /// <param name="lstDelCodes"></param>
        public override void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            // Reacts only while the view is active and the changed group is the one shown; other
            // groups' updates just go to the base.
            if (this.Active == true && this._userStockContainer.SectorID == blockId)
            {
                this._userStockContainer.RefreshSectorElementCache();
                this._userStockContainer.RequestData();
            }
            // The base call runs in every case, after any local refresh.
            base.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
        }

        /// <summary>
        /// 自选股合并
        /// </summary>
        public override void OnCustomBlockUpdated()
        {
            // After groups change, the shown group may no longer exist. If the check gives a
            // different, non-empty id, the panel switches to it. The index is then set to the shown
            // group's position in the reloaded list, so the title matches it.
            this._blocks = Dc.UserBlock;
            // Whatever id the check returns is used only if it is non-empty and differs; otherwise
            // the current group stays and just refreshes its cache.
            string tempId = Dc.CheckCustomerBlockID(this._userStockContainer.SectorID);
            if (!string.IsNullOrEmpty(tempId) && !string.Equals(this._userStockContainer.SectorID, tempId))
            {
                this._userStockContainer.SectorID = tempId;
                this._userStockContainer.RequestData();
            }
            else
            {
                this._userStockContainer.RefreshSectorElementCache();
            }
            // FindIndex returns -1 when the id is not in the reloaded list; Max turns that into 0,
            // so the header falls back to the first group's name.
            this._currentBlockIndex = System.Math.Max(0, this._blocks.FindIndex(b => b.Key == this._userStockContainer.SectorID));
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// Asks the report to apply the user's own stock order.
        /// </summary>
        void InitCustOrderBtn_Click(object sender, System.EventArgs e)
        {
            this._userStockContainer.UseCustomerOrder();
        }
        #endregion
        #region Override Methods
        /// <summary>
        /// 大小改变事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            //标题
            this._headRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.RowHeight);
            // Example at a scale where Caculate_Dpi_PX returns its argument, client 500x300 and
            // RowHeight 20: head (0,0,500,20), title (1,0,100,20), arrow (102,0,10,20), settings
            // area (415,0,85,20), content (0,21,500,279).
            this._titleRect = new Rectangle(this._headRect.X + QuoteFontManager.Caculate_Dpi_PX(1), this._headRect.Y, this._headRect.Width / 5, this._headRect.Height);
            this._arrowRect = new Rectangle(this._titleRect.X + this._titleRect.Width + QuoteFontManager.Caculate_Dpi_PX(1),
                this._titleRect.Y, QuoteFontManager.Caculate_Dpi_PX(10), this._titleRect.Height);
            //SetUserStock的坐标区域
            this._setUserStockRect = new RectangleF(this._headRect.X + this._headRect.Width - QuoteFontManager.Caculate_Dpi_PX(85), this._headRect.Y, QuoteFontManager.Caculate_Dpi_PX(85), this._headRect.Height);
            // The content starts 1 scaled pixel below the header, leaving a row for the separator
            // line DrawBackground draws at _contentRect.Y - 1.
            this._contentRect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + this.RowHeight + QuoteFontManager.Caculate_Dpi_PX(1), this.ClientRectangle.Width, this.ClientRectangle.Height - this.RowHeight - QuoteFontManager.Caculate_Dpi_PX(1));

            // The report and the order button get their positions only here, so they have no
            // layout before the first size change.
            this._userStockContainer.ClientRectangle = this._contentRect;
            this._initCustOrderBtn.ClientRectangle = new Rectangle(
                this._userStockContainer.ClientRectangle.X, this._userStockContainer.ClientRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(1),
                QuoteFontManager.Caculate_Dpi_PX(31), QuoteFontManager.Caculate_Dpi_PX(18));
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics)
        {
            // Background fill comes first, since every later step paints over it.
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);



            //标题区域
            if (this._blocks.Count > 0 && this._blocks.Count > this._currentBlockIndex)
            {
                // The guard above keeps _currentBlockIndex inside _blocks, so this lookup cannot
                // go out of range.
                KeyValuePair<string, string> snippet = this._blocks[this._currentBlockIndex];
                float titleWidth = TextRenderer.MeasureText(snippet.Value, QuoteFontManager.CurrentQuoteFont.Font9).Width;
                // The title is shrunk or grown to the text width, and the arrow is moved to stay 1
                // pixel after it.
                this._titleRect = new Rectangle(this._titleRect.X, this._titleRect.Y, System.Convert.ToInt32(titleWidth), this._titleRect.Height);
                this._arrowRect = new Rectangle(this._titleRect.X + this._titleRect.Width + QuoteFontManager.Caculate_Dpi_PX(1), this._titleRect.Y,
                    QuoteFontManager.Caculate_Dpi_PX(10), this._titleRect.Height);

                System.Drawing.Drawing2D.LinearGradientBrush brush = null;
                // Hovered buttons use the selected gradient; otherwise the common gradient plus
                // top and left highlight lines for a raised edge.
                if (!this._isTitleMouseOn)
                {
                    brush = new System.Drawing.Drawing2D.LinearGradientBrush(this._titleRect, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor, ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
                else
                {
                    brush = new System.Drawing.Drawing2D.LinearGradientBrush(this._titleRect, ColorThemeManager.CurrentColorTheme.SelectedButtonBeginColor, ColorThemeManager.CurrentColorTheme.SelectedButtonEndColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
                graphics.FillRectangle(brush, this._titleRect);
                // Each gradient brush is created per paint and disposed here and after the arrow
                // fill.
                brush.Dispose();
                graphics.DrawString(this._blocks[this._currentBlockIndex].Value, QuoteFontManager.CurrentQuoteFont.Font9,
                                    this._isTitleMouseOn ? QuoteDrawService.BrushColorHTabFontSelect : QuoteDrawService.BrushColorHTabFontNormal,
                                    new RectangleF(this._titleRect.X, this._titleRect.Y + QuoteFontManager.Caculate_Dpi_PX(1), this._titleRect.Width, this._titleRect.Height),
                                    QuoteDrawService.StringFormat_VCenter_HLeft);

                if (!this._isTitleMouseOn)
                {
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, this._titleRect.Left, this._titleRect.Top,
                        this._titleRect.Right - QuoteFontManager.Caculate_Dpi_PX(1), this._titleRect.Top);
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, this._titleRect.Left, this._titleRect.Top,
                        this._titleRect.Left, this._titleRect.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                }

                if (!this._isArrowMouseOn)
                {
                    brush = new System.Drawing.Drawing2D.LinearGradientBrush(this._arrowRect, ColorThemeManager.CurrentColorTheme.CommonButtonBeginColor, ColorThemeManager.CurrentColorTheme.CommonButtonEndColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
                else
                {
                    brush = new System.Drawing.Drawing2D.LinearGradientBrush(this._arrowRect, ColorThemeManager.CurrentColorTheme.SelectedButtonBeginColor, ColorThemeManager.CurrentColorTheme.SelectedButtonEndColor, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
                }
                graphics.FillRectangle(brush, this._arrowRect);
                if (!this._isArrowMouseOn)
                {
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, this._arrowRect.Left, this._arrowRect.Top,
                        this._arrowRect.Right - QuoteFontManager.Caculate_Dpi_PX(1), this._arrowRect.Top);
                    graphics.DrawLine(QuoteDrawService.PenCommonButtonUpHighLightColor, this._arrowRect.Left, this._arrowRect.Top,
                        this._arrowRect.Left, this._arrowRect.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                }
                brush.Dispose();
                // Centers the arrow image in _arrowRect: e.g. a 10x20 rect at (102,0) with an 8x8
                // image draws at (103,6).
                graphics.DrawImage(Dc.FullViewUserStockArrow, new Point(this._arrowRect.X + this._arrowRect.Width / 2 - Dc.FullViewUserStockArrow.Width / 2,
                    this._arrowRect.Y + this._arrowRect.Height / 2 - Dc.FullViewUserStockArrow.Height / 2));
            }

            //设置自选股
            graphics.DrawString("[设置自选股]", QuoteFontManager.CurrentQuoteFont.Font9,
                this._isUserStockMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal,
                this._setUserStockRect, QuoteDrawService.StringFormat_VCenter_HRight);

            // Separator line along the 1-pixel gap between header and report.
            graphics.DrawLine(QuoteDrawService.PenColorInfopanelInnerTitleBkg, this._contentRect.X, this._contentRect.Y - QuoteFontManager.Caculate_Dpi_PX(1),
                this._contentRect.X + this._contentRect.Width, this._contentRect.Y - QuoteFontManager.Caculate_Dpi_PX(1));

            // The report draws last, over the content area.
            this._userStockContainer.DrawBackground(graphics);
        }

        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The base handler runs before any hit-test.
            base.OnMouseMove(sender, e);

            // Each of the three header checks fires only when entering an area whose flag is not
            // yet set, so moving within an area causes no repaint. The return leaves the report
            // out of the move.
            if (!this._isTitleMouseOn && this._titleRect.Contains(e.Location))
            {
                this._isTitleMouseOn = true;
                this._isArrowMouseOn = false;
                this._isUserStockMouseOn = false;
                ParentControl.Cursor = Cursors.Hand;
                this.InvalidateRegion(this);
                return;
            }

            if (!this._isArrowMouseOn && this._arrowRect.Contains(e.Location))
            {
                this._isArrowMouseOn = true;
                this._isTitleMouseOn = false;
                this._isUserStockMouseOn = false;
                ParentControl.Cursor = Cursors.Hand;
                this.InvalidateRegion(this);
                return;
            }

            if (!this._isUserStockMouseOn && this._setUserStockRect.Contains(e.Location))
            {
                this._isArrowMouseOn = false;
                this._isTitleMouseOn = false;
                this._isUserStockMouseOn = true;
                ParentControl.Cursor = Cursors.Hand;
                this.InvalidateRegion(this);
                return;
            }

            // Over the report, header hover states are cleared, with a repaint only if one was
            // set, and the move is forwarded to the report.
            if (this._userStockContainer.ClientRectangle.Contains(e.Location))
            {
                if (this._isTitleMouseOn || this._isArrowMouseOn || this._isUserStockMouseOn)
                {
                    this._isTitleMouseOn = false;
                    this._isArrowMouseOn = false;
                    this._isUserStockMouseOn = false;
                    this.InvalidateRegion(this);
                }
                this._userStockContainer.OnMouseMove(sender, e);
            }
            else
            {
                if (this._isTitleMouseOn || this._isArrowMouseOn || this._isUserStockMouseOn)
                {
                    // Outside the report and all three header areas, every hover flag is cleared
                    // and the cursor is set back to default.
                    if (!this._titleRect.Contains(e.Location)
                        && !this._arrowRect.Contains(e.Location)
                        && !this._setUserStockRect.Contains(e.Location))
                    {
                        this._isTitleMouseOn = false;
                        this._isArrowMouseOn = false;
                        this._isUserStockMouseOn = false;
                        ParentControl.Cursor = Cursors.Default;
                        this.InvalidateRegion(this);
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标离开
        /// </summary>
        /// <param name="e"></param>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Clears the title and arrow hover states before the base handler and repaints
            // afterwards.
            this._isTitleMouseOn = false;
            this._isArrowMouseOn = false;
            base.OnMouseLeave(e);
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The three checks below are separate ifs, so a point inside more than one area would
            // trigger each of them.
            base.OnMouseDown(sender, e);

            // A title click navigates to the shown group's quote page, with the group id filled
            // into {0}. The count check keeps the index lookup in range.
            if (this._titleRect.Contains(e.Location) && this._blocks != null && this._blocks.Count > this._currentBlockIndex)
            {
                string site = "EM://quoteloader?view=quotemainview&container=qm_custholdstock&blockid={0}&reporttype=marketQuotation";
                string url = string.Format(site, this._blocks[this._currentBlockIndex].Key);
                GotoPage(url);
            }

            if (this._arrowRect.Contains(e.Location))
            {
                // The menu and its Opening subscription are created once; later clicks reuse them.
                if (this._userMenu == null)
                {
                    this._userMenu = new ContextMenuStrip();
                    this._userMenu.Opening += this.UserMenu_Opening;
                }

                // Items are rebuilt from a fresh Dc.UserBlock on every click, so no check mark
                // survives from an earlier opening.
                this._userMenu.Items.Clear();
                this._blocks = Dc.UserBlock;
                for (int i = 0; i < this._blocks.Count; i++)
                {
                    KeyValuePair<string, string> snippet = this._blocks[i];
                    ToolStripMenuItem menuItem = new ToolStripMenuItem(snippet.Value);
                    // The tag stores "index$id", e.g. "2$abc" for the third group, and is read
                    // back by UserMenu_Opening and UserMenuItem_Click.
                    menuItem.Tag = string.Format("{0}${1}", i, this._blocks[i].Key);
                    menuItem.Click += this.UserMenuItem_Click;
                    this._userMenu.Items.Add(menuItem);
                }

                if (this.ParentControl != null)
                {
                    // With a parent control the point is taken relative to it; the overload
                    // without a control takes screen coordinates.
                    this._userMenu.Show(this.ParentControl, e.Location);
                }
                else
                {
                    this._userMenu.Show(e.Location);
                }
            }

            if (this._setUserStockRect.Contains(e.Location))
            {
                // Opens the group manager modally and disposes it once it closes.
                var form = new TorroVan.BlockDetails.BlockManageMainForm();
                form.ShowDialog();
                form.Dispose();
                form = null;
            }
        }

        /// <summary>
        /// Checks the menu item whose tag id equals the shown group's id. It does nothing if
        /// _currentBlockIndex is past the end of _blocks.
        /// </summary>
        void UserMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ContextMenuStrip tempMenu = sender as ContextMenuStrip;
            if (tempMenu == null) { return; }
            if (this._currentBlockIndex >= this._blocks.Count) { return; }

            foreach (ToolStripMenuItem item in tempMenu.Items)
            {
                if (item.Tag != null)
                {
                    // Element [1] of the split tag is the group id.
                    string[] tempTag = item.Tag.ToString().Split('$');
                    if (tempTag[1] == this._blocks[this._currentBlockIndex].Key)
                    {
                        item.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the tag back: "2$abc" sets _currentBlockIndex to 2 and selects group "abc" with a
        /// data request.
        /// </summary>
        void UserMenuItem_Click(object sender, System.EventArgs e)
        {
            ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
            if (menuItem == null) { return; }

            string[] tempTag = menuItem.Tag.ToString().Split('$');
            this._currentBlockIndex = System.Convert.ToInt32(tempTag[0]);
            this.SetBlockId(tempTag[1], true);
        }

        /// <summary>
        /// Disposes the report and the order button and nulls them, so a second call skips them,
        /// then disposes the base.
        /// </summary>
        public override void Dispose()
        {
            if (this._userStockContainer != null)
            {
                this._userStockContainer.Dispose();
                this._userStockContainer = null;
            }

            if (this._initCustOrderBtn != null)
            {
                this._initCustOrderBtn.Dispose();
                this._initCustOrderBtn = null;
            }

            base.Dispose();
        }
        #endregion
    }
}
