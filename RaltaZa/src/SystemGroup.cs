namespace RaltaZa
{
    /// <summary>
    /// 系统订阅：随程序提供的订阅(RSSSystemConfig.rss)所在的分类
    /// </summary>
    public class SystemGroup : OrganizeBase
    {
        public SystemGroup()
            : base(NodeCategory.SystemGroup)
        {
            this.DisplayName = "系统订阅";
            this.IsSystem = true;
        }
    }
}
