/*
 * XML-serializable root of the indicator mapping file, holding each Indicator element as one item
 * of the Items array.
 */
namespace RenreLin.OfficeData
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    /// <summary>
    /// With no ElementName the root element takes the class name, IFMapping, which is the node that
    /// IFMappingOperator selects when editing.
    /// </summary>
    [Serializable, GeneratedCode("xsd", "4.0.30319.1"), DebuggerStepThrough, DesignerCategory("code"), XmlType(AnonymousType=true), XmlRoot(Namespace="", IsNullable=false)]
    public class IFMapping
    {
        private IFMappingIndicator[] itemsField;

        [XmlElement("Indicator", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IFMappingIndicator[] Items
        {
            get
            {
                return this.itemsField;
            }
            set
            {
                this.itemsField = value;
            }
        }
    }
}
