/*
 * Rebuilds the M2 demo grid with one row per stock in the customer's stock list, showing its
 * CNName, then marks M2 as current and flags the M1, M3 and M4 demos for rebuilding.
 */
namespace WeltaTia.Component
{
    using WeltaTia.Entity;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;

    public partial class GridInContentArea : System.Windows.Forms.UserControl
    {
        private void UseDemoM2(CustomerConfig cc)
        {
            // Redraw stays suspended until the matching EndUpdate calls, so the grid is not
            // repainted while it is cleared and refilled.
            this.gridM2.BeginUpdate();
            this.viewM2.BeginUpdate();
            this.ClearGird(this.gridM2, this.viewM2);
            this.CreateHeaderDemoM2(cc);
            // A new table replaces the old source on each call, and an empty stock list leaves
            // headers with no rows.
            this.dtDemoM2 = new DataTable();

            this.dtDemoM2.Columns.Add("股票名称");
            List<Stock> stocklist = cc.StocksAdatper.Stocks;
            foreach (Stock stock in stocklist)
            {
                DataRow newRow = this.dtDemoM2.NewRow();
                newRow["股票名称"] = stock.CNName;
                this.dtDemoM2.Rows.Add(newRow);
            }

            this.gridM2.DataSource = this.dtDemoM2;
            this.viewM2.EndUpdate();
            this.gridM2.EndUpdate();

            // Once M2 is current, switching to any other demo triggers a rebuild of that demo.
            cc.DemoM2NeedChange = false;
            if (!cc.DemoM1NeedChange)
            {
                cc.DemoM1NeedChange = true;
            }
            if (!cc.DemoM3NeedChange)
            {
                cc.DemoM3NeedChange = true;
            }
            if (!cc.DemoM4NeedChange)
            {
                cc.DemoM4NeedChange = true;
            }
        }
    }
}
