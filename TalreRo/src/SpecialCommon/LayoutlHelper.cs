/*
 * Turns layout and attribute XML, fetched by code, into WinForms controls, and fills the lookup
 * tables and combo-box lists that those controls read. A layout document is reduced to its
 * Component elements. Each element's type attribute is matched by substring against the keys of
 * CommonContant.Types; the control is then created or taken from CtrlMacBaseForm, placed at
 * fractions of its container's size, and configured by the attribute elements under its first
 * child, either through IXmlDeserialize or by deserializing to the matched type and calling
 * ParseXml. The instance field LoadSpecialData must be set before GetLayoutRoot or
 * GetComboxItemList run. _ComboxCache keeps combo-box items per CommonService.TypeName and source
 * name between calls. GetFilterValue turns a relative period into a date counted back from
 * CommonContant.ServerDateTime.
 */
using SydeVel;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using TalreRo.Controls;
using TalreRo.SpecialStatistics.CustomControls;
using TalreRo.SpecialAttribute;
using LanraVel;
using System.IO;
using TalreRo.SpecialEntity.Interface;
using TalreRo.BaseControls;
using System.Reflection;
using TalreRo.SpecialEntity.Entity;
using TalreRo.CustomControls;

namespace TalreRo.SpecialCommon
{
    /// <summary>
    /// Mixes static helpers, which take the shared CommonContant as a parameter, with instance
    /// members that depend on LoadSpecialData and _ComboxCache; a caller needs an instance only for
    /// GetLayoutRoot, GetComboxItems and GetComboxItemList.
    /// </summary>
    public class LayoutlHelper
    {
        /// <summary>
        /// Source of XML text by code for GetLayoutRoot and GetComboxItemList; it is read without a
        /// null check, so it has to be assigned before either of them is called.
        /// </summary>
        public Data.LoadSpecialData LoadSpecialData;

        /// <summary>
        /// 获取SCAttribute列表
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static List<SydeVel.EMAttribute> GetScAttributes(string xml, CommonContant CommonContant)
        {
            // The fragment may hold several sibling elements, which is not a well-formed document
            // on its own, so a temporary Attribute root is wrapped around it; doc.ChildNodes[0] is
            // then that root, because nothing precedes it in the wrapped text.
            xml = "<Attribute>\n" + xml + "\n</Attribute>";

            using (StringReader reader = new StringReader(xml))
            {
                XmlReader read = XmlReader.Create(reader);
                XmlDocument doc = new XmlDocument();
                doc.Load(read);
                XmlNodeList list = doc.ChildNodes[0].ChildNodes;
                List<EMAttribute> attrbutes = new List<EMAttribute>();
                foreach (XmlNode xnode in list)
                {
                    // These four element names are skipped and never reach the returned list, even
                    // when they carry a Type attribute.
                    if (xnode.Name == "ObjectDataSource" ||
                       xnode.Name == "MultiColumn" ||
                       xnode.Name == "Paging" ||
                       xnode.Name == "DefineTransCodesAttribute")
                    {
                        continue;
                    }

                    // Non-element nodes such as comments have null Attributes and are passed over;
                    // an element without a Type attribute makes the next line throw, because the
                    // indexer returns null for a missing attribute.
                    if (xnode.Attributes != null)
                    {
                        string type = xnode.Attributes["Type"].Value;
                        string s = "SpecialAttribute";
                        // The substitution changes only the string used to look the type up in
                        // CommonContant.Types; the XML handed to the serializer keeps its original
                        // Type attribute text.
                        if (type.Contains(s))
                        {
                            type = type.Replace(s, "FM.SpecialControls");
                        }
                        string xmlstring = XmlNodeToString(xnode);

                        // Namespace prefixes inside the fragment are mapped to "TalreRo" so the
                        // serializer can resolve them against the types loaded here.
                        xmlstring = xmlstring.Replace("PelriVex.FM.SpecialControls", "TalreRo");
                        xmlstring = xmlstring.Replace("PelriVex.FM.SpecialStatistics", "TalreRo");
                        // FindTypeFromString returns the Type for the first key contained in the
                        // rewritten type string, so the enumeration order of CommonContant.Types
                        // decides between overlapping key names.
                        Type t = FindTypeFromString(type, CommonContant);
                        // Each fragment is deserialized on its own and cast to EMAttribute, so the
                        // list keeps the document order of the elements that were not skipped.
                        attrbutes.Add((EMAttribute)CommonService.Deserialize(xmlstring, t));
                    }
                }

                return attrbutes;
            }
        }

        /// <summary>
        /// 再此获取SCAttribute对象
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static SydeVel.EMAttribute GetScAttribute(string xml, Type type)
        {
            // The caller chooses the concrete type, normally through FindTypeFromString; the
            // direct cast throws InvalidCastException if the deserialized object is not an
            // EMAttribute.
            return (SydeVel.EMAttribute)CommonService.Deserialize(xml, type);
        }

        /// <summary>
        /// Serializes a node, including its own start and end tags, to a string without an XML
        /// declaration, so the result can go straight to CommonService.Deserialize or into
        /// ParseXml.
        /// </summary>
        public static string XmlNodeToString(XmlNode n)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings s = new XmlWriterSettings();
            s.Encoding = Encoding.UTF8;
            s.OmitXmlDeclaration = true;
            XmlWriter w = XmlWriter.Create(sb, s);
            n.WriteTo(w);
            // Flushing before the builder is read makes sure all buffered output has reached sb;
            // Close then releases the writer.
            w.Flush();
            w.Close();
            return sb.ToString();
        }

        /// <summary>
        /// Passes a null control list and returns the same Component list as the three-argument
        /// form.
        /// </summary>
        public XmlNodeList GetLayoutRoot(Control c, string xml)
        {
            return GetLayoutRoot(c, xml, null);
        }

        public static XmlNodeList GetSameSpecialCodesRoot(string data)
        {
            XmlDocument doc = new XmlDocument();
            CommonService.Log("Start GetSameSpecialCodesRoot");
            if (data != null)
            {
                // Trim removes leading whitespace, which LoadXml rejects when it comes before an
                // XML declaration. With null data nothing is loaded, so DocumentElement is still
                // null at the return line.
                doc.LoadXml(data.Trim());
            }
            CommonService.Log("End GetSameSpecialCodesRoot");
            // GetElementsByTagName searches all descendants of the root, so SpecialTopicCode
            // elements are found at any depth, in document order.
            return doc.DocumentElement.GetElementsByTagName("SpecialTopicCode");
        }

        public static XmlNodeList GetSpecialCodeToWebInfos(string strdata)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(strdata);
            // Returns every WebMapping element under the root at any depth; malformed text makes
            // LoadXml throw XmlException before the lookup.
            return doc.DocumentElement.GetElementsByTagName("WebMapping");
        }

        /// <summary>
        /// Fills CommonContant.SameSpecialCodes, a CurCode to SourceCode map, only while it is
        /// empty: once it holds any entry the method does nothing, so the XML is fetched again only
        /// after the dictionary has been cleared.
        /// </summary>
        public static void SetSameSpecialCodeValue(CommonContant CommonContant, Dictionary<string, BindingType> map)
        {
            XmlNodeList root = null;
            if (CommonContant.SameSpecialCodes == null)
            {
                CommonContant.SameSpecialCodes = new Dictionary<string, string>();
            }
            if (CommonContant.SameSpecialCodes.Count == 0)
            {
                string strdata = null;
                // map must contain this key, or the indexer throws KeyNotFoundException. Its
                // Entity must be a ModSpecialtopic, because the as cast yields null for any other
                // type and set.Version would then throw.
                BindingType bt = map["100000000026833"];
                Entity.ModSpecialtopic set = bt.Entity as Entity.ModSpecialtopic;
                CommonService.Log("CommonContant.SameSpecialCode: 100000000026833 Version: " + set.Version);
                // The entity's version is sent as a string together with the code, and the
                // returned text is logged before it is parsed.
                strdata = DataHelper.GetXmlInfo("100000000026833", set.Version.ToString());
                CommonService.Log(strdata);
                root = LayoutlHelper.GetSameSpecialCodesRoot(strdata);
                for (int i = 0; i < root.Count; i++)
                {
                    // Each SpecialTopicCode element needs both CurCode and SourceCode attributes.
                    // A repeated CurCode overwrites the earlier pair, because indexer assignment
                    // replaces an existing key.
                    string item = root[i].Attributes["CurCode"].Value;
                    CommonContant.SameSpecialCodes[item] = root[i].Attributes["SourceCode"].Value;
                }
            }
        }

        /// <summary>
        /// Follows the same load-once pattern as SetSameSpecialCodeValue, but for CurCode to Url
        /// pairs in CommonContant.SpecialCodeToWebMap.
        /// </summary>
        public static void InitCodeToWebMapping(CommonContant CommonContant, Dictionary<string, BindingType> map)
        {
            XmlNodeList root = null;
            if (CommonContant.SpecialCodeToWebMap == null)
            {
                CommonContant.SpecialCodeToWebMap = new Dictionary<string, string>();
            }
            if (CommonContant.SpecialCodeToWebMap.Count == 0)
            {
                // The same rules apply here: the map entry must exist and its Entity must be a
                // ModSpecialtopic.
                BindingType bt = map["100000000026835"];
                Entity.ModSpecialtopic set = bt.Entity as Entity.ModSpecialtopic;
                string strdata = DataHelper.GetXmlInfo("100000000026835", set.Version.ToString());
                root = LayoutlHelper.GetSpecialCodeToWebInfos(strdata);
                if (root == null) return;
                for (int i = 0; i < root.Count; i++)
                {
                    // A later WebMapping element with the same CurCode replaces the earlier Url.
                    string item = root[i].Attributes["CurCode"].Value;
                    CommonContant.SpecialCodeToWebMap[item] = root[i].Attributes["Url"].Value;
                }
            }
        }

        /// <summary>
        /// Sums the widths of the direct child controls only, ignoring their positions, visibility
        /// and nested children. Children of width 20 and 25 total 45, which is below 50, so the
        /// result is false; a control with no children also gives false.
        /// </summary>
        public static bool IsShow(Control c)
        {
            int width = 0;
            foreach (Control item in c.Controls)
            {
                width += item.Width;
            }
            if (width < 50) return false;
            else return true;
        }

        /// <summary>
        /// Fetches layout XML for the code through LoadSpecialData and returns every Component
        /// element in it. The BuildControl overloads expect each Component's parent element to
        /// carry the X, Y, width and height attributes.
        /// </summary>
        public XmlNodeList GetLayoutRoot(Control c, string code, List<Control> list)
        {
            string data = LoadSpecialData.GetXml(code);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(data);
            return doc.DocumentElement.GetElementsByTagName("Component");

        }

        public Control GetLayoutRoot(string xml, List<Control> list)
        {
            Control c = null;
            GetLayoutRoot(c, xml, list);
            return null;
        }

        /// <summary>
        /// Configures one existing component, comp, instead of creating controls. For each
        /// Component node whose type matches a CommonContant.Types key, comp is linked to the form,
        /// configured from that node's attribute elements unless blnFirstInit is true, and added to
        /// list, once per matching node.
        /// </summary>
        public static void SetBandControl(Control c,XmlNodeList nodes, List<Control> list, bool blnFirstInit, IEMComponenet comp, CommonContant CommonContant)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode xnode = nodes[i];
                XmlNode node = xnode.ParentNode;
                if (node != null && node.Attributes != null)
                {

                    // The component kind comes from the lowercase type attribute of the Component
                    // element; the parent's position attributes are not read here, so comp keeps
                    // its current bounds.
                    string type = xnode.Attributes["type"].Value;

                    string stype = null;
                    // The first key contained in type wins; a type that matches no key leaves
                    // stype null, and the node is skipped.
                    foreach (string item in CommonContant.Types.Keys)
                    {
                        if (type.Contains(item))
                        {
                            stype = item;
                            break;
                        }
                    }
                    if (stype != null)
                    {
                        IEMComponenet cp = comp;
                        //父窗体
                        IMainForm form = cp as IMainForm;
                        // MainForm is set only when the component implements IMainForm and the
                        // container is an IForm; otherwise it keeps whatever value it had.
                        if (form != null && c != null)
                        {
                            if (c is IForm)
                            {
                                form.MainForm = c as IForm;
                            }
                        }
                        // Attribute elements sit under the first child of the Component element; a
                        // Component with no child makes ChildNodes[0] null and this line throws.
                        XmlNodeList childnodes = xnode.ChildNodes[0].ChildNodes;
                        Control ccp = (Control)cp;
                        // Layout is suspended while attributes change size and content. It is
                        // resumed with false, so no layout pass is forced at that point.
                        ccp.SuspendLayout();
                        // On the first initialization the attributes are not applied, but the
                        // component is still added to list.
                        if (!blnFirstInit)
                        {
                            foreach (XmlNode cn in childnodes)
                            {
                                string xmlstring = cn.OuterXml;
                                EMAttribute obj = null;
                                // GetAttributeObj returns null for element names it does not know,
                                // and a null reference is never IXmlDeserialize, so those names
                                // take the Type-based route below.
                                obj = GetAttributeObj(cn);
                                if (obj is IXmlDeserialize)
                                {
                                    IXmlDeserialize dselize = obj as IXmlDeserialize;
                                    dselize.Deserialize(cp, xmlstring);
                                }
                                else
                                {
                                    // The capitalized Type attribute of the attribute element is
                                    // matched against CommonContant.Types; if no key matches, the
                                    // element is ignored.
                                    string type1 = cn.Attributes["Type"].Value;
                                    Type t = FindTypeFromString(type1, CommonContant);
                                    if (t != null)
                                    {
                                        // The element's outer XML is deserialized into the matched
                                        // type, and that object's ParseXml then receives the
                                        // component together with the same XML.
                                        EMAttribute attr = GetScAttribute(xmlstring, t);
                                        attr.ParseXml(cp, xmlstring);
                                    }
                                }
                            }
                        }
                        list.Add(ccp);
                        ccp.ResumeLayout(false);
                    }
                }
            }
        }

        /// <summary>
        /// Creates a new control for each Component node whose type matches a CommonContant.Types
        /// key. It positions the control inside c, configures it from its attribute elements unless
        /// blnFirstInit is true, and appends it to list. The return value is always null, so
        /// callers read list.
        /// </summary>
        public static Control BuildControl(Control c, XmlNodeList nodes, List<Control> list, bool blnFirstInit, CommonContant CommonContant)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode xnode = nodes[i];
                XmlNode node = xnode.ParentNode;
                if (node != null && node.Attributes != null)
                {

                    double x = Convert.ToDouble(node.Attributes["X"].Value);
                    double y = Convert.ToDouble(node.Attributes["Y"].Value);
                    double width = Convert.ToDouble(node.Attributes["width"].Value);
                    double height = Convert.ToDouble(node.Attributes["height"].Value);
                    string type = xnode.Attributes["type"].Value;

                    string stype = null;
                    foreach (string item in CommonContant.Types.Keys)
                    {
                        if (type.Contains(item))
                        {
                            stype = item;
                            break;
                        }
                    }
                    if (stype != null)
                    {
                        IEMComponenet cp = null;
                        // A grid followed by an explain node becomes one SCExpGridControl only
                        // when the explain node is not the last node. With nodes [grid, explain,
                        // other], index 0 pairs with 1 because 1 != 2; with only [grid, explain],
                        // 1 equals Count - 1 and both are built separately. The i + 1 <
                        // nodes.Count test runs first, so nodes[i + 1] is read only when it
                        // exists.
                        if (stype == "SCGridGontrol" && i + 1 < nodes.Count
                            && nodes[i + 1].Attributes["type"].Value.Contains("SCExplain") && i + 1 != nodes.Count - 1)
                        {
                            SCExpGridControl pControl1 = new SCExpGridControl();
                            SetSpeControl(pControl1, pControl1.GridControl, pControl1.Explain, xnode, nodes[i + 1], c, list, CommonContant);
                            // SetSpeControl has already used the explain node, so the loop steps
                            // over it.
                            i++;
                        }
                        else if (stype == "SCBandGridControl" && i + 1 < nodes.Count
                            && nodes[i + 1].Attributes["type"].Value.Contains("SCExplain") && i + 1 != nodes.Count - 1)
                        {
                            SCExpBandGridControl pControl2 = new SCExpBandGridControl();
                            SetSpeControl(pControl2, pControl2.GridControl, pControl2.Explain, xnode, nodes[i + 1], c, list, CommonContant);
                            i++;
                        }
                        else
                        {
                            // Any other matched type is created by name through
                            // CommonService.CreateControlInstance. The result must implement
                            // IEMComponenet and derive from Control, because both direct casts
                            // throw InvalidCastException otherwise.
                            cp = (IEMComponenet)CommonService.CreateControlInstance(stype);
                            //父窗体
                            IMainForm form = cp as IMainForm;
                            if (form != null && c != null)
                            {
                                if (c is IForm)
                                {
                                    form.MainForm = c as IForm;
                                }
                            }
                            XmlNodeList childnodes = xnode.ChildNodes[0].ChildNodes;
                            //位置设置
                            IPosition ip = cp as IPosition;
                            // Components that implement IPosition store the raw fractional values,
                            // not the pixel results computed below.
                            if (ip != null)
                            {
                                ip.XmlX = x;
                                ip.XmlY = y;
                                ip.XmlWidth = width;
                                ip.XmlHeight = height;
                            }
                            Control ccp = (Control)cp;
                            ccp.SuspendLayout();
                            // Without a container the control keeps its default location and size,
                            // while the fractions are still recorded through IPosition.
                            if (c != null)
                            {
                                ccp.Location = new System.Drawing.Point((int)(c.Width * x), (int)(c.Height * y));
                                ccp.Size = new System.Drawing.Size((int)(c.Width * width), (int)(c.Height * height));
                            }
                            if (!blnFirstInit)
                            {
                                foreach (XmlNode cn in childnodes)
                                {
                                    string xmlstring = cn.OuterXml;
                                    EMAttribute obj = null;
                                    obj = GetAttributeObj(cn);
                                    if (obj is IXmlDeserialize)
                                    {
                                        IXmlDeserialize dselize = obj as IXmlDeserialize;
                                        dselize.Deserialize(cp, xmlstring);
                                    }
                                    else
                                    {
                                        string type1 = cn.Attributes["Type"].Value;
                                        Type t = FindTypeFromString(type1, CommonContant);
                                        if (t != null)
                                        {
                                            EMAttribute attr = GetScAttribute(xmlstring, t);
                                            attr.ParseXml(cp, xmlstring);
                                        }
                                    }
                                }
                            }
                            // The control is made visible and listed before the IUserControl
                            // setup, so list order follows node order for every type.
                            ccp.Visible = true;
                            list.Add(ccp);
                            // IUserControl components get their filter and combo-box setup after
                            // all attributes are applied. Their Height is then fixed at 25 pixels,
                            // overriding the height taken from the layout fraction.
                            if (ccp is IUserControl)
                            {
                                IUserControl ic = (IUserControl)ccp;
                                ic.InitFilterControls();
                                ic.InitComboxData();
                                ccp.Height = 25;
                            }
                            ccp.ResumeLayout(false);

                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Maps an attribute element name to a new, empty instance of one of eight attribute
        /// classes, and returns null for any other name. Callers use the instance only to test for
        /// IXmlDeserialize and, when it implements that, to let it read the XML itself.
        /// </summary>
        private static EMAttribute GetAttributeObj(XmlNode xnode)
        {
            EMAttribute attr = null;
            switch (xnode.Name)
            {
                case "PannelAttribute":
                    attr = new PannelAttribute();
                    break;
                case "BlockAttribute":
                    attr = new BlockAttribute();
                    break;
                case "EMChartAttribute":
                    attr = new EMChartAttribute();
                    break;
                case "EMImageAttribute":
                    attr = new EMImageAttribute();
                    break;
                case "ExpainAttribute":
                    attr = new ExpainAttribute();
                    break;
                case "GridColumnsAttribute":
                    attr = new GridColumnsAttribute();
                    break;
                case "SCAttribute":
                    attr = new SCAttribute();
                    break;
                case "TabGridAttribute":
                    attr = new TabGridAttribute();
                    break;
            }

            return attr;
        }

        /// <summary>
        /// 构建一屏数据
        /// </summary>
        /// <param name="c">取EM2010ComponenetForm,或EMFormBase类型</param>
        /// <param name="nodes">布局根节点</param>
        /// <param name="commonContant"></param>
        /// <param name="layoutlHelper"></param>
        /// <param name="reportLayout"></param>
        public static void BuildControl(Control c, XmlNodeList nodes, CommonContant commonContant, LayoutlHelper layoutlHelper, out SpecialLayoutDetails reportLayout)
        {
            // The first pass only resolves each node's type name into listName, because the choice
            // of layout class below depends on the full set of names before any control is
            // created.
            List<string> listName = new List<string>();
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode xnode = nodes[i];
                XmlNode node = xnode.ParentNode;
                // Nodes that fail this check, or whose type matches no key, add a null entry to
                // listName, so indexes into listName stay aligned with nodes.
                string stype = null;
                if (node != null && node.Attributes != null && xnode.Attributes != null)
                {
                    string type = xnode.Attributes["type"].Value;

                    foreach (string item in commonContant.Types.Keys)
                    {
                        if (type.Contains(item))
                        {
                            stype = item;
                            break;
                        }
                    }
                }
                listName.Add(stype);
            }

            SpecialLayoutDetails emReportLayout = null;

            // nodes.Count must be between 1 and 5, counting nodes whose type matched no key. Any
            // other count leaves emReportLayout null, and the assignments after the switch then
            // throw NullReferenceException.
            switch (nodes.Count)
            {
                case 1:
                    emReportLayout = new Module.ReportLayoutItems1();
                    break;
                case 2:
                    // With two components, an SCCompanyLnszie anywhere in the list selects
                    // ReportLayoutItems2; otherwise ReportLayoutItems2T is used.
                    if (listName.Contains("SCCompanyLnszie"))
                    {
                        emReportLayout = new Module.ReportLayoutItems2();
                    }
                    else
                    {
                        emReportLayout = new Module.ReportLayoutItems2T();
                    }
                    break;
                case 3:
                    if (listName.Contains("SCCompanyLnszie"))
                        emReportLayout = new Module.ReportLayoutItmes3();
                    else
                    {
                        emReportLayout = new Module.ReportLayoutItems3T();
                    }
                    // Only the middle of three components is checked; a tab control there sets
                    // IsMainTab on whichever three-item layout was chosen.
                    if (listName[1] == "SCGridTabControl")
                    {
                        emReportLayout.IsMainTab = true;
                    }
                    break;
                case 4:
                    // For four components the last name decides: SCExplain in the fourth slot
                    // selects ReportLayoutItems4T. listName entries can be null, and comparing
                    // null with a string simply gives false.
                    if(listName[3] == "SCExplain")
                       emReportLayout = new Module.ReportLayoutItems4T();
                    else
                        emReportLayout = new Module.EmReprotLayoutItems4();
                    break;
                case 5:
                    emReportLayout = new Module.EmReprotLayoutItems5();
                    break;
            }

            // The layout gets the shared constants, this helper and its background color before
            // any child is created, because each child is built with this layout passed to
            // CreateControlInstance.
            emReportLayout.CommonContant = commonContant;
            emReportLayout.LayoutlHelper = layoutlHelper;
            emReportLayout.BackColor = CommonService.SetBackColor();

            // Unlike the other BuildControl overloads, this pass always applies attribute
            // elements, never merges grid and explain nodes, and collects controls in
            // emReportLayout._listControls rather than in a caller's list.
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode xnode = nodes[i];
                XmlNode node = xnode.ParentNode;
                if (node != null && node.Attributes != null)
                {

                    double x = Convert.ToDouble(node.Attributes["X"].Value);
                    double y = Convert.ToDouble(node.Attributes["Y"].Value);
                    double width = Convert.ToDouble(node.Attributes["width"].Value);
                    double height = Convert.ToDouble(node.Attributes["height"].Value);
                    // The type resolved in the first pass is reused, so nodes skipped there are
                    // skipped here too.
                    string type = listName[i];

                    if (type != null)
                    {
                        IEMComponenet cp = null;
                        // The layout object is handed to the factory along with the type name, and
                        // the result must again be both IEMComponenet and Control.
                        cp = (IEMComponenet)CommonService.CreateControlInstance(type, emReportLayout);
                        //父窗体
                        IMainForm form = cp as IMainForm;
                        if (form != null && c != null)
                        {
                            if (c is IForm)
                            {
                                form.MainForm = c as IForm;
                            }
                        }
                        XmlNodeList childnodes = xnode.ChildNodes[0].ChildNodes;
                        //位置设置
                        IPosition ip = cp as IPosition;
                        if (ip != null)
                        {
                            ip.XmlX = x;
                            ip.XmlY = y;
                            ip.XmlWidth = width;
                            ip.XmlHeight = height;
                        }
                        Control ccp = (Control)cp;
                        ccp.SuspendLayout();
                        if (c != null)
                        {
                            ccp.Location = new System.Drawing.Point((int)(c.Width * x), (int)(c.Height * y));
                            ccp.Size = new System.Drawing.Size((int)(c.Width * width), (int)(c.Height * height));
                        }
                        foreach (XmlNode cn in childnodes)
                        {
                            string xmlstring = cn.OuterXml;
                            EMAttribute obj = null;
                            obj = GetAttributeObj(cn);
                            if (obj is IXmlDeserialize)
                            {
                                IXmlDeserialize dselize = obj as IXmlDeserialize;
                                dselize.Deserialize(cp, xmlstring);
                            }
                            else
                            {
                                string type1 = cn.Attributes["Type"].Value;
                                Type t = FindTypeFromString(type1, commonContant);
                                if (t != null)
                                {
                                    EMAttribute attr = GetScAttribute(xmlstring, t);

                                    attr.ParseXml(cp, xmlstring);
                                }
                            }
                        }
                        ccp.Visible = true;
                        emReportLayout._listControls.Add(ccp);
                        if (ccp is IUserControl)
                        {
                            IUserControl ic = (IUserControl)ccp;
                            ic.InitFilterControls();
                            ic.InitComboxData();
                            ccp.Height = 25;
                        }
                        ccp.ResumeLayout(false);
                    }
                }
            }
            // The out parameter is assigned only after every child has been built and added to the
            // layout.
            reportLayout = emReportLayout;
        }

        /// <summary>
        /// Variant for a SpecialLayoutDetails container. It merges grid and explain pairs by the
        /// same rule as above, but sends every other matched type to NormolInitForm, which
        /// configures controls that already exist on c.CtrlMacBaseForm instead of creating new
        /// ones. The return value is always null.
        /// </summary>
        public static Control BuildControl(SpecialLayoutDetails c, XmlNodeList nodes, List<Control> list, CommonContant CommonContant)
        {
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode xnode = nodes[i];
                XmlNode node = xnode.ParentNode;
                if (node != null && node.Attributes != null)
                {

                    double x = Convert.ToDouble(node.Attributes["X"].Value);
                    double y = Convert.ToDouble(node.Attributes["Y"].Value);
                    double width = Convert.ToDouble(node.Attributes["width"].Value);
                    double height = Convert.ToDouble(node.Attributes["height"].Value);
                    string type = xnode.Attributes["type"].Value;

                    string stype = null;
                    foreach (string item in CommonContant.Types.Keys)
                    {
                        if (type.Contains(item))
                        {
                            stype = item;
                            break;
                        }
                    }
                    if (stype != null)
                    {
                        if (stype == "SCGridGontrol" && i + 1 < nodes.Count && nodes[i + 1].Attributes["type"].Value.Contains("SCExplain") && i + 1 != nodes.Count - 1)
                        {
                            SCExpGridControl pControl1 = new SCExpGridControl();
                            SetSpeControl(pControl1, pControl1.GridControl, pControl1.Explain, xnode, nodes[i + 1], c, list, CommonContant);
                            i++;
                        }
                        else if (stype == "SCBandGridControl" && i + 1 < nodes.Count && nodes[i + 1].Attributes["type"].Value.Contains("SCExplain") && i + 1 != nodes.Count - 1)
                        {
                            SCExpBandGridControl pControl2 = new SCExpBandGridControl();
                            SetSpeControl(pControl2, pControl2.GridControl, pControl2.Explain, xnode, nodes[i + 1], c, list, CommonContant);
                            i++;
                        }
                        else if (CommonService.TypeName == CommonService.SpeicalType.MAC)
                        {
                            if (c.CtrlMacBaseForm.Parent == null)
                            {
                                c.CtrlMacBaseForm.Location = new System.Drawing.Point(0, 0);
                                c.CtrlMacBaseForm.Dock = DockStyle.Fill;
                                c.CtrlMacBaseForm.Size = c.Size;
                            }
                            NormolInitForm(c, list, stype, xnode, x, y, width, height, CommonContant);
                        }
                        else
                        {
                            // Other special types go straight to NormolInitForm without changing
                            // CtrlMacBaseForm's placement.
                            NormolInitForm(c, list, stype, xnode, x, y, width, height, CommonContant);
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Takes the prebuilt control for name from c.CtrlMacBaseForm, adjusts which sibling
        /// controls are visible, and adds the control to list. It then applies the node's attribute
        /// elements and runs the same IUserControl setup as the builders.
        /// </summary>
        private static void NormolInitForm(SpecialLayoutDetails c, List<Control> list, string name, XmlNode n, double x, double y, double width, double heigth, CommonContant CommonContant)
        {
            IEMComponenet cp = null;
            switch (name)
            {
                case "SCCompanyLnszie":
                    cp = c.CtrlMacBaseForm.SCCompanyLnszie1;
                    list.Add(c.CtrlMacBaseForm.SCCompanyLnszie1);
                    break;
                // The band grid and the plain grid share one place: showing one hides the other.
                // Reset is called on the band grid in both branches.
                case "SCBandGridControl":
                    cp = c.CtrlMacBaseForm.SCBandGridControl;
                    c.CtrlMacBaseForm.SCBandGridControl.Visible = true;
                    c.CtrlMacBaseForm.SCGridGontrol.Visible = false;
                    list.Add(c.CtrlMacBaseForm.SCBandGridControl);
                    c.CtrlMacBaseForm.SCBandGridControl.Reset();
                    break;
                case "SCGridGontrol":
                    cp = c.CtrlMacBaseForm.SCGridGontrol;
                    c.CtrlMacBaseForm.SCBandGridControl.Visible = false;
                    c.CtrlMacBaseForm.SCGridGontrol.Visible = true;
                    c.CtrlMacBaseForm.SCBandGridControl.Reset();
                    list.Add(c.CtrlMacBaseForm.SCGridGontrol);
                    break;
                case "SCGridTabControl":
                    c.CtrlMacBaseForm.SCGridTabControl1.Visible = true;
                    cp = c.CtrlMacBaseForm.SCGridTabControl1;
                    // The splitter is placed at 47 percent of the base form's height, rounded by
                    // Convert.ToInt32; a height of 600 gives 282.
                    c.CtrlMacBaseForm.splitContainerControl1.SplitterPosition = Convert.ToInt32(c.CtrlMacBaseForm.Height * 0.47);
                    list.Add(c.CtrlMacBaseForm.SCGridTabControl1);
                    break;
                // Callers must pass one of the four names above, because cp is used below without
                // a null check.
                default:
                    break;
            }
            // Unlike the Control-based builders, this sets MainForm to the layout itself without
            // checking for IForm.
            IMainForm form = cp as IMainForm;
            if (form != null)
            {
                form.MainForm = c;
            }
            XmlNodeList childnodes = n.ChildNodes[0].ChildNodes;
            Control ccpP = (Control)cp;
            ccpP.SuspendLayout();
            foreach (XmlNode cn in childnodes)
            {
                string xmlstring = cn.OuterXml;
                EMAttribute obj = null;
                obj = GetAttributeObj(cn);
                if (obj is IXmlDeserialize)
                {
                    IXmlDeserialize dselizeA = obj as IXmlDeserialize;
                    dselizeA.Deserialize(cp, xmlstring);
                }
                else
                {
                    string type1 = cn.Attributes["Type"].Value;
                    Type t = FindTypeFromString(type1, CommonContant);
                    if (t != null)
                    {
                        EMAttribute attr = GetScAttribute(xmlstring, t);
                        attr.ParseXml(cp, xmlstring);
                    }
                }
            }
            if (ccpP is IUserControl)
            {
                IUserControl ic = (IUserControl)ccpP;
                ic.InitFilterControls();
                ic.InitComboxData();
                ccpP.Height = 25;
            }
            // After configuration, the configured control is passed to the base form's
            // SetTabVisible or SetSCCompanyLnszieVisible; the grid types get no such call.
            if (ccpP is SCGridTabControl)
            {
                c.CtrlMacBaseForm.SetTabVisible((SCGridTabControl)ccpP);
            }
            else if (ccpP is SCCompanyLnszie)
            {
                c.CtrlMacBaseForm.SetSCCompanyLnszieVisible((SCCompanyLnszie)ccpP);
            }
            ccpP.ResumeLayout(false);
        }

        /// <summary>
        /// Scans linearly and returns the mapped Type for the first key that is a substring of
        /// name, or null when none matches; a name ending in SCGridGontrol matches a key
        /// SCGridGontrol. Because matching is by substring, a short key can also match a longer,
        /// different name if it is enumerated first.
        /// </summary>
        public static Type FindTypeFromString(string name, CommonContant CommonContant)
        {
            foreach (string item in CommonContant.Types.Keys)
            {
                if (name.Contains(item))
                {
                    return CommonContant.Types[item];
                }
            }
            return null;
        }

        /// <summary>
        /// Configures a composite grid-with-explain control from two adjacent Component nodes. The
        /// composite takes the bounds given by the first node's parent, the first node's attributes
        /// go to childcomponenet1, and the next node's attributes go to childcomponenet2. The next
        /// node's own X, Y, width and height are not read.
        /// </summary>
        private static void SetSpeControl(IEMComponenet componenet, IEMComponenet childcomponenet1, IEMComponenet childcomponenet2,
                                            XmlNode n, XmlNode nextnode, Control c, List<Control> list, CommonContant CommonContant)
        {
            XmlNode node = n.ParentNode;
            double x = Convert.ToDouble(node.Attributes["X"].Value);
            double y = Convert.ToDouble(node.Attributes["Y"].Value);
            double width = Convert.ToDouble(node.Attributes["width"].Value);
            double height = Convert.ToDouble(node.Attributes["height"].Value);
            // MainForm is set through reflection, so any composite with a public MainForm property
            // receives the container whether or not it implements IMainForm; SetValue throws if c
            // cannot be assigned to that property's type.
            PropertyInfo pi = componenet.GetType().GetProperty("MainForm");
            if (pi != null)
                pi.SetValue(componenet, c, null);
            Control ccp = (Control)componenet;
            ccp.Visible = true;
            IPosition ip = componenet as IPosition;
            if (ip != null)
            {
                ip.XmlX = x;
                ip.XmlY = y;
                ip.XmlWidth = width;
                ip.XmlHeight = height;
            }
            // The composite, not its two inner components, goes into list, and it is added before
            // its bounds and attributes are set.
            list.Add(ccp);
            if (c != null)
            {
                ccp.Location = new System.Drawing.Point((int)(c.Width * x), (int)(c.Height * y));
                ccp.Size = new System.Drawing.Size((int)(c.Width * width), (int)(c.Height * height));
            }
            XmlNodeList childnodes = n.ChildNodes[0].ChildNodes;
            foreach (XmlNode cn in childnodes)
            {
                string xmlstring = cn.OuterXml;
                EMAttribute obj = null;
                obj = GetAttributeObj(cn);
                if (obj is IXmlDeserialize)
                {
                    IXmlDeserialize dselize = obj as IXmlDeserialize;
                    dselize.Deserialize(childcomponenet1, xmlstring);
                }
                else
                {
                    string type1 = cn.Attributes["Type"].Value;
                    Type t = FindTypeFromString(type1, CommonContant);
                    if (t != null)
                    {
                        EMAttribute attr = GetScAttribute(xmlstring, t);
                        attr.ParseXml(childcomponenet1, xmlstring);
                    }
                }
            }
            // The explain node's attribute elements are read from its own first child and applied
            // only to the second inner component.
            childnodes = nextnode.ChildNodes[0].ChildNodes;
            foreach (XmlNode cn in childnodes)
            {
                string xmlstring = cn.OuterXml;
                EMAttribute obj = null;
                obj = GetAttributeObj(cn);
                if (obj is IXmlDeserialize)
                {
                    IXmlDeserialize dselize = obj as IXmlDeserialize;
                    dselize.Deserialize(childcomponenet2, xmlstring);
                }
                else
                {
                    string type1 = cn.Attributes["Type"].Value;
                    Type t = FindTypeFromString(type1, CommonContant);
                    if (t != null)
                    {
                        EMAttribute attr = GetScAttribute(xmlstring, t);

                        attr.ParseXml(childcomponenet2, xmlstring);
                    }
                }
            }
        }

        /// <summary>
        /// Returns an array copy of the cached combo-box items for sourcename under the current
        /// CommonService.TypeName, or null when that source is not cached. When the reload flag is
        /// set, it is cleared first, every cached list is emptied, and GetComboxItemList reloads
        /// all types.
        /// </summary>
        public ComboxItem[] GetComboxItems(string sourcename, CommonContant CommonContant)
        {
            // The parameter named CommonContant hides the type name, so the static flag has to be
            // reached through the full SpecialCommon.CommonContant path.
            if (SpecialCommon.CommonContant.BlnUpdateComboxData)
            {
                SpecialCommon.CommonContant.BlnUpdateComboxData = false;
                if (_ComboxCache != null)
                {
                    foreach (var item in _ComboxCache.Values)
                    {
                        foreach (var v in item)
                        {
                            // Lists are emptied in place before the dictionaries are cleared;
                            // arrays returned earlier are separate copies and keep their items.
                            v.Value.Clear();
                        }
                        item.Clear();
                    }
                    _ComboxCache.Clear();
                }
                else
                {
                    _ComboxCache = new Dictionary<CommonService.SpeicalType, Dictionary<string, List<ComboxItem>>>();
                }
                GetComboxItemList();
            }
            else
            {
                // Without the reload flag, the cache is filled on first use or whenever it is
                // empty.
                if (_ComboxCache == null)
                {
                    _ComboxCache = new Dictionary<CommonService.SpeicalType, Dictionary<string, List<ComboxItem>>>();
                    GetComboxItemList();
                }
                else if (_ComboxCache.Count == 0)
                    GetComboxItemList();
                else
                {
                    if (!_ComboxCache.ContainsKey(CommonService.TypeName))
                    {
                        GetComboxItemList();
                    }
                }
            }

            if (!_ComboxCache[CommonService.TypeName].ContainsKey(sourcename))
                return null;
            // ToArray copies the list, so callers cannot add or remove cached entries through the
            // returned array.
            return _ComboxCache[CommonService.TypeName][sourcename].ToArray();
        }

        /// <summary>
        /// XmlDocument.Load treats xml as a file name or URL, not as XML text. The method walks the
        /// children of the document's last top-level node and builds a ComboxItem for each of their
        /// children through BuildComBoxItem.
        /// </summary>
        public static void GetWordItems(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(xml);
            // LastChild is the root element when only a declaration or comments come before it and
            // nothing follows it.
            XmlNodeList list = doc.LastChild.ChildNodes;
            foreach (XmlNode node in list)
            {
                XmlNodeList childnodss = node.ChildNodes;
                List<ComboxItem> items = new List<ComboxItem>();
                foreach (XmlNode n in childnodss)
                {
                    items.Add(BuildComBoxItem(n));
                }
            }
        }

        /// <summary>
        /// Only maintype DateTime yields a value; every other maintype returns null. subtype picks
        /// the period unit, type picks the anchor within that unit, and value is the number of
        /// units to go back from the ServerDateTime date with its time removed. Unknown subtype or
        /// type values return that date unchanged.
        /// </summary>
        public static object GetFilterValue(string maintype, string subtype, string type, object value)
        {
            object val = null;
            switch (maintype)
            {
                case "DateTime":
                DateTime d = CommonContant.ServerDateTime;

                 DateTime t = d.Date;

                    // Convert.ToInt32 accepts numbers or numeric strings, and a null value gives
                    // 0, which selects the current period.
                    int v = Convert.ToInt32(value);
                    switch (subtype)
                    {
                        case "MONTH":
                            switch (type)
                            {
                                case "START":
                                    // Gives the first day of the current month, v months back:
                                    // from month 8, day 20 with v 2, the result is day 1 of month
                                    // 6.
                                    t = new DateTime(t.Year, t.Month, 1).AddMonths(-v);
                                    break;
                                case "END":
                                    // MONTH/END goes back v months from the first of the next
                                    // month and then takes the day before; from 15 May with v=1
                                    // this gives 30 April.
                                    DateTime t1 = new DateTime(t.Year, t.Month, 1).AddMonths(1).AddMonths(-v);
                                    DateTime t2 = t1.AddDays(-1);
                                    t = t2;
                                    break;
                                case "DAY":
                                    // Gives the same day of the month, v months back; AddMonths
                                    // clamps to the last valid day, so day 31 of month 3 with v 1
                                    // becomes the last day of month 2.
                                    t = t.AddMonths(-v);
                                    break;
                            }
                            break;
                        case "DAY":
                            t = t.AddDays(-v);
                            break;
                        case "YEAR":
                            switch (type)
                            {
                                case "START":
                                    // Gives the first day of the current year, v years back.
                                    t = new DateTime(t.Year, 1, 1).AddYears(-v);
                                    break;
                                case "END":
                                    // The day before next year's first day is the last day of the
                                    // current year, which is then moved back v years; with v 0 the
                                    // result is day 31 of month 12 of this year.
                                    DateTime t1 = new DateTime(t.Year + 1, 1, 1);
                                    DateTime t2 = t1.AddDays(-1);
                                    t = t2.AddYears(-v);
                                    break;
                                case "MIDDLE":
                                    // Uses a fixed mid-year anchor, day 30 of month 6, moved back
                                    // v years.
                                    t = new DateTime(t.Year, 6, 30).AddYears(-v);
                                    break;
                                case "DAY":
                                    t = t.AddYears(-v);
                                    break;
                            }
                            break;
                        case "QUARTER":
                            switch (type)
                            {
                                case "START":
                                    // t.Month - ((t.Month - 1) % 3) is the first month of the
                                    // current quarter, so month 8 gives 8 - (7 % 3) = 7. The start
                                    // then moves back three months per unit, so v 1 gives day 1 of
                                    // month 4.
                                    t = new DateTime(t.Year, t.Month - ((t.Month - 1) % 3), 1).AddMonths(-3 * v);
                                    break;
                                case "END":
                                    // From the quarter's first day, the date moves forward three
                                    // months, back 3 * v months, and then back one day. From month
                                    // 8, v 0 gives day 30 of month 9, and v 1 gives day 30 of
                                    // month 6.
                                    t = new DateTime(t.Year, t.Month - ((t.Month - 1) % 3), 1).AddMonths(3).AddMonths(-3 * v).AddDays(-1);
                                    break;
                                case "DAY":
                                    // Gives the same calendar day 3 * v months back, clamped at
                                    // the end of the month as in MONTH/DAY.
                                    t = t.AddMonths(-v * 3);
                                    break;
                            }
                            break;
                    }
                    val = t;
                    break;
                default:
                    break;
            }
            return val;
        }

        /// <summary>
        /// Copies a fixed set of attribute names from node into a new ComboxItem. Unknown attribute
        /// names are ignored and missing ones stay null; a non-element node, whose Attributes is
        /// null, returns null.
        /// </summary>
        public static ComboxItem BuildComBoxItem(XmlNode node)
        {
            if (node.Attributes != null)
            {
                string sourceName = null, value = null, text = null, key = null, statistices = null,
                    sourceColumnName = null, showControl = null, id = null, pid = null, mainType = null, subType = null, type = null,
                tabkey = null, substatistices1 = null, defaultcheck = null, subfilter = null, subfiltervalue = null;

                // These defaults apply when SubFilterSign or ValueType is absent.
                SpecialEntity.Entity.FILTER subfiltersign = SpecialEntity.Entity.FILTER.DEFAULT;
                SpecialEntity.Entity.ValueType valuetype = SpecialEntity.Entity.ValueType.CUSTOM;
                string speSourceName = null, columnName = null, tabPageStatistics = null, RptName = null;
                foreach (XmlAttribute attr in node.Attributes)
                {
                    switch (attr.Name)
                    {
                        case "SourceName":
                            sourceName = attr.Value;
                            break;
                        case "Value":
                            value = attr.Value;
                            break;
                        case "Text":
                            text = attr.Value;
                            break;
                        case "Key":
                            key = attr.Value;
                            break;
                        case "Statistics":
                            statistices = attr.Value;
                            break;
                        case "SourceColumnName":
                            sourceColumnName = attr.Value;
                            break;
                        case "ShowControl":
                            showControl = attr.Value;
                            break;
                        case "ID":
                            id = attr.Value;
                            break;
                        case "PID":
                            pid = attr.Value;
                            break;
                        case "MainType":
                            mainType = attr.Value;
                            break;
                        case "SubType":
                            subType = attr.Value;
                            break;
                        case "Type":
                            type = attr.Value;
                            break;
                        case "TabKey":
                            tabkey = attr.Value;
                            break;
                        case "SubStatistics1":
                            substatistices1 = attr.Value;
                            break;
                        case "DefaultChecked":
                            defaultcheck = attr.Value;
                            break;
                        case "SubFilter":
                            subfilter = attr.Value;
                            break;
                        case "SubFilterValue":
                            subfiltervalue = attr.Value;
                            break;
                        case "SubFilterSign":
                            // Enum.Parse is case-sensitive here and throws ArgumentException for a
                            // name that is not a FILTER member, while a numeric string is accepted
                            // as the underlying value.
                            subfiltersign = (SpecialEntity.Entity.FILTER)Enum.Parse(typeof(SpecialEntity.Entity.FILTER), attr.Value);
                            break;
                        case "ValueType":
                            valuetype = (SpecialEntity.Entity.ValueType)Enum.Parse(typeof(SpecialEntity.Entity.ValueType), attr.Value);
                            break;
                        case "SPESOURCENAME":
                            speSourceName = attr.Value;
                            break;
                        case "ColumnName":
                            columnName = attr.Value;
                            break;
                        case "TabPageStatistics":
                            tabPageStatistics = attr.Value;
                            break;
                        case "RptName":
                            RptName = attr.Value;
                            break;
                        default: break;
                    }
                }

                // The two null arguments fill constructor slots that this XML does not supply.
                // Most parameters are strings, so the argument order must match the ComboxItem
                // constructor exactly.
                return new ComboxItem(sourceName, value, text, key, statistices,
                                    sourceColumnName, showControl, id, pid, mainType, subType, type, tabkey, substatistices1,
                                    defaultcheck, subfilter, subfiltervalue, subfiltersign, valuetype, speSourceName, columnName
                                    , null, null, tabPageStatistics, RptName);

            }
            return null;
        }

        /// <summary>
        /// Builds a new map from each of eleven special types to the code whose XML holds that
        /// type's combo-box definitions; GetComboxItemList loads one document per entry.
        /// </summary>
        private static Dictionary<CommonService.SpeicalType, string> InitComboxConfig()
        {
            Dictionary<CommonService.SpeicalType, string> dic = new Dictionary<CommonService.SpeicalType, string>();
            dic[CommonService.SpeicalType.BSPE] = "100000000026825";
            dic[CommonService.SpeicalType.FSPE] = "100000000026826";
            dic[CommonService.SpeicalType.FTSPE] = "100000000026827";
            dic[CommonService.SpeicalType.FUTURE] = "100000000026828";
            dic[CommonService.SpeicalType.ISPE] = "100000000026829";
            dic[CommonService.SpeicalType.MAC] = "100000000026830";
            dic[CommonService.SpeicalType.MSPE] = "100000000026831";
            dic[CommonService.SpeicalType.RPT] = "100000000026832";
            dic[CommonService.SpeicalType.SPE] = "100000000026834";
            dic[CommonService.SpeicalType.HSPE] = "100000000027341";
            dic[CommonService.SpeicalType.USPE] = "100000000029325";
            return dic;
        }

        /// <summary>
        /// Fills _ComboxCache for every type in InitComboxConfig, one XML document each, and
        /// returns at once when the cache already has any entry. Each Node element becomes a list
        /// keyed by its SourceName, and a later Node with the same SourceName replaces the earlier
        /// list.
        /// </summary>
        public void GetComboxItemList()
        {
            if (_ComboxCache != null && _ComboxCache.Count > 0) return;
            Dictionary<CommonService.SpeicalType, string> comboboxConfig = InitComboxConfig();

            foreach (CommonService.SpeicalType type in comboboxConfig.Keys)
            {
                Dictionary<string, List<ComboxItem>> dics = new Dictionary<string, List<ComboxItem>>();
                string code = comboboxConfig[type];
                // LoadSpecialData must be set. The text is trimmed before parsing so that leading
                // whitespace before an XML declaration does not make LoadXml fail.
                string str = LoadSpecialData.GetXml(code);
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(str.Trim());
                XmlNodeList nodes = doc.GetElementsByTagName("Node");
                string sourceName = string.Empty;
                string description= string.Empty;
                foreach (XmlNode n in nodes)
                {

                    List<ComboxItem> items = new List<ComboxItem>();

                    sourceName = n.Attributes["SourceName"].Value;

                    // Description is reset for every Node, so a missing attribute gives an empty
                    // string rather than the previous node's value.
                    if (n.Attributes["Description"] != null)
                    {
                        description = n.Attributes["Description"].Value;
                    }
                    else
                    {
                        description = string.Empty;
                    }
                    // A Node without children still gets a one-item list holding only its
                    // SourceName and Description, so that source is present in the cache.
                    if (n.ChildNodes.Count == 0)
                    {
                        ComboxItem item1 = new ComboxItem();
                        item1.SourceName = sourceName;
                        item1.Description = description;
                        items.Add(item1);
                        dics[sourceName] = items;
                    }
                    else
                    {
                        foreach (XmlNode childn in n.ChildNodes)
                        {
                            ComboxItem item = new ComboxItem();
                            item.SourceName = sourceName;
                            item.Description = description;
                            // Each public property of ComboxItem is filled from a child attribute
                            // with exactly the same name, so attribute names must match property
                            // names case by case. Enum properties are parsed by name; other
                            // properties receive the raw string and must therefore be
                            // string-typed.
                            PropertyInfo[] ps = item.GetType().GetProperties();
                            foreach (PropertyInfo p in ps)
                            {
                                if (childn.Attributes[p.Name] != null)
                                {
                                    if (p.PropertyType.IsEnum)
                                    {
                                        object enm = Enum.Parse(p.PropertyType, childn.Attributes[p.Name].Value);
                                        p.SetValue(item, enm, null);
                                    }
                                    else
                                    {
                                        // SourceName and Description always come from the parent
                                        // Node, even when the child repeats them.
                                        if (p.Name != "SourceName" && p.Name != "Description")
                                        {
                                            p.SetValue(item, childn.Attributes[p.Name].Value, null);
                                        }
                                    }
                                }
                            }
                            items.Add(item);
                        }
                        dics[sourceName] = items;
                    }
                }
                // Each type's dictionary is stored as soon as it is built, before the next type's
                // XML is loaded.
                _ComboxCache[type] = dics;
            }
        }

        /// <summary>
        /// Holds the combo-box items keyed by special type, then by source name, with each list in
        /// XML order. It starts empty rather than null, and GetComboxItems empties and refills it
        /// when the update flag is set.
        /// </summary>
        public Dictionary<CommonService.SpeicalType, Dictionary<string, List<ComboxItem>>> _ComboxCache = new Dictionary<CommonService.SpeicalType, Dictionary<string, List<ComboxItem>>>();


        public static string ReadFundCompcode()
        {
            // Reads the whole FundCompcode file under the KeySprite folder of
            // CommonContant.App.SdataDir as one string, and returns null when the file does not
            // exist. The StreamReader detects a byte order mark and otherwise reads UTF-8.
            string appDir = CommonContant.App.SdataDir;
            // Path.Combine keeps the forward slash inside the relative part as it is, and the
            // Windows file APIs accept it as a separator.
            string path = Path.Combine(appDir, "KeySprite/FundCompcode");
            string strdata;
            if (System.IO.File.Exists(path))
            {
                using (StreamReader sr = new StreamReader(path))
                {
                    strdata = sr.ReadToEnd();
                }
            }
            else
            {
                return null;
            }
            return strdata;
        }
    }
}
