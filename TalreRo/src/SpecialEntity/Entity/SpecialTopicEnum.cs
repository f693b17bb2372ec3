using System;

namespace TalreRo.SpecialEntity.Entity
{
    /// <summary>
    /// 专题统计数据来源归属。
    /// </summary>
    public enum SOURCEPROVIDER
    {
        /// <summary>
        /// Where statistics data comes from: the remote service, a whole table, a set of rows or a
        /// single row.
        /// </summary>
        REMOTE, TABLIE, ROWS, ROW
    }
    /// <summary>
    /// 专题统计视图类型。
    /// </summary>
    public enum TABTYPE
    {
        GRID, BANDGRID,CHART,TWOGRIDBOND
    }
    
    /// <summary>
    /// 专题统计值类型。
    /// </summary>
    public enum DATATYPE
    {
        STRING, NUMBERICAL, DATE
    }
    /// <summary>
    /// 专题统计分组类型。
    /// </summary>
    public enum GROUPTYPE
    {
        DEFAULT, GROUP, MAX, SUM, MIN,
        /// <summary>不分组 (the Excel statistics' name for DEFAULT)</summary>
        NoGroup = DEFAULT
    }
    /// <summary>
    /// 专题统计统计类型。
    /// </summary>
    public enum COMMANDS
    {
        DEFAULT, SUM, MAX, MIN
    }
    /// <summary>
    /// 专题统计筛选类型。
    /// </summary>
    [Serializable()]
    public enum FILTER
    {
        /// <summary>
        /// Comparison operators for filters; the order gives their underlying values, which matters
        /// because the enum is serializable.
        /// </summary>
        DEFAULT, DAYU, DENGYU, DAYUDENGYU, XIAOYU, XIAOYUDENGYU, BAOHANS, LIKE,OR,IN, NULL, UNKONW,
        /// <summary>the Excel statistics' name for DEFAULT (no own operator)</summary>
        Default = DEFAULT
    }
    /// <summary>
    /// 专题统计值域类型。
    /// </summary>
    public enum ValueType
    {
        STRING, INT, DOUBLE, ENUM, DATE, CUSTOM

    }

    public enum BrowseWay
    {
        /// <summary>
        /// DEFAULT is 0 and means no specific browse way was chosen.
        /// </summary>
        DEFAULT, FORMBROWSE, WEBBROWSE, OTHERBREWSE, TABPAGE
    }

    public enum ClientType
    {
        Client, Config, Office, SERVER,
        /// <summary>the Excel special statistics (SCEXECL); Server is SERVER under the Excel statistics' name</summary>
        SCEXECL, Server = SERVER
    }

    public enum MonthOrQuarter
    {
        DEFAULT, MONTH, QUARTER
    }

    public enum ReportDataType
    {
        /// <summary>
        /// Reporting period; Default (0) means no period was set.
        /// </summary>
        Default, Day, Week, Month, Quarter, Year
    }

}
namespace TalreRo.SpecialEntity.Interface
{
    /// <summary>
    /// 集合所要筛选的参数接口。
    /// </summary>
    public interface IBuildFilter
    {
        Entity.FilterMode[] GetFilterValues();
    }
    /// <summary>
    /// 接收统计模型参数。
    /// </summary>
    public interface  IRecFilterTable
    {
        /// <summary>
        /// 接收统计模型参数。
        /// </summary>
        void RecFilterTable(object objTable);
    }
}
namespace TalreRo.Controls
{
    /// <summary>
    /// 专题统计活动时间枚举类型。
    /// </summary>
    public enum DatePart
    {
        /// <summary>
        /// DEFAULT is 0; the other members are date granularities.
        /// </summary>
        DEFAULT,MONTH,YEAR,QUERTER,DAY
    }
}
