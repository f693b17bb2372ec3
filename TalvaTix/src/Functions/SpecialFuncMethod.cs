/*
 * Pairs a method name with an argument array. The setters and the two-argument constructor store
 * what they get without checks, so null stays null and the array is the caller's own instance, not
 * a copy.
 */
namespace TalvaTix.Functions
{
    public class SpecialFuncMethod
    {
        private string methodName;

        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }
        private object[] methodParameters;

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
