using System.ComponentModel;

namespace GalraNix.Globals
{
    /// <summary>
    /// The Description text is shown to users. Quote is shown as 常用数据 and not as 行情.
    /// </summary>
    public enum RetrievalCategory
    {
        /// <summary>
        /// 宏
        /// </summary>
        [Description("宏命令")]
        Command,
        /// <summary>
        /// 函数
        /// </summary>
        [Description("函数")]
        NormalFunction,
        /// <summary>
        /// 财务函数
        /// </summary>
        [Description("财务函数")]
        FinanceFunction,
        /// <summary>
        /// 专题
        /// </summary>
        [Description("专题")]
        Topic,
        /// <summary>
        /// 数据
        /// </summary>
        [Description("数据")]
        Data,
        /// <summary>
        /// 行情
        /// </summary>
        [Description("常用数据")]
        Quote,
        /// <summary>
        /// 模板数据
        /// </summary>
        [Description("模板")]
        Template
    }

}
