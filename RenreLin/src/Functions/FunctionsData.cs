/*
 * Looks up financial function records by ID or name. GetById and GetList fetch the full list from
 * an IDataQuery service, which is released right after the fetch. GetByName scans the rows of
 * FunctionsDataDao.QuerySpecialTopic instead.
 */
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using BrisaTia.Dao;
using BrisaTia.Entity;
using BrisaTia.Entity.FunctionLib;
using TorroVan.Utils;


namespace RenreLin.Functions
{
    public static class FunctionsData
    {
        /// <summary>
        /// Returns the row of the full list whose ID is FunctionId, or null if there is none.
        /// </summary>
        public static PAD_FinaFunction GetById(long FunctionId)
        {
            // The service instance is obtained and released within each call.
            IDataQuery iDataQuery = ServiceHelper.GetService<IDataQuery>();
            IList<PAD_FinaFunction> ret = iDataQuery.List<PAD_FinaFunction>();
            ServiceHelper.Release(iDataQuery);
            // Uses a linear scan over every record.
            foreach (PAD_FinaFunction function in ret)
            {
                if (function.ID == FunctionId) return function;
            }
            return null;
        }

        /// <summary>
        /// Returns the first row whose FUNCNAME equals FuncName exactly, including case, or null
        /// when no row matches.
        /// </summary>
        public static PAD_FinaFunction GetByName(string FuncName)
        {
            PAD_FinaFunction ret = new PAD_FinaFunction();
            DataTable dt = new DataTable();
            dt = FunctionsDataDao.QuerySpecialTopic();
            foreach (DataRow row in dt.Rows)
            {
                if (FuncName == ConvertUtil.Parsestring(row["FUNCNAME"]))
                {
                    ret.ID = ConvertUtil.ParseLong(row["ID"]);
                    // CategoryCode is always set to 1, whatever the row holds.
                    ret.CategoryCode = 1;
                    ret.FuncAbstract = ConvertUtil.Parsestring(row["FUNCABSTRACT"]);
                    ret.FuncChiName = ConvertUtil.Parsestring(row["FUNCCHINAME"]);
                    ret.FuncDesc = ConvertUtil.Parsestring(row["FUNCDESC"]);
                    ret.FuncEngName = ConvertUtil.Parsestring(row["FUNCENGNAME"]);
                    ret.FuncName = ConvertUtil.Parsestring(row["FUNCNAME"]);
                    ret.FuncPara = ConvertUtil.Parsestring(row["FUNCPARA"]);
                    ret.IsSelect = ConvertUtil.Parsestring(row["ISSELECT"]);
                    return ret;
                }
            }
            return null;
        }
        public static IList<PAD_FinaFunction> GetList()
        {
            // Returns the service's list as loaded, with no filtering or ordering.
            IDataQuery iDataQuery = ServiceHelper.GetService<IDataQuery>();
            IList<PAD_FinaFunction> ret = iDataQuery.List<PAD_FinaFunction>();
            ServiceHelper.Release(iDataQuery);
            return ret;
        }
        public static DataTable GetFinaFuncCategoryList()
        {
            return null;
        }
        public static DataTable GetFinaFuncList()
        {
            return null;
        }
        public static DataTable GetFinaFuncListByCategoryCode(int CategoryCode)
        {
            return null;
        }
    }
}
