/*
 * Joins two DataTables in memory through ADO.NET DataRelations. The Merge overloads reduce their
 * join columns to two parallel DataColumn arrays and call Join. Join works on renamed copies
 * inside a temporary DataSet, matches column names regardless of case, and builds a new table
 * holding only matching row pairs. leftJoin keeps every row of the primary table and appends
 * selected foreign columns, and GetNPage returns a 1-based slice of a table's rows. Input tables
 * are copied, not changed, but the passed join column objects and the AddColumns array can have
 * their names rewritten to the tables' casing.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;


namespace QualaFen.Utility
{
    public class MergeDataTable
    {

        /// <summary>
        /// 合并两个DataTable
        /// </summary>
        /// <param name="First">DataTable,它的列集合 DisplayOrder属性值小的 列名在前面</param>
        /// <param name="Second">DataTable,它的列集合 DisplayOrder属性值大的 列名在后边</param>
        /// <param name="dicRelationsColumns">合并条件 key:左表字段 ：右侧表达式形式 ex:select s.Name,s.ID from siteitem s,student a where s.ID=a.SiteItemID 以siteitem整体查询结果集为左表 student为右表</param>
        /// <returns>将两个DataTable的内容连接到一起的新DataTable</returns>
        public static DataTable Merge(DataTable First, DataTable Second, Dictionary<string, string> dicRelationsColumns)
        {
            // Keys name columns of First and values name columns of Second; the pairs are matched
            // in the dictionary's enumeration order.
            int intRelationColumnslen = dicRelationsColumns.Count;
            DataColumn[] FirstColumns = new DataColumn[intRelationColumnslen];
            DataColumn[] SecondColumns = new DataColumn[intRelationColumnslen];

            int j = 0;
            foreach (string key in dicRelationsColumns.Keys)
            {
                // These DataColumn objects are detached and carry only a name; Join looks up the
                // real columns by that name, ignoring case.
                FirstColumns[j] = new DataColumn(key);
                SecondColumns[j] = new DataColumn(dicRelationsColumns[key]);
                j++;
            }
            return Join(First, Second, FirstColumns, SecondColumns);
        }

        /// <summary>
        /// 合并两个DataTable
        /// </summary>
        /// <param name="First">DataTable,它的列集合 DisplayOrder属性值小的 列名在前面</param>
        /// <param name="Second">DataTable,它的列集合 DisplayOrder属性值大的 列名在后边</param>
        /// <param name="FirstColumns">合并条件的列，对应两个表的列数量相同</param>
        /// <param name="SecondColumns">合并条件的列，对应两个表的列数量相同</param>
        /// <returns>将两个DataTable的内容连接到一起的新DataTable</returns>
        public static DataTable Merge(DataTable First, DataTable Second, DataColumn[] FirstColumns, DataColumn[] SecondColumns)
        {
            // Both arrays must have the same length, and paired columns must have the same data
            // type, or building the DataRelation in Join throws.
            return Join(First, Second, FirstColumns, SecondColumns);
        }

        /// <summary>
        /// 合并两个DataTable
        /// </summary>
        /// <param name="First">DataTable,它的列集合 DisplayOrder属性值小的 列名在前面</param>
        /// <param name="Second">DataTable,它的列集合 DisplayOrder属性值大的 列名在后边</param>
        /// <param name="FirstColumn">合并条件的列，对应两个表的列数量相同</param>
        /// <param name="SecondColumn">合并条件的列，对应两个表的列数量相同</param>
        /// <returns>将两个DataTable的内容连接到一起的新DataTable</returns>
        public static DataTable Merge(DataTable First, DataTable Second, DataColumn FirstColumn, DataColumn SecondColumn)
        {
            DataTable FirstTable = First;
            DataTable SecondTable = Second;
            // Single-column form: the passed columns serve only for their names, which are matched
            // case-insensitively against the tables.
            DataColumn[] FirstColumns = new DataColumn[] { FirstColumn };
            DataColumn[] SecondColumns = new DataColumn[] { SecondColumn };
            return Join(FirstTable, SecondTable, FirstColumns, SecondColumns);
        }

        /// <summary>
        /// 合并两个DataTable
        /// </summary>
        /// <param name="First">DataTable,它的列集合 DisplayOrder属性值小的 列名在前面</param>
        /// <param name="Second">DataTable,它的列集合 DisplayOrder属性值大的 列名在后边</param>
        /// <param name="FirstColumnName">合并条件的列，对应两个表的列数量相同</param>
        /// <param name="SecondColumnName">合并条件的列，对应两个表的列数量相同</param>
        /// <returns>将两个DataTable的内容连接到一起的新DataTable</returns>
        public static DataTable Merge(DataTable First, DataTable Second, string FirstColumnName, string SecondColumnName)
        {
            DataTable FirstTable = First;
            DataTable SecondTable = Second;
            // Columns[name] gives null for a name the table lacks, so both names must exist in
            // their tables.
            DataColumn[] FirstColumns = new DataColumn[] { First.Columns[FirstColumnName] };
            DataColumn[] SecondColumns = new DataColumn[] { Second.Columns[SecondColumnName] };
            return Join(FirstTable, SecondTable, FirstColumns, SecondColumns);
        }

        /// <summary>
        /// Inner join built on a DataRelation created without constraints. Duplicate key values are
        /// allowed on both sides, and each matching pair of rows gives one result row, with First's
        /// columns before Second's.
        /// </summary>
        private static DataTable Join(DataTable First, DataTable Second, DataColumn[] FirstColumns, DataColumn[] SecondColumns)
        {
            //创建一个新的表
            DataTable NewTable = new DataTable("Join");

            //DataSet
            using (DataSet dat = new DataSet())
            {
                //防止dataset 的子表名称与table名称相同,为了防止出现，重复的情况变换两表名称
                // Only the copies placed in the DataSet are renamed; the caller's tables keep
                // their names.
                DataTable firstCopy = First.Copy();
                firstCopy.TableName = "First";
                DataTable secondCopy = Second.Copy();
                secondCopy.TableName = "Second";
                //将两个表加入到DataSet
                dat.Tables.AddRange(new DataTable[] { firstCopy, secondCopy });
                //处理完成的参数集合(主要是用来处理列名大小写的问题)
                Dictionary<string, string> FirstpParms = new Dictionary<string, string>();
                // Maps each lower-cased name to the real name so join columns can be given in any
                // case; two columns in one table that differ only in case make Add throw an
                // ArgumentException.
                foreach (DataColumn column in First.Columns)
                {
                    FirstpParms.Add(column.ColumnName.ToLower(), column.ColumnName);
                }
                Dictionary<string, string> SecondpParms = new Dictionary<string, string>();
                foreach (DataColumn column in Second.Columns)
                {
                    SecondpParms.Add(column.ColumnName.ToLower(), column.ColumnName);
                }

                DataColumn[] columns = new DataColumn[FirstColumns.Length];
                for (int i = 0; i < columns.Length; i++)
                {
                    if (FirstpParms.ContainsKey(FirstColumns[i].ColumnName.ToLower()))
                    {
                        // The passed DataColumn object is renamed to the table's exact casing, and
                        // that name is then used to find the column in the copy.
                        FirstColumns[i].ColumnName = FirstpParms[FirstColumns[i].ColumnName.ToLower()];
                        columns[i] = dat.Tables[0].Columns[FirstColumns[i].ColumnName];
                    }
                    else
                    { throw new Exception("列" + FirstColumns[i].ColumnName + ",不存在!"); }
                }

                DataColumn[] columns1 = new DataColumn[SecondColumns.Length];
                for (int i = 0; i < columns1.Length; i++)
                {
                    if (SecondpParms.ContainsKey(SecondColumns[i].ColumnName.ToLower()))
                    {
                        SecondColumns[i].ColumnName = SecondpParms[SecondColumns[i].ColumnName.ToLower()];
                        columns1[i] = dat.Tables[1].Columns[SecondColumns[i].ColumnName];
                    }
                    else
                    { throw new Exception("列" + SecondColumns[i].ColumnName + ",不存在!"); }
                }


                //创建DataRelation
                DataRelation relation = new DataRelation(string.Empty, columns, columns1, false);
                //将DataRelation加入到DataSet的关系集合中
                dat.Relations.Add(relation);

                //创建新表的列
                for (int i = 0; i < First.Columns.Count; i++)
                {
                    // The result schema starts with every First column in order, matching the
                    // first half of each loaded item array.
                    NewTable.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }
                //第二个dataTable中有id的列 这列要去掉
                ArrayList ReMoveColumnsName = new ArrayList();
                for (int i = 0; i < Second.Columns.Count; i++)
                {
                    // Contains ignores case, so Second's "id" clashes with First's "ID". A
                    // clashing column is added with a _RepeatColumn suffix so the item arrays
                    // still line up, and is dropped at the end. For example, First(ID, Name) and
                    // Second(ID, Score) give ID, Name, ID_RepeatColumn, Score, and finally ID,
                    // Name, Score.
                    if (!NewTable.Columns.Contains(Second.Columns[i].ColumnName))
                    {
                        NewTable.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);

                    }
                    else
                    {
                        NewTable.Columns.Add(Second.Columns[i].ColumnName + "_RepeatColumn", Second.Columns[i].DataType);
                        ReMoveColumnsName.Add(Second.Columns[i].ColumnName + "_RepeatColumn");
                    }
                }
                //开始添加数据
                NewTable.BeginLoadData();
                //从dataSet中的第一个表开始添加数据（为了提高效率，根据行数让DataSet的第一个表总指向行书较少的表*取得时候转换一下在判断DataRelation中的关系）
                DataTable firstdt = new DataTable();
                // Whichever copy has fewer rows drives the loop; with 1000 rows in First and 10 in
                // Second, only the 10 Second rows are walked. On a tie, First drives the loop.
                if (dat.Tables[0].Rows.Count > dat.Tables[1].Rows.Count)
                {
                    firstdt = dat.Tables[1];
                }
                else
                {
                    firstdt = dat.Tables[0];
                }
                // When Second drives the loop, its rows are children in the relation, so matches
                // are found with GetParentRows instead of GetChildRows.
                bool firstIsSecond = (firstdt == dat.Tables[1]);
                foreach (DataRow row in firstdt.Rows)
                {
                    DataRow[] rows = firstIsSecond ? row.GetParentRows(relation) : row.GetChildRows(relation);
                    // Rows without a partner are skipped, which is what makes the result an inner
                    // join.
                    if (rows != null && rows.Length > 0)
                    {
                        foreach (DataRow row1 in rows)
                        {
                            // First's values always go first, whichever table drives the loop, to
                            // match NewTable's column order.
                            object[] firstRowItemArray = firstIsSecond ? row1.ItemArray : row.ItemArray;
                            object[] secondRowItemArray = firstIsSecond ? row.ItemArray : row1.ItemArray;
                            object[] objNewItemArray = new object[firstRowItemArray.Length + secondRowItemArray.Length];
                            Array.Copy(firstRowItemArray, 0, objNewItemArray, 0, firstRowItemArray.Length);
                            Array.Copy(secondRowItemArray, 0, objNewItemArray, firstRowItemArray.Length, secondRowItemArray.Length);
                            // NewTable has no primary key, so LoadDataRow always adds a new row,
                            // and passing true marks it unchanged.
                            NewTable.LoadDataRow(objNewItemArray, true);
                        }
                    }
                }

                foreach (var CoumnName in ReMoveColumnsName)
                {
                    // Removing a repeat column drops Second's copy of that value and keeps
                    // First's.
                    NewTable.Columns.Remove(CoumnName.ToString());
                }
            }
            // NewTable was never added to the DataSet, so it stays usable after the DataSet is
            // disposed.
            return NewTable;
        }


        /// <summary>
        /// Copies both tables into a fresh DataSet under the given names, so the DataSet overload
        /// can join them without touching the originals. The two names must differ, or adding the
        /// second table throws.
        /// </summary>
        public static DataSet leftJoin(DataTable First, DataTable Second, string primaryTableName, string foreignTableName, string primaryTableColumn, string foreignTableColumn, string[] AddColumns)
        {

            DataSet MyDataSet = new DataSet();
            DataTable firstTable = First.Copy();
            firstTable.TableName = primaryTableName;

            DataTable secondTable = Second.Copy();
            secondTable.TableName = foreignTableName;
            MyDataSet.Tables.Add(firstTable);
            MyDataSet.Tables.Add(secondTable);

            return leftJoin(MyDataSet, primaryTableName, foreignTableName, primaryTableColumn, foreignTableColumn, AddColumns);

        }

        /// <summary>
        /// 主从表关系T主键为1 从表2主键主表-->*从表
        /// </summary>
        /// <param name="ds">包含主表和从表的数据集</param>
        /// <param name="primaryTableName">数据集中主表名称</param>
        /// <param name="foreignTableName">数据集中从表名称</param>
        /// <param name="primaryTableColumn">主表关联字段</param>
        /// <param name="foreignTableColumn">子表关联字段</param>
        /// <param name="AddColumns">要合并的字段集合</param>
        /// <returns></returns>
        public static DataSet leftJoin(DataSet ds, string primaryTableName, string foreignTableName, string primaryTableColumn, string foreignTableColumn, string[] AddColumns)
        {

            #region  初始化变量
            // Lower-cased name maps make the key and added column names case-insensitive, as in
            // Join.
            Dictionary<string, string> primaryTableColumnParms = new Dictionary<string, string>();
            foreach (DataColumn column in ds.Tables[primaryTableName].Columns)
            {
                primaryTableColumnParms.Add(column.ColumnName.ToLower(), column.ColumnName);
            }
            Dictionary<string, string> foreignTableColumnParms = new Dictionary<string, string>();
            foreach (DataColumn column in ds.Tables[foreignTableName].Columns)
            {
                foreignTableColumnParms.Add(column.ColumnName.ToLower(), column.ColumnName);
            }
            #endregion

            #region 注意大小写
            for (int i = 0; i <= AddColumns.Length - 1; i++)
            {
                // Each AddColumns entry is rewritten in the caller's array to the foreign table's
                // exact casing; an unknown name throws.
                if (foreignTableColumnParms.ContainsKey(AddColumns[i].ToLower()))
                    AddColumns[i] = foreignTableColumnParms[AddColumns[i].ToLower()];
                else
                    throw new Exception("列" + AddColumns[i] + ",不存在!");
            }
            if (ds.Tables.Contains(primaryTableName) == false || ds.Tables.Contains(foreignTableName) == false) throw new Exception("主表或者子表不存在在大小写注意!");
            if (primaryTableColumnParms.ContainsKey(primaryTableColumn.ToLower()) == false || foreignTableColumnParms.ContainsKey(foreignTableColumn.ToLower()) == false) throw new Exception("主表或者子表的关联字段不存在大小写注意!");
            if (AddColumns == null || AddColumns.Length <= 0) throw new Exception("向主表组合的字段不存在!");
            #endregion
            primaryTableColumn = primaryTableColumnParms[primaryTableColumn.ToLower()];
            foreignTableColumn = foreignTableColumnParms[foreignTableColumn.ToLower()];
            // The relation name is both table names joined together; one left from an earlier
            // call on the same DataSet is replaced.
            if (ds.Relations.Contains(primaryTableName + foreignTableName))
                ds.Relations.Remove(primaryTableName + foreignTableName);
            // The relation is created without constraints, so the primary column needn't be unique
            // and the foreign column may hold values that don't appear in the primary table.
            ds.Relations.Add(primaryTableName + foreignTableName, ds.Tables[primaryTableName].Columns[primaryTableColumn], ds.Tables[foreignTableName].Columns[foreignTableColumn], false);
            // Clone copies the primary schema without rows; the primary key is cleared because one
            // primary row can appear once per child.
            DataTable reslutDt = ds.Tables[primaryTableName].Clone();
            reslutDt.PrimaryKey = null;

            foreach (string columnName in AddColumns)
            {
                // Added columns take the foreign column's type; a name already present in the
                // primary table makes Add throw.
                reslutDt.Columns.Add(columnName, ds.Tables[foreignTableName].Columns[columnName].DataType);
            }
            // A primary row with children gives one row per child, and a row without children
            // gives a single row whose added columns stay DBNull. For example, ID 1 with two
            // children and ID 2 with none give three rows.
            foreach (DataRow primaryTableRow in ds.Relations[primaryTableName + foreignTableName].ParentTable.Rows)
            {
                DataRow[] childrows = primaryTableRow.GetChildRows(ds.Relations[primaryTableName + foreignTableName]);
                if (childrows != null && childrows.Length > 0)
                {
                    foreach (DataRow foreignRow in childrows)
                    {
                        DataRow newRow = reslutDt.NewRow();

                        foreach (DataColumn column in ds.Tables[primaryTableName].Columns)
                        {//将主表的字段赋给新表
                            newRow[column.ColumnName] = primaryTableRow[column.ColumnName];
                        }

                        foreach (string columnName in AddColumns)
                        {//将从表的字段赋给新表
                            newRow[columnName] = foreignRow[columnName];
                        }
                        reslutDt.Rows.Add(newRow);
                    }
                }
                else
                {
                    DataRow newRow = reslutDt.NewRow();

                    foreach (DataColumn column in ds.Tables[primaryTableName].Columns)
                    {//将主表的字段赋给新表
                        newRow[column.ColumnName] = primaryTableRow[column.ColumnName];
                    }

                    reslutDt.Rows.Add(newRow);
                }
            }

            // The result is wrapped in a new DataSet, while the relation stays in the DataSet that
            // was passed in.
            return new DataSet() { Tables = { reslutDt } };
        }

        /// <summary>
        /// 对DataTable进行分页查询
        /// </summary>
        /// <param name="Dt"></param>
        /// <param name="IntFrom"></param>
        /// <param name="IntEnd"></param>
        /// <returns></returns>
        public static DataSet GetNPage(DataTable Dt, int IntFrom, int IntEnd)
        {
            if (Dt == null) return null;
            // Picks the first unused name in the series RowNumber0, RowNumber1 and so on, so the
            // helper column can't clash with an existing one.
            int i = 0;
            string strColumnName = "";
            do
            {
                strColumnName = "RowNumber" + i++;
            }
            while (Dt.Columns.Contains(strColumnName));
            DataTable dtCountPaged = Dt.Copy();
            DataColumn dcCountPaged = new DataColumn();
            dcCountPaged.DataType = typeof(System.Int32);
            dcCountPaged.ColumnName = strColumnName;
            dcCountPaged.AutoIncrement = true;
            dcCountPaged.AutoIncrementSeed = 1;
            dcCountPaged.AutoIncrementStep = 1;
            dtCountPaged.Columns.Add(dcCountPaged);
            // Numbering restarts at 1 in the current row order, overwriting any auto-increment
            // values, so IntFrom and IntEnd are 1-based and inclusive: with 25 rows, 11 and 20
            // select rows 11 to 20.
            i = 1;
            foreach (DataRow drSrc in dtCountPaged.Rows)
            {
                drSrc[strColumnName] = i++;
            }
            DataView dv = new DataView(dtCountPaged);
            // An IntFrom above IntEnd, or beyond the row count, gives an empty table rather than
            // null.
            dv.RowFilter = strColumnName + ">=" + IntFrom.ToString() + " and " + strColumnName + " <=" + IntEnd.ToString();
            DataSet ds = new DataSet();
            dtCountPaged = dv.ToTable();
            // The helper column is removed so the page keeps the original schema; Dt itself is
            // never changed.
            dtCountPaged.Columns.Remove(strColumnName);
            ds.Tables.Add(dtCountPaged);
            return ds;
        }

    }
}
