/*
 * Carries the outcome of one operation: a success flag, the exceptions caught and a result value.
 * The setters are internal, so only code in this assembly, such as OperationManager, fills it in,
 * and ToString renders all three as text.
 */
using System;
using System.Text;

namespace GalraNix.Manager
{
    /// <summary>
    /// Represents result of the operation.
    /// </summary>
    public class ResultCollection<T>
    {
        /// <summary>
        ///判断处理是否成功
        /// </summary>
        private bool s_Successed;

        /// <summary>
        /// 处理出现的异常
        /// </summary>
        private Exception[] s_AllException;

        /// <summary>
        ///返回处理结果
        /// </summary>
        private T s_Result;

        public bool Successed
        {
            get
            {
                return s_Successed;
            }
            internal set
            {
                s_Successed = value;
            }
        }

        public Exception[] AllExceptions
        {
            get
            {
                return s_AllException;
            }
            internal set
            {
                s_AllException = value;
            }
        }

        public T Result
        {
            get
            {
                return s_Result;
            }
            internal set
            {
                s_Result = value;
            }
        }

 
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Output is one line for the flag, one line per exception using Exception.ToString
            // with its message and stack trace, then the result, which prints as an empty string
            // when it is null.
            sb.AppendFormat("Result successed:{0} \r\n", s_Successed);

            if (s_AllException != null && s_AllException.Length > 0)
            {
                foreach (Exception exceptoin in s_AllException)
                {
                    sb.AppendFormat("Exception:{0} \r\n", exceptoin);
                }
            }

            sb.AppendFormat("Result: {0}", s_Result);
            return sb.ToString();
        }
    }
}
