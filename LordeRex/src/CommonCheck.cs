using System.Collections.Generic;
using LanraVel;

namespace LordeRex
{
    /// <summary>
    /// 参数的通用检查
    /// </summary>
    public class CommonCheck
    {
        /// <summary>
        /// 参数中的证券代码是否为ETF（按 SystemInit.DictETFType 中登记的ETF代码判断，代码不区分大小写）
        /// </summary>
        /// <param name="parameters">参数名 -&gt; 参数值，证券代码在 ParameterName.证券代码 下，可多个以逗号分隔</param>
        public static bool IsETFParameter(Dictionary<string, string> parameters)
        {
            string codes;
            if (SystemInit.DictETFType == null || parameters == null
                || !parameters.TryGetValue(ParameterName.证券代码.ToString(), out codes) || string.IsNullOrEmpty(codes))
            {
                return false;
            }
            foreach (string code in codes.Split(new[] { ',', '，', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                if (SystemInit.DictETFType.ContainsKey(code.Trim().ToUpperInvariant()))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
