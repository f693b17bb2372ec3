/*
 * Keeps a chart component's display and data-source options and moves them between saved XML text
 * and a live component. GeneraterXml turns the whole instance into text with
 * CommonService.Serialize. ParseXml copies this instance's values onto a component, and
 * Deserialize reads saved text straight onto a component. Both copy paths reach component
 * properties only by string name through CommonService.SetProperty, so renaming a property on
 * either side leaves the strings here pointing at the old name. Deserialize sets scalar options
 * first, then rebuilds the two adaptor objects and the RecSourceType list. Any exception stops it
 * silently at that point.
 */
using System;
using System.Collections.Generic;
using LanraVel;
using SydeVel;
using TalreRo.SpecialEntity;
using System.Xml;
using TalreRo.SpecialEntity.Interface;
using TalreRo.Controls;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Attribute;
using TalreRo.SpecialEntity.ChartEntity;
using System.Xml.Serialization;


namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// Settings for a chart component. GeneraterXml saves them through CommonService.Serialize,
    /// ParseXml pushes this instance's values onto a component, and Deserialize reads saved XML
    /// straight onto a component without filling this instance.
    /// </summary>
    [Serializable]
    public class EMChartAttribute : EMAttribute, IXmlDeserialize
    {
        /// <summary>
        /// Starts null. Deserialize never reads or fills this field; it builds its own list from
        /// the XML, so after a load the component's list and this field are unrelated objects.
        /// </summary>
        private List<int> _recSourceType;
        /// <summary>
        /// Several fields start as true here; a saved document that leaves out one of these options
        /// leaves it true after loading, not false.
        /// </summary>
        private bool _blnAtuoHide = true;
        /// <summary>
        /// A plain int with no range check in this class; on load the component gets whatever
        /// int.Parse yields from the LegendPosition element.
        /// </summary>
        private int _legendPosition;
        private bool _mergeCaption = true;
        private bool _blnRowToColumn;
        /// <summary>
        /// Both ParseXml and Deserialize pass this as raw text; nothing in this class evaluates the
        /// expression.
        /// </summary>
        private string _strExpressionOfCaption;
        private int _intGroupRow;
        private bool _showSideBar;
        private bool _blnMultyCheck;
        private bool _showSimpleCombox = true;
        private bool _showTitle = true;
        private bool _showSideTitle;
        private bool _isResponseFilter;
        private bool _isResponseNative;
        private bool _isGroup;
        private bool _isReplace;
        private int _angle;
        private string _formatString;
        /// <summary>
        /// Left at DatePart's zero value unless set; Deserialize changes the component's DatePart
        /// only when a DatePart attribute is present.
        /// </summary>
        private DatePart _datePart;
        private bool _showDateControl = true;
        private bool _showCanSelectedChartType = true;
        private bool _blnAtuoRange;
        private int _gridSpacing;
        private bool _blnAtuoRight;
        private int _dataCount;
        private bool _blnDest = true;
        private bool _blnGrouByRowToColumn;
        /// <summary>
        /// These three fields have no initializer and stay null until assigned. XmlSerializer omits
        /// null element members, so a save taken while they are null has no matching element, and
        /// Deserialize then does not touch the component's values for them.
        /// </summary>
        DataSourceAdaptor _dataSourceAdaptor;
        ChartDisplayAdaptor _chartStyle;
        string _customizor;
        private bool _blnSum;
        private string _otherCaption;
        #region 属性

        /// <summary>
        /// Deserialize finds its attribute holder by taking the parent of the first
        /// "dataSourceAdaptor" element, so the XML name of this property must stay as it is.
        /// </summary>
        [Remark("图形数据源")]
        [CustomSetValue("PelriVex.FM.SpecialConfigControls.ChartSettingForm, PelriVex.FM.SpecialConfigControls")]
        [XmlElement]
        [CustomProperty]
        public DataSourceAdaptor dataSourceAdaptor
        {
            get { return _dataSourceAdaptor; }
            set { _dataSourceAdaptor = value; }
        }
        /// <summary>
        /// Saved as an element, so on load it comes back as a new ChartDisplayAdaptor built by that
        /// type's own Deserialize from the ChartStyle node, not by XmlSerializer.
        /// </summary>
        [Postulate("dataSourceAdaptor")]
        [Remark("图形数据源类型")]
        [XmlElement]
        [CustomSetValue("FM.ChartControlAttribute.Costumizor.ChartDisplayConfigure,  PelriVex.FM.SpecialControlSet")]
        public ChartDisplayAdaptor ChartStyle
        {
            get { return _chartStyle; }
            set { _chartStyle = value; }
        }

        /// <summary>
        /// Deserialize sets this from the element's InnerText, so an empty Customizor element gives
        /// the component an empty string, and text inside any child elements is joined into that
        /// one string.
        /// </summary>
        [Remark("图形配置图表样式")]
        [XmlElement]
        public string Customizor
        {
            get { return _customizor; }
            set { _customizor = value; }
        }

        /// <summary>
        /// With XmlElement on a list, XmlSerializer writes one RecSourceType element per entry with
        /// no wrapping element, which is the shape Deserialize collects. For example, entries 1 and
        /// 3 save as two RecSourceType elements and load back as the list [1, 3].
        /// </summary>
        [Remark("图形获取数据通道类型")]
        [XmlElement]
        [CustomSetValue("PelriVex.FM.SpecialStatistics.SpecialControlSet.ChartControl.SetRecSourceForm, PelriVex.FM.SpecialControlSet")]
        [CustomProperty]
        public List<int> RecSourceType
        {
            get
            {
                return _recSourceType;
            }
            set
            {
                _recSourceType = value;
            }
        }
        /// <summary>
        /// Saved as an element, not an attribute, so Deserialize finds it by tag name rather than
        /// on the adaptor holder element.
        /// </summary>
        [Remark("图例位置")]
        [CustomProperty]
        [XmlElement]
        public int LegendPosition
        {
            get { return _legendPosition; }
            set { _legendPosition = value; }
        }
        [Remark("是否不完美自动去重叠")]
        [XmlElement]
        [CustomProperty]
        public bool BlnAtuoHide
        {
            get { return _blnAtuoHide; }
            set { _blnAtuoHide = value; }
        }
        [Remark("标题是否与多表头合并")]
        [XmlAttribute]
        [CustomProperty]
        public bool MergeCaption
        {
            get { return _mergeCaption; }
            set { _mergeCaption = value; }
        }
        [Remark("横向取数据")]
        [XmlAttribute]
        [CustomProperty]
        public bool BlnRowToColumn
        {
            get
            {
                return _blnRowToColumn;
            }
            set
            {
                _blnRowToColumn = value;
            }
        }
        /// <summary>
        /// A separate flag from BlnRowToColumn; ParseXml and Deserialize copy the two
        /// independently, and nothing in this class sets one when the other changes.
        /// </summary>
        [Remark("横向分组取数据")]
        [XmlAttribute]
        [CustomProperty]
        public bool BlnGrouByRowToColumn
        {
            get
            {
                return _blnGrouByRowToColumn;
            }
            set
            {
                _blnGrouByRowToColumn = value;
            }
        }
        [Remark("横向取数据标题表达式")]
        [XmlAttribute]
        [CustomProperty]
        public string StrExpressionOfCaption
        {
            get { return _strExpressionOfCaption; }
            set { _strExpressionOfCaption = value; }
        }
        /// <summary>
        /// Parsed with int.Parse on load, with no range check here, so a saved IntGroupRow="-1"
        /// reaches the component as -1.
        /// </summary>
        [Remark("显示指定行")]
        [XmlAttribute]
        [CustomProperty]
        public int IntGroupRow
        {
            get { return _intGroupRow; }
            set { _intGroupRow = value; }
        }
        [Remark("图形显示右侧多选栏")]
        [XmlAttribute]
        [CustomProperty]
        public bool ShowSideBar
        {
            get
            {
                return this._showSideBar;
            }
            set
            {
                this._showSideBar = value;
            }
        }
        [Remark("右侧多选栏单选控制")]
        [XmlAttribute]
        [CustomProperty]
        public bool BlnMultyCheck
        {
            get
            {
                return this._blnMultyCheck;
            }
            set
            {
                this._blnMultyCheck = value;
            }
        }
        [Remark("显示下拉框栏")]
        [XmlAttribute]
        [CustomProperty]
        public bool ShowSimpleCombox
        {
            get
            {
                return _showSimpleCombox;
            }
            set
            {
                _showSimpleCombox = value;
            }
        }
        [Remark("显示标题")]
        [XmlAttribute]
        [CustomProperty]
        public bool ShowTitle
        {
            get
            {
                return _showTitle;
            }
            set
            {
                _showTitle = value;
            }
        }
        [Remark("显示侧标题")]
        [XmlAttribute]
        [CustomProperty]
        public bool ShowSideTitle
        {
            get
            {
                return _showSideTitle;
            }
            set
            {
                _showSideTitle = value;
            }
        }

        [Remark("响应过滤条件")]
        [XmlAttribute]
        [CustomProperty]
        public bool IsResponseFilter
        {
            get
            {
                return _isResponseFilter;
            }
            set
            {
                _isResponseFilter = value;
            }
        }
        [Remark("响应联动条件")]
        [XmlAttribute]
        [CustomProperty]
        public bool IsResponseNative
        {
            get
            {
                return _isResponseNative;
            }
            set
            {
                _isResponseNative = value;
            }
        }
        [Remark("请求统计")]
        [XmlAttribute]
        [CustomProperty]
        public bool IsGroup
        {
            get
            {
                return _isGroup;
            }
            set
            {
                _isGroup = value;
            }
        }
        [Remark("替换统计名")]
        [XmlAttribute]
        [CustomProperty]
        public bool IsReplace
        {
            get
            {
                return _isReplace;
            }
            set
            {
                _isReplace = value;
            }
        }

        /// <summary>
        /// Saved as an XML attribute; for example Angle="45" loads as 45 and Angle="-30" as -30,
        /// with no limit to a range of degrees.
        /// </summary>
        [Remark("X轴标题旋转角度")]
        [XmlAttribute]
        [CustomProperty]
        public int Angle
        {
            get
            {
                return this._angle;
            }
            set
            {
                this._angle = value;
            }
        }
        /// <summary>
        /// Passed on as raw text; nothing in this class checks it as a format pattern.
        /// </summary>
        [Remark("时间类型格式化")]
        [XmlAttribute]
        [CustomProperty]
        public string FormatString
        {
            get
            {
                return this._formatString;
            }
            set
            {
                this._formatString = value;
            }
        }

        /// <summary>
        /// XmlSerializer writes an enum attribute as the member name, which is a form the
        /// Enum.Parse call in Deserialize reads back.
        /// </summary>
        [Remark("时间格式化类型")]
        [XmlAttribute]
        [CustomProperty]
        public DatePart DatePart
        {
            get
            {
                return _datePart;
            }
            set
            {
                _datePart = value;
            }
        }
        [Remark("是否显示时间格式化控件")]
        [XmlAttribute]
        [CustomProperty]
        public bool ShowDateControl
        {
            get
            {
                return _showDateControl;
            }
            set
            {
                _showDateControl = value;
            }
        }
        /// <summary>
        /// The property and the XML attribute are named BlnShowCanSelectedChartType while the field
        /// is _showCanSelectedChartType; the string names in ParseXml and Deserialize follow the
        /// property.
        /// </summary>
        [Remark("提供图形选择功能")]
        [XmlAttribute]
        [CustomProperty]
        public bool BlnShowCanSelectedChartType
        {
            get
            {
                return _showCanSelectedChartType;
            }
            set
            {
                _showCanSelectedChartType = value;
            }
        }

        [Remark("自动设置Y轴的刻度")]
        [XmlAttribute]
        [CustomProperty]
        public bool BlnAtuoRange
        {
            get
            {
                return this._blnAtuoRange;
            }
            set
            {
                this._blnAtuoRange = value;
            }
        }
        /// <summary>
        /// No range check; the default 0 is pushed to the component by ParseXml like any other
        /// value.
        /// </summary>
        [Remark("Y轴刻度间距")]
        [XmlAttribute]
        [CustomProperty]
        public int GridSpacing
        {
            get
            {
                return this._gridSpacing;
            }
            set
            {
                this._gridSpacing = value;
            }

        }
        [Remark("与Y轴设置一起自动右轴显示")]
        [XmlAttribute]
        [CustomProperty]
        public bool BlnAtuoRight
        {
            get
            {
                return this._blnAtuoRight;
            }
            set
            {
                this._blnAtuoRight = value;
            }
        }
        /// <summary>
        /// Read on load from the element's InnerText with int.Parse, which accepts surrounding
        /// white space: a DataCount element holding " 10 " gives 10, while "10.5" throws and ends
        /// the load.
        /// </summary>
        [Remark("取数据的条数")]
        [XmlElement]
        [CustomProperty]
        public int DataCount
        {
            get { return _dataCount; }
            set { _dataCount = value; }
        }
        [Remark("取数据方向")]
        [XmlElement]
        [CustomProperty]        
        public bool BlnDest
        {
            get { return _blnDest; }
            set { _blnDest = value; }
        }
        [Remark("是否对其他数据汇总")]
        [XmlElement]
        [CustomProperty]
        public bool BlnSum
        {
            get { return _blnSum; }
            set { _blnSum = value; }
        }
        /// <summary>
        /// ParseXml passes null when this was never set, while Deserialize sets it only when an
        /// OtherCaption element exists, and an empty element gives an empty string.
        /// </summary>
        [Remark("汇总的显示名")]
        [XmlElement]
        [CustomProperty]
        public string OtherCaption
        {
            get { return _otherCaption; }
            set { _otherCaption = value; }
        }
        /// <summary>
        /// The value written is always this class's assembly-qualified name. Any value read back is
        /// ignored, so the tag can't change the type of the instance.
        /// </summary>
        [XmlAttribute]
        public string Type
        {
            get
            {
                // Taken from the runtime type, so an instance of a subclass would write the
                // subclass's name here.
                return this.GetType().AssemblyQualifiedName;
            }
            // The empty setter makes this a read/write property; XmlSerializer skips get-only
            // properties that are not collections, so without it the Type attribute would not be
            // written.
            set
            {

            }
        }
        #endregion


        /// <summary>
        /// The Xml* attributes on the properties come from System.Xml.Serialization, and
        /// XmlSerializer can only create types that have a public parameterless constructor such as
        /// this one.
        /// </summary>
        public EMChartAttribute()
        {
        }

        /// <summary>
        /// None of the three arguments is stored, so an instance made here holds the same field
        /// defaults as one from the parameterless constructor.
        /// </summary>
        public EMChartAttribute(string author, string contactNo, string DataSourceName)
        {

        }


        /// <summary>
        /// The xml argument is not read. Every value comes from this instance, and all of them are
        /// pushed in a fixed order, including nulls for reference properties that were never set.
        /// </summary>
        public override void ParseXml(IEMComponenet i, string xml)
        {
            // now is just another name for this; every value below is read from this instance at
            // the moment of the call.
            EMChartAttribute now = this;
            // ParseXml has no catch, unlike Deserialize. If one SetProperty call throws, the
            // exception reaches the caller, the properties set before it stay set, and the rest
            // are skipped.
            CommonService.SetProperty(i, "ShowTitle", now.ShowTitle);
            CommonService.SetProperty(i, "ShowSimpleCombox", now.ShowSimpleCombox);
            CommonService.SetProperty(i, "ShowSideBar", now.ShowSideBar);
            // The adaptor object held by this instance is handed over as is, while Deserialize
            // builds a new one from the XML.
            CommonService.SetProperty(i, "ChartStyle", now.ChartStyle);
            CommonService.SetProperty(i, "Customizor", now.Customizor);
            CommonService.SetProperty(i, "RecSourceType", now.RecSourceType);

            // The component's property is named "DataSourceAdaptor" with a capital D, unlike the
            // lower-case property on this class.
            CommonService.SetProperty(i, "DataSourceAdaptor", now.dataSourceAdaptor);
            CommonService.SetProperty(i, "Angle", now.Angle);
            CommonService.SetProperty(i, "ShowSideTitle", now.ShowSideTitle);
            CommonService.SetProperty(i, "IsResponseFilter", now.IsResponseFilter);

            CommonService.SetProperty(i, "IsReplace", now.IsReplace);
            CommonService.SetProperty(i, "IsGroup", now.IsGroup);
            CommonService.SetProperty(i, "BlnRowToColumn", now.BlnRowToColumn);
            CommonService.SetProperty(i, "BlnGrouByRowToColumn", now.BlnGrouByRowToColumn);
            CommonService.SetProperty(i, "StrExpressionOfCaption", now.StrExpressionOfCaption);
            CommonService.SetProperty(i, "IntGroupRow", now.IntGroupRow);
            CommonService.SetProperty(i, "FormatString", now.FormatString);
            CommonService.SetProperty(i, "IsResponseNative", now.IsResponseNative);
            CommonService.SetProperty(i, "MergeCaption", now.MergeCaption);

            CommonService.SetProperty(i, "ShowDateControl", now.ShowDateControl);
            CommonService.SetProperty(i, "BlnShowCanSelectedChartType", now.BlnShowCanSelectedChartType);
            // The enum value goes across typed as DatePart, not as text, so no parsing happens on
            // this path.
            CommonService.SetProperty(i, "DatePart", now.DatePart);

            CommonService.SetProperty(i, "BlnAtuoRange", now.BlnAtuoRange);
            CommonService.SetProperty(i, "BlnAtuoRight", now.BlnAtuoRight);
            CommonService.SetProperty(i, "GridSpacing", now.GridSpacing);
            CommonService.SetProperty(i, "BlnMultyCheck", now.BlnMultyCheck);
            CommonService.SetProperty(i, "DataCount", now.DataCount);
            CommonService.SetProperty(i, "BlnDest", now.BlnDest);
            CommonService.SetProperty(i, "BlnSum", now.BlnSum);
            CommonService.SetProperty(i, "OtherCaption", now.OtherCaption);
            CommonService.SetProperty(i, "LegendPosition", now.LegendPosition);
            CommonService.SetProperty(i, "BlnAtuoHide", now.BlnAtuoHide);
        }

        public override string GeneraterXml()
        {
            // Options marked XmlAttribute end up as attributes of the root element this produces,
            // which is where Deserialize looks when the text has no dataSourceAdaptor element.
            return CommonService.Serialize<EMChartAttribute>(this);
        }

        #region IXmlDeserialize 成员

        /// <summary>
        /// Applies saved settings to the component without changing this instance. Options missing
        /// from the XML keep the component's current values.
        /// </summary>
        public void Deserialize(IEMComponenet i, string xml)
        {
            // Everything below runs inside this one try, and the catch is empty, so a caller
            // cannot tell a full load from a partial or failed one.
            try
            {
                XmlDocument doc = new XmlDocument();
                // Clearing the resolver keeps LoadXml from fetching external DTDs or entities
                // named in the saved text.
                doc.XmlResolver = null;
                // Null, empty or malformed text throws here, before any property is set, so the
                // component is left exactly as it was.
                doc.LoadXml(xml);

                // Options marked XmlAttribute are read from the element that holds
                // dataSourceAdaptor. If there is no such element, they are read from the root
                // element.
                XmlNode nodeAdaptor = doc.DocumentElement.GetElementsByTagName("dataSourceAdaptor")[0];
                // Example: if the first dataSourceAdaptor in document order sits inside an element
                // X, the attributes below are read from X, not from the root; attributes on the
                // root are then ignored.
                XmlNode node = nodeAdaptor != null ? nodeAdaptor.ParentNode : doc.DocumentElement;
                // Each option below is set only when its attribute exists. String options such as
                // this one are passed through unchanged, and an empty attribute gives an empty
                // string.
                if (node.Attributes["StrExpressionOfCaption"] != null)
                {
                    CommonService.SetProperty(i, "StrExpressionOfCaption", node.Attributes["StrExpressionOfCaption"].Value);
                }
                if (node.Attributes["ShowSimpleCombox"] != null)
                {
                    // Only the exact lower-case text "true" counts as true. "True" or "1" becomes
                    // false, which matches what XmlSerializer writes for bool.
                    CommonService.SetProperty(i, "ShowSimpleCombox", node.Attributes["ShowSimpleCombox"].Value == "true");
                }
                if (node.Attributes["ShowSideBar"] != null)
                {
                    CommonService.SetProperty(i, "ShowSideBar", node.Attributes["ShowSideBar"].Value == "true");
                }
                if (node.Attributes["BlnMultyCheck"] != null)
                {
                    CommonService.SetProperty(i, "BlnMultyCheck", node.Attributes["BlnMultyCheck"].Value == "true");
                }
                if (node.Attributes["BlnRowToColumn"] != null)
                {
                    CommonService.SetProperty(i, "BlnRowToColumn", node.Attributes["BlnRowToColumn"].Value == "true");
                }
                if (node.Attributes["BlnGrouByRowToColumn"] != null)
                {
                    CommonService.SetProperty(i, "BlnGrouByRowToColumn", node.Attributes["BlnGrouByRowToColumn"].Value == "true");
                }
                if (node.Attributes["ShowTitle"] != null)
                {
                    CommonService.SetProperty(i, "ShowTitle", node.Attributes["ShowTitle"].Value == "true");
                }
                if (node.Attributes["ShowSideTitle"] != null)
                {
                    CommonService.SetProperty(i, "ShowSideTitle",
                                              node.Attributes["ShowSideTitle"].Value == "true");
                }

                if (node.Attributes["Angle"] != null)
                {
                    // int.Parse throws on text that is not a number. The catch then ends the whole
                    // load, so options later in this method are not applied, while options already
                    // set stay applied.
                    CommonService.SetProperty(i, "Angle", int.Parse(node.Attributes["Angle"].Value));
                }
                if (node.Attributes["DatePart"] != null)
                {
                    // Enum.Parse here is case-sensitive and takes either an enum member name or a
                    // number; text it can't parse ends the load the same way.
                    CommonService.SetProperty(i, "DatePart", (DatePart)Enum.Parse(typeof(DatePart), node.Attributes["DatePart"].Value));
                }
                if (node.Attributes["ShowDateControl"] != null)
                {
                    CommonService.SetProperty(i, "ShowDateControl", node.Attributes["ShowDateControl"].Value == "true");
                }
                if (node.Attributes["BlnShowCanSelectedChartType"] != null)
                {
                    CommonService.SetProperty(i, "BlnShowCanSelectedChartType", node.Attributes["BlnShowCanSelectedChartType"].Value == "true");
                }
                if (node.Attributes["IsResponseFilter"] != null)
                {
                    CommonService.SetProperty(i, "IsResponseFilter",
                                              node.Attributes["IsResponseFilter"].Value == "true");
                }
                if (node.Attributes["IsGroup"] != null)
                {
                    CommonService.SetProperty(i, "IsGroup", node.Attributes["IsGroup"].Value == "true");
                }
                if (node.Attributes["FormatString"] != null)
                {
                    CommonService.SetProperty(i, "FormatString",
                                              node.Attributes["FormatString"].Value);
                }
                if (node.Attributes["IsReplace"] != null)
                {
                    CommonService.SetProperty(i, "IsReplace", node.Attributes["IsReplace"].Value == "true");
                }
                // GridSpacing="20" gives 20, but GridSpacing="" makes int.Parse throw, which ends
                // the load before BlnAtuoRange and everything after it.
                if (node.Attributes["GridSpacing"] != null)
                {
                    CommonService.SetProperty(i, "GridSpacing",
                                              int.Parse(node.Attributes["GridSpacing"].Value));
                }
                if (node.Attributes["BlnAtuoRange"] != null)
                {
                    CommonService.SetProperty(i, "BlnAtuoRange",
                                              node.Attributes["BlnAtuoRange"].Value == "true");
                }
                if (node.Attributes["BlnAtuoRight"] != null)
                {
                    CommonService.SetProperty(i, "BlnAtuoRight",
                                              node.Attributes["BlnAtuoRight"].Value == "true");
                }
                if (node.Attributes["IntGroupRow"] != null)
                {
                    CommonService.SetProperty(i, "IntGroupRow",
                                              int.Parse(node.Attributes["IntGroupRow"].Value));
                }
                if (node.Attributes["IsResponseNative"] != null)
                {
                    CommonService.SetProperty(i, "IsResponseNative",
                                              node.Attributes["IsResponseNative"].Value == "true");
                }
                // MergeCaption is the last option read from attributes; each option after this
                // block is found by element name instead.
                if (node.Attributes["MergeCaption"] != null)
                {
                    CommonService.SetProperty(i, "MergeCaption",
                                              node.Attributes["MergeCaption"].Value == "true");
                }

                // Options marked XmlElement are looked up by tag name anywhere in the document.
                // The first match wins, even when it is nested inside dataSourceAdaptor or
                // ChartStyle.
                if (doc.DocumentElement != null)
                {
                    // Indexing a NodeList beyond its end returns null rather than throwing, so the
                    // null checks skip options that are absent.
                    XmlNode n = doc.DocumentElement.GetElementsByTagName("DataCount")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "DataCount", int.Parse(n.InnerText));
                    }
                    n = doc.DocumentElement.GetElementsByTagName("BlnDest")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "BlnDest", n.InnerText == "true");
                    }
                    n = doc.DocumentElement.GetElementsByTagName("Customizor")[0];
                    if (n != null)
                    {
                        // InnerText joins the text of all descendant nodes, so markup nested
                        // inside Customizor is flattened into one string.
                        CommonService.SetProperty(i, "Customizor", n.InnerText);
                    }
                    n = doc.DocumentElement.GetElementsByTagName("LegendPosition")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "LegendPosition",int.Parse(n.InnerText));
                    }
                    n = doc.DocumentElement.GetElementsByTagName("BlnAtuoHide")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "BlnAtuoHide", n.InnerText == "true");
                    }
                    n = doc.DocumentElement.GetElementsByTagName("BlnSum")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "BlnSum", n.InnerText == "true");
                    }
                    n = doc.DocumentElement.GetElementsByTagName("OtherCaption")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "OtherCaption", n.InnerText);
                    }
                    // FormatString is an attribute when saved, but if an element with that name
                    // exists anywhere in the document, it overrides the attribute value set
                    // earlier.
                    n = doc.DocumentElement.GetElementsByTagName("FormatString")[0];
                    if (n != null)
                    {
                        CommonService.SetProperty(i, "FormatString", n.InnerText);
                    }
                    // This is the same first dataSourceAdaptor element used at the top to pick the
                    // attribute holder, so both steps refer to the same node.
                    XmlNode nodeDataSourceAdaptor = doc.DocumentElement.GetElementsByTagName("dataSourceAdaptor")[0];
                    if (nodeDataSourceAdaptor != null)
                    {
                        // A new adaptor is built from the XML node, so the component gets a fresh
                        // object rather than the one held by this instance.
                        DataSourceAdaptor dsa = new DataSourceAdaptor();
                        // Reading the adaptor's contents is left to DataSourceAdaptor.Deserialize;
                        // if it throws, ChartStyle and RecSourceType below are not applied.
                        dsa.Deserialize(nodeDataSourceAdaptor);
                        CommonService.SetProperty(i, "DataSourceAdaptor", dsa);
                    }

                    XmlNode nodeChartStyleAdaptor = doc.DocumentElement.GetElementsByTagName("ChartStyle")[0];
                    if (nodeChartStyleAdaptor != null)
                    {
                        ChartDisplayAdaptor chartAdaptor = new ChartDisplayAdaptor();
                        // ChartStyle is applied only after the dataSourceAdaptor step has finished
                        // without an exception.
                        chartAdaptor.Deserialize(nodeChartStyleAdaptor);
                        CommonService.SetProperty(i, "ChartStyle", chartAdaptor);
                    }

                    // Every RecSourceType element at any depth adds one entry. If there are none,
                    // the component still gets an empty list, which replaces whatever it held
                    // before.
                    XmlNodeList nodePro = doc.DocumentElement.GetElementsByTagName("RecSourceType");
                    List<int> nodeList = new List<int>();

                    foreach (XmlNode nod in nodePro)
                    {
                        // One entry that is not a whole number throws and skips the SetProperty
                        // below, so the component keeps its old list rather than getting part of
                        // one. For example, entries 1, x and 3 leave RecSourceType unchanged.
                        int n1 = int.Parse(nod.InnerText);
                        nodeList.Add(n1);
                    }

                    CommonService.SetProperty(i, "RecSourceType", nodeList);
                }

            }
            catch (Exception)
            {

            }
        }

        #endregion
    }
}
