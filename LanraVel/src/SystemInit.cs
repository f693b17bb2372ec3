using System.Collections.Generic;

namespace LanraVel
{
    /// <summary>
    /// 程序启动时加载的公共数据
    /// </summary>
    public static class SystemInit
    {
        /// <summary>
        /// ETF代码(大写) -&gt; ETF类型；未加载时为null
        /// </summary>
        public static Dictionary<string, string> DictETFType;
    }
}
