namespace LorreNor
{
    /// <summary>
    /// 期货合约沪深关联ABH股
    /// </summary>
    public class ReqCFERelationDataPacket : OrgDataPacket
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ReqCFERelationDataPacket()
        {
            // This packet has no payload of its own, so only the base header goes on the wire.
            this.RequestType = FuncTypeOrg.CFERelation;
        }
    }
}
