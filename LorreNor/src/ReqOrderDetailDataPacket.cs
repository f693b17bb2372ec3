/*
 * Order-detail request that keeps ReqTickDataPacket's body and changes only the request type.
 */
namespace LorreNor
{
    public class ReqOrderDetailDataPacket : ReqTickDataPacket
    {
        public ReqOrderDetailDataPacket()
        {
            RequestType = FuncTypeRealTime.OrderDetail;
        }
    }
}
