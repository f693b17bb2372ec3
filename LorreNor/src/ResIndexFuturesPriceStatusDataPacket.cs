/*
 * Adds no members to RealTimeDataPacket, so decoding is wholly inherited.
 */
namespace LorreNor
{
    public class ResIndexFuturesPriceStatusDataPacket : RealTimeDataPacket
    {
    }
}
