namespace ZalroVo.Model.Enum
{
    using System;

    /// <summary>
    /// Values are implicit from 0, so AroundAverage is 2.
    /// </summary>
    public enum MakeUpSourceType
    {
        Previose,
        Next,
        AroundAverage,
        // no source: the zone is left empty
        None = -1
    }
}
