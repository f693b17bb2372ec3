/*
 * Fetches the latest dynamic information for a batch of varieties, making one data-source lookup
 * per item and keeping the input order in the returned array.
 */
using System.Collections.Generic;
using System.Linq;

using LanraVel;

using QualaFen.Utility;

using RenviLin;

namespace QualaFen.Models
{
    /// <summary>
    /// 品种更新帮助类，该类的实例存放在黑白名单相应的扩展属性中，是黑白名单的策略，
    /// 以及必要的计算方法，以及实例缓存
    /// </summary>
    public sealed class VarietyUpdateHelper
    {

        /// <summary>
        /// 告诉数据模块应该获取的品种信息
        /// 要求提供代码小于 200 行
        /// </summary>
        /// <param name="VarietiesCodes">品种代码数组</param>
        /// <returns>指定了动态属性的品种数组</returns>
        public static VarietyDynamicInfo[] UpdateVarieties(string[] VarietiesCodes)
        {
            // The list is sized to the input; a zero-length array gives an empty result, and a
            // null array throws here.
            int lenVariety = VarietiesCodes.Length;
            List<VarietyDynamicInfo> resVar = new List<VarietyDynamicInfo>(lenVariety);
            //从数据源取数据, 全部是最新的
            for (int i = 0; i < lenVariety; i++)
            {
                VarietyDynamicInfo var = DataRetriverHelper.GetLatestVarietyDynamicInfoByCode(VarietiesCodes[i]);
                // Whatever the lookup returns, including null, is added, so the result has one
                // entry per input at the same position.
                resVar.Add(var);
            }
            return resVar.ToArray();

        }

        public static VarietyDynamicInfo[] UpdateVarieties(Variety[] VarietiesCodes)
        {
            int lenVariety = VarietiesCodes.Length;
            List<VarietyDynamicInfo> resVar = new List<VarietyDynamicInfo>(lenVariety);
            //从数据源取数据, 全部是最新的
            for (int i = 0; i < lenVariety; i++)
            {
                // Same per-item lookup as the string overload, but each Variety object is passed
                // directly instead of a code.
                VarietyDynamicInfo var = DataRetriverHelper.GetLatestVarietyDynamicInfoByCode(VarietiesCodes[i]);
                resVar.Add(var);
            }
            return resVar.ToArray();

        }

        /// <summary>
        /// 判断品种是否应该被纳入指标计算
        /// 语句不超过 100 行
        /// </summary>
        /// <param name="varietyCode">品种代码</param>
        /// <param name="IndexCode">指标代码</param>
        /// <returns>品种是否应该被纳入指标计算</returns>
        public bool JudgeVarietyNeedBringIn(string varietyCode, string IndexCode)
        {
            return true;
        }
    }

}
