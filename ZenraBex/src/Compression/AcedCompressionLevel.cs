namespace ZenraBex.Compression
{

    /// <summary>
    /// 压缩级别
    /// </summary>
    public enum AcedCompressionLevel
    {
        /// <summary>
        /// 不压缩
        /// </summary>
        Store,

        /// <summary>
        /// 最快
        /// </summary>
        Fastest,

        /// <summary>
        /// 快速
        /// </summary>
        Fast,

        /// <summary>
        /// 正常压缩
        /// </summary>
        Normal,

        /// <summary>
        /// 最大压缩
        /// </summary>
        Maximum
    }
}
