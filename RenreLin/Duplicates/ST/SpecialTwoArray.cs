/*
 * Runs a topic query through SpecialFunction and converts the resulting table into a
 * two-dimensional object array, header rows first. Columns that SpecialFunction flags are dropped.
 * When SpecialStaticData.IsBand is set, a band row is added above the caption row, filled from
 * tempGridColumn or BandCaption. While filling the header, the DateTime columns are recorded in
 * SpecialStaticData.dateTimeRow. Data cells follow one row per record, and SpecialSendMessage then
 * signals completion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TalreRo.SpecialCommon.Tool;
using TalreRo.SpecialEntity.Entity;

namespace RenreLin.ST
{
    /// <summary>
    /// @REMARK(带有条件的二维数组)
    /// 接口客户端的兼容处理方法
    /// </summary>
    public class SpecialTwoArray
    {
        /// <summary>
        /// A null query result returns null at the end, and no completion message is sent in that
        /// case.
        /// </summary>
        public static object[,] ReturnTwoArray(params object[] topicParameters)
        {
            var specialFunction = new SpecialFunction();
            DataTable dt = specialFunction.Run(topicParameters);

            //如果为空原样返回

            if (dt != null)
            {
                //专题字典替换列名称
                dt = specialFunction.ChangeColumnIndex(dt);
                //获取行数
                int totalRow = dt.Rows.Count;
                //获取列数
                int totalColumn = dt.Columns.Count;
                //读取所有数据到薄的datatable中
                DataTable bookEntity = new DataTable();
                //将已读取数据保存到薄中
                List<string> lstRemoveColumnName = new List<string>();
                // The check runs on ColumnName and Caption joined together; names are collected
                // first and removed afterwards, so removal never shifts the indexes this loop
                // walks.
                for (int j = 0; j < totalColumn; j++)
                {
                    if (specialFunction.ValidateColumns(dt.Columns[j].ColumnName + dt.Columns[j].Caption))
                    {
                        lstRemoveColumnName.Add(dt.Columns[j].ColumnName);
                    }
                }
                // The primary key is cleared first because a column that is part of the primary
                // key cannot be removed from the table.
                dt.PrimaryKey = null;

                for (int i = 0; i < lstRemoveColumnName.Count; i++)
                {
                    dt.Columns.Remove(lstRemoveColumnName[i]);
                }

                bookEntity = dt;

                // The column count is taken again after removal; everything below sizes and
                // indexes by this reduced count.
                totalColumn = bookEntity.Columns.Count;

                object[,] returnValue = null;
                int insertRow = 0;

                // With bands there are two header rows (row 0 bands, row 1 captions) and data
                // starts at row 2; without them the captions are row 0 and data starts at row 1.
                // Example: 3 records and 4 columns give a 5 x 4 array with bands, or 4 x 4
                // without.
                if (SpecialStaticData.IsBand)
                {
                    insertRow = 1;
                    returnValue = new object[totalRow + 2, totalColumn];
                    int iBandIndex = 0;
                    // iBandIndex advances once per column whether or not a GridColumn matched, so
                    // it stays equal to the column index b.
                    if (SpecialStaticData.tempGridColumn != null)
                    {
                        for (int b = 0; b < bookEntity.Columns.Count; b++)
                        {
                            bool blnCon = false;
                            foreach (GridColumn col in SpecialStaticData.tempGridColumn)
                            {
                                if (col.Name == bookEntity.Columns[b].ColumnName)
                                {
                                    // Empty BandName or Caption leaves the cell null, and the
                                    // caption loop below then fills row 1 from the table.
                                    if (!string.IsNullOrEmpty(col.BandName))
                                    {
                                        returnValue[0, iBandIndex] = col.BandName;
                                    }
                                    if (!string.IsNullOrEmpty(col.Caption))
                                    {
                                        returnValue[1, iBandIndex] = col.Caption;
                                    }
                                    iBandIndex++;
                                    blnCon = true;
                                    break;
                                }
                            }
                            if (blnCon)
                            {
                                continue;
                            }
                            iBandIndex++;
                        }
                    }
                    else
                    {
                        if (SpecialStaticData.BandCaption.Count != 0)
                        {
                            for (int b = 0; b < totalColumn; b++)
                            {
                                if (SpecialStaticData.BandCaption.Count > 0)
                                {
                                    // Every BandCaption entry listing the column writes row 0, so
                                    // when a column appears under several keys the last one
                                    // enumerated wins; row 1 is left for the caption loop.
                                    foreach (var item in SpecialStaticData.BandCaption)
                                    {
                                        if (item.Value.Contains(bookEntity.Columns[b].ColumnName))
                                        {
                                            if (SpecialStaticData.listCaption.Count > 0 && SpecialStaticData.listCaption.ContainsKey(item.Key))
                                            {
                                                returnValue[0, iBandIndex] = SpecialStaticData.listCaption[item.Key];
                                            }
                                            else
                                            {
                                                returnValue[0, iBandIndex] = item.Key;
                                            }
                                            
                                        }
                                    }
                                }
                                iBandIndex++;
                            }
                        }
                    }
                }
                else
                {
                    returnValue = new object[totalRow + 1, totalColumn];
                }


                //赋值
                int iColumIndex = 0;
                // Cleared on each call so the map describes only this result's columns.
                SpecialStaticData.dateTimeRow.Clear();
                for (int i = 0; i < totalColumn; i++)
                {
                    // Only cells still null are filled, so captions already taken from GridColumn
                    // are kept.
                    if (returnValue[insertRow, iColumIndex] == null)
                    {
                        returnValue[insertRow, iColumIndex] = bookEntity.Columns[i].Caption;
                    }
                    iColumIndex++;
                    if (bookEntity.Columns[i].DataType == typeof (DateTime) && !SpecialStaticData.dateTimeRow.ContainsKey(i))
                    {
                        // The key is the column index i in the output array.
                        SpecialStaticData.dateTimeRow.Add(i, "yyyy-MM-dd");
                    }
                }

                for (int i = 0; i < totalRow; i++)
                {
                    int jj = 0;
                    // jj advances once per column, so it always equals j; record i lands in array
                    // row i + insertRow + 1.
                    for (int j = 0; j < totalColumn; j++)
                    {
                        if (bookEntity.Columns[j].DataType == typeof (string))
                        {
                            if (bookEntity.Columns[j].Caption.Contains("代码"))
                            {
                                // String columns whose caption contains "代码" get a leading single
                                // quote; other strings are trimmed, and non-string values, DBNull
                                // included, are stored as they are.
                                returnValue[i + insertRow + 1, jj++] = String.Format("'{0}", bookEntity.Rows[i][j]);
                            }
                            else
                            {
                                returnValue[i + insertRow + 1, jj++] = bookEntity.Rows[i][j].ToString().Trim();
                            }
                        }
                        else
                        {
                            returnValue[i + insertRow + 1, jj++] = bookEntity.Rows[i][j];
                        }
                    }
                }
                // The completion message is sent before the array is returned.
                SpecialSendMessage.SendMessage();
                return returnValue;
            }

            return null;
        }
    }
}
