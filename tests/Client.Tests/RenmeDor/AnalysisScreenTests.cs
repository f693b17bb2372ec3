using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using Client.Tests.CyriTo;
using Xunit;

namespace Client.Tests.RenmeDor
{
    /// <summary>The bond analysis screens open from the shell's module table without an error or a message box.</summary>
    [Collection("WinForms")]
    public class AnalysisScreenTests
    {
        [Theory]
        [InlineData("TermStructureMain")]
        [InlineData("ComprehensiveAnalysisMain")]
        [InlineData("PricingAnalysisMainForm")]
        [InlineData("OutrightRepoMultiBondAnalysisMain")]
        [InlineData("ConvertibleBondAnalysisScatter")]
        public void ScreenOpensFromTheModuleTable(string key)
        {
            string root;
            var errors = new List<string>();
            ThreadExceptionEventHandler onError = (s, e) => errors.Add(e.Exception.ToString());
            Application.ThreadException += onError;
            try
            {
                using (ControlBaseForm main = CyriToApp.Start(out root))
                {
                    File.WriteAllText(Path.Combine(root, "config", "ModuleTable.xml"),
                        "<Modules><Module key=\"" + key + "\" type=\"RenmeDor." + key + ", RenmeDor\" /></Modules>");
                    List<string> dialogs = CyriToApp.WithDialogs(() => { main.OpenPage(null, "EM://" + key, true); CyriToApp.Pump(20); });
                    Assert.Empty(dialogs);
                    Assert.Equal(key, main.SelectedModule == null ? null : main.SelectedModule.GetType().Name);
                    Assert.Empty(errors);
                }
            }
            finally
            {
                Application.ThreadException -= onError;
            }
        }
    }
}
