/*
 * Reads template and template-category rows through the shared query service and returns them as
 * DataTables, DataSets or a filled OfficeTemplateInfo. Each method builds one or two
 * DataTransmission requests, each naming a data source plus filter expressions. It wraps them in a
 * list, passes the list to app.DataQuery.Query, and then reads the first result table or returns
 * the whole set. Templates in OFF_TEMPLATEINFORMATION_S and categories in OFF_TEMPLATETYPE_S share
 * CATEGORYCODE, and GetTemplateList joins them on it in memory. Office type follows one rule
 * throughout: "Word" maps to the category pattern 001% and TEMPTYPE 1, and any other value (null
 * included) maps to 002% and TEMPTYPE 2.
 */
using System;
using System.Collections.Generic;
using CyriTo;
using System.Data;
using LanraVel;
using BrisaTia.Entity;
using System.Reflection;
using GalraNix.Enumerate;

namespace BrisaTia.Dao
{
    /// <summary>
    /// 模板关联数据库访问类
    /// </summary>
    public class OfficeTemplateDao
    {
        /// <summary>
        /// Initialised once when the class is first used, and shared by every static method below.
        /// </summary>
        private static IApp app = ServiceHelper.GetService<IApp>();

        /// <summary>
        /// Templates of the comma-separated categoryCodes (all when it is null or empty), each
        /// given the name of its category.
        /// </summary>
        public static DataTable GetTemplateList(String categoryCodes)
        {
            DataTransmission tempInfo = new DataTransmission();
            tempInfo.DataSource = "OFF_TEMPLATEINFORMATION_S";
            if (!String.IsNullOrEmpty(categoryCodes))
            {
                // Each comma-separated code becomes one value of the IN filter, so "001,002" gives
                // the values "001" and "002". Spaces are not trimmed, so "001, 002" yields " 002"
                // as the second value.
                tempInfo.Filters.Add(Expression.In("CATEGORYCODE", categoryCodes.Split(',')));
            }
            List<DataTransmission> list1 = new List<DataTransmission>();
            list1.Add(tempInfo);
            DataSet tempInfoDS = app.DataQuery.Query(list1);
            // An empty template result ends the method with null rather than an empty table, so
            // callers must check for null.
            if (tempInfoDS.Tables.Count == 0 || tempInfoDS.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataTable tempInfoDT = tempInfoDS.Tables[0];

            DataTransmission typeInfo = new DataTransmission();
            typeInfo.DataSource = "OFF_TEMPLATETYPE_S";
            List<DataTransmission> list2 = new List<DataTransmission>();
            list2.Add(typeInfo);
            // The category source is read without a filter. If it yields no rows the method
            // returns null, however many templates were found.
            DataSet typeInfoDS = app.DataQuery.Query(list2);
            if (typeInfoDS.Tables.Count == 0 || typeInfoDS.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataTable typeInfoDT = typeInfoDS.Tables[0];


            // Added without a type, so it is a string column. Templates whose code has no category
            // row keep DBNull in it.
            tempInfoDT.Columns.Add("categoryname");

            // Nested-loop join on CATEGORYCODE compared as text. For each template it scans the
            // categories and stops at the first match, so with duplicate codes the first category
            // row wins. The cost is templates × categories comparisons, e.g. 200 × 30 = 6,000.
            foreach (DataRow workDR in tempInfoDT.Rows)
            {
                string workCategorycode = workDR["CATEGORYCODE"].ToString();

                foreach (DataRow dr in typeInfoDT.Rows)
                {
                    string categorycode = dr["CATEGORYCODE"].ToString();
                    if (workCategorycode == categorycode)
                    {
                        workDR["categoryname"] = dr["categoryname"];
                        break;
                    }
                }
            }

            return tempInfoDT;
        }

        /// <summary>
        /// 查询模板信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static OfficeTemplateInfo SelectTemplateInfoById(String id)
        {
            // Null, empty or leading-zero ids are refused before any query, so "0" and "012" both
            // return null. Any other non-numeric id makes Convert.ToInt32 throw FormatException.
            if (String.IsNullOrEmpty(id) || id.StartsWith("0"))
            {
                return null;
            }
            DataTransmission tiqueryTempInfo = new DataTransmission();
            tiqueryTempInfo.DataSource = "OFF_TEMPLATEINFORMATION_S";
            tiqueryTempInfo.Filters.Add(Expression.Eq("ID", Convert.ToInt32(id)));
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(tiqueryTempInfo);
            DataSet tempInfoDS = app.DataQuery.Query(list);
            if (tempInfoDS.Tables.Count == 0 || tempInfoDS.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            // Only the first matching row is used.
            DataRow dr = tempInfoDS.Tables[0].Rows[0];
            OfficeTemplateInfo tempInfo = new OfficeTemplateInfo();
            // Fills the entity by reflection: each public property name, upper-cased, is looked up
            // as a column. Properties without a column, and columns holding DBNull, leave the
            // property at its default.
            foreach (PropertyInfo pro in typeof(OfficeTemplateInfo).GetProperties())
            {
                String proName = pro.Name.ToUpper();
                // ID is not read from the row; the caller's id string is stored as given.
                if (proName == "ID")
                {
                    tempInfo.Id = id;
                }
                else if (dr.Table.Columns.Contains(proName))
                {
                    if (dr[proName] == null || dr[proName] == DBNull.Value)
                    {
                        continue;
                    }
                    // Numbers are converted explicitly because SetValue throws ArgumentException
                    // when the boxed type differs from the property type. For example, a boxed
                    // decimal 3 becomes int 3 here.
                    if (pro.PropertyType == typeof(int) || pro.PropertyType == typeof(Int32))
                    {
                        pro.SetValue(tempInfo, Convert.ToInt32(dr[proName]), null);
                    }
                    else if (pro.PropertyType == typeof(long))
                    {
                        pro.SetValue(tempInfo, Convert.ToInt64(dr[proName]), null);
                    }
                    else if (pro.PropertyType == typeof(byte[]))
                    {
                        // Binary columns are cast directly; a value that is not a byte[] throws
                        // InvalidCastException.
                        pro.SetValue(tempInfo, (byte[])dr[proName], null);
                    }
                    else
                    {
                        // Any other property type receives the raw value, so the column's runtime
                        // type must already match the property, e.g. a string for a string
                        // property.
                        pro.SetValue(tempInfo, dr[proName], null);
                    }
                }
            }
            return tempInfo;
        }



        /// <summary>
        /// 根据模板编号查询模板详细信息
        /// </summary>
        /// <param name="TempNum"></param>
        /// <returns></returns>
        public static OfficeTemplateInfo SelectTemplateInfoByTempNum(String TempNum)
        {

            DataTransmission tiqueryTempInfo = new DataTransmission();
            tiqueryTempInfo.DataSource = "OFF_TEMPLATEINFORMATION_S";
            // TEMPNUM must match exactly; the argument goes to Expression.Eq unchanged, null
            // included.
            tiqueryTempInfo.Filters.Add(Expression.Eq("TEMPNUM", TempNum));
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(tiqueryTempInfo);
            DataSet tempInfoDS = app.DataQuery.Query(list);
            if (tempInfoDS.Tables.Count == 0 || tempInfoDS.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow dr = tempInfoDS.Tables[0].Rows[0];
            OfficeTemplateInfo tempInfo = new OfficeTemplateInfo();
            // Same reflection mapping as SelectTemplateInfoById with three differences. ID is read
            // from the row, decimal and DateTime properties are also converted, and byte[]
            // properties fall to the raw-value branch.
            foreach (PropertyInfo pro in typeof(OfficeTemplateInfo).GetProperties())
            {
                String proName = pro.Name.ToUpper();
                if (dr.Table.Columns.Contains(proName))
                {
                    if (dr[proName] == null || dr[proName] == DBNull.Value)
                    {
                        continue;
                    }
                    // The id column is stored through ToString, so a numeric 42 in the row becomes
                    // "42".
                    if (proName.ToLower() == "id")
                    {
                        pro.SetValue(tempInfo, dr[proName].ToString(), null);
                    }
                    else if (pro.PropertyType == typeof(int) || pro.PropertyType == typeof(Int32))
                    {
                        pro.SetValue(tempInfo, Convert.ToInt32(dr[proName]), null);
                    }
                    else if (pro.PropertyType == typeof(long))
                    {
                        pro.SetValue(tempInfo, Convert.ToInt64(dr[proName]), null);
                    }
                    else if (pro.PropertyType == typeof(decimal))
                    {
                        pro.SetValue(tempInfo, Convert.ToDecimal(dr[proName]), null);
                    }
                    else if (pro.PropertyType == typeof(DateTime))
                    {
                        pro.SetValue(tempInfo, Convert.ToDateTime(dr[proName]), null);
                    }
                    else
                    {
                        pro.SetValue(tempInfo, dr[proName], null);
                    }
                }
            }
            return tempInfo;
        }
        /// <summary>
        /// 检查名称是否存在
        /// </summary>
        /// <param name="templateName"></param>
        /// <param name="categoryCode"></param>
        /// <param name="templateId"></param>
        /// <returns></returns>
        public static Boolean CheckTemplateNameIsExist(String templateName, String categoryCode, String templateId)
        {
            // Searches the same category for a template with the same CHINAME.
            DataTransmission tiqueryTempInfo = new DataTransmission();
            tiqueryTempInfo.DataSource = "OFF_TEMPLATEINFORMATION_S";
            tiqueryTempInfo.Filters.Add(Expression.Eq("CATEGORYCODE", categoryCode));
            tiqueryTempInfo.Filters.Add(Expression.Eq("CHINAME", templateName));
            // With a templateId, that template itself is excluded, so saving a template under its
            // own current name is not reported as a clash.
            if (templateId != null && templateId.Length > 0)
            {
                tiqueryTempInfo.Filters.Add(Expression.NotEq("Id", templateId));
            }
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(tiqueryTempInfo);
            DataSet tempInfoDS = app.DataQuery.Query(list);
            // Any returned row means the name is taken; no table or no rows means it is free.
            if (tempInfoDS.Tables.Count == 0 || tempInfoDS.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            DataTable dt = tempInfoDS.Tables[0];
            //已有相同名称的在该目录下
            if (dt != null && dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Returns the category rows for one office type, or null when none match. "Word" selects
        /// codes matching 001%, and any other value, null included, selects 002%.
        /// </summary>
        public static DataTable GetTemplateCategoryList(String officeType)
        {
            DataTransmission cateTemp = new DataTransmission();
            cateTemp.DataSource = "OFF_TEMPLATETYPE_S";
            if (officeType == "Word")
            {
                cateTemp.Filters.Add(Expression.Like("CATEGORYCODE", ("001%")));
            }else{
                cateTemp.Filters.Add(Expression.Like("CATEGORYCODE", ("002%")));
            }
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(cateTemp);
            DataSet tempDS = app.DataQuery.Query(list);
            if (tempDS.Tables.Count == 0 || tempDS.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return tempDS.Tables[0];
        }

        /// <summary>
        /// Sends both requests in one Query call, categories first and templates second, so both
        /// sets belong to the same office type. The DataSet is returned without checking for empty
        /// tables.
        /// </summary>
        public static DataSet GetCategoryAndTemplateInfo(String officeType)
        {
            DataTransmission cateTemp = new DataTransmission();
            cateTemp.DataSource = "OFF_TEMPLATETYPE_S";
            DataTransmission tempInfo = new DataTransmission();
            tempInfo.DataSource = "OFF_TEMPLATEINFORMATION_S";
            if (officeType == "Word")
            {
                cateTemp.Filters.Add(Expression.Like("CATEGORYCODE", ("001%")));
                // The template type pairs with the category prefix: Word uses TEMPTYPE 1 with 001,
                // and anything else uses TEMPTYPE 2 with 002.
                tempInfo.Filters.Add(Expression.Eq("TEMPTYPE",1));
            }
            else
            {
                cateTemp.Filters.Add(Expression.Like("CATEGORYCODE", ("002%")));
                tempInfo.Filters.Add(Expression.Eq("TEMPTYPE", 2));
            }
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(cateTemp);
            list.Add(tempInfo);
            DataSet tempDS = app.DataQuery.Query(list);
          return tempDS;
        }

        /// <summary>
        /// 根据文件类型和文件名称查询信息
        /// </summary>
        /// <param name="FileType"></param>
        /// <param name="FileName"></param>
        /// <returns></returns>
        public static DataSet GetTemplateByName(String FileType, String FileName)
        {
            DataTransmission tempInfo = new DataTransmission();
            tempInfo.DataSource = "OFF_TEMPLATEINFORMATION_S";

            // Both branches add the same file-name filter and differ only in TEMPTYPE (1 for Word,
            // 2 otherwise).
            if (FileType == "Word")
            {
                tempInfo.Filters.Add(Expression.Eq("TEMPTYPE",  1));
                // FileName is wrapped in % on both sides, so "report" becomes "%report%". A null
                // or empty FileName gives "%%".
                tempInfo.Filters.Add(Expression.Like("TEMPFILENAME",("%" +  FileName + "%" )));
            }
            else
            {
                tempInfo.Filters.Add(Expression.Eq("TEMPTYPE",  2));
                tempInfo.Filters.Add(Expression.Like("TEMPFILENAME",("%" + FileName + "%" )));
            }
            List<DataTransmission> list = new List<DataTransmission>();
            list.Add(tempInfo);
            DataSet tempDS = app.DataQuery.Query(list);
            // The DataSet is returned as is, possibly with no rows, so callers must check it.
            return tempDS;
        }
    }
}
