/*
 * Reshapes a topic DataTable for display when SpecialParam.IsHandle is set; otherwise the table is
 * returned unchanged. ReBuildGridView first caches the names of row-group columns from
 * CreateSpecialControl.gridcolumn. From the filters bound to those columns it derives the header
 * values, and GridBusiness.GetGridColumns turns them into SpecialStaticData.tempGridColumn.
 * SpecailCalculateData then pivots rows into columns, optionally as compound growth rate or
 * average. Last, FormatCaptions writes band captions into the static
 * SpecialStaticData.listCaption, so later callers read its results from shared static state and
 * not from the return value.
 */
using System;
using System.Data;
using System.Collections.Generic;
using TalreRo.SpecialEntity.Entity;
using TalreRo.Business;
using TalreRo;
using RenreLin.UI.UserControls;
using GalraNix.Helper;

namespace RenreLin.ST
{
    /// <summary>
    /// 表头需要动态改变的
    /// </summary>
    public class SpecialBandDatatable
    {
        /// <summary>
        /// Passed unchanged to GridBusiness.BuildRowToColumnsTable; this class itself only resets
        /// it to null when there are no group columns.
        /// </summary>
        protected Dictionary<string, string[]> Hashcols;
        /// <summary>
        /// Maps the name of each row-group column to the same name; it is built lazily once per
        /// instance and is null when no column has BlnRowGroup set.
        /// </summary>
        private Dictionary<string, string> _groupColumnKey = null;

        /// <summary>
        /// 对生成的行列转换Datatable格式进行表头格式处理
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataTable ReBuildGridView(SpecialParamObject SpecialParam, DataTable dt)
        {
            if (SpecialParam.IsHandle)
            {
                // The map is built only on the first call, so later changes to
                // CreateSpecialControl.gridcolumn are not picked up once a non-empty map exists.
                if (_groupColumnKey == null)
                {
                    _groupColumnKey = new Dictionary<string, string>();
                    foreach (GridColumn gridColumn in CreateSpecialControl.gridcolumn)
                    {
                        if (gridColumn.BlnRowGroup)
                            _groupColumnKey.Add(gridColumn.Name, gridColumn.Name);
                    }
                    // An empty map is turned back into null, so the next call scans the grid
                    // columns again.
                    if (_groupColumnKey.Count == 0)
                        _groupColumnKey = null;
                }

                #region 筛选框来动态生成列
                //只读取相关产品按代码筛选控件的筛选条件，其他的条件不考虑
                List<FilterMode> modes;
                modes = new List<FilterMode>();
                // Without group columns no filters are selected and tempGridColumn is left as it
                // was; the pivot step below then clears Hashcols.
                if (_groupColumnKey != null && _groupColumnKey.Count > 0)
                {
                    //处理spcecialparm参数中filtermode数据，如果数据实体中有_groupColumnKey中值
                    //则保留相应的filtermode，其他的都认为无效，有些筛选框是双选框，对于双选框要单独处理
                    foreach (FilterMode item in SpecialParam.ListFilterMode)
                    {
                        //如果FilterMode中绑定项是整个关键列中的一个，保留该filtermode，支持单一关键列
                        if (_groupColumnKey.ContainsKey(item.BindParam))
                        {
                            modes.Add(item);
                        }
                        else
                        {
                            //判断复合关键列的情况
                            bool blnExist = false;
                            // Covers maps whose values differ from their keys, such as composite
                            // key columns. With the map built above, key and value are the same
                            // name, so this matches the same filters as ContainsKey.
                            foreach (KeyValuePair<string, string> theColumn in _groupColumnKey)
                            {
                                if (theColumn.Value == item.BindParam)
                                {
                                    blnExist = true;
                                    break;
                                }
                            }
                            if (blnExist)
                                modes.Add(item);
                        }
                    }
                    object value = null;
                    // Exactly two matching filters are read as the two ends of a numeric range,
                    // for example a start and an end year.
                    if (modes.Count == 2)
                    {
                        List<string> lstDesc = new List<string>();
                        // Both values must convert to Int32, otherwise Convert throws and the
                        // exception leaves ReBuildGridView. After the swap, the variable named max
                        // holds the smaller bound.
                        int max = Convert.ToInt32(modes[0].Value);
                        int min = Convert.ToInt32(modes[1].Value);
                        bool blnChange = max > min;
                        if (blnChange)
                        {
                            int temp = min;
                            min = max;
                            max = temp;
                        }

                        // Example: values 2012 and 2010 swap to max=2010 and min=2012, so i runs
                        // from 0 to 2 and the list becomes "2010", "2011", "2012". Equal bounds
                        // give one entry.
                        for (int i = 0; i <= min - max; i++)
                        {
                            lstDesc.Add((max + i).ToString());
                        }

                        // Descending order reverses the list, for example to "2012", "2011",
                        // "2010".
                        if (!SpecialParam.ColumnsAsc)
                        {
                            lstDesc.Reverse();
                        }
                        value = lstDesc.ToArray();
                    }
                    else
                    {
                        // With no match, value stays null; with one match, or with three or more,
                        // only the first FilterMode object is passed on.
                        FilterMode mode = modes.Count > 0 ? modes[0] : null;

                        if (mode != null)
                        {
                            value = mode;
                        }
                    }
                    // The result goes into shared static state, not into this instance.
                    SpecialStaticData.tempGridColumn = GridBusiness.GetGridColumns(value, SpecialParam.GridColumn, _groupColumnKey, SpecialParam.BlnOverCaption, SpecialParam.BlnCompoundAverage,SpecialParam.BlnCompoundGrowthRate, SpecialParam.TogetherName, SpecialParam.TogetherBandCaption, SpecialParam.TogetherInTopOrEnd);
                }
                #endregion

                //2012-02-01为只显示一层列对预计算后的数据动态处理                
                DataTable dtHandle = SpecailCalculateData(SpecialParam.BlnCompoundGrowthRate, SpecialParam.BlnCompoundAverage, dt);                                 
                // Runs after the pivot, so FormatCaptions checks captions against the pivoted
                // column names in dtHandle.
                InitGridView(SpecialParam.GridColumn, SpecialParam.ListFilterMode, dtHandle);
                return dtHandle;
            }
            else return dt;
        }

        /// <summary>
        /// 设置属性
        /// </summary>
        /// <param name="value"></param>
        /// <param name="filters"></param>
        private void InitGridView(GridColumn[] value, List<FilterMode> filters,DataTable dt)
        {
            //处理格式化相关列之内的列，是否合并表头，格式化表头
            List<GridColumn> columns = new List<GridColumn>();
            // Only columns that have a caption or band-caption format set take part in header
            // formatting; others keep their fixed headers.
            for (int i = 0; i < value.Length; i++)
            {
                    if (!string.IsNullOrEmpty(value[i].CaptionFormat) || !String.IsNullOrEmpty(value[i].BandCaptionFormat))
                    {
                        columns.Add(value[i]);
                    }                    
            }
            GridColumn[] band = columns.ToArray();
            //表头格式化，暂时不需要设置动态列相关
            FormatCaptions(band, filters,dt);
        }

        /// <summary>
        /// Does nothing unless SpecialStaticData.IsBand is set. When it is, listCaption is cleared
        /// first, so it holds only captions from this call.
        /// </summary>
        public virtual void FormatCaptions(GridColumn[] columns, List<FilterMode> filterModes,DataTable dt)
        {
            if (SpecialStaticData.IsBand)
            {
                SpecialStaticData.listCaption.Clear();
                Dictionary<string, string> tempBandCaption = new Dictionary<string, string>();
                foreach (GridColumn item in columns)
                {
                        GridColumn theParentColumn = item;
                        foreach (FilterMode mode in filterModes)
                        {
                            // A filter drives a caption only if BlnControlCaption is set and it is
                            // bound either to the column itself or to the column's
                            // BandCaptionFilterName.
                            if (mode.BindParam != null && mode.BlnControlCaption && (mode.BindParam == theParentColumn.Name || (mode.BindParam == theParentColumn.BandCaptionFilterName)))
                            {
                                string filterCaption = GetCaption(mode, theParentColumn.BandCaptionFormat);
                              
                                if (!string.IsNullOrEmpty(filterCaption))
                                {
                                    
                                    for (int i = 0; i< dt.Columns.Count ;i++ )
                                    {
                                        // A prefix match lets columns produced by the pivot count,
                                        // as long as their names begin with the source column
                                        // name; one match is enough, then the scan stops.
                                        if (dt.Columns[i].ColumnName.StartsWith(theParentColumn.Name))
                                        {
                                            // The first caption found for a BandName wins; later
                                            // filters or columns with the same band do not
                                            // overwrite it.
                                            if (!SpecialStaticData.listCaption.ContainsKey(theParentColumn.BandName))
                                            {
                                                SpecialStaticData.listCaption.Add(theParentColumn.BandName, filterCaption);
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                }
                tempBandCaption.Clear();
            }
        }

        /// <summary>
        /// 根据筛选条件的值和配置好的格式，动态生成表头
        /// </summary>
        /// <param name="mode">筛选条件</param>
        /// <param name="_format">格式化表头信息</param>
        /// <returns></returns>
        private string GetCaption(FilterMode mode, string _format)
        {

            string value = null;
            // A DateTime value is formatted directly with the format string as a .NET date
            // pattern, and no token replacement or piping takes place.
            if (mode.Value is DateTime)
            {
                value=((DateTime)mode.Value).ToString(_format);
            }
            else
            {
                // A null format becomes an empty string. mode.Value must not be null here, or
                // ToString throws before the try block.
                value = (_format ?? string.Empty).Replace("FilterValue", mode.Value.ToString());

                // A format with no "|" separator is returned after plain replacement, for example
                // "FilterValue年" with value 2011 gives "2011年".
                string[] arry = value.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                if (arry.Length <= 1) return value;
                else
                {
                    value = null;
                    object assistValue = null;    //用于辅助运算的值
                    foreach (string _setting in arry)
                    {
                        // Each piece must be at least two characters long: the first is the
                        // command letter and the second is skipped as a separator. Substring
                        // throws on a shorter piece, outside the try.
                        string set =_setting.Substring(0, 1);
                        string param =_setting.Substring(2);
                        try
                        {
                            switch (set)
                            {
                                // The first D stores its argument as text. Each later D parses
                                // both sides and adds them, and text that does not parse counts as
                                // 0.
                                case "D":  //D表示加
                                    if (assistValue == null)
                                        assistValue = param;
                                    else
                                    {
                                        int a, b;
                                        int.TryParse(assistValue.ToString(), out a);
                                        int.TryParse(param, out b);
                                        // Example: "D:FilterValue|D:1|S:年" with value 2011 becomes
                                        // "D:2011|D:1|S:年"; the two D steps give 2012 and S
                                        // appends it and "年", so the result is "2012年".
                                        assistValue = a + b;
                                    }
                                    break;
                                // With no pending sum, S replaces everything built so far with its
                                // argument. Command letters other than D and S are ignored.
                                case "S":  //S表示拼接
                                    if (assistValue != null)
                                    {
                                        value += assistValue + param;
                                        assistValue = null;
                                    }
                                    else
                                    {
                                        value = param;
                                    }
                                    break;
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Error(ex);
                        }
                    }
                    // A sum still pending after the last piece is appended to the end.
                    if (assistValue != null)
                        value += assistValue;
                }
            }
            return value;
        }

        /// <summary>
        /// 处理列转行之后的统计数据，复合增长率，平均
        /// </summary>
        /// <param name="dt"></param>
        private DataTable SpecailCalculateData(bool BlnCompoundGrowthRate, bool BlnCompoundAverage, DataTable dt)
        {
            try
            {
                // Pivoting needs group columns; without them the table is returned as given.
                if (_groupColumnKey != null && _groupColumnKey.Count > 0)
                {
                    List<string> lstColumns = new List<string>();       //需要转化为列标题的列。
                    List<string> lstRowKeys = new List<string>();       //行键列。
                    List<string> dataColumns = new List<string>();        //数据列。
                    // A column can land in several lists at once, for example a visible row key is
                    // both a key and a data column.
                    foreach (GridColumn item in CreateSpecialControl.gridcolumn)
                    {
                        if (item.BlnColumnRank) lstColumns.Add(item.Name);
                        if (item.BlnRowKey) lstRowKeys.Add(item.Name);
                        if (item.Visible) dataColumns.Add(item.Name);
                    }
                    // The growth-rate flag takes precedence over the average flag when both are
                    // set. The last argument picks the mode: 1 for growth rate, 2 for average, -1
                    // for a plain pivot.
                    if (BlnCompoundGrowthRate)  //复合增长率
                        dt = GridBusiness.BuildRowToColumnsTable(dt, Hashcols, _groupColumnKey, lstColumns.ToArray(), lstRowKeys.ToArray(), dataColumns, 1);
                    else if (BlnCompoundAverage)   //平均 
                    {
                        dt = GridBusiness.BuildRowToColumnsTable(dt, Hashcols, _groupColumnKey, lstColumns.ToArray(), lstRowKeys.ToArray(), dataColumns, 2);
                    }
                    else//行转列
                        dt = GridBusiness.BuildRowToColumnsTable(dt, Hashcols, _groupColumnKey, lstColumns.ToArray(), lstRowKeys.ToArray(), dataColumns, -1);
                }
                else
                {
                    Hashcols = null;
                }
            }
            catch (Exception ex)
            {
                // If the pivot throws, the error is logged and the input table is returned
                // unchanged, because dt is only reassigned after a call succeeds.
                LogHelper.Error(ex);
            }
            return dt;
        }
    }
}
