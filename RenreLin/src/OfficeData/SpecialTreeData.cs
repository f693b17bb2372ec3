/*
 * Turns a caller's mapping of codes to lists of load keys into a dictionary of DataTables keyed by
 * code. GetData creates the shared static SpecialStatisticData first, then calls handleData once
 * per code. handleData loads every key in that code's list through the shared instance, merges the
 * results and appends one labelled row. Entries whose data is absent are stored as null rather
 * than skipped, and the 120 and 119 tables are combined under one key.
 */
using System;
using System.Collections.Generic;

using System.Data;
using TalreRo.SpecialCommon;
using TalreRo.Data;

namespace RenreLin.OfficeData
{
    public class SpecialTreeData
    {
        public LoadSpecialData LoadSpecialData = new LoadSpecialData();
        public CommonContant CommonContant = new CommonContant();
        public LayoutlHelper LayoutlHelper = new LayoutlHelper();
        private static SpecialStatisticData spa;
        /// <summary>
        /// 业务方提供数据 得到datatable
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static Dictionary<string, DataTable> GetData(Dictionary<string, List<string>> dt)
        {
            // handleData reads this static field, so it must be set before any handleData call;
            // each GetData call replaces it with a new instance.
            spa = new SpecialStatisticData();
            string[] tempAry = null;
            Dictionary<string, DataTable> dic = new Dictionary<string, DataTable>();
            DataTable credit_dt = null;

            credit_dt = handleData("102", "股票", dt);
            dic.Add("102", credit_dt);

            credit_dt = handleData("107", "基金", dt);
            dic.Add("107", credit_dt);

            credit_dt = handleData("109", "债券", dt);
            dic.Add("109", credit_dt);
        
            if (!string.IsNullOrEmpty("117"))
            {
                credit_dt = handleData("117", "行业", dt);
                dic.Add("117", credit_dt);
            }

            //必须 间隔 如果找不到对应 数据表过滤掉
            string shadowBank = "120:119";
            tempAry = shadowBank.Split(new char[] { ':' });
            credit_dt = handleData(tempAry[0], "国际专题宏观", dt);
            DataTable shadow_dt1 = handleData(tempAry[1], "行业热点专题", dt);
            // Either half may be null: a missing 120 table is replaced by the 119 table, and if
            // both are missing the combined entry is null.
            if (credit_dt == null)
            {
                credit_dt = shadow_dt1;
            }
            else if (shadow_dt1 != null)
            {
                credit_dt.Merge(shadow_dt1);
            }
            dic.Add("120:119", credit_dt);

            //商业银行国际化
            string Commercial = "102:109:113";
            tempAry = Commercial.Split(new char[] { ':' });

            // Index 2 of the split list is 113, so only that code is loaded here.
            credit_dt = handleData(tempAry[2], "商品", dt);
            dic.Add("113", credit_dt);

            return dic;
            
        }
        private static DataTable handleData(string code, string name, Dictionary<string, List<string>> dt)
        {
            if (dt == null)
            {
                return null;
            }
            if (!dt.ContainsKey(code) || string.IsNullOrEmpty(code))
            {
                return null;
            }
            List<string> ary = dt[code];


            if (ary == null)
            {
                return null;
            }
   
            DataTable creditDt = spa.Loaddata(ary[0]);
            for (int i = 1; i < ary.Count; i++)
            {
                creditDt.Merge(spa.Loaddata(ary[i]));
            }
            // The loaded table must accept five values in this order; the added row carries the
            // code and display name, e.g. code 107 adds ("", "107", "0", "基金", "0").
            creditDt.Rows.Add("", code, "0", name, "0");
            return creditDt;
        }
    }

   
}
