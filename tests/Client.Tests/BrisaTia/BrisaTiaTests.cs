using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BrisaTia.Dao;
using BrisaTia.Entity;
using BrisaTia.Utils;
using CyriTo;
using Client.Tests.GalraNix;
using Xunit;

namespace Client.Tests.BrisaTia
{
    /// <summary>The add-in's data access, answered by the data-server stand-in from stubs/data/tables.</summary>
    public class BrisaTiaTests
    {
        public BrisaTiaTests()
        {
            OfficeAddinApp.Use();
        }

        [Fact]
        public void IndicatorTreeListsCategoriesAndUsableIndicatorsInOrder()
        {
            DataSet ds = IndicatorDao.GetIndicatorTreeListDataSet();

            Assert.Equal(new[] { "100", "200", "201", "202" }, ds.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["CATEGORYCODE"]));
            Assert.Equal(new[] { "100000000102", "100000000101", "100000000201", "100000000202" }, ds.Tables[1].Rows.Cast<DataRow>().Select(r => (string)r["INDICATORCODE"]));
        }

        [Fact]
        public void TradingDaysOfShanghaiInTheRangeNewestFirst()
        {
            DataTable days = IndicatorDao.GetTradingDayByTag(new DateTime(2024, 1, 3), new DateTime(2024, 1, 8), false);

            Assert.Equal(new[] { new DateTime(2024, 1, 8), new DateTime(2024, 1, 5), new DateTime(2024, 1, 4), new DateTime(2024, 1, 3) },
                days.Rows.Cast<DataRow>().Select(r => (DateTime)r["DAT_TDATE"]));
        }

        [Fact]
        public void StockQuoteGivesOneTablePerCodeWithinTheDates()
        {
            DataSet ds = StockDao.GetStockQuote(new[] { "600901.SH", "000902.SZ" }, new DateTime(2024, 1, 3), new DateTime(2024, 1, 5), "SPE_HQXLGPRI");

            Assert.Equal(new[] { "600901.SH_0", "000902.SZ_1" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName));
            Assert.Equal(new[] { 5.09, 5.12, 5.25 }, ds.Tables["600901.SH_0"].Rows.Cast<DataRow>().Select(r => (double)r["NEW"]));
            Assert.Equal(3, ds.Tables["000902.SZ_1"].Rows.Count);
        }

        /// <summary>Index quotes (GaldaLix IndexBLL over IndexDao): the day table ISPE_ZSHQXLRI, one table per code, by date.</summary>
        [Fact]
        public void IndexQuoteGivesTheDayClosesOfTheIndexWithinTheDates()
        {
            DataSet ds = global::GaldaLix.Initialize.IndexBLL.GetIndexQuote(new[] { "000001.SH" }, new DateTime(2024, 1, 3), new DateTime(2024, 1, 5), null);

            Assert.Equal(new[] { 3305.42, 3297.78, 3349.38 }, ds.Tables["000001.SH_0"].Rows.Cast<DataRow>().Select(r => (double)r["CLOSE"]));
        }

        [Fact]
        public void UrlQueryTurnsKeysIntoConditions()
        {
            DataTable t = UrlQueryUtils.Query("http://127.0.0.1/query?dataName=IND_STOCKDAILYPRICE&in*$CODE=600901.SH,000902.SZ&ge$CLOSE$double=5.2&order$CLOSE=asc");

            Assert.Equal(new[] { 5.21, 5.25, 21.88, 22.04, 22.40, 22.61, 22.95 }, t.Rows.Cast<DataRow>().Select(r => (double)r["CLOSE"]));
            Assert.Equal(0, UrlQueryUtils.Query("http://127.0.0.1/query?dataName=IND_STOCKDAILYPRICE&ge$CLOSE$double=many").Rows.Count);
        }

        [Fact]
        public void UrlQuerySkipsAParameterWithoutNameAndSendsThePage()
        {
            const string url = "http://127.0.0.1/query?dataName=IND_STOCKDAILYPRICE&flag&in*$CODE=600901.SH,000902.SZ&ge$CLOSE$double=5.2&order$CLOSE=asc";

            Assert.Equal(7, UrlQueryUtils.Query(url).Rows.Count);
            Assert.Equal(new[] { 21.88, 22.04 }, UrlQueryUtils.Query(url + "&pagesize=2&page=2").Rows.Cast<DataRow>().Select(r => (double)r["CLOSE"]));
        }

        [Fact]
        public void ConditionTextParsesToOperatorsAndBackAndQueriesAValue()
        {
            DQParameter startsWith = DQParameter.FromString("CODE LIKE '6009%'");
            DQParameter endsWith = DQParameter.FromString("CODE LIKE '%.SZ'");
            DQParameter between = DQParameter.FromString("TDATE BETWEEN '2024-01-03' AND '2024-01-04'");
            DQParameter inList = DQParameter.FromString("CODE IN ('600901.SH','600902.SH')");

            Assert.Equal("CODE LIKE '6009%'", startsWith.ToString());
            Assert.Equal("CODE LIKE '%.SZ'", endsWith.ToString());
            Assert.Equal("TDATE BETWEEN '2024-01-03' AND '2024-01-04'", between.ToString());
            Assert.Equal("CODE IN ('600901.SH','600902.SH')", inList.ToString());
            Assert.Null(DQParameter.FromString("CODE ~ 'x'").DQOperator);

            Assert.Equal(22.04, IndicatorDao.GetIndicatorValue(new List<DQParameter> { endsWith }, "IND_STOCKDAILYPRICE", "CLOSE"));
            Assert.Null(IndicatorDao.GetIndicatorValue(new List<DQParameter> { DQParameter.FromString("CODE = 'NONE'") }, "IND_STOCKDAILYPRICE", "CLOSE"));
        }

        /// <summary>
        /// The add-in's COM object (the VBA add-in's annual-report function) reads the four statements of a company through
        /// FinatialReportDao: one value per item and year, the year-end 年报 of the asked consolidation; a year without one gives 0.
        /// </summary>
        [Fact]
        public void AnnualReportItemsComeFromTheStatementsPerYear()
        {
            var subjects = (object[,])Array.CreateInstance(typeof(object), new[] { 2, 1 }, new[] { 1, 1 });
            subjects[1, 1] = "SPE_LIRUNBIAO|NETPROFIT|false";
            subjects[2, 1] = "SPE_ZICHANFUZHAI|TOTALASSETS|false";

            var values = (object[,])new global::TalvaTix.Functions.FunctionUtility().DataQueryAnnual(subjects, 2022, 2024, "1", "600901.SH");

            Assert.Equal(new object[] { 9598329801.04, 10500032970.45, 0.0 }, new[] { values[0, 0], values[0, 1], values[0, 2] });
            Assert.Equal(1976646334815.76, values[1, 1]);
            Assert.Equal(4, FinatialReportDao.GetFinatialReportData("2", 2023, 2023, "600901.SH").Tables.Count);
            Assert.Equal(3812004501.10, FinatialReportDao.GetFinatialReportData("2", 2023, 2023, "600901.SH").Tables["SPE_LIRUNBIAO"].Rows.Cast<DataRow>().Single()["NETPROFIT"]);
        }

        /// <summary>Special-topic data: the rows of a source that meet the conditions, in the asked fields; none gives null.</summary>
        [Fact]
        public void SpecialSubjectDataIsFilteredToTheAskedFields()
        {
            DataTable t = SpecialSubjectDao.GetSpecialSubjectData(new List<DQParameter> { DQParameter.FromString("CODE LIKE '%.SZ'") }, "IND_STOCKDAILYPRICE", new[] { "CODE", "CLOSE" });

            Assert.Equal(new[] { "CODE", "CLOSE" }, t.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.All(t.Rows.Cast<DataRow>(), r => Assert.EndsWith(".SZ", (string)r["CODE"]));
            Assert.Null(SpecialSubjectDao.GetSpecialSubjectData(new List<DQParameter> { DQParameter.FromString("CODE = 'NONE'") }, "IND_STOCKDAILYPRICE", new[] { "CODE" }));
        }

        /// <summary>
        /// Template catalogue: the list with each template's category name, one template by id (an unknown id gives null),
        /// by file name, and the categories with their templates in one query.
        /// </summary>
        [Fact]
        public void TemplatesAreListedWithTheirCategoriesAndFoundByIdOrName()
        {
            DataTable list = OfficeTemplateDao.GetTemplateList(null);
            Assert.Equal(new[] { "估值模型", "估值模型", "估值模型" }, list.Rows.Cast<DataRow>().Select(r => (string)r["categoryname"]));

            OfficeTemplateInfo wacc = OfficeTemplateDao.SelectTemplateInfoById("2");
            Assert.Equal("WACC计算器", wacc.ChiName);
            Assert.Equal(2, wacc.TempType);
            Assert.Null(OfficeTemplateDao.SelectTemplateInfoById("99"));
            Assert.Equal("Excel/DDM计算器.xls", OfficeTemplateDao.GetTemplateByName("Excel", "DDM").Tables[0].Rows.Cast<DataRow>().Single()["RELATIVEPATH"]);
            DataSet both = OfficeTemplateDao.GetCategoryAndTemplateInfo("Excel");
            Assert.Equal(new[] { 1, 3 }, both.Tables.Cast<DataTable>().Select(t => t.Rows.Count));
        }

        /// <summary>The template list keeps to the asked categories: none of the shipped templates is a 报告模板 (001001).</summary>
        [Fact]
        public void TemplateListKeepsToTheAskedCategories()
        {
            Assert.Null(OfficeTemplateDao.GetTemplateList("001001"));
            Assert.Equal(3, OfficeTemplateDao.GetTemplateList("001001,002001").Rows.Count);
        }

        /// <summary>Report components: WordComponentDao's given SQL over the database OfficeSettings names, made from the shipped WordComponent.sql.</summary>
        [Fact]
        public void WordComponentsAreReadWithTheirCategoryFromTheSettingsDatabase()
        {
            var settings = global::GalraNix.XmlConfigData.OfficeSettingsOperator.DefaultInstance;
            var factory = System.Data.Common.DbProviderFactories.GetFactory(settings.GetConfiguration("EntityDaoProvider").Value);
            System.IO.File.Delete(TestFiles.BinPath("Config/Office/Schema/WordComponent.db"));
            using (var conn = factory.CreateConnection())
            using (var cmd = conn.CreateCommand())
            {
                conn.ConnectionString = settings.GetConfiguration("EntityDaoConnectionString").Value;
                conn.Open();
                cmd.CommandText = System.IO.File.ReadAllText(TestFiles.BinPath("Config/Office/Schema/WordComponent.sql"));
                cmd.ExecuteNonQuery();
            }

            var dao = new WordComponentDao();
            dao.Load(null);
            var rows = new List<List<string>>();
            while (dao.MoveNext()) rows.Add(dao.Current());

            Assert.Equal(new[] { "收盘价|行情", "开盘价|行情", "每股收益|每股指标" }, rows.Select(r => r[1] + "|" + r[14]));
        }
    }
}
