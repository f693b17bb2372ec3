/*
 * Holds three constant Chinese labels for choices about an indicator parameter.
 */
namespace QuateMex.Unit
{
    class ConstValue
    {
        public const string SETASCONST = "设置为常量";
        public const string SETNEWPARA = "设置为新指标参数";
        public const string MERGETONEWPARA = "合并至新指标参数";
    }
}
