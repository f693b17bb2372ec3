using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ExcelHost;
using GalraNix.Entity;
using GalraNix.Manager;
using RenreLin.UI.Forms;
using Xunit;
using TreeList = DevExpress.XtraTreeList.TreeList;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Client.Tests.ExcelHost
{
    /// <summary>
    /// 金融工具箱 (tbFinFunctionWizard): the pane shows its 插入函数 button inside the pane, under the function's text, and
    /// the button opens the 函数参数 dialog of the function chosen in the tree, whose 确定 writes the formula.
    /// </summary>
    [Collection("WinForms")]
    public class FinancialToolboxTests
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

        [Fact]
        public void InsertButtonShowsUnderTheFunctionTextAndOpensTheDialogOfTheChosenFunction()
        {
            Client.Tests.GalraNix.OfficeAddinApp.Use();
            new global::DorsaTec.DataQuery();
            LoginStatues state = UserManager.UserState;
            UserManager.UserState = LoginStatues.AlreadyLogined;
            string file = Path.Combine(TestFiles.NewDir(), "ComRegistry.xml");
            File.WriteAllText(file, "<Registry><Class progId=\"TalvaTix.Connect\" assembly=\"TalvaTix\" />"
                + "<Class progId=\"RenreLin.UI.UserControls.*\" assembly=\"RenreLin\" /></Registry>");
            var session = new HostSession(new ComRegistry(file), "14.0");
            session.Start(null, new List<string>());
            try
            {
                session.Window.Size = new Size(1600, 1000);
                session.Window.Show();
                session.Load("TalvaTix.Connect");
                global::TalvaTix.Connect.currentRibbonCtrl = null;
                session.Click("tbFinFunctionWizard"); // the first click is only recorded
                session.Click("tbFinFunctionWizard");
                Control pane = session.Window.Controls.Find("FunctionsWizard", true).Single();
                var tree = (TreeList)pane.Controls.Find("FunctionTreeList", true)[0];
                Assert.True(Pump(() => tree.FindNodeByFieldValue("FUNCNAME", "blsprice") != null));

                Control text = pane.Controls.Find("meFunc", true)[0], row = pane.Controls.Find("flpPos", true)[0];
                Control button = pane.Controls.Find("simpleButton1", true)[0], panel = row.Parent;
                foreach (int height in new[] { 1000, 900 })
                {
                    session.Window.Height = height;
                    Application.DoEvents();
                    Rectangle shown = panel.RectangleToClient(button.RectangleToScreen(button.ClientRectangle));
                    Assert.True(panel.ClientRectangle.Contains(shown), height + ": " + shown + " outside " + panel.ClientRectangle);
                    Assert.True(panel.ClientRectangle.Contains(text.Bounds) && text.Height > 0 && text.Bottom <= row.Top,
                        height + ": text " + text.Bounds + ", button row " + row.Bounds);
                }

                Worksheet sheet = (Worksheet)session.App.ActiveWorkbook.ActiveSheet;
                sheet.get_Range("C3", Type.Missing).Select();
                tree.FocusedNode = tree.FindNodeByFieldValue("FUNCNAME", "blsprice");
                ((Button)button).PerformClick();
                FunctionParameterWizard wizard = FunctionParameterWizard.FunctionParameterWizardInstance;
                Assert.True(wizard.Visible);
                Assert.Equal("期权价格", wizard.Controls.Find("groupControl1", true)[0].Text);
                var edits = wizard.Controls.Find("panelControl1", true)[0].Controls.OfType<DevExpress.XtraEditors.TextEdit>().ToArray();
                string[] values = { "100", "95", "0.05", "0.5", "0.2", "0" };
                for (int i = 0; i < values.Length; i++) edits[i].Text = values[i];
                ((Button)wizard.Controls.Find("btnConfirm", true)[0]).PerformClick();
                Assert.Equal("=blsprice(100,95,0.05,0.5,0.2,0)", sheet.get_Range("C3", Type.Missing).Formula);
            }
            finally
            {
                session.Shutdown();
                session.Window.Close();
                UserManager.UserState = state;
            }
        }
    }
}
