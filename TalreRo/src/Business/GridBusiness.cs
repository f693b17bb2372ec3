/*
 * Pivots report rows into one column per key value for DevExpress grids, and supplies the column
 * definitions, styling, copying, export and web-page helpers around them. BuildRowToColumnsTable
 * splits the source rows with GroupDataRows into one table per key value. It lets
 * InsertNewDataTable put a growth-rate or average table in front and lets CalSum fill a total. It
 * then renames each group's rank columns with that group's key value and merges the tables into
 * the first one by the row-key primary key. GetGridColumns and SetColumnSortRule build grid
 * columns named the same way (rank name, underscore, filter value), so the column definitions
 * match the pivoted field names. The other static methods read shared state from CommonContant and
 * CommonService, such as the current special topic, the line-chart window and the client type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using TalreRo.Data;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialCommon;
using TalreRo.Controls;
using DevExpress.XtraGrid.Views.BandedGrid;
using System.Windows.Forms;
using System.Text;
using DevExpress.XtraGrid.Views.Grid;


namespace TalreRo.Business
{
    /// <summary>
    /// 通用业务类GridBusiness
    /// </summary>
    public class GridBusiness
    {
        /// <summary>
        /// 行转列
        /// </summary>
        /// <param name="dt">传入数据源</param>
        /// <param name="hashCols">字典索引，方便后续使用</param>
        /// <param name="columnKeys">只去这些列的值转列</param>
        /// <param name="resRowKeys">作为列行转列标识的字段</param>
        /// <param name="resColumnranks">待行转列的列</param>
        /// <returns></returns>
        public static DataTable BuildRowToColumnsTable(DataTable dt, Dictionary<string, string[]> hashCols, Dictionary<string, string> columnKeys, string[] resColumnranks, string[] resRowKeys, List<string> showCols)
        {
            // Passes -1 as the type, so no growth-rate or average table is added, and null as the
            // hide column, so no total is computed.
            return BuildRowToColumnsTable(dt, hashCols, columnKeys, resColumnranks, resRowKeys, showCols, -1, null);
        }
        /// <summary>
        /// showCols is the caller's list and is extended in place. columnKeys must hold at least
        /// one value, because its first value names the pivoted columns. The result is a different
        /// table from dt, except when dt has no rows.
        /// </summary>
        public static DataTable BuildRowToColumnsTable(DataTable dt, Dictionary<string, string[]> hashCols, Dictionary<string, string> columnKeys, string[] resColumnranks, string[] resRowKeys, List<string> showCols, int intType, string HideColumnName)
        {
            // The dictionary's values are copied in its enumeration order. The first of them
            // decides both the grouping and the suffix each renamed column gets.
            string[] columnKey = new string[columnKeys.Values.Count];
            columnKeys.Values.CopyTo(columnKey, 0);
            // An empty source comes back unchanged. showCols is not touched in that case, because
            // the early return comes before the AddRange calls.
            if (dt.Rows.Count == 0)
            {
                return dt;
            }
            
            List<DataTable> dts = new List<DataTable> { };
            //行转列预处理
            string[] groupfields = columnKey;

            // Each call appends again without checking for duplicates, so a reused list keeps
            // growing.
            showCols.AddRange(columnKey);
            showCols.AddRange(resRowKeys);
            showCols.AddRange(resColumnranks);

            // After this, every entry of dts holds the rows that share all group-field values,
            // with the rows in source order.
            GroupDataRows(dt.DataTableToArray(), dts, groupfields, 0);         
            //处理复合增长率和平均值
            try
            {
                // For types 1 and 2, the summary table ends up at dts[0] because of the Reverse
                // inside. It then becomes the base that every group table is merged into. Any
                // exception is only logged, and the pivot goes on without the summary table.
                InsertNewDataTable(columnKey, resColumnranks, resRowKeys, intType, dts, dt);
            }
            catch (Exception ex)
            {
                CommonService.Log("复合增加率或者平均值在计算时发生错误：" + ex.Message);
            }
            //计算合计
            if (!string.IsNullOrEmpty(HideColumnName) && dt.Columns.Contains("SUM_SUM"))
            {
                CalSum(dts, resRowKeys[0], HideColumnName, "SUM_SUM");
                resColumnranks = new string[] { HideColumnName };
            }

            //处理行转列
            for (int k = 0; k < dts.Count; k++)
            {
                // The try is per group, so a failing group is logged and skipped while the other
                // groups still merge.
                try
                {
                    DataTable dt1 = dts[k];
                    // Slots stay null for rank columns this table lacks. For example, the summary
                    // table's rank columns already carry a _PINGJUN or _FUHEZENGZHANG suffix, so
                    // they are not found here.
                    string[] newColumns = new string[resColumnranks.Length];
                    // Merge matches rows on this primary key, so rows with the same row-key values
                    // from different groups end up as one row. Setting the key throws on duplicate
                    // or null key values, which the catch below logs.
                    dt1.PrimaryKey = GetKeyColumns(dt1, resRowKeys);
                    for (int i = 0; i < resColumnranks.Length; i++)
                    {
                        string columnNames = resColumnranks[i];

                        // Every group has at least one row, so Rows[0] exists. All rows of a group
                        // share the key value, so for a rank column X in the group whose key is A
                        // the new name is X_A.
                        string columnname1 = columnNames + "_" + dt1.Rows[0][columnKey[0]];
                        if (dt1.Columns.Contains(columnNames))
                        {
                            dt1.Columns[columnNames].ColumnName = columnname1;
                            newColumns[i] = columnname1;
                        }
                    }

                    if (hashCols != null)
                    {
                        // Maps the key value's text to the renamed columns. A later group with the
                        // same text replaces the earlier entry.
                        hashCols[dt1.Rows[0][columnKey[0]].ToString()] = newColumns;
                    }

                    //移除无用列
                    List<string> columns44 = new List<string>();
                    columns44.AddRange(resRowKeys);
                    if (!columns44.Contains(columnKey[0]))
                    {
                        // The key column is dropped unless it is also a row key. Its value now
                        // lives in the column names, and each group would otherwise write its own
                        // value into the same column during the merge.
                        dt1.Columns.Remove(dt1.Columns[columnKey[0]]);
                    }

                    // Each later table is merged into the first. MissingSchemaAction.Add brings
                    // over its renamed columns, and rows whose primary key is not in the base yet
                    // are appended.
                    if (k != 0)
                    {
                        //聚合成一个数据表
                        dts[0].Merge(dt1, false, MissingSchemaAction.Add);
                        dt1.DisposeDataTable();
                    }
                }
                catch (Exception ex)
                {
                    CommonService.Log("行转列时,作为RowKey的字段存在重复数据或者空数据" + ex.Message);
                }
            }
            // The returned table is dts[0], which was built from copies of the rows, so it does
            // not depend on dt.
            dt.DisposeDataTable(); 
            // Marks all merged rows as unchanged, so the returned table carries no pending Added
            // or Modified row states.
            dts[0].AcceptChanges();
            

            return dts[0];
        }
        /// <summary>
        /// 计算GridControl表格里每列数据的最佳长度
        /// </summary>
        /// <param name="dt">数据表格</param>
        /// <param name="g">关于GridControl的接口</param>
        public static void CalGridBestWiths(DataTable dt, IGridControl g)
        {
            if (g.Withs == null)
            {
                g.Withs = new Dictionary<string, string>();
            }
            // Clearing the shared dictionary first means entries for columns that are now hidden
            // or missing do not survive from an earlier call.
            g.Withs.Clear();

            Dictionary<string, string> hashWith = g.Withs;

            List<DataColumn> removeColumns = new List<DataColumn>();
            DevExpress.XtraGrid.Views.Grid.GridView v = ((DevExpress.XtraGrid.GridControl)g).MainView as DevExpress.XtraGrid.Views.Grid.GridView;
            foreach (DevExpress.XtraGrid.Columns.GridColumn gridColumn in v.Columns)
            {
                if (!gridColumn.Visible)
                {
                    continue;
                }
                if (!dt.Columns.Contains(gridColumn.FieldName))
                {
                    continue;
                }
                if (dt.Columns[gridColumn.FieldName].DataType == typeof(DateTime))
                {
                    hashWith[gridColumn.FieldName] = "yyyy-MM-dd";
                }
                else if (dt.Columns[gridColumn.FieldName].DataType == typeof(string))
                {

                }
                else
                {
                    // DataTable.Compute evaluates MAX over the whole column and returns DBNull
                    // when there is no non-null value.
                    object obj = dt.Compute(string.Format("MAX({0})", gridColumn.FieldName), null);
                    if (obj != DBNull.Value)
                    {
                        decimal d = Convert.ToDecimal(obj);
                        // The maximum is formatted with the column's own display format. For
                        // example, 1234.5 with "N2" gives "1,234.50", so the sample matches what
                        // the grid will show.
                        hashWith[gridColumn.FieldName] = d.ToString(gridColumn.DisplayFormat.FormatString);
                    }
                    else
                    {
                        hashWith[gridColumn.FieldName] = "";
                    }
                }
            }
        }
        /// <summary>
        /// 计算合计
        /// </summary>
        /// <param name="tables"></param>
        /// <param name="key"></param>
        /// <param name="sourceColumnName"></param>
        /// <param name="tagColumnName"></param>
        private static void CalSum(List<DataTable> tables, string key, string sourceColumnName, string tagColumnName)
        {
            // Dropping and re-adding the column gives it the decimal type and clears any old
            // values before the totals are written.
            tables[0].Columns.Remove(tagColumnName);
            DataColumn dc = new DataColumn(tagColumnName);
            dc.DataType = typeof(decimal);

            tables[0].Columns.Add(dc);
            for (int i = 0; i < tables[0].Rows.Count; i++)
            {
                string key1 = tables[0].Rows[i][key].ToString();
                decimal sum = new decimal(0);
                for (int j = 0; j < tables.Count; j++)
                {
                    // Each table is first checked at the same row index, because tables usually
                    // share row order. A full scan runs only when that check does not find the
                    // key.
                    //先判断上面对应索引位置，第一次判断就成功可以节约很多时间
                    if (tables[j].Rows.Count > i && CalValue(tables, key, sourceColumnName, i, key1, j, ref sum))
                    {
                        continue;
                    }
                    //在循环子表进行计算
                    for (int k = 0; k < tables[j].Rows.Count; k++)
                    {
                        // Stops at the first matching row, so each table adds at most one value to
                        // a key's total.
                        if (CalValue(tables, key, sourceColumnName, k, key1, j, ref sum))
                        {
                            break;
                        }
                    }
                }
                tables[0].Rows[i][tagColumnName] = sum;
            }


            // The tag column is removed from the other tables, so the merge cannot bring their
            // values back over the totals.
            for (int i = 1; i < tables.Count; i++)
            {
                tables[i].Columns.Remove(tagColumnName);
            }
        }
        /// <summary>
        /// Returns true when table j is handled for this key: either the table is empty, or row i
        /// has the key. Null or unparsable values count as handled but add nothing. It returns
        /// false only when the keys differ, which makes CalSum keep scanning.
        /// </summary>
        private static bool CalValue(List<DataTable> tables, string key, string sourceColumnName, int i, string key1, int j, ref decimal sum)
        {
            if (tables[j].Rows.Count == 0)
            {
                return true;
            }
            string key11 = null;
            key11 = tables[j].Rows[i][key].ToString();
            if (key1 == key11)
            {
                if (tables[j].Rows[i][sourceColumnName] == DBNull.Value)
                {
                    return true;
                }
                decimal d;
                if (decimal.TryParse(tables[j].Rows[i][sourceColumnName].ToString(), out d))
                {
                    sum += d;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds one extra table with a row for each distinct value of the first row key, plus one
        /// column per rank field. For type 1 the column holds the compound growth rate across the
        /// group tables, and for type 2 it holds their average. The table is then placed first in
        /// the list.
        /// </summary>
        private static void InsertNewDataTable(string[] keys, string[] resColumnranks, string[] resRowKeys, int intType, List<DataTable> tables, DataTable soucedata)
        {
            //需计算 0:全段 1:复合增长率 2:平均
            int index = intType;
            if (index == -1)
            {
                return;
            }
            if (tables.Count == 0)
            {
                return;
            }
            // Clone copies only the schema. The loop below keeps the rank columns, renamed with
            // the type's suffix, plus the row-key and group-key columns. It drops every other
            // column.
            DataTable newDataTable = soucedata.Clone();
            List<string> lins = new List<string>();
            lins.AddRange(resRowKeys);
            lins.AddRange(keys);
            List<DataColumn> removedCols = new List<DataColumn>();
            foreach (DataColumn dc in newDataTable.Columns)
            {
                bool blnrank = false;
                foreach (string colName in resColumnranks)
                {
                    if (dc.ColumnName == colName)
                    {
                        switch (index)
                        {
                            case 1:
                                dc.ColumnName = dc.ColumnName + "_FUHEZENGZHANG";
                                break;
                            case 2:
                                dc.ColumnName = dc.ColumnName + "_PINGJUN";
                                break;
                            default:
                                break;
                        }

                        blnrank = true;
                        break;
                    }
                }
                if (!blnrank)
                {
                    if (!lins.Contains(dc.ColumnName))
                        removedCols.Add(dc);
                }
            }
            // Removal waits until after the loop, because a collection cannot be changed while
            // foreach is walking it.
            foreach (DataColumn dc in removedCols)
            {
                newDataTable.Columns.Remove(dc);
            }
            #region 计算复合增长率或者平均值   
            List<string> firstAdd = new List<string>();
            // One row is added for each distinct value of the first row key. Only the
            // key fields are filled, and the rank values are worked out below.
            for (int i = 0; i < soucedata.Rows.Count; i++)
            {
                // Rows follow the order in which each first-row-key value first appears in the
                // source. Only the row-key fields are copied from that first occurrence.
                string first = soucedata.Rows[i][resRowKeys[0]].ToString();
                if (!firstAdd.Contains(first))
                {
                    firstAdd.Add(first);
                    DataRow dr = newDataTable.NewRow();
                    for (int j = 0; j < resRowKeys.Length; j++)
                    {
                        dr[resRowKeys[j]] = soucedata.Rows[i][resRowKeys[j]];
                    }
                    newDataTable.Rows.Add(dr);
                }
            }

            //处理数据
            
            //0:全段 1:复合增长率 2:平均
            string mark = "";
            if (index == 1)
            {
                mark = "FUHEZENGZHANG";
            }
            else if (index == 2)
            {
                mark = "PINGJUN";
            }
            foreach (string resKey in resColumnranks)
            {
                // indexs[j] counts the rows that table j was missing, so table row k - indexs[j]
                // is the one compared with new row k.
                int[] indexs = new int[tables.Count];
                for (int l = 0; l < indexs.Length; l++)
                {
                    indexs[l] = 0;
                }

                for (int k = 0; k < newDataTable.Rows.Count; k++)
                {
                    List<object> objs = new List<object>();
                    for (int j = 0; j < tables.Count; j++)
                    {
                        // The table has run out of rows. The value counts as absent, and the
                        // offset is not advanced.
                        if (k - indexs[j] >= tables[j].Rows.Count)
                        {
                            objs.Add(null);
                        }
                        else if (tables[j].Rows[k - indexs[j]][resRowKeys[0]].ToString() == newDataTable.Rows[k][resRowKeys[0]].ToString())
                        {
                            objs.Add(tables[j].Rows[k - indexs[j]][resKey]);
                        }
                        else
                        {
                            // The current table row belongs to a later key. It is compared again
                            // with the next new row. For example, with new rows A, B, C and table
                            // rows B, C, the table gives null for A and then matches B and C.
                            objs.Add(null);
                            indexs[j]++;
                        }
                    }
                    // objs holds one entry per group table, in list order. null marks a missing
                    // row, and DBNull marks a row without a value.
                    if (index == 1)
                    {
                        int beginindex = 0;
                        int endindex = objs.Count;

                        double firstvalue = 0d;
                        double lastvalue = 0d;
                        for (int l = 0; l < objs.Count; l++)
                        {
                            if (objs[l] != DBNull.Value)
                            {
                                firstvalue = Convert.ToDouble(objs[l]);
                                if (firstvalue > 0)
                                {
                                    beginindex = l;
                                    break;
                                }
                            }
                        }
                        // Scans from the end for the last positive value. For example, [null, 100,
                        // 0, 121] gives begin 1 with 100 and end 3 with 121, so the rate is taken
                        // over 2 periods.
                        for (int l = objs.Count - 1; l >= 0; l--)
                        {
                            if (objs[l] != DBNull.Value)
                            {
                                lastvalue = Convert.ToDouble(objs[l]);
                                if (lastvalue > 0)
                                {
                                    endindex = l;
                                    break;
                                }
                            }
                        }
                        // This case means no positive value was found at all, so there is nothing
                        // to grow from.
                        if (beginindex == 0 && endindex == objs.Count && firstvalue <= 0 && lastvalue <= 0)
                        {
                            newDataTable.Rows[k][resKey + "_" + mark] = DBNull.Value;
                        }
                        else if (endindex <= beginindex)
                        {
                            newDataTable.Rows[k][resKey + "_" + mark] = DBNull.Value;
                        }
                        else
                        {
                            //计算复合增长
                            double result = ComputeService.CompoundGrowthRate(firstvalue, lastvalue, endindex - beginindex);
                            // A NaN or infinite result from ComputeService is stored as DBNull, so
                            // the cell shows no value.
                            if (double.IsNaN(result) || double.IsInfinity(result))
                            {
                                newDataTable.Rows[k][resKey + "_" + mark] = DBNull.Value;
                            }
                            else
                            {
                                newDataTable.Rows[k][resKey + "_" + mark] = result;
                            }
                        }
                    }
                    else
                    {
                        // The average counts only real values. For example, [10, null, DBNull, 20]
                        // averages to 15. If no table has a value, the cell is DBNull.
                        int count = 0;
                        double sum = 0d;
                        for (int l = 0; l < objs.Count; l++)
                        {
                            if (objs[l] != null)
                            {
                                if (objs[l] != DBNull.Value)
                                {
                                    count++;
                                    sum += Convert.ToDouble(objs[l]);
                                }
                            }
                        }
                        if (count != 0)
                        {
                            // The column name resKey_mark matches the suffix given to the cloned
                            // rank column above.
                            newDataTable.Rows[k][resKey + "_" + mark] = sum / count;
                        }
                        else
                        {
                            newDataTable.Rows[k][resKey + "_" + mark] = DBNull.Value;
                        }
                    }
                }
            }
            #endregion
            tables.Add(newDataTable);
            // Reverse puts the new table at index 0 and also reverses the order of the group
            // tables behind it.
            tables.Reverse();
        }
        /// <summary>
        /// 除了指定的数据列，剩下的全部删除
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columns"></param>
        public static void RemoveOtherColumns(DataTable dt, string[] columns)
        {
            List<DataColumn> removedCols = new List<DataColumn>();
            foreach (DataColumn dc in dt.Columns)
            {
                bool blnrank = false;
                foreach (string colName in columns)
                {
                    if (colName == dc.ColumnName)
                    {
                        blnrank = true;
                        break;
                    }
                }
                if (!blnrank)
                {
                    removedCols.Add(dc);
                }
            }
            foreach (DataColumn dc in removedCols)
            {
                dt.Columns.Remove(dc);
            }
            removedCols.Clear();
            // Commits the rows, so the cut-down table has no pending row changes.
            dt.AcceptChanges();
        }
        /// <summary>
        /// 获取唯一约束列
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static DataColumn[] GetKeyColumns(DataTable dt, string[] columns)
        {
            DataColumn[] keys = new DataColumn[columns.Length];
            for (int i = 0; i < columns.Length; i++)
            {
                keys[i] = dt.Columns[columns[i]];
            }
            return keys;
        }
        /// <summary>
        /// 获取网格日期列根据过滤列分离，如根据城市地区值，分离成网格列数组。
        /// </summary>
        /// <param name="filters"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public static GridColumn[] GetGridColumns(object filters, GridColumn[] columns, Dictionary<string, string> rowGroupKey, bool blnOverCaption, bool BlnCompoundAverage, bool BlnCompoundGrowthRate, string strTogetherName, string strTogetherBandCaption, bool isend)
        {
            //对主栏位进行排序
            List<GridColumn> newColumns = new List<GridColumn>();
            newColumns.AddRange(columns);
            // Sorts using the ordering that GridColumn itself defines. List.Sort throws if
            // GridColumn provides no comparison.
            newColumns.Sort();
            columns = newColumns.ToArray();
            newColumns.Clear();

            foreach (GridColumn gridColumn in columns)
            {
                if (gridColumn.BlnColumnRank)
                {
                    if (filters is string[])
                    {
                        foreach (string str in filters as string[])
                        {
                            GridColumn c = new GridColumn();
                            c.Name = gridColumn.Name + "_" + str;
                            c.BandName = str;
                            gridColumn.CopyTo(ref c);

                            // When captions are flipped, the filter value becomes the column
                            // caption and the original caption becomes the band header.
                            if (blnOverCaption)
                            {
                                string columnName = c.BandName;
                                c.BandName = c.Caption;
                                c.Caption = columnName;
                            }
                            newColumns.Add(c);
                        }
                    }
                    else if (filters is FilterMode)
                    {

                        FilterMode filter = (FilterMode)filters;
                        if (filter.Value is string[])
                        {
                            //重要属性配置
                            string[] valueArray = filter.Value as string[];
                            string captionExpress = null;
                            if (!string.IsNullOrEmpty(gridColumn.StrCaptionExpress))
                            {
                                captionExpress = gridColumn.StrCaptionExpress;
                            }
                            foreach (string str in valueArray)
                            {
                                GridColumn c = new GridColumn();
                                c.Name = gridColumn.Name + "_" + str;
                                c.BandName = str;

                                gridColumn.CopyTo(ref c);

                                if (blnOverCaption)
                                {
                                    string columnName = c.BandName;
                                    c.BandName = c.Caption;
                                    c.Caption = columnName;
                                }


                                //注意
                                //文本替换机制...
                                if (captionExpress != null)
                                {
                                    if (filter.Tag is List<ComboxItem>)
                                    {
                                        List<ComboxItem> itms = (List<ComboxItem>)filter.Tag;
                                        foreach (ComboxItem itm in itms)
                                        {
                                            if (itm.Value == str)
                                            {
                                                // Replaces the Text_ and Value_ placeholders in the
                                                // caption pattern with the first combo item whose
                                                // value equals the filter value.
                                                c.Caption = captionExpress.Replace("Text_", itm.Text).Replace("Value_", itm.Value);
                                                break;
                                            }
                                        }
                                    }
                                }

                                newColumns.Add(c);

                                //注意
                                //时间替换机制...
                                if (!string.IsNullOrEmpty(c.CaptionFormat) && !string.IsNullOrEmpty(c.CaptionFilterName) && (filter.BindParam == c.CaptionFilterName))
                                {
                                    List<ComboxItem> itms = filter.Tag as List<ComboxItem>;
                                    if (itms != null)
                                    {
                                        foreach (ComboxItem itm in itms)
                                        {
                                            if (itm.Value == str)
                                            {
                                                c.Caption = c.CaptionFormat.Replace("FilterTest", itm.Text);
                                            }
                                        }
                                    }
                                }
                            }
                            #region 增加复合增长率和平均值
                            // Adds one summary column after the per-value columns. If both flags
                            // are set, the growth-rate settings are written last and win. The name
                            // suffixes match the columns that InsertNewDataTable renames. This is
                            // done only for FilterMode filters.
                            if (BlnCompoundAverage || BlnCompoundGrowthRate)
                            {
                                string mark = "";
                                GridColumn c = new GridColumn();
                                gridColumn.CopyTo(ref c);

                                if (BlnCompoundAverage)
                                {
                                    mark = "PINGJUN";
                                    c.Caption = "平均";
                                }
                                if (BlnCompoundGrowthRate)
                                {
                                    mark = "FUHEZENGZHANG";
                                    c.Caption = "复合增长率(%)";
                                }
                                c.Name = gridColumn.Name + "_" + mark;
                                // The summary column sits under a band named after the original
                                // column's caption.
                                c.BandName = gridColumn.Caption;

                                //注意
                                //文本替换机制...
                                if (captionExpress != null)
                                {
                                    if (filter.Tag is List<ComboxItem>)
                                    {
                                        List<ComboxItem> itms = (List<ComboxItem>)filter.Tag;
                                        foreach (ComboxItem itm in itms)
                                        {
                                            // Here the caption pattern is looked up by the mark
                                            // itself, so a combo item whose value is the mark
                                            // supplies the caption text.
                                            if (itm.Value == mark)
                                            {
                                                c.Caption = captionExpress.Replace("Text_", itm.Text).Replace("Value_", itm.Value);
                                                break;
                                            }
                                        }
                                    }
                                }

                                newColumns.Add(c);
                            }
                            #endregion
                        }
                    }
                }
                else
                {
                    newColumns.Add(gridColumn);
                }
            }
            // The sorted source columns are passed on, so the extra "together" columns follow the
            // same order.
            SetColumnSortRule(filters, columns, blnOverCaption, strTogetherName, strTogetherBandCaption, newColumns, isend);

            return newColumns.ToArray();
        }
        /// <summary>
        /// Both branches add the "together" columns. When blnEnd is false, if the last column's
        /// band is "全行业（亿元）", that column is also moved to just after the last left-fixed column.
        /// list must not be empty in that case.
        /// </summary>
        public static void SetColumnSortRule(object filters, GridColumn[] columns, bool blnOverCaption, string strTogetherName, string strTogetherBandCaption, List<GridColumn> list, bool blnEnd)
        {
            if (!blnEnd)
            {
                SetColumnSortRule(filters, columns, blnOverCaption, strTogetherName, strTogetherBandCaption, list);
                // startleft ends as one past the last left-fixed column, or 0 if there is none, so
                // the moved column goes first.
                int startleft = 0;
                for (int k = 0; k < list.Count; k++)
                {
                    if (list[k].FixedStyle == DevExpress.XtraGrid.Columns.FixedStyle.Left)
                    {
                        startleft = k + 1;
                    }
                }
                if (list[list.Count - 1].BandName == "全行业（亿元）")
                {

                    GridColumn moveColumn = list[list.Count - 1];
                    list.Remove(moveColumn);
                    list.Insert(startleft, moveColumn);
                }
            }
            else
            {
                SetColumnSortRule(filters, columns, blnOverCaption, strTogetherName, strTogetherBandCaption, list);
            }
        }
        /// <summary>
        /// Only when strTogetherName is given, adds one extra column per rank column, named
        /// Name_strTogetherName. Its band caption is strTogetherBandCaption with MIN and MAX
        /// replaced. For example, MIN-MAX with values X, Y, Z becomes X-Z.
        /// </summary>
        private static void SetColumnSortRule(object filters, GridColumn[] columns, bool blnOverCaption, string strTogetherName, string strTogetherBandCaption, List<GridColumn> list)
        {
            if (!string.IsNullOrEmpty(strTogetherName))
            {

                // The filter values come from a string array or from a FilterMode's Value. The MIN
                // and MAX replacements index into them, so they need at least one value.
                string[] valueArray = filters as string[];
                if (valueArray == null)
                {
                    FilterMode filter = filters as FilterMode;
                    if (filter != null)
                    {
                        valueArray = filter.Value as string[];
                    }
                }
                foreach (GridColumn gridColumn in columns)
                {
                    if (gridColumn.BlnColumnRank)
                    {
                        GridColumn c = new GridColumn();
                        c.Name = gridColumn.Name + "_" + strTogetherName;
                        c.BandName = strTogetherBandCaption;
                        if (strTogetherBandCaption.Contains("MIN"))
                        {
                            c.BandName = c.BandName.Replace("MIN", valueArray[0]);
                        }
                        if (strTogetherBandCaption.Contains("MAX"))
                        {
                            c.BandName = c.BandName.Replace("MAX", valueArray[valueArray.Length - 1]);
                        }

                        gridColumn.CopyTo(ref c);
                        if (blnOverCaption)
                        {
                            string columnName = c.BandName;
                            c.BandName = c.Caption;
                            c.Caption = columnName;
                        }
                        // The extra column is always made visible, whatever visibility CopyTo gave
                        // it.
                        c.Visible = true;
                        int index = 0;
                        // Looks for the first non-fixed column with a blank band and the caption
                        // "证监会行业", and inserts the new column before it. A match at position 0
                        // looks the same as no match, so the column is appended instead.
                        for (int i = 0; i < list.Count; i++)
                        {
                            if ((list[i].FixedStyle != DevExpress.XtraGrid.Columns.FixedStyle.Left) && list[i].BandName.Trim() == "" && list[i].Caption == "证监会行业")
                            {
                                index = i;
                                break;
                            }
                        }
                        if (index != 0)
                        {
                            list.Insert(index, c);
                        }
                        else
                        {
                            list.Add(c);
                        }
                        //注意
                        //文本替换机制...
                        if (!string.IsNullOrEmpty(c.StrCaptionExpress))
                        {
                            // Columns that use a caption pattern show the band text as their
                            // caption.
                            c.Caption = c.BandName;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 分组radornData,通过where in(cols)
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        /// <param name="groupByFields"></param>
        public static void GroupDataRows(DataRow[] source, List<DataTable> destination, string[] groupByFields, int fieldIndex)
        {
            if (fieldIndex >= groupByFields.Length || fieldIndex < 0)
            {
                // CopyToDataTable throws on an empty array. Groups always contain rows, and
                // BuildRowToColumnsTable returns early on an empty table.
                destination.Add(source.CopyToDataTable());
                return;
            }

            Dictionary<string, List<DataRow>> ary = new Dictionary<string, List<DataRow>>();
            foreach (DataRow row in source)
            {
                string key = row[groupByFields[fieldIndex]].ToString();
                List<DataRow> rs = null;
                if (ary.ContainsKey(key))
                {
                    rs = ary[key];
                }
                else
                {
                    rs = new List<DataRow>();
                    ary[key] = rs;
                }
                rs.Add(row);
            }
            // Groups are emitted in the dictionary's enumeration order, and each group's rows keep
            // their source order.
            foreach (List<DataRow> rs in ary.Values)
            {
                GroupDataRows(rs.ToArray(), destination, groupByFields, fieldIndex + 1);
            }
        }
        /// <summary>
        /// 保存下
        /// </summary>
        public static void Other()
        {
        }
        /// <summary>
        /// 设置控件样式
        /// </summary>
        /// <param name="view"></param>
        public static void SetGridStyle(BandedGridView view)
        {
            if (view != null)
            {
                view.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
                view.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
                view.Appearance.FocusedRow.Options.UseBackColor = true;
                view.Appearance.FocusedRow.Options.UseForeColor = true;
                view.Appearance.HideSelectionRow.BackColor = CyriTo.EMColor.TableHideSelectionRowBackColor;
                view.Appearance.HideSelectionRow.Options.UseBackColor = true;
            }
        }
        /// <summary>
        /// Same as the banded overload, but also sets the text colour of the selection when the
        /// grid loses focus.
        /// </summary>
        public static void SetGridStyle(GridView view)
        {
            if (view != null)
            {
                view.Appearance.FocusedRow.BackColor = CyriTo.EMColor.TableSelectedRowBackColor;
                view.Appearance.FocusedRow.ForeColor = CyriTo.EMColor.TableSelectedRowForeColor;
                view.Appearance.FocusedRow.Options.UseBackColor = true;
                view.Appearance.FocusedRow.Options.UseForeColor = true;
                view.Appearance.HideSelectionRow.BackColor = CyriTo.EMColor.TableHideSelectionRowBackColor;
                view.Appearance.HideSelectionRow.Options.UseBackColor = true;
                view.Appearance.HideSelectionRow.ForeColor = CyriTo.EMColor.TableHideSelectionRowForeColor;
                view.Appearance.HideSelectionRow.Options.UseForeColor = true;
            }
        }
        /// <summary>
        /// 展示折线图
        /// </summary>
        /// <param name="control"></param>
        public static void Show(DevExpress.XtraGrid.GridControl control, CommonContant CommonContant)
        {
            try
            {
                if (CommonContant.LineTranspose != null)
                {
                    if (control != null)
                    {
                        CommonContant.LineTranspose.ctrlFingleRow1.GridControl = control;
                    }

                    CommonContant.LineTranspose.Text = CommonContant.CurSpeicalPageInfo.CurModSpecialtopic.SpecialTopicName;
                    CommonContant.LineTranspose.ctrlFingleRow1.UpdateData((DevExpress.XtraGrid.Views.Grid.GridView)CommonContant.LineTranspose.ctrlFingleRow1.GridControl.DefaultView);
                    CommonContant.LineTranspose.BringToFront();
                    CommonContant.LineTranspose.TopLevel = true;
                }
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }
        /// <summary>
        /// 检查
        /// </summary>
        /// <param name="cur"></param>
        public static void ShowCheck(IGridControl cur)
        {
            if (CommonContant.LineTranspose != null)
            {
                if (CommonContant.LineTranspose.ctrlFingleRow1.GridControl == cur)
                {
                    Show(null, cur.MainForm.CommonContant);
                }
            }
        }
        /// <summary>
        /// 获取当前访问菜单的最新的统计时间:DataTime
        /// </summary>
        /// <returns></returns>
        public static ReportEntity GetNewReportEntity(bool blnSiggleQuarter, string ReportTypeIndex, int SiggleQuarter)
        {
            DataTable dt = DataCache.QueryModMaxreportdate();
            // The product text is 基金 for the FSPE type and 股票 otherwise. A non-empty
            // ReportTypeIndex overrides it.
            string reporttype = (CommonService.TypeName == CommonService.SpeicalType.FSPE ? "基金" : "股票");
            if (!string.IsNullOrEmpty(ReportTypeIndex))
            {
                reporttype = ReportTypeIndex;
            }
            string strOption = blnSiggleQuarter ? "1" : "0";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (SiggleQuarter == 2)
                {
                    if (dt.Rows[i]["STR_PINZHONG"].ToString() == reporttype && dt.Rows[i]["STR_LEIXING"].ToString() == "2")
                    {
                        return new ReportEntity { DateTime = (DateTime)dt.Rows[i]["DAT_REPORTDATE"], StrMonth = dt.Rows[i]["STR_MONTH"].ToString(), StrQuarter = dt.Rows[i]["REPORTTYPE"].ToString(), StrYear = dt.Rows[i]["STR_YEAR"].ToString() };
                    }
                }
                else
                {
                    if (dt.Rows[i]["STR_PINZHONG"].ToString() == reporttype && dt.Rows[i]["STR_LEIXING"].ToString() == strOption)
                    {
                        ReportEntity re = new ReportEntity { DateTime = (DateTime)dt.Rows[i]["DAT_REPORTDATE"], StrMonth = dt.Rows[i]["STR_MONTH"].ToString(), StrQuarter = dt.Rows[i]["REPORTTYPE"].ToString(), StrYear = dt.Rows[i]["STR_YEAR"].ToString() };
                        // In April of the server date, non-FSPE types fall back to December 31 of
                        // the year before, with quarter code 3 and month 12.
                        if (CommonContant.ServerDateTime.Month == 4)
                        {
                            if (CommonService.TypeName != CommonService.SpeicalType.FSPE)
                            {
                                re.DateTime = new DateTime(Convert.ToInt32(re.StrYear) - 1, 12, 31);
                                re.StrQuarter = "3";
                                re.StrMonth = "12";
                                re.StrYear = (Convert.ToInt32(re.StrYear) - 1).ToString();
                            }
                        }
                        // In mode 1, quarter code 0 becomes code 3 of the year before, and code 2
                        // becomes code 1. For example, year Y with code 0 turns into year Y-1 with
                        // code 3. This mapping runs after the April rule.
                        if (SiggleQuarter == 1)
                        {
                            if (re.StrQuarter == "0")
                            {
                                re.StrQuarter = "3";
                                re.StrYear = (Convert.ToInt32(re.StrYear) - 1).ToString();
                            }
                            else if (re.StrQuarter == "2")
                            {
                                re.StrQuarter = "1";
                            }
                        }
                        return re;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取统计时间类型
        /// </summary>
        /// <param name="strType"></param>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static ComboxItem[] GetReportComboxItems(string strType, string keys)
        {
            List<ComboxItem> tempItems = new List<ComboxItem>();
            DataTable dt = DataCache.QueryModReporttypexlk();
            List<ComboxItem> items = new List<ComboxItem>();
            bool exist = dt.Columns.Contains("INT_ISFUND");
            foreach (DataRow row in dt.Rows)
            {
                if (row["STR_LEIXING"].ToString() != strType)
                {
                    continue;
                }
                if (exist)
                {
                    // INT_ISFUND 0 keeps a row only for the FSPE type, and 1 keeps it only for the
                    // others. Any other value keeps the row for both.
                    switch (Convert.ToInt32(row["INT_ISFUND"]))
                    {
                        case 0:
                            if (CommonService.TypeName != CommonService.SpeicalType.FSPE)
                            {
                                continue;
                            }
                            break;
                        case 1:
                            if (CommonService.TypeName == CommonService.SpeicalType.FSPE)
                            {
                                continue;
                            }
                            break;
                        default:
                            break;
                    }

                }
                ComboxItem item = new ComboxItem();
                item.ID = row["SID"].ToString();
                item.PID = row["PID"].ToString();
                // Items with PID "0" are the top-level entries that set the ID range walked below.
                if (item.PID == "0")
                {
                    items.Add(item);
                }
                item.Text = row["STR_TEXT"].ToString();
                item.Value = row[keys].ToString();
                item.DefaultChecked = row["DefaultChecked"].ToString();
                tempItems.Add(item);
            }


            // The range starts from 0 and the row count, so any top-level ID pulls the range wide
            // enough to include it.
            int maxRankID = 0;
            int minRankID = dt.Rows.Count;
            foreach (ComboxItem item in items)
            {
                if (int.Parse(item.ID) > maxRankID)
                {
                    maxRankID = int.Parse(item.ID);
                }
                if (int.Parse(item.ID) < minRankID)
                {
                    minRankID = int.Parse(item.ID);
                }
            }
            List<ComboxItem> listitems = new List<ComboxItem>();
            for (int i = minRankID; i <= maxRankID; i++)
            {
                foreach (ComboxItem item in items)
                {
                    if (item.ID == i.ToString())
                    {
                        listitems.Add(item);
                    }
                }
                List<ComboxItem> listParent = new List<ComboxItem>();
                // minID collects the largest child ID and maxID the smallest, so the loop below
                // runs from the smallest to the largest child ID. Reversing then gives descending
                // order. For example, child IDs 5, 7, 6 come out as 7, 6, 5.
                int minID = 0;
                int maxID = dt.Rows.Count;
                foreach (ComboxItem item in tempItems)
                {
                    if (item.PID == i.ToString())
                    {
                        if (int.Parse(item.ID) > minID)
                        {
                            minID = int.Parse(item.ID);
                        }
                        if (int.Parse(item.ID) < maxID)
                        {
                            maxID = int.Parse(item.ID);
                        }
                        listParent.Add(item);
                    }
                }
                List<ComboxItem> listItemchildrens = new List<ComboxItem>();
                for (int j = maxID; j <= minID; j++)
                {
                    foreach (ComboxItem item2 in listParent)
                    {
                        if (item2.ID == j.ToString())
                        {
                            listItemchildrens.Add(item2);
                        }
                    }
                }
                listItemchildrens.Reverse();
                listitems.AddRange(listItemchildrens);
                listItemchildrens.Clear();
                listParent.Clear();
            }
            tempItems.Clear();
            items.Clear();

            return listitems.ToArray();
        }
        /// <summary>
        /// 在浏览器中打开页面
        /// </summary>
        /// <param name="url"></param>
        /// <param name="caption"></param>
        /// <param name="control"></param>
        /// <param name="way"></param>
        public static void ShowWebForm(string url, string caption, Control control, BrowseWay way)
        {
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            if (url.EndsWith("&pdf"))
            {
                url = "http://203.0.113.10/" + url.Replace("&pdf", "");
                System.Diagnostics.Process.Start(url);
                return;
            }
            // An empty WebRootPath falls back to a fixed root.
            string link = string.IsNullOrEmpty(CommonContant.App.WebRootPath) ? "HTTP://app.reportsite.example" : CommonContant.App.WebRootPath;
            if (way != BrowseWay.WEBBROWSE)
            {
                // Adds exactly one slash between root and path. For example, root R with "/a" or
                // with "a" both give R/a.
                if (url.StartsWith("/"))
                {
                    link = string.Format("{0}{1}", link, url);
                }
                else
                {
                    link = string.Format("{0}/{1}", link, url);
                }
            }
            else
            {
                link = url;
            }
            // Config clients always use the local browser window, whatever way was asked for.
            if (CommonService.ISCLIENT == ClientType.Config)
            {
                ShowContent(caption, link, control);
                return;
            }
            if (way == BrowseWay.TABPAGE)
            {
                CyriTo.IApp emApp = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
                emApp.OpenPage(caption, link, false);
            }
            else
            {
                //查询出屏幕大小
                Size screenSize = Screen.GetWorkingArea(control).Size;
                //获取网页大小
                Size webSize = GetWebFormSize(link);
                //获取要显示的位置
                Point p = new Point(screenSize.Width / 2 - webSize.Width / 2,
                    screenSize.Height / 2 - webSize.Height / 2);
                DraviNix.ClientCallBack.GetInstance().UIService.OpenWebWindow(p, webSize, false, false, false, false, caption, link, false);
            }
        }
        /// <summary>
        /// 打开需求直通车窗口
        /// </summary>
        public static void SubWayWeb()
        {
            string link = "http://app.reportsite.example/user/subway.aspx";
            //查询出屏幕大小
            Size screenSize = Screen.GetWorkingArea(CommonContant.App.MainForm).Size;
            //设置网页大小
            Size webSize = new Size(648, 343);
            //获取要显示的位置
            Point p = new Point(screenSize.Width / 2 - webSize.Width / 2,
                screenSize.Height / 2 - webSize.Height / 2);

            DraviNix.ClientCallBack.GetInstance().UIService.OpenWebWindow(p, webSize, false, false, false, false, "需求直通车", link, false);
        }
        /// <summary>
        /// 设置浏览器大小
        /// </summary>
        /// <param name="linkForm"></param>
        /// <param name="link"></param>
        private static void SetWebFormSize(CyriTo.EMBaseForm linkForm, string link)
        {
            string tlink = link.ToUpper();
            if (tlink.Contains("DETAIL.HTM"))
            {
                linkForm.Size = new Size(805, 561);
                linkForm.MinimumSize = new Size(805, 561);
                linkForm.MaximumSize = new Size(805, 561);
            }
            else if (tlink.Contains("DETAILONLY.HTM"))
            {
                linkForm.Size = new Size(805, 470);
                linkForm.MinimumSize = new Size(805, 470);
                linkForm.MaximumSize = new Size(805, 470);
            }
            else
            {
                linkForm.Size = new Size(1024, 600);
                linkForm.MinimumSize = new Size(1024, 600);
                linkForm.MaximumSize = new Size(1024, 600);
            }
        }
        /// <summary>
        /// 获取浏览器大小
        /// </summary>
        /// <param name="link"></param>
        private static Size GetWebFormSize(string link)
        {
            string tlink = link.ToUpper();
            Size size;
            if (tlink.Contains("DETAIL.HTM"))
            {
                size = new Size(800, 555);
            }
            else if (tlink.Contains("DETAILONLY.HTM"))
            {
                size = new Size(800, 435);
            }
            else
            {
                size = new Size(1024, 600);
            }
            return size;
        }
        /// <summary>
        /// 按Esc关闭的窗口
        /// </summary>
        private class FormExtend : CyriTo.EMBaseForm
        {
            /// <summary>
            /// Escape closes the form through Invoke, and the key is still passed on to the base
            /// handler, whose result is returned.
            /// </summary>
            protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
            {
                if (keyData == Keys.Escape)
                {
                    this.Invoke(new CloseForm(this.Close));
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }

        }
        delegate void CloseForm();
        /// <summary>
        /// 显示一个窗口，将连接给到浏览器
        /// </summary>
        /// <param name="title"></param>
        /// <param name="url"></param>
        private static void ShowContent(string title, string url, Control control)
        {
            FormExtend f = new FormExtend();
            f.Text = title + "  [按Esc关闭本窗口]";
            f.MaximizeBox = false;
            f.MinimizeBox = false;
            f.ShowInTaskbar = true;
            f.ShowIcon = true;
            f.Size = new Size(810, 480);
            f.FormBorderStyle = FormBorderStyle.Fixed3D;
            f.StartPosition = FormStartPosition.CenterScreen;
            WebBrowser brow = new WebBrowser();
            brow.Url = new Uri(url);
            f.Controls.Add(brow);
            brow.Dock = DockStyle.Fill;
            brow.BringToFront();
            f.Show(control);
        }
        /// <summary>
        /// 复制网格数据到剪切板
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="flag">true：复制所有；false：复制当前选择行</param>
        public static void CopyGridSelectedInfo(IGridControl grid, bool flag)
        {
            BandedGridView v1 = ((DevExpress.XtraGrid.GridControl)grid).MainView as BandedGridView;
            GridView v2 = ((DevExpress.XtraGrid.GridControl)grid).MainView as GridView;
            StringBuilder sbContent = new StringBuilder();
            List<string> fieldAtts = new List<string>();

            int[] rIndexs;
            if (flag)//复制所有
            {
                // All row indices are passed to the view as row handles, and handles follow the
                // view's current row order.
                rIndexs = new int[grid.SourceDataTable.Rows.Count];
                for (int i = 0; i < grid.SourceDataTable.Rows.Count; i++)
                {
                    rIndexs[i] = i;
                }
            }
            else
            {
                rIndexs = v2.GetSelectedRows();
            }
            if (v1 == null)
            {
                // A plain view copies all of its columns, visible or not, in collection order.
                sbContent = sbContent.Append(v2.Columns[0].Caption);
                sbContent.Append("\t");
                fieldAtts.Add(v2.Columns[0].FieldName);
                for (int i = 1; i < v2.Columns.Count; i++)
                {
                    fieldAtts.Add(v2.Columns[i].FieldName);
                    sbContent.Append(v2.Columns[i].Caption);
                    sbContent.Append("\t");
                }
                sbContent.Append("\r\n");
                for (int i = 0; i < rIndexs.Length; i++)
                {
                    for (int j = 0; j < fieldAtts.Count; j++)
                    {
                        string disPlay = v2.GetRowCellDisplayText(rIndexs[i], v2.Columns[fieldAtts[j]]);
                        if (string.IsNullOrEmpty(disPlay))
                        {
                            disPlay = "--";
                        }
                        sbContent.Append(disPlay);
                        sbContent.Append("\t");
                    }
                    sbContent.Append("\r\n");
                }
            }
            else if (v1 != null)
            {
                string strtop = null;
                string strcenter = null;
                // The banded header has two lines. Band captions are padded with tabs so each band
                // sits over its first column. For example, a band B with three columns gives "B"
                // followed by three tabs. The second line holds the column captions.
                for (int i = 0; i < v1.Bands.Count; i++)
                {
                    strtop = strtop + v1.Bands[i].Caption + "\t";
                    for (int j = 0; j < v1.Bands[i].Columns.Count; j++)
                    {
                        if (j != 0)
                        {
                            strtop += "\t";
                        }
                        strcenter = strcenter + v1.Bands[i].Columns[j].Caption + "\t";
                        fieldAtts.Add(v1.Bands[i].Columns[j].FieldName);
                    }
                }
                // With no band columns, only the band line is written, with no line break.
                if (strcenter != null)
                {
                    strcenter += "\r\n";
                    strtop += "\r\n" + strcenter;
                }
                sbContent.Append(strtop);
                for (int i = 0; i < rIndexs.Length; i++)
                {
                    for (int j = 0; j < fieldAtts.Count; j++)
                    {
                        string disPlay = v1.GetRowCellDisplayText(rIndexs[i], v1.Columns[fieldAtts[j]]);
                        if (string.IsNullOrEmpty(disPlay))
                        {
                            disPlay = "--";
                        }
                        sbContent.Append(disPlay);
                        sbContent.Append("\t");
                    }
                    sbContent.Append("\r\n");
                }
            }


            DraviNix.ClientCallBack.GetInstance().ExportService.AddClipboard(sbContent.ToString(), null);
        }
        public static void ExportDBF(IGridControl g, string filename)
        {
            // Exports the visible columns of visible bands in band order, or the visible GridView
            // columns, to a DBF file. The rows are taken from SourceDataTable's DefaultView.
            BandedGridView v = ((DevExpress.XtraGrid.GridControl)g).MainView as BandedGridView;
            List<string> columnNames = new List<string>();
            if (v != null)
            {
                foreach (DevExpress.XtraGrid.Views.BandedGrid.GridBand gridBand in v.Bands)
                {
                    if (!gridBand.Visible)
                        continue;
                    for (int j = 0; j < gridBand.Columns.Count; j++)
                    {
                        if (gridBand.Columns[j].Visible)
                            columnNames.Add(gridBand.Columns[j].FieldName);
                    }
                }

            }
            else
            {
                GridView gridView = ((DevExpress.XtraGrid.GridControl)g).MainView as GridView;
                if (gridView != null)
                {
                    for (int j = 0; j < gridView.Columns.Count; j++)
                    {
                        if (gridView.Columns[j].Visible)
                            columnNames.Add(gridView.Columns[j].FieldName);
                    }
                }
            }
            {
                // ToTable copies only the chosen columns into a temporary table, which is cleared
                // and disposed after the export.
                DataTable dt = g.SourceDataTable.DefaultView.ToTable(false, columnNames.ToArray());
                DraviNix.ClientCallBack.GetInstance().ExportService.ExportDataTableToDBF(dt, filename);
                dt.Rows.Clear();
                dt.Dispose();
            }
        }
        /// <summary>
        /// Checks up to five parent controls for a tab page. If one is found, the result is the
        /// topic name, a dash and the tab text; otherwise it is the topic name alone. Slashes
        /// become 、, so A/B with tab C gives A、B-C.
        /// </summary>
        public static string GetPanelCaption(IGridControl g)
        {
            Control control = ((Control)g).Parent;
            for (int i = 0; i < 5; i++)
            {
                if (control == null)
                {
                    break;
                }
                if (control is CyriTo.EMTabPage)
                {
                    return g.MainForm.CommonContant.CurSpeicalPageInfo.CurModSpecialtopic.SpecialTopicName.Replace("/", "、") + "-" + ((CyriTo.EMTabPage)control).Text.Replace("/", "、");
                }
                else
                {
                    control = control.Parent;
                }
            }
            return g.MainForm.CommonContant.CurSpeicalPageInfo.CurModSpecialtopic.SpecialTopicName.Replace("/", "、");
        }
        /// <summary>
        /// Counts the columns that are both visible and fixed to the left. A null array gives 0.
        /// </summary>
        public static int GetGridFixCount(GridColumn[] gridColumns)
        {
            int count = 0;
            if (gridColumns != null)
            {
                foreach (GridColumn gridcolumn in gridColumns)
                {
                    if (gridcolumn.Visible)
                    {
                        if (gridcolumn.FixedStyle == DevExpress.XtraGrid.Columns.FixedStyle.Left)
                        {
                            count++;
                        }
                    }
                }
            }
            return count;
        }
    }
}
