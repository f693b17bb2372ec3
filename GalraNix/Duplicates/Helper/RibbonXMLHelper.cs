/*
 * Holds one parsed ribbon XML document in static state and edits it: it finds tab, group and
 * layoutContainer nodes and creates group, menu, button and container elements in the document's
 * namespace. Setting RibbonXMLData parses the text and rebinds the root element and the "ns"
 * prefix, so namespaceURI must be set first and every other method needs a document loaded. The
 * backstage methods attach what they create, while addRibbonGroup, addMenuControl and
 * addButtonControl return detached elements numbered by static counters, which the caller must
 * insert. getRibbonData serializes the edited document back to text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;

using GalraNix.Const;
using GalraNix.Entity;
 

namespace GalraNix.Helper
{
    public class RibbonXMLHelper
    { 
        private static string _RibbonXmlData;

        public static string RibbonXMLData
        {
            get { return _RibbonXmlData; }
            // Each assignment replaces the whole document, so nodes obtained earlier belong to the
            // old one. Malformed text makes LoadXml throw after the new empty document is already
            // stored, while ribbonRoot still points into the previous document.
            set
            {
                _RibbonXmlData = value;

                ribbonXmlDocument = new XmlDocument();
                ribbonXmlDocument.LoadXml(_RibbonXmlData);
                ribbonRoot = ribbonXmlDocument.DocumentElement;

                // The manager is built once on the first document's NameTable and reused for later
                // documents; AddNamespace replaces the "ns" mapping, so a changed namespaceURI
                // takes effect on every load.
                if (xmlnsmgr == null)
                {
                    xmlnsmgr = new XmlNamespaceManager(ribbonXmlDocument.NameTable);
                    xmlnsmgr.AddNamespace("ns", namespaceURI);
                }
                else
                {
                    xmlnsmgr.AddNamespace("ns", namespaceURI);
                }
            }
        }

        /// <summary>
        /// Counters behind the dynamicGroup_, dynamicMenu_ and dynamicButton_ ids; they are never
        /// reset, not even when a new document is loaded, so ids keep rising across documents.
        /// </summary>
        private static int groupIndex = 0;
        private static int menuIndex = 0;
        private static int buttonIndex = 0;
        private static XmlElement ribbonRoot;     //根节点
        /// <summary>
        /// Ribbon模版xml文件内容
        /// </summary>
        private static XmlDocument ribbonXmlDocument;
        public static XmlDocument RibbonDocumen
        {
            get { return ribbonXmlDocument; }
        }
        /// <summary>
        /// Namespace of the customUI markup; new elements are created in it and the "ns" XPath
        /// prefix is bound to it.
        /// </summary>
        public static string namespaceURI;
        private static XmlNamespaceManager xmlnsmgr;
        #region Private Methods
        /// <summary>
        /// 通过节点ID获取菜单栏Tab节点
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public static XmlNode getRibbonTabByID(String ID)
        {
            XmlNode returnNode = null;
            // Matches every tab element, whether in the ribbon or the backstage; a tab without an
            // id attribute is skipped.
            XmlNodeList xx = ribbonXmlDocument.GetElementsByTagName("tab");
            foreach (XmlNode node in xx)
            {
                if (node.Attributes["id"] != null && node.Attributes["id"].Value == ID)
                {
                    returnNode = node;
                    break;
                }
            }
            return returnNode;
        }
        /// <summary>
        /// Returns the tab's first child node without checking its name, so the caller gets
        /// firstColumn only when that element comes first; an unknown tab id gives null.
        /// </summary>
        public static XmlNode getFirstColumnByTabID(String ID)
        {
            XmlNode returnNode = null;
            XmlNode TabNode = null;
            XmlNodeList xx = ribbonXmlDocument.GetElementsByTagName("tab");
            foreach (XmlNode node in xx)
            {
                if (node.Attributes["id"] != null && node.Attributes["id"].Value == ID)
                {
                    TabNode = node;
                    break;
                }
            }
            if (TabNode == null)
                return null;
            returnNode = TabNode.FirstChild;

            return returnNode;
        }
        /// <summary>
        /// Searches only the direct children of firstColumn; every child before the match must
        /// carry an id attribute, or reading Value throws NullReferenceException. The result is the
        /// child list of the matching group's first child, such as the layoutContainer nodes when
        /// topItems comes first.
        /// </summary>
        public static XmlNodeList getContainerListByGroupID(XmlNode firstColumn, String ID)
        {
            XmlNode returnNode = null;
            XmlNodeList groupNode = firstColumn.ChildNodes;
            foreach (XmlNode node in groupNode)
            {
                if (node.Attributes["id"].Value == ID)
                {
                    returnNode = node;
                    break;
                }
            }
            if (returnNode == null)
                return null;
            returnNode = returnNode.FirstChild;
            return returnNode.ChildNodes;
        }
        #endregion
        #region Public Static Methods
        /// <summary>
        /// 根据菜单ID返回该菜单的布局容器列表，该ID值为Button的id属性值
        /// 该方法接收的参数参照默认的菜单目录结构，所以调用该方法时需要修改参数值
        /// </summary>
        /// <param name="groupID">需要获得container的菜单的ID</param>
        /// <returns>一个包含<example>layoutContainer</example>节点的节点列表</returns>
        /// 

        public static XmlNodeList getContainerListByGroupID(String groupID, string tabID)
        {
            // The path is fixed to customUI/backstage/tab/firstColumn/group/topItems, so groups
            // placed anywhere else are never found.
            string xmlPath = string.Format("/ns:customUI/ns:backstage/ns:tab[@id='{0}']/ns:firstColumn/ns:group[@id= '{1}']/ns:topItems/ns:layoutContainer", tabID, groupID);
            XmlNodeList returnNodeList = ribbonRoot.SelectNodes(xmlPath, xmlnsmgr);
            // When the group has no layoutContainer yet, one is added and the query runs again, so
            // the result is never empty for an existing group; the group must exist, since a null
            // groupNode makes addContainerToBSGroup throw before any recursion.
            if (returnNodeList.Count == 0)
            {
                string xmlPath2 = string.Format("/ns:customUI/ns:backstage/ns:tab[@id='{0}']/ns:firstColumn/ns:group[@id= '{1}']", tabID, groupID);
                XmlNode groupNode = ribbonRoot.SelectSingleNode(xmlPath2, xmlnsmgr);
                addContainerToBSGroup(groupNode);//添加一个默认的容器
                return getContainerListByGroupID(groupID, tabID);
            }
            return returnNodeList;
        }

        /// <summary>
        /// 默认菜单栏ID为b_tab2
        /// </summary>
        /// <param name="groupID"></param>
        /// <returns></returns>
        public static XmlNodeList getContainerListByGroupID(String groupID)
        {
            return getContainerListByGroupID(groupID, "b_tab2");
        }  
        /// <summary>
        /// 往组中添加一个布局容器，并返回该布局容器
        /// </summary>
        /// <param name="groupNode">该菜单所属的组节点</param>
        public static XmlNode addContainerToBSGroup(XmlNode groupNode)
        {
            XmlNode topItemsXmlNode = null;//<topItems>
            XmlNode layoutContainer =null;//<layoutContainer>
            // A group without a topItems element gets a new one, placed before any bottomItems.
            topItemsXmlNode = groupNode.SelectSingleNode("ns:topItems", xmlnsmgr);
            if (topItemsXmlNode == null)
            {//如果该组中没有<topItems>，则增加该元素
                topItemsXmlNode = ribbonXmlDocument.CreateElement("topItems", namespaceURI);
                // When the group has no bottomItems the reference node is null and InsertBefore
                // appends topItems as the last child.
                groupNode.InsertBefore(topItemsXmlNode, groupNode.SelectSingleNode("ns:bottomItems", xmlnsmgr));
            }
            // Numbering counts every child of topItems, containers or not: with two children
            // already, a group with id "g1" gets "g1_container3".
            int IndexNo =topItemsXmlNode.ChildNodes.Count + 1;
            layoutContainer = ribbonXmlDocument.CreateElement("layoutContainer", namespaceURI); //添加新的菜单组
            XmlAttribute nameID = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute _layoutChildren = ribbonXmlDocument.CreateAttribute("layoutChildren");
            nameID.Value = groupNode.Attributes["id"].Value + "_container" + IndexNo.ToString();
            _layoutChildren.Value = "horizontal";
            layoutContainer.Attributes.Append(nameID);
            layoutContainer.Attributes.Append(_layoutChildren);
            topItemsXmlNode.AppendChild(layoutContainer);
            return layoutContainer;
        }

        /// <summary>
        /// 往指定的xmlNode节点添加一个按钮
        /// </summary>
        /// <param name="containerNode">该按钮所归属的布局节点</param>
        public static void addButtonToBSContainer(XmlNode containerNode)
        {
            // The container must already have an id; the new button's number is the container's
            // child count plus one, so a container "g1_container1" holding one child gets
            // "g1_container1_button2" labelled "Button2".
            string containerID = containerNode.Attributes["id"].Value;
            int IndexNo = containerNode.ChildNodes.Count + 1;
            XmlNode button = ribbonXmlDocument.CreateElement("button", namespaceURI);
            XmlAttribute id = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute _label = ribbonXmlDocument.CreateAttribute("label");
            XmlAttribute _imageMso = ribbonXmlDocument.CreateAttribute("imageMso");
            XmlAttribute _style = ribbonXmlDocument.CreateAttribute("style");
            XmlAttribute _onAction = ribbonXmlDocument.CreateAttribute("onAction");
            XmlAttribute _tag = ribbonXmlDocument.CreateAttribute("tag");

            id.Value = containerID + "_button" + IndexNo.ToString();
            _label.Value = "Button" + IndexNo.ToString();
            _imageMso.Value = "HappyFace";
            _style.Value = "large";
            _onAction.Value = "template_generalbtn_click";
            containerNode.AppendChild(button);
            button.Attributes.Append(id);
            button.Attributes.Append(_label);
            button.Attributes.Append(_imageMso);
            button.Attributes.Append(_style);
            button.Attributes.Append(_onAction);
        }

        /// <summary>
        /// 添加菜单组
        /// </summary>
        public static XmlNode addBSGroup()
        { 
            // Returns a new group element that has no attributes and is not attached to the
            // document.
            XmlElement group = ribbonXmlDocument.CreateElement("group", namespaceURI);
            XmlAttribute nameID = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute label = ribbonXmlDocument.CreateAttribute("label");
           
            return group;
        }

         

        #endregion
        #region Add Group Container Menu Button
        /// <summary>
        /// 添加组
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        public static XmlNode addRibbonGroup(DataRow dataRow)
        { 
            // The id uses groupIndex before it is incremented, so the first call yields
            // "dynamicGroup_0". The label comes from the row's CATEGORYNAME column, which must
            // exist in the row's table or the indexer throws.
            XmlElement group = ribbonXmlDocument.CreateElement("group", namespaceURI);
            XmlAttribute nameID = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute label = ribbonXmlDocument.CreateAttribute("label");
            nameID.Value = "dynamicGroup_" + groupIndex;
            groupIndex++;
            label.Value = dataRow["CATEGORYNAME"].ToString();
             
            group.Attributes.Append(nameID);
            group.Attributes.Append(label);
            
            return group;
        }
        /// <summary>
        /// 添加菜单 
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        public static XmlNode addMenuControl(DataRow dataRow)
        {
            // Same numbering as addRibbonGroup with its own counter, so the first menu is
            // "dynamicMenu_0"; getImage names the callback the host calls to fetch the menu
            // picture.
            XmlElement menu = ribbonXmlDocument.CreateElement("menu", namespaceURI);
            XmlAttribute nameID = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute label = ribbonXmlDocument.CreateAttribute("label");
            XmlAttribute size = ribbonXmlDocument.CreateAttribute("size");
            XmlAttribute getImage = ribbonXmlDocument.CreateAttribute("getImage");
            nameID.Value = "dynamicMenu_" + menuIndex.ToString();
            menuIndex++;
            label.Value = dataRow["CATEGORYNAME"].ToString();
            size.Value = "large";
            getImage.Value = "dynamicGroup_menu_image";
             
            menu.Attributes.Append(nameID);
            menu.Attributes.Append(label);
            menu.Attributes.Append(size);
            menu.Attributes.Append(getImage);
            return menu;
        }

        /// <param name="dataRow"></param>
        /// <returns></returns>
        public static XmlNode addButtonControl(DataRow dataRow)
        {
            // The tag path joins the download base and the row's TEMPFILENAME with backslashes
            // turned into slashes; no separator is added, so one appears only if the base ends
            // with it. For TEMPFILENAME "sub\a.xlsx" and ID 7 the stored entry is the base
            // followed by "sub/a.xlsx|7".
            string filePath = dataRow["TEMPFILENAME"].ToString();
            string fileBasePath = FilePathHelper.TemplateDownloadPath;
            string tagPath = fileBasePath + filePath.Replace("\\","/");
            XmlElement button = ribbonXmlDocument.CreateElement("button", namespaceURI);
            XmlAttribute nameID = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute label = ribbonXmlDocument.CreateAttribute("label");
            XmlAttribute getImage = ribbonXmlDocument.CreateAttribute("getImage");
            XmlAttribute tag = ribbonXmlDocument.CreateAttribute("tag");
            XmlAttribute onAction = ribbonXmlDocument.CreateAttribute("onAction");
            nameID.Value = "dynamicButton_" + buttonIndex.ToString();
            buttonIndex++;
            label.Value = dataRow["CHINAME"].ToString();
            if (buttonTagCollection == null)
            {
                buttonTagCollection = new List<string>();
            }
            // The list is created on first use; entry n belongs to the button with id
            // dynamicButton_n as long as both start together and nothing else edits the public
            // list.
            buttonTagCollection.Add(tagPath+"|"+dataRow["ID"].ToString());

            // Every dynamic button shares one onAction callback, so that handler can tell buttons
            // apart only by id.
            onAction.Value = "dynamicGroup_generalbtn_click";
           
            button.Attributes.Append(nameID);
            button.Attributes.Append(label);
            button.Attributes.Append(onAction);
            
            return button;
        }

         

        /// <summary>
        /// Entries have the form path|ID, one per addButtonControl call, in call order.
        /// </summary>
        public static List<string> buttonTagCollection;
        #endregion
        /// <summary>
        /// 当前所有的界面数据
        /// </summary>
        /// <returns></returns>
        public static string getRibbonData()
        {
            // Serializes the current document, so it includes every element attached so far but
            // none of the detached ones that were never inserted.
            return ribbonXmlDocument.OuterXml;
        }
    }
}
