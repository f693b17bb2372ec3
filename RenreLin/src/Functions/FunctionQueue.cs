/*
 * Batches concurrent formula calls to pick DataSourceType.Local or Remote, and extracts the code
 * and date arguments that several formula functions share. ParseUserBehavior adds each call's code
 * and date to a static list under one lock. It then sleeps while other calls may still be adding,
 * and counts how many entries match its code and how many match its date. A shared counter clears
 * the list once as many callers have counted as it holds entries. ParseParameters works on its own
 * and picks argument positions by function name.
 */
using System.Collections;
using GalraNix.Helper;
using GalraNix.Globals;
using RenreLin.OfficeData;
using RenreLin.ST;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity;

namespace RenreLin.Functions
{
    public class CommonParameterEntity
    {
        private string eMCode;
        /// <summary>
        /// 证券代码/基金代码/ ……
        /// </summary>
        public string EMCode
        {
            get { return eMCode; }
            set { eMCode = value; }
        }
        private string endDate;
        /// <summary>
        /// 日期
        /// </summary>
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
        static int QCount = 0;

        public static DataSourceType ParseUserBehavior(string functionName, object gacode, object date)
        {
            if (gacode == null || date == null)
            {
                return DataSourceType.Remote;
            }
            lock (obj)
            {
                _Queue = _Queue == null ? new ArrayList() : _Queue;
                _Queue.Add(new object[] { gacode.ToString(), date.ToString() });
            }

            int Icount = _Queue.Count;
            // Icount is not refreshed, so one 200 ms sleep is enough when no other call arrives;
            // any other addition keeps the loop going for all ten rounds, about two seconds.
            for (int i = 0; i < 10; i++)
            {
                System.Threading.Thread.Sleep(200);
                if (_Queue.Count == Icount)
                {
                    break;
                }
            }
            lock (obj)
            {
                int Count = _Queue.Count;
                int i = 0;
                int d = 0;
                foreach (var item in _Queue)
                {
                    string s = ((object[])item)[0].ToString();
                    string d1 = ((object[])item)[1].ToString();
                    if (string.Compare(s, gacode.ToString(), true) == 0)
                    {
                        i++;
                    }
                    if (string.Compare(d1, date.ToString(), true) == 0)
                    {
                        d++;
                    }
                }
                QCount++;
                if (QCount >= Count) 
                { 
                    _Queue.Clear();
                    QCount = 0;
                }
                // Codes and dates are compared case-insensitively. Example: three entries share
                // one code but have three different dates, giving i = 3 and d = 1, so Local; if
                // the dates also all match, i equals d and Remote is returned.
                if (i > d)
                { 
                    return DataSourceType.Local; 
                }
            }

            return DataSourceType.Remote;
        }
        //解析公式共同参数
        public static CommonParameterEntity ParseParameters(string functionName, object[] arguments)
        {
            CommonParameterEntity entity = new CommonParameterEntity();
            // Enum names are compared case-insensitively and arguments[0] must not be null; the
            // date sits at position 2 for these three and at 3 for EMC_EVA, and a null there
            // leaves EndDate null.
            if (string.Compare(functionName, EXFUNCname.EMC_QTE.ToString(), true) == 0 ||
                string.Compare(functionName, EXFUNCname.EMC_PRD.ToString(), true) == 0 ||
                string.Compare(functionName, EXFUNCname.EMC_FIN.ToString(), true) == 0)
            {
                entity.EMCode = arguments[0].ToString();
                entity.EndDate = arguments[2] == null ? null : arguments[2].ToString();
            }
            else if (string.Compare(functionName, EXFUNCname.EMC_EVA.ToString(), true) == 0)
            {
                entity.EMCode = arguments[0].ToString();
                entity.EndDate = arguments[3] == null ? null : arguments[3].ToString();
            }
           
            else
            {
                entity.EMCode = arguments[0].ToString();
            }
            return entity;
        }
    }
}
