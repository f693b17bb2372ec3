using System.IO;

namespace LorreNor
{
    /// <summary>
    /// 深度分析请求：一只证券的财务比率、股东户数和季度盈利走势（回答为 ResDepthAnalyseDataPacket）
    /// </summary>
    public class ReqDepthAnalyseDataPacket : OrgDataPacket
    {
        public int Code;

        public ReqDepthAnalyseDataPacket()
        {
            this.RequestType = FuncTypeOrg.DepthAnalyse;
        }

        public override void Coding(BinaryWriter bw)
        {
            base.Coding(bw);
            bw.Write(Code);
        }
    }
}
