/*
 * Two packets count as equal only when both are real-time packets with the same request type, and
 * every other packet hashes to zero.
 */
using LorreNor;
using System.Collections.Generic;

namespace SolveZa.InfoPanel
{
    public class InfoPanelDataPacketComparer : IEqualityComparer<DataPacket>
    {
        public bool Equals(DataPacket x, DataPacket y)
        {
            // A null or non-real-time packet never equals any packet, itself included.
            return (x is RealTimeDataPacket) && (y is RealTimeDataPacket) &&
                (((RealTimeDataPacket)x).RequestType == ((RealTimeDataPacket)y).RequestType);
        }

        public int GetHashCode(DataPacket x)
        {
            if (x is RealTimeDataPacket)
                return ((RealTimeDataPacket)x).RequestType.GetHashCode();
            else
                return 0;
        }
    }
}
