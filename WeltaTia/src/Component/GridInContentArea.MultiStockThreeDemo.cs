/*
 * Rebuilds the third demo grid as a one-column table with one row per stock, then marks this demo
 * current and flags demos one, two and four for rebuilding.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using WeltaTia.Entity;
namespace WeltaTia.Component
{
    public partial class GridInContentArea : UserControl
    {

        #region UseDemoM3

        private void UseDemoM3(CustomerConfig cc)
        {
            // Suspending both grid and view means the clear, header rebuild and rebinding repaint
            // once, at the EndUpdate calls below.
            gridM3.BeginUpdate();
            this.viewM3.BeginUpdate();
            this.ClearGird(this.gridM3, this.viewM3);
            CreateHeaderDemoM3(cc);
            this.dtDemoM3 = new DataTable();
            dtDemoM3.Columns.Add("股票名称");
            List<Stock> stocks = cc.StocksAdatper.Stocks;
            foreach (Stock stock in stocks)
            {
                DataRow row = dtDemoM3.NewRow();
                // Rows follow the adapter's list order, and index 0 is the only column.
                row[0] = stock.CNName;
                dtDemoM3.Rows.Add(row);
            }
            gridM3.DataSource = dtDemoM3;

            this.viewM3.EndUpdate();
            gridM3.EndUpdate();
            cc.DemoM3NeedChange = false;
            // Each check only skips setting a flag that is already true.
            if (!cc.DemoM1NeedChange)
            {
                cc.DemoM1NeedChange = true;
            }
            if (!cc.DemoM2NeedChange)
            {
                cc.DemoM2NeedChange = true;
            }
            if (!cc.DemoM4NeedChange)
            {
                cc.DemoM4NeedChange = true;
            }
        }


        #endregion

    }
}
