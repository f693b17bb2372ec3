/*
 * Builds an A/B share price-ratio view: a report on top, a thin splitter bar, and two trend panels
 * side by side beneath it. Picking a row in the report loads that code into the left trend panel
 * and, when the relation cache maps it to a B share, loads the B share into the right panel.
 * Clicking the splitter shows or hides the bottom area. Both that toggle and a resize re-run the
 * layout and then invalidate. SetDefault fills the report only once, listing A codes as the sector
 * elements and requesting both the A codes and their mapped B codes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using SolveZa.Controls;
using SolveZa.Base;
using SolveZa.ReportForm;
using LorreNor;
using SolveZa.Service;
using SolveZa.TrendWidgets;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// A/B股比价
    /// </summary>
    public class QM_ABStockPriceRatio : QM_BaseMainView
    {
        private StockPriceRatioReport _ReportContainer;
        private HSplitControlBase _HSplitControlBase;
        private TrendWithInfoPanelContainer _trend11;
        private TrendWithInfoPanelContainer _trend12;

        /// <summary>
        /// Set true at the end of the first SetDefault call, so later calls do not rebuild the
        /// report's code lists.
        /// </summary>
        private bool _FristLoad = false;

        public QM_ABStockPriceRatio()
            : base()
        {
            this._ReportContainer = new StockPriceRatioReport(MarketType.Shanghai_Shenzhen, ReportConfigDefines.ST_AStock, ReportConfigDefines.Rep_A_B_StockPriceRatio, true, true);
            this._ReportContainer.CodeSelectChanged += new CodeSelectChangedHandler(_ReportContainer_CodeSelectChanged);
            this._ReportContainer.ExportData += new EventHandler(_ReportContainer_ExportData);
            this._ReportContainer.SetMenuHelperStrip(MenuHelper.Model_Simple);
            this._ReportContainer.SetFieldIndexList(ReportFormRequestFieldMananger.ReqABStockPriceRatioFields);
            this.Charts.Add(this._ReportContainer);

            this._HSplitControlBase = new HSplitControlBase();
            this._HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Show;
            this._HSplitControlBase.MouseDown += new HSplitControlBase.DelegateMouseDown(_HSplitControlBase_MouseDown);
            this.Charts.Add(this._HSplitControlBase);

            this._trend11 = new TrendWithInfoPanelContainer(false);

            this._trend12 = new TrendWithInfoPanelContainer(false);

            this.Charts.Add(this._trend11);
            this.Charts.Add(this._trend12);
        }

        private void _ReportContainer_ExportData(object sender, EventArgs e)
        {
            this._ReportContainer.ExportDataToExcel("A/B股比价");
        }

        void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            // A code of 0 is ignored, so neither trend panel changes.
            if (codeSelect == 0)
                return;
            this._trend11.SetCode(codeSelect, true);
            int bStockId = 0;
            // If no B share is mapped, the right panel keeps whatever code it showed before.
            if (ABHRelationCache.CreateInstance().TryGetBStockIDByAStock(codeSelect, out bStockId))
                this._trend12.SetCode(bStockId, true);
        }

        void _HSplitControlBase_MouseDown(object sender, MouseEventArgs e)
        {
            if (this._HSplitControlBase.StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
                this._HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Hide;
            else
                this._HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Show;
            // Layout runs before invalidation so the repaint uses the new rectangles.
            this.SetClientRectangle();
            this.InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            this.SetClientRectangle();
            this.InvalidateRegion(this);
        }

        private void SetClientRectangle()
        {
            // Layout is skipped while the view has no area, so no rectangles with negative sizes
            // are built.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
                return;

            int nMidWidth = this.Width / 2;
            // The bottom area is a third of the height, but never less than the DPI-scaled 210 px.
            // For example, if the scaling returns 210, a height of 900 gives 300, while a height
            // of 450 gives 150 and so 210 is used.
            int nMidHeight = this.Height / 3 < QuoteFontManager.Caculate_Dpi_PX(210) ? QuoteFontManager.Caculate_Dpi_PX(210) : this.Height / 3;
            if (this._HSplitControlBase.StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
            {
                // The report fills everything above the bottom area. The splitter sits 1 px below
                // it and is 5 px tall, and the trend panels fill from 1 px under the splitter to
                // this.Bottom.
                this._ReportContainer.ClientRectangle = new Rectangle(this.Left, this.Top, this.Width, this.Height - nMidHeight);

                this._HSplitControlBase.ClientRectangle = new Rectangle(this.Left, this._ReportContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), this.Width, QuoteFontManager.Caculate_Dpi_PX(5));

                this._trend11.ClientRectangle = new Rectangle(this.Left, this._HSplitControlBase.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), nMidWidth, this.Bottom - this._HSplitControlBase.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));

                // The right panel starts 1 px after the left one and stretches to the client
                // rectangle's right edge, so it absorbs the extra pixel when the width is odd.
                this._trend12.ClientRectangle = new Rectangle(this._trend11.Right + QuoteFontManager.Caculate_Dpi_PX(1), this._trend11.Top, this.ClientRectangle.Right - this._trend11.Right - QuoteFontManager.Caculate_Dpi_PX(1), this._trend11.Height);
            }
            else
            {
                // When hidden, the report leaves 6 px for the 1 px gap plus the 5 px splitter, and
                // both trend panels get zero size.
                this._ReportContainer.ClientRectangle = new Rectangle(this.Left, this.Top, this.Width, this.Height - QuoteFontManager.Caculate_Dpi_PX(6));

                this._HSplitControlBase.ClientRectangle = new Rectangle(this.Left, this._ReportContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), this.Width, QuoteFontManager.Caculate_Dpi_PX(5));

                this._trend11.ClientRectangle = new Rectangle(this.Left, this._HSplitControlBase.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), 0, 0);

                this._trend12.ClientRectangle = new Rectangle(this._trend11.Right + QuoteFontManager.Caculate_Dpi_PX(1), this._trend11.Top, 0, 0);
            }
        }

        public override void SetDefault()
        {
            if (!this._FristLoad)
            {
                List<int> codes = null;
                // A null list means the cache returned no codes, which is handled by the else
                // branch.
                ABHRelationCache.CreateInstance().TryGetAStockIDListByBStock(out codes);
                if (codes != null)
                {
                    // Capacity is doubled because each A code can add at most one B code.
                    List<int> lstAll = new List<int>(codes.Count * 2);
                    lstAll.AddRange(codes);

                    int bCode = 0;
                    foreach (int aCode in codes)
                    {
                        // bCode is reset so a failed lookup cannot reuse the previous A code's B
                        // share.
                        bCode = 0;
                        ABHRelationCache.CreateInstance().TryGetBStockIDByAStock(aCode, out bCode);
                        if (bCode > 0)
                            lstAll.Add(bCode);
                    }

                    this._ReportContainer.SetReportSectorElement(codes);
                    this._ReportContainer.SetReqCodes(lstAll);
                }
                else
                    this._ReportContainer.SetReportSectorElement(new List<int>(0));

                // The flag is set even when the list was empty, so SetDefault does not retry on
                // later calls.
                this._FristLoad = true;
            }
        }
    }
}
