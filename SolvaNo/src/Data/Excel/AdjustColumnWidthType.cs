namespace SolvaNo.Data.Excel {
    /// <summary>
    /// Explicit values start at 1, so the default zero is not a defined member.
    /// </summary>
    public enum AdjustColumnWidthType {
        /// <summary>
        /// 只与标题相关
        /// </summary>
        TITLE = 1,
        /// <summary>
        /// 只与内容相关
        /// </summary>
        CONTENT = 2
    }
}
