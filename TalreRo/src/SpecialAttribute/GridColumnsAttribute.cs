/*
 * Carries a grid component's display settings and applies them to an IEMComponenet by property
 * name through CommonService.SetProperty. GeneraterXml writes this object as XML. ParseXml pushes
 * this instance's own values onto the component. Deserialize ignores this instance and reads a raw
 * XML string instead: it builds GridColumn objects from every GridColumns element, reads
 * element-valued settings from the first matching element anywhere under the root, and reads
 * attribute-valued settings from the parent of the first GridColumns element. An exception inside
 * Deserialize is caught and dropped, so settings applied before the failure stay on the component
 * and the later ones are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using LanraVel;
using TalreRo.SpecialAttribute.Interface;
using TalreRo.SpecialCommon;
using TalreRo.SpecialCommon.EnumDictionary;
using TalreRo.SpecialEntity.Attribute;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// Properties marked XmlElement are written as child elements and those marked XmlAttribute as
    /// attributes of the element. Deserialize depends on this split, because it looks up the two
    /// kinds in different places.
    /// </summary>
    [Serializable]
    public class GridColumnsAttribute : SydeVel.EMAttribute, IXmlDeserialize
    {
        #region Xml

        /// <summary>
        /// 是否启用五星颜色设置
        /// </summary>
        private bool _blnStarColor;

        /// <summary>
        /// Defaults to false, so a component keeps grouping off unless the XML or a caller turns it
        /// on.
        /// </summary>
        private bool _needToGroup;

        /// <summary>
        /// 行列换转
        /// </summary>
        private bool _blnOverCaption;
        /// <summary>
        /// 平均值
        /// </summary>
        private int _intAverage = int.MinValue;

        /// <summary>
        /// Defaults to true. Deserialize only sets ColumnsAsc on the component when the attribute
        /// is present, so a missing attribute leaves the component's current value untouched.
        /// </summary>
        private bool _columnsAsc = true;

        /// <summary>
        /// 行平均值列名
        /// </summary>
        private string _strAverName;


        /// <summary>
        /// 复合增长率
        /// </summary>
        private bool _blnCompoundGrowthRate;

        /// <summary>
        /// 是否显示复合均值
        /// </summary>
        private bool _blnCompoundAverage;

        /// <summary>
        /// 发送消息给服务器
        /// </summary>
        private bool _needToSendMsg = true;
        private string _togetherBandCaption;
        /// <summary>
        /// Defaults to true, and Deserialize compares the element text with "true", so a missing
        /// element keeps the component's existing value.
        /// </summary>
        private bool _togetherInTopOrEnd = true;

        /// <summary>
        /// 添加/修改列的属性
        /// </summary>
        private GridColumn[] _gridColumns;

        /// <summary>
        /// ParseXml does not copy this value. Only Deserialize passes DataSourceCode to the
        /// component, and only when a DataSourceCode element exists.
        /// </summary>
        private string _dataSourceCode;
        /// <summary>
        /// The default row count used when neither the XML nor a caller supplies PageCount.
        /// </summary>
        private int _pageCount = 115500;

        private string _statisticsEngName;
        private string _dataSourceName;

        /// <summary>
        /// 客户端中文排序
        /// </summary>
        private bool _blnClientChineseOrder;
        /// <summary>
        /// 行列转换后将转换后的信息告诉chart
        /// </summary>
        private bool _blnRowToColSendToChart;

        private string _fundRemoteCode;

        /// <summary>
        /// IsUpdate and Dt have no XML attributes. Deserialize reads IsUpdate back from an IsUpdate
        /// element, and neither ParseXml nor Deserialize passes Dt to the component.
        /// </summary>
        private bool _isUpdate;
        private System.Data.DataTable _dt;
        /// <summary>
        /// Deserialize takes the inner text of the first DataSourceName element found at any depth
        /// below the root.
        /// </summary>
        [XmlElement]
        [CustomProperty("DataSourceName"),
         Remark("初始化数据请求数据参数")]
        [ClientType(true, true)]
        public string DataSourceName
        {
            get { return _dataSourceName; }
            set { _dataSourceName = value; }
        }

        [XmlElement]
        [CustomProperty("StatisticsEngName"),
         Remark("统计名称")]
        public string StatisticsEngName
        {
            get { return _statisticsEngName; }
            set { _statisticsEngName = value; }
        }
        /// <summary>
        /// 数据源id
        /// </summary>
        [XmlElement]
        public string DataSourceCode
        {
            get { return _dataSourceCode; }
            set { _dataSourceCode = value; }
        }
        /// <summary>
        /// Because XmlElement sits on an array with no wrapper, each GridColumn is written as its
        /// own GridColumns element. Deserialize gathers all of them in document order.
        /// </summary>
        [VaildProperty]
        [Remark("为表格添加/修改列")]
        [XmlElement]
        public GridColumn[] GridColumns
        {
            get { return _gridColumns; }
            set { _gridColumns = value; }
        }

        private string _togetherName;
        /// <summary>
        /// Deserialize reads this from the first TogetherName element, and an empty element gives
        /// an empty string rather than leaving the value unset.
        /// </summary>
        [CustomProperty("TogetherName"),VaildProperty]
        [Remark("聚合列GroupName")]
        [XmlElement]
        public string TogetherName
        {
            get { return _togetherName; }
            set { _togetherName = value; }
        }
        [Remark("聚合列多表头标题")]
        [VaildProperty]
        [CustomProperty("TogetherBandCaption")]
        [XmlElement]
        public string TogetherBandCaption
        {
            get { return _togetherBandCaption; }
            set { _togetherBandCaption = value; }
        }
        [XmlElement]
        [VaildProperty]
        [CustomProperty("TogetherInTopOrEnd")]
        [Remark("聚合列放置位置")]
        public bool TogetherInTopOrEnd
        {
            get { return _togetherInTopOrEnd; }
            set { _togetherInTopOrEnd = value; }
        }
        [Remark("行列换转时列序升序")]
        [CustomProperty("ColumnsAsc")]
        [XmlAttribute]
        public bool ColumnsAsc
        {
            get { return _columnsAsc; }
            set { _columnsAsc = value; }
        }
        /// <summary>
        /// 是否启用五星颜色设置
        /// </summary>
        /// 
        [Remark("是否启用五星颜色设置")]
        [XmlAttribute]
        [CustomProperty("BlnStarColor")]
        public bool BlnStarColor
        {
            get { return _blnStarColor; }
            set { _blnStarColor = value; }
        }

        /// <summary>
        /// Neither ParseXml nor Deserialize passes NeedToSendMsg to the component. Its value is
        /// only carried in the XML that GeneraterXml produces.
        /// </summary>
        [CustomProperty("NeedToSendMsg")]
        [XmlAttribute]
        [Remark("是否发送消息")]
        public bool NeedToSendMsg
        {
            get { return _needToSendMsg; }
            set { _needToSendMsg = value; }
        }


        /// <summary>
        /// 是都需要组合列
        /// </summary>
        /// 
        [CustomProperty("否需要组合列"), CustomSetValue("PelriVex.FM.SpecialStatistics.OtherControlSet.Parameter.SetParameters1,  PelriVex.FM.OtherControlSet")]
        [XmlElement]
        public bool NeedToGroup
        {
            get { return _needToGroup; }
            set { _needToGroup = value; }
        }


        /// <summary>
        /// 是否将行和列转换
        /// </summary>
        /// 
        [CustomProperty("BlnOverCaption")]
        [XmlAttribute]
        [Remark("行列控制显示反转")]
        public bool BlnOverCaption
        {
            get { return _blnOverCaption; }
            set { _blnOverCaption = value; }
        }

        /// <summary>
        /// Starts at int.MinValue when nothing is set. Deserialize converts the attribute with
        /// int.Parse, so non-numeric text throws, the exception is swallowed, and every attribute
        /// setting after IntAverage is skipped.
        /// </summary>
        [Remark("平均值")]
        [CustomProperty("IntAverage")]
        [XmlAttribute]
        public int IntAverage
        {
            get { return _intAverage; }
            set { _intAverage = value; }
        }
        /// <summary>
        /// 报表页数据行数
        /// </summary>
        /// 
        [XmlElement]
        [Remark("报表页数据行数")]
        [CustomProperty("PageCount")]
        public int PageCount
        {
            // Deserialize uses int.Parse here as well. A malformed value such as "abc" ends the
            // method early, so IsUpdate and all attribute-based settings are then not applied to
            // the component.
            get { return _pageCount; }
            set { _pageCount = value; }
        }
        [Remark("平均值Row头列名")]
        [CustomProperty("IntAverage")]
        [XmlAttribute]
        public string StrAverName
        {
            get { return _strAverName; }
            set { _strAverName = value; }
        }
        /// <summary>
        /// 基金取远程表报名字
        /// </summary>
        /// 
        [XmlAttribute]
        [Remark("基金取远程表报名字")]
        [CustomProperty("FundRemoteCode")]
        public string FundRemoteCode
        {
            get { return _fundRemoteCode; }
            set { _fundRemoteCode = value; }
        }

        /// <summary>
        /// 行转列后将信息传给图形
        /// </summary>
        /// 
        [Remark("行转列信息传给图形")]
        [XmlAttribute]
        [CustomProperty("BlnRowToColSendToChart", true)]
        public bool BlnRowToColSendToChart
        {
            get { return _blnRowToColSendToChart; }
            set { _blnRowToColSendToChart = value; }
        }
        [Remark("是否客户端中文排序")]
        [CustomProperty("BlnClientChineseOrder", false)]
        [XmlAttribute]
        public bool BlnClientChineseOrder
        {
            get { return _blnClientChineseOrder; }
            set { _blnClientChineseOrder = value; }
        }
        /// <summary>
        /// 复合增长率
        /// </summary>
        [XmlAttribute]
        [Remark("复合增长率")]
        [CustomProperty("BlnCompoundGrowthRate")]
        public bool BlnCompoundGrowthRate
        {
            get { return _blnCompoundGrowthRate; }
            set { _blnCompoundGrowthRate = value; }
        }


        /// <summary>
        /// 是否显示复合均值
        /// </summary>
        [CustomProperty("BlnCompoundAverage")]
        [Remark("复合均值")]
        [XmlAttribute]
        public bool BlnCompoundAverage
        {
            get { return _blnCompoundAverage; }
            set { _blnCompoundAverage = value; }
        }


        public bool IsUpdate
        {
            get { return _isUpdate; }
            set { _isUpdate = value; }
        }
        public System.Data.DataTable Dt
        {
            get { return _dt; }
            set { _dt = value; }
        }
        /// <summary>
        /// The getter always reports the runtime type's assembly-qualified name and the setter
        /// discards input. XmlSerializer only writes public read/write properties, so the empty
        /// setter lets the type name appear in the output without reading it back.
        /// </summary>
        [XmlAttribute()]
        public string Type
        {
            get { return this.GetType().AssemblyQualifiedName; }
            set { }
        }
        /// <summary>
        /// 报表服务连接
        /// </summary>
        [CustomProperty("RptRequestConnString")]
        [XmlAttribute]
        [Remark("报表服务连接串")]
        public string RptRequestConnString
        {
            get { return _rptRequestConnString; }
            set { _rptRequestConnString = value; }
        }

        /// <summary>
        /// 报表服务FileId
        /// </summary>
        [CustomProperty("CacheFileId")]
        [XmlAttribute]
        [Remark("报表服务连接串")]
        public string CacheFileId
        {
            get { return _cacheFileId; }
            set { _cacheFileId = value; }
        }
        private string _rptRequestConnString;

        private string _cacheFileId;
        #endregion
        /// <summary>
        /// Serializes the whole object, including every setting and the GridColumns array, through
        /// CommonService.Serialize.
        /// </summary>
        public override string GeneraterXml()
        {
            return CommonService.Serialize<GridColumnsAttribute>(this);
        }

        /// <summary>
        /// The xml argument is not used, and values come from this instance's properties.
        /// DataSourceCode, NeedToSendMsg, BlnClientChineseOrder and IsUpdate are not copied.
        /// </summary>
        public override void ParseXml(IEMComponenet i, string xml)
        {
            CommonService.SetProperty(i, "DataSourceName", this.DataSourceName);
            CommonService.SetProperty(i, "GridColumns", this.GridColumns);
            CommonService.SetProperty(i, "NeedToGroup", this.NeedToGroup);
            CommonService.SetProperty(i, "StatisticsEngName", this.StatisticsEngName);
            CommonService.SetProperty(i, "BlnOverCaption", this.BlnOverCaption);
            CommonService.SetProperty(i, "IntAverage", this.IntAverage);
            CommonService.SetProperty(i, "StrAverName", this.StrAverName);
            CommonService.SetProperty(i, "TogetherName", this.TogetherName);
            CommonService.SetProperty(i, "TogetherBandCaption", this.TogetherBandCaption);
            CommonService.SetProperty(i, "ColumnsAsc", this.ColumnsAsc);
            CommonService.SetProperty(i, "BlnStarColor", this.BlnStarColor);
            CommonService.SetProperty(i, "FundRemoteCode", this.FundRemoteCode);
            CommonService.SetProperty(i, "TogetherInTopOrEnd", this.TogetherInTopOrEnd);
            CommonService.SetProperty(i, "BlnRowToColSendToChart", this.BlnRowToColSendToChart);
            CommonService.SetProperty(i, "BlnCompoundGrowthRate", this.BlnCompoundGrowthRate);
            CommonService.SetProperty(i, "BlnCompoundAverage", this.BlnCompoundAverage);
            CommonService.SetProperty(i, "PageCount", this.PageCount);
            CommonService.SetProperty(i, "RptRequestConnString", this.RptRequestConnString);
            CommonService.SetProperty(i, "CacheFileId", this.CacheFileId);
        }

        /// <summary>
        /// Works from the XML text alone and does not change this instance. Each setting is set on
        /// the component one at a time, in the order shown, as soon as it is parsed.
        /// </summary>
        public void Deserialize(IEMComponenet i, string xml)
        {

            try
            {

                var xmlDocTemp = new XmlDocument();
                // With no resolver, loading the document does not fetch external DTDs or entities.
                xmlDocTemp.XmlResolver = null;
                xmlDocTemp.LoadXml(xml);
                //解析GridColumns
                XmlNodeList newXmlNodeList = xmlDocTemp.DocumentElement.GetElementsByTagName("GridColumns");
                var newArray = new List<GridColumn>();
                // GetElementsByTagName matches at any depth in document order, so GridColumns
                // elements nested inside other elements are collected too.
                foreach (XmlNode newChildNode in newXmlNodeList)
                {
                    var newChild = new GridColumn();
                    if (newChildNode.Attributes != null)
                    {
                        // Each GridColumn parses its own node. A throw here abandons the whole
                        // method before the array is set.
                        newChild.Deserialize(newChildNode);
                        newArray.Add(newChild);
                    }
                }
                // The array is set even when it is empty, so XML without GridColumns elements
                // replaces the component's columns with a zero-length array.
                CommonService.SetProperty(i, "GridColumns", newArray.ToArray());

                //解析DataSourceName
                XmlNodeList xmlDataSourceName = xmlDocTemp.DocumentElement.GetElementsByTagName("DataSourceName");
                // The XmlNodeList indexer returns null for an index past the end, so a missing
                // element skips the setting, and only the first match is used when there are
                // duplicates.
                if (xmlDataSourceName[0] != null)
                {
                    CommonService.SetProperty(i, "DataSourceName", xmlDataSourceName[0].InnerText);
                }
                //解析NeedToGroup
                XmlNodeList xmlNeedToGroup = xmlDocTemp.DocumentElement.GetElementsByTagName("NeedToGroup");
                if (xmlNeedToGroup[0] != null)
                {
                    // Only the exact text "true" gives true. For example, "True" or "1" sets
                    // NeedToGroup to false rather than leaving it unchanged.
                    CommonService.SetProperty(i, "NeedToGroup", xmlNeedToGroup[0].InnerText == "true");
                }
                //解析StatisticsEngName
                XmlNodeList xmlStatisticsEngName = xmlDocTemp.DocumentElement.GetElementsByTagName("StatisticsEngName");
                if (xmlStatisticsEngName[0] != null)
                {
                    CommonService.SetProperty(i, "StatisticsEngName", xmlStatisticsEngName[0].InnerText);
                }
                //解析DataSourceCode
                XmlNodeList xmlDataSourceCode = xmlDocTemp.DocumentElement.GetElementsByTagName("DataSourceCode");
                if (xmlDataSourceCode[0] != null)
                {
                    CommonService.SetProperty(i, "DataSourceCode", xmlDataSourceCode[0].InnerText);
                }
                //解析TogetherName
                XmlNodeList xmlTogetherName = xmlDocTemp.DocumentElement.GetElementsByTagName("TogetherName");
                if (xmlTogetherName[0] != null)
                {
                    CommonService.SetProperty(i, "TogetherName", xmlTogetherName[0].InnerText);
                }
                //解析TogetherBandCaption
                XmlNodeList xmlTogetherBandCaption = xmlDocTemp.DocumentElement.GetElementsByTagName("TogetherBandCaption");
                if (xmlTogetherBandCaption[0] != null)
                {
                    CommonService.SetProperty(i, "TogetherBandCaption", xmlTogetherBandCaption[0].InnerText);
                }
                //解析TogetherInTopOrEnd
                XmlNodeList xmlTogetherInTopOrEnd = xmlDocTemp.DocumentElement.GetElementsByTagName("TogetherInTopOrEnd");
                if (xmlTogetherInTopOrEnd[0] != null)
                {
                    CommonService.SetProperty(i, "TogetherInTopOrEnd", xmlTogetherInTopOrEnd[0].InnerText == "true");
                }
                //解析PageCount
                XmlNodeList xmlPageCount = xmlDocTemp.DocumentElement.GetElementsByTagName("PageCount");
                if (xmlPageCount[0] != null)
                {
                    CommonService.SetProperty(i, "PageCount", int.Parse(xmlPageCount[0].InnerText));
                }
                //解析IsUpdate标识
                XmlNodeList xmlNodeListIsUpdate = xmlDocTemp.DocumentElement.GetElementsByTagName("IsUpdate");
                if (xmlNodeListIsUpdate[0] != null)
                {
                    // An IsUpdate element found in the XML sets the component's flag, using the
                    // same exact "true" comparison as the other booleans.
                    CommonService.SetProperty(i, "IsUpdate", xmlNodeListIsUpdate[0].InnerText == "true");
                }
                {
                    // The attribute-based settings are read from the element that contains the
                    // first GridColumns element, not necessarily from the root. When there is no
                    // GridColumns element, they are read from the root element.
                    XmlNode xmlNodeParentTemp = newXmlNodeList.Count > 0 ? newXmlNodeList[0].ParentNode : xmlDocTemp.DocumentElement;
                    // Attribute settings are applied only when present. Absent attributes leave
                    // the component's values as they were, which differs from this class's field
                    // defaults.
                    if (xmlNodeParentTemp != null && xmlNodeParentTemp.Attributes != null)
                    {
                        if (xmlNodeParentTemp.Attributes["BlnOverCaption"] != null)
                        {
                            CommonService.SetProperty(i, "BlnOverCaption", xmlNodeParentTemp.Attributes["BlnOverCaption"].Value == "true");
                        }
                        if (xmlNodeParentTemp.Attributes["IntAverage"] != null)
                        {
                            // A non-numeric IntAverage attribute throws here, and the attributes
                            // checked after it are then skipped.
                            CommonService.SetProperty(i, "IntAverage", int.Parse(xmlNodeParentTemp.Attributes["IntAverage"].Value));
                        }
                        if (xmlNodeParentTemp.Attributes["StrAverName"] != null)
                        {
                            CommonService.SetProperty(i, "StrAverName", xmlNodeParentTemp.Attributes["StrAverName"].Value);
                        }
                        if (xmlNodeParentTemp.Attributes["ColumnsAsc"] != null)
                        {
                            CommonService.SetProperty(i, "ColumnsAsc", xmlNodeParentTemp.Attributes["ColumnsAsc"].Value == "true");
                        }
                        if (xmlNodeParentTemp.Attributes["BlnStarColor"] != null)
                        {
                            CommonService.SetProperty(i, "BlnStarColor", xmlNodeParentTemp.Attributes["BlnStarColor"].Value == "true");
                        }
                        if (xmlNodeParentTemp.Attributes["FundRemoteCode"] != null)
                        {
                            CommonService.SetProperty(i, "FundRemoteCode", xmlNodeParentTemp.Attributes["FundRemoteCode"].Value);
                        }
                        if (xmlNodeParentTemp.Attributes["RptRequestConnString"] != null)
                        {
                            CommonService.SetProperty(i, "RptRequestConnString", xmlNodeParentTemp.Attributes["RptRequestConnString"].Value);
                        }
                        if (xmlNodeParentTemp.Attributes["CacheFileId"] != null)
                        {
                            CommonService.SetProperty(i, "CacheFileId", xmlNodeParentTemp.Attributes["CacheFileId"].Value);
                        }
                        if (xmlNodeParentTemp.Attributes["BlnRowToColSendToChart"] != null)
                        {
                            CommonService.SetProperty(i, "BlnRowToColSendToChart", xmlNodeParentTemp.Attributes["BlnRowToColSendToChart"].Value == "true");
                        }
                        if (xmlNodeParentTemp.Attributes["BlnCompoundGrowthRate"] != null)
                        {
                            CommonService.SetProperty(i, "BlnCompoundGrowthRate", xmlNodeParentTemp.Attributes["BlnCompoundGrowthRate"].Value == "true");
                        }
                        if (xmlNodeParentTemp.Attributes["BlnCompoundAverage"] != null)
                        {
                            CommonService.SetProperty(i, "BlnCompoundAverage", xmlNodeParentTemp.Attributes["BlnCompoundAverage"].Value == "true");
                        }
                        //解析BlnClientChineseOrder
                        if (xmlNodeParentTemp.Attributes["BlnClientChineseOrder"] != null)
                        {
                            // Unlike ParseXml, this path does pass BlnClientChineseOrder to the
                            // component when the attribute exists.
                            CommonService.SetProperty(i, "BlnClientChineseOrder", xmlNodeParentTemp.Attributes["BlnClientChineseOrder"].Value == "true");
                        }
                    }
                }
            }
            catch (Exception e)
            {

            }
        }
    }
}
