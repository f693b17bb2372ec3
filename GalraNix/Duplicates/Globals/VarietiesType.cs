namespace GalraNix.Globals
{
    /// <summary>
    /// 品种类型
    /// </summary>
    public enum VarietiesType
    {
        /// <summary>
        /// A separate type from DataType even though the members match.
        /// </summary>
        Stock,
        Fund,
        Bonds
    }
}
