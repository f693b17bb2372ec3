/*
 * Describes a function parameter by name, type, description and default value, and IndexParamMap
 * extends it with an indicator code, a data-source flag, unit settings, a bound object and a
 * lazily created key. The == and != operators compare only Type, while Equals and GetHashCode keep
 * object's reference identity. IndexParamMap's constructors copy the four base fields from an
 * existing ParameterObj.
 */
using System;

namespace BrisaTia.Entity.IndexManager
{
    [Serializable]
    public class ParameterObj
    {
        /// <summary>
        /// 参数名称
        /// </summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 参数类型
        /// </summary>
        private string _type;
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// 描述
        /// </summary>
        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// 默认值
        /// </summary>
        private string _defaultValue;
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        public static bool operator == (ParameterObj p1,ParameterObj p2)
        {
            // string.Equals is ordinal and case-sensitive and treats two null Types as equal, so
            // "int" and "Int" differ. Both operands are read, so a null ParameterObj on either
            // side, as in p == null, throws NullReferenceException.
            return string.Equals(p1.Type, p2.Type);
        }

        public static bool operator !=(ParameterObj p1, ParameterObj p2)
        {
            return !string.Equals(p1.Type, p2.Type);
        }

        
        /// <summary>
        /// Hashing and Equals stay reference-based, so a Dictionary or HashSet treats two instances
        /// with the same Type as different keys even though == calls them equal.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
    }

    /// <summary>
    /// 指标函数参数映射关系包
    /// </summary>
    public class IndexParamMap : ParameterObj
    {
        private string indicatorCode;
        /// <summary>
        /// 栏目树中定义的指标编码
        /// </summary>
        public string IndicatorCode
        {
            get { return indicatorCode; }
            set { indicatorCode = value; }
        }

        private bool isDatasourceParam;
        /// <summary>
        /// 是否是数据源参数
        /// </summary>
        public bool IsDatasourceParam
        {
            get { return isDatasourceParam; }
            set { isDatasourceParam = value; }
        }

        /// <summary>
        /// Starting as string.Empty lets the getter treat the key as not yet created.
        /// </summary>
        private string _objectKey = string.Empty;
        /// <summary>
        /// 每个参数对应的唯一标识
        /// </summary>
        public string ObjectKey
        {
            get
            {
                // The GUID is made on the first read and kept, so every later read returns the
                // same key; the constructors do not copy it, so each IndexParamMap gets its own
                // key.
                if (string.IsNullOrEmpty(_objectKey))
                {
                    _objectKey = Guid.NewGuid().ToString();
                }
                return _objectKey;
            }
        }

        /// <summary>
        /// Copies only the four base values; IndicatorCode, IsDatasourceParam and the other added
        /// members keep their defaults (null, false). A null pobj throws NullReferenceException.
        /// </summary>
        public IndexParamMap(ParameterObj pobj)
        {
            this.DefaultValue = pobj.DefaultValue;
            this.Description = pobj.Description;
            this.Name = pobj.Name;
            this.Type = pobj.Type;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pobj">参数的基类对象</param>
        /// <param name="_Indcode">指标函数名称</param>
        /// <param name="_isDataSourceParam">是否是数据源</param>
        public IndexParamMap(ParameterObj pobj,string _Indcode,bool _isDataSourceParam)
        {
            this.DefaultValue = pobj.DefaultValue;
            this.Description = pobj.Description;
            this.Name = pobj.Name;
            this.Type = pobj.Type;
            this.indicatorCode = _Indcode;
            this.isDatasourceParam = _isDataSourceParam;
        }

        private string unitTypeCode;
        /// <summary>
        /// 当前参数单位的类型，为空时，属性框中不显示单位
        /// </summary>
        public string UnitTypeCode
        {
            get { return unitTypeCode; }
            set { unitTypeCode = value; }
        }

        private string showUnitCode;
        /// <summary>
        /// 当前单位默认的显示格式
        /// </summary>
        public string ShowUnitCode
        {
            get { return showUnitCode; }
            set { showUnitCode = value; }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private object tag;

        /// <summary>
        /// 获取或设置绑定的对象。
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
    }
}
