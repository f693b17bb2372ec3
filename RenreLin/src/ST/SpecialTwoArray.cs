/*
 * Converts the report table produced by SpecialFunction into a two-dimensional object array with
 * header rows on top. Columns are reordered, those flagged by ValidateColumns are dropped, and the
 * remaining columns fix the array width. The header layout depends on static state in
 * SpecialStaticData: with bands, row 0 holds band names and row 1 captions; otherwise row 0 holds
 * captions. As a side effect the method refills SpecialStaticData.dateTimeRow, and it calls
 * SpecialSendMessage.SendMessage before returning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace RenreLin.ST
{
    /// <summary>
    /// BLL层用来获取报表版本返回二维数组
    /// </summary>
    public class SpecialTwoArray
    {
        /// <summary>
        /// Returns null when Run yields no table; otherwise the array has one or two header rows
        /// above the data, e.g. 3 data rows and 4 kept columns give a 5×4 array with bands or 4×4
        /// without.
        /// </summary>
        public static object[,] ReturnTwoArray(params Object[] topicParameters)
        {
            //实例化，运行，获取带列名的数据表
            SpecialFunction entity = new SpecialFunction();
            DataTable dt = entity.Run(topicParameters);
            if (dt != null)
            {
                //数据表重新整理
                dt = entity.ChangeColumnIndex(dt);

                int rowLegth = dt.Rows.Count;
                int colLength = dt.Columns.Count;
                DataTable dt2 = new DataTable();

                List<string> columns = new List<string>();//情况存储不返回的字段
                for (int j = 0; j < colLength; j++)
                {//非法列头
                    // The check runs on the column name and caption joined together; a true result
                    // marks the column for removal, and names are collected first so the Columns
                    // collection is not changed while it is being indexed.
                    if (entity.ValidateColumns(dt.Columns[j].ColumnName + dt.Columns[j].Caption))
                    {
                        columns.Add(dt.Columns[j].ColumnName);
                    }
                }

                // The primary key is cleared first because DataTable refuses to remove a column
                // that belongs to it.
                dt.PrimaryKey = null;
                for (int i = 0; i < columns.Count; i++)
                {
                    dt.Columns.Remove(columns[i]);
                }

                // dt2 is the same table object as dt, not a copy.
                dt2 = dt;
                int colLength2 = dt2.Columns.Count;

                object[,] objArray = null;

                // temp is the row index of the caption header; data rows begin at temp + 1.
                int temp = 0;//用于标记是否增长行
                if (SpecialStaticData.IsBand)//是否含有波段
                {
                    temp = 1;
                    objArray = new object[rowLegth + 2, colLength2];

                    int jj = 0;
                    // Every column advances jj, so band and caption entries stay under their
                    // columns even when a column is not found in tempGridColumn.
                    if (SpecialStaticData.tempGridColumn != null)
                    { 
                        //第一排
                        for (int i = 0; i < dt2.Columns.Count; i++)
                        {
                            bool isHas = false;
                            foreach (TalreRo.SpecialEntity.Entity.GridColumn gc in SpecialStaticData.tempGridColumn)
                            {
                                if (gc.Name == dt2.Columns[i].ColumnName)
                                {
                                    if (!string.IsNullOrEmpty(gc.BandName))
                                    {
                                        objArray[0, jj] = gc.BandName;
                                    }
                                    if (!string.IsNullOrEmpty(gc.Caption))
                                    {
                                        objArray[1, jj] = gc.Caption;
                                    }
                                    jj++;
                                    isHas = true;
                                    break;
                                }
                            }
                            if (!isHas)
                            {
                                jj++;
                            }
                        }
                    }
                    else if (SpecialStaticData.BandCaption.Count != 0)
                    {
                        #region 旧格式处理
                        // Old-format bands: for each column, every BandCaption entry whose list
                        // contains the column name writes its display text from listCaption, or
                        // else the key itself, to row 0, so the last matching entry wins; row 1 is
                        // left for the caption loop below.
                        for (int c = 0; c < colLength2; c++)
                        {
                            //遍历波段字典，匹配名字
                            if (SpecialStaticData.BandCaption.Count > 0)
                            {
                                foreach (KeyValuePair<string, List<string>> kp in SpecialStaticData.BandCaption)
                                {
                                    if (kp.Value.Contains(dt2.Columns[c].ColumnName))
                                    {
                                        if (SpecialStaticData.listCaption.Count > 0 && SpecialStaticData.listCaption.ContainsKey(kp.Key))
                                        {
                                            objArray[0, jj] = SpecialStaticData.listCaption[kp.Key];
                                        }
                                        else
                                        {
                                            objArray[0, jj] = kp.Key;
                                        }
                                    }
                                }
                            }
                            jj++;

                        }
                        #endregion
                    }
                }
                else
                {
                    objArray = new object[rowLegth + 1, colLength2];
                }


                //列头
                int y = 0;
                // dateTimeRow is shared static state, so it is cleared here and rebuilt with the
                // final array column index of each DateTime column.
                SpecialStaticData.dateTimeRow.Clear();
                for (int j = 0; j < colLength2; j++)
                {
                    // Captions already placed from tempGridColumn are kept; only empty caption
                    // cells fall back to the DataTable column caption.
                    if (objArray[temp, y] == null)
                    {
                        objArray[temp, y] = dt2.Columns[j].Caption.ToString();
                    }
                    y++;

                    //日期类型列记录日期格式
                    if (dt2.Columns[j].DataType == typeof(DateTime))
                    {
                        if (!SpecialStaticData.dateTimeRow.ContainsKey(j))
                        {
                            SpecialStaticData.dateTimeRow.Add(j, "yyyy-MM-dd");
                        }
                    }
                }

                //赋值数据行
                for (int i = 0; i < rowLegth; i++)
                {  
                    int x = 0;
                    for (int j = 0; j < colLength2; j++)
                    {
                        if (dt2.Columns[j].DataType == typeof(string))
                        {
                            if (dt2.Columns[j].Caption.Contains("代码"))
                            {
                                // String columns whose caption contains 代码 are written with a
                                // leading apostrophe and without trimming; other strings are
                                // trimmed, and non-string values are stored as the raw cell
                                // object.
                                objArray[i + temp + 1, x] = string.Format("'{0}", dt2.Rows[i][j]);
                            }
                            else
                            {
                                objArray[i + temp + 1, x] = dt2.Rows[i][j].ToString().Trim();
                            }

                        }
                        else
                        {
                            objArray[i + temp + 1, x] = dt2.Rows[i][j];
                        }
                        x++;
                    }
                }

                // The notification is sent only after the array is fully built.
                SpecialSendMessage.SendMessage();

                return objArray;
            }

            return null;
        }
    }
}
