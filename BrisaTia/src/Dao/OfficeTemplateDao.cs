/*
 * Reads office template records and their categories through the shared app.DataQuery service. It
 * returns them as DataTables, DataSets or OfficeTemplateInfo objects. Each method builds one or
 * more DataTransmission requests, each naming a data source plus filter expressions, and sends the
 * list in a single Query call. GetTemplateList joins category names onto template rows in memory.
 * The two Select methods copy the first matching row into an OfficeTemplateInfo by reflection,
 * matching upper-cased property names to column names. All members are static and share one IApp,
 * resolved when the class is first used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using LanraVel;
using BrisaTia.Entity;
using System.Reflection;
using CyriTo;

namespace BrisaTia.Dao
{
    public class OfficeTemplateDao
    {
        /// <summary>
        /// Resolved once, when the class is first used, and shared by every static method; every
        /// query below goes through its DataQuery.
        /// </summary>
        private static IApp app = ServiceHelper.GetService<IApp>();

        #region 获取模板列表 GetTemplateList
        /// <summary>
        /// 获取模板列表
        /// </summary>
        /// <param name="categoryCodes">格式分类代码集</param>
        /// <returns></returns>
        public static DataTable GetTemplateList(string categoryCodes)
        {
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = "OFF_TEMPLATEINFORMATION_S";
            // A null or empty code list applies no filter, so every template is returned;
            // otherwise "A,B" becomes an IN filter over the two split codes A and B.
            if (!string.IsNullOrEmpty(categoryCodes))
            {
                dataTransmission.Filters.Add(Expression.In("CATEGORYCODE", categoryCodes.Split(',')));
            }
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            dataTransmissionList.Add(dataTransmission);
            DataSet dataSet = app.DataQuery.Query(dataTransmissionList);
            // When nothing matches, the method returns null rather than an empty table, so callers
            // must check for null.
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataTable dataTable = dataSet.Tables[0];

            DataTransmission dataTransmission1 = new DataTransmission();
            dataTransmission1.DataSource = "OFF_TEMPLATETYPE_S";
            List<DataTransmission> dataTransmissionList1 = new List<DataTransmission>();
            dataTransmissionList1.Add(dataTransmission1);

            DataSet dataSet1 = app.DataQuery.Query(dataTransmissionList1);
            // An empty category table also makes the method return null, even though templates
            // were found above.
            if (dataSet1.Tables.Count == 0 || dataSet1.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataTable dataTable1 = dataSet1.Tables[0];

            // The added column holds the joined category name; rows whose CATEGORYCODE has no
            // match in the category table keep DBNull there.
            dataTable.Columns.Add("categoryname");
            foreach (DataRow dr in dataTable.Rows)
            {
                string cateCode = dr["CATEGORYCODE"].ToString();
                // Linear scan of the category rows for each template row; the first equal code
                // wins and break ends the search, so 10 templates and 20 categories cost at most
                // 200 comparisons.
                foreach (DataRow dr1 in dataTable1.Rows)
                {
                    string cateCode1 = dr1["CATEGORYCODE"].ToString();
                    if (cateCode == cateCode1)
                    {
                        dr["categoryname"] = dr1["categoryname"];
                        break;
                    }
                }
            }
            return dataTable;
        }
        #endregion

        #region 通过Id获取模板信息 SelectTemplateInfoById
        /// <summary>
        /// 通过Id获取模板信息
        /// </summary>
        /// <returns></returns>
        public static OfficeTemplateInfo SelectTemplateInfoById(string id)
        {
            // Empty ids and ids with a leading zero, such as "012", return null without querying;
            // an id that is not an integer makes Convert.ToInt32 below throw FormatException.
            if (string.IsNullOrEmpty(id) || id.StartsWith("0"))
            {
                return null;
            }
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = "OFF_TEMPLATEINFORMATION_S";
            dataTransmission.Filters.Add(Expression.Eq("ID", Convert.ToInt32(id)));
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            dataTransmissionList.Add(dataTransmission);
            DataSet dataSet = app.DataQuery.Query(dataTransmissionList);
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            // Only the first row is mapped when the filter matches more than one.
            DataRow dataRow = dataSet.Tables[0].Rows[0];
            OfficeTemplateInfo officeTemplateInfo = new OfficeTemplateInfo();
            foreach (PropertyInfo propertyInfo in typeof(OfficeTemplateInfo).GetProperties())
            {
                // Property names are upper-cased to match column names, so TempNum maps to
                // TEMPNUM; a property with no such column, or with a null value, keeps its
                // default.
                string fieldName = propertyInfo.Name.ToUpper();
                if (fieldName == "ID")
                {
                    // Id is copied from the argument rather than read from the row.
                    officeTemplateInfo.Id = id.ToString();
                }
                else if (dataRow.Table.Columns.Contains(fieldName) && dataRow[fieldName] != null && dataRow[fieldName] != DBNull.Value)
                {
                    if (propertyInfo.PropertyType == typeof(Int32) || propertyInfo.PropertyType == typeof(int))
                    {
                        propertyInfo.SetValue(officeTemplateInfo, Convert.ToInt32(dataRow[fieldName]), null);
                    }
                    else if (propertyInfo.PropertyType == typeof(Int64))
                    {
                        propertyInfo.SetValue(officeTemplateInfo, Convert.ToInt64(dataRow[fieldName]), null);
                    }
                    else if (propertyInfo.PropertyType == typeof(byte[]))
                    {
                        propertyInfo.SetValue(officeTemplateInfo, (byte[])dataRow[fieldName], null);
                    }
                    else
                    {
                        // Every other type, DateTime included, is assigned exactly as stored, so
                        // SetValue succeeds only when the column value already has the property's
                        // type.
                        propertyInfo.SetValue(officeTemplateInfo, dataRow[fieldName], null);
                    }
                }
            }
            return officeTemplateInfo;
        }
        #endregion

        #region 通过模板编号获取模板信息 SelectTemplateInfoByTempNum
        /// <summary>
        /// 通过模板编号获取模板信息
        /// </summary>
        /// <returns></returns>
        public static OfficeTemplateInfo SelectTemplateInfoByTempNum(string TempNum)
        {
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = "OFF_TEMPLATEINFORMATION_S";
            // Matches TEMPNUM by plain equality with the string as given; a null TempNum is passed
            // through unchanged.
            dataTransmission.Filters.Add(Expression.Eq("TEMPNUM", TempNum));
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            dataTransmissionList.Add(dataTransmission);
            DataSet dataSet = app.DataQuery.Query(dataTransmissionList);
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            DataRow dataRow = dataSet.Tables[0].Rows[0];
            OfficeTemplateInfo officeTemplateInfo = new OfficeTemplateInfo();
            foreach (PropertyInfo propertyInfo in typeof(OfficeTemplateInfo).GetProperties())
            {
                string fieldName = propertyInfo.Name.ToUpper();
                // Unlike SelectTemplateInfoById, Id here comes from the row's ID column as text,
                // and decimal and DateTime columns are converted explicitly.
                if (dataRow.Table.Columns.Contains(fieldName) && dataRow[fieldName] != null && dataRow[fieldName] != DBNull.Value)
                {
                    // fieldName is already upper-case, so this lower-cased comparison matches only
                    // the Id property.
                    if (fieldName.ToLower() == "id")
                    {
                        propertyInfo.SetValue(officeTemplateInfo, dataRow[fieldName].ToString(), null);
                    }
                    else if (propertyInfo.PropertyType == typeof(Int32) || propertyInfo.PropertyType == typeof(int))
                    {
                        propertyInfo.SetValue(officeTemplateInfo, Convert.ToInt32(dataRow[fieldName]), null);
                    }
                    else if (propertyInfo.PropertyType == typeof(Int64))
                    {
                        propertyInfo.SetValue(officeTemplateInfo, Convert.ToInt64(dataRow[fieldName]), null);
                    }
                    else if (propertyInfo.PropertyType == typeof(decimal))
                    {
                        propertyInfo.SetValue(officeTemplateInfo, Convert.ToDecimal(dataRow[fieldName]), null);
                    }
                    else if (propertyInfo.PropertyType == typeof(DateTime))
                    {
                        propertyInfo.SetValue(officeTemplateInfo, Convert.ToDateTime(dataRow[fieldName]), null);
                    }
                    else
                    {
                        propertyInfo.SetValue(officeTemplateInfo, dataRow[fieldName], null);
                    }
                }
            }
            return officeTemplateInfo;
        }
        #endregion

        #region 检查模板名字是否唯一 CheckTemplateNameIsExist
        /// <summary>
        /// 检查模板名字是否唯一
        /// </summary>
        /// <param name="templateName">模板名称</param>
        /// <param name="categoryCode">模板分类代码</param>
        /// <param name="templateId">模板Id</param>
        /// <returns></returns>
        public static bool CheckTemplateNameIsExist(string templateName, string categoryCode, string templateId)
        {
            DataTransmission dataTransmission = new DataTransmission();
            dataTransmission.DataSource = "OFF_TEMPLATEINFORMATION_S";
            // All filters are combined, so a match means another row in the same category already
            // has this CHINAME value.
            dataTransmission.Filters.Add(Expression.Eq("CATEGORYCODE", categoryCode));
            dataTransmission.Filters.Add(Expression.Eq("CHINAME", templateName));
            // When editing, passing the template's own id excludes it, so keeping an unchanged
            // name is not counted as a duplicate; a null or empty id checks every row.
            if (templateId != null && templateId.Length > 0)
            {
                dataTransmission.Filters.Add(Expression.NotEq("Id", templateId));
            }
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            dataTransmissionList.Add(dataTransmission);
            DataSet dataSet = app.DataQuery.Query(dataTransmissionList);
            // True means the name is already taken, not that it is unique.
            if (dataSet.Tables.Count == 0 || dataSet.Tables[0].Rows.Count == 0)
            {
                return false;
            }
            DataTable dataTable = dataSet.Tables[0];
            if (dataTable != null && dataTable.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }
        #endregion

        #region 获取模板分类列表 GetTemplateCategoryList
        /// <summary>
        /// 获取模板分类列表
        /// </summary>
        /// <param name="officeType">office类型 Excel/Word</param>
        /// <returns></returns>
        public static DataTable GetTemplateCategoryList(string officeType)
        {
            DataTransmission dt = new DataTransmission();
            dt.DataSource = "OFF_TEMPLATETYPE_S";
            // Only the exact string "Word" selects the 001 prefix; any other value, including null
            // or "word", falls through to the 002 prefix.
            if (officeType == "Word")
            {
                dt.Filters.Add(Expression.Like("CATEGORYCODE", "001%"));
            }
            else
            {
                dt.Filters.Add(Expression.Like("CATEGORYCODE", "002%"));
            }
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            dataTransmissionList.Add(dt);
            DataSet ds = app.DataQuery.Query(dataTransmissionList);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return null;
            }
            return ds.Tables[0];
        }
        #endregion

        #region 获取模板分类和所有模板信息 GetCategoryAndTemplateInfo
        /// <summary>
        /// 获取模板分类和所有模板信息
        /// </summary>
        /// <param name="officeType">office类型 Excel/Word</param>
        /// <returns></returns>
        public static DataSet GetCategoryAndTemplateInfo(string officeType)
        {
            DataTransmission dt = new DataTransmission();
            dt.DataSource = "OFF_TEMPLATETYPE_S";
            // Each request's DataTableName is set to its source name, which the other methods in
            // this class do not do.
            dt.DataTableName = dt.DataSource;

            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "OFF_TEMPLATEINFORMATION_S";
            dt1.DataTableName = dt1.DataSource;
            if (officeType == "Word")
            {
                dt.Filters.Add(Expression.Like("CATEGORYCODE", "001%"));
                dt1.Filters.Add(Expression.Eq("TEMPTYPE", 1));
            }
            else
            {
                dt.Filters.Add(Expression.Like("CATEGORYCODE", "002%"));
                dt1.Filters.Add(Expression.Eq("TEMPTYPE", 2));
            }

            // Both requests go in one Query call, category request first. The DataSet is returned
            // without an empty check, so callers must handle missing or empty tables.
            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            dataTransmissionList.Add(dt);
            dataTransmissionList.Add(dt1);
            return app.DataQuery.Query(dataTransmissionList);
        }
        #endregion

        #region 根据文件名查询所有的模板 GetTemplateByName
        /// <summary>
        /// 根据文件名查询所有的模板 
        /// </summary>
        /// <param name="FileType">文档类型</param>
        /// <param name="FileName">文档名称</param>
        /// <returns></returns>
        public static DataSet GetTemplateByName(string FileType, string FileName)
        {
            DataTransmission dt1 = new DataTransmission();
            dt1.DataSource = "OFF_TEMPLATEINFORMATION_S";
            if (FileType == "Word")
            {
                dt1.Filters.Add(Expression.Eq("TEMPTYPE", 1));
                // FileName is wrapped in % on both sides for a contains match; a null FileName
                // concatenates as empty, giving "%%", which matches every file name of that type.
                dt1.Filters.Add(Expression.Like("TEMPFILENAME", "%" + FileName + "%"));
            }
            else
            {
                dt1.Filters.Add(Expression.Eq("TEMPTYPE", 2));
                dt1.Filters.Add(Expression.Like("TEMPFILENAME", "%" + FileName + "%"));
            }

            List<DataTransmission> dataTransmissionList = new List<DataTransmission>();
            dataTransmissionList.Add(dt1);
            return app.DataQuery.Query(dataTransmissionList);
        }
        #endregion

    }
}
