using System;
using System.Collections.Generic;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 按代码列表的报表请求（自选股、自定义板块）：与 ReqBlockReportDataPacket 同格式，只是 ID 为各证券的机构统一码
    /// （ConvertCodeOrg），由 CustomCodeList 的内码换得；内码没有代码的跳过。
    /// </summary>
    public class ReqCustomReportOrgDataPacket : OrgDataPacket
    {
        public bool IsResponseData = true;
        public byte FieldFlag;
        public List<int> CustomCodeList = new List<int>();
        public List<Int16> FieldIndexList = new List<Int16>();

        public ReqCustomReportOrgDataPacket()
        {
            RequestType = FuncTypeOrg.CustomReport;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            List<long> ids = new List<long>();
            foreach (int code in CustomCodeList ?? new List<int>())
            {
                long id = ConvertCodeOrg.ConvertCodeToLong(Convert.ToString(DllImportHelper.GetFieldData(code, FieldIndex.Code)));
                if (id != 0)
                {
                    ids.Add(id);
                }
            }
            bw.Write(IsResponseData);
            bw.Write(IsPush);
            bw.Write((Int16)ids.Count);
            foreach (long id in ids)
            {
                bw.Write(id);
            }
            bw.Write(FieldFlag);
            int count = FieldIndexList == null ? 0 : Math.Min(FieldIndexList.Count, byte.MaxValue);
            bw.Write((byte)count);
            for (int i = 0; i < count; i++)
            {
                bw.Write(FieldIndexList[i]);
            }
        }
    }

    public class ReqCustomDDEReportOrgDataPacket : ReqCustomReportOrgDataPacket
    {
        public ReqCustomDDEReportOrgDataPacket() { RequestType = FuncTypeOrg.CustomDDEReport; }
    }

    public class ReqCustomCapitalFlowReportOrgDataPacket : ReqCustomReportOrgDataPacket
    {
        public ReqCustomCapitalFlowReportOrgDataPacket() { RequestType = FuncTypeOrg.CustomCapitalFlowReport; }
    }

    public class ReqCustomNetInFlowReportOrgDataPacket : ReqCustomReportOrgDataPacket
    {
        public ReqCustomNetInFlowReportOrgDataPacket() { RequestType = FuncTypeOrg.CustomNetInFlowReport; }
    }

    public class ReqCustomProfitForecastReportOrgDataPacket : ReqCustomReportOrgDataPacket
    {
        public ReqCustomProfitForecastReportOrgDataPacket() { RequestType = FuncTypeOrg.CustomProfitForecastReport; }
    }

    public class ReqCustomFinanceStockReportOrgDataPacket : ReqCustomReportOrgDataPacket
    {
        public ReqCustomFinanceStockReportOrgDataPacket() { RequestType = FuncTypeOrg.CustomFinanceStockReport; }
    }

    /// <summary>A/B、A/H 比价：按代码列表</summary>
    public class ReqStockPriceRatioOrgDataPacket : ReqCustomReportOrgDataPacket
    {
        public ReqStockPriceRatioOrgDataPacket() { RequestType = FuncTypeOrg.StockPriceRatio; }
    }

    public class ReqDDEReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqDDEReportOrgDataPacket(string id) : base(id) { RequestType = FuncTypeOrg.DDEReport; }
    }

    public class ReqCapitalFlowReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqCapitalFlowReportOrgDataPacket(string id) : base(id) { RequestType = FuncTypeOrg.CapitalFlowReport; }
    }

    public class ReqNetInFlowReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqNetInFlowReportOrgDataPacket(string id) : base(id) { RequestType = FuncTypeOrg.NetInFlowReport; }
    }

    public class ReqProfitForecastReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqProfitForecastReportOrgDataPacket(string id) : base(id) { RequestType = FuncTypeOrg.ProfitForecastReport; }
    }

    public class ReqFinanceReportOrgDataPacket : ReqBlockReportDataPacket
    {
        public ReqFinanceReportOrgDataPacket(string id) : base(id) { RequestType = FuncTypeOrg.FinanceReport; }
    }

    /// <summary>板块排行：Int64 板块 ID（"91" + id），Int32 排行类型</summary>
    public class ReqRankOrgDataPacket : OrgDataPacket
    {
        public RankType RankEnum;
        private readonly string _blockId;

        public ReqRankOrgDataPacket(string blockId)
        {
            _blockId = blockId;
            RequestType = FuncTypeOrg.RankOrg;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Convert.ToInt64("91" + _blockId));
            bw.Write((Int32)RankEnum);
        }
    }

    /// <summary>沪深 A 股资金净流入排行（前后各若干只）</summary>
    public class ReqNetInflowRankDataPacket : OrgDataPacket
    {
        public string BlockId = "001004";

        public ReqNetInflowRankDataPacket()
        {
            RequestType = FuncTypeOrg.NetInflowRank;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Convert.ToInt64("91" + BlockId));
        }
    }

    /// <summary>基金经理：Int64 机构统一码</summary>
    public class ReqFundManager : OrgDataPacket
    {
        public int Code;

        public ReqFundManager()
        {
            RequestType = FuncTypeOrg.FundManager;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(ConvertCodeOrg.ConvertCodeToLong(Convert.ToString(DllImportHelper.GetFieldData(Code, FieldIndex.Code))));
        }
    }

    /// <summary>理财产品经理：同 ReqFundManager</summary>
    public class ReqFinanceManager : ReqFundManager
    {
        public ReqFinanceManager()
        {
            RequestType = FuncTypeOrg.FinanceManager;
        }
    }

    /// <summary>基金重仓股：同 ReqFundManager（Int64 机构统一码），应答 ResFundHeaveStockReport</summary>
    public class ReqFundHeaveStockReport : ReqFundManager
    {
        public ReqFundHeaveStockReport() { RequestType = FuncTypeOrg.FundHeaveStock; }
    }

    public class ReqFinanceHeaveStockReport : ReqFundManager
    {
        public ReqFinanceHeaveStockReport() { RequestType = FuncTypeOrg.FinanceHeaveStock; }
    }

    /// <summary>基金行业配置，应答 ResFundHYReport</summary>
    public class ReqFundHYReport : ReqFundManager
    {
        public ReqFundHYReport() { RequestType = FuncTypeOrg.FundHY; }
    }

    public class ReqFinanceHYReport : ReqFundManager
    {
        public ReqFinanceHYReport() { RequestType = FuncTypeOrg.FinanceHY; }
    }

    /// <summary>基金重仓债券，应答 ResKeyBondReport</summary>
    public class ReqKeyBondReport : ReqFundManager
    {
        public ReqKeyBondReport() { RequestType = FuncTypeOrg.KeyBond; }
    }

    public class ReqFinanceKeyBondReport : ReqFundManager
    {
        public ReqFinanceKeyBondReport() { RequestType = FuncTypeOrg.FinanceKeyBond; }
    }

    /// <summary>持有个股（Code）的基金，应答 ResFinanceHeaveFundReprotDataPacket</summary>
    public class ReqFinanceHeaveFundReprotDataPacket : ReqFundManager
    {
        public ReqFinanceHeaveFundReprotDataPacket() { RequestType = FuncTypeOrg.HeaveFund; }
    }
}
