/*
 * Outcome of an operation: a success flag, the exceptions raised, and a value of type T. Setters
 * are internal, so only code in the same assembly can fill it.
 */
using System;
using System.Text;

namespace GalraNix.Manager
{
    public class ResultCollection<T>
    {
        private bool s_Successed;
        private Exception[] s_AllException;
        private T s_Result;

        public bool Successed
        {
            get { return s_Successed; }
            internal set { s_Successed = value; }
        }

        public Exception[] AllExceptions
        {
            get { return s_AllException; }
            internal set { s_AllException = value; }
        }

        public T Result
        {
            get { return s_Result; }
            internal set { s_Result = value; }
        }

        /// <summary>
        /// E.g. a successful int result of 0 gives a first line "Result successed:True" and a last
        /// line "Result: 0"; each exception adds one line between them.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("Result successed:{0} \r\n", s_Successed);
            if (s_AllException != null && s_AllException.Length > 0)
            {
                foreach (Exception ex in s_AllException)
                {
                    sb.AppendFormat("Exception:{0} \r\n", ex);
                }
            }
            sb.AppendFormat("Result: {0}", s_Result);

            return sb.ToString();
        }
    }
}
