/*
 * Fills blank cells of a DataTable with a placeholder so that grids show it in place of an empty
 * value.
 */
using System.Data;

namespace PriviVio.Common
{
    public static class DataCom
    {
        ///<summary>    
        /// 替换掉数据表中单元格的空值，赋值"--" 
        ///</summary>
        public static DataTable RepalceEmptyValue(DataTable dt)
        {
            
            foreach (DataRow dr in dt.Rows)
            {
                // Starts at column 1, so the first column is never changed.
                for (int i = 1; i < dt.Columns.Count; i++)
                {
                    // DBNull.ToString() returns an empty string, so both null cells and
                    // empty-string cells are replaced.
                    if (string.IsNullOrEmpty(dr[i].ToString()))
                    {
                        dr[i] = "--";
                    }
                }
            }
            // The table is changed in place, and the same instance is returned.
            return dt;
        }
    }
}
