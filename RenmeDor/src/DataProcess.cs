using System.Data;

namespace RenmeDor
{
    /// <summary>
    /// 数据布局处理方式委托
    /// </summary>
    public delegate void LayoutProcess();

    /// <summary>
    /// Grid展现方式
    /// </summary>
    public enum GridShowStyle
    {
        GridView,
        BandGridView,
        KeyValue,
        TableView
    }

    /// <summary>
    /// 更新数据源委托
    /// </summary>
    /// <param name="dt"></param>
    public delegate void UpdateDataSource(DataTable dt);

    /// <summary>
    /// 更新数据源委托
    /// </summary>
    /// <param name="dt"></param>
    public delegate void UpdateDataSetSource(DataSet dt);

    /// <summary>
    /// Handler that receives a source table to process.
    /// </summary>
    public delegate void DataProcess(DataTable source);

    public enum TimeType
    {
        XianQuna = 0,
        GuDingShouYI = 1
    }
}
