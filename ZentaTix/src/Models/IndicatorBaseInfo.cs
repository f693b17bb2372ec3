namespace ZentaTix.Models
{
    /// <summary>
    /// 指标基本信息：数据列名(Value)与显示名称(Caption)
    /// </summary>
    public class IndicatorBaseInfo
    {
        public IndicatorBaseInfo(string value, string caption)
        {
            Value = value;
            Caption = caption;
        }

        /// <summary>
        /// 数据列名
        /// </summary>
        public string Value { get; private set; }

        /// <summary>
        /// 显示名称
        /// </summary>
        public string Caption { get; private set; }
    }
}
