/*
 * Class that only declares the parameterless SaveIndexEvent delegate type.
 */
namespace QuateMex.Events
{
    public class CommEvents
    {
        #region ToolBarIndex事件

        /// <summary>
        /// 首页插入指标对应的委托
        /// </summary>
        public delegate void SaveIndexEvent();
        #endregion
    }
}
