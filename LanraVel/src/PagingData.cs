using System;
using System.Data;

namespace LanraVel
{
    /// <summary>
    /// 分页查询结果: one result table with the page it is (PageIndex is 1-based).
    /// </summary>
    [Serializable]
    public class PagingData
    {
        private DataTable _resultData;
        public DataTable ResultData
        {
            get { return _resultData; }
            set { _resultData = value; }
        }

        private int _total;
        /// <summary>
        /// 数据集总记录数 (all pages)
        /// </summary>
        public int Total
        {
            get { return _total; }
            set { _total = value; }
        }

        private int _pageIndex;
        public int PageIndex
        {
            get { return _pageIndex; }
            set { _pageIndex = value; }
        }

        private int _pageSize;
        public int PageSize
        {
            get { return _pageSize; }
            set { _pageSize = value; }
        }
    }
}
