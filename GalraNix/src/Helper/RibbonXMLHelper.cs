/*
 * Keeps one customUI ribbon/backstage XML document in shared static state and edits it in place.
 * Assigning RibbonXMLData parses the string and sets the document, the root and the "ns" prefix
 * mapping. namespaceURI must already be set at that point, because the prefix binds to its current
 * value and every XPath lookup and created element uses it. Lookups find tabs, firstColumn, groups
 * and layoutContainers by id. The builder methods make group, menu and button elements from
 * DataRow columns, with ids taken from static counters. getRibbonData serializes the current
 * document back to a string.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace GalraNix.Helper
{
    public class RibbonXMLHelper
    {
        private static string _RibbonXmlData;
        public static string RibbonXMLData
        {
            get { return RibbonXMLHelper._RibbonXmlData; }
            set
            {
                // The new empty document is stored before LoadXml runs, so malformed input throws
                // XmlException and leaves an empty document in place while the stored string
                // already holds the new text.
                RibbonXMLHelper._RibbonXmlData = value;
                ribbonXmlDocument = new XmlDocument();
                ribbonXmlDocument.LoadXml(_RibbonXmlData);
                ribbonRoot = ribbonXmlDocument.DocumentElement;
                // The manager is built once, against the first document's NameTable; later
                // assignments reuse it and add the "ns" mapping again.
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
        private static XmlElement ribbonRoot;
        private static XmlDocument ribbonXmlDocument;
        public static string namespaceURI;

        /// <summary>
        /// This is the live document, so edits made through it appear in getRibbonData.
        /// </summary>
        public static System.Xml.XmlDocument RibbonDocumen
        {
            get { return ribbonXmlDocument; }
        }

        private static XmlNamespaceManager xmlnsmgr;
        /// <summary>
        /// These counters are never reset, so ids keep rising across all loads in the process: two
        /// addRibbonGroup calls give dynamicGroup_0 and then dynamicGroup_1.
        /// </summary>
        private static int groupIndex;
        private static int menuIndex;
        private static int buttonIndex;
        /// <summary>
        /// This list stays null until the first addButtonControl call, then grows by one entry per
        /// button in creation order.
        /// </summary>
        public static List<string> buttonTagCollection;



        /// <summary>
        ///  通过控件名称找到该控件
        /// </summary>
        public static XmlNode getRibbonTabByID(string ID)
        {
            XmlNode target = null;
            // The search matches elements whose qualified name is "tab", in document order; the
            // first one whose id equals the argument wins, and null is returned if none matches.
            XmlNodeList list = ribbonXmlDocument.GetElementsByTagName("tab");
            foreach (XmlNode node in list)
            {
                if (node.Attributes["id"] != null && node.Attributes["id"].Value == ID)
                {
                    target = node;
                    break;
                }
            }
            return target;
        }

        /// <summary>
        /// 得到第一个Column 
        /// </summary>
        /// <param name="ID">tab页的ID</param>
        public static XmlNode getFirstColumnByTabID(string ID)
        {
            XmlNode res = null;
            XmlNode target = null;
            XmlNodeList list = ribbonXmlDocument.GetElementsByTagName("tab");
            foreach (XmlNode node in list)
            {
                if (node.Attributes["id"] != null && node.Attributes["id"].Value == ID)
                {
                    target = node;
                    break;
                }
            }
            if (target == null)
            {
                return null;
            }
            //  target.FirstChild 就是FisrtColumn。
            res = target.FirstChild;
            return res;
        }

        /// <summary>
        /// 获取Button的Container列表
        /// </summary>
        /// <param name="firstColumn">tab的列id</param>
        /// <param name="ID">组id</param>
        public static XmlNodeList getContainerListByGroupID(XmlNode firstColumn, string ID)
        {
            XmlNode target = null;
            XmlNodeList list = firstColumn.ChildNodes;
            foreach (XmlNode node in list)
            {
                // Every child of firstColumn must carry an id attribute here, or .Value is read on
                // a null attribute and throws.
                if (node.Attributes["id"].Value == ID)
                {
                    target = node;
                    break;
                }
            }
            if (target == null)
            {
                return null;
            }
            //root是group toptiem是inner的第一个子节点
            target = target.FirstChild;
            return target.ChildNodes;
        }
        /// <summary>
        /// 根据GroupID获取Button的Container列表
        /// </summary>
        /// <param name="groupID">组id</param>
        /// <param name="tabID">选项卡id</param>
        public static XmlNodeList getContainerListByGroupID(string groupID, string tabID)
        {
            // The ids are placed inside quoted XPath predicates under
            // backstage/tab/firstColumn/group/topItems.
            XmlNodeList xmlNodeList = ribbonXmlDocument.DocumentElement.SelectNodes(string.Format("/ns:customUI/ns:backstage/ns:tab[@id='{0}']/ns:firstColumn/ns:group[@id= '{1}']/ns:topItems/ns:layoutContainer", tabID, groupID), xmlnsmgr);
            // If the group has no container, one is created and the lookup runs again. For
            // example, a group without topItems gets topItems plus "<groupId>_container1", and the
            // second pass returns a list of one.
            if (xmlNodeList.Count == 0)
            {
                XmlNode groupNode = ribbonRoot.SelectSingleNode(string.Format("/ns:customUI/ns:backstage/ns:tab[@id='{0}']/ns:firstColumn/ns:group[@id= '{1}']", tabID, groupID), xmlnsmgr);
                addContainerToBSGroup(groupNode);
                return getContainerListByGroupID(groupID, tabID);
            }
            else
            {
                return xmlNodeList;
            }
        }
        /// <summary>
        /// 根据GroupID获取Button的Container列表
        /// </summary>
        /// <param name="groupID">组id</param>
        public static XmlNodeList getContainerListByGroupID(string groupID)
        {
            // With no tab given, the lookup uses tab "b_tab2".
            return getContainerListByGroupID(groupID, "b_tab2");
        }

        public static XmlNode addContainerToBSGroup(XmlNode groupNode)
        {
            XmlNode toplayoutNode = null;
            XmlNode target = null;
            // An existing topItems is reused; a new one goes before bottomItems, and InsertBefore
            // with a null reference node appends it at the end.
            toplayoutNode = groupNode.SelectSingleNode("ns:topItems", xmlnsmgr);
            if (toplayoutNode == null)
            {
                toplayoutNode = ribbonXmlDocument.CreateElement("topItems", namespaceURI);
                groupNode.InsertBefore(toplayoutNode, groupNode.SelectSingleNode("ns:bottomItems", xmlnsmgr));
            }
            // The suffix is the existing child count plus one: a group that already holds two
            // containers gets "<groupId>_container3".
            int count = toplayoutNode.ChildNodes.Count + 1;
            target = ribbonXmlDocument.CreateElement("layoutContainer", namespaceURI);
            XmlAttribute id_Container = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute layoutChildren = ribbonXmlDocument.CreateAttribute("layoutChildren");
            id_Container.Value = groupNode.Attributes["id"].Value + "_container" + count.ToString();
            layoutChildren.Value = "horizontal";
            target.Attributes.Append(id_Container);
            target.Attributes.Append(layoutChildren);
            toplayoutNode.AppendChild(target);
            return target;//layoutContainer
        }
        public static void addButtonToBSContainer(XmlNode containerNode)
        {
            // The container's own id is the prefix: container "g_container1" with one child gets
            // button "g_container1_button2" labelled "Button2".
            string groupID = containerNode.Attributes["id"].Value;
            int count = containerNode.ChildNodes.Count + 1;

            XmlNode button = ribbonXmlDocument.CreateElement("button", namespaceURI);
            XmlAttribute button_id = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute button_label = ribbonXmlDocument.CreateAttribute("label");
            XmlAttribute button_imageMso = ribbonXmlDocument.CreateAttribute("imageMso");
            XmlAttribute button_getImage = ribbonXmlDocument.CreateAttribute("style");
            XmlAttribute button_onAction = ribbonXmlDocument.CreateAttribute("onAction");
            XmlAttribute button_tag = ribbonXmlDocument.CreateAttribute("tag");

            button_id.Value = groupID + "_button" + count.ToString();
            button_label.Value = "Button" + count.ToString();
            button_imageMso.Value = "HappyFace";
            button_getImage.Value = "large";
            button_onAction.Value = "template_generalbtn_click";

            // The button is appended before its attributes are added; they still land on it
            // because it is the same node object.
            containerNode.AppendChild(button);
            button.Attributes.Append(button_id);
            button.Attributes.Append(button_label);
            button.Attributes.Append(button_imageMso);
            button.Attributes.Append(button_getImage);
            button.Attributes.Append(button_onAction);
        }
        /// <summary>
        /// 添加一个Group的基本信息
        /// </summary>
        public static XmlNode addBSGroup()
        {
            // The returned group element carries no attributes and is not inserted anywhere; the
            // caller must place it.
            XmlElement groupNode = ribbonXmlDocument.CreateElement("group", namespaceURI);
            XmlAttribute group_id = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute group_label = ribbonXmlDocument.CreateAttribute("label");
            return groupNode;
        }
        /// <summary>
        /// 添加分组控件
        /// </summary>
        public static XmlNode addRibbonGroup(DataRow dataRow)
        {
            // The element is returned detached. Its label comes from the CATEGORYNAME column, and
            // the DataRow indexer throws if that column is missing.
            XmlElement groupNode = ribbonXmlDocument.CreateElement("group", namespaceURI);
            XmlAttribute group_id = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute group_label = ribbonXmlDocument.CreateAttribute("label");
            group_id.Value = "dynamicGroup_" + groupIndex.ToString(); groupIndex++;
            group_label.Value = dataRow["CATEGORYNAME"].ToString();
            groupNode.Attributes.Append(group_id);
            groupNode.Attributes.Append(group_label);
            return groupNode;
        }
        /// <summary>
        /// 添加菜单控件
        /// </summary>
        public static XmlNode addMenuControl(DataRow dataRow)
        {
            // Menus get the next dynamicMenu_ id, a large size and the image callback name
            // "dynamicGroup_menu_image".
            XmlElement menu = ribbonXmlDocument.CreateElement("menu", namespaceURI);
            XmlAttribute menu_id = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute menu_label = ribbonXmlDocument.CreateAttribute("label");
            XmlAttribute menu_size = ribbonXmlDocument.CreateAttribute("size");
            XmlAttribute menu_getImage = ribbonXmlDocument.CreateAttribute("getImage");
            menu_id.Value = "dynamicMenu_" + menuIndex.ToString(); menuIndex++;
            menu_label.Value = dataRow["CATEGORYNAME"].ToString();
            menu_size.Value = "large";
            menu_getImage.Value = "dynamicGroup_menu_image";
            menu.Attributes.Append(menu_id);
            menu.Attributes.Append(menu_label);
            menu.Attributes.Append(menu_size);
            menu.Attributes.Append(menu_getImage);
            return menu;
        }
        /// <summary>
        /// 添加按钮控件
        /// </summary>
        public static XmlNode addButtonControl(DataRow dataRow)
        {
            // The template path becomes the download prefix plus the path with backslashes turned
            // into forward slashes: "x\y.xls" becomes TemplateDownloadPath + "x/y.xls".
            string path = dataRow["TEMPFILENAME"].ToString();
            string strPre = FilePathHelper.TemplateDownloadPath;
            string finalPath = strPre + path.Replace(@"\", "/");
            XmlElement button = ribbonXmlDocument.CreateElement("button", namespaceURI);
            XmlAttribute button_id = ribbonXmlDocument.CreateAttribute("id");
            XmlAttribute button_label = ribbonXmlDocument.CreateAttribute("label");
            XmlAttribute button_getImage = ribbonXmlDocument.CreateAttribute("getImage");
            XmlAttribute button_tag = ribbonXmlDocument.CreateAttribute("tag");
            XmlAttribute button_onAction = ribbonXmlDocument.CreateAttribute("onAction");
            button_id.Value = "dynamicButton_" + buttonIndex.ToString(); buttonIndex++;
            button_label.Value = dataRow["CHINAME"].ToString();
            if (buttonTagCollection == null)
            {
                buttonTagCollection = new List<string>();
            }
            // The path and the row ID are kept in buttonTagCollection rather than on the element.
            // With prefix P, TEMPFILENAME "x\y.xls" and ID 7, the entry is "Px/y.xls|7".
            buttonTagCollection.Add(finalPath + "|" + dataRow["ID"].ToString());
            button_onAction.Value = "dynamicGroup_generalbtn_click";
            button.Attributes.Append(button_id);
            button.Attributes.Append(button_label);
            button.Attributes.Append(button_onAction);
            return button;
        }

        public static string getRibbonData()
        {
            // OuterXml includes every in-place edit made since the last RibbonXMLData assignment.
            return ribbonXmlDocument.OuterXml;
        }
    }
}
