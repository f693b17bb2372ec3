/*
 * Joins two DataTables on key columns and returns a page of a table by row position. The Merge
 * overloads turn their key arguments into DataColumn arrays and hand them to Join. Join copies
 * both tables into a private DataSet, resolves key names without regard to case, and links the
 * copies with a DataRelation that creates no constraints. It then emits one row for each matching
 * pair of rows, an inner join. The leftJoin pair works the same way but keeps every primary row
 * and brings over only the named AddColumns. GetNPage numbers a copy's rows from 1 and keeps those
 * in an inclusive range.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;

namespace ZentaTix.Utility
{
    public class MergeDataTable
    {
        /// <summary>
        /// Keys name First's columns and values name Second's columns. For example, {"id":"ID"}
        /// joins on First.id = Second.ID. The new DataColumns only carry names, which Join then
        /// matches against the real columns.
        /// </summary>
        public static DataTable Merge(DataTable First, DataTable Second, Dictionary<string, string> dicRelationsColumns)
        {
            int length = dicRelationsColumns.Count;
            DataColumn[] FirstColumns = new DataColumn[length];
            DataColumn[] SecondColumns = new DataColumn[length];

            int count = 0;
            foreach (var item in dicRelationsColumns.Keys)
            {
                FirstColumns[count] = new DataColumn(item);
                SecondColumns[count] = new DataColumn(dicRelationsColumns[item]);
                count++;
            }

            return Join(First, Second, FirstColumns, SecondColumns);

        }
        /// <summary>
        /// Join overwrites each passed column's ColumnName with the exact case it has in its table,
        /// so the caller's DataColumn objects are changed.
        /// </summary>
        public static DataTable Merge(DataTable First, DataTable Second, DataColumn[] FirstColumns, DataColumn[] SecondColumns)
        {
            return Join(First, Second, FirstColumns, SecondColumns);
        }
        public static DataTable Merge(DataTable First, DataTable Second, DataColumn FirstColumn, DataColumn SecondColumn)
        {
            return Join(First, Second, new DataColumn[] { FirstColumn }, new DataColumn[] { SecondColumn });
        }
        public static DataTable Merge(DataTable First, DataTable Second, string FirstColumnName, string SecondColumnName)
        {
            // The Columns indexer returns null for an unknown name, which makes Join fail with
            // NullReferenceException instead of its own "not found" exception.
            return Join(First, Second, new DataColumn[] { First.Columns[FirstColumnName] }, new DataColumn[] { Second.Columns[SecondColumnName] });
        }


        private static DataTable Join(DataTable First, DataTable Second, DataColumn[] FirstColumns, DataColumn[] SecondColumns)
        {
            //创建一个表格,准备保存合并后的结果
            DataTable table = new DataTable("Join");
            using (DataSet ds = new DataSet())
            {
                // Only the copies placed in the DataSet are renamed; the caller's tables keep their names.
                DataTable firstCopy = First.Copy();
                firstCopy.TableName = "First";
                DataTable secondCopy = Second.Copy();
                secondCopy.TableName = "Second";
                //构建两个DataTable的复制添加到DataSet中去
                ds.Tables.AddRange(new DataTable[] { firstCopy, secondCopy });
                //创建一个 dic 首先其内存储 第一个表内所有列名
                Dictionary<string, string> firstdic = new Dictionary<string, string>();
                DataColumn dcColumn;
                //目的：防止两个表的连接字段的大小写问题
                foreach (var item in First.Columns)
                {
                    dcColumn = (DataColumn)item;
                    firstdic.Add(dcColumn.ColumnName.ToLower(), dcColumn.ColumnName);
                }

                //同上，再反射出表，二个表的所有字段名
                Dictionary<string, string> Seconddic = new Dictionary<string, string>();
                foreach (var item in Second.Columns)
                {
                    dcColumn = (DataColumn)item;
                    Seconddic.Add(dcColumn.ColumnName.ToLower(), dcColumn.ColumnName);
                }


                //最后将两个表关联的字段的大小写组织并赋给列FirstColumns和SecondColumns
                DataColumn[] ParentColumns = new DataColumn[FirstColumns.Length];
                for (int i = 0; i < ParentColumns.Length; i++)
                {
                    // An unknown key name throws, and a known one is replaced by the matching
                    // column of the DataSet copy.
                    if (firstdic.ContainsKey(FirstColumns[i].ColumnName.ToLower()))
                    {
                        FirstColumns[i].ColumnName = firstdic[FirstColumns[i].ColumnName.ToLower()];
                        ParentColumns[i] = ds.Tables[0].Columns[FirstColumns[i].ColumnName];
                    }
                    else
                    {
                        throw new Exception("列" + FirstColumns[i].ColumnName + ",不存在!");
                    }
                }


                DataColumn[] ChildColumns = new DataColumn[SecondColumns.Length];
                for (int i = 0; i < ChildColumns.Length; i++)
                {
                    if (Seconddic.ContainsKey(SecondColumns[i].ColumnName.ToLower()))
                    {
                        SecondColumns[i].ColumnName = Seconddic[SecondColumns[i].ColumnName.ToLower()];
                        ChildColumns[i] = ds.Tables[1].Columns[SecondColumns[i].ColumnName];
                    }
                    else
                    {
                        throw new Exception("列" + SecondColumns[i].ColumnName + ",不存在!");
                    }
                }

                //用子表和父表的关联字段建立 表间关系
                DataRelation r = new DataRelation(string.Empty, ParentColumns, ChildColumns, false);
                ds.Relations.Add(r);
                //构造新表table的结构与First保持一致
                for (int i = 0; i < First.Columns.Count; i++)
                {
                    table.Columns.Add(First.Columns[i].ColumnName, First.Columns[i].DataType);
                }

                //构造Second中独有的列，并将Second中和First中列名相同的列重命名后放入一个集合。
                ArrayList repeatColumnList = new ArrayList();
                // A Second column whose name First already has is added as name_RepeatColumn. For
                // First(ID, Name) and Second(ID, Score) this gives ID, Name, ID_RepeatColumn,
                // Score.
                for (int i = 0; i < Second.Columns.Count; i++)
                {
                    if (!table.Columns.Contains(Second.Columns[i].ColumnName))
                        table.Columns.Add(Second.Columns[i].ColumnName, Second.Columns[i].DataType);
                    else
                    {
                        table.Columns.Add(Second.Columns[i].ColumnName + "_RepeatColumn", Second.Columns[i].DataType);
                        repeatColumnList.Add(Second.Columns[i].ColumnName + "_RepeatColumn");
                    }
                }
                table.BeginLoadData();
                //从父表中循环数据
                DataTable dtBase = ds.Tables[0];

                // Parent rows with no matching child rows add nothing to the result.
                foreach (DataRow parentrow in dtBase.Rows)
                {
                    //从子表中获得与当前父表对应的记录
                    DataRow[] childrows = parentrow.GetChildRows(r);
                    if (childrows != null && childrows.Length > 0)
                    {
                        //提取父表中数据
                        object[] parentarray = parentrow.ItemArray;
                        foreach (DataRow childrow in childrows)
                        {
                            //提取子表中对应数据
                            object[] childarray = childrow.ItemArray;
                            object[] objArr = new object[parentarray.Length + childarray.Length];
                            Array.Copy(parentarray, 0, objArr, 0, parentarray.Length);
                            Array.Copy(childarray, 0, objArr, parentarray.Length, childarray.Length);
                            // With no primary key on table, each LoadDataRow call appends a new
                            // row, so a parent row with three matches yields three rows.
                            table.LoadDataRow(objArr, true);
                        }
                    }
                }

                // Drops the renamed duplicates, so the earlier example ends as ID, Name, Score
                // with ID taken from First.
                foreach (var item in repeatColumnList)
                {
                    table.Columns.Remove(item.ToString());
                }
            }
            return table;
        }


        /// <summary>
        /// Both copies go into one DataSet, so the two names must differ.
        /// </summary>
        public static DataSet leftJoin(DataTable First, DataTable Second, string primaryTableName, string foreignTableName, string primaryTableColumn, string foreignTableColumn, string[] AddColumns)
        {
            DataSet ds = new DataSet();
            DataTable primaryTable = First.Copy();
            primaryTable.TableName = primaryTableName;
            DataTable foreignTable = Second.Copy();
            foreignTable.TableName = foreignTableName;
            ds.Tables.Add(primaryTable);
            ds.Tables.Add(foreignTable);
            return leftJoin(ds, primaryTableName, foreignTableName, primaryTableColumn, foreignTableColumn, AddColumns);
        }
        public static DataSet leftJoin(DataSet ds, string primaryTableName, string foreignTableName, string primaryTableColumn, string foreignTableColumn, string[] AddColumns)
        {
            Dictionary<string, string> primarydic = new Dictionary<string, string>();
            //目的：防止两个表的连接字段的大小写问题
            DataColumn dcColumn;
            foreach (var item in ds.Tables[primaryTableName].Columns)
            {
                dcColumn = (DataColumn)item;
                primarydic.Add(dcColumn.ColumnName.ToLower(), dcColumn.ColumnName);
            }

            //同上，再反射出表，二个表的所有字段名
            Dictionary<string, string> foreigndic = new Dictionary<string, string>();
            foreach (var item in ds.Tables[foreignTableName].Columns)
            {
                dcColumn = (DataColumn)item;
                foreigndic.Add(dcColumn.ColumnName.ToLower(), dcColumn.ColumnName);
            }

            #region 检测合并字段大小写问题
            // Each name in AddColumns is rewritten in place to the foreign table's exact case,
            // which changes the caller's array; an unknown name throws.
            for (int i = 0; i <= AddColumns.Length - 1; i++)
            {
                if (foreigndic.ContainsKey(AddColumns[i].ToLower()))
                    AddColumns[i] = foreigndic[AddColumns[i].ToLower()];
                else
                    throw new Exception("列" + AddColumns[i] + ",不存在!");
            }
            //判断param是否为空(需验证输入参数)
            if (!ds.Tables.Contains(primaryTableName) || !ds.Tables.Contains(foreignTableName))
                throw new Exception("主表或者子表不存在在大小写注意!");
            //如果关联字段不存在，则抛出异常
            if (!primarydic.ContainsKey(primaryTableColumn.ToLower()) || !foreigndic.ContainsKey(foreignTableColumn.ToLower()))
                throw new Exception("主表或者子表的关联字段不存在大小写注意!");
            //如果字段为空则抛出异常
            if (AddColumns == null || AddColumns.Length <= 0)
                throw new Exception("向主表组合的字段不存在!");

            #endregion
            primaryTableColumn = primarydic[primaryTableColumn.ToLower()];
            foreignTableColumn = foreigndic[foreignTableColumn.ToLower()];

            //用主表和子表的关联字段建立表间关系
            if (ds.Relations.Contains(primaryTableName + foreignTableName))
                ds.Relations.Remove(primaryTableName + foreignTableName);
            ds.Relations.Add(primaryTableName + foreignTableName, ds.Tables[primaryTableName].Columns[primaryTableColumn], ds.Tables[foreignTableName].Columns[foreignTableColumn], false);

            //构造新表table的结构与primaryTable保持一致
            DataTable primaryDataTable = ds.Tables[primaryTableName].Clone();
            primaryDataTable.PrimaryKey = null;
            //添加需要从子表合并过来的列
            foreach (var item in AddColumns)
            {
                string column = item;
                // A name that the primary table already has makes Columns.Add throw
                // DuplicateNameException.
                primaryDataTable.Columns.Add(column, ds.Tables[foreignTableName].Columns[column].DataType);
            }

            // Here childRow is a primary-table row and parentRows are its matching foreign rows.
            // If primary keys are 1 and 2 and foreign key 1 appears twice, the result has two rows
            // for 1 and one row for 2.
            foreach (DataRow childRow in ds.Relations[primaryTableName + foreignTableName].ParentTable.Rows)
            {
                DataRow[] parentRows = childRow.GetChildRows(ds.Relations[primaryTableName + foreignTableName]);
                if (parentRows != null && parentRows.Length > 0)
                {
                    foreach (DataRow parentRow in parentRows)
                    {
                        DataRow mergeRow = primaryDataTable.NewRow();

                        foreach (var item in ds.Tables[primaryTableName].Columns)
                        {
                            DataColumn column = (DataColumn)item;
                            mergeRow[column.ColumnName] = childRow[column.ColumnName];
                        }
                        foreach (var item in AddColumns)
                        {
                            var column = item;
                            mergeRow[column] = parentRow[column];
                        }
                        primaryDataTable.Rows.Add(mergeRow);
                    }
                }
                else
                {
                    // A primary row with no match is kept once, with its added columns left
                    // DBNull.
                    DataRow mergeRow = primaryDataTable.NewRow();

                    foreach (var item in ds.Tables[primaryTableName].Columns)
                    {
                        DataColumn column = (DataColumn)item;
                        mergeRow[column.ColumnName] = childRow[column.ColumnName];
                    }
                    primaryDataTable.Rows.Add(mergeRow);
                }
            }
            // The result is returned in a new DataSet that holds only the joined table.
            DataSet returnDS = new DataSet();
            returnDS.Tables.Add(primaryDataTable);
            return returnDS;
        }


        /// <summary>
        /// 分页动态
        /// </summary>
        /// <param name="Dt"></param>
        /// <param name="IntFrom"></param>
        /// <param name="IntEnd"></param>
        /// <returns></returns>
        public static DataSet GetNPage(DataTable Dt, int IntFrom, int IntEnd)
        {
            // Returns the rows whose 1-based position lies in IntFrom..IntEnd inclusive, as the
            // only table of a new DataSet; a null table gives null.
            if (Dt == null)
            {
                return null;
            }

            int count = 0;
            string strCol = "";
            // Picks the first free name in the series RowNumber0, RowNumber1 and so on. If
            // RowNumber0 already exists, RowNumber1 is used.
            do
            {
                strCol = "RowNumber" + (count++).ToString();
            }
            while (Dt.Columns.Contains(strCol));
            DataTable dt = Dt.Copy();
            //在表中添加自增长列
            DataColumn idCol = new DataColumn();
            idCol.DataType = typeof(Int32);
            idCol.ColumnName = strCol;
            idCol.AutoIncrement = true;
            idCol.AutoIncrementSeed = 1;
            idCol.AutoIncrementStep = 1;
            dt.Columns.Add(idCol);
            //给自增长列赋值，否则为NULL
            count = 1;
            foreach (DataRow nrow in dt.Rows)
            {
                // Rows are numbered 1..n in their current order.
                nrow[strCol] = count++;
            }

            //获取分页数据
            DataView dv = new DataView(dt);
            // For 10 rows with IntFrom 3 and IntEnd 5, rows 3, 4 and 5 are kept. When IntFrom is
            // greater than IntEnd the table comes back empty but keeps its columns.
            dv.RowFilter = strCol + ">=" + IntFrom.ToString() + " and " + strCol + " <=" + IntEnd.ToString();
            DataSet ds = new DataSet();
            dt = dv.ToTable();
            // The helper column is removed, so the page has the same columns as the input.
            dt.Columns.Remove(strCol);
            ds.Tables.Add(dt);
            return ds;
        }
    }
}
