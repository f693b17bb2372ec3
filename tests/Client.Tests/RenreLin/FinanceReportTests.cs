using System;
using System.Reflection;
using System.Windows.Forms;
using GaldaLix.ComponentUI.UserControls;
using LanraVel;
using RenreLin.UI.UserControls;
using RenreLin.Utils;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;
using Excel = Microsoft.Office.Interop.Excel;

namespace Client.Tests.RenreLin
{
    /// <summary>
    /// The financial-report pane (ribbon 财务报表, FinanceReportWizard): a picked stock and ticked statement items become a
    /// new sheet with the styled =EM_S_xxx(code,item,date,type) grid; the statement function's value through the EM
    /// function engine and the data stand-in.
    /// </summary>
    [Collection("WinForms")]
    public class FinanceReportTests
    {
        [Fact]
        public void Ticked_statement_items_are_written_as_a_styled_formula_grid_whose_cells_take_the_statement_values()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            new global::DorsaTec.DataQuery();
            var app = new ApplicationClass();
            ExcelGlobals.Init(app);
            global::GalraNix.Globals.ExcelGlobal.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            using var form = new Form();
            var wizard = new FinanceReportWizard();
            form.Controls.Add(wizard);
            form.Show();
            MethodInfo insert = typeof(FinanceReportWizard).GetMethod("InsertFuncToExcel", BindingFlags.NonPublic | BindingFlags.Instance);
            App.Field<SecuritiesPool>(wizard, "spSecuPool").SecurityCallBack(new Security { EmCode = "600901.SH", SecurityCode = "600901", Chinese = "示例银行" });
            // 一般企业 > 资产负债表 > 流动资产 (the annual reports of the last five years are ticked by default)
            TreeView tree = App.Field<Control_IndexTreeViewNew>(wizard, "indexTreeList").treeView1;
            Assert.True(tree.CheckBoxes);
            tree.Nodes[0].Nodes[0].Nodes[0].Checked = true;
            Assert.True(tree.Nodes[0].Nodes[0].Checked == false && tree.Nodes[0].Nodes[0].Nodes.Count == 3);
            insert.Invoke(wizard, null);

            Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            Func<string, Excel.Range> cell = a => sheet.get_Range(a, Type.Missing);
            Assert.Equal("600901.SH", cell("B1").Value2);
            Assert.Equal(new DateTime(DateTime.Now.Year - 4, 12, 31), cell("B3").Value);
            Assert.Equal("资产负债表-流动资产", cell("A7").Value2);
            Assert.Equal("货币资金", cell("A8").Value2);
            Assert.Equal("=EM_S_BALANCESTATEMENT(B1,9,B3,\"1\")", cell("B8").Formula);
            Assert.Equal("=EM_S_BALANCESTATEMENT(B1,25,F3,\"1\")", cell("F11").Formula);
            Assert.True((bool)cell("A7").Font.Bold); // RangeStyles CAIWUBAOBIAO_ROW_TITLE_TOPLEVEL

            // =EM_S_BALANCESTATEMENT("600901.SH",9,2022-12-31,"1"): the 2022 annual 货币资金 of the stand-in's statements
            Assert.Equal(249422167080.51, Convert.ToDouble(global::IxtaLio.EmFinancialFunction.Evaluate("EM_S_BALANCESTATEMENT", new object[] { "600901.SH", 9.0, new DateTime(2022, 12, 31), "1" })), 2);
            Assert.Equal("--", global::IxtaLio.EmFinancialFunction.Evaluate("EM_S_BALANCESTATEMENT", new object[] { "600901.SH", 9.0, new DateTime(2030, 12, 31), "1" }));
            Assert.False(global::IxtaLio.EmFinancialFunction.Has("EM_S_INFO_NAME"));
        }
    }
}
