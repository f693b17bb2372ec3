/*
 * Index-futures variant of the price status request; only the request type differs.
 */
namespace LorreNor
{
    public class ReqIndexFuturesPriceStatusDataPacket : ReqPriceStatusDataPacket
    {
        public ReqIndexFuturesPriceStatusDataPacket():base()
        {
            RequestType = FuncTypeRealTime.IndexFutruesPriceStatus;
        }
    }
}
