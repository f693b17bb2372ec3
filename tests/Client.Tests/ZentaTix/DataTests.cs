using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DevExpress.XtraEditors;
using LanraVel;
using Xunit;
using global::ZentaTix.Custom.CustomControls;
using global::ZentaTix.Models;
using global::ZentaTix.Utility;
using Client.Tests.CyriTo;

namespace Client.Tests.ZentaTix
{
    /// <summary>Job 3: the data helpers (index tree file, TP/TS calculations, basic tables).</summary>
    [Collection("WinForms")]
    public class DataTests
    {
        static readonly DateTime End = new DateTime(2024, 6, 28);

        public DataTests()
        {
            ZentaTixApp.Use();
        }

        [Fact]
        public void PointCalculationTableHoldsEachCodesIndicatorsAsText()
        {
            var arg = new CalIndexArgument(new[] { "000300", "600901" }, new DateTime(1, 1, 1), End, CircleType.Weekly, CalType.eliminatePreOne, BlockType.Unknown, "000001", 0.0145, 52);

            DataTable table = DataRetriveHelper.GetCalIndexTable(arg);

            Assert.Equal(CustomQueryHelper.Constant.TPAnalysisReturnCols, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal("600901", table.Rows[1]["Code"]);
            Assert.Equal(ZentaTixApp.MeanWeeklyReturn("600901", End).ToString("F4"), table.Rows[1][CustomQueryHelper.Constant.ColAveRR]);
        }

        [Fact]
        public void IndexTreeFileGivesNodesWithTheirIndexes()
        {
            List<BindingType> tree = BLL.GetIndexTreeSource();

            BindingType hs300 = tree.Single(n => n.Name == "沪深300");
            Assert.Equal("20", hs300.ParentID);
            Assert.Equal("0", hs300.Category);
            Assert.Equal("000300", ((Index)hs300.Entity).IndexCode);
            Assert.Equal(BlockType.Industry, ((Index)hs300.Entity).VarietyBlock);
            Assert.Equal(6, tree.Count(n => n.Category == "1"));
        }

        [Fact]
        public void WithoutBeginDateEachIndexGetsItsLatestRowUpToTheEndDate()
        {
            using (var panel = new FinanceChatacterForTimePoint())
            {
                panel.DicCurrentIndex2ComponentBlock = new Dictionary<string, BlockType> { { "000001", BlockType.Industry }, { "399001", BlockType.Industry } };
                panel.TxtEnd.DateTime = new DateTime(2024, 6, 15);

                DataTable parent = DataRetriveHelper.GetParentGridBasicTable(panel);

                Assert.Equal(new[] { "000001", "399001" }, parent.Rows.Cast<DataRow>().Select(r => (string)r["INDEXCODE"]));
                Assert.All(parent.Rows.Cast<DataRow>(), r => Assert.Equal(new DateTime(2024, 5, 31), r["TDATE"]));
                Assert.Equal(new DateTime(2024, 5, 31), panel.DicIndexRightEndDate["399001"]);
            }
        }

        // Job 3: MergeDataTable joins an index with its members.
        [Fact]
        public void JoinsLeaveTheCallersTablesAndKeepEveryChildRow()
        {
            var ds = new DataSet();
            DataTable index = ds.Tables.Add("Index");
            index.Columns.Add("INDEXCODE");
            index.PrimaryKey = new[] { index.Columns[0] };
            index.Rows.Add("000001");
            DataTable members = ds.Tables.Add("Members");
            members.Columns.Add("INDEXCODE");
            members.Columns.Add("SECURITYCODE");
            members.Rows.Add("000001", "600901");
            members.Rows.Add("000001", "600902");

            Assert.Equal(2, MergeDataTable.Merge(index, members, "INDEXCODE", "INDEXCODE").Rows.Count);
            Assert.Same(index, ds.Tables["Index"]);
            Assert.Same(members, ds.Tables["Members"]);

            // a keyed primary row with two members gives two rows, also when joined again on the same DataSet
            for (int i = 0; i < 2; i++)
            {
                DataTable joined = MergeDataTable.leftJoin(ds, "Index", "Members", "INDEXCODE", "INDEXCODE", new[] { "SECURITYCODE" }).Tables[0];
                Assert.Equal(new[] { "600901", "600902" }, joined.Rows.Cast<DataRow>().Select(r => (string)r["SECURITYCODE"]));
            }
        }

        [Fact]
        public void SeriesCalculationGivesOneRowPerPeriodInTheRange()
        {
            var arg = new CalIndexArgument(new[] { "399001" }, new DateTime(2024, 5, 1), End, CircleType.Monthly, CalType.eliminatePreOne, BlockType.Unknown, "000001", 0.0145, 3);

            DataTable table = DataRetriveHelper.GetTimeSeriesCalIndexTable(arg);

            Assert.Equal(new[] { new DateTime(2024, 5, 31), End }, table.Rows.Cast<DataRow>().Select(r => Convert.ToDateTime(r["TNDATE"], CultureInfo.InvariantCulture).Date));
        }

        [Fact]
        public void YearlyFinanceSeriesIsReadFromTheFinanceTable()
        {
            using (var panel = new FinanceChatacterForTimeSeq())
            {
                panel.DicCurrentIndex2ComponentBlock = new Dictionary<string, BlockType> { { "000001", BlockType.Industry } };
                panel.TxtBegin.DateTime = new DateTime(2024, 1, 1);
                panel.TxtEnd.DateTime = End;
                CyriToApp.Field<ComboBoxEdit>(panel, "comboBoxEdit2").SelectedIndex = 3;

                DataRow year = DataRetriveHelper.GetParentGridBasicTable(panel).Rows.Cast<DataRow>().Single();

                Assert.Equal(End, year["TNDATE"]);
                Assert.Equal(11.16, Convert.ToDouble(year["ER"]), 2);
            }
        }

        [Fact]
        public void SeriesWithARepeatedDateIsShownOncePerPeriod()
        {
            var table = new DataTable();
            table.Columns.Add("TNDATE");
            foreach (string d in new[] { "2024-05-24", "2024-05-31", "2024-05-31", "2024-06-28" }) table.Rows.Add(d);
            MethodInfo change = typeof(BLL).GetMethod("ChangeDataByShowCircle", BindingFlags.NonPublic | BindingFlags.Static);

            var shown = (DataTable)change.Invoke(null, new object[] { table, CircleType.Week, CircleType.Month });

            Assert.Equal(new[] { "2024-06-28", "2024-05-31" }, shown.Rows.Cast<DataRow>().Select(r => (string)r["TNDATE"]));
        }
    }
}
