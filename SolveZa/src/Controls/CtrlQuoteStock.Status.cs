namespace SolveZa.Controls
{
    /// <summary>
    /// 个股页面板的展开状态，分割条和各容器(QuoteControlBase)也用
    /// </summary>
    public partial class CtrlQuoteStock
    {
        #region enum

        public enum BuySellPanleStatus
        {
            Full,
            Half,
            Hide
        }

        public enum InfoBottomStatus
        {
            Show,
            Hide
        }

        #endregion
    }
}
