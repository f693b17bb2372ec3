namespace EmOfficeInterface.Initialize
{
    /// <summary>
    /// 初始化命令(产品的业务程序集实现，由CommandFactory按类型名创建)
    /// </summary>
    public interface IInitialize
    {
        void InitCurrentProductData();
        void InitCurrentProductSettings();
        void InitCurrentProductApplication();
    }
}
