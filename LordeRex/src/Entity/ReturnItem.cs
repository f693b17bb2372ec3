/*
 * Two property holders, each pairing a method name with a value: ReturnItem keeps any object,
 * StrReturnItem keeps only a string. Each property just reads or writes its backing field.
 */
namespace LordeRex.Entity
{
    public class ReturnItem
    {
        string methodName;
        object value;

        /// <summary>
        /// 方法名称
        /// </summary>
        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }
        public object Value
        {
            get { return value; }
            // The this prefix is needed because the field has the same name as the setter's
            // implicit value parameter.
            set { this.value = value; }
        }
    }
    public class StrReturnItem
    {
        string methodName;
        string value;

        /// <summary>
        /// 方法名称
        /// </summary>
        public string MethodName
        {
            get { return methodName; }
            set { methodName = value; }
        }
        public string Value
        {
            get { return value; }
            set { this.value = value; }
        }
    }
}
