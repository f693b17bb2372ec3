/*
 * Two implicit values; Indicator is 0 and the default.
 */
namespace ZalroVo.Model.Enum
{
    using System;

    public enum TreeIndicatorType
    {
        Indicator,
        Node
    }
}
