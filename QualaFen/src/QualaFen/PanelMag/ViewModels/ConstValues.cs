using CyriTo;

namespace QualaFen.PanelMag.ViewModels
{
    /// <summary>
    /// 模块共用的程序服务
    /// </summary>
    public static class ConstValues
    {
        public static readonly IApp App = ServiceHelper.GetService<IApp>();
    }
}
