/*
 * Provides industry and indicator trees for other code: the two tree methods read JSON files
 * cached under Commons.LocalStorageRootDir and deserialize each into a DataSet. SetIndustry splits
 * the cached industry table into two static tables by the STR_BIAOZHUN column, one for the new
 * standard and one for the old. StartAddDataToTreeList builds a single-source query for
 * IND_EB_INDUSTRYNAME filtered by a standard value and passes it, with the caller's callback, to a
 * DataQuery instance. The static tables are shared by every instance, and once both are set
 * SetIndustry leaves them unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LanraVel;
using DorsaTec;
using EmSocketClient;

namespace WeldaZa
{
    public class IndexBusiness
    {
        #region Methods

        private DataQuery _uniqueQuery = new DataQuery();

        /// <summary>
        /// Expects datas to be an object[] with the QueryHandle callback at index 0 and the
        /// standard value at index 1; a shorter array or another type in either slot throws before
        /// the query is built.
        /// </summary>
        public void StartAddDataToTreeList(object datas)
        {
            object[] para = (object[]) datas;
            DelegateMgr.QueryHandle handler = (DelegateMgr.QueryHandle) para[0];
            string standard=para[1].ToString();
                DataTable Source = new DataTable();
            List<Expression> filters = new List<Expression>();
            // Only rows whose STR_BIAOZHUN equals the given standard are requested.
            filters.Add(Expression.Eq("STR_BIAOZHUN", standard));
            List<DataTransmission> dts = new List<DataTransmission>();
            DataTransmission data = new DataTransmission();
            data.DataSource = "IND_EB_INDUSTRYNAME";
            data.Filters = filters;
            dts.Add(data);
            try
            {
                // Results reach the caller through handler rather than a return value, and any
                // exception thrown by Query is caught and discarded here.
                _uniqueQuery.Query(dts, handler);
            }
            catch (Exception)
            {
            }
        }

           #endregion
        #region IndexBusiness
        #region attribute
        /// <summary>
        /// Static, so it is shared by all instances; it stays null until SetIndustry runs with a
        /// non-empty cached file.
        /// </summary>
        private static DataTable _oldIndustry;
        /// <summary>
        /// 旧标准行业
        /// </summary>
        public static DataTable OldIndustryTree
        {
            get { return _oldIndustry; }
            set { _oldIndustry = value; }
        }

        private static DataTable _newIndustry;
        /// <summary>
        /// 新标准行业
        /// </summary>
        public static DataTable NewIndustryTree
        {
            get { return _newIndustry; }
            set { _newIndustry = value; }
        }
        #endregion

        #region method
        /// <summary>
        /// 获取行业树形结构
        /// </summary>
        private static DataSet GetIndustryTree()
        {
            // The cache file is named after its data source, and the method returns null when that
            // file does not exist.
            string filepath = Path.Combine(Commons.LocalStorageRootDir, "IND_EB_INDUSTRYNAME");
            if (File.Exists(filepath))
            {
                return (DataSet)(JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(filepath)));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获取指标树形结构
        /// </summary>
        public static DataSet GetIndexTree()
        {
            string filepath = Path.Combine(Commons.LocalStorageRootDir, "IND_EB_INDUSTRYVALUEZB");
            if (File.Exists(filepath))
            {
                return (DataSet)(JSONHelper.DeserializeObject<DataSet>(File.ReadAllText(filepath)));
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据DataSet设置变量值
        /// </summary>
        public static void SetIndustry()
        {
            DataSet ds = GetIndustryTree();
            // Returns early on a missing file, no tables, or an empty first table, and leaves both
            // trees as they were.
            if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            // When both tables are already set, nothing is reloaded, so newer cache contents are
            // used only after a setter clears one of them.
            if (_oldIndustry != null && _newIndustry != null)
            {
                return;
            }
            DataTable tbl =  ds.Tables[ 0 ];
            // Clone copies only the schema, so both tables start empty with the source's columns.
            _oldIndustry = tbl.Clone();
            _newIndustry = tbl.Clone();
            foreach ( DataRow row in tbl.Rows ) {
                // Trim accepts padded labels, so "新标准 " goes to the new tree, while a row with any
                // other label lands in neither table.
                if ( row[ "STR_BIAOZHUN" ].ToString().Trim() == "新标准" ) {
                    DataRow newRow = _newIndustry.NewRow();
                    // Copying the values into a new row ties that row to the target table, because
                    // adding the source row directly would fail while it still belongs to tbl.
                    newRow.ItemArray = row.ItemArray;
                    _newIndustry.Rows.Add( newRow );
                } else if ( row[ "STR_BIAOZHUN" ].ToString().Trim() == "旧标准" ) {
                    DataRow newRow = _oldIndustry.NewRow();
                    newRow.ItemArray = row.ItemArray;
                    _oldIndustry.Rows.Add( newRow );
                }
            }
            // The data now lives in the two copies, so the loaded DataSet is emptied and released.
            ds.Clear();
            ds.Dispose();
            ds = null;
        }
        #endregion
        #endregion
    }
}
