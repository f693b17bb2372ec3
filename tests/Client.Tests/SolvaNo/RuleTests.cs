using System;
using System.Data;
using SolvaNo.Calculate.DDM;
using SolvaNo.Common;
using SolvaNo.Data.DDM;
using Xunit;

namespace Client.Tests.SolvaNo
{
    public class RuleTests
    {
        [Fact]
        public void Stable_growth_return_rate_at_the_theoretical_price_is_the_capital_cost()
        {
            var condition = new DdmSingleConditionData { ExpBebefitIncRate = 0.05 };
            var result = new DdmSingleResultData { YearProfitPerShare = 1.0, CapitalCost = 0.10 };
            double price = DdmCalculateUtil.CalTheoreticalPrice(IncreaseType.StableIncreasement, condition, result, 1.0);
            Assert.Equal(21, price, 9);
            Assert.Equal(0.10, DdmCalculateUtil.CalInternalReturnRate(IncreaseType.StableIncreasement, condition, result, price, 1.0), 9);
            Assert.Equal(0, DdmCalculateUtil.CalInternalReturnRate(IncreaseType.StableIncreasement, condition, result, 0, 1.0));
        }

        [Fact]
        public void Stage_growth_return_rate_is_the_rate_that_prices_the_stock_at_the_given_closing_price()
        {
            var condition = new DdmSingleConditionData { ExpBebefitIncRate = 0.10, ExpStableBebefitIncRate = 0.03, OutsizedIncrStageYear = 5, TranIncrStageYear = 3 };
            var result = new DdmSingleResultData { YearProfitPerShare = 1.0, CapitalCost = 0.10 };
            var priced = new DdmSingleResultData { YearProfitPerShare = 1.0, CapitalCost = 0.08 };
            double price = DdmCalculateUtil.CalTheoreticalPrice(IncreaseType.StageIncreasement, condition, priced, 1.0);
            Assert.Equal(0.08, DdmCalculateUtil.CalInternalReturnRate(IncreaseType.StageIncreasement, condition, result, price, 1.0), 4);
        }

        [Fact]
        public void Merged_daily_returns_keep_each_day_in_its_own_row()
        {
            // the index returns as the stand-in answers them: one table per indicator, a row per code and trade date
            DataSet ds = new DataSet();
            foreach (string[] t in new[] { new[] { DataConst.EM_I_PCTCHANGE, DataConst.FIELD_NAME_INDEX_PCTCHANGE },
                                           new[] { DataConst.EM_I_LNPCTCHANGE, DataConst.FIELD_NAME_INDEX_LNPCTCHANGE } })
            {
                DataTable table = ds.Tables.Add(t[0]);
                table.Columns.Add("SecuCode");
                table.Columns.Add("TradeDate", typeof(DateTime));
                table.Columns.Add(t[1], typeof(double));
                table.Rows.Add("000001.SH", new DateTime(2023, 11, 1), -0.11);
                table.Rows.Add("000001.SH", new DateTime(2023, 11, 2), -0.14);
            }
            foreach (DataTable merged in new[] { Utility.ConvertToDataTable(ds, "IND_INDEXPRICE", DataConst.LstIndexFields),
                                                 Utility.ConvertToDataTableNoneDate(ds, "IND_INDEXPRICE", DataConst.LstIndexFields) })
            {
                Assert.Equal(-0.11, merged.Rows[0][DataConst.FIELD_NAME_INDEX_LNPCTCHANGE]);
                Assert.Equal(-0.14, merged.Rows[1][DataConst.FIELD_NAME_INDEX_LNPCTCHANGE]);
            }
        }
    }
}
