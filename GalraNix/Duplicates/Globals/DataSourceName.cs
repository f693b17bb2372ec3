namespace GalraNix.Globals
{
    /// <summary>
    /// Index_All is 0 and the rest count up from it, so inserting a member shifts every later
    /// value.
    /// </summary>
    public enum DataSourceName
    {
        Index_All=0,
        /// <summary>
        /// 大盘指数类型
        /// </summary>
        StockIndexType,
        /// <summary>
        /// 基金指数类型
        /// </summary>
        FundIndexType,
        /// <summary>
        /// 债券指数类型
        /// </summary>
        NotesIndexType,
        /// <summary>
        /// 大盘指数
        /// </summary>
        StockIndex,
        /// <summary>
        /// 基金指数
        /// </summary>
        FundIndex,
        /// <summary>
        /// 债券指数
        /// </summary>
        NotesIndex,

        /// <summary>
        /// 频度
        /// </summary>
        UnitList,
        /// <summary>
        /// 板块指数
        /// </summary>
        StockSector,
        /// <summary>
        /// FundSector and NotesSector have no description, but their place in the order still fixes
        /// their values.
        /// </summary>
        FundSector,
        NotesSector,
        /// <summary>
        /// 键盘精灵
        /// </summary>
        KeyboardElves
    }
}
