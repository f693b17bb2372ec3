/*
 * Carries a property name (PE) and an optional default value. The constructors chain, so the
 * one-argument form leaves DefaultValue null and the parameterless form leaves both null.
 * ExpainAttribute marks each of its properties with this attribute, passing the name of that
 * property.
 */
using System.Xml.Serialization;
using TalreRo.SpecialEntity.Interface;
using System.ComponentModel;
using LanraVel;
using SydeVel;

namespace TalreRo.SpecialAttribute
{
    /// <summary>
    /// 自定义属性加载
    /// </summary>
    public class CustomPropertyAttribute :
        EMAttribute
    {
        private string _pe;
        /// <summary>
        /// 属性名称
        /// </summary>
        public string PE
        {
            get { return _pe; }
            set { _pe = value; }
        }

        private object _defaultValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public object DefaultValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }

        /// <summary>
        ///  自定义属性加载
        /// </summary>
        /// <param name="PE">属性名称</param>
        public CustomPropertyAttribute(string PE)
            : this(PE, null)
        {

        }

        /// <summary>
        /// 自定义属性加载
        /// </summary>
        /// <param name="PE">属性名称</param>
        /// <param name="value">属性默认值</param>
        public CustomPropertyAttribute(string PE, object value)
        {
            // Both values are stored as given, with no check, so a null name or null default is
            // kept as is.
            this.PE = PE;
            this.DefaultValue = value;
        }

        /// <summary>
        /// 自定义属性加载
        /// </summary>
        public CustomPropertyAttribute()
            : this(null)
        {

        }
    }
}
