/*
 * Serializable holder for one sector search match: the code compared, where the match starts, how
 * long it is, and the matched value and id. The string fields default to empty rather than null.
 */
using System;

namespace TorroVan.Data
{
    /// <summary>
    /// 板块搜索的结果类
    /// </summary>
    [Serializable]
    public class MatchResultData
    {
        public MatchResultData()
        { }

        /// <summary>
        /// 比较的编码
        /// </summary>
        private string _compareCode = "";
        /// <summary>
        /// 比较的编码
        /// </summary>
        public string CompareCode
        {
            get { return _compareCode; }
            set { _compareCode = value; }
        }
        /// <summary>
        /// 匹配的开始位置
        /// </summary>
        private int _matchStartPostion = int.MaxValue;
        /// <summary>
        /// 匹配的开始位置
        /// </summary>
        public int MatchStartPostion
        {
            get { return _matchStartPostion; }
            set { _matchStartPostion = value; }
        }
        /// <summary>
        /// 匹配的长度
        /// </summary>
        private int _matchFiledValueLength = int.MaxValue;
        /// <summary>
        /// 匹配的长度
        /// </summary>
        public int MatchFiledValueLength
        {
            get { return _matchFiledValueLength; }
            set { _matchFiledValueLength = value; }
        }
        private string _value = "";
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private string _id = "";
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
    }
}
