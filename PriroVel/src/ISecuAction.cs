namespace PriroVel
{
    /// <summary>
    /// TabControlRe的左右箭头请求切换页签时回调
    /// </summary>
    public interface ISecuAction
    {
        /// <summary>
        /// 切换到第index个页签
        /// </summary>
        void SelectTab(int index);
    }
}
