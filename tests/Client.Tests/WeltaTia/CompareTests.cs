using System;
using System.Collections.Generic;
using System.IO;
using CyriTo;
using LanraVel;
using WeltaTia;
using WeltaTia.Component;
using WeltaTia.Entity;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.WeltaTia
{
    [Collection("WinForms")]
    public class CompareTests
    {
        static ControlBaseForm Start()
        {
            ControlBaseForm main = Client.Tests.QuateMex.QuateMexApp.Start();
            File.WriteAllText(Path.Combine(main.ConfigDir, "ModuleTable.xml"),
                "<Modules><Module key=\"FinancialCompare\" type=\"WeltaTia.FinancialCompareMain, WeltaTia\" /></Modules>");
            return main;
        }

        [Fact]
        public void Shell_opens_the_comparison_with_the_statement_indicator_tree()
        {
            using ControlBaseForm shell = Start();
            shell.OpenPage("财务纵比", "EM://FinancialCompare", true);
            App.Pump(50);
            FinancialCompareMain page = Assert.IsType<FinancialCompareMain>(shell.SelectedModule);
            ToolBox toolBox = App.Field<ToolBox>(page, "toolBox");
            var tree = toolBox.IndicatorsTree.containsTreeBase.treeListBase.treeList;
            for (int i = 0; i < 200 && !(tree.DataSource is List<BindingType>); i++) App.Pump(1);
            Console.WriteLine("DS=" + tree.DataSource + " nodes=" + tree.Nodes.Count);
            Assert.Contains((List<BindingType>)tree.DataSource, b => b.Name == "净利润");
        }
    }
}
