/*
 * Carries one result for a grid: a DataSet of tables, GridBindingHash entries naming each table
 * and its columns, the request id it answers, a GetAll flag and an integer FullMatched.
 * CustomIndexHandle builds one with a single table and a single hash, and reads GetAll to decide
 * whether to keep a batch.
 */
using System.Collections.Generic;
using System.Data;

namespace QuateMex.Entity
{
    /// <summary>
    /// 表格所需数据
    /// </summary>
    public class GridBindingData
    {
        /// <summary>
        /// 请求中所有指标哈希表的合集对象
        /// </summary>
        private List<GridBindingHash> _gridBindingHashList;

        /// <summary>
        /// 请求中所有指标哈希表的合集对象
        /// <remarks>绑定表格的数据对象</remarks>
        /// </summary>
        public List<GridBindingHash> GridBindingHashList
        {
            get { return _gridBindingHashList; }
            set { _gridBindingHashList = value; }
        }

        private DataSet _gridBindingDataSet;

        public DataSet GridBindingDataSet
        {
            get { return _gridBindingDataSet; }
            set { _gridBindingDataSet = value; }
        }

        private int requestID;

        public int RequestID
        {
            get { return requestID; }
            set { requestID = value; }
        }
        private bool getAll;

        public bool GetAll
        {
            get { return getAll; }
            set { getAll = value; }
        }
        private int fullMatched;

        public int FullMatched
        {
            get { return fullMatched; }
            set { fullMatched = value; }
        }
    }
}
