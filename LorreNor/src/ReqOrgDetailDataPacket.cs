using System;
using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 港股详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqHKDetail : OrgDataPacket
    {
        public int Code;

        public ReqHKDetail()
        {
            RequestType = FuncTypeOrg.HKDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 美股详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqUSStockNewDetailDataPacket : ReqInterBankDetailDataPacket
    {
        public ReqUSStockNewDetailDataPacket()
        {
            RequestType = FuncTypeOrg.USStockNewDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 银行间债券详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqInterBankDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqInterBankDetailDataPacket()
        {
            RequestType = FuncTypeOrg.InterBankDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 银行间回购详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqInterBankRepurchaseDetailDataPacket : ReqInterBankDetailDataPacket
    {
        public ReqInterBankRepurchaseDetailDataPacket()
        {
            RequestType = FuncTypeOrg.InterBankRepurchaseDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// Shibor详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqShiborDetailDataPacket : ReqInterBankDetailDataPacket
    {
        public ReqShiborDetailDataPacket()
        {
            RequestType = FuncTypeOrg.ShiborDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 利率互换详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqRateSwapDetailDataPacket : ReqInterBankDetailDataPacket
    {
        public ReqRateSwapDetailDataPacket()
        {
            RequestType = FuncTypeOrg.RateSwapDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 外盘期货详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqOSFuturesDetailDataPacket : ReqInterBankDetailDataPacket
    {
        public ReqOSFuturesDetailDataPacket()
        {
            RequestType = FuncTypeOrg.OSFuturesDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// LME期货详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqOSFuturesLMEDetailDataPacket : ReqInterBankDetailDataPacket
    {
        public ReqOSFuturesLMEDetailDataPacket()
        {
            RequestType = FuncTypeOrg.OSFuturesLMEDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 全球指数详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqGlobalIndexNewDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqGlobalIndexNewDetailDataPacket()
        {
            RequestType = FuncTypeOrg.GlobalIndexNewDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 外汇详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqForexDetailDataPacket : ReqInterBankDetailDataPacket
    {
        public ReqForexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.ForexDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 国内期货详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqDomesticFuturesDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqDomesticFuturesDataPacket()
        {
            RequestType = FuncTypeOrg.DomesticFuturesDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 中证指数详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqCSIndexDetailDataPacket : ReqNonMonetaryFundDetailDataPacket
    {
        public ReqCSIndexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CSIndexDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 中证指数(CSI)详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqCSIIndexDetailDataPacket : ReqNonMonetaryFundDetailDataPacket
    {
        public ReqCSIIndexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CSIIndexDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 国证指数详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqCNIndexDetailDataPacket : ReqNonMonetaryFundDetailDataPacket
    {
        public ReqCNIndexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CNIndexDetail;
            IsPush = true;
        }
    }

    /// <summary>
    /// 指数详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqEmIndexDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqEmIndexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.EmIndexDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 非货币基金详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqNonMonetaryFundDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqNonMonetaryFundDetailDataPacket()
        {
            RequestType = FuncTypeOrg.NonMonetaryFundDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 基金复权后K线请求：与机构K线请求同体，只换功能号
    /// </summary>
    public class ReqFundKLineAfterDivideDataPacket : ReqHisKLineOrgDataPacket
    {
        public ReqFundKLineAfterDivideDataPacket()
        {
            RequestType = FuncTypeOrg.FundKLineAfterDivide;
        }
    }

    /// <summary>
    /// 货币基金详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqMonetaryFundDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqMonetaryFundDetailDataPacket()
        {
            RequestType = FuncTypeOrg.MonetaryFundDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 上海货币 ETF 基金详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqCIPNonMonetaryDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqCIPNonMonetaryDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CIPNonMonetaryDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 上海货币基金详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqCIPMonetaryDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqCIPMonetaryDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CIPMonetaryDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 分级基金详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqBFPDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqBFPDetailDataPacket()
        {
            RequestType = FuncTypeOrg.BFPDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// ETF 联接与封闭 ETF详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqTrpAndSunDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqTrpAndSunDetailDataPacket()
        {
            RequestType = FuncTypeOrg.TrpAndSunDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 可转债详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqConvertBondNewDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqConvertBondNewDetailDataPacket()
        {
            RequestType = FuncTypeOrg.ConvertBondNewDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 非可转债详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqNonConvertBondDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqNonConvertBondDetailDataPacket()
        {
            RequestType = FuncTypeOrg.NonConvertBondDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 外盘期货（LME 等）分笔成交请求：Int64 代码、Int32 交易日（yyyyMMdd）、Int32 笔数（0 为全部并推送新成交）；
    /// 应答为 ResOSFuturesLMEDealDataPacket
    /// </summary>
    public class ReqOSFuturesLMEDealDataPacket : OrgDataPacket
    {
        public int Code;
        public int Date;
        public int Count;

        public ReqOSFuturesLMEDealDataPacket()
        {
            RequestType = FuncTypeOrg.OSFuturesLMEDeal;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
            bw.Write(Date);
            bw.Write(Count);
        }
    }
}
