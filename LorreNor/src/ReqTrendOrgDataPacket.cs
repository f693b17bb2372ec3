/*
 * Two variants of ReqTrendOrgDataPacket that keep its body and set only a different request type,
 * either TrendOrgDP or TrendOrgHistory.
 */
namespace LorreNor
{
    public class ReqTrendOrgLowDataPacket : ReqTrendOrgDataPacket
    {
        public ReqTrendOrgLowDataPacket() 
        {
            RequestType = FuncTypeOrg.TrendOrgDP;
        }
    }
    public class ReqTrendOrgHistoryDataPacket : ReqTrendOrgDataPacket
    {
        public ReqTrendOrgHistoryDataPacket()
        {
            RequestType = FuncTypeOrg.TrendOrgHistory;
        }
    }
}
