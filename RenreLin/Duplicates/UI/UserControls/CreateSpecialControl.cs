/*
 * Creates the components of a special layout from XML layout nodes and gathers grid settings into
 * shared static collections. BuildControl clears those collections and then collects the known
 * type keys found among the nodes. If SCCompanyLnszie is among them, it creates a
 * SpecialUserControl, and for each matching node it builds the component, positions it as a
 * fraction of container c, applies its attribute nodes and registers it. Otherwise it only gathers
 * grid parameters and returns a null layout. CreateParam and AddParam fill gridcolumn, columnname,
 * dirparam and the SpecialStaticData lists, which callers read afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using TalreRo.SpecialCommon;
using TalreRo.BaseControls;
using TalreRo.SpecialEntity.Entity;
using SydeVel;
using RenreLin.ST;
using System.Drawing;
using TalreRo.Controls;
using LanraVel;
using TalreRo.SpecialEntity.Interface;


namespace RenreLin.UI.UserControls
{
    class CreateSpecialControl
    {
        /// <summary>
        /// Columns deserialized from every GridColumns element seen since the last BuildControl
        /// call; a column is added only when Contains finds no equal one already present.
        /// </summary>
        public static List<GridColumn> gridcolumn = new List<GridColumn>();

        /// <summary>
        /// Maps a column's Name to its Caption attribute; the first caption seen for a name is
        /// kept.
        /// </summary>
        public static Dictionary<string, string> columnname = new Dictionary<string, string>();

        /// <summary>
        /// Grid-level settings keyed by element or attribute name. The first value seen for a key
        /// is kept and later nodes cannot overwrite it, which is why BuildControl clears this
        /// before each build.
        /// </summary>
        public static Dictionary<string, string> dirparam = new Dictionary<string, string>();
        /// <summary>
        /// Parses one node's XML and copies selected child-element texts and root attributes into
        /// dirparam, then registers each GridColumns element as a column. For child elements only
        /// the first match is read, because GetElementsByTagName searches all descendants in
        /// document order and its indexer returns null when there is no match.
        /// </summary>
        private static void AddParam(string xml)
        {

            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);
            if (xd.DocumentElement.GetElementsByTagName("DataSourceName")[0] != null)
            {
                if (!dirparam.ContainsKey("DataSourceName"))
                {
                    dirparam.Add("DataSourceName", xd.DocumentElement.GetElementsByTagName("DataSourceName")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("NeedToGroup")[0] != null)
            {
                if (!dirparam.ContainsKey("NeedToGroup"))
                {
                    dirparam.Add("NeedToGroup", xd.DocumentElement.GetElementsByTagName("NeedToGroup")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("TogetherName")[0] != null)
            {
                if (!dirparam.ContainsKey("TogetherName"))
                {
                    dirparam.Add("TogetherName", xd.DocumentElement.GetElementsByTagName("TogetherName")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("TogetherBandCaption")[0] != null)
            {
                if (!dirparam.ContainsKey("TogetherBandCaption"))
                {
                    dirparam.Add("TogetherBandCaption", xd.DocumentElement.GetElementsByTagName("TogetherBandCaption")[0].InnerText);
                }
            }
            // ColumnsAsc and BlnOverCaption, like the compound-rate flags and RptRequestConnString
            // below, are read as attributes of the root element, not as child elements.
            if (xd.DocumentElement.Attributes["ColumnsAsc"] != null)
            {
                if (!dirparam.ContainsKey("ColumnsAsc"))
                {
                    dirparam.Add("ColumnsAsc", xd.DocumentElement.Attributes["ColumnsAsc"].Value);
                }
            }
            if (xd.DocumentElement.Attributes["BlnOverCaption"] != null)
            {
                if (!dirparam.ContainsKey("BlnOverCaption"))
                {
                    dirparam.Add("BlnOverCaption", xd.DocumentElement.Attributes["BlnOverCaption"].Value);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("StatisticsEngName")[0] != null)
            {
                if (!dirparam.ContainsKey("StatisticsEngName"))
                {
                    dirparam.Add("StatisticsEngName", xd.DocumentElement.GetElementsByTagName("StatisticsEngName")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("PageCount")[0] != null)
            {
                if (!dirparam.ContainsKey("PageCount"))
                {
                    dirparam.Add("PageCount", xd.DocumentElement.GetElementsByTagName("PageCount")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("TogetherInTopOrEnd")[0] != null)
            {
                if (!dirparam.ContainsKey("TogetherInTopOrEnd"))
                {
                    dirparam.Add("TogetherInTopOrEnd", xd.DocumentElement.GetElementsByTagName("TogetherInTopOrEnd")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("Block")[0] != null)
            {
                if (!dirparam.ContainsKey("Block"))
                {
                    dirparam.Add("Block", xd.DocumentElement.GetElementsByTagName("Block")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("BlockColumnName")[0] != null)
            {
                if (!dirparam.ContainsKey("BlockColumnName"))
                {
                    dirparam.Add("BlockColumnName", xd.DocumentElement.GetElementsByTagName("BlockColumnName")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("BlnRemoteFilterBlock")[0] != null)
            {
                if (!dirparam.ContainsKey("BlnRemoteFilterBlock"))
                {
                    dirparam.Add("BlnRemoteFilterBlock", xd.DocumentElement.GetElementsByTagName("BlnRemoteFilterBlock")[0].InnerText);
                }
            }
            if (xd.DocumentElement.GetElementsByTagName("NativeRespond")[0] != null)
            {
                if (!dirparam.ContainsKey("NativeRespond"))
                {
                    dirparam.Add("NativeRespond", xd.DocumentElement.GetElementsByTagName("NativeRespond")[0].InnerText);
                }
            }
            if (xd.DocumentElement.Attributes["BlnCompoundGrowthRate"] != null)
            {
                if (!dirparam.ContainsKey("BlnCompoundGrowthRate"))
                {
                    dirparam.Add("BlnCompoundGrowthRate", xd.DocumentElement.Attributes["BlnCompoundGrowthRate"].Value);
                }
            }
            if (xd.DocumentElement.Attributes["BlnCompoundAverage"] != null)
            {
                if (!dirparam.ContainsKey("BlnCompoundAverage"))
                {
                    dirparam.Add("BlnCompoundAverage", xd.DocumentElement.Attributes["BlnCompoundAverage"].Value);
                }
            }
            if (xd.DocumentElement.Attributes["RptRequestConnString"] != null)
            {
                if (!dirparam.ContainsKey("RptRequestConnString"))
                {
                    dirparam.Add("RptRequestConnString", xd.DocumentElement.Attributes["RptRequestConnString"].Value);
                }
            }
            
            // Finds GridColumns elements at any depth below the root, in document order.
            XmlNodeList MyNodeList = xd.DocumentElement.GetElementsByTagName("GridColumns");

            if (MyNodeList == null) 
            {
                return;
            }
            foreach (XmlNode node in MyNodeList)
            {

                GridColumn gcn = new GridColumn();
                if (node.Attributes != null)
                {
                    // Each GridColumns element needs Caption, Name and BandName attributes,
                    // because their values are read without a null check; a missing one throws
                    // NullReferenceException.
                    gcn.Deserialize(node);
                    if (!columnname.ContainsKey(gcn.Name))
                    {
                        columnname.Add(gcn.Name, node.Attributes["Caption"].Value);
                    }
                    // Hidden columns are recorded as Name and Caption joined with no separator:
                    // Name "Code" and Caption "Price" give "CodePrice".
                    if (gcn.Visible == false)
                    {
                        SpecialStaticData.DisShowColumn.Add(gcn.Name + node.Attributes["Caption"].Value);
                    }
                    if (!gridcolumn.Contains(gcn))
                    {
                        gridcolumn.Add(gcn);
                    }
                    // A blank BandName leaves the column outside every band. Otherwise its Name is
                    // appended to that band's list, which is created on the band's first column,
                    // so each band keeps its columns in document order.
                    if (!string.IsNullOrEmpty(node.Attributes["BandName"].Value.Trim()))
                    {
                        if (!SpecialStaticData.BandCaption.ContainsKey(node.Attributes["BandName"].Value))
                        {
                            List<string> strList=new List<string>();
                            strList.Add(node.Attributes["Name"].Value);
                            SpecialStaticData.BandCaption.Add(node.Attributes["BandName"].Value,strList);
                        }
                        else
                        {
                            SpecialStaticData.BandCaption[node.Attributes["BandName"].Value].Add(node.Attributes["Name"].Value);
                        }
                    }
                }                  
            }
        }



        /// <summary>
        /// Gathers grid parameters from the children of a grid node's first child. Because
        /// &amp;&amp; binds tighter than ||, a type name containing SCBandGridControl enters only
        /// when the parent has attributes, while one containing SCGridGontrol enters in every case.
        /// </summary>
        private static void CreateParam(XmlNode n, XmlNode parent, string strFullName)
        {
            if (parent != null && parent.Attributes != null && (strFullName.Contains("SCBandGridControl")) || (strFullName.Contains("SCGridGontrol")))
            {
                if (strFullName.Contains("SCBandGridControl"))
                {
                    // One band grid among the nodes sets IsBand for the whole build; only the
                    // start of BuildControl resets it.
                    SpecialStaticData.IsBand = true;
                }

                // Each grandchild's outer XML goes to AddParam as a separate document; a grid node
                // with no child element throws here.
                XmlNodeList MyNodeList = n.ChildNodes[0].ChildNodes;
                foreach (XmlNode node in MyNodeList)
                {
                    string picXml = node.OuterXml;
                    AddParam(picXml);
                }
            }
        }


        /// <summary>
        /// Build控件，取得控件相关的属性值算设置到controlinstance中
        /// </summary>
        public static void BuildControl(Control c, XmlNodeList nodes, CommonContant commonContant, LayoutlHelper layoutlHelper,out SpecialLayoutDetails reportLayout)
        {
            // For each node whose parent carries attributes, collects the first key of
            // commonContant.Types contained in its type attribute; the list only decides which
            // branch runs below.
            List<string> type=new List<string>();

            // The shared collections are cleared first because AddParam keeps the first value per
            // key, and entries left from an earlier build would mask the new ones.
            gridcolumn.Clear();
            dirparam.Clear();
            columnname.Clear();
            SpecialStaticData.IsBand = false;
            SpecialStaticData.BandCaption.Clear();
            SpecialStaticData.DisShowColumn.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode n = nodes[i];
                XmlNode parent = n.ParentNode;
                if (parent != null && parent.Attributes != null)
                {
                    if (n.Attributes != null)
                    {
                        string strFullName = n.Attributes["type"].Value;
                        foreach (string s in commonContant.Types.Keys)
                        {
                            if (strFullName.Contains(s))
                            {
                                type.Add(s);
                                break;
                            }
                        }
                    }
                }
            }
            SpecialLayoutDetails mainSpecialLayoutDetails = null;
            // One SCCompanyLnszie node anywhere among the nodes selects the full build; otherwise
            // grid parameters are still gathered, but reportLayout comes back null.
            if (type.Contains("SCCompanyLnszie"))
            {
                mainSpecialLayoutDetails = new SpecialUserControl();
            }
            else
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode node = nodes[i];
                    XmlNode parentnode = node.ParentNode;
                    // This loop reads the type attribute of every node, so in this branch each
                    // node must carry one.
                    string strFulltype = node.Attributes["type"].Value;
                    CreateParam(node, parentnode, strFulltype);
                }
                mainSpecialLayoutDetails = null;
            }

            if (mainSpecialLayoutDetails != null)
            {
                ((IForm)mainSpecialLayoutDetails).CommonContant = commonContant;
                ((IForm)mainSpecialLayoutDetails).LayoutlHelper = layoutlHelper;
                // Grid parameters are gathered in this loop too, so AddParam runs once per grid
                // node in either branch.
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode offsetnode = nodes[i];
                    XmlNode parentnode = offsetnode.ParentNode;
                    string strFulltype = offsetnode.Attributes["type"].Value;
                    CreateParam(offsetnode, parentnode, strFulltype);
                    if (parentnode != null && parentnode.Attributes != null)
                    {
                        if (strFulltype.Contains("SCCompanyLnszie"))
                        {

                            double offsetX = Convert.ToDouble(parentnode.Attributes["X"].Value);
                            double offsetY = Convert.ToDouble(parentnode.Attributes["Y"].Value);
                            double width = Convert.ToDouble(parentnode.Attributes["width"].Value);
                            double height = Convert.ToDouble(parentnode.Attributes["height"].Value);

                            // The type key is looked up from this node's own full type name, using
                            // the first matching key in the type table.
                            string typeStr = commonContant.Types.Keys.FirstOrDefault(s => strFulltype.Contains(s));

                            if (typeStr != null)
                            {

                                IEMComponenet HasCreateComponent = null;

                                // The created object is cast to IEMComponenet here and to Control
                                // further down, so the type registered for the key must implement
                                // both.
                                HasCreateComponent = (IEMComponenet)CommonService.CreateControlInstance(typeStr, (SpecialLayoutDetails)mainSpecialLayoutDetails);

                                IMainForm imf = HasCreateComponent as IMainForm;
                                // The container becomes the component's main form only when it
                                // implements IForm.
                                if (imf != null && c != null && c is IForm)
                                    imf.MainForm = c as IForm;

                                XmlNodeList xnl = offsetnode.ChildNodes[0].ChildNodes;

                                // Components that implement IPosition keep the raw fractions as
                                // well as the pixel placement set below.
                                IPosition ip = HasCreateComponent as IPosition;
                                if (ip != null)
                                {
                                    ip.XmlX = offsetX;
                                    ip.XmlY = offsetY;
                                    ip.XmlWidth = width;
                                    ip.XmlHeight = height;
                                }
                                // Set Position
                                Control control = (Control)HasCreateComponent;
                                control.SuspendLayout();
                                if (c != null)
                                {
                                    // The fractions scale against the container's current size:
                                    // with c at 800×600 and X 0.25, Y 0.1, width 0.5, height 0.4,
                                    // the control goes to (200, 60) with size 400×240, and the
                                    // casts drop any fraction of a pixel. Without a container, the
                                    // control keeps its default location and size.
                                    control.Location = new Point((int)(c.Width * offsetX), (int)(c.Height * offsetY));
                                    control.Size = new Size((int)(c.Width * width), (int)(c.Height * height));
                                }

                                // Each child of the node's first child describes one attribute to
                                // apply to the component.
                                foreach (XmlNode xmlnode in xnl)
                                {
                                    string XmlOfAttribute = xmlnode.OuterXml;
                                    EMAttribute emAttribute = null;

                                    // An element name with no case in GetAttributeObj gives null,
                                    // which fails the IXmlDeserialize test and takes the fallback
                                    // path.
                                    emAttribute = GetAttributeObj(xmlnode);

                                    if (emAttribute is IXmlDeserialize)
                                    {
                                        IXmlDeserialize sci = emAttribute as IXmlDeserialize;
                                        sci.Deserialize(HasCreateComponent, XmlOfAttribute);
                                    }
                                    else
                                    {
                                        //没有Attribute的处理
                                        string typeName = xmlnode.Attributes["Type"].Value;
                                        // The fallback needs a Type attribute on the element; when
                                        // no type key is contained in it, the element is skipped
                                        // without error.
                                        Type type1 = FindTypeFromString(typeName, commonContant);
                                        if (type1 != null)
                                        {
                                            EMAttribute scAttribute = GetScAttribute(XmlOfAttribute, type1);
                                            scAttribute.ParseXml(HasCreateComponent, XmlOfAttribute);
                                        }
                                    }
                                }

                                control.Visible = true;
                                // Adding to _listControls is what makes the component part of the
                                // returned layout.
                                mainSpecialLayoutDetails._listControls.Add(control);
                                if (control is IUserControl)
                                {
                                    // User controls set up their filters and combo data and are
                                    // docked to fill, so the parent's layout, not the Location and
                                    // Size computed above, decides their final bounds.
                                    IUserControl usc = (IUserControl)control;
                                    usc.InitFilterControls();
                                    usc.InitComboxData();
                                    ((Control)usc).Dock = DockStyle.Fill;
                                }
                                // ResumeLayout(false) ends the suspension without forcing an
                                // immediate layout pass.
                                control.ResumeLayout(false);

                            }
                        }
                    }
                }
            }
            // Null unless the SCCompanyLnszie branch ran.
            reportLayout = mainSpecialLayoutDetails;  
        }

        /// <summary>
        /// 得到实体类
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static EMAttribute GetScAttribute(string xml, Type type)
        {
            // CommonService.Deserialize builds an object of the given type from the XML, and the
            // cast requires that object to be an EMAttribute.
            return (EMAttribute)CommonService.Deserialize(xml, type);
        }

        /// <summary>
        /// 通过string得到type
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Type FindTypeFromString(string name ,CommonContant CommonContant)
        {
           
            // Matching is by substring, and the first key in the table's enumeration order wins,
            // so a key contained in another key's type name can shadow it; null means no key is
            // contained in name.
            foreach (string s in CommonContant.Types.Keys)
            {
                if (name.Contains(s))
                {
                    return CommonContant.Types[s];
                }
            }
            return null;
        }

        /// <summary>
        /// Maps an attribute element's name, matched exactly and case-sensitively, to a new empty
        /// attribute object of the matching class; any other name returns null.
        /// </summary>
        private static EMAttribute GetAttributeObj(XmlNode xnode)
        {

            EMAttribute emattrobj = null;

            switch (xnode.Name)
            {
                case "PannelAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.PannelAttribute();
                    break;
                case "BlockAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.BlockAttribute();
                    break;
                case "EMChartAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.EMChartAttribute();
                    break;
                case "EMImageAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.EMImageAttribute();
                    break;
                case "ExpainAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.ExpainAttribute();
                    break;
                case "GridColumnsAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.GridColumnsAttribute();
                    break;
                case "SCAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.SCAttribute();
                    break;
                case "TabGridAttribute":
                    emattrobj = new TalreRo.SpecialAttribute.TabGridAttribute();
                    break;
            }

            return emattrobj;
        }
    }
}
