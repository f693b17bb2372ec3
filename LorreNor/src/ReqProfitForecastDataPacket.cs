/*
 * Sets only the profit-forecast request type, with no fields of its own and no Coding override.
 */
namespace LorreNor
{
    /// <summary>
    /// NCF09.收益预测
    /// </summary>
    public class ReqProfitForecastDataPacket : InfoDataPacket
    {
        #region ReqProfitForecastDataPacket
        public ReqProfitForecastDataPacket()
        {
            RequestType = FuncTypeInfo.ProfitForecast;
        }
        #endregion
    }
}
