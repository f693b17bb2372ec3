using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CyriTo;
using DevExpress.XtraGrid.Views.BandedGrid;
using LanraVel;
using global::TalreRo;
using global::TalreRo.Controls;
using global::TalreRo.Utrol;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.TalreRo
{
    /// <summary>
    /// The special-topic module as the shell opens it (EM://SpecialLayout?modType=109006): topic tree, the layout built
    /// from a topic's XML, its grids and filter bar, against the data stand-in's tables.
    /// </summary>
    [Collection("WinForms")]
    public class SpecialManagerTests
    {
        [Fact]
        public void Shell_opens_the_topic_tree_and_shows_the_first_report()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            SpecialManager page = TalreRoApp.Open(shell);
            List<BindingType> tree = App.Field<SpecialTreeList>(page, "specialTreeList1").EmListDataSource;
            Assert.Equal(new[] { "债券发行", "债券市场" }, tree.Where(b => b.Category == "1").Select(b => b.Name));
            Assert.Equal(3, tree.Count(b => b.Category == "0"));
            // 债券发行明细: filter bar (issue dates from three years before the server date) over the issue grid
            IGridControl grid = TalreRoApp.Grid(page, g => g.SourceDataTable != null);
            Assert.Equal("BSPE_ISSUE", grid.DataSourceName);
            Assert.Equal(12, grid.SourceDataTable.Rows.Count);
            Assert.Equal("债券简称", ((DevExpress.XtraGrid.Views.Grid.GridView)grid.MainView).Columns.Cast<DevExpress.XtraGrid.Columns.GridColumn>().Single(c => c.FieldName == "SECURITYSHORTNAME").Caption);
        }

        [Fact]
        public void Filter_change_requeries_and_a_banded_topic_shows_its_bands()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            SpecialManager page = TalreRoApp.Open(shell);
            IGridControl grid = TalreRoApp.Grid(page, g => g.SourceDataTable != null);
            SpecialLayoutDetails layout = App.Field<SpecialLayoutDetails>(page, "_specialLayoutDetails");
            SCText type = layout._listControls.OfType<IUserControl>().Single().Controls.OfType<SCText>().Single();
            type.txtInfo.Text = "国债";
            App.Call(page, "BarButtonItemExtractDataItemClick", null, null);
            Assert.True(TalreRoApp.PumpUntil(() => grid.SourceDataTable != null && grid.SourceDataTable.Rows.Count == 3));
            Assert.All(grid.SourceDataTable.Rows.Cast<System.Data.DataRow>(), r => Assert.Equal("国债", r["BONDTYPE"]));

            page.ShowSpecialTopicForModSpecialtopic("100000000090012");
            SCBandGridControl bands = (SCBandGridControl)TalreRoApp.Grid(page, g => g is SCBandGridControl && g.SourceDataTable != null);
            Assert.Equal(new[] { "债券类型", "年度", "发行情况", "票面利率(%)" },
                ((BandedGridView)bands.MainView).Bands.Cast<GridBand>().Select(b => b.Caption));
            Assert.Equal(7, bands.SourceDataTable.Rows.Count);
        }

        [Fact]
        public void A_second_press_on_the_same_node_after_a_pause_loads_the_topic_again()
        {
            using ControlBaseForm shell = TalreRoApp.Start(out _);
            SpecialManager page = TalreRoApp.Open(shell);
            TalreRoApp.Grid(page, g => g.SourceDataTable != null);
            var tree = App.Field<SpecialTreeList>(page, "specialTreeList1").treeList;
            // 国债收益率走势's row in the topic tree
            var at = Enumerable.Range(0, tree.Height).Select(y => new System.Drawing.Point(40, y))
                .First(p => tree.CalcHitInfo(p).Node?["ID"]?.ToString() == "100000000090021");
            IGridControl shown = null;
            for (int press = 0; press < 2; press++)
            {
                System.Threading.Thread.Sleep(SystemInformation.DoubleClickTime + 100);
                App.Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                App.Call(tree, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, at.X, at.Y, 0));
                IGridControl before = shown;
                shown = TalreRoApp.Grid(page, g => g != before && g.DataSourceName == "BSPE_YIELD" && g.SourceDataTable != null);
                Assert.NotNull(shown);
            }
        }
    }
}
