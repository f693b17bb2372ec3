/*
 * Holds the filter expressions given at construction; the Filters property reads and replaces that
 * same list reference, so the caller and this object share one list.
 */
using System.Collections.Generic;
using LanraVel;

namespace ZalroVo.Entity
{
    /// <summary>
    ///搜索条件
    /// </summary>
    public class SearchConditions
    {
        /// <summary>
        /// 搜索条件表达式集
        /// </summary>
        private List<Expression> filters;

        public SearchConditions(List<Expression> filters)
        {
            this.Filters = filters;
        }
        /// <summary>
        /// 筛选器
        /// </summary>
        public List<Expression> Filters
        {
            get { return filters; }
            set { filters = value; }
        }
    }

   
}
