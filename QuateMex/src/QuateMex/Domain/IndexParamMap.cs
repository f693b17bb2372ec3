/*
 * Extends ParameterObj with an owning indicator code, a data-source flag, unit codes, a spare Tag
 * and a cache key that is created on first use. The constructor copies DefaultValue, Description,
 * Name and Type from an existing ParameterObj, and the added values stay at their defaults until
 * set.
 */
using System;

namespace QuateMex.Domain
{
    public class IndexParamMap:ParameterObj
    {
        private String _IndicatorCode;
        private bool _IsDatasourceParam;
        private String _UnitTypeCode;
        private String _ShowUnitCode;
        private String _objectKey = String.Empty;
        private Object _Tag;

        /// <summary>
        /// pobj must not be null; only these four values are copied from it.
        /// </summary>
        public IndexParamMap(ParameterObj pobj)
        {
            this.DefaultValue = pobj.DefaultValue;
            this.Description = pobj.Description;
            this.Name = pobj.Name;
            this.Type = pobj.Type;
        }

        /// <summary>
        /// 所属指标
        /// </summary>
        public String IndicatorCode
        {
            get { return _IndicatorCode; }
            set { _IndicatorCode = value; }
        }

        /// <summary>
        /// 是否数据源参数
        /// </summary>
        public bool IsDatasourceParam
        {
            get { return _IsDatasourceParam; }
            set { _IsDatasourceParam = value; }
        }

        /// <summary>
        /// 单位类型
        /// </summary>
        public String UnitTypeCode
        {
            get { return _UnitTypeCode; }
            set { _UnitTypeCode = value; }
        }

        /// <summary>
        /// 显示单位
        /// </summary>
        public String ShowUnitCode
        {
            get { return _ShowUnitCode; }
            set { _ShowUnitCode = value; }
        }

       
        /// <summary>
        /// 扩展值，备用
        /// </summary>
        public Object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }

        /// <summary>
        /// 缓存Key
        /// </summary>
        public string ObjectKey
        {
            get 
            {
                // The first read creates a new GUID string and stores it, so later reads of the
                // same object return that same key. The field starts empty and has no setter, so
                // nothing else can set it.
                if (String.IsNullOrEmpty(_objectKey))
                {
                    _objectKey = System.Guid.NewGuid().ToString();
                }        
                return _objectKey; 
            }
        }
    }
}
