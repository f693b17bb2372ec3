/*
 * Turns rows of the financial-function tables into PAD_FinaFuncCategory and PAD_FinaFunction
 * entities, and passes through the category and function tables read by FunctionsDataDao. The two
 * Init methods only append to the list they are given, one entity per row. The caller owns that
 * list and must clear it first to avoid duplicates when reloading.
 */
using System.Collections.Generic;

using BrisaTia.Dao;
using System.Data;
using TorroVan.Utils;
using GalraNix.Entity;
using BrisaTia.Entity.FunctionLib;


namespace GaldaLix.OfficeData.DatabaseBLL
{
    /// <summary>
    ///   财务分析函数向导表数据业务逻辑
    /// </summary>
    public class FunctionWizardBLL
    {
        /// <summary>
        /// Columns are read by fixed upper-case names, so a table missing any of the eleven columns
        /// makes the DataRow indexer throw an ArgumentException before that row is added.
        /// </summary>
        private static void InitFuncTopicCategory(List<PAD_FinaFuncCategory> idlist, DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                PAD_FinaFuncCategory tmp = new PAD_FinaFuncCategory();

                tmp.ID = ConvertUtil.ParseInt(dr["ID"]);
                tmp.CategoryCode = ConvertUtil.ParseInt(dr["CATEGORYCODE"]);
                tmp.CategoryName = ConvertUtil.Parsestring(dr["CATEGORYNAME"]);
                tmp.CategoryLevel = ConvertUtil.ParseInt(dr["CATEGORYLEVEL"]);
                tmp.AppCategory = ConvertUtil.ParseInt(dr["APPCATEGORY"]);
                tmp.CategoryDesc = ConvertUtil.Parsestring(dr["CATEGORYDESC"]);
                tmp.IsUsable = ConvertUtil.Parsestring(dr["ISUSABLE"]);
                tmp.OrderNum = ConvertUtil.ParseInt(dr["ORDERNUM"]);
                tmp.PCategoryCode = ConvertUtil.ParseLong(dr["PCATEGORYCODE"]);
                tmp.UpdateID = ConvertUtil.ParseInt(dr["UPDATEID"]);
                tmp.UpdatePerson = ConvertUtil.ParseLong(dr["UPDATEPERSON"]);

                idlist.Add(tmp);

            }

        }

        public static void InitFuncTopic(List<PAD_FinaFunction> iclist, DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                PAD_FinaFunction tmp = new PAD_FinaFunction();

                tmp.ID = ConvertUtil.ParseLong(dr["ID"]);
                // CategoryCode is not read from the row; every function gets category 1, whatever
                // the table holds.
                tmp.CategoryCode = 1;
                tmp.FuncAbstract = ConvertUtil.Parsestring(dr["FUNCABSTRACT"]);
                tmp.FuncChiName = ConvertUtil.Parsestring(dr["FUNCCHINAME"]);
                tmp.FuncDesc = ConvertUtil.Parsestring(dr["FUNCDESC"]);
                tmp.FuncEngName = ConvertUtil.Parsestring(dr["FUNCENGNAME"]);
                tmp.FuncName = ConvertUtil.Parsestring(dr["FUNCNAME"]);
                tmp.FuncPara = ConvertUtil.Parsestring(dr["FUNCPARA"]);
                tmp.IsSelect = ConvertUtil.Parsestring(dr["ISSELECT"]);


                iclist.Add(tmp);

            }

        }

        /// <summary>
        /// Returns the DAO table as is, with no conversion to entities.
        /// </summary>
        public static DataTable LoadFuncCategory()
        {
            List<BindingType> bindingTypeList = new List<BindingType>();
            DataTable dt = new DataTable();

            dt = FunctionsDataDao.QuerySpeicalTopicCatory();
            return dt;
        }

        /// <summary>
        /// Like LoadFuncCategory, this returns the function table unconverted; InitFuncTopic is the
        /// step that maps such a table to entities.
        /// </summary>
        public static DataTable LoadFunc()
        {

            DataTable dt = new DataTable();
            List<BindingType> bindingTypeList = new List<BindingType>();

            dt = FunctionsDataDao.QuerySpecialTopic();
            return dt;
        }


    }

}
