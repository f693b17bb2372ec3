namespace LorreNor
{
    /// <summary>
    /// 业务代码956 - 取CIP货币型基金详情
    /// </summary>
    public class ResCIPMonetaryDetailDataPacket : ResMonetaryFundDetailDataPacket
    {

    }
}
