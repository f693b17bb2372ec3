namespace AlnoRa
{
    /// <summary>
    /// 行情器内的固定页面地址
    /// </summary>
    public static class QuoteViewConstant
    {
        /// <summary>
        /// 新闻评论(F7)：24小时滚动新闻页
        /// </summary>
        public const string NewsComment = "EM://quoteloader?view=news24view";
    }
}
