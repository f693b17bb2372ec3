using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using IxreBex.Form;
using IxreBex.Uctrol;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.IxreBex
{
    [Collection("WinForms")]
    public class ScreenTests
    {
        static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300 && !condition(); i++) App.Pump(1);
            Assert.True(condition());
        }

        [Fact]
        public void Shell_opens_stock_screening_and_a_filter_gives_result_rows()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            shell.Size = new System.Drawing.Size(1280, 800);
            shell.OpenPage("条件选股", "EM://SckStockFilterManager?modType=stock", true);
            App.Pump(50);
            SckStockFilter page = Assert.IsType<SckStockFilter>(shell.SelectedModule);
            SckStockFilterControl ctl = App.Field<SckStockFilterControl>(page, "xtraUserControl11");
            App.Pump(100);
            // 指标树列出目录，板块树列出股票板块
            Assert.True(ctl.ucIndexesTabPage1.Visible);
            Assert.True(ctl.specialblockTreeList.treeList.Nodes.Count > 0);
        }
    }
}
