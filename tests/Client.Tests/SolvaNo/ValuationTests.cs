using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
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
            for (int i = 0; i < 3000 && !done(); i++)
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
        public void Another_valuation_entry_shows_its_calculator()
        {
            main.OpenPage("DDM估值", "EM://Valuation?modType=ddm", false);
            main.OpenPage("WACC估值", "EM://Valuation?modType=wacc", false);
            Assert.IsType<WACCControl>(Assert.IsType<ValuationMain>(main.SelectedModule).Controls.Cast<Control>().Single());
            // a screen reading the rates does not empty them for the next one (一年期国债收益率 2.05 in the stand-in)
            var names = new System.Collections.Generic.List<string>();
            global::SolvaNo.Common.Utility.GetNoRiskRate(ref names);
            Assert.Equal(2.05, global::SolvaNo.Common.Utility.GetNoRiskRate(ref names)[names.IndexOf("一年期国债收益率")]);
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
    
        [Fact]
        public void Ddm_stage_growth_reprices_an_edited_scene_and_exports_the_result()
        {
            DDMControl ddm = Open<DDMControl>("ddm", "600902.SH");
            // the fetch sets the result on its thread and shows it after: 重新计算 reads the screen, so wait for the screen
            Control cost = App.Field<Control>(ddm, "txtCostDefaultEdit");
            Until(() => cost.Text == "9.06");
            App.Call(ddm, "btnStageIncrease_ItemClick", ddm, null);
            App.Field<Control>(ddm, "securityCodeButtonEdit").Text = "600902.SH";
            App.Call(ddm, "startRunButton_Click", ddm, EventArgs.Empty);
            Until(() => cost.Text == "9.06");
            // 情景1 with twice the dividend: 重新计算 prices the scenes from the inputs on the screen
            App.Field<TextEdit>(ddm, "txtYearProfitPerShareSceneEdit1").Text = "0.36";
            App.Call(ddm, "startRunButton_Click", ddm, EventArgs.Empty);
            object r = App.Field<object>(ddm, "_ddmCalculateResultData");
            double price = P(P(r, "DefaultResultData"), "TheoreticalPrice");
            Assert.True(price > 0);
            Assert.Equal(2 * price, P(P(r, "Scene1ResultData"), "TheoreticalPrice"), 6);
            Assert.Equal(price, P(P(r, "Scene2ResultData"), "TheoreticalPrice"), 6);

            string dir = TestFiles.NewDir(), current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try { App.Call(ddm, "excelButton_ItemClick", ddm, null); }
            finally { Environment.CurrentDirectory = current; }
            Assert.Single(Directory.GetFiles(dir, "*600902.SH.xls"));
        }

        [Fact]
        public void Ddm_stage_growth_shows_its_last_input_row_when_the_screen_is_scaled_with_its_font()
        {
            DDMControl ddm = Open<DDMControl>("ddm", "600902.SH");
            Until(() => App.Field<object>(ddm, "_ddmCalculateResultData") != null);
            ddm.Font = new System.Drawing.Font(ddm.Font.FontFamily, ddm.Font.Size * 1.5f);
            App.Call(ddm, "btnStageIncrease_ItemClick", ddm, null);
            App.Pump();
            Control panel = App.Field<Control>(ddm, "panelControl1"), box = App.Field<Control>(ddm, "txtExpStableBebefitIncRateScene2");
            Assert.True(panel.RectangleToScreen(panel.ClientRectangle).Contains(box.RectangleToScreen(box.ClientRectangle)));
        }

        [Fact]
        public void Beta_regresses_the_stock_on_the_index_and_refuses_a_short_code()
        {
            BetaControl beta = Open<BetaControl>("beta", "600902.SH");
            App.Call(beta, "btnCalculate_Click", beta, EventArgs.Empty);
            Until(() => App.Field<DataTable>(beta, "_dtResult") != null);
            DataTable result = App.Field<DataTable>(beta, "_dtResult");
            double original = double.Parse((string)result.Select("项目='原始Beta'")[0]["值"]);
            double adjusted = double.Parse((string)result.Select("项目='调整Beta'")[0]["值"]);
            // the stand-in's returns of 600902.SH are made as 1.25 × the index's plus noise
            Assert.InRange(original, 1.1, 1.4);
            Assert.InRange(adjusted, 1.0, original);
            Assert.InRange(double.Parse((string)result.Select("项目='R-Square'")[0]["值"]), 0.3, 1.0);
            Assert.Equal("40", result.Select("项目='观察值点数'")[0]["值"]);

            App.Field<TextEdit>(beta, "txtStockCode").Text = "6009";
            App.Call(beta, "btnCalculate_Click", beta, EventArgs.Empty);
            Assert.Equal("请输入股票代码。", App.Field<Label>(beta, "lblTip").Text);
        }

        [Fact]
        public void Wacc_weighs_the_capm_equity_cost_and_the_after_tax_debt_cost_by_market_value_and_debt()
        {
            WACCControl wacc = Open<WACCControl>("wacc", "600902.SH");
            App.Field<TextEdit>(wacc, "txtNoRiskRate").Text = "3";
            App.Field<TextEdit>(wacc, "txtMarketRate").Text = "8";
            App.Call(wacc, "btnCalculate_Click", wacc, EventArgs.Empty);
            Until(() => App.Field<object>(wacc, "_resultData") != null);
            object r = App.Field<object>(wacc, "_resultData");
            // 短期 = 短期借款 120亿 + 应付票据 40亿 + 一年内到期 30亿；长期 = 长期借款 180亿 + 其他 5亿 + 10亿；总市值 290亿
            Assert.Equal(1.9e10, P(r, "ShortDebt"), 0);
            Assert.Equal(1.95e10, P(r, "LongDebt"), 0);
            Assert.Equal(2.9e10, P(r, "CommonStockValue"), 0);
            double equityCost = 0.03 + P(r, "Beta") * (0.08 - 0.03);
            double debtCost = (1.9 * 0.0435 + 1.95 * 0.049) / 3.85 * (1 - 0.25);
            Assert.Equal(equityCost, P(r, "StockRightCost"), 6);
            Assert.Equal(debtCost, P(r, "DebtCost"), 6);
            Assert.Equal(2.9 / 6.75 * equityCost + 3.85 / 6.75 * debtCost, P(r, "WeigAverCapitalCost"), 6);

            App.Field<TextEdit>(wacc, "txtIncomeTax").Text = "税率";
            App.Call(wacc, "btnCalculate_Click", wacc, EventArgs.Empty);
            Assert.Equal("请输入正确的利率、税率(百分数)。", App.Field<Label>(wacc, "lblTip").Text);
        }

        [Fact]
        public void The_keyboard_wizards_choice_goes_to_the_calculator_shown()
        {
            // the shell's keyboard wizard (EmStart.KeyboardWizard, as the program attaches it) hands its choice to the selected tab
            var wizard = (global::PriroVel.ISecurityCallBack)Activator.CreateInstance(typeof(global::EmStart.Program).Assembly.GetType("EmStart.KeyboardWizard"),
                BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { main }, null);
            var chosen = new global::LanraVel.Security { EmCode = "600903.SH", Chinese = "演示航空" };
            DDMControl ddm = Open<DDMControl>("ddm", "600902.SH");
            Control cost = App.Field<Control>(ddm, "txtCostDefaultEdit"), dps = App.Field<Control>(ddm, "txtYearProfitPerShareDefaultEdit");
            Until(() => cost.Text == "9.06");
            wizard.SecurityCallBack(chosen);
            // the stand-in's 600903.SH: 最新收盘价 14.66, DPS 0.12; the tab stays on DDM
            Until(() => cost.Text == "14.66" && dps.Text == "0.12");
            Assert.IsType<ValuationMain>(main.SelectedModule);

            // WACC: 600903.SH's 总市值 220亿; Beta: regressed for 600903.SH
            WACCControl wacc = Open<WACCControl>("wacc", "600902.SH");
            App.Field<TextEdit>(wacc, "txtNoRiskRate").Text = "3";
            App.Field<TextEdit>(wacc, "txtMarketRate").Text = "8";
            wizard.SecurityCallBack(chosen);
            Until(() => App.Field<object>(wacc, "_resultData") != null);
            Assert.Equal(2.2e10, P(App.Field<object>(wacc, "_resultData"), "CommonStockValue"), 0);
            BetaControl beta = Open<BetaControl>("beta", "600902.SH");
            wizard.SecurityCallBack(chosen);
            Until(() => App.Field<DataTable>(beta, "_dtResult") != null);
            Assert.StartsWith("600903.SH", (string)App.Field<DataTable>(beta, "_dtResult").Select("项目='股票'")[0]["值"]);
        }
    }
}
