/*
 * Enumerates the kinds of source that chart data can come from, and the chart elements a report
 * style dropdown can offer, of which only X_Axis is declared.
 */
using DevExpress.XtraCharts;

using TalreRo.SpecialEntity.Interface;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;

namespace TalreRo.SpecialEntity.ChartEntity
{
    public enum DataSourceType
    {
        Xml, DataTable, DataSet, DataBase, MemeryVariable, MemeryObject
    }
}

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 报表样式参数下拉值类型的枚举类型。
    /// </summary>
    public enum ChartElement
    {
        X_Axis
    }

    
}
