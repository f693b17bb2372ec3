namespace ZenraBex
{
    /// <summary>
    /// 压缩类型
    /// </summary>
    public enum CompressType
    {
        /// <summary>
        /// 未压缩
        /// </summary>
        None = 0,

        /// <summary>
        /// 正常gzip压缩
        /// </summary>
        UnDecompressGzip = 1,

        /// <summary>
        /// .net代码Gzip压缩
        /// </summary>
        Gzip = 2,

        /// <summary>
        /// Deflate压缩
        /// </summary>
        Deflate = 3,
        /// <summary>
        /// SevenZip压缩
        /// </summary>
        SevenZip = 4,
        /// <summary>
        /// Aced压缩
        /// </summary>
        Aced = 5,

    }
}
