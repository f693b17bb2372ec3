/*
 * Lists the data type codes 0 through 16, one per primitive kind plus Stop. The values are
 * explicit, so renumbering a member changes every code that depends on it.
 */
using System;

namespace ZenraBex

{
    /// <summary>
    /// 数据类型枚举
    /// </summary>
    public enum DataType
    {
        Bool = 0,
        Byte = 1,
        ByteArray = 2,
        Char = 3,
        UshortDate = 4,
        DateTime = 5,
        Decimal = 6,
        Double = 7,
        Float = 8,
        Int = 9,
        Long = 10,
        Short = 11,
        String = 12,
        UInt = 13,
        ULong = 14,
        UShort = 15,

        /// <summary>
        /// 停用
        /// </summary>
        Stop=16,

    }
}
