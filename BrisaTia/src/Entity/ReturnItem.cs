/*
 * Pairs a method name with a string value, both exposed as plain get/set properties without any
 * checks.
 */
namespace BrisaTia.Entity
{
    public class ReturnItem
    {
        private string methodName;

        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }
        private string _value;

        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
    }
}
