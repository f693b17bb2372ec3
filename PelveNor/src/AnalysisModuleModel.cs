using QuateMex.Util;

namespace PelveNor
{
    /// <summary>
    /// 分析模板(数据浏览器模板)：名称、模板文件名、数据文件、指标类别
    /// </summary>
    public class AnalysisModuleModel
    {
        /// <summary>
        /// 模板名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 模板文件(相对 AnalysisModule 目录)
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 数据文件
        /// </summary>
        public string DataPath { get; set; }

        /// <summary>
        /// 指标类别
        /// </summary>
        public EnumIndicatorCategory IndicatorType { get; set; }
    }
}
