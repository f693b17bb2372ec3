/*
 * Shows a block-monitoring panel made of a three-tab header row above a quote report that lists
 * the blocks of the chosen kind. Switching tabs changes _blockType, which SetContainerCodes maps
 * to a block list from Dc before it feeds that list to the report and optionally requests data. A
 * "[全部版块]" label drawn at the right end of the header row acts as a link: mouse moves track hover
 * for its colour and cursor, and a click opens the all-blocks page. OnSizeChanged must run before
 * drawing or hit-testing, since it computes every rectangle used there.
 */
using System.Collections.Generic;
using System.Drawing;
using LorreNor;
using DalsaVexDataIO;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.ReportForm;
using SolveZa.Service;
using System.Windows.Forms;

namespace SolveZa.FullView
{
    /// <summary>
    /// 版块监测
    /// </summary>
    internal class BlockViewContainer : QuoteControlBase
    {
        /// <summary>
        /// 水平Tab
        /// </summary>
        private HTabContainerNew _hTab;

        /// <summary>
        /// 水平Tab按钮区域
        /// </summary>
        private Rectangle _hTabItemRect;

        /// <summary>
        /// 水平Tab数据
        /// </summary>
        private List<TabData> _hTabData;

        /// <summary>
        /// 全景图表
        /// </summary>
        private CodeListMarketQuoteReportContainer _marketQuoteReport;

        /// <summary>
        /// 【全部版块】显示区域
        /// </summary>
        private Rectangle _allBlockRect;

        /// <summary>
        /// 【全部版块】是否处于鼠标移入状态
        /// </summary>
        private bool _isAllBlockMouseOn;

        /// <summary>
        /// Starts as the Id of the tab at index 0, matching the ActiveIndex set in the constructor,
        /// so the first tab change away from it triggers a reload.
        /// </summary>
        private string _blockType = "industry";

        public BlockViewContainer()
        {
            #region 水平Tab

            // The order of _hTabData must match the order of buttonItems, because the tab change
            // and export handlers index _hTabData with the tab's active index.
            this._hTabData = new List<TabData>(3);
            var industry = new TabData();
            industry.Id = "industry";
            industry.Index = 0;
            industry.Name = "行业板块";
            var concept = new TabData();
            concept.Id = "concept";
            concept.Index = 1;
            concept.Name = "概念板块";
            var area = new TabData();
            area.Id = "area";
            area.Index = 2;
            area.Name = "地区板块";
            this._hTabData.Add(industry);
            this._hTabData.Add(concept);
            this._hTabData.Add(area);
            HButtonItemContainerBase[] buttonItems = new HButtonItemContainerBase[3];
            HButtonItemTabContainer industryTabContainer = new HButtonItemTabContainer();
            industryTabContainer.Text = "行业板块";
            HButtonItemTabContainer conceptTabContainer = new HButtonItemTabContainer();
            conceptTabContainer.Text = "概念板块";
            HButtonItemTabContainer areaTabContainer = new HButtonItemTabContainer();
            areaTabContainer.Text = "地区板块";
            // Only the last button turns off its back splitter line.
            areaTabContainer.DrawBackSpliterLine = false;
            buttonItems[0] = industryTabContainer;
            buttonItems[1] = conceptTabContainer;
            buttonItems[2] = areaTabContainer;

            this._hTab = new HTabContainerNew();
            this._hTab.TabButtonStyle = HTabContainerNew.TABNEWSTYLE.TAB_WithBottomLine;
            this._hTab.SetTabCaption(buttonItems);
            this._hTab.ActiveIndex = 0;
            this._hTab.ActiveChangedHandle += this.HTab_ActiveChangedHandle;

            this.Charts.Add(this._hTab);
            #endregion

            #region 报价表

            // Uses the five-argument constructor, which takes a sector type; both scroll bars are
            // disabled.
            this._marketQuoteReport = new CodeListMarketQuoteReportContainer(
                MarketType.AStock, ReportConfigDefines.ST_Index, ReportConfigDefines.Rep_MarketQuoteZHP_Simple,
                false, false);
            this._marketQuoteReport.SetMenuHelperStrip(MenuHelper.Model_1); //设置菜单方案
            this._marketQuoteReport.SetFieldIndexList(ReportFormRequestFieldMananger.ReqCustomSHSZFields);
            this._marketQuoteReport.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);
            this._marketQuoteReport.UrlJump += this._marketQuoteReport_UrlJump;
            this._marketQuoteReport.ExportData += this._marketQuoteReport_ExportData;
            this.Charts.Add(this._marketQuoteReport);

            #endregion

        }

        void _marketQuoteReport_ExportData(object sender, System.EventArgs e)
        {
            // The export file is named after the active tab's Name, so exporting on the second tab
            // uses the name of the concept entry.
            var exportFileName = this._hTabData[this._hTab.ActiveIndex].Name;
            this._marketQuoteReport.ExportDataToExcel(string.Format("{0}_全景图", exportFileName));
        }

        /// <summary>
        /// 点击股票名称，跳转到该股票所在板块的【全部A股...】
        /// </summary>
        /// <param name="code"></param>
        private void _marketQuoteReport_UrlJump(int code)
        {
            // Turns the clicked stock code into a block id, which is put into a quote-loader
            // address that GotoPage opens.
            var blockid = Dc.GetEmIndexPublishCode(code);
            var url = string.Format(
                "EM://quoteloader?view=quotemainview&container=qm_shsz&blockBar=AStock&blockid={0}&reporttype=marketQuotation",
                blockid);
            this.GotoPage(url);
        }


        protected override void OnSizeChanged(System.EventArgs e)
        {
            // The tab strip takes the top row, one RowHeight tall and as wide as the container.
            this._hTab.ClientRectangle = new Rectangle(
                ClientRectangle.X, ClientRectangle.Y,
                 ClientRectangle.Width, this.RowHeight);

            // Hover tests use only the area of the tab buttons, whose width comes from
            // GetAllColumnWith, not the whole top row.
            this._hTabItemRect = new Rectangle(
                this._hTab.ClientRectangle.X, this._hTab.ClientRectangle.Y,
                this._hTab.GetAllColumnWith(), this._hTab.Height);

            //根据内容计算“全部版块”的字符串宽度
            var allBlockWidth = TextRenderer.MeasureText("[全部版块]", QuoteFontManager.CurrentQuoteFont.Font9).Width + 2;
            // Right-aligns the label area in the top row; for example, with a client width of 800
            // and text 70 wide, the area starts at X + 728 and is 72 wide.
            this._allBlockRect = new Rectangle(ClientRectangle.X + ClientRectangle.Width - allBlockWidth,
                ClientRectangle.Y, allBlockWidth, this.RowHeight);

            if (this._marketQuoteReport != null)
            {
                // The report fills everything below the header row; with a 600-high client and
                // RowHeight 24 it starts 24 down and is 576 high.
                this._marketQuoteReport.ClientRectangle = new Rectangle(
                    ClientRectangle.X, ClientRectangle.Y + this.RowHeight,
                    ClientRectangle.Width, ClientRectangle.Height - this.RowHeight);
            }

            base.OnSizeChanged(e);
        }

        public override void DrawBackground(System.Drawing.Graphics graphics)
        {
            this._hTab.DrawBackground(graphics);
            //【全部版块】按钮
            graphics.DrawString("[全部版块]", QuoteFontManager.CurrentQuoteFont.Font9,
                this._isAllBlockMouseOn ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal,
                this._allBlockRect, QuoteDrawService.StringFormat_VCenter_HRight);

            // The report is drawn after the header, so any overlap shows the report on top.
            this._marketQuoteReport.DrawBackground(graphics);
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Resets the cursor and hover flag so the label does not stay highlighted once the
            // mouse is outside the control.
            this.ParentControl.Cursor = Cursors.Default;
            this._isAllBlockMouseOn = false;
            base.OnMouseLeave(e);
            this.InvalidateRegion(this);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // The tab buttons are tested first, so a point inside both areas counts as the tabs
            // and the cursor is left unchanged there.
            if (this._hTabItemRect.Contains(e.Location))
            {
                this._isAllBlockMouseOn = false;
            }
            else if (this._allBlockRect.Contains(e.Location))
            {
                //处于【全部版块】上
                this._isAllBlockMouseOn = true;
                this.ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                this._isAllBlockMouseOn = false;
                this.ParentControl.Cursor = Cursors.Default;
            }

            base.OnMouseMove(sender, e);
            // Repaints on every move so the label's hover colour follows the flag.
            this.InvalidateRegion(this);
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // A click inside the label area opens the all-blocks page; the base handler still runs
            // afterwards.
            if (this._allBlockRect.Contains(e.Location))
            {
                //处于【全部版块】上
                var url = "EM://quoteloader?view=quotemainview&container=qm_blockmonitor&blockid=allBlock&reporttype=marketQuotation";
                this.GotoPage(url);
            }

            base.OnMouseDown(sender, e);
        }

        private void HTab_ActiveChangedHandle(int old, int active)
        {
            // Maps the new tab index to its Id through _hTabData; selecting the tab that is
            // already loaded does not reload the list.
            string blockType = this._hTabData[active].Id;
            if (this._blockType != blockType)
            {
                this._blockType = blockType;
                // Data is requested only when the parent is a CtrlCommon that is active; otherwise
                // only the block list is replaced.
                this.SetContainerCodes(this.ParentControl is  CtrlCommon && ((CtrlCommon)ParentControl).Active);
            }

            this.InvalidateRegion(this);
        }

        /// <summary>
        /// 设置图形数据，并且请求
        /// </summary>
        public void SetContainerCodes(bool request)
        {
            List<int> codes = null;
            // An unknown _blockType leaves codes null, and then nothing on the report is changed.
            switch (this._blockType)
            {
                case "industry":
                    codes = Dc.GetBlockItems(EnumBlockType.Industry);
                    break;
                case "concept":
                    codes = Dc.GetBlockItems(EnumBlockType.Concept);
                    break;
                case "area":
                    codes = Dc.GetBlockItems(EnumBlockType.Area);
                    break;
            }
            if (codes != null)
            {
                _marketQuoteReport.SetReportSectorElement(codes);
                // Resets the selection to code 0 because the previous selection belongs to the old
                // list.
                _marketQuoteReport.SelectedCode = 0;
                if (request)
                {
                    _marketQuoteReport.RequestData();
                }
            }
        }

        public override void Dispose()
        {
            #region 水平Tab

            // Each field is nulled after release, so a second Dispose call skips the parts already
            // freed.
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

            #endregion

            #region 报价表

            if (this._marketQuoteReport != null)
            {
                this._marketQuoteReport.Dispose();
                this._marketQuoteReport = null;
            }

            #endregion
            base.Dispose();
        }
    }
}
