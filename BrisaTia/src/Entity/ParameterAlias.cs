/*
 * Names a function and a type code together with a list of key/value conversions for it; all three
 * properties are plain get/set and start as null.
 */
using System;
using System.Collections.Generic;
using GalraNix.Entity;

namespace BrisaTia.Entity
{
    /// <summary>
    /// Binary serialization also requires the element type of Conversion to be serializable.
    /// </summary>
    [Serializable]
    public class ParameterAlias
    {
        private string typeCode;
        public string TypeCode
        {
            get { return typeCode; }
            set { typeCode = value; }
        }

        private string funcName;
        public string FuncName
        {
            get { return funcName; }
            set { funcName = value; }
        }

        private List<ExcelKeyValueType<string, string>> conversion;
        public List<ExcelKeyValueType<string, string>> Conversion
        {
            get { return conversion; }
            set { conversion = value; }
        }
    }
}
