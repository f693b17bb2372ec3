/*
 * Describes one named condition parameter: its name, a comparison sign and a default value, plus
 * descriptive, type and display fields. Equality and conversion both depend only on Name, Sign and
 * DefaultValue. ToExpression passes those values to the Expression factory that matches the sign.
 */
using System;

namespace LanraVel
{
    /// <summary>
    /// 当前对象的参数
    /// </summary>
    public class ObjectParamter
    {
        private string name;
        /// <summary>
        /// 对象参数名称,整个条件集合内名称必须唯一
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string paraType;
        /// <summary>
        /// 对象参数的类型[参数,数据]
        /// </summary>
        public string ParaType
        {
            get { return paraType; }
            set { paraType = value; }
        }

        private string type;
        /// <summary>
        /// 是否参数
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        private SignType sign;
        /// <summary>
        /// 参数间的对比方式
        /// </summary>
        public SignType Sign
        {
            get { return sign; }
            set { sign = value; }
        }

        private string description;
        /// <summary>
        /// 参数的解释
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        private object defaultValue;
        /// <summary>
        /// 参数默认的数据
        /// </summary>
        public object DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        private string dataType;
        /// <summary>
        /// 参数的数据类型
        /// </summary>
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        private bool isHide;
        /// <summary>
        /// 是否隐藏真实数据
        /// </summary>
        public bool IsHide
        {
            get { return isHide; }
            set { isHide = value; }
        }

        /// <summary>
        /// Two parameters are equal when their names match by string equality, their signs match,
        /// and their default values match under object.Equals, which treats two nulls as equal and
        /// otherwise calls the first value's Equals. Description, ParaType, Type, DataType and
        /// IsHide are ignored, so parameters that differ only there compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            ObjectParamter param = obj as ObjectParamter;
            // Any argument that is not an ObjectParamter, including null, fails the as-cast and
            // yields false.
            if (param == null)
                return false;
            if (this.Name == param.Name && this.Sign == param.Sign&&object.Equals(this.DefaultValue, param.DefaultValue))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Each handled sign picks the Expression factory of the same meaning, with Name as the
        /// first argument and DefaultValue as the second. For example, Sign GE with Name "age" and
        /// DefaultValue 18 gives Expression.Ge("age", 18).
        /// </summary>
        public Expression ToExpression()
        {
            switch (this.Sign)
            {
                case SignType.EQ:
                    return Expression.Eq(this.Name, this.DefaultValue);
                case SignType.GE:
                    return Expression.Ge(this.Name, this.DefaultValue);
                case SignType.GT:
                    return Expression.Gt(this.Name, this.DefaultValue);
                case SignType.LE:
                    return Expression.Le(this.Name, this.DefaultValue);
                case SignType.LT:
                    return Expression.Lt(this.Name, this.DefaultValue);
                case SignType.NE:
                    return Expression.NotEq(this.Name, this.DefaultValue);
                // Any SignType value not listed above returns null, so callers must check the
                // result before using it.
                default:
                    return null;
            }
        }
    }
}
