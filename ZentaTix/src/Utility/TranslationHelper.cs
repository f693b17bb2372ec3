/*
 * Reshapes DataTables for display and binding. A series table is filtered to one IndexName, a
 * risk-reward point table is cut down to four columns with the first as primary key, the rows of
 * the ISPE_BLOCKTREE table become BindingType nodes holding Index objects, and a BindingType list
 * is flattened into an ID, ParentID and Name view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using ZentaTix.Models;
using LanraVel;

namespace ZentaTix.Utility
{
    public class TranslationHelper
    {
        #region 从Schema层的原始表格中取出需要画图的数据层

        #region 时间序列(TimeSeries)指数分析结果集处理
        /// <summary>
        /// Get Current Result DataSource NoLonger From DataBase But From A DataTable Cached in DataSet...
        /// </summary>
        /// <param name="DataSource"></param>
        /// <param name="indexName"></param>
        /// <returns></returns>
        internal static DataView GetCurrentSeriesDataSourece(DataTable DataSource, string indexName)
        {
            // Single quotes are doubled so the name is matched literally, and a null name is
            // treated as empty: A'B becomes IndexName='A''B'.
            DataRow[] drs = DataSource.Select("IndexName='" + (indexName ?? String.Empty).Replace("'", "''") + "'");
            DataTable dt = DataSource.Clone();

            DataRow newRow;
            foreach (DataRow dr in drs)
            {
                newRow = dt.NewRow();
                foreach (DataColumn dc in DataSource.Columns)
                {
                    // Values are copied column by column into the cloned schema, and the view of
                    // this new table is returned, so sorting or filtering it leaves DataSource
                    // untouched.
                    newRow[dc.ColumnName] = dr[dc.ColumnName];
                }
                dt.Rows.Add(newRow);
            }
            return dt.DefaultView;
        }
        #endregion

        #region 在X-Y散点分析结果集处理...
        /// <summary>
        /// 在本机获取的基本结果相基础上筛选出X-Y相关数据列
        /// </summary>
        /// <param name="DataSource">存储着日期、指数代码、风险收益数据的所有数据表(X-Y散点数据需要的数据项比其它指数分析二维结果多一到两项)</param>
        /// <returns> 以日期、指数代码、风险、收益为数据层的数据表，方便画图及其它处理...</returns>
        internal static DataTable MakePointChartDataShort(DataTable DataSource)
        {
            // A null or empty source yields null rather than an empty table.
            if (DataSource == null) return null;
            if (DataSource.Rows.Count <= 0) return null;
            // 基础表结构(从Root-Page返回的数据仍然沿用Root开始定义的相关取数逻辑，不需要二次筛选计算)
            DataTable dt = DataSource.Copy();
            // 比WPF中可以一行代码获取到多个数组集合更简洁的获取多列
            string[] allColNames = ConstValues.DicParentGridFields[AnalysisType.RiskRewardTimePointAnalysis];
            // Entries 0, 2, 3 and 6 of the configured field list are kept; every other listed
            // column is removed if present, and columns not in the list stay.
            string[] colNames = new string[] { allColNames[0],allColNames[2], allColNames[3], allColNames[6] };
            // 删除不在结果集中的相关字段所在的列...
            foreach (string col in allColNames)
            {
                if (colNames.Contains(col))
                {
                    // Save-Field
                }
                else if (dt.Columns.Contains(col)) dt.Columns.Remove(col);
            }
            // 因为是在原始表的基础上 需要先去除掉添加的序列
            dt.PrimaryKey = new DataColumn[] { dt.Columns[0] };
            // The first column is the primary key of the returned table, so its values must be
            // unique and non-null or setting the key throws.
            return dt;
        }
        #endregion 
        #endregion 

        #region Transform Basic Data From DataTable To List-Binding Datasource
        /// <summary>
        /// 指数树形数据从本机ISPE_BLOCKTREE文件到结构体类型为EmCore.BindingType
        /// </summary>
        /// <param name="table">从本机ISPE_BLOCKTREE中择机品种相关属性数据CATEGORY in (0,1,2,3)</param>
        /// <returns>指数树形结构</returns>
        public static List<BindingType> TransformToList(DataTable table)
        {
            List<BindingType> indexTree = new List<BindingType>();
            Dictionary<string, BindingType> dicIndexes = new Dictionary<string, BindingType>();
            // Null or empty input is logged through LoggerHelper and returns null, not an empty
            // list.
            if (table == null || table.Rows.Count == 0)
            {
                LoggerHelper.Log.Debug("TransformToList()的输入参数 DataTable 为空!");
                return null;
            }
            try
            {
                // order by `PARENTID` ASC,`CATEGORY`,`CODE` ;GM导出数据结果集已指定以该种方式排序，本地避免再次排序
                foreach (DataRow row in table.Rows)
                {
                    #region 过滤无效数据值  ; 节点存储格式定制

                    // 节点ID标识是唯一的，对应UNIQUEID
                    string nodeID = row["UNIQUEID"].ToString();
                    // 父级节点ID，一般情况下，根节点对应为""
                    string parentID = row["PARENTID"].ToString();
                    string category = row["CATEGORY"].ToString();
                    // 默认以不是指数节点来处理。对应CODE
                    string indexCode = row["CODE"].ToString();
                    string name = row["NAME"].ToString();
                    
                    #endregion 

                    // BLOCK must parse as an integer; a value that does not throws, the error is
                    // logged, and the empty list created above is returned instead of a partial
                    // one.
                    BlockType currType = (BlockType)Int32.Parse(row["BLOCK"].ToString());
                    ZentaTix.Models.Index indexInstance = new ZentaTix.Models.Index(indexCode, name, currType);

                    BindingType indexNode = new BindingType(nodeID, name, parentID, category, indexInstance, category);

                    //重复项处理...
                    dicIndexes[nodeID] = indexNode;
                }
                // Each UNIQUEID appears once in the result, a later row replacing an earlier node
                // with the same ID.
                indexTree = dicIndexes.Values.ToList();
            }
            catch (Exception ex)
            {
                // 需要追踪细节，用于定位
                ModuleLoggerHelper.WriteServerErrorLog(ex);
            }
            return indexTree;
        }

        /// <summary>
        /// Convert a LanraVel.BindingType List to a DataView===ShowWord PopViewPanel...
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        internal static DataView ConvertListEntities2View(List<BindingType> list)
        {
            DataTable table = new DataTable();
            table.Columns.Add("ID", typeof(string));
            table.Columns.Add("ParentID", typeof(string));
            table.Columns.Add("Name", typeof(string));

            DataRow dr = null;
            // list must not be null; an empty list gives an empty view with the three columns.
            int count=list.Count;
            for (int i = 0; i < count; i++)
            {
                dr = table.NewRow();
                dr["ID"] = list[i].ID;
                dr["ParentID"] = list[i].ParentID;
                dr["Name"] = list[i].Name;
                table.Rows.Add(dr);
            }

            return table.DefaultView;
        }

        #endregion
    }
}
