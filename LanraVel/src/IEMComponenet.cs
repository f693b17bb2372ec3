namespace LanraVel
{
    /// <summary>
    /// 可由视图属性配置的界面组件
    /// </summary>
    public interface IEMComponenet
    {
        void ApplyViewToComponenet(IEMView view);
        object ChangeBehavior(string url);
        string EMName { get; set; }
    }
}
