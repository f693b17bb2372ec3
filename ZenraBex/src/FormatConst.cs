namespace ZenraBex
{

    /// <summary>
    /// 所有的日期格式,系统约定使用这些模式
    /// </summary>
    public static class FormatConst
    {
        /// <summary>
        /// 年月日+时分秒
        /// </summary>
        public const string DateyyMMddHHmmss = "yyMMddHHmmss";

        /// <summary>
        /// 表示2000-01-01
        /// </summary>
        public const string DateFormatyyyy_MM_dd = "yyyy-MM-dd";

        /// <summary>
        /// 表示20000101
        /// </summary>
        public const string DateFormatyyyyMMdd = "yyyyMMdd";

        /// <summary>
        /// 表示200001
        /// </summary>
        public const string DateFormatyyyyMM = "yyyyMM";

        /// <summary>
        /// 表示2000-01
        /// </summary>
        public const string DateFormatyyyy_MM = "yyyy-MM";

        /// <summary>
        /// 表示'0101
        /// </summary>
        public const string DateFormatyyyy_MMdd = "MMdd";

        /// <summary>
        /// 表示2000
        /// </summary>
        public const string DateFormatyyyy = "yyyy";

        /// <summary>
        /// 表示01
        /// </summary>
        public const string DateFormatMM = "MM";

        /// <summary>
        /// 表示01
        /// </summary>
        public const string DateFormatdd = "dd";

        /// <summary>
        /// 表示23:59
        /// </summary>
        public const string DateFormatHHmm = "HH:mm";

        /// <summary>
        /// 表示23:59:40
        /// </summary>
        public const string DateFormatHHmmss = "HH:mm:ss";

        /// <summary>
        /// 表示201212122359
        /// </summary>
        public const string DateFormatyyyyMMddhhmm = "yyyyMMddHHmm";

        /// <summary>
        /// 表示18:15:04.123
        /// </summary>
        public const string DateFormatHHmmssfff = "HH:mm:ss.fff";
    }

}
