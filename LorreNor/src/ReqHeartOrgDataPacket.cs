/*
 * Org-channel heartbeat request that sets only the request type and adds no body.
 */
namespace LorreNor
{
    public class ReqHeartOrgDataPacket:OrgDataPacket
    {
        public ReqHeartOrgDataPacket()
        {
            RequestType = FuncTypeOrg.HeartOrg;
        }
    }
}
