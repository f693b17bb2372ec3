/*
 * Builds the A/H price-ratio page: a report on top, a thin clickable splitter, and two trend
 * panels side by side below. Selecting a report row sends that code to the left trend. When the
 * relation cache resolves a linked ID, that ID goes to the right trend. Clicking the splitter
 * toggles the bottom area, and SetClientRectangle lays out both states. SetDefault loads the
 * report once, with the A-share list as rows and the linked IDs added to the request codes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using SolveZa.ReportForm;
using SolveZa.Service;
using SolveZa.Controls;
using SolveZa.TrendWidgets;
using LorreNor;

namespace SolveZa.QuoteMain
{
    public class QM_AHStockPriceRatio : QM_BaseMainView
    {
        //报表
        StockPriceRatioReport _ReportContainer = null;
        //上下分割线
        HSplitControlBase _HSplitControlBase = null;
        //缩略图和走势（AH股现原始走势图代码环境）
        TrendWithInfoPanelContainer _trendWithInfo, _trendWithInfo2;
        /// <summary>
        /// Set after the first SetDefault; later calls do nothing.
        /// </summary>
        bool _FristLoad;

        public QM_AHStockPriceRatio()
        {
            //报表
            _ReportContainer = new StockPriceRatioReport(MarketType.HK, ReportConfigDefines.ST_HKStock, ReportConfigDefines.Rep_A_H_StockPriceRatio, true, true);
            // A code of 0 is ignored; if the lookup fails, the right trend keeps its previous
            // code.
            _ReportContainer.CodeSelectChanged += p =>
                                                                   {
                                                                       if (p == 0)
                                                                           return;

                                                                       _trendWithInfo.SetCode(p, true);
                                                                       int aStockID = 0;
                                                                       if (ABHRelationCache.CreateInstance().TryGetHStockIDByAStock(p, out aStockID))
                                                                       {
                                                                           _trendWithInfo2.SetCode(aStockID, true);
                                                                       }
                                                                   };
            _ReportContainer.ExportData += (s, e) =>
            {
                // Export passes a fixed title to ExportDataToExcel.
                _ReportContainer.ExportDataToExcel("A/H股比价");
            };

            _ReportContainer.SetMenuHelperStrip(MenuHelper.Model_Simple);
            _ReportContainer.SetFieldIndexList(ReportFormRequestFieldMananger.ReqAHStockPriceRatioFields);
            Charts.Add(_ReportContainer);

            //上下分割线
            _HSplitControlBase = new HSplitControlBase();
            // The bottom trend area starts shown.
            _HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Show;
            // Each click flips the status, then relays out and repaints the page.
            _HSplitControlBase.MouseDown += (o, e) =>
            {
                if (_HSplitControlBase.StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
                {
                    _HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Hide;
                }
                else
                {
                    _HSplitControlBase.StatusInfoBottom = CtrlQuoteStock.InfoBottomStatus.Show;
                }
                SetClientRectangle();
                InvalidateRegion(this);
            };
            Charts.Add(_HSplitControlBase);

            //缩略图和走势（AH股现原始走势图代码环境）
            _trendWithInfo = new TrendWithInfoPanelContainer(false);
            _trendWithInfo2 = new TrendWithInfoPanelContainer(true);
            Charts.Add(_trendWithInfo);
            Charts.Add(_trendWithInfo2);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetClientRectangle();
            InvalidateRegion(this);
        }

        void SetClientRectangle()
        {
            // Layout is skipped while the page has no area.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
            {
                return;
            }
            int length;

            // The left trend takes half the width; the right trend takes the rest after a 1-pixel
            // gap.
            length = Width / 2;
            // The bottom area is the larger of a third of the height and 210 scaled pixels; a
            // height of 900 gives 300, while 450 gives the scaled 210.
            int length2 = Height / 3 > QuoteFontManager.Caculate_Dpi_PX(210) ? Height / 3 : QuoteFontManager.Caculate_Dpi_PX(210);

            if (_HSplitControlBase.StatusInfoBottom == CtrlQuoteStock.InfoBottomStatus.Show)
            {
                // When shown, the report leaves the bottom area free; the 5-pixel splitter sits 1
                // pixel below it, and the trends run from 1 pixel under the splitter to Bottom.
                _ReportContainer.ClientRectangle = new Rectangle(Left, Top, Width, Height - length2);
                _HSplitControlBase.ClientRectangle = new Rectangle(Left, _ReportContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), Width, QuoteFontManager.Caculate_Dpi_PX(5));
                _trendWithInfo.ClientRectangle = new Rectangle(Left, _HSplitControlBase.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), length, Bottom - _HSplitControlBase.Bottom - QuoteFontManager.Caculate_Dpi_PX(1));
                _trendWithInfo2.ClientRectangle = new Rectangle(_trendWithInfo.Right + QuoteFontManager.Caculate_Dpi_PX(1), _trendWithInfo.Top, ClientRectangle.Right - _trendWithInfo.Right - QuoteFontManager.Caculate_Dpi_PX(1), _trendWithInfo.Height);
            }
            else
            {
                // When hidden, the report keeps all but 6 scaled pixels, the splitter stays, and
                // both trends collapse to zero size.
                _ReportContainer.ClientRectangle = new Rectangle(Left, Top, Width, Height - QuoteFontManager.Caculate_Dpi_PX(6));
                _HSplitControlBase.ClientRectangle = new Rectangle(Left, _ReportContainer.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), Width, QuoteFontManager.Caculate_Dpi_PX(5));
                _trendWithInfo.ClientRectangle = new Rectangle(Left, _HSplitControlBase.Bottom + QuoteFontManager.Caculate_Dpi_PX(1), 0, 0);
                _trendWithInfo2.ClientRectangle = new Rectangle(_trendWithInfo.Right + QuoteFontManager.Caculate_Dpi_PX(1), _trendWithInfo.Top, 0, 0);
            }
        }

        public override void SetDefault()
        {
            if (!_FristLoad)
            {
                //A股对应的代码列表
                List<int> aStockList = null;
                // A null list leaves the report with an empty row list.
                ABHRelationCache.CreateInstance().TryGetAStockIDListByHStock(out aStockList);
                if (aStockList != null)
                {
                    //A股和H股列表
                    List<int> codes = new List<int>(aStockList.Count * 2);
                    // Capacity is twice the count so each A-share entry can have one linked ID.
                    codes.AddRange(aStockList);
                    int hStockID = 0;
                    foreach (int aStockID in aStockList)
                    {
                        // The reset stops a failed lookup from reusing the previous ID, and only
                        // positive IDs are added.
                        hStockID = 0;
                        ABHRelationCache.CreateInstance().TryGetHStockIDByAStock(aStockID, out hStockID);
                        if (hStockID > 0)
                        {
                            codes.Add(hStockID);
                        }
                    }
                    // The rows are the A-share list only, while the request codes also include the
                    // linked IDs.
                    _ReportContainer.SetReportSectorElement(aStockList);
                    _ReportContainer.SetReqCodes(codes);
                }
                else
                {
                    _ReportContainer.SetReportSectorElement(new List<int>(0));
                }

                _FristLoad = true;
            }
        }
    }
}
