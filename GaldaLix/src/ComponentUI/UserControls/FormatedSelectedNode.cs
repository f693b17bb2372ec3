/*
 * Holds one selected entry for the indicator tree, either a checked leaf category or an indicator
 * attached beneath it. Each entry carries its display data, its depth, a breadcrumb and a list of
 * child entries. IndexTreeList builds these entries from checked tree nodes and from
 * IndicatorUtility data. It reads them back to collect data sources and fields.
 */
namespace GaldaLix.ComponentUI.UserControls
{
    using System.Collections.Generic;

    public class FormatedSelectedNode
    {
        /// <summary>
        /// The key is the display name, indented by three spaces per tree level for tree leaves and
        /// not indented for indicators. The value is "DataSource,FieldName", which
        /// ExtractDataSourceAndFields splits on the comma.
        /// </summary>
        private KeyValuePair<string, string> _index;
        /// <summary>
        /// This is the tree depth of the node; indicators get their category's level plus one.
        /// </summary>
        private int _level;
        private string breadcrumb;
        private string nodeCode;
        private string nodeName;
        private string nodeType;

        private string dataUnit;
        private string dataType;

        /// <summary>
        /// IndexTreeList sets this to an empty list when an entry is created and replaces it when
        /// indicators are filled in, so it is not left null there.
        /// </summary>
        private List<FormatedSelectedNode> childrenNodes;

        public KeyValuePair<string, string> index
        {
            get { return _index; }
            set { _index = value; }
        }

        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        public string Breadcrumb
        {
            get { return this.breadcrumb; }
            set { this.breadcrumb = value; }
        }

        public string NodeCode
        {
            get { return nodeCode; }
            set { nodeCode = value; }
        }

        public string NodeName
        {
            get { return nodeName; }
            set { nodeName = value; }
        }

        public string NodeType
        {
            get { return nodeType; }
            set { nodeType = value; }
        }

        public string DataUnit
        {
            get { return dataUnit; }
            set { dataUnit = value; }
        }

        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public List<FormatedSelectedNode> ChildrenNodes
        {
            get { return childrenNodes; }
            set { childrenNodes = value; }
        }
    }
}
