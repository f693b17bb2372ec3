namespace EvvaTra
{
    public static class ConstValues
    {
        /// <summary>
        /// 对比表每行开头的标识列：行业、企业规模、值类型
        /// </summary>
        public static readonly string[] IdentifyColumns = new string[] { "STR_INDUSTRYCODE", "STR_INDUSTRYNAME", "STR_SCALECODE", "STR_SCALE", "DEC_VALUETYPECODE", "STR_VALUETYPE" };
    }
}
