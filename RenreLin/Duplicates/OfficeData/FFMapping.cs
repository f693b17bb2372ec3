using System.Xml.Serialization;

namespace RenreLin.OfficeData {

    #pragma warning disable 1591

        [System.SerializableAttribute()]
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
        [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
        [System.ComponentModel.DesignerCategoryAttribute("code")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
        public class FFMapping {
        [System.Xml.Serialization.XmlElementAttribute("Function", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FFMappingFunction[] items;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public FFMappingFunction[] Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
    }

    #pragma warning restore 1591
}
