/*
 * Turns rows of the data tables returned by the function data access class into lists of category
 * and function entities. LoadFuncCategory and LoadFunc only fetch the raw tables, and
 * InitFuncTopicCategory and InitFuncTopic copy their rows into a list the caller passes in. The
 * caller fetches a table first and then hands it to the matching Init method; the list is only
 * appended to and never cleared.
 */
using System.Collections.Generic;
using System.Data;
using BrisaTia.Entity.FunctionLib;
using BrisaTia.Dao;
using TorroVan.Utils;
using GalraNix.Entity;

namespace GaldaLix.OfficeData.DatabaseBLL
{
    public class FunctionWizardBLL
    {
        /// <summary>
        /// 常用功能类别列表
        /// </summary>
        /// <param name="idlist">返回数据即结果集</param>
        private static void InitFuncTopicCategory(List<PAD_FinaFuncCategory> idlist, DataTable dt)
        {
            // Declared once outside the loop, but every row gets a fresh instance, so each list
            // entry is a separate object.
            PAD_FinaFuncCategory ipad;

            // 自定义datatable转换
            foreach (DataRow dr in dt.Rows)
            {
                // A new object per row is required; filling one shared instance would put the same
                // reference in the list once per row.
                ipad = new PAD_FinaFuncCategory();
                // Every column name read below must exist in dt, because the DataRow indexer
                // throws ArgumentException for an unknown column.
                ipad.ID = ConvertUtil.ParseInt(dr["ID"]);
                ipad.CategoryCode = ConvertUtil.ParseInt(dr["CATEGORYCODE"]);
                ipad.CategoryName = ConvertUtil.Parsestring(dr["CATEGORYNAME"]);
                ipad.CategoryLevel = ConvertUtil.ParseInt(dr["CATEGORYLEVEL"]);
                ipad.AppCategory = ConvertUtil.ParseInt(dr["APPCATEGORY"]);
                ipad.CategoryDesc = ConvertUtil.Parsestring(dr["CATEGORYDESC"]);
                ipad.IsUsable = ConvertUtil.Parsestring(dr["ISUSABLE"]);
                ipad.OrderNum = ConvertUtil.ParseInt(dr["ORDERNUM"]);
                // PCategoryCode and UpdatePerson are parsed as long, while the other numeric
                // columns of this row are parsed as int.
                ipad.PCategoryCode = ConvertUtil.ParseLong(dr["PCATEGORYCODE"]);
                ipad.UpdateID = ConvertUtil.ParseInt(dr["UPDATEID"]);
                ipad.UpdatePerson = ConvertUtil.ParseLong(dr["UPDATEPERSON"]);

                // Appends only, so items already in the list stay, and an empty table leaves the
                // list unchanged.
                idlist.Add(ipad);
            }
        }

        /// <summary>
        /// 常用功能列表
        /// </summary>
        /// <param name="iclist">返回结果集</param>
        public static void InitFuncTopic(List<PAD_FinaFunction> iclist, DataTable dt)
        {
            PAD_FinaFunction ipad;

            // 自定义datatable转换
            foreach (DataRow dr in dt.Rows)
            {
                ipad = new PAD_FinaFunction();
                // Here ID is parsed as long, while the category ID above is parsed as int.
                ipad.ID = ConvertUtil.ParseLong(dr["ID"]);
                // Every function gets category code 1, whatever the row holds; no category column
                // is read from the table.
                ipad.CategoryCode = 1;
                ipad.FuncAbstract = ConvertUtil.Parsestring(dr["FUNCABSTRACT"]);
                ipad.FuncChiName = ConvertUtil.Parsestring(dr["FUNCCHINAME"]);
                ipad.FuncDesc = ConvertUtil.Parsestring(dr["FUNCDESC"]);
                ipad.FuncEngName = ConvertUtil.Parsestring(dr["FUNCENGNAME"]);
                ipad.FuncName = ConvertUtil.Parsestring(dr["FUNCNAME"]);
                ipad.FuncPara = ConvertUtil.Parsestring(dr["FUNCPARA"]);
                ipad.IsSelect = ConvertUtil.Parsestring(dr["ISSELECT"]);
                iclist.Add(ipad);
            }
        }

        /// <summary>
        /// 加载所有功能类别
        /// </summary>
        public static DataTable LoadFuncCategory()
        {
            List<BindingType> lstskin = new List<BindingType>();
            DataTable data = new DataTable();
            
            // The empty table created above is replaced by the DAO result, which is returned
            // unchanged.
            data = FunctionsDataDao.QuerySpeicalTopicCatory();

            return data;
        }

        /// <summary>
        /// 加载所有功能
        /// </summary>
        /// <returns></returns>
        public static DataTable LoadFunc()
        {
            DataTable data = new DataTable();
            List<BindingType> lstskin = new List<BindingType>();
            // Same pattern: the DAO result replaces the new table and is returned as is.
            data = FunctionsDataDao.QuerySpecialTopic();

            return data;
        }
    }
}
