using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 个股盈利预测请求（应答 ResNewProfitForecastDataPacket：代码 + 三年的预测年份、每股收益）。
    /// </summary>
    public class ReqNewProfitForecastDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqNewProfitForecastDataPacket()
        {
            RequestType = FuncTypeOrg.NewProfitForecast;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            // 与应答相同，代码按 ConvertCodeOrg 转成 64 位整数
            bw.Write(ConvertCodeOrg.ConvertCodeToLong(DllImportHelper.GetFieldDataString(Code, FieldIndex.Code)));
        }
    }
}
