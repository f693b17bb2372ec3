/*
 * Carries the options for one topic data request as a plain mutable object. Every property reads
 * or writes its private field directly, with no validation or side effects. The defaults are
 * 100000 for Pagecount, "SECURITYCODE" for BlockColumnName, empty strings, false flags, and null
 * for every collection and reference member.
 */
using System.Collections;
using System.Collections.Generic;
using TalreRo.Data;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Entity;

namespace RenreLin.ST
{
    public class SpecialParamObject
    {
        /// <summary>
        /// Null until a caller assigns a list; readers must check before enumerating.
        /// </summary>
        List<FilterMode> listFilterMode = null;
        private string dataSourceName = string.Empty;
        private bool needToGroup = false;
        private string statisticsEngName = string.Empty;
        private List<string> fields = null;
        /// <summary>
        /// Default record count for a request.
        /// </summary>
        private int pagecount = 100000;
        /// <summary>
        /// Keyed by GROUPTYPE, so each group type maps to at most one string; left null unless
        /// assigned.
        /// </summary>
        private Dictionary<GROUPTYPE, string> columGroups;
        /// <summary>
        /// Keyed by field name, so each field can appear only once; null by default.
        /// </summary>
        private Dictionary<string, bool> orders;
        /// <summary>
        /// A non-generic collection, so its element type is not enforced here.
        /// </summary>
        private ICollection keys = null;
        private CommonContant scommonContant = null;
        private bool _blnRemoteFilterBlock = false;
        /// <summary>
        /// Default comparison column for block filtering; it can be replaced through
        /// BlockColumnName.
        /// </summary>
        private string _blockColumnName = "SECURITYCODE";
        private bool block = false;
        private Dictionary<string,string> columnname = null;
        private GridColumn[] gridColumn = null;
        /// <summary>
        /// Defaults to false.
        /// </summary>
        private bool nativeRespond = false;
        private bool _blnCompoundGrowthRate = false;
        private bool _blnCompoundAverage = false;
        private bool _togetherInTopOrEnd = false;
        private bool _columnsAsc = false;
        private bool _blnOverCaption = false;
        private string _togetherName = string.Empty;
        private string _togetherBandCaption = string.Empty;
        private bool _isHandle = false;
        /// <summary>
        /// Empty until assigned.
        /// </summary>
        private string _rptRequestConnString = string.Empty;

        /// <summary>
        /// The getter returns the stored list itself, so changes made through it are seen by every
        /// holder of this object.
        /// </summary>
        public List<FilterMode> ListFilterMode
        {
            get
            {
                return listFilterMode;
            }
            set
            {
                listFilterMode = value;
            }
        }

        /// <summary>
        /// 设置OfficeData层的Data属性
        /// </summary>
        public string DataSourceName
        {
            get
            {
                return dataSourceName;
            }
            set
            {
                dataSourceName = value;
            }
        }

        /// <summary>
        /// 是否分组
        /// </summary>
        public bool NeedToGroup
        {
            get
            {
                return needToGroup;
            }
            set
            {
                needToGroup = value;
            }
        }
        /// <summary>
        /// 统计数据库
        /// </summary>
        public string StatisticsEngName
        {
            get
            {
                return statisticsEngName;
            }
            set
            {
                statisticsEngName = value;
            }
        }

        /// <summary>
        /// 对应字段
        /// </summary>
        public List<string> Fields
        {
            get
            {
                return fields;
            }
            set
            {
                fields = value;
            }
        }

        /// <summary>
        /// 设置检索条数
        /// </summary>
        public int Pagecount
        {
            // Any int is accepted, including zero or negative values.
            get
            {
                return pagecount;
            }
            set
            {
                pagecount = value;
            }
        }

        /// <summary>
        /// 分组字段集合
        /// </summary>
        public Dictionary<GROUPTYPE, string> ColumGroups
        {
            // The getter returns the stored dictionary itself, not a copy.
            get
            {
                return columGroups;
            }
            set
            {
                columGroups = value;
            }
        }
        /// <summary>
        /// 设置排序集合
        /// </summary>
        public Dictionary<string, bool> Orders
        {
            get
            {
                return orders;
            }
            set
            {
                orders = value;
            }
        }
        /// <summary>
        /// 过滤条件
        /// </summary>
        public ICollection Keys
        {
            // Stored as given; a null assignment is accepted.
            get
            {
                return keys;
            }
            set
            {
                keys = value;
            }
        }
        /// <summary>
        /// 公用信息
        /// </summary>
        public CommonContant ScommonContant
        {
            // Null until assigned, and nothing here creates a CommonContant.
            get
            {
                return scommonContant;
            }
            set
            {
                scommonContant = value;
            }
        }
        public bool BlnRemoteFilterBlock
        {
            get
            {
                return _blnRemoteFilterBlock;
            }
            set
            {
                _blnRemoteFilterBlock = value;
            }
        }
        /// <summary>
        /// 板块筛选比对列
        /// </summary>
        public string BlockColumnName
        {
            get
            {
                // Returns "SECURITYCODE" unless a caller sets another name.
                return _blockColumnName;
            }
            set
            {
                _blockColumnName = value;
            }
        }

        public bool Block
        {
            get
            {
                return block;
            }
            set
            {
                block = value;
            }
        }
        /// <summary>
        /// 人工设置表头名集合
        /// </summary>
        public Dictionary<string,string> Columnname
        {
            // Holds the manually set header names; null until assigned.
            get
            {
                return columnname;
            }
            set
            {
                columnname = value;
            }
        }

        /// <summary>
        /// The property shares its name with the GridColumn type; it returns the stored array
        /// itself.
        /// </summary>
        public GridColumn[] GridColumn
        {
            get
            {
                return gridColumn;
            }
            set
            {
                gridColumn = value;
            }
        }

        /// <summary>
        /// 返回true代表不需要做任何处理
        /// </summary>
        public bool NativeRespond
        {
            // Defaults to false.
            get
            {
                return nativeRespond;
            }
            set
            {
                nativeRespond = value;
            }
        }

        public bool BlnCompoundGrowthRate
        {
            get
            {
                return _blnCompoundGrowthRate;
            }
            set
            {
                _blnCompoundGrowthRate = value;
            }
        }

        public bool BlnCompoundAverage
        {
            get
            {
                return _blnCompoundAverage;
            }
            set
            {
                _blnCompoundAverage = value;
            }
        }

        public bool IsHandle
        {
            get
            {
                return _isHandle;
            }
            set
            {
                _isHandle = value;
            }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool TogetherInTopOrEnd
        {
            get
            {
                return _togetherInTopOrEnd;
            }
            set
            {
                _togetherInTopOrEnd = value;
            }
        }

        public bool ColumnsAsc
        {
            get
            {
                return _columnsAsc;
            }
            set
            {
                _columnsAsc = value;
            }
        }

        public bool BlnOverCaption
        {
            get
            {
                return _blnOverCaption;
            }
            set
            {
                _blnOverCaption = value;
            }
        }

        public string TogetherName
        {
            // Starts as an empty string rather than null.
            get
            {
                return _togetherName;
            }
            set
            {
                _togetherName = value;
            }
        }

        public string TogetherBandCaption
        {
            // Starts as an empty string rather than null.
            get
            {
                return _togetherBandCaption;
            }
            set
            {
                _togetherBandCaption = value;
            }
        }

        public string RptRequestConnString
        {
            // Starts as an empty string; the setter stores any value unchanged.
            get
            {
                return _rptRequestConnString;
            }
            set
            {
                _rptRequestConnString = value;
            }
        }
    }
}
