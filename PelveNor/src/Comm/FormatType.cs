namespace LanraVel
{
    /// <summary>
    /// 指标的显示格式(指标 ShowFormat 中的 JSON：Type 为格式类别如 N2/D1，Value 为格式串)。
    /// 调用方以 LanraVel.FormatType 称呼它，LanraVel 中没有，写在这里。
    /// </summary>
    public class FormatType
    {
        public string Type { get; set; }

        public string Value { get; set; }
    }
}
