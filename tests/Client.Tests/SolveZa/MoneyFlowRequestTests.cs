using System.Collections.Generic;
using System.Linq;
using LorreNor;
using SolveZa.ReportForm;
using Xunit;
using Client.Tests.QuoteServer;

namespace Client.Tests.SolveZa
{
    /// <summary>The money-flow grid's request for a code list (自选股, custom blocks) as the grid builds it.</summary>
    [Collection("WinForms")]
    public class MoneyFlowRequestTests : IClassFixture<QuoteServerFixture>
    {
        private const int Bank = 101;
        private readonly QuoteServerFixture f;

        public MoneyFlowRequestTests(QuoteServerFixture fixture)
        {
            Client.Tests.LorreNor.QuoteFrames.Isolate();
            f = fixture;
            if (!DetailData.EmCodeToUnicode.ContainsKey("600901.SH"))
                Assert.NotNull(f.Ask<ResStockDictDataPacket>(new ReqStockDictDataPacket()));
        }

        [Fact]
        public void CodeList_AnswersOnlyTheListedCodes_MainForceIsSuperPlusBig()
        {
            ReqCustomCapitalFlowReportOrgDataPacket request = new ReqCustomCapitalFlowReportOrgDataPacket
            {
                CustomCodeList = new List<int> { Bank, 0 },
                FieldIndexList = ReportFormRequestFieldMananger.ReqMoneyFlowReportFields,
                FieldFlag = 1,
            };
            ResCustomCapitalFlowReportOrgDataPacket answer = f.Ask<ResCustomCapitalFlowReportOrgDataPacket>(request);
            Assert.NotNull(answer);
            // The unknown code 0 is left out of the request; only the bank is answered.
            Assert.Equal(new[] { Bank }, answer.ChangedFields.Keys.ToArray());
            float super = DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.SuperNetInFlow);
            float big = DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.BigNetInFlow);
            float main = DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.MainNetFlow);
            Assert.True(System.Math.Abs(super + big - main) <= 1e-5 * System.Math.Max(1f, System.Math.Abs(main)));
            float all = super + big + DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.MidNetInFlow) + DllImportHelper.GetFieldDataSingle(Bank, FieldIndex.SmallNetInFlow);
            Assert.NotEqual(0f, all);
        }
    }
}
