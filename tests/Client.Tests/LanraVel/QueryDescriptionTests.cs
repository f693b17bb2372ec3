using System.Collections.Generic;
using LanraVel;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Client.Tests.LanraVel
{
    public class QueryDescriptionTests
    {
        [Fact]
        public void RequestWithBuiltFiltersTravelsAsJson()
        {
            DataTransmission dt = new DataTransmission
            {
                DataSource = "SEV_FINANCIALDATA",
                DataTableName = "fin",
                Fields = new string[] { "SECURITYCODE", "REPORTDATE" },
                MaxResult = 20,
            };
            dt.Filters.Add(Expression.And(Expression.Eq("SECURITYCODE", "600000"),
                Expression.Or(Expression.Between("REPORTDATE", "2012-01-01", "2012-12-31"), Expression.In("TYPE", new object[] { 1, 2 }))));
            dt.Orders.Add(Order.Desc("REPORTDATE"));

            JObject sent = JObject.Parse(JSONHelper.SerializeObject(dt));

            Assert.Equal("SEV_FINANCIALDATA", (string)sent["DataSource"]);
            JToken filter = sent["Filters"][0];
            Assert.Equal("and", (string)filter["op"]);
            Assert.Equal("600000", (string)filter["parameters"]["lhs"]["parameters"]["value"]);
            Assert.Equal("between", (string)filter["parameters"]["rhs"]["parameters"]["lhs"]["op"]);
            Assert.False((bool)sent["Orders"][0]["ascending"]);
            DataTransmission back = JSONHelper.DeserializeObject<DataTransmission>(sent.ToString());
            Assert.Equal(new[] { "SECURITYCODE", "REPORTDATE" }, back.Fields);
        }

        [Theory]
        [InlineData(SignType.NE, "noteq")]
        [InlineData(SignType.GreaterThanOrEqual, "ge")]
        public void ParameterSignChoosesTheComparison(SignType sign, string op)
        {
            ObjectParamter p = new ObjectParamter { Name = "CODE", Sign = sign, DefaultValue = "1" };
            Assert.Equal(op, p.ToExpression().op);
        }

        [Fact]
        public void PropertyComparisonsKeepStrictAndInclusiveApart()
        {
            Assert.Equal("ltproperty", Expression.LtProperty("A", "B").op);
            Assert.Equal("leproperty", Expression.LeProperty("A", "B").op);
        }

        [Fact]
        public void ParametersWithEqualBoxedValuesAreEqual()
        {
            Assert.Equal(new ObjectParamter { Name = "CODE", Sign = SignType.EQ, DefaultValue = 1 },
                new ObjectParamter { Name = "CODE", Sign = SignType.EQ, DefaultValue = 1 });
        }

        [Fact]
        public void SignWithoutComparisonGivesNoExpression()
        {
            Assert.Null(new ObjectParamter { Name = "CODE", Sign = SignType.In, DefaultValue = "1" }.ToExpression());
        }
    }
}
