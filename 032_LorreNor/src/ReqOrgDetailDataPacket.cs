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
    public class ReqUSStockNewDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqUSStockNewDetailDataPacket()
        {
            RequestType = FuncTypeOrg.USStockNewDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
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
    public class ReqInterBankRepurchaseDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqInterBankRepurchaseDetailDataPacket()
        {
            RequestType = FuncTypeOrg.InterBankRepurchaseDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// Shibor详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqShiborDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqShiborDetailDataPacket()
        {
            RequestType = FuncTypeOrg.ShiborDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 利率互换详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqRateSwapDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqRateSwapDetailDataPacket()
        {
            RequestType = FuncTypeOrg.RateSwapDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 外盘期货详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqOSFuturesDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqOSFuturesDetailDataPacket()
        {
            RequestType = FuncTypeOrg.OSFuturesDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// LME期货详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqOSFuturesLMEDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqOSFuturesLMEDetailDataPacket()
        {
            RequestType = FuncTypeOrg.OSFuturesLMEDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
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
    public class ReqForexDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqForexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.ForexDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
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
    public class ReqCSIndexDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqCSIndexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CSIndexDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 中证指数(CSI)详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqCSIIndexDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqCSIIndexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CSIIndexDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 国证指数详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqCNIndexDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqCNIndexDetailDataPacket()
        {
            RequestType = FuncTypeOrg.CNIndexDetail;
            IsPush = true;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write((Int64)Code);
        }
    }

    /// <summary>
    /// 指数详细行情请求：Int64 代码；应答为同名的 Res 包
    /// </summary>
    public class ReqBrimeVikDetailDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqBrimeVikDetailDataPacket()
        {
            RequestType = FuncTypeOrg.BrimeVikDetail;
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
}
