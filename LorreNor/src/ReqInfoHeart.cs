/*
 * Info-channel heartbeat that marks itself as a heartbeat packet and sets its request type.
 */
namespace LorreNor
{
    public class ReqInfoHeart:InfoDataPacket
    {
        public ReqInfoHeart()
        {
            IsInfoHeartPacket = true;
            RequestType = FuncTypeInfo.InfoHeart;
        }
    }
}
