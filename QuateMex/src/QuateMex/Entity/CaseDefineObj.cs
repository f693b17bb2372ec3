/*
 * Plain data holder for a case domain: an id, a name, the IndexListRecord conditions and an
 * expression string, with no behaviour of its own.
 */
using System.Collections.Generic;

namespace QuateMex.Entity
{
    /// <summary>
    /// 情形域实体
    /// </summary>
    public class CaseDefineObj
    {
        /// <summary>
        /// 情形域编号
        /// </summary>
        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 情形域名
        /// </summary>
        private string _caseName;

        public string CaseName
        {
            get { return _caseName; }
            set { _caseName = value; }
        }

        /// <summary>
        /// 条件典据
        /// </summary>
        private List<IndexListRecord> _lstRecords;

        /// <summary>
        /// The list starts as null, so callers must assign one before adding records.
        /// </summary>
        public List<IndexListRecord> LstRecords
        {
            get { return _lstRecords; }
            set { _lstRecords = value; }
        }

        /// <summary>
        /// 表达式
        /// </summary>
        public string Express;
    }
}
