/*
 * Three implicit values; Partition is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum UpFrequencyAction
    {
        Partition,
        Copy,
        Increase
    }
}
