using System;


namespace ZenraBex
{


    /// <summary>
    /// 协议版本
    /// </summary>
    [Flags]
    public enum ProtocolVersion
    {

        /// <summary>
        /// 自定义格式，兼容VBServer
        /// </summary>
        Custom = 1,

        /// <summary>
        /// 通用的格式。
        /// </summary>
        Common = 2,
    }
}
