/*
 * Holds a method name together with an argument array, set either through the two-argument
 * constructor or through the properties afterwards; the class invokes nothing itself, and the
 * array reference is stored as passed.
 */
#region


#endregion

namespace TalvaTix.Functions
{
    public class SpecialFuncMethod
    {
        private string methodName;
        private object[] methodParameters;

        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }

        public object[] MethodParameters
        {
            get { return methodParameters; }
            set { methodParameters = value; }
        }

        public SpecialFuncMethod()
        {
        }

        public SpecialFuncMethod(string name, object[] parameters)
        {
            MethodName = name;
            MethodParameters = parameters;
        }
    }
}
