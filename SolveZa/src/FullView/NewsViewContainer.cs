/*
 * Hosts four news tabs above a content area and shows one child news control at a time, plus a
 * "more" link at the top right that opens a fuller page for the active tab. _hTabData maps each
 * tab index to an id. The child for each id is created on first activation and cached in
 * _containerControls. On a tab switch the old child is unsubscribed, stopped and removed from
 * Charts. The new child is then placed below the tab strip and asked to request data, subscribe
 * and start its timer. The constructor itself creates no child; SetDefault shows the first tab.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

using SolveZa.Base;
using DalsaVexDataIO;
using LorreNor;
using SolveZa.CommonControls;

namespace SolveZa.FullView
{
    class NewsViewContainer : QuoteControlBase
    {
        HTabContainerNew _hTab;
        /// <summary>
        /// Tab ids in order; entry i must match button i given to the tab strip, because the
        /// handler looks up ids by the active index.
        /// </summary>
        List<TabData> _hTabData;

        QuoteControlBase _currentControl;
        /// <summary>
        /// Children keyed by tab id, created lazily and reused, so each tab keeps its state across
        /// switches.
        /// </summary>
        Dictionary<string, QuoteControlBase> _containerControls;

        /// <summary>
        /// Hit and drawing area of the "more" link, recomputed on resize.
        /// </summary>
        Rectangle _moreRect;
        bool _isMoreMouseOn = false;
        public NewsViewContainer()
        {

            this._hTabData = new List<TabData>(4);
            TabData tab1 = new TabData();
            tab1.Id = "24hour";
            tab1.Index = 0;
            tab1.Name = "24小时滚动";
            TabData tab2 = new TabData();
            tab2.Id = "digest";
            tab2.Index = 1;
            tab2.Name = "要闻精华";
            TabData tab3 = new TabData();
            tab3.Id = "report";
            tab3.Index = 2;
            tab3.Name = "研究报告";
            TabData tab4 = new TabData();
            tab4.Id = "cmnews";
            tab4.Index = 3;
            tab4.Name = "公司快讯";
            this._hTabData.Add(tab1);
            this._hTabData.Add(tab2);
            this._hTabData.Add(tab3);
            this._hTabData.Add(tab4);

            // Captions repeat the tab names; only the last button drops the trailing splitter
            // line.
            HButtonItemContainerBase[] tabBtns = new HButtonItemContainerBase[4];
            HButtonItemTabContainer tabrange1 = new HButtonItemTabContainer();
            tabrange1.Text = "24小时滚动";
            HButtonItemTabContainer tabrange2 = new HButtonItemTabContainer();
            tabrange2.Text = "要闻精华";
            HButtonItemTabContainer tabrange3 = new HButtonItemTabContainer();
            tabrange3.Text = "研究报告";
            HButtonItemTabContainer tabrange4 = new HButtonItemTabContainer();
            tabrange4.Text = "公司快讯";
            tabrange4.DrawBackSpliterLine = false;

            tabBtns[0] = tabrange1;
            tabBtns[1] = tabrange2;
            tabBtns[2] = tabrange3;
            tabBtns[3] = tabrange4;

            this._hTab = new HTabContainerNew();
            this._hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            this._hTab.SetTabCaption(tabBtns);
            // Hooked up after the captions are set; every tab switch runs
            // HTab_ActiveChangedHandle.
            this._hTab.ActiveChangedHandle += new ActiveChanged(this.HTab_ActiveChangedHandle);

            this._containerControls = new Dictionary<string, QuoteControlBase>();

            Charts.Add(_hTab);

        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The tab strip takes one row plus one DPI-scaled pixel, and the link sits 55 scaled
            // pixels from the right, 50 wide, over the strip. Only the current child is resized; a
            // cached child gets a new rectangle when it is re-added.
            this._hTab.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, this.RowHeight + QuoteFontManager.Caculate_Dpi_PX(1));
            this._moreRect = new Rectangle(this.ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(55), this.ClientRectangle.Y + QuoteFontManager.Caculate_Dpi_PX(1), QuoteFontManager.Caculate_Dpi_PX(50), this.RowHeight);
            if (this._currentControl != null)
                this._currentControl.ClientRectangle = new Rectangle(this.ClientRectangle.X,
                    this.ClientRectangle.Y + this.RowHeight + QuoteFontManager.Caculate_Dpi_PX(1),
                    this.ClientRectangle.Width,
                    this.ClientRectangle.Height - this.RowHeight - QuoteFontManager.Caculate_Dpi_PX(1));

            base.OnSizeChanged(e);
        }

        /// <summary>
        /// TryGetValue writes null into _currentControl when the id is missing, and the switch then
        /// creates and caches the child, giving it this control's ParentControl. The new child is
        /// found before the old one is removed. When old equals active, as SetDefault passes, the
        /// child is removed and re-added, so it fetches fresh data and restarts its timer.
        /// </summary>
        private void HTab_ActiveChangedHandle(int old, int active)
        {
            string id = this._hTabData[active].Id;
            if (!this._containerControls.TryGetValue(id, out _currentControl))
            {
                switch (id)
                {
                    case "24hour":
                        this._currentControl = new News24HContainer();
                        this._currentControl.ParentControl = this.ParentControl;
                        this._containerControls.Add("24hour", this._currentControl);
                        break;
                    case "digest":
                        this._currentControl = new NewsImportantContainer();
                        this._currentControl.ParentControl = this.ParentControl;
                        this._containerControls.Add("digest", this._currentControl);
                        break;
                    case "report":
                        this._currentControl = new ResarchContainer();
                        this._currentControl.ParentControl = this.ParentControl;
                        this._containerControls.Add("report", this._currentControl);
                        break;
                    case "cmnews":
                        this._currentControl = new NewsFlashContainer();
                        this._currentControl.ParentControl = this.ParentControl;
                        this._containerControls.Add("cmnews", this._currentControl);
                        break;
                }
            }
           

            string oldid = this._hTabData[old].Id;

            QuoteControlBase oldobj;
            if (this._containerControls.TryGetValue(oldid, out oldobj))
            {
                // Only a child still in Charts is detached, so it is not stopped twice.
                if (this.Charts.Contains(oldobj))
                {
                    oldobj.CancelSubscribeData();
                    oldobj.StopWorkThread();
                    this.Charts.Remove(oldobj);
                }

            }

            if (this._currentControl != null)
            {
                // Adding only when absent keeps a child already shown from subscribing and
                // requesting a second time.
                if (!this.Charts.Contains(this._currentControl))
                {
                    this.Charts.Add(this._currentControl);
                    // The child goes one raw pixel below the tab row and takes the remaining
                    // height.
                    this._currentControl.ClientRectangle = new Rectangle(this.ClientRectangle.X,
                           this.ClientRectangle.Y + this.RowHeight + 1,
                           this.ClientRectangle.Width,
                           this.ClientRectangle.Height - this.RowHeight - 1);
                    this._currentControl.RequestData();
                    this._currentControl.SubscribeData();
                    this._currentControl.StartWorkThread();
                }

            }
            this.InvalidateRegion(this);
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            // Draws the link caption right-aligned in _moreRect, using the highlight brush while
            // hovered.
            graphics.DrawString("更多…", QuoteFontManager.CurrentQuoteFont.Font9, this._isMoreMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal, this._moreRect, QuoteDrawService.StringFormat_VCenter_HRight);
        }

        /// <summary>
        /// Runs the handler directly for tab 0 and then sets ActiveIndex; the Contains checks in
        /// the handler keep the child from being added twice if the tab strip raises the event
        /// again.
        /// </summary>
        public void SetDefault()
        {
            this.HTab_ActiveChangedHandle(0, 0);
            this._hTab.ActiveIndex = 0;
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            this._isMoreMouseOn = false;
            this.ParentControl.Cursor = Cursors.Default;
           
            this.InvalidateRegion(this);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Hovering the link switches to the hand cursor; moving off only clears the highlight,
            // and OnMouseLeave resets the cursor.
            if (this._moreRect.Contains(e.Location))
            {
                this._isMoreMouseOn = true;
                this.ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                this._isMoreMouseOn = false;
               
            }
            base.OnMouseMove(sender, e);
            this.InvalidateRegion(this);
        }
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The link's target depends on the active tab: tab 0 opens an in-app view through
            // GotoPage, and the others open titled web pages through _AppControlBase.OpenPage. The
            // base handler runs afterwards in every case.
            if (this._moreRect.Contains(e.Location))
            {
                switch (this._hTab.ActiveIndex)
                {
                    case 0://24小时滚动
                        string page = "EM://quoteloader?view=news24view";
                        this.GotoPage(page);
                        break;
                    case 1://要闻精华
                        string doc = "http://news.example/html_News/index.html?LeftMenuId=S888005003";
                        this._AppControlBase.OpenPage("要闻精华",doc, false);
                        break;
                    case 2://研究报告
                        string report = "http://news.example/html_Report/index.html?LeftMenuId=F004|S004004";
                        this._AppControlBase.OpenPage("研究报告", report, false);
                        break;
                    case 3://公司快讯
                        string news = "http://news.example/html_News/index.html?LeftMenuId=S888005005";
                        this._AppControlBase.OpenPage("公司快讯", news, false);
                        break;
                }
            }
            base.OnMouseDown(sender, e);
        }

        /// <summary>
        /// Disposes the tab strip and drops the lookup tables; cached children are only removed
        /// from the dictionary here.
        /// </summary>
        public override void Dispose()
        {
            if (this._hTab != null)
            {
                this._hTab.Dispose();
                this._hTab = null;
            }
            if (this._hTabData != null)
            {
                this._hTabData.Clear();
                this._hTabData = null;
            }
            if (this._containerControls != null)
            {
                this._containerControls.Clear();
                this._containerControls = null;
            }
            base.Dispose();
        }
    }
}
