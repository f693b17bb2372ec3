using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CyriTo;
using LanraVel;
using QuateMex;
using QuateMex.DataService;
using QuateMex.Entity;
using QuateMex.Util;
using Xunit;

namespace Client.Tests.QuateMex
{
    [Collection("WinForms")]
    public class CatalogueAndDataTests
    {
        [Fact]
        public void Catalogue_of_each_indicator_system_comes_from_the_global_data_package()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            List<BindingType> stock = IndexStartService.GetIndexByModeType(EnumIndicatorCategory.STOCK);
            // 财务指标下另有财务纵比的利润表、资产负债表(101002008/101002009)
            Assert.Equal(new[] { "101001", "101002", "101002008", "101002009" }, stock.Where(b => b.Category == "1").Select(b => b.ID).ToArray());
            Indicator eps = (Indicator)stock.Single(b => b.ID == "EM_STK_EPS").Entity;
            Assert.Equal("每股收益", eps.IndicatorName);
            Assert.Equal("101002", eps.CategoryCode);
            Assert.Contains("REPORTDATE", eps.ParaMeters);

            Assert.Equal(new[] { "103001", "EM_BND_COUPON" }, IndexStartService.GetIndexByModeType(EnumIndicatorCategory.BOND).Select(b => b.ID).ToArray());
            Assert.Equal("EM_BLK_ZDF", IndexStartService.GetIndexByModeType(EnumIndicatorCategory.BLOCK).Single(b => b.Category == "0").ID);
            // the older loader reads the package's ALLINDEX: the two stock categories and their five indicators
            Assert.Equal(7, IndexStartService.MakeStockIndex().Count);
        }

        [Fact]
        public void Indicators_of_a_browser_are_picked_from_the_package_by_condition()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            List<Indicator> found = IndexStartService.GetIndicatorsByCondition("StockBrowser", "CATEGORYCODE='101002'");
            Assert.Equal(new[] { "EM_STK_EPS", "EM_STK_BPS", "EM_STK_NAME" }, found.Select(i => i.IndicatorCode).ToArray());
            Assert.Equal("每股收益", found[0].IndicatorName);
        }

        [Fact]
        public void Without_the_package_the_catalogue_is_empty()
        {
            using ControlBaseForm shell = QuateMexApp.Start(withCatalogue: false);
            Assert.Empty(IndexStartService.GetIndexByModeType(EnumIndicatorCategory.STOCK));
            Assert.Empty(IndexStartService.GetIndexByModeType(EnumIndicatorCategory.BLOCK));
        }

        [Fact]
        public void Indicator_data_of_all_stocks_comes_back_one_column_per_indicator()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            Indicator eps = QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS");
            eps.NO = "EPS_1";
            Indicator close = QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_CLOSE");
            close.NO = "CLOSE_1";
            GridCallBack grid = new GridCallBack(EnumIndicatorCategory.STOCK);
            List<int> requests = new List<int>();
            IndexDataService.GetIndexData(new List<DataTransPara> { Para(eps), Para(close) }, grid, EnumIndicatorCategory.STOCK, true, ref requests);

            Assert.True(grid.Wait());
            // one table per data source, keyed by security code, the value under the indicator's field
            DataTableCollection tables = grid.Results.Single().GridBindingDataSet.Tables;
            Assert.Equal(2, tables.Count);
            DataTable epsTable = tables.Cast<DataTable>().Single(t => t.Columns.Contains("EPS"));
            DataTable closeTable = tables.Cast<DataTable>().Single(t => t.Columns.Contains("CLOSE"));
            Assert.Equal(1.25, Convert.ToDouble(epsTable.Select("SECURITYCODE='600901.SH'").Single()["EPS"]));
            Assert.Equal(5.12, Convert.ToDouble(closeTable.Select("SECURITYCODE='600901.SH'").Single()["CLOSE"]));
            Assert.Equal(4, epsTable.Rows.Count);
        }

        [Fact]
        public void Bond_valuation_source_is_left_out_for_users_who_are_not_bond_members()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            Indicator valuation = QuateMexApp.Catalogue(EnumIndicatorCategory.BOND, "EM_BND_COUPON");
            valuation.DataSourceEngName = "BND_ZHONGZHAI_GUZHI_ZHIBIAO";
            List<int> requests = new List<int>();
            Authentication.IsDebtMember = false;
            IndexDataService.GetIndexData(new List<DataTransPara> { Para(valuation) }, new GridCallBack(EnumIndicatorCategory.BOND), EnumIndicatorCategory.BOND, true, ref requests);
            Assert.Empty(requests);
        }

        [Fact]
        public void Closing_date_parameter_keeps_its_relative_default_in_the_caption_and_the_indicator()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            Indicator eps = QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS");
            eps.ParaMeters = JSONHelper.SerializeObject(new List<ObjectParamter>
            {
                new ObjectParamter { Name = "ENDDATE", Type = "119", Description = "截止日期", DefaultValue = "LordeRex.TimeParameter.GetLastYear" },
            });
            string caption = new IndexParaService().GetParaCaption(eps, "\r\n");
            Assert.Contains("[截止日期] 去年年报", caption);
            Assert.Contains("LordeRex.TimeParameter.GetLastYear", eps.ParaMeters);
            Assert.DoesNotContain("0001-01-01", eps.ParaMeters);
        }

        internal static DataTransPara Para(Indicator indicator)
        {
            DataTransPara para = new DataTransPara();
            para.DataSourceEngName = indicator.DataSourceEngName;
            para.IndicatorList.Add(indicator);
            return para;
        }
    }
}
