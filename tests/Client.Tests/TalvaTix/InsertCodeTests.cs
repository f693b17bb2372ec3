using System;
using System.Windows.Forms;
using Client.Tests.DraviNix;
using Client.Tests.TorroVan;
using RenreLin.Utils;
using global::TorroVan.BlockDetails;
using global::TorroVan.BlockTreeList;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using ApplicationClass = Microsoft.Office.Interop.Excel.ApplicationClass;

namespace Client.Tests.TalvaTix
{
    /// <summary>插入代码 (btnInsertCode's dialog) over the data host's blocks: the picked block's codes go down from the active cell.</summary>
    [Collection("DraviNix")]
    public class InsertCodeTests
    {
        private readonly HostFixture host;

        public InsertCodeTests(HostFixture host)
        {
            this.host = host;
            BlockHost.Ready(host);
        }

        [Fact]
        public void InsertCodeWritesTheChosenBlocksCodesAndNamesDownward()
        {
            BlockHost.OnWindowThread();
            ExcelGlobals.Init(new ApplicationClass());
            ExcelGlobals.Workbooks.Add(Type.Missing);
            Excel.Worksheet sheet = ExcelGlobals.CurrentWorksheet;
            sheet.get_Range("B2", Type.Missing).Select();
            using (global::RenreLin.UI.Forms.InsertStockCode form = new global::RenreLin.UI.Forms.InsertStockCode())
            {
                form.Show();
                Dialogs.Pump();
                Dialogs.Call(form, "btnSumbit_Click", null, EventArgs.Empty); // nothing chosen: nothing written, the dialog stays
                Assert.True(form.Visible);
                Assert.Null(sheet.get_Range("B2", Type.Missing).Value2);

                ImportByManualControl picker = Dialogs.Field<ImportByManualControl>(form, "sscSecuCodes");
                BlockTreeList tree = Dialogs.Field<BlockTreeList>(picker, "systellaRia");
                tree.TreeListItemSelected(tree.treeList, tree.SearchSpecifyTreeListNode("001001")); // 上证A股
                var members = Dialogs.Field<DevExpress.XtraGrid.Views.Grid.GridView>(picker, "gridView1");
                Assert.True(Dialogs.PumpUntil(() => members.RowCount > 0));
                Assert.Equal(4, members.RowCount);
                Dialogs.Call(picker, "btnAddAll_Click", null, EventArgs.Empty);
                Dialogs.Field<RadioButton>(form, "rdbCodeAndName").Checked = true;
                Dialogs.Field<RadioButton>(form, "rdbDescend").Checked = true;
                Dialogs.Call(form, "btnSumbit_Click", null, EventArgs.Empty);

                Assert.Equal("600904.SH", sheet.get_Range("B2", Type.Missing).Value2);
                Assert.Equal("虚拟医药", sheet.get_Range("C2", Type.Missing).Value2);
                Assert.Equal("600901.SH", sheet.get_Range("B5", Type.Missing).Value2);
                Assert.Null(sheet.get_Range("B6", Type.Missing).Value2);
            }
        }
    }
}
