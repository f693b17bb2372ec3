namespace PelveNor.Utils
{
    /// <summary>
    /// 指标值的数据类型编码(与指标定义的类型编码一致：0 数值，3 整数)
    /// </summary>
    public enum DataTypeCode
    {
        DECIMAL = 0,
        INTEGER = 3
    }
}
