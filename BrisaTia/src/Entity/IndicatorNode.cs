/*
 * Models one node of a serializable tree of indicator items, holding the names and display
 * settings of the node together with a list of child nodes. Every property is a plain get/set over
 * a private field with no checks, so any value may be null and nothing in this class ties
 * PNodeName, NodeRef or ChildrenNodes to the actual tree. The only logic is GetDeepCopy, which
 * walks the children recursively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrisaTia.Utils;
using System.Data;

namespace BrisaTia.Entity
{
    [Serializable]
    public class IndicatorNode
    {
        private string nodeTagName;//节点标签，<IndicatorItem />

        public string NodeTagName
        {
            get { return nodeTagName; }
            set { nodeTagName = value; }
        }
        private string nodeName;

        public string NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }
        private string pNodeName;//父节点名称

        public string PNodeName
        {
            get { return pNodeName; }
            set { pNodeName = value; }
        }
        private string nodeShowName;//中文名称（但EE8中将从数据库中取出相应的中文）

        public string NodeShowName
        {
            get { return nodeShowName; }
            set { nodeShowName = value; }
        }
        private string nodeShowLevel;

        /// <summary>
        /// 公司节点级次，分为0,1,2,3 四级
        ///0:<Labels>
        ///1:<Label>
        ///2:<Items>
        ///3:<Item>
        /// </summary>
        public string NodeShowLevel
        {
            get { return nodeShowLevel; }
            set { nodeShowLevel = value; }
        }

        private string functionName;

        public string FunctionName
        {
            get { return functionName; }
            set { functionName = value; }
        }
        private string itemId;

        public string ItemId
        {
            get { return itemId; }
            set { itemId = value; }
        }

        private string divUnit;    //数值单位
        public string DivUnit
        {
            get { return divUnit; }
            set { divUnit = value; }
        }
        private bool isBold;  //是否为加粗

        public bool IsBold
        {
            get { return isBold; }
            set { isBold = value; }
        }


        private bool isCategory;//是否是类目项则本身不能选取数据

        public bool IsCategory
        {
            get { return isCategory; }
            set { isCategory = value; }
        }

        private string nodeRef;//节点引用 NodeRef，为NodeName的一级子节点

        public string NodeRef
        {
            get { return nodeRef; }
            set { nodeRef = value; }
        }

        private string xPath;

        /// <summary>
        /// Xml节点的Path路径（带下标），该值暂时可以为空
        /// 如：  Labels/Label[1]/Items/Item[1] 
        /// </summary>
        public string XPath
        {
            get { return xPath; }
            set { xPath = value; }
        }
        /// <summary>
        /// May be null and may hold null entries; GetDeepCopy keeps both as they are.
        /// </summary>
        private List<IndicatorNode> childrenNodes;
        public List<IndicatorNode> ChildrenNodes
        {
            get { return childrenNodes; }
            set { childrenNodes = value; }
        }
        /// <summary>
        /// MemberwiseClone copies the flags and shares the string values, which cannot change; only
        /// the child list is rebuilt, each child copied by this same method, so a root with two
        /// children, one of them holding a grandchild, yields four new nodes. The recursion has no
        /// visited check, so the tree must not contain a cycle.
        /// </summary>
        public IndicatorNode GetDeepCopy()
        {
            var copy = (IndicatorNode)MemberwiseClone();
            if (childrenNodes != null)
            {
                copy.childrenNodes = childrenNodes.Select(child => child == null ? null : child.GetDeepCopy()).ToList();
            }
            return copy;
        }
    }
}
