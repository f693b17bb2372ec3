namespace EmOfficeInterface.Command
{
    /// <summary>
    /// 全局设置管理命令(产品的业务程序集实现，由CommandFactory按类型名创建)
    /// </summary>
    public interface ICommand
    {
        /// <summary>
        /// 状态栏提示信息
        /// </summary>
        void UpdateStatusBar(string message);
    }
}
