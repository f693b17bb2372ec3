using System;
using System.IO;
using System.Linq;
using LorreNor;
using Xunit;

namespace Client.Tests.SolveZa
{
    /// <summary>The user's column layouts of the report grids: saved when the market page is left, laid out again next time.</summary>
    [Collection("WinForms")]
    public class ReportLayoutTests
    {
        [Fact]
        public void SavedLayout_IsAppliedWhenTheReportIsBuiltAgain_AndResetDropsIt()
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            ReportConfigMananger manager = ReportConfigMananger.GetInstance();
            string before = global::CyriTo.Authentication.UserID;
            global::CyriTo.Authentication.UserID = "layout_" + Guid.NewGuid().ToString("N");
            string user = global::CyriTo.Authentication.UserInfoDir;
            try
            {
                manager.ReloadConfig();
                ReportGridConfigAdapter cfg = manager.GetReportConfig("AStock", "MarketQuoteZHP_Cust");
                string[] defaults = cfg.ColSelected.Select(c => c.Name).ToArray();
                // The column dialog's result: the third column hidden, the last one moved to the front.
                GridColumn hidden = cfg.ColSelected[2], last = cfg.ColSelected.Last();
                var shown = cfg.ColSelected.Where(c => c != hidden && c != last && !c.Frozen).ToList();
                shown.Insert(0, last);
                cfg.SetGridColumn(shown, cfg.ColExpand.Concat(new[] { hidden }).ToList());
                string[] chosen = cfg.ColSelected.Select(c => c.Name).ToArray();

                manager.SaveCustomerConfig();
                Assert.True(File.Exists(Path.Combine(user, "Report", "CustomerReportConfig.xml")));

                manager.ReloadConfig();
                ReportGridConfigAdapter again = manager.GetReportConfig("AStock", "MarketQuoteZHP_Cust");
                Assert.NotSame(cfg, again);
                Assert.Equal(chosen, again.ColSelected.Select(c => c.Name));
                Assert.Contains(again.ColExpand, c => c.Name == hidden.Name);

                Assert.Equal(defaults, manager.ResetReportConfig("AStock", "MarketQuoteZHP_Cust").ColSelected.Select(c => c.Name));
            }
            finally
            {
                manager.SaveCustomerConfig();
                Directory.Delete(user, true);
                global::CyriTo.Authentication.UserID = before;
            }
        }
    }
}
