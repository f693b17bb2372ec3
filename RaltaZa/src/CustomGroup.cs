namespace RaltaZa
{
    /// <summary>
    /// 我的订阅：用户自己添加的订阅和目录所在的分类
    /// </summary>
    public class CustomGroup : OrganizeBase
    {
        public CustomGroup()
            : base(NodeCategory.CustomGroup)
        {
            this.DisplayName = "我的订阅";
            this.IsSystem = true;
        }
    }
}
