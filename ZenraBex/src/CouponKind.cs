using System.ComponentModel;

namespace ZenraBex
{
    /// <summary>
    /// CouponKind 债券类型
    /// </summary>
    public enum CouponKind
    {
        /// <summary>
        /// 固息债
        /// </summary>
        [Description("固息债")]
        Fixed = 0,

        /// <summary>
        /// 浮息债
        /// </summary>
        [Description("浮息债")]
        Float = 1,

        /// <summary>
        /// 含权债
        /// </summary>
        [Description("固息含权债")]
        FixedExercise = 2,

        /// <summary>
        /// 含权债
        /// </summary>
        [Description("浮息含权债")]
        FloatExercise = 3,

        /// <summary>
        /// 含权债
        /// </summary>
        [Description("含期权债")]
        Exercise = 4,
    }
}
