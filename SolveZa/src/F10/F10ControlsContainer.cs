using SolveZa.Base;

namespace SolveZa.F10
{
    /// <summary>
    /// 个股页的 F10 页签：F10 文本（F10Container）放进个股页时，切入取当前页签的内容，切出时退订
    /// </summary>
    public class F10ControlsContainer : F10Container
    {
        /// <summary>切到 F10 页签时取当前代码的内容</summary>
        public void SetContent()
        {
            RequestData();
            InvalidateRegion(this);
        }

        /// <summary>切离 F10 页签</summary>
        public void Remove()
        {
            CancelSubscribeData();
        }
    }
}
