using System;
using System.Data;
using System.Reflection;
using LanraVel;
using QuateMex.DataService;
using QuateMex.Util;
using Xunit;
using global::ZentaTix.Utility;

namespace Client.Tests.ZentaTix
{
    /// <summary>Job 2: the risk/report calculation service that QuateMex loads by assembly name.</summary>
    public class ServiceTests
    {
        static readonly DateTime End = new DateTime(2024, 6, 28);

        [Fact]
        public void QuateMexGetsOneValuePerCodeFromTheCloses()
        {
            // QuateMex loads "ZentaTix" by name and calls CustomQueryHelper.QueryRisk by reflection; its rate is in percent.
            double[] values = (double[])CallIndexDataService.GetCalIndex("AnnualReturn", new[] { "000300", "600901" }, "周", "普通收益率",
                new DateTime(1, 1, 1), End, EnumIndicatorCategory.STOCK, "000001", 1.45, null);

            Assert.Equal(2, values.Length);
            Assert.Equal(ZentaTixApp.MeanWeeklyReturn("000300", End) * 52, values[0], 6);
            Assert.Equal(ZentaTixApp.MeanWeeklyReturn("600901", End) * 52, values[1], 6);
        }

        [Fact]
        public void BenchmarkAgainstItselfHasBetaOneAndNoUnsystematicRisk()
        {
            var codes = new[] { "000001" };
            var beta = new CalIndexArgument(IndexType.Beta, codes, new DateTime(2024, 3, 1), End, CircleType.DAY, CalType.Normal, BlockType.Industry, "000001", 0.02);
            var nsr = new CalIndexArgument(IndexType.NegBenchRate, codes, new DateTime(2024, 3, 1), End, CircleType.DAY, CalType.Normal, BlockType.Industry, "000001", 0.02);

            Assert.Equal(1.0, CustomQueryHelper.QueryRisk(beta)[0], 9);
            Assert.Equal(0.0, CustomQueryHelper.QueryRisk(nsr)[0], 9);
        }

        [Fact]
        public void UnknownCodeGivesNaNAndAStartAfterTheEndGivesNoResult()
        {
            var unknown = new CalIndexArgument(IndexType.AnnualRisk, new[] { "999999" }, new DateTime(2024, 1, 1), End, CircleType.DAY, CalType.Normal, BlockType.STOCK);
            var reversed = new CalIndexArgument(IndexType.AnnualRisk, new[] { "000001" }, End, new DateTime(2024, 1, 1), CircleType.DAY, CalType.Normal, BlockType.STOCK);

            Assert.True(double.IsNaN(CustomQueryHelper.QueryRisk(unknown)[0]));
            Assert.Null(CustomQueryHelper.QueryRisk(reversed));
        }

        [Fact]
        public void ReportWithCodesIsComputedAndAReportTheServerLacksGivesNull()
        {
            DataTable tp = CustomQueryHelper.QueryReport(CustomQueryHelper.ReportType.TPAnalysis, new DateTime(2024, 1, 1), End, "000001", CircleType.Weekly, new[] { "000300", "399001" });
            DataTable fund = CustomQueryHelper.QueryReport(CustomQueryHelper.ReportType.FundRisk, new DateTime(2024, 1, 1), End, "000001", CircleType.Report);

            Assert.Equal(new[] { "000300", "399001" }, new[] { tp.Rows[0]["Code"], tp.Rows[1]["Code"] });
            Assert.Equal(CustomQueryHelper.Constant.TPAnalysisReturnCols.Length, tp.Columns.Count);
            Assert.Null(fund);
        }
    }
}
