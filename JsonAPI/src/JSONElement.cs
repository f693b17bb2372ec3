using System;
using System.Collections.Generic;

namespace JsonAPI
{
    public class JSONElement
    {
        private string _key;
        private string _value;
        /// <summary>
        /// Nothing here sets the parent link when an element is added to another's ChildElements,
        /// so callers must keep both sides in step.
        /// </summary>
        private JSONElement _parentElement;
        /// <summary>
        /// Stored as a free string; no code here checks it against Array, Object or Value.
        /// </summary>
        private string _nodeType;
        private List<JSONElement> _childElements;

        /// <summary>
        /// 当前Key值
        /// </summary>
        public string Key
        {
            get { return _key;}
            set { _key=value;}
        }
        /// <summary>
        /// 当前Key的值
        /// </summary>
        public String Value
        {
            get{ return _value;}
            set {_value= value;}
        }
        /// <summary>
        /// 父节点
        /// </summary>
        public JSONElement ParentElement
        {
            get { return _parentElement;}
            set { _parentElement=value;}
        }
        /// <summary>
        /// 当前节点类型（Array|Object|Value）
        /// </summary>
        public String NodeType
        {
            get { return _nodeType;}
            set{ _nodeType=value;}
        }
        /// <summary>
        /// 当前节点深度
        /// </summary>
        public int Depth
        {
            // Returns the number of immediate children, not nesting depth: an element with three
            // direct children reports 3 however deep they go.
            get
            { 
                try
                {
                    return ChildElements.Count;
                }catch(Exception)
                {
                    // Reached when ChildElements has been set to null, so Count fails; any such
                    // error is rethrown as a plain Exception with this message.
                    throw new Exception("当前节点没有子节点。");
                }
            }
        }
        /// <summary>
        /// 子节点
        /// </summary>
        public List<JSONElement> ChildElements
        {
            get { return _childElements;}
            set { _childElements=value;}
        }
        /// <summary>
        /// 初始
        /// </summary>
        public JSONElement()
        {
                // Starting with an empty list makes Depth return 0 for a new element instead of
                // throwing.
                ChildElements = new List<JSONElement>();
        }
    }
}
