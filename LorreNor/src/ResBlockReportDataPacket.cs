/*
 * Reuses the report push decoding of ResReportDataPacketBase without adding anything.
 */
using LanraVel;


namespace LorreNor
{
    public class ResBlockReportDataPacket : ResReportDataPacketBase
    {
    }
}
