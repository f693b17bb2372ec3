/*
 * Orders ParameterType objects by comparing their TYPENAME values, for use wherever an IComparer
 * of ParameterType is accepted, such as sorting a list.
 */
using System;
using System.Collections.Generic;
using LordeRex.Entity2;

namespace LordeRex
{
    /// <summary>
    /// 参数类型排序
    /// </summary>
    public class ParameterTypeCompare : System.Collections.Generic.IComparer<Entity2.ParameterType>
    {
        #region IComparer<ParameterType> 成员

        /// <summary>
        /// 按参数类型名称排序
        /// </summary>
        public int Compare(ParameterType x, ParameterType y)
        {
            return x.TYPENAME.CompareTo(y.TYPENAME);
        }

        #endregion
    }
}
