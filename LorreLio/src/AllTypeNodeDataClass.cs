using System.Collections.Generic;

namespace LorreLio
{
    /// <summary>
    /// 类型树(新闻栏目、公告类型、研报类型)的一个节点
    /// </summary>
    public class AllTypeNodeDataClass
    {
        private string _id;
        private string _name;
        private List<AllTypeNodeDataClass> _nodeList;

        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 子节点；叶子为null
        /// </summary>
        public List<AllTypeNodeDataClass> nodeList
        {
            get { return _nodeList; }
            set { _nodeList = value; }
        }
    }

    /// <summary>
    /// getQueryList的应答：已保存的搜索条件(订阅)列表
    /// </summary>
    public class AllFavorteDataClassList
    {
        private List<AllFavorteDataClass> _records;

        public List<AllFavorteDataClass> records
        {
            get { return _records; }
            set { _records = value; }
        }
    }
}
