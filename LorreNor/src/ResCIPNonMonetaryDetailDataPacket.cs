namespace LorreNor
{
    /// <summary>
    /// 业务代码957 - 取CIP非货币型基金详情
    /// </summary>
    public class ResCIPNonMonetaryDetailDataPacket : ResNonMonetaryFundDetailDataPacket
    {

    }
}
