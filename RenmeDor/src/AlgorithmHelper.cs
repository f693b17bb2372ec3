namespace RenmeDor
{
    public class AlgorithmHelper
    {
        public AlgorithmHelper()
        {
        }
    }
    /// <summary>
    /// 债券类型
    /// </summary>
    public enum CashBondType
    {
        /// <summary>
        /// 最优报价
        /// </summary>
        ZuiYouBaoJia,
        /// <summary>
        /// 闪电报价
        /// </summary>
        ShanBianBaoJia,
        /// <summary>
        /// 最新行情查询
        /// </summary>
        ZuiXinHangQing,
        /// <summary>
        /// 日内行情查询
        /// </summary>
        RiNeiHangQing,
        /// <summary>
        /// 历史报价查询
        /// </summary>
        LiShiBaoJia,
        /// <summary>
        /// 历史行情查询
        /// </summary>
        LiShHangQing,
        /// <summary>
        /// 历史日内行情查询
        /// </summary>
        LishiRiNeiHangQing,
        /// <summary>
        /// 中合分析(固息)
        /// </summary>
        ZhonghefenxiGuxizhai,
        /// <summary>
        /// 中合分析(浮息)
        /// </summary>
        ZhonghefenxiFuxizhai,
        /// <summary>
        /// 中合分析(含权)
        /// </summary>
        ZhonghefenxiHanQiQuanzhai,
        /// <summary>
        /// 持有收益
        /// </summary>
        Chiyoushouyi,
        /// <summary>
        /// 质押式回购
        /// </summary>
        Zhiyashihuigou,
        /// <summary>
        /// 买断式回购(单券种)
        /// </summary>
        Maiduanshihuigoudanquan,
        /// <summary>
        /// 买断式回购（多券种）
        /// </summary>
        Maiduanshihuigouduoquan,
        /// <summary>
        /// 拆借分析
        /// </summary>
        Chaijiefenxi
    };

    /// <summary>
    /// Values are set explicitly, so renumbering them changes any stored or compared integers.
    /// </summary>
    public enum ControlType
    {
        LendingQuotations = 0,
        PledgedRepo = 1,
        OutrightRepo = 2,
        LendingQuotationsInDay = 3,
        PledgedRepoHistoryInDay = 4,
        OutrightRepoHistoryInDay = 5,
        LendingRiNei = 6,
        PledgedRiNei = 7,
        OutrightRiNei = 8
    }

    /// <summary>
    /// 固息债定价分析使用indexTypes
    /// </summary>
    public enum FixedIncomeType
    {
        LishiBaoJiaChaXun = 0,
        lishiChengJiaoChaXun = 1,
    }
}
