using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Diagnostics;
using System.CodeDom.Compiler;

namespace RenreLin.OfficeData
{
    [Serializable, GeneratedCode("xsd", "4.0.30319.1"), DebuggerStepThrough, DesignerCategory("code"), XmlType(AnonymousType = true)]
    public class IFMappingIndicator
    {
        /// <summary>
        /// The attribute names are given explicitly with capital letters. InsertIndicator and
        /// RemoveIndicator use Code, FunctionName and FunctionCategory, with capital letters, and
        /// XmlSerializer matches attribute names case-sensitively.
        /// </summary>
        [XmlAttribute("Code")]
        public string code;
        [XmlAttribute("FunctionName")]
        public string functionName;
        [XmlAttribute("FunctionCategory")]
        public string functionCategory;

        [XmlIgnore]
        public string Code
        {
            get
            {
                return code;
            }
            set
            {
                this.code = value;
            }
        }
        [XmlIgnore]
        public string FunctionName
        {
            get { return this.functionName; }
            set { this.functionName = value; }
        }
        [XmlIgnore]
        public string FunctionCategory
        {
            get { return this.functionCategory; }
            set { this.functionCategory = value; }
        }
    }
}
