using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraEditors;
using SolvaNo;
using SolvaNo.Componet;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.SolvaNo
{
    /// <summary>The valuation calculators as the shell opens them (估值 menu: EM://Valuation?modType=ddm|wacc|beta), on the stand-in's data.</summary>
    [Collection("WinForms")]
    public class ValuationTests : IDisposable
    {
        readonly ControlBaseForm main;

        public ValuationTests()
        {
            string root;
            main = App.Start(out root);
            File.Copy(TestFiles.BinPath(Path.Combine("config", "ModuleTable.xml")), Path.Combine(root, "config", "ModuleTable.xml"), true);
        }

        public void Dispose()
        {
            main.Dispose();
        }

        static void Until(Func<bool> done)
        {
            for (int i = 0; i < 400 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(25);
            }
            Assert.True(done());
        }

        static dynamic P(object owner, string name)
        {
            return owner.GetType().GetProperty(name).GetValue(owner, null);
        }

        T Open<T>(string modType, string code) where T : Control
        {
            main.OpenPage("估值", "EM://Valuation?modType=" + modType + "&StockCode=" + code + "&StockName=样本钢铁", true);
            ValuationMain page = Assert.IsType<ValuationMain>(main.SelectedModule);
            return Assert.IsType<T>(page.Controls.Cast<Control>().Single());
        }

        [Fact]
        public void Ddm_zero_growth_prices_the_stock_from_its_dividend_and_capm_cost()
        {
            DDMControl ddm = Open<DDMControl>("ddm", "600902.SH");
            Until(() => App.Field<object>(ddm, "_ddmCalculateResultData") != null);
            object r = P(App.Field<object>(ddm, "_ddmCalculateResultData"), "DefaultResultData");
            Assert.Equal(9.06, P(r, "Cost"), 2);
            Assert.Equal(0.18, P(r, "YearProfitPerShare"), 2);
            Assert.InRange(P(r, "Beta"), 1.0, 1.4);
            Assert.Equal(P(r, "TheoreticalPrice"), P(r, "YearProfitPerShare") / P(r, "CapitalCost"), 4);
        }
    }
}
