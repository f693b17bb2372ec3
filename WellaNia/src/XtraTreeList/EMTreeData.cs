/*
 * Holds two tree data shapes: EMTreeData, a linked node with a name, a child list, a parent
 * reference and an untyped payload, and MetaTreeData, a flat item that names its parent only by a
 * string identifier. Nothing here converts between the two shapes or keeps Parent and Children
 * consistent with each other.
 */
using System.Collections.Generic;

namespace WellaNia.XtraTreeList
{
    /// <summary>
    ///返回的tree数据 - 成员类 
    /// </summary> 
    public class EMTreeData
    {
        private string _nodeName;

        /// <summary>
        /// 节点名字
        /// </summary>
        public string NodeName
        {
            get { return _nodeName; }
            set { _nodeName = value; }
        }

        /// <summary>
        /// Both constructors start this as an empty list, so it is non-null unless null is assigned
        /// through the setter.
        /// </summary>
        private List<EMTreeData> _children;

        /// <summary>
        /// 节点的子节点
        /// </summary>
        public List<EMTreeData> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        /// <summary>
        /// Adding a node to another node's Children does not set this, so both sides of the link
        /// are assigned separately; it is null after construction.
        /// </summary>
        private EMTreeData _parent;

        /// <summary>
        /// 节点的父节点
        /// </summary>
        public EMTreeData Parent
        {
            get { return _parent; }
            set { _parent = value; }
        }

        /// <summary>
        /// Holds any item object and stays null until set.
        /// </summary>
        private object _data;

        /// <summary>
        /// 保存项目数据
        /// </summary>
        public object Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// 无参构造函数
        /// </summary>
        public EMTreeData()
        {
            // Starts as an empty string here, while the other constructor stores nodeName as
            // given, null included.
            NodeName = string.Empty;
            this.Children = new List<EMTreeData>();
            this.Data = null;
            this.Parent = null;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="nodeName">节点名称</param>
        public EMTreeData(string nodeName)
        {
            NodeName = nodeName;
            this.Children = new List<EMTreeData>();
            this.Data = null;
            this.Parent = null;
        }
    }

    /// <summary>
    /// 带父标识的数据项
    /// </summary>
    public class MetaTreeData
    {
        private string _ID;

        /// <summary>
        /// ID
        /// </summary>
        public string ID
        {
            get { return _ID; }
            set { _ID = value; }
        }


        /// <summary>
        /// Refers to the parent by its ID string rather than by object reference.
        /// </summary>
        private string _PID;

        /// <summary>
        /// 父ID
        /// </summary>
        public string PID
        {
            get { return _PID; }
            set { _PID = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">标识</param>
        /// <param name="pID">父标识</param>
        public MetaTreeData(string id, string pID)
        {
            ID = id;
            PID = pID;
        }
    }
}
