/*
 * Builds and binds the data tables behind the control's grid layouts S1, S2 and M1 to M4, and
 * adjusts banded column widths so band captions fit. Each Use method first rebuilds its layout's
 * header and placeholder rows through its UseDemo method, then binds the computed table. It then
 * updates the NeedChange flags on the shared CustomerConfig: the layout just built is marked
 * current and its sibling layouts are marked for rebuilding. CallBackM4 finishes an asynchronous
 * table build and hands the result to the UI thread, where BindDtM4 binds it and raises
 * EventGridBindComplete.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using WeltaTia.Entity;
using WeltaTia.Tools;
using DevExpress.XtraGrid.Columns;
using System.Collections.Generic;
using static WeltaTia.Entity.DelegateEvent;
namespace WeltaTia.Component
{
    public partial class GridInContentArea : UserControl
    {
        void BindDtM3(DataTable dt)
        {
            this.gridM3.DataSource = dt;
            this.viewM3.BestFitColumns();
            // EventGridBindComplete is raised only after the data is bound and the columns are fitted, so listeners
            // see the final layout.
            if (EventGridBindComplete != null)
            {
                EventGridBindComplete();
            }
        }

        /// <summary>
        /// Completion callback for a CreateDtM delegate started with BeginInvoke; AsyncState must
        /// carry that same delegate for the cast and EndInvoke to work. EndInvoke returns the built
        /// table, or rethrows whatever the worker threw. The callback does not run on the UI
        /// thread, so binding is marshalled back to the control through BeginInvoke.
        /// </summary>
        void CallBackM4(IAsyncResult ar)
        {
            CreateDtM dt;
            dt = (CreateDtM)(ar.AsyncState);
            DataTable dtr = dt.EndInvoke(ar);
            this.BeginInvoke(new Action<DataTable>(BindDtM4), dtr);
        }

        /// <summary>
        /// UI-thread half of the M4 build: bind the table, fit the columns, then notify listeners.
        /// </summary>
        void BindDtM4(DataTable dt)
        {
            this.gridM4.DataSource = dt;
            this.viewM4.BestFitColumns();
            if (EventGridBindComplete != null)
            {
                EventGridBindComplete();
            }
        }

        /// <summary>
        /// Widens columns so each band caption fits, by raising column MinWidth rather than setting
        /// band widths. Only top-level bands and their direct children are measured; deeper bands
        /// are left as they are.
        /// </summary>
        void BestFitBands(AdvBandedGridView view)
        {
            Graphics g = this.CreateGraphics();
            foreach (GridBand band in view.Bands)
            {
                SizeF sizeF = g.MeasureString(band.Caption, view.Appearance.BandPanel.Font);
                // Five pixels of padding are added to the measured caption width.
                int width = sizeF.ToSize().Width + 5;

                // Example: caption 125 px, band 100 px, so dif is 25; with 3 columns each gets 25
                // / 3 = 8 px more. Integer division drops the remainder, so the band can end up 1
                // to 2 px short.
                int dif = width - band.Width;
                if (dif > 0 && band.Columns.Count > 0)
                {
                    int difoneWith = dif / band.Columns.Count;
                    foreach (BandedGridColumn col in band.Columns)
                    {
                        col.MinWidth = col.Width + difoneWith;
                    }
                }

                if (band.Children.Count > 0)
                {
                    // The parent's shortfall is shared among the children. When the parent is
                    // already wide enough, dif is zero or negative and the share is not added.
                    int difoneWith = dif / band.Children.Count;
                    foreach (GridBand band2 in band.Children)
                    {
                        SizeF sizeF2 = g.MeasureString(band2.Caption, view.Appearance.BandPanel.Font);
                        int width2 = sizeF2.ToSize().Width + 5;

                        if (difoneWith > 0)
                        {
                            width2 += difoneWith;
                        }

                        // A child is widened only when its own caption plus its share exceeds its
                        // width and it owns columns; the extra is spread over its columns the same
                        // way.
                        if (band2.Width < width2 && band2.Columns.Count > 0)
                        {
                            dif = width2 - band2.Width;

                            int difoneWith2 = dif / band2.Columns.Count;
                            foreach (BandedGridColumn col in band2.Columns)
                            {
                                col.MinWidth = col.Width + difoneWith2;
                            }

                        }

                    }
                }
            }
        }

        /// <summary>
        /// Only the view that matches the current grid style is fitted. Band fitting runs after
        /// BestFitColumns because it starts from the widths that call produced. An unknown style
        /// does nothing.
        /// </summary>
        void BestFitColumns(CustomerConfig custConf)
        {
            switch (custConf.GridStyle.CurrentGridStyle)
            {
                case EnumGridStyle.S1:
                    this.viewS1.BestFitColumns();
                    this.BestFitBands(this.viewS1);
                    break;
                case EnumGridStyle.S2:
                    this.viewS2.BestFitColumns();
                    this.BestFitBands(this.viewS2);
                    break;
                case EnumGridStyle.M1:
                    this.viewM1.BestFitColumns();
                    this.BestFitBands(this.viewM1);
                    break;
                case EnumGridStyle.M2:
                    this.viewM2.BestFitColumns();
                    this.BestFitBands(this.viewM2);
                    break;
                case EnumGridStyle.M3:
                    this.viewM3.BestFitColumns();
                    this.BestFitBands(this.viewM3);
                    break;
                case EnumGridStyle.M4:
                    this.viewM4.BestFitColumns();
                    this.BestFitBands(this.viewM4);
                    break;
                default:
                    break;

            }
        }

        /// <summary>
        /// The header and indicator rows are rebuilt before the data check, so the layout still
        /// reflects the chosen indicators when there is nothing to show. An empty or missing query
        /// is stored back as null, and the flags are then left unchanged.
        /// </summary>
        public void UseS1(CustomerConfig cc)
        {

            UseDemoS1(cc);

            DataTable querydata = cc.QueryData;
            if (querydata == null || querydata.Rows.Count == 0)
            {
                cc.QueryData = null;
                return;
            }

            List<Indicator> indicators = cc.IndicatorAdapter.Indicators;
            List<Stock> stocks = cc.StocksAdatper.Stocks;
            List<DateTime> dates = cc.periodAddapter.CheckedDatePeriod;

            // The kept query holds every stock of the last fetch; only the ticked stock's rows go to the layout.
            DataTable stockData = querydata.Clone();
            foreach (DataRow row in querydata.Select().Where(r => stocks.Exists(s => s.Code == r["SECURITYCODE"].ToString())))
            {
                stockData.ImportRow(row);
            }
            DataTable dtShow = FinancialCompareData.CreateDtS1(stockData, indicators, dates);
            this.gridS1.DataSource = dtShow;

            // Marks S1 as current and S2 as stale. The guarded assignment below has the same
            // effect as setting S2NeedChange to true outright.
            cc.S1NeedChange = false;
            if (cc.S2NeedChange == false)
            {
                cc.S2NeedChange = true;
            }
        }

        /// <summary>
        /// Mirror of UseS1 for the S2 layout: it filters by the ticked stocks, builds through
        /// CreateDtS2, marks S2 current and S1 stale.
        /// </summary>
        void UseS2(CustomerConfig cc)
        {

            UseDemoS2(cc);

            DataTable querydata = cc.QueryData;
            if (querydata == null || querydata.Rows.Count == 0)
            {
                cc.QueryData = null;
                return;
            }

            List<Indicator> indicators = cc.IndicatorAdapter.Indicators;
            List<Stock> stocks = cc.StocksAdatper.Stocks;
            List<DateTime> dates = cc.periodAddapter.CheckedDatePeriod;

            DataTable stockData = querydata.Clone();
            foreach (DataRow row in querydata.Select().Where(r => stocks.Exists(s => s.Code == r["SECURITYCODE"].ToString())))
            {
                stockData.ImportRow(row);
            }
            DataTable dtShow = FinancialCompareData.CreateDtS2(stockData, indicators, dates);
            this.gridS2.DataSource = dtShow;

            cc.S2NeedChange = false;
            if (cc.S1NeedChange == false)
            {
                cc.S1NeedChange = true;
            }
        }

        /// <summary>
        /// Unlike the S layouts, the guard here is an empty indicator list rather than empty data.
        /// QueryData is passed to CreateDtM1 without a null or row check.
        /// </summary>
        public void UseM1(CustomerConfig cc)
        {
            UseDemoM1(cc);

            List<Indicator> indicators = cc.IndicatorAdapter.Indicators;

            if (indicators.Count <= 0)
            {

                cc.QueryData = null;
                return;
            }

            List<Stock> stocks = cc.StocksAdatper.Stocks;
            List<DateTime> dates = cc.periodAddapter.CheckedDatePeriod;

            DataTable querydata = cc.QueryData;

            DataTable dtShow = FinancialCompareData.CreateDtM1(querydata,indicators, stocks, dates);
            this.gridM1.DataSource = dtShow;

            // Building any one M layout marks it current and the other three M layouts stale.
            cc.M1NeedChange = false;
            if (cc.M2NeedChange == false)
            {
                cc.M2NeedChange = true;
            }

            if (cc.M3NeedChange == false)
            {
                cc.M3NeedChange = true;
            }

            if (cc.M4NeedChange == false)
            {
                cc.M4NeedChange = true;
            }
        }

        /// <summary>
        /// Same flow as UseM1, built through CreateDtM2.
        /// </summary>
        void UseM2(CustomerConfig cc)
        {
            UseDemoM2(cc);
            List<Indicator> indicators = cc.IndicatorAdapter.Indicators;

            if (indicators.Count <= 0)
            {

                cc.QueryData = null;
                return;
            }

            List<Stock> stocks = cc.StocksAdatper.Stocks;
            List<DateTime> dateTimes = cc.periodAddapter.CheckedDatePeriod;
            DataTable querydata = cc.QueryData;

            DataTable dtShow = FinancialCompareData.CreateDtM2(querydata,indicators, stocks, dateTimes);
            this.gridM2.DataSource = dtShow;
            cc.M2NeedChange = false;

            if (cc.M1NeedChange == false)
            {
                cc.M1NeedChange = true;
            }


            if (cc.M3NeedChange == false)
            {
                cc.M3NeedChange = true;
            }

            if (cc.M4NeedChange == false)
            {
                cc.M4NeedChange = true;
            }
        }

        /// <summary>
        /// Same flow as UseM1, built through CreateDtM3.
        /// </summary>
        private void UseM3(CustomerConfig cc)
        {
            UseDemoM3(cc);

            List<Indicator> indicators = cc.IndicatorAdapter.Indicators;
            if (indicators.Count <= 0)
            {
                cc.QueryData = null;

                return;
            }

            List<Stock> stocks = cc.StocksAdatper.Stocks;
            List<DateTime> dates = cc.periodAddapter.CheckedDatePeriod;
            DataTable querydata = cc.QueryData;

            DataTable dtShow = FinancialCompareData.CreateDtM3(querydata,indicators, stocks, dates);
            this.gridM3.DataSource = dtShow;

            cc.M3NeedChange = false;

            if (cc.M1NeedChange == false)
            {
                cc.M1NeedChange = true;
            }

            if (cc.M2NeedChange == false)
            {
                cc.M2NeedChange = true;
            }

            if (cc.M4NeedChange == false)
            {
                cc.M4NeedChange = true;
            }
        }

        /// <summary>
        /// Same flow as UseM1, built synchronously here through CreateDtM4; the asynchronous path
        /// ends in CallBackM4.
        /// </summary>
        private void UseM4(CustomerConfig cc)
        {
            UseDemoM4(cc);

            List<Indicator> indicators = cc.IndicatorAdapter.Indicators;
            if (indicators.Count <= 0)
            {
                cc.QueryData = null;

                return;
            }

            List<Stock> stocks = cc.StocksAdatper.Stocks;
            List<DateTime> dates = cc.periodAddapter.CheckedDatePeriod;
            DataTable querydata = cc.QueryData;

            DataTable dtShow = FinancialCompareData.CreateDtM4(querydata,indicators,stocks, dates);
            this.gridM4.DataSource = dtShow;

            cc.M4NeedChange = false;

            if (cc.M1NeedChange == false)
            {
                cc.M1NeedChange = true;
            }

            if (cc.M2NeedChange == false)
            {
                cc.M2NeedChange = true;
            }

            if (cc.M3NeedChange == false)
            {
                cc.M3NeedChange = true;
            }
        }

        /// <summary>
        /// Builds the S1 placeholder: a cleared grid, a fresh header, and a one-column table with
        /// one row per indicator holding its CNName, in list order. BeginUpdate on the grid and
        /// view stops repainting until both EndUpdate calls, which close in reverse order. The new
        /// table replaces the field dtDemoS1.
        /// </summary>
        void UseDemoS1(CustomerConfig cc)
        {
            this.gridS1.BeginUpdate();
            this.viewS1.BeginUpdate();
            this.ClearGird(this.gridS1, this.viewS1);

            this.CreateHeaderDemoS1(cc);
            dtDemoS1 = new DataTable();
            dtDemoS1.Columns.Add("指标名称");
            foreach (Indicator indicator in cc.IndicatorAdapter.Indicators)
            {
                DataRow dr = dtDemoS1.NewRow();
                dr[0] = indicator.CNName;
                dtDemoS1.Rows.Add(dr);
            }

            this.gridS1.DataSource = dtDemoS1;
            this.viewS1.EndUpdate();
            this.gridS1.EndUpdate();

            // The demo flags follow the same pairing as the data flags: S1 is marked current and
            // S2 is marked for rebuilding.
            cc.DemoS1NeedChange = false;

            if (cc.DemoS2NeedChange == false)
            {
                cc.DemoS2NeedChange = true;
            }




        }

    }
}
