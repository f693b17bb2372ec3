using System.Drawing.Drawing2D;
using System.Xml.Serialization;
using DevExpress.XtraCharts;

namespace TalreRo.SpecialEntity.ChartEntity
{
    // 图形基本定义
    internal class EMChart_Chart
    {
    }
}
