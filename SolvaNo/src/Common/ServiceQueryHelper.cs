/*
 * Builds text report commands from a CalIndexArgument and runs them through Requestor.GetDataTable
 * to fetch per-stock beta and R2 tables. QueryRisk and QueryCompanyRisk check the argument, pick
 * their own command builder, and share ExecFun for the call itself. ExecFun catches any exception,
 * writes three log entries and returns null. As a result, callers get null both for missing codes
 * and for a failed query, and cannot tell the two apart.
 */
using LanraVel;
using ZenraBex;
using System;
using System.Text;
using System.Data;

namespace SolvaNo.Common
{
    /// <summary>
    /// 查询EmService的帮助类
    /// </summary>
    public class ServiceQueryHelper
    {
        /// <summary>
        /// 查询贝塔系数和R2
        /// </summary>
        /// <param name="argu"></param>
        /// <param name="columnsTitle"></param>
        /// <returns></returns>
        public static DataTable QueryRisk(CalIndexArgument argu, string[] columnsTitle)
        {
            // A null argument, null codes or an empty code array returns null without contacting
            // the service.
            if (argu == null || argu.Codes == null || argu.Codes.Length == 0)
            {
                return null;
            }

            string rtCmd = GetFunCmd(argu);
            return ExecFun(rtCmd, columnsTitle);
        }

        private static string GetFunCmd(CalIndexArgument argu)
        {
            StringBuilder sb = new StringBuilder();

            // Produces one space-separated line such as "rpt name=FieldBetaResultReport codes=A,B
            // start=20200101 end=20201231 circle=1 ...". Dates are written as yyyyMMdd and enum
            // values as their integer values.
            sb.AppendFormat("rpt name=FieldBetaResultReport");
            sb.AppendFormat(" codes={0}", GetStingValueCodes(argu.Codes));
            sb.AppendFormat(" start={0}", argu.StartDate.ToString("yyyyMMdd"));
            sb.AppendFormat(" end={0}", argu.EndDate.ToString("yyyyMMdd"));
            sb.AppendFormat(" circle={0}", ((int)argu.Circle));
            sb.AppendFormat(" method={0}", ((int)argu.CalType));
            sb.AppendFormat(" index={0}", argu.IndexCode);
            sb.AppendFormat(" eliminate={0}", ((int)argu.EliminateType));          
            // Only the field report sends userdefinerate. The company command below is built from
            // the same keys without it.
            sb.AppendFormat(" userdefinerate={0}", argu.UserDefineRate);
            return sb.ToString();
        }


        /// <summary>
        /// 查询贝塔系数和R2
        /// </summary>
        /// <param name="argu"></param>
        /// <param name="columnsTitle"></param>
        /// <returns></returns>
        public static DataTable QueryCompanyRisk(CalIndexArgument argu, string[] columnsTitle)
        {
            if (argu == null || argu.Codes == null || argu.Codes.Length == 0)
            {
                return null;
            }

            string rtCmd = GetCompanyFunCmd(argu);
            return ExecFun(rtCmd, columnsTitle);
        }

        private static string GetCompanyFunCmd(CalIndexArgument argu)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("rpt name=CompanyBetaResultReport");
            sb.AppendFormat(" codes={0}", GetStingValueCodes(argu.Codes));
            sb.AppendFormat(" start={0}", argu.StartDate.ToString("yyyyMMdd"));
            sb.AppendFormat(" end={0}", argu.EndDate.ToString("yyyyMMdd"));
            sb.AppendFormat(" circle={0}", ((int)argu.Circle));
            sb.AppendFormat(" method={0}", ((int)argu.CalType));
            sb.AppendFormat(" index={0}", argu.IndexCode);
            sb.AppendFormat(" eliminate={0}", ((int)argu.EliminateType));           
            return sb.ToString();
        }        
       
        private static DataTable ExecFun(string cmd,string[] columnsTitle)
        {           
            try
            {
                // The column titles are joined with commas by the same helper used for the codes.
                // Because the join runs inside the try, a null title array is logged and yields
                // null rather than throwing to the caller.
                return Requestor.GetDataTable(cmd, GetStingValueCodes(columnsTitle), null,"Index");
                
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", "执行风险分析指数的函数失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Error);
                return null;
            }
        }


        /// <summary>
        /// Appends every item followed by a comma, then cuts off the last character. For example,
        /// {"a","b"} becomes "a,b," and then "a,b". An empty array returns an empty string, and a
        /// null array throws in the foreach.
        /// </summary>
        private static string GetStingValueCodes(string[] codes)
        {
            string value = "";
            foreach (string item in codes)
            {
                value += item + ",";
            }
            if (string.Empty.Equals(value))
            {
                return string.Empty;
            }
            else
            {
                return value.Substring(0, value.Length - 1);
            }
        }

       
    }
}
