using System.Data;

namespace TalreRo.SpecialEntity
{
    /// <summary>
    /// 专题统计统计模型参数。
    /// </summary>
    public interface IRecStaticticsParams
    {
        /// <summary>
        /// 接收统计模型参数。
        /// </summary>
        /// <param name="dataTable">统计模型数据源。</param>
        /// <param name="sourcenname">数据源模型标志。</param>
        /// <param name="staticticsname">数据模型参数分组优先级控制参数。</param>
        void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup);
    }

}
