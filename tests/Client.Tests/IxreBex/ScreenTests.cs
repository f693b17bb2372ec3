using System.Collections.Generic;
using CyriTo;
using IxreBex.Form;
using IxreBex.Uctrol;
using LanraVel;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.IxreBex
{
    [Collection("WinForms")]
    public class ScreenTests
    {
        [Fact]
        public void Shell_opens_stock_screening_with_the_indicator_tree()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            shell.OpenPage("条件选股", "EM://SckStockFilterManager?modType=stock", true);
            App.Pump(50);
            SckStockFilter page = Assert.IsType<SckStockFilter>(shell.SelectedModule);
            SckStockFilterControl ctl = App.Field<SckStockFilterControl>(page, "xtraUserControl11");
            for (int i = 0; i < 3000 && !(App.Field<global::QuateMex.Control.IndexTreeList>(ctl.ucIndexesTabPage1, "IndicatorTreeList").treeList.DataSource is List<BindingType>); i++) App.Pump(1);
            // 股票指标目录：行情指标、财务指标
            Assert.Contains((List<BindingType>)App.Field<global::QuateMex.Control.IndexTreeList>(ctl.ucIndexesTabPage1, "IndicatorTreeList").treeList.DataSource, b => b.ID == "EM_STK_EPS");
        }
    }
}
