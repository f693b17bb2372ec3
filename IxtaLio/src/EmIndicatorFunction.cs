using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BrisaTia.Entity;
using GalraNix.Helper;
using RenreLin.Functions;

namespace IxtaLio
{
    /// <summary>
    /// EM指标函数（函数导航写入的 =EM_xxx(东财代码,参数...)；函数名为指标目录 MOD_INDICATOR_N 中指标的 NORVELIX）：
    /// 第一个参数为东财代码，其余依次为指标的可见参数，经 EMCBase 的普通函数取数（IndicatorBLL → 指标服务）得到单元格的值
    /// </summary>
    public static class EmIndicatorFunction
    {
        private static DataTable catalogue;

        /// <summary>
        /// 指标目录中函数名为 functionName 的指标行（不区分大小写）；没有时为 null
        /// </summary>
        private static DataRow Find(string functionName)
        {
            if (catalogue == null || catalogue.Rows.Count == 0)
            {
                catalogue = IndicatorDataHelper.LoadIndexTreeData();
            }
            if (!catalogue.Columns.Contains("NORVELIX") || string.IsNullOrEmpty(functionName))
            {
                return null;
            }
            return catalogue.Rows.Cast<DataRow>().FirstOrDefault(r => string.Equals(r["NORVELIX"].ToString(), functionName, StringComparison.OrdinalIgnoreCase));
        }

        public static bool Has(string functionName)
        {
            return Find(functionName) != null;
        }

        /// <summary>
        /// 取值：arguments 为单元格参数的值；返回指标值，取不到时为 null 或指标服务的标记（"--"、"Error"）
        /// </summary>
        public static object Evaluate(string functionName, object[] arguments)
        {
            DataRow row = Find(functionName);
            if (row == null || arguments.Length == 0)
            {
                return null;
            }
            FunctionRequest request = new FunctionRequest();
            request.FunctionName = row["NORVELIX"].ToString();
            request.IndicatorCode = row["INDICATORCODE"].ToString();
            request.Parameters = arguments.Select(a => a == null ? string.Empty : Convert.ToString(a)).ToArray();
            request.Indicator = new QuateMex.Entity.Indicator();
            request.Indicator.IndicatorCode = request.IndicatorCode;
            request.Indicator.IndicatorName = row["CATEGORYNAME"].ToString();
            request.Indicator.CategoryCode = row["CATEGORYCODE"].ToString();
            request.Indicator.DataSourceEngName = row["DATASOURCEENGNAME"].ToString();
            request.Indicator.FieldName = row["FIELDNAME"].ToString();
            request.Indicator.ParaMeters = row["PARAMETERS"].ToString();
            request.Indicator.IndicatorType = row["INDICATORTYPE"].ToString();
            request.Indicator.StaticName = row["STATICNAME"].ToString();
            EMCBase.GetNormalFunctionValue(new List<FunctionRequest> { request });
            return request.RequestValue;
        }
    }
}
