using System;
using System.Xml.Serialization;

namespace QuateMex.Domain
{
    /// <summary>
    /// 参数对象
    /// </summary>
    [Serializable]
    public class ParameterObj
    {
        /// <summary>
        /// 参数名称 必须性质
        /// </summary>
        private string _name;
        /// <summary>
        /// 参数名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 参数类型
        /// </summary>
        private string _ParaType;
        /// <summary>
        /// 参数类型
        /// </summary>
        public string ParaType
        {
            // Separate from Type. Only Type takes part in == and !=.
            get { return _ParaType; }
            set { _ParaType = value; }
        }
        /// <summary>
        /// 参数类型 必须性质
        /// </summary>
        private string _type;
        /// <summary>
        /// 参数类型
        /// </summary>
        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// 参数描述
        /// </summary>
        private string _description;
        /// <summary>
        /// 参数描述
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }
        /// <summary>
        /// 参数默认值
        /// </summary>
        private string _defaultValue;
        /// <summary>
        /// 参数默认值
        /// </summary>
        public string DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
        /// <summary>
        /// 参数等级分类
        /// </summary>
        private string _Sign;
        /// <summary>
        /// 参数等级分类
        /// </summary>
        public string Sign
        {
            get { return _Sign; }
            set { _Sign = value; }
        }
        /// <summary>
        /// 参数隐藏标志
        /// </summary>
        private bool _isHide;
        /// <summary>
        /// 参数隐藏标志
        /// </summary>
        public bool IsHide
        {
            get { return _isHide; }
            set { _isHide = value; }
        }
        /// <summary>
        /// Equality compares only Type. Name, DefaultValue and the other fields are ignored, and a
        /// null operand equals only another null.
        /// </summary>
        public static bool operator ==(ParameterObj p1, ParameterObj p2)
        {
            if (ReferenceEquals(p1, p2)) return true;
            if (ReferenceEquals(p1, null) || ReferenceEquals(p2, null)) return false;
            return p1.Type == p2.Type;
        }
        /// <summary>
        /// Equals and GetHashCode are not overridden, so List.Contains and IndexOf still use
        /// reference equality, not this operator.
        /// </summary>
        public static bool operator !=(ParameterObj p1, ParameterObj p2)
        {
            return !(p1 == p2);
        }
    }
}
