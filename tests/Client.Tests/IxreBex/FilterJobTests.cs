using System.Collections.Generic;
using System.Linq;
using CyriTo;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using IxreBex.Form;
using IxreBex.SecuFilter;
using IxreBex.Uctrol;
using QuateMex.Entity;
using QuateMex.Util;
using Xunit;
using App = Client.Tests.CyriTo.CyriToApp;

namespace Client.Tests.IxreBex
{
    /// <summary>Screening against the data host's blocks (the block tree and its members come from it).</summary>
    [Collection("DraviNix")]
    public class FilterJobTests
    {
        public FilterJobTests(Client.Tests.DraviNix.HostFixture host)
        {
            Client.Tests.TorroVan.BlockHost.Ready(host);
            Client.Tests.TorroVan.BlockHost.OnWindowThread();
        }

        /// <summary>The stock screen as the shell opens it, with 每股收益 added from the indicator tree.</summary>
        static SckStockFilterControl OpenWithEpsCondition(ControlBaseForm shell, out ucFilterParamsGrid grid)
        {
            shell.OpenPage("条件选股", "EM://SckStockFilterManager?modType=stock", true);
            App.Pump(50);
            SckStockFilterControl ctl = App.Field<SckStockFilterControl>(Assert.IsType<SckStockFilter>(shell.SelectedModule), "xtraUserControl11");
            App.Call(ctl, "AddNewIndicatorToFilterGrid", Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS"), false, false);
            grid = App.Field<ucFilterParamsGrid>(ctl, "ucFilterParamsGrid1");
            return ctl;
        }

        [Fact]
        public void A_condition_on_the_ticked_block_keeps_the_members_that_meet_it()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            shell.ClientSize = new System.Drawing.Size(1600, 1000); // maximised on a 1600x1000 screen
            SckStockFilterControl ctl = OpenWithEpsCondition(shell, out ucFilterParamsGrid grid);
            // 运算符 chosen in the cell's combo box (the grid's in-place editor over ritbOpsign), then the value
            grid.ParamsGridView.FocusedRowHandle = 0;
            BaseEdit op = App.Field<RepositoryItemComboBox>(grid, "ritbOpsign").CreateEditor();
            op.EditValue = ">";
            BaseEdit value = App.Field<RepositoryItemComboBox>(grid, "ricbNumValue").CreateEditor();
            value.EditValue = "0.5";
            Assert.Equal("#1", grid.ExpressionText());
            Assert.NotNull(ctl.specialblockTreeList.SetSpeicalNodeCheckState("001005")); // 上证A股
            App.Pump(5);

            App.Call(grid, "btnFilterBar_ItemClick", null, null); // 执行筛选
            var result = App.Field<ucFilterResult>(ctl, "ucFilterResult1").gvSelectedStock;
            for (int i = 0; i < 1000 && result.RowCount == 0; i++) App.Pump(1);
            // 上证A股 600901..600903: EPS 1.25, 0.42, -0.18 -> only 600901.SH
            Assert.Equal(1, result.RowCount);
            Assert.Equal("600901.SH", result.GetRowCellDisplayText(0, result.VisibleColumns[0]));
            Assert.Equal(0, result.LeftCoord); // the columns fill the width: 代码 shows from the left, not scrolled to the focused #1

            // Excel导出 writes the page's caption row once, then the row
            string file = System.IO.Path.GetFullPath("条件选股.xls");
            App.Call(ctl, "ucFilterParamsGrid1_BtnExportExcelClick", null, System.EventArgs.Empty);
            string html = System.IO.File.ReadAllText(file);
            System.IO.File.Delete(file);
            string caption = ">" + result.VisibleColumns[0].Caption + "</t";
            Assert.Contains(caption, html);
            Assert.Equal(html.IndexOf(caption), html.LastIndexOf(caption));
            Assert.Contains(">600901.SH</td>", html);
        }

        [Fact]
        public void A_parameter_changed_through_the_cells_button_stays_in_the_cell()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            SckStockFilterControl ctl = OpenWithEpsCondition(shell, out ucFilterParamsGrid grid);
            App.Call(ctl, "AddNewIndicatorToFilterGrid", Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_CLOSE"), false, false);
            var view = grid.ParamsGridView;
            view.FocusedRowHandle = 1;
            view.FocusedColumn = view.Columns["ShowParameter"];
            Assert.Equal("最新交易日", view.GetRowCellValue(1, "ShowParameter"));
            view.ShowEditor();
            App.Pump(5);
            ButtonEdit cell = AllControls(grid).OfType<ButtonEdit>().Single(e => e.InplaceMode);

            // the cell's "…" opens the parameter dialog: 前一交易日, 确定
            Client.Tests.TorroVan.Dialogs.Answer(() => cell.PerformClick(cell.Properties.Buttons[0]), f =>
            {
                AllControls(f).OfType<System.Windows.Forms.RadioButton>().Single(r => r.Text == "前一交易日").Checked = true;
                App.Call(AllControls(f).Single(c => c.Text == "确定"), "OnClick", System.EventArgs.Empty);
                return true;
            });
            view.CloseEditor(); // the user leaves the cell

            Assert.Equal("前一交易日", view.GetRowCellValue(1, "ShowParameter"));
        }

        [Fact]
        public void Fund_screening_with_a_relative_date_finishes()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            shell.OpenPage("基金筛选", "EM://SckStockFilterManager?modType=fund", true);
            App.Pump(50);
            SckStockFilterControl ctl = App.Field<SckStockFilterControl>(Assert.IsType<SckStockFilter>(shell.SelectedModule), "xtraUserControl11");
            App.Call(ctl, "AddNewIndicatorToFilterGrid", Client.Tests.QuateMex.QuateMexApp.Catalogue(EnumIndicatorCategory.FUND, "EM_FND_NAV"), false, false);
            ucFilterParamsGrid grid = App.Field<ucFilterParamsGrid>(ctl, "ucFilterParamsGrid1");
            var view = grid.ParamsGridView;
            view.FocusedRowHandle = 0;
            view.FocusedColumn = view.Columns["ShowParameter"];
            view.ShowEditor();
            App.Pump(5);
            ButtonEdit cell = AllControls(ctl).OfType<ButtonEdit>().Single(e => e.InplaceMode);
            // 参数 … → 1月前, 确定
            Client.Tests.TorroVan.Dialogs.Answer(() => cell.PerformClick(cell.Properties.Buttons[0]), f =>
            {
                AllControls(f).OfType<System.Windows.Forms.RadioButton>().Single(r => r.Text == "1月前").Checked = true;
                App.Call(AllControls(f).Single(c => c.Text == "确定"), "OnClick", System.EventArgs.Empty);
                return true;
            });
            view.CloseEditor();
            Assert.NotNull(ctl.specialblockTreeList.SetSpeicalNodeCheckState("005")); // 基金
            App.Pump(100); // the column's own fetch ends first

            App.Call(grid, "btnFilterBar_ItemClick", null, null); // 执行筛选
            for (int i = 0; i < 500 && grid.IsWork; i++) App.Pump(1);
            Assert.False(grid.IsWork); // back to 执行筛选
            var found = (System.Data.DataTable)App.Field<ucFilterResult>(ctl, "ucFilterResult1").gcSelectedStock.DataSource;
            Assert.Equal(4, found.Rows.Count); // the 4 funds (no condition value) with the column of #1 (no NAV a month back)
            Assert.Contains(found.Columns.Cast<System.Data.DataColumn>(), c => c.ColumnName == "#1");
        }

        static IEnumerable<System.Windows.Forms.Control> AllControls(System.Windows.Forms.Control c)
        {
            foreach (System.Windows.Forms.Control child in c.Controls)
            {
                yield return child;
                foreach (var d in AllControls(child)) yield return d;
            }
        }

        [Fact]
        public void A_number_removed_from_the_expression_leaves_it()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            OpenWithEpsCondition(shell, out ucFilterParamsGrid grid);
            grid.tbExpression.Text = "#1 AND #2";
            grid.RemoveExpByNo("#2");
            Assert.Equal("#1", grid.ExpressionText());
        }

        [Fact]
        public void Screening_without_a_ticked_block_or_with_a_broken_expression_is_refused()
        {
            using ControlBaseForm shell = IxreBexApp.Start();
            SckStockFilterControl ctl = OpenWithEpsCondition(shell, out ucFilterParamsGrid grid);
            List<string> said = App.WithDialogs(() => { Assert.False(ctl.ExecutiveDataFilter()); App.Pump(20); });
            Assert.Contains("请选择板块！", said);

            ctl.specialblockTreeList.SetSpeicalNodeCheckState("001005");
            grid.tbExpression.Text = "#1 AND";
            said = App.WithDialogs(() => { Assert.False(ctl.ExecutiveDataFilter()); App.Pump(20); });
            Assert.Contains(said, m => m.Contains("AND 之后没有有效表达式"));
        }
    }
}
