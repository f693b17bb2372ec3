/*
 * Holds the per-call parameter entity and the logic that picks a data source by comparing recent
 * calls. ParseUserBehavior records each (code, date) pair in a shared queue, waits for concurrent
 * calls to settle, then counts matches. The static queue and counter are shared across all callers
 * under one lock. ParseParameters reads the code and end date from argument positions chosen by
 * function name.
 */
using System.Collections;
using TorroVan.Entity;
using GalraNix.Globals;
using System.Threading;

namespace RenreLin.Functions
{
    public class CommonParameterEntity
    {
        private string eMCode;
      
        public string EMCode
        {
            get { return eMCode; }
            set { eMCode = value; }
        }
        private string endDate;

        public string EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

    }

    public class FunctionQueue
    {
        private static readonly object obj = new object();
        private static ArrayList _Queue;
        private static int QCount;      

        /// <summary>
        /// Returns DATABASE when more queued calls share this code than share this date, otherwise
        /// DEFAULT. For example, (A,d1),(A,d2),(A,d3) gives code count 3 against date count 1, so
        /// DATABASE. (A,d),(B,d),(C,d) gives 1 against 3, so DEFAULT. A null code or date returns
        /// DEFAULT without queuing.
        /// </summary>
        public static DataSourceType ParseUserBehavior(string functionName, object gacode, object date)
        {
            if (gacode != null && date != null)
            {
                lock (obj)
                {
                    _Queue = _Queue ?? new ArrayList();
                    _Queue.Add(new object[] { gacode.ToString(), date.ToString() });
                }
                int localCount = _Queue.Count;
                // Waits at least 200 ms and keeps waiting while other calls keep adding, up to 10
                // checks, which is 2 s.
                for (int i = 0; i < 10; i++)
                {
                    Thread.Sleep(200);
                    if (_Queue.Count == localCount)
                    {
                        break;
                    }
                }
                lock (obj)
                {
                    int count = _Queue.Count;
                    int gpCount = 0;
                    int rqCount = 0;
                    foreach (object[] item in _Queue)
                    {
                        string gp = item[0].ToString();
                        string rq = item[1].ToString();
                        if (string.Compare(gp, gacode.ToString(), true) == 0)
                        {
                            gpCount++;
                        }
                        if (string.Compare(rq, date.ToString(), true) == 0)
                        {
                            rqCount++;
                        }                      
                    }
                    // The queue is cleared only once as many calls have been counted as there are
                    // entries.
                    QCount++;
                    if (QCount >= count)
                    {
                        _Queue.Clear();
                        QCount = 0;
                    }
                    if (gpCount > rqCount)
                    {
                        return DataSourceType.DATABASE;
                    }
                }
            }
            return DataSourceType.DEFAULT;
        }
        public static CommonParameterEntity ParseParameters(string functionName, object[] arguments)
        {
            CommonParameterEntity ret = new CommonParameterEntity();

            // Function names are compared ignoring case.
            if ((string.Compare(functionName, "EMC_QTE", true) == 0)
                || (string.Compare(functionName, "EMC_PRD", true) == 0)
                || (string.Compare(functionName, "EMC_FIN", true) == 0))
            {
                ret.EMCode = arguments[0].ToString();
                // For these three functions the end date is the third argument.
                ret.EndDate = arguments[2] == null ? null : arguments[2].ToString();
            }
            else if ((string.Compare(functionName, "EMC_EVA", true) == 0))
            {
                ret.EMCode = arguments[0].ToString();
                // Reads the end date from arguments[3], the argument its null check tests, so
                // the function needs at least four arguments.
                ret.EndDate = arguments[3] == null ? null : arguments[3].ToString();
            }
            else
            {
                // Other functions supply only the code. arguments[0] must be non-null for every
                // branch.
                ret.EMCode = arguments[0].ToString();
            }
            return ret;
        }
    }
}
