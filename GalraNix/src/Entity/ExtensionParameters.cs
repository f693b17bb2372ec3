/*
 * Serializable pairing of a function name with its list of ObjectParamter values; both properties
 * pass straight to fields, and the list stays null until assigned.
 */
using LanraVel;
using System;
using System.Collections.Generic;

namespace GalraNix.Entity
{
	[Serializable]
    public class ExtensionParameters
    {
        string functionName;

        public string FunctionName
        {
            get { return functionName; }
            set { functionName = value; }
        }
        List<ObjectParamter> parameters;

        public List<ObjectParamter> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
    }
}
