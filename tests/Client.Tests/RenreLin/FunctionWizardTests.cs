using System;
using System.Windows.Forms;
using RenreLin.UI.Forms;
using RenreLin.Utils;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.RenreLin
{
    /// <summary>
    /// The financial toolbox's parameter dialog (FunctionParameterWizard): a function's parameters come from the data
    /// stand-in's function table (MOD_FF), and the confirmed values become the function's formula in the active cell.
    /// </summary>
    [Collection("WinForms")]
    public class FunctionWizardTests
    {
        [Fact]
        public void Parameter_dialog_writes_the_function_formula_into_the_active_cell()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            new global::DorsaTec.DataQuery();
            using var excel = new Form();
            var app = new ApplicationClass();
            app.Hwnd = excel.Handle.ToInt32();
            ExcelGlobals.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            sheet.get_Range("C3", Type.Missing).Select();
            using var wizard = new FunctionParameterWizard();
            // a name the table lacks opens nothing
            Assert.False(wizard.LoadFunctionPara("nosuchfunction", null));
            wizard.SingleShow("blsprice", new[] { "100", "95", "0.05", "0.5", "0.2", "0" });
            Assert.True(wizard.Visible);
            // the optional yield left empty is dropped from the argument list
            ((Button)wizard.Controls.Find("btnConfirm", true)[0]).PerformClick();
            Assert.Equal("=blsprice(100,95,0.05,0.5,0.2,0)", sheet.get_Range("C3", Type.Missing).Formula);
            Assert.False(wizard.Visible);
        }

        [Fact]
        public void Parameter_dialog_opens_again_owned_by_Excel_after_cancel()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            new global::DorsaTec.DataQuery();
            using var excel = new Form();
            var app = new ApplicationClass();
            app.Hwnd = excel.Handle.ToInt32();
            ExcelGlobals.Init(app);
            ExcelGlobals.Workbooks.Add(Type.Missing);
            using var wizard = new FunctionParameterWizard();
            wizard.SingleShow("blsprice", new[] { "100", "95", "0.05", "0.5", "0.2", "0" });
            ((Button)wizard.Controls.Find("btnCancel", true)[0]).PerformClick();
            Assert.False(wizard.Visible);
            // the shared dialog is shown again, each time owned by the Excel window
            wizard.SingleShow("blsprice", new[] { "100", "95", "0.05", "0.5", "0.2", "0" });
            Assert.True(wizard.Visible);
            Assert.Same(excel, wizard.Owner);
        }

        [Fact]
        public void Function_by_id_is_the_row_with_that_id()
        {
            var before = global::CyriTo.ServiceHelper.GetService<global::LanraVel.IDataQuery>();
            global::CyriTo.ServiceHelper.Register<global::LanraVel.IDataQuery>(new Functions());
            try
            {
                Assert.Equal("blsdelta", global::RenreLin.Functions.FunctionsData.GetById(2).FuncName);
                Assert.Null(global::RenreLin.Functions.FunctionsData.GetById(3));
            }
            finally
            {
                global::CyriTo.ServiceHelper.Register(before);
            }
        }

        class Functions : global::LanraVel.IDataQuery
        {
            public System.Collections.Generic.IList<T> List<T>() where T : new()
            {
                return (System.Collections.Generic.IList<T>)new System.Collections.Generic.List<global::BrisaTia.Entity.FunctionLib.PAD_FinaFunction> {
                    new global::BrisaTia.Entity.FunctionLib.PAD_FinaFunction { ID = 1, FuncName = "blsprice" },
                    new global::BrisaTia.Entity.FunctionLib.PAD_FinaFunction { ID = 2, FuncName = "blsdelta" } };
            }
        }
    }
}
