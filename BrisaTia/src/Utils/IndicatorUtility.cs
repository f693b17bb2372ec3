/*
 * Builds flat indicator and category lists from two XML sources and keeps them in the global
 * DomainCache. GetAllIndicatores and GetAllCategories each read an XML resource embedded in this
 * assembly and turn every child of Root into an IndicatorInfo. Each list is cached under its own
 * key. The parameterless GetAllEntity reads the financial-report configuration file. It walks that
 * file recursively, parent before children, into IndicatorNode entries, starting with the root
 * element itself, and caches the result. GetAllEmIndicators and GetAllEmCategories split that
 * cached list by whether the element name is "item".
 */
using System;
using System.Collections.Generic;
using LanraVel;
using System.Data;
using System.Xml;
using System.IO;
using GalraNix.Helper;
using BrisaTia.Entity;
using System.Reflection;
using GalraNix;
using GalraNix.Const;
using GalraNix.Entity;
using Globals = GalraNix.Globals;

namespace BrisaTia.Utils
{
    /// <summary>
    /// 指标工具类
    /// </summary>
    public class IndicatorUtility
    {
        /// <summary>
        /// 获取所有指标
        /// </summary>
        /// <returns></returns>
        public static List<IndicatorInfo> GetAllIndicatores()
        {
            List<IndicatorInfo> allIndicator;
            object data = Globals.DomainCache.GetData("IndicatorInfoData");
            if (data != null)
            {
                allIndicator = data as List<IndicatorInfo>;
            }
            else
            {
                // On a cache miss the resource is parsed again and stored with a lifetime argument
                // of 3000; the categories method follows the same pattern under its own key.
                allIndicator = GetAllEntity("BrisaTia.XMLConfig.IndicatorInfoData.xml");
                Globals.DomainCache.SetData("IndicatorInfoData", allIndicator, 3000);
            }
            return allIndicator;
        }

        /// <summary>
        /// 获取所有指标分类
        /// </summary>
        /// <returns></returns>
        public static List<IndicatorInfo> GetAllCategories()
        {
            List<IndicatorInfo> allIndicator;
            object data = Globals.DomainCache.GetData("IndicatorCategoryInfoData");
            if (data != null)
            {
                allIndicator = data as List<IndicatorInfo>;
            }
            else
            {
                allIndicator = GetAllEntity("BrisaTia.XMLConfig.IndicatorCategoryInfoData.xml");
                Globals.DomainCache.SetData("IndicatorCategoryInfoData", allIndicator, 3000);
            }
            return allIndicator;
        }

        /// <summary>
        /// IndicatorInfoData指标分类节点
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>List{IndicatorInfo}.</returns>
        private static List<IndicatorInfo> GetAllEntity(string filePath)
        {
            List<IndicatorInfo> allIndicator = new List<IndicatorInfo>();
            XmlDocument xmlDoc = new XmlDocument();
            string resourceUri = filePath;
            // The name must equal the manifest resource name exactly. Otherwise
            // GetManifestResourceStream returns null, and the load throws with no catch in this
            // method.
            Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceUri);
            xmlDoc.Load(stream);

            if (xmlDoc != null)
            {
                foreach (XmlNode perfRow in xmlDoc.SelectSingleNode("Root").ChildNodes)
                {
                    IndicatorInfo ent = new IndicatorInfo();
                    // ID, NodeCode, NodeName, NodeType and PCode must be present in every row, or
                    // the InnerText read throws. The four fields after them are optional and
                    // default to empty strings.
                    ent.ID = perfRow.SelectSingleNode("ID").InnerText;
                    ent.NodeCode = perfRow.SelectSingleNode("NodeCode").InnerText;
                    ent.NodeName = perfRow.SelectSingleNode("NodeName").InnerText;
                    ent.NodeType = perfRow.SelectSingleNode("NodeType").InnerText;
                    ent.PCode = perfRow.SelectSingleNode("PCode").InnerText;
                    ent.DataSource = perfRow.SelectSingleNode("DataSource") != null ? perfRow.SelectSingleNode("DataSource").InnerText : string.Empty;
                    ent.FieldName = perfRow.SelectSingleNode("FieldName") != null ? perfRow.SelectSingleNode("FieldName").InnerText : string.Empty;
                    ent.DataType = perfRow.SelectSingleNode("DataType") != null ? perfRow.SelectSingleNode("DataType").InnerText : string.Empty;
                    ent.DataUnit = perfRow.SelectSingleNode("DataUnit") != null ? perfRow.SelectSingleNode("DataUnit").InnerText : string.Empty;
                    allIndicator.Add(ent);
                }
            }
            return allIndicator;
        }

        #region 特殊处理

        /// <summary>
        /// Gets all entity.
        /// </summary>
        /// <returns>List{IndicatorNode}.</returns>
        private static List<IndicatorNode> GetAllEntity()
        {
            // Starting from an empty list means a failure returns whatever was collected before
            // the exception. That partial list is not cached, so the next call reads the file
            // again.
            List<IndicatorNode> allIndicator = new List<IndicatorNode>();

            try
            {
                object data = Globals.DomainCache.GetData("EmIndicatorInfoData");
                if (data != null)
                {
                    allIndicator = data as List<IndicatorNode>;
                }
                else
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    string path = RuntimeHelper.MapRootPath(ConstPath.FinancialReportItemConfigXmlPath);
                    xmlDoc.Load(path);

                    GetAllEmIndicators(allIndicator, xmlDoc.SelectSingleNode("EMFinReport"));

                    // The list is cached only after the whole tree has been walked, with a
                    // lifetime argument of 10000.
                    Globals.DomainCache.SetData("EmIndicatorInfoData", allIndicator, 10000);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }

            return allIndicator;
        }

        /// <summary>
        /// Gets all em indicatores.
        /// </summary>
        /// <returns>List{IndicatorNode}.</returns>
        public static List<IndicatorNode> GetAllEmIndicators()
        {
            // The comparison is case-sensitive on the XML element name. FindAll returns a new list
            // on each call, built from the cached one.
            return GetAllEntity().FindAll(indicator => { return indicator.NodeTagName.Equals("item"); });
        }

        /// <summary>
        /// Gets all em categories.
        /// </summary>
        /// <returns>List{IndicatorNode}.</returns>
        public static List<IndicatorNode> GetAllEmCategories()
        {
            // Everything that is not an "item" counts as a category here. That includes the
            // EMFinReport root and any text children, which are recorded with the tag name
            // "#text".
            return GetAllEntity().FindAll(indicator => { return !indicator.NodeTagName.Equals("item"); });
        }

        /// <summary>
        /// Gets all em indicators.
        /// </summary>
        /// <param name="allIndicator">All indicator.</param>
        /// <param name="node">The node.</param>
        private static void GetAllEmIndicators(List<IndicatorNode> allIndicator, XmlNode node)
        {
            // Only an item element without its own funcname inherits one, and only from its direct
            // parent. Deeper ancestors are not consulted.
            string functionName = (node.Attributes != null && node.Attributes["funcname"] != null) ? node.Attributes["funcname"].Value : string.Empty;

            if (string.IsNullOrEmpty(functionName) && node.Name.Equals("item"))
            {
                XmlNode parent = node.ParentNode;
                functionName = parent != null ? (parent.Attributes != null && parent.Attributes["funcname"] != null) ? parent.Attributes["funcname"].Value : string.Empty : string.Empty;
            }

            string nodeName = (node.Attributes != null && node.Attributes["name"] != null) ? node.Attributes["name"].Value : string.Empty;
            string showName = (node.Attributes != null && node.Attributes["showname"] != null) ? node.Attributes["showname"].Value : string.Empty;
            // The display name is the showname attribute or else the element name. For item
            // elements it is always replaced by the name attribute, which is empty if that
            // attribute is missing.
            if (string.IsNullOrEmpty(showName))
                showName = node.Name;

            if (node.Name.Equals("item"))
                showName = (node.Attributes != null && node.Attributes["name"] != null) ? node.Attributes["name"].Value : string.Empty;

            string showLevel = (node.Attributes != null && node.Attributes["showlevel"] != null) ? node.Attributes["showlevel"].Value : string.Empty;
            // Bold is set only when the attribute text is exactly "1".
            bool isBold = (node.Attributes != null && node.Attributes["bold"] != null && node.Attributes["bold"].Value.Equals("1")) ? true : false;
            string scode = (node.Attributes != null && node.Attributes["scode"] != null) ? node.Attributes["scode"].Value : string.Empty;
            string divUnit = (node.Attributes != null && node.Attributes["divunit"] != null) ? node.Attributes["divunit"].Value : string.Empty;

            IndicatorNode indicatorNode = new IndicatorNode();
            indicatorNode.NodeTagName = node.Name;
            indicatorNode.NodeName = nodeName;
            // This holds the parent's element name, not its name attribute. For the EMFinReport
            // root the parent is the document, whose Name is "#document".
            indicatorNode.PNodeName = node.ParentNode != null ? node.ParentNode.Name : string.Empty;
            indicatorNode.NodeShowName = showName;
            indicatorNode.NodeShowLevel = showLevel;
            indicatorNode.FunctionName = functionName;
            indicatorNode.ItemId = scode;
            indicatorNode.DivUnit = divUnit;
            indicatorNode.IsBold = isBold;
            // Each node is added before its children are visited, so the list is in depth-first
            // document order.
            allIndicator.Add(indicatorNode);

            if (node.HasChildNodes)
            {
                foreach (XmlNode childNode in node.ChildNodes)
                {
                    // 递归
                    GetAllEmIndicators(allIndicator, childNode);
                }
            }
        }

        #endregion
    }
    // TradingDate (a copy of 030 Utils/TradingDate.cs) is built from that file.
}
