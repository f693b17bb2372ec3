/*
 * Gives AnalysisMainControl its tab thread helper and defines IndicatorItem2. IndicatorItem2 keeps
 * an indicator's ID and parameter string, so a query item can be checked against the items already
 * listed before it is added again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using CyriTo;
using DraviNix;
using QuateMex.DataService;
using QuateMex.Util;
using PelveNor.StartService;
using WellaNia;
using PriroVel;
using TorroVan.BlockTreeList;
using PelveNor.BaseControl;

/// <summary>
/// 横滚列相关联的所有函数
/// </summary>
namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl
    {
        private TabThreadHelper tabThreadHelper = new TabThreadHelper();
    }

    /// <summary>
    /// 一个指标内容,用于判断指标是否需要重新查询了
    /// </summary>
    class IndicatorItem2
    {
        /// <summary>
        /// 检查该指标是否查询过了
        /// </summary>
        static HashSet<QuateMex.DataService.IndicatorItem> check = new HashSet<QuateMex.DataService.IndicatorItem>();
        /// <summary>
        /// 指标编号
        /// </summary>
        string indexID;
        /// <summary>
        /// 指标参数值
        /// </summary>
        string parString;

        public IndicatorItem2(QuateMex.DataService.IndicatorItem indItem)
        {
            indexID = indItem.IndexID;
            parString = indItem.ParString;
        }

        #region 如果list里有过就返回真，否则返回假。目的是看看是否需要重新添加进去
        /// <summary>
        /// Returns false when ParKeys is null or empty. Otherwise it walks the even positions of
        /// ParKeys, skips keys containing "Location", and returns true if any list entry has the
        /// same indexID and parString. The match does not depend on which key is being checked. For
        /// ParKeys ["Location", "a", "Date", "b"], position 0 is skipped and position 2 decides. If
        /// every even key contains "Location", the result is false.
        /// </summary>
        public static bool ExistsAndRepeat(QuateMex.DataService.IndicatorItem item, List<IndicatorItem2> list)
        {
            string indexID;
            string parString;
            indexID = item.IndexID;
            parString = item.ParString;
            if (item.ParKeys == null || item.ParKeys.Length == 0)
                return false;
            //看清了，这里是i+=2
            for (int i = 0; i < item.ParKeys.Length; i += 2)
            {
                if (item.ParKeys[i].IndexOf("Location") != -1)
                    continue;
                // 查询是否有重复的，只有找不到时，再继续循环，找到以后就返回真，表示已经有了，不需要重新添加了
                foreach (IndicatorItem2 lis2 in list)
                {
                    if (lis2.indexID == indexID
                        && lis2.parString == parString)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
