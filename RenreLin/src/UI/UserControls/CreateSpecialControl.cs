/*
 * Turns a list of XML layout nodes into a report layout. BuildControl first matches each node's
 * type attribute against the keys of commonContant.Types. When a root node of type SCCompanyLnszie
 * is present, it creates a SpecialUserControl, builds one control per root node, places it as
 * fractions of the host's size and applies the node's attribute children to it; otherwise it only
 * gathers report parameters. Along the way, CreateParam passes the Entity children of grid nodes
 * to AddParam, which fills the static dictionaries here and the collections of SpecialStaticData.
 * BuildControl clears this shared static state at its start, so the state holds the latest build's
 * settings until the next build.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalreRo.SpecialEntity.Entity;
using System.Xml;
using TalreRo.SpecialCommon;
using System.Windows.Forms;
using TalreRo;
using TalreRo.BaseControls;
using TalreRo.Controls;
using System.Drawing;
using TalreRo.SpecialEntity.Interface;
using SydeVel;
using LanraVel;

namespace RenreLin.UI.UserControls
{
    internal class CreateSpecialControl
    {
        /// <summary>
        /// GridColumn objects read from GridColumns elements; a column is added only when Contains
        /// does not already find it.
        /// </summary>
        public static List<GridColumn> gridcolumn = new List<GridColumn>();
        /// <summary>
        /// Maps each column Name to its Caption attribute; the first caption seen for a name is
        /// kept.
        /// </summary>
        public static Dictionary<string, string> columnname = new Dictionary<string, string>();
        /// <summary>
        /// Report-level settings keyed by the element or root attribute they came from; across all
        /// Entity fragments of one build, the first value found for a key is kept.
        /// </summary>
        public static Dictionary<string, string> dirparam = new Dictionary<string, string>();
        #region 应该不是这里该做的
        /// <summary>
        /// Parses one Entity fragment. Elements are found with GetElementsByTagName, which searches
        /// every descendant of the root, so a setting may sit at any depth; attribute settings are
        /// read only from the root element. Each setting is stored as raw text and only if its key
        /// is still absent.
        /// </summary>
        private static void AddParam(string xml)
        {
            XmlDocument xd = new XmlDocument();
            xd.LoadXml(xml);

            #region DataSources
            if (xd.DocumentElement.GetElementsByTagName("DataSourceName")[0] != null && !dirparam.ContainsKey("DataSourceName"))
            {
                dirparam.Add("DataSourceName", xd.DocumentElement.GetElementsByTagName("DataSourceName")[0].InnerText);
            }
            if (xd.DocumentElement.GetElementsByTagName("NeedToGroup")[0] != null && !dirparam.ContainsKey("NeedToGroup"))
            {
                dirparam.Add("NeedToGroup", xd.DocumentElement.GetElementsByTagName("NeedToGroup")[0].InnerText);
            }
            if (xd.DocumentElement.GetElementsByTagName("TogetherName")[0] != null && !dirparam.ContainsKey("TogetherName"))
            {
                dirparam.Add("TogetherName", xd.DocumentElement.GetElementsByTagName("TogetherName")[0].InnerText);
            }
            if (xd.DocumentElement.GetElementsByTagName("TogetherBandCaption")[0] != null && !dirparam.ContainsKey("TogetherBandCaption"))
            {
                dirparam.Add("TogetherBandCaption", xd.DocumentElement.GetElementsByTagName("TogetherBandCaption")[0].InnerText);
            }
            if (xd.DocumentElement.Attributes["ColumnsAsc"] != null && !dirparam.ContainsKey("ColumnsAsc"))
            {
                dirparam.Add("ColumnsAsc", xd.DocumentElement.Attributes["ColumnsAsc"].Value);//排序
            }
            if (xd.DocumentElement.Attributes["BlnOverCaption"] != null && !dirparam.ContainsKey("BlnOverCaption"))
            {
                dirparam.Add("BlnOverCaption", xd.DocumentElement.Attributes["BlnOverCaption"].Value);//是否对列名进行翻译
            }
            if (xd.DocumentElement.GetElementsByTagName("StatisticsEngName")[0] != null && !dirparam.ContainsKey("StatisticsEngName"))
            {
                dirparam.Add("StatisticsEngName", xd.DocumentElement.GetElementsByTagName("StatisticsEngName")[0].InnerText);
            }
            if (xd.DocumentElement.GetElementsByTagName("PageCount")[0] != null && !dirparam.ContainsKey("PageCount"))
            {
                dirparam.Add("PageCount", xd.DocumentElement.GetElementsByTagName("PageCount")[0].InnerText);//加载条数
            }
            if (xd.DocumentElement.GetElementsByTagName("TogetherInTopOrEnd")[0] != null && !dirparam.ContainsKey("TogetherInTopOrEnd"))
            {
                dirparam.Add("TogetherInTopOrEnd", xd.DocumentElement.GetElementsByTagName("TogetherInTopOrEnd")[0].InnerText);//汇总加在末有还是首
            }
            if (xd.DocumentElement.GetElementsByTagName("Block")[0] != null && !dirparam.ContainsKey("Block"))
            {
                dirparam.Add("Block", xd.DocumentElement.GetElementsByTagName("Block")[0].InnerText);//板块
            }
            if (xd.DocumentElement.GetElementsByTagName("BlockColumnName")[0] != null && !dirparam.ContainsKey("BlockColumnName"))
            {
                dirparam.Add("BlockColumnName", xd.DocumentElement.GetElementsByTagName("BlockColumnName")[0].InnerText);//板块对应的列名
            }
            if (xd.DocumentElement.GetElementsByTagName("BlnRemoteFilterBlock")[0] != null && !dirparam.ContainsKey("BlnRemoteFilterBlock"))
            {
                dirparam.Add("BlnRemoteFilterBlock", xd.DocumentElement.GetElementsByTagName("BlnRemoteFilterBlock")[0].InnerText);//是否支持远程数据过滤
            }
            if (xd.DocumentElement.GetElementsByTagName("NativeRespond")[0] != null && !dirparam.ContainsKey("NativeRespond"))
            {
                dirparam.Add("NativeRespond", xd.DocumentElement.GetElementsByTagName("NativeRespond")[0].InnerText);//本土化响应
            }
            if (xd.DocumentElement.GetElementsByTagName("NativeRespond")[0] != null && !dirparam.ContainsKey("NativeRespond"))
            {
                dirparam.Add("NativeRespond", xd.DocumentElement.GetElementsByTagName("NativeRespond")[0].InnerText);//本土化响应
            }
            if (xd.DocumentElement.Attributes["BlnCompoundGrowthRate"] != null && !dirparam.ContainsKey("BlnCompoundGrowthRate"))
            {
                dirparam.Add("BlnCompoundGrowthRate", xd.DocumentElement.Attributes["BlnCompoundGrowthRate"].Value);
            }
            if (xd.DocumentElement.Attributes["BlnCompoundAverage"] != null && !dirparam.ContainsKey("BlnCompoundAverage"))
            {
                dirparam.Add("BlnCompoundAverage", xd.DocumentElement.Attributes["BlnCompoundAverage"].Value);
            }
            if (xd.DocumentElement.Attributes["RptRequestConnString"] != null && !dirparam.ContainsKey("RptRequestConnString"))
            {
                dirparam.Add("RptRequestConnString", xd.DocumentElement.Attributes["RptRequestConnString"].Value);
            }
            #endregion

            // Each GridColumns element anywhere under the root becomes one GridColumn; with none,
            // the loop below adds nothing.
            XmlNodeList xnl = xd.DocumentElement.GetElementsByTagName("GridColumns");
            if (xnl == null)
            {
                return;
            }
            foreach (XmlNode xn in xnl)
            {
                GridColumn g = new GridColumn();
                // Nodes without attributes are skipped entirely. The Name and Visible values used
                // below come from g.Deserialize.
                if (xn.Attributes != null)
                {
                    g.Deserialize(xn);

                    // The Caption attribute is read without a null check, so every GridColumns
                    // node that has attributes must carry it; BandName may be left out.
                    if (!columnname.ContainsKey(g.Name))
                    {
                        columnname.Add(g.Name, xn.Attributes["Caption"].Value);
                    }
                    // Hidden columns are recorded as Name and Caption joined with no separator:
                    // Name "Close" and Caption "Price" give "ClosePrice".
                    if (!g.Visible)
                    {
                        RenreLin.ST.SpecialStaticData.DisShowColumn.Add(g.Name + xn.Attributes["Caption"].Value);
                    }
                    if (!gridcolumn.Contains(g))
                    {
                        gridcolumn.Add(g);
                    }
                    // A BandName that is missing or only blanks leaves the column out of band
                    // grouping. Otherwise the column's Name attribute is appended to that band's
                    // list in BandCaption, and the list is created on first use; the key is the
                    // untrimmed BandName, so "A " and "A" form separate bands.
                    if (!string.IsNullOrEmpty(xn.Attributes["BandName"]?.Value.Trim()))
                    {
                        if (!RenreLin.ST.SpecialStaticData.BandCaption.ContainsKey(xn.Attributes["BandName"].Value))
                        {
                            List<string> list = new List<string>();
                            list.Add(xn.Attributes["Name"].Value);
                            RenreLin.ST.SpecialStaticData.BandCaption.Add(xn.Attributes["BandName"].Value, list);
                        }
                        else
                        {
                            RenreLin.ST.SpecialStaticData.BandCaption[xn.Attributes["BandName"].Value].Add(xn.Attributes["Name"].Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a type containing SCGridGontrol qualifies even
        /// without a parent, while SCBandGridControl needs a parent with attributes and also sets
        /// IsBand. The first child of n is taken as the Entity container, and each of its children
        /// is parsed by AddParam as its own XML.
        /// </summary>
        private static void CreateParam(XmlNode n, XmlNode parent, string strFullName)
        {
            //添加汇合窗口。
            if (parent != null && parent.Attributes != null && strFullName.Contains("SCBandGridControl") || strFullName.Contains("SCGridGontrol"))//表格自己带的带汇总的
            {
                if (strFullName.Contains("SCBandGridControl"))
                {
                    RenreLin.ST.SpecialStaticData.IsBand = true;
                }
                XmlNodeList xl = n.ChildNodes[0].ChildNodes;//取xml中的Entity节点
                foreach (XmlNode xnl in xl)
                {
                    string xml = xnl.OuterXml;
                    AddParam(xml);
                }
            }
        }
        #endregion

        /// <summary>
        /// 创建控件访问
        /// </summary>
        /// <param name="c"></param>
        /// <param name="nodes"></param>
        /// <param name="commonContant"></param>
        /// <param name="layoutlHelper"></param>
        /// <param name="reportLayout"></param>
        public static void BuildControl(Control c, XmlNodeList nodes, CommonContant commonContant, LayoutlHelper layoutlHelper, out SpecialLayoutDetails reportLayout)
        {
            // For each node, holds the first key of commonContant.Types contained in its type
            // name, or null when the node fails the null checks or no key matches. Matching is by
            // substring, so the order of the keys decides when more than one matches.
            List<string> xa = new List<string>();
            // Resets the shared static collections and IsBand, so after this call they hold only
            // what this layout's nodes add.
            gridcolumn.Clear();
            dirparam.Clear();
            columnname.Clear();
            RenreLin.ST.SpecialStaticData.IsBand = false;
            RenreLin.ST.SpecialStaticData.BandCaption.Clear();
            RenreLin.ST.SpecialStaticData.DisShowColumn.Clear();
            for (int i = 0; i < nodes.Count; i++)
            {
                XmlNode node = nodes[i];//取到scmainform节点
                XmlNode parent = node.ParentNode;//取到parent节点
                if (parent != null && parent.Attributes != null && node.Attributes != null)
                {
                    string strFullName = node.Attributes["type"].Value;
                    foreach (string s in commonContant.Types.Keys)
                    {
                        if (strFullName.Contains(s))
                        {
                            xa.Add(s);
                            break;
                        }
                    }
                }
                // Pads xa with null when the node matched no key, which keeps xa[i] aligned with
                // nodes[i] for the instance lookup further down.
                if (xa.Count <= i)
                {
                    xa.Add(null);
                }
            }
            SpecialLayoutDetails emLayout = null;
            // A layout with a root node produces a SpecialUserControl. Otherwise only the report
            // parameters are collected and reportLayout comes back null.
            if (xa.Contains("SCCompanyLnszie"))//如果是根节点，那么。。
            {
                emLayout = new SpecialUserControl();
            }
            else
            {
                // Unlike the first loop, this one reads the type attribute of every node without
                // null checks, so each node must carry it.
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode n = nodes[i];//取到scmainform节点
                    XmlNode parent = n.ParentNode;//取到parent节点
                    string strFullName = n.Attributes["type"].Value;
                    CreateParam(n, parent, strFullName);//为报表的首控件添加其他控件没有的属性（数据源）
                }
                emLayout = null;
            }
            if (emLayout != null)
            {
                // The layout gets the shared type table and helper before any control is created
                // from it.
                emLayout.CommonContant = commonContant;
                emLayout.LayoutlHelper = layoutlHelper;
                IEMComponenet em;
                IMainForm fm;
                for (int i = 0; i < nodes.Count; i++)
                {
                    XmlNode n = nodes[i];//取到scmainform节点
                    XmlNode parent = n.ParentNode;//取到parent节点
                    string strFullName = n.Attributes["type"].Value;
                    // CreateParam runs for every node here as well, so report parameters are
                    // collected whether or not a root node is present.
                    CreateParam(n, parent, strFullName);//为报表的首控件添加其他控件没有的属性（数据源）
                    if (parent != null && parent.Attributes != null)
                    {
                        // Only nodes whose type contains SCCompanyLnszie become controls; any
                        // other node contributes only through CreateParam.
                        if (strFullName.Contains("SCCompanyLnszie"))//如果是根节点，那么。。
                        {
                            //根节点的位置不需要改，因为这是一个UserControl，其实根节点就是全部的。大小呢，根据XML里的大小，哪里显示都一样

                            double x = Convert.ToDouble(parent.Attributes["X"].Value);
                            // The parent's X, Y, width and height are parsed before the instance
                            // check, so they must be present and numeric even for a node that is
                            // then skipped for a null instance.
                            double y = Convert.ToDouble(parent.Attributes["Y"].Value);
                            double width = Convert.ToDouble(parent.Attributes["width"].Value);
                            double height = Convert.ToDouble(parent.Attributes["height"].Value);
                            string instance = xa[i];
                            if (instance == null)//没有找到对应的类型，那么这个是一个对象的属性值
                            {
                                continue;
                            }
                            em = null;
                            em = (IEMComponenet)CommonService.CreateControlInstance(instance, emLayout);//创建一个新的実体，传入emLayout，是为了添加页控件，其实Page也是一个控件，在控件中才能找到自己的FindForm()
                            fm = em as IMainForm;
                            // The host becomes the control's MainForm only when it is an IForm.
                            if (fm != null && c != null && c is IForm)
                            {
                                fm.MainForm = c as IForm;
                            }
                            // The first child of n holds the attribute nodes that configure the
                            // new control.
                            XmlNodeList xnl = n.ChildNodes[0].ChildNodes;//取xml中的ChildNodes节点
                            IPosition ip = em as IPosition;
                            if (ip != null)
                            {
                                ip.XmlX = x;
                                ip.XmlY = y;
                                ip.XmlWidth = width;
                                ip.XmlHeight = height;
                            }
                            Control control = (Control)em;

                            #region 位置代码

                            //控件定位
                            control.SuspendLayout();
                            if (c != null)
                            {
                                // Position and size are fractions of the host, truncated to whole
                                // pixels: with a host 800 wide and 600 high, X 0.25 and width 0.5
                                // give a left edge of 200 and a width of 400. With no host, only
                                // the IPosition values above are set.
                                control.Location = new Point((int)(c.Width * x), (int)(c.Height * y));
                                control.Size = new Size((int)(c.Width * width), (int)(c.Height * height));
                            }
                            foreach (XmlNode scxmlnode in xnl)
                            {
                                string xml = scxmlnode.OuterXml;
                                EMAttribute attr = null;
                                // A known element name yields a dedicated attribute object; when
                                // that object implements IXmlDeserialize, it reads the XML into em
                                // itself. Any other case, including an unknown name for which
                                // GetAttributeObj returns null, falls through to the Type-based
                                // lookup.
                                attr = GetAttributeObj(scxmlnode);
                                if (attr is IXmlDeserialize)
                                {
                                    IXmlDeserialize ixml = attr as IXmlDeserialize;
                                    ixml.Deserialize(em, xml);
                                }
                                else
                                {
                                    // In this branch the Type attribute is required; its text is
                                    // matched by substring against commonContant.Types, and a node
                                    // with no matching type is skipped.
                                    string type = scxmlnode.Attributes["Type"].Value;//转成EMChart
                                    System.Type t = FindTypeFromString(type, commonContant);
                                    if (t != null)
                                    {
                                        attr = GetScAttribute(xml, t);
                                        attr.ParseXml(em, xml);
                                    }
                                }
                            }
                            control.Visible = true;
                            // Every built control is registered in the layout's _listControls.
                            emLayout._listControls.Add(control);
                            if (control is IUserControl)
                            {
                                IUserControl initControl = (IUserControl)control;
                                initControl.InitFilterControls();
                                initControl.InitComboxData();
                                // The user control fills its parent, so docking replaces the
                                // position and size set above once layout runs.
                                initControl.Dock = DockStyle.Fill;
                            }
                            // Passing false resumes layout logic without forcing the pending
                            // layout at once.
                            control.ResumeLayout(false);
                            #endregion
                        }//如果是根节点Over
                    }

                }
            }
            // Null when no root node was found; in that case only the static parameter collections
            // were filled.
            reportLayout = emLayout;
        }


        /// <summary>
        /// Casts whatever CommonService.Deserialize returns for the XML and type; a non-null result
        /// that is not an EMAttribute throws InvalidCastException.
        /// </summary>
        public static EMAttribute GetScAttribute(string xml, System.Type type)
        {            
            return (EMAttribute)CommonService.Deserialize(xml, type);
        }
        /// <summary>
        /// Returns the type of the first key contained in name, in the order Keys yields them, or
        /// null when none matches; BuildControl uses the same substring rule when it fills xa.
        /// </summary>
        public static System.Type FindTypeFromString(string name ,CommonContant CommonContant)
        {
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
        /// Maps an attribute element's name to a new instance of the matching attribute class and
        /// returns null for any other name.
        /// </summary>
        private static SydeVel.EMAttribute GetAttributeObj(XmlNode xnode)
        {
            SydeVel.EMAttribute newAttributeObj = null;
            switch (xnode.Name)
            {
                case "PannelAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.PannelAttribute();
                    break;
                case "BlockAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.BlockAttribute();
                    break;
                case "EMChartAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.EMChartAttribute();
                    break;
                case "EMImageAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.EMImageAttribute();
                    break;
                case "ExpainAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.ExpainAttribute();
                    break;
                case "GridColumnsAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.GridColumnsAttribute();
                    break;
                case "SCAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.SCAttribute();
                    break;
                case "TabGridAttribute":
                    newAttributeObj = new TalreRo.SpecialAttribute.TabGridAttribute();
                    break;
            }

            return newAttributeObj;
        }

    }
}
