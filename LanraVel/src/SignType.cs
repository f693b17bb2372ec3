namespace LanraVel
{
    /// <summary>
    /// 参数比较符。Spellings of one operator share a value (EQ = Equal = Equals ...).
    /// </summary>
    public enum SignType
    {
        EQ = 0,
        Equal = 0,
        equal = 0,
        Equals = 0,
        NE = 1,
        NotEqual = 1,
        NotEquals = 1,
        GT = 2,
        GreaterThan = 2,
        GE = 3,
        GreaterThanOrEqual = 3,
        EqualOrGreaterThan = 3,
        LT = 4,
        LessThan = 4,
        LE = 5,
        LessThanOrEqual = 5,
        EqualOrLessThan = 5,
        In = 6,
        ED = 7,
        InternalDataParameter = 8,
        Isinput = 9,
    }
}
