using ZalroVo.Model.Enum;

namespace ZalroVo.Entity
{
    /// <summary>
    /// 指标搜索实体类
    /// </summary>
    public class FindIndicator
    {
        /// <summary>
        /// 搜索关键词,支持通配符*
        /// </summary>
        public string content;
        /// <summary>
        /// 排除关键词,支持通配符*
        /// </summary>
        public string excludeContent=string.Empty;
        /// <summary>
        /// 指标类型,即数据源
        /// </summary>
        public string dataSource=string.Empty;
        /// <summary>
        /// 按指标属性来搜索
        /// </summary>
        public FindContentFlag findContentFlag = FindContentFlag.All;
        /// <summary>
        /// 搜索的范围
        /// </summary>
        public MacroDataType findRange;
        /// <summary>
        /// 搜索选项标识
        /// </summary>
        public FindOptionFlag findOptionFlag;
    }
}
