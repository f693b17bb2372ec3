using System;

namespace TalreRo.SpecialEntity.Attribute
{
    /// <summary>
    /// 客户端类型: marks a layout property as used by the client and/or by the layout configurator.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class ClientTypeAttribute : System.Attribute
    {
        public ClientTypeAttribute(bool isClient)
            : this(isClient, false)
        {
        }

        public ClientTypeAttribute(bool isClient, bool isConfig)
        {
            IsClient = isClient;
            IsConfig = isConfig;
        }

        public bool IsClient { get; private set; }
        public bool IsConfig { get; private set; }
    }
}
