/*
 * Wraps a parameterless delegate and runs it through Execute, which turns the outcome into a
 * ResultCollection<T> instead of letting an exception escape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GalraNix.Manager
{
    /// <summary>
    /// Represents the method to treat.
    /// </summary>
    public class OperationManager<T>
    {
        public OperationManager() { }
        public MethodInvoker OperationNoResult 
        {
            get
            {
                return operationNoResult;
            }
            set
            {
                operationNoResult = value;
            }
        }
        private MethodInvoker operationNoResult;
        public ResultCollection<T> Execute()
        {
            var results = new ResultCollection<T>();
            List<Exception> allExceptions = new List<Exception>(2);
            // With no delegate set nothing runs and the result still reports success; Result is
            // never assigned here, so it stays default(T).
            bool successed = true;
            if (OperationNoResult != null)
            {
                try {
                    OperationNoResult();
                } catch(Exception exp) {
                    allExceptions.Add(exp);
                    successed = false;
                }
            }
            
            results.Successed = successed;
            // An empty exception list is reported as null rather than as an empty array.
            results.AllExceptions = allExceptions.Count == 0 ? null : allExceptions.ToArray();
            return results;
        }
    }
}
