/*
 * Runs the optional OperationNoResult delegate once per Execute and reports the outcome as a
 * ResultCollection. A thrown exception is caught and recorded, and Successed becomes false; with
 * no delegate set, Execute reports success. Result is never assigned here, so it stays default(T).
 */
using System;
using System.Windows.Forms;

namespace GalraNix.Manager
{
    public class OperationManager<T>
    {
        private MethodInvoker operationNoResult;

        public MethodInvoker OperationNoResult
        {
            get { return operationNoResult; }
            set { operationNoResult = value; }
        }

        public OperationManager()
        {

        }

        public ResultCollection<T> Execute()
        {
            ResultCollection<T> r = new ResultCollection<T>();
            System.Collections.Generic.List<Exception> listExceptions = new System.Collections.Generic.List<Exception>(2);

            bool successed = true;

            if (OperationNoResult != null)
            {
                try
                {
                    OperationNoResult();
                }
                catch (Exception ex)
                {
                    listExceptions.Add(ex);
                    successed = false;
                }
            }
            r.Successed = successed;
            // Null rather than an empty array when nothing failed.
            r.AllExceptions = listExceptions.Count == 0 ? null : listExceptions.ToArray();
            return r;
        }
    }
}
