using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CyriTo;
using QuateMex;
using QuateMex.DataService;
using QuateMex.Domain;
using QuateMex.Entity;
using QuateMex.Util;
using Xunit;

namespace Client.Tests.QuateMex
{
    [Collection("WinForms")]
    public class CustomIndicatorTests
    {
        /// <summary>每股净资产收益率 = {每股收益_1}/{每股净资产_1}*100, as the indicator manager saves it.</summary>
        static DefineIndicator Roe(int dataType = 0, string expression = "{每股收益_1}/{每股净资产_1}*100")
        {
            Indicator eps = QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_EPS");
            eps.NO = "{每股收益_1}";
            Indicator bps = QuateMexApp.Catalogue(EnumIndicatorCategory.STOCK, "EM_STK_BPS");
            bps.NO = "{每股净资产_1}";
            return new DefineIndicator
            {
                IndicatorCode = "ZDYROE",
                IndicatorName = "净资产收益率",
                CategoryCode = "101",
                IndexType = (int)EnumIndicatorCategory.STOCK,
                DataType = dataType,
                DefaultValue = expression,
                IdList = new List<Indicator> { eps, bps },
                IndicatorPara = new List<ParameterObj>(),
            };
        }

        static DataTable Grid(params string[] codes)
        {
            DataTable grid = new DataTable("grid");
            grid.Columns.Add("SECURITYCODE");
            foreach (string code in codes) grid.Rows.Add(code);
            return grid;
        }

        [Fact]
        public void Custom_indicator_fetches_its_indicators_and_computes_the_formula_per_security()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            Indicator roe = new Indicator();
            roe.CopyFromDefine(Roe());
            roe.NO = "ROE_1";
            GridCallBack grid = new GridCallBack(EnumIndicatorCategory.STOCK) { IndexData = Grid("600901.SH", "600902.SH", "600903.SH") };
            List<int> requests = new List<int>();
            IndexDataService.GetIndexData(new List<DataTransPara> { CatalogueAndDataTests.Para(roe) }, grid, EnumIndicatorCategory.STOCK, true, ref requests);

            Assert.True(grid.Wait());
            DataTable data = grid.Results.Single().GridBindingDataSet.Tables[0];
            Assert.Equal(12.5, (double)data.Select("SECURITYCODE='600901.SH'").Single()["ROE_1"], 6);
            Assert.Equal(-5.0, (double)data.Select("SECURITYCODE='600903.SH'").Single()["ROE_1"], 6);
        }

        [Fact]
        public void Formula_results_take_the_indicator_data_type_and_bad_rows_stay_empty()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            DataTable rows = new DataTable();
            rows.Columns.Add("{每股收益_1}", typeof(double));
            rows.Columns.Add("{每股净资产_1}", typeof(double));
            rows.Rows.Add(1.0, 4.0);
            rows.Rows.Add(DBNull.Value, 4.0);

            Indicator ratio = new Indicator();
            ratio.CopyFromDefine(Roe(0));
            ratio.NO = "R";
            new CustomIndexHandle(new GridCallBack(EnumIndicatorCategory.STOCK), true).Calculate(ratio, rows);
            Assert.Equal(25.0, (double)rows.Rows[0]["R"], 6);
            Assert.Equal(DBNull.Value, rows.Rows[1]["R"]);

            // 布尔：比较的结果存为 "true"/"false"
            Indicator positive = new Indicator();
            positive.CopyFromDefine(Roe(4, "{每股收益_1}>{每股净资产_1}"));
            positive.NO = "P";
            new CustomIndexHandle(new GridCallBack(EnumIndicatorCategory.STOCK), true).Calculate(positive, rows);
            Assert.Equal("false", rows.Rows[0]["P"]);
        }

        [Fact]
        public void Formulas_are_checked_before_saving()
        {
            using ControlBaseForm shell = QuateMexApp.Start();
            Assert.True(GrammarHelper.IsCorrect("({每股收益_1}+{每股净资产_1})/2"));
            Assert.False(GrammarHelper.IsCorrect("{每股收益_1}{每股净资产_1}"));
            Assert.False(GrammarHelper.IsCorrect("({每股收益_1}+1"));
            Assert.Equal("2", new global::QuateMex.ExpressionParser.ExpressionParse().ExpressionExcute("(1+3)/2"));
        }

        [Fact]
        public void Parameter_rows_hand_back_the_parameters_they_carry()
        {
            GridParameterObjs rows = new GridParameterObjs();
            rows.Add(new GridParameterObj { CategoryAndIndName = "{每股收益_1}.报告期(EM_STK_EPS.REPORTDATE)", SqlParameter = new ParameterObj { Name = "REPORTDATE", Description = "报告期" } });
            Assert.Equal(new[] { "REPORTDATE" }, rows.GetBaseObjectList().Select(p => p.Name).ToArray());
        }

        [Fact]
        public void A_parameter_row_the_grid_adds_and_cancels_is_dropped_and_a_listed_row_stays()
        {
            GridParameterObjs rows = new GridParameterObjs();
            rows.Add(new GridParameterObj { SqlParameter = new ParameterObj { Name = "REPORTDATE" } });
            GridParameterObj added = (GridParameterObj)((System.ComponentModel.IBindingList)rows).AddNew();
            added.BeginEdit();
            added.CancelEdit();
            rows[0].BeginEdit();
            rows[0].CancelEdit();
            Assert.Equal(1, rows.Count);
            Assert.Equal("REPORTDATE", rows[0].SqlParameter.Name);
        }

        [Fact]
        public void A_copied_indicator_row_is_numbered_without_renumbering_the_original()
        {
            IndexListRecords list = new IndexListRecords();
            IndexListRecord eps = new IndexListRecord(list, "每股收益", "EM_STK_EPS", "", "元", null, null, "EPS", "", "元", "1", "1", "", new Indicator { IndicatorCode = "EM_STK_EPS" });
            list.Add(eps);
            list.Add(eps.Copy());
            Assert.Equal(new[] { "#1", "#2" }, new[] { list[0].No, list[1].No });
            Assert.Equal(new[] { "#1", "#2" }, new[] { list[0].Indicator.NO, list[1].Indicator.NO });
        }

        /// <summary>A function library whose functions return a whole number (int, long) or nothing.</summary>
        public class CountLibrary
        {
            public int Count(object[] inputParams) { return inputParams.Length; }
            public long Total(object[] inputParams) { return inputParams.Length; }
            public void Reset(object[] inputParams) { }
        }

        [Fact]
        public void A_function_returning_a_whole_number_is_evaluated_as_a_number()
        {
            global::QuateMex.ExpressionParser.ExpressionParse parse = new global::QuateMex.ExpressionParser.ExpressionParse();
            parse.AddFunctions("Client.Tests", typeof(CountLibrary).FullName);
            Assert.Equal(global::QuateMex.CustomMath.FunctionType.ExDouble, parse.FindInnerFunctionProperty("COUNT(4,5,6)").FunctionType);
            Assert.Equal("4", parse.ExpressionExcute("COUNT(4,5,6)+1"));
        }

        [Fact]
        public void A_function_returning_a_long_is_evaluated_and_a_void_function_is_refused()
        {
            global::QuateMex.ExpressionParser.ExpressionParse parse = new global::QuateMex.ExpressionParser.ExpressionParse();
            parse.AddFunctions("Client.Tests", typeof(CountLibrary).FullName);
            System.Threading.Tasks.Task<string> total = System.Threading.Tasks.Task.Run(() => parse.ExpressionExcute("TOTAL(4,5,6)+1"));
            Assert.True(total.Wait(10000), "TOTAL(...) never finished");
            Assert.Equal("4", total.Result);
            Assert.Throws<AggregateException>(() => System.Threading.Tasks.Task.Run(() => parse.ExpressionExcute("RESET(1)")).Wait(10000));
        }
    }
}
