namespace LanraVel
{
    /// <summary>
    /// 组件视图属性: written to and read back from XML.
    /// </summary>
    public interface IEMView
    {
        string GeneraterXml();
        void ParseXml(IEMComponenet componenet, string xml);
        void ParseXml(IEMComponenet componenet);
    }
}
