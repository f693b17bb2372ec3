using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CyriTo;
using DevExpress.XtraEditors;
using EvvaTra;
using Client.Tests.CyriTo;
using Client.Tests.PriviVio;
using Xunit;

namespace Client.Tests.EvvaTra
{
    [Collection("WinForms")]
    public class PerformanceTests
    {
        [Fact]
        public void ViewBuildsTheStandardAndContrastTablesFromTheData()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            {
                PerformanceView view = Assert.IsType<PerformanceView>(ModuleHost.Open(main, "EM://PerformanceEvaluation"));
                // 全国国有企业, 2021-2023, 全行业, all five value types; indicators of the contrast list are indented
                DataTable standard = view.StandardTable;
                Assert.Equal("一、盈利能力状况", standard.Rows[0][0]);
                Assert.Equal("    净资产收益率(%)", standard.Rows[1][0]);
                Assert.Equal("8.29", standard.Rows[1]["2023-全行业-平均值"]);
                Assert.Equal("11.19", standard.Rows[1]["2023-全行业-优秀值"]);
                Assert.Equal(DBNull.Value, standard.Rows[0]["2023-全行业-平均值"]);

                DataTable contrast = view.ContrastTable;
                Assert.Equal(new[] { "A00", "B00", "B06", "B13", "B1301", "C00" }, contrast.Rows.Cast<DataRow>().Select(r => r["STR_INDUSTRYCODE"]));
                Assert.Equal("8.29", contrast.Rows[0]["2023DEC_YIELDNASSET"]);
                Assert.False(contrast.Columns.Contains("2023DEC_YIELDNASSETTB"));

                // the contrast dialog (opened by the view's button): only 一级, with year-on-year changes
                SetContrastParameter p = CyriToApp.Field<SetContrastParameter>(view, "_contrastParameter");
                p.Shown += (s, e) =>
                {
                    foreach (string name in new[] { "chLevel2", "chLevel3", "chLevel4" })
                        CyriToApp.Field<System.Windows.Forms.CheckBox>(p, name).Checked = false;
                    CyriToApp.Field<CheckEdit>(p, "chConstrast").Checked = true;
                    CyriToApp.Call(p, "btnOK_Click", p, EventArgs.Empty);
                };
                CyriToApp.Call(view, "btnContrast_Click", view, EventArgs.Empty);
                Assert.Equal("A00", view.ContrastTable.Rows.Cast<DataRow>().Single()["STR_INDUSTRYCODE"]);
                Assert.False(string.IsNullOrEmpty(view.ContrastTable.Rows[0]["2023DEC_YIELDNASSETTB"].ToString()));
                Assert.Contains(CyriToApp.Field<DevExpress.XtraGrid.Views.BandedGrid.BandedGridView>(view, "viewContrast").Bands.Cast<DevExpress.XtraGrid.Views.BandedGrid.GridBand>(), b => b.Caption == "净资产收益率同比变动");
                main.Close();
            }
        }

        [Fact]
        public void DialogsRefuseAnEmptyChoiceAndKeepTheStartBeforeTheEnd()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            using (SetContrastParameter contrast = new SetContrastParameter())
            using (SetStandardParameter standard = new SetStandardParameter())
            {
                foreach (string name in new[] { "chLevel1", "chLevel2", "chLevel3", "chLevel4" })
                    CyriToApp.Field<System.Windows.Forms.CheckBox>(contrast, name).Checked = false;
                List<string> messages = CyriToApp.WithDialogs(() => CyriToApp.Call(contrast, "btnOK_Click", contrast, EventArgs.Empty));
                Assert.Contains(messages, m => m.Contains("行业选择不能为空!"));
                Assert.NotEqual(System.Windows.Forms.DialogResult.OK, contrast.DialogResult);

                foreach (CheckEdit check in CyriToApp.Field<CheckEdit[]>(standard, "chValue")) check.Checked = false;
                messages = CyriToApp.WithDialogs(() => CyriToApp.Call(standard, "btnOK_Click", standard, EventArgs.Empty));
                Assert.Contains(messages, m => m.Contains("值类型选择不能为空!"));

                // a later start moves the end along; an earlier end moves the start back
                standard.SetMaxAndMinDate(2015, 2023);
                standard.EndDate = 2018;
                standard.StartDate = 2020;
                Assert.Equal(2020, (int)CyriToApp.Field<SpinEdit>(standard, "spEndDate").Value);
                standard.EndDate = 2016;
                Assert.Equal(2016, (int)CyriToApp.Field<SpinEdit>(standard, "spStartDate").Value);
                main.Close();
            }
        }

        [Fact]
        public void TableStructureAndYearRangeRules()
        {
            string root;
            using (ControlBaseForm main = ModuleHost.Start(out root))
            using (SetContrastParameter contrast = new SetContrastParameter())
            using (SetStandardParameter standard = new SetStandardParameter())
            {
                PerformanceBLL bll = new PerformanceBLL();
                DataTable table = bll.GetTableStruct("工业", 2022, 2023,
                    new Dictionary<string, string> { { "全行业", "全行业" }, { "大型企业", "大型企业" } }, new Dictionary<string, string> { { "平均值", "平均值" } });
                Assert.Equal(new[] { "工业", "2023-全行业-平均值", "2023-大型企业-平均值", "2022-全行业-平均值", "2022-大型企业-平均值" },
                    table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));

                // no data: range 2000..this year, both dialogs on last year
                bll.SetParameters(standard, contrast, null);
                Assert.Equal(new[] { 2000, DateTime.Now.Year }, new[] { bll.StartDate, bll.EndDate });
                Assert.Equal(new[] { DateTime.Now.Year - 1, DateTime.Now.Year - 1 }, new[] { standard.StartDate, contrast.EndDate });
                main.Close();
            }
        }
    }
}
