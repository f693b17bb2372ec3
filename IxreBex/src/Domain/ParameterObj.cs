/*
 * ParameterObj holds a parameter's name, type, description and default value as strings. Its ==
 * operator compares only Type, while Equals and GetHashCode keep object reference identity. So two
 * distinct objects with the same Type are == but not Equals, and hashed collections treat them as
 * different keys. IndexParamMap copies the four fields from an existing ParameterObj and adds the
 * indicator it belongs to, whether it is a data source parameter, unit codes, a Tag and a lazily
 * created key.
 */
using System;

namespace IxreBex.Domain
{
    /// <summary>
    /// 参数值对象 
    /// </summary>
    [Serializable]
    public class ParameterObj
    {
        private string _name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        
        private string _type;
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _description;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        private string _defaultValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        /// Equality means the same Type, compared ordinally (null equals null). Two parameters with
        /// different names but the same Type are ==. A null operand is equal only to another
        /// null.
        /// </summary>
        public static bool operator ==(ParameterObj p1, ParameterObj p2)
        {
            // ReferenceEquals is used instead of == because p1 == null here would call this
            // operator again and recurse; it also makes two nulls, or the same instance, equal.
            if (ReferenceEquals(p1, p2)) return true;
            if (ReferenceEquals(p1, null) || ReferenceEquals(p2, null)) return false;
            // The static string.Equals treats two null Types as equal and compares ordinally, so
            // "Int" and "int" differ.
            return string.Equals(p1.Type, p2.Type);
        }

        public static bool operator !=(ParameterObj p1, ParameterObj p2)
        {
            return !(p1 == p2);
        }

        /// <summary>
        /// Reference equality from object is kept, so Equals does not follow the Type-based ==
        /// above.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// 指标参数映射
    /// </summary>
    public class IndexParamMap : ParameterObj
    {
        /// <summary>
        /// Copies the four fields so later edits to this map do not touch the source object.
        /// </summary>
        public IndexParamMap(ParameterObj pobj)
        {
            // If pobj is null, the NullReferenceException is swallowed and the map is left with
            // null fields.
            try
            {
                this.DefaultValue = pobj.DefaultValue;
                this.Description = pobj.Description;
                this.Name = pobj.Name;
                this.Type = pobj.Type;
            }
            catch
            { }
        }
        private string indicatorCode;
        /// <summary>
        /// 指标代码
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

        private string unitTypeCode;
        /// <summary>
        /// 单位类型
        /// </summary>
        public string UnitTypeCode
        {
            get { return unitTypeCode; }
            set { unitTypeCode = value; }
        }

        private string showUnitCode;
        /// <summary>
        /// 转换后的单位类型code
        /// </summary>
        public string ShowUnitCode
        {
            get { return showUnitCode; }
            set { showUnitCode = value; }
        }

        private object tag;
        /// <summary>
        /// 对象类型数据存储对象
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }

        private string _objectKey = string.Empty;
        /// <summary>
        /// 对象Key
        /// </summary>
        public string ObjectKey
        {
            get
            {
                // The key is a new GUID created on first read and kept for the life of this
                // object; with no setter, a map built from the same ParameterObj still gets a
                // different key.
                if (string.IsNullOrEmpty(_objectKey))
                {
                    _objectKey = Guid.NewGuid().ToString();
                }
                return _objectKey;
            }
        }
    }
}
