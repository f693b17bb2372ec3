/*
 * Flags: All is 3, the union of CaseSensitive and FullText.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    [Flags]
    public enum FindOptionFlag
    {
        All = 3,
        CaseSensitive = 1,
        FullText = 2,
        None = 0
    }
}
