using SolvaNo.Calculate.DDM;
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
    }
}
