using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ExcelHost;
using GalraNix.Entity;
using GalraNix.Manager;
using RenreLin.UI.Forms;
using RenreLin.Utils;
using Xunit;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Client.Tests.ExcelHost
{
    /// <summary>
    /// The function navigator (函数搜索, btnFX__btn): the catalogue's categories fill the tree, a name search finds the
    /// function, 确定 opens its parameters (FunctionDetail), and 插入函数 writes =EM_CLOSE(code,date) into the active cell,
    /// which the host evaluates through the add-in's EM function engine (the data stand-in's EM_STK_CLOSE).
    /// </summary>
    [Collection("WinForms")]
    public class FunctionNavigatorTests
    {
        static bool Pump(Func<bool> condition)
        {
            DateTime until = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return condition();
        }

        static T Find<T>(Control owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true)[0];
        }

        [Fact]
        public void Job3_NavigatorWritesTheChosenFunctionAndTheCellTakesItsValue()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            using var shell = Client.Tests.QuateMex.QuateMexApp.Start();
            new global::DorsaTec.DataQuery();
            // the add-in's config files under its root (fixed at its first use in this process)
            string root = global::GalraNix.Entity.Singleton<global::GalraNix.Helper.PathHelper>.Instance.RootPath;
            foreach (string file in new[] { "Config/Office/Schema/IndicatorFunctionMapping.xml", "Config/Office/Schema/ExtensionParameters.xml", "data/mdata/ParameterType/ParameterAliasDisplay.xml" })
            {
                string target = System.IO.Path.Combine(root, file);
                System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(target));
                if (!System.IO.File.Exists(target)) System.IO.File.Copy(TestFiles.BinPath(file), target);
            }
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            HostSession session = new HostSession(new ComRegistry(System.IO.Path.Combine(TestFiles.NewDir(), "none.xml")), "14.0");
            session.Start(null, new System.Collections.Generic.List<string>());
            try
            {
                ExcelGlobals.Init(session.App);
                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("B2", Type.Missing).Select();

                using (FunctionSearch search = new FunctionSearch())
                {
                    search.Show();
                    var tree = Find<global::GaldaLix.ComponentUI.UserControls.SearchTreeView_Indicator>(search, "tvTreeView");
                    Assert.True(Pump(() => tree.IsLoadComplete));
                    Assert.Equal(new[] { "股票", "基金", "债券", "期货" }, tree.tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                    // typing the pinyin initials lists suggestions; 查找 puts the matches in the grid
                    Find<TextBox>(search, "txtlikeName").Text = "spj";
                    Assert.True(Pump(() => Find<ListView>(search, "lvTip1").Items.Count > 0));
                    Find<Button>(search, "btnSearchFuncName").PerformClick();
                    DataGridView grid = Find<DataGridView>(search, "gv_Function");
                    Assert.True(Pump(() => grid.Rows.Cast<DataGridViewRow>().Any(r => Convert.ToString(r.Cells[1].Value).StartsWith("EM_CLOSE("))));
                    DataGridViewRow close = grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells[1].Value.ToString().StartsWith("EM_CLOSE("));
                    Assert.Equal("收盘价", close.Cells[0].Value);
                    grid.ClearSelection();
                    close.Selected = true;
                    Find<Button>(search, "button1").PerformClick();
                }

                FunctionDetail detail = FunctionDetail.Instance;
                Assert.Equal("EM_CLOSE", detail.CurrentIndicator.FuncEngName);
                detail.Show();
                DataGridView parameters = detail.Controls.OfType<DataGridView>().Single();
                parameters.Rows[0].Cells[1].Value = "600901.SH";
                typeof(FunctionDetail).GetMethod("gvParameter_CellEndEdit", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(detail, new object[] { parameters, new DataGridViewCellEventArgs(1, 0) });
                detail.Controls.OfType<Button>().Single().PerformClick();

                Assert.Equal("=EM_CLOSE(\"600901.SH\",\"2024-01-04\")", sheet.get_Range("B2", Type.Missing).Formula);
                Assert.Equal(5.12, sheet.get_Range("B2", Type.Missing).Value2);
            }
            finally
            {
                FunctionDetail.Instance.Close();
                session.Shutdown();
                session.Window.Close();
                UserManager.UserState = state;
            }
        }
    }
}
