/*
 * Request packet whose only setting is the FuncTypeOrg.ABHRelation request type.
 */
namespace LorreNor
{
    public class ReqABHRelationDataPacket : OrgDataPacket
    {
        public ReqABHRelationDataPacket()
        {
            this.RequestType = FuncTypeOrg.ABHRelation;
        }
    }
}
