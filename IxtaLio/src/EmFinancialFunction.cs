using System;
using System.Collections.Generic;
using System.Data;
using BrisaTia.Entity;
using CyriTo;
using LanraVel;
using RenreLin.Functions;

namespace IxtaLio
{
    /// <summary>
    /// EM财务报表函数(财务报表向导写入的 =EM_S_BALANCESTATEMENT(证券代码,项目代码,报告期,报表类型) 等)：函数名去掉“EM_”为函数明细
    /// OFF_FUNCDETAIL 中指标的 NORVELIX，经 EMCBase 的财务函数取数(按报告期批量请求报表)得到单元格的值
    /// </summary>
    public static class EmFinancialFunction
    {
        /// <summary>
        /// 函数明细中名为 functionName 的财务函数指标；不是 EM_S_ 函数或没有时为 null
        /// </summary>
        private static QuateMex.Entity.Indicator Find(string functionName)
        {
            if (functionName == null || !functionName.StartsWith("EM_S_", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            DataTransmission detail = new DataTransmission();
            detail.DataSource = "OFF_FUNCDETAIL";
            detail.Selector = new List<Expression> { Expression.Eq("NORVELIX", functionName.Substring(3).ToUpperInvariant()) };
            DataSet ds = ServiceHelper.GetService<IApp>().DataQuery.Query(new List<DataTransmission> { detail });
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow row = ds.Tables[0].Rows[0];
            QuateMex.Entity.Indicator indicator = new QuateMex.Entity.Indicator();
            indicator.IndicatorCode = row["INDICATORCODE"].ToString();
            indicator.DataSourceEngName = row["DATASOURCEENGNAME"].ToString();
            indicator.FieldName = row["FIELDNAME"].ToString();
            indicator.ParaMeters = row["PARAMETERS"].ToString();
            return indicator;
        }

        public static bool Has(string functionName)
        {
            return Find(functionName) != null;
        }

        /// <summary>
        /// 取值：arguments 为单元格参数的值(日期按 yyyy-MM-dd)；返回项目的值，取不到时为 null 或指标服务的标记("--"、"Error")
        /// </summary>
        public static object Evaluate(string functionName, object[] arguments)
        {
            QuateMex.Entity.Indicator indicator = Find(functionName);
            if (indicator == null || arguments.Length == 0)
            {
                return null;
            }
            FunctionRequest request = new FunctionRequest();
            request.FunctionName = functionName.ToUpperInvariant();
            request.IndicatorCode = indicator.IndicatorCode;
            request.IsFinancialFunc = true;
            request.Indicator = indicator;
            request.Parameters = Array.ConvertAll(arguments, a => a is DateTime ? ((DateTime)a).ToString("yyyy-MM-dd") : Convert.ToString(a));
            EMCBase.GetFinancialFunctionValue(new List<FunctionRequest> { request });
            return request.RequestValue;
        }
    }
}
