namespace LanraVel
{
    /// <summary>
    /// 剔除杠杆类型
    /// </summary>
    public enum EliminateLeverType
    {
        NotAdjust,
        All,
        ByBookVal,
        ByMarVal,
        Cust,
    }
}
