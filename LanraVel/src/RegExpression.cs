namespace LanraVel
{
    /// <summary>
    /// 正则表达式集合
    /// </summary>
    public static class RegExpression
    {
        /// <summary>
        /// 模板分析
        /// </summary>
        public static readonly string TempletInterpret = @"
<gt:(\w+?)[^>]*>
  (?>
      <gt:\1[^>]*> (?<LEVEL>)
    | 
      </gt:\1[^>]*> (?<-LEVEL>)
    |
      (?! <gt:\1[^>]*> | </gt:\1[^>]*> ).
  )*
  (?(LEVEL)(?!))
</gt:\1[^>]*>
";
        /// <summary>
        /// 多表头
        /// </summary>
        public static readonly string MultiTableHead = @"\{(?<RowConfig>[^\{\}]*)\}";

        /// <summary>
        /// 不考虑转义后的内容.
        /// </summary>
        public static readonly string NotSpecialChar = "\\&(?!\\#)(?!amp\\;)(?!lt\\;)(?!gt\\;)(?!quot\\;)(?!nbsp\\;)";

        /// <summary>
        /// Html表达式
        /// </summary>
        public static readonly string HtmlExpress = @"<(\S*?)[^>]*>.*?</\1>|<.*? />";

        /// <summary>
        /// 头部与尾部的空格
        /// </summary>
        public static readonly string TrimSpaceFromHeadAndEnd = @"^\s*|\s*$";

        /// <summary>
        /// 邮件的正则表达式
        /// </summary>
        public static readonly string EmailExpress = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
        /// <summary>
        /// Url
        /// </summary>
        public static readonly string UrlExpress = @"[a-zA-z]+://[^\s]*";

        /// <summary>
        /// 查询字符
        /// </summary>
        public static readonly string RegexSEQuery = @"(?<=(\&|\?|^)({0})\=).*?(?=\&|$)";

        /// <summary>
        /// 字母开头，允许5-16字节，允许字母数字下划线
        /// </summary>
        public static readonly string AccountLeal = @"^[a-zA-Z][a-zA-Z0-9_]{4,15}$";

        /// <summary>
        /// 手机号
        /// </summary>
        public static readonly string MobilExpress = @"\d{3}-\d{8}|\d{4}-\d{7}";

        /// <summary>
        /// qq号
        /// </summary>
        public static readonly string QQExpress = @"：[1-9][0-9]{4,}";

        /// <summary>
        /// 邮政编码
        /// </summary>
        public static readonly string PostExpress = @"[1-9]\d{5}(?!\d)";

        /// <summary>
        /// 身份证
        /// </summary>
        public static readonly string PuidExpress = @"\d{18}|\d{15}";

        /// <summary>
        /// Ip地址
        /// </summary>
        public static readonly string IpExpress = @"\d+\.\d+\.\d+\.\d+";
    }
}
