/*
 * Attribute that describes a special-page entity type: Datatype holds a value flagged with
 * CustomProperty, and Type reports the assembly-qualified name of the runtime class.
 */
using TalreRo.CommonEntity;
using TalreRo.Properties;
using SydeVel;
using TalreRo.SpecialAttribute;
using System.Xml.Serialization;

namespace TalreRo.SpecialEntity.ChartEntity
{
    /// <summary>
    /// 专题页属性 描述XML 文件的EntityType
    /// </summary>
    public class DataTypeAttribute : EMAttribute
    {
        private string _datatype;
        [CustomProperty]
        public string Datatype
        {
            get { return _datatype; }
            set { _datatype = value; }
        }

        [XmlAttribute]
        public string Type
        {
            get { return GetType().AssemblyQualifiedName; }
            // The setter ignores its value, so XmlSerializer can round-trip Type while the getter
            // always computes it.
            set { }
        }
    }
}
