namespace ZenraBex
{
    /// <summary>
    /// 数据格式类型
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// 二进制Bt表
        /// </summary>
        Binary = 0,

        /// <summary>
        /// 函数
        /// </summary>
        Function = 1,

        /// <summary>
        /// 报表 Table
        /// </summary>
        Report = 2,

        /// <summary>
        /// 报表集合
        /// </summary>
        Reports = 3,

        /// <summary>
        /// Text数据，配置通过Text，如Xml文件通过Text传进来，通过TextWriter，TextReader来处理。
        /// </summary>
        Text = 7,

        /// <summary>
        /// 文件文件文件的通讯
        /// </summary>
        File = 8,

        /// <summary>
        /// 压缩包
        /// </summary>
        Zip = 9,
    }
}
