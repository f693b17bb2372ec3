/*
 * Reshapes a result table for a grouped, banded grid when SpecialParam.IsHandle is set. Group
 * columns come from the static CreateSpecialControl.gridcolumn list, and filters bound to them
 * decide which value columns GridBusiness generates. GridBusiness then pivots rows into columns,
 * and band captions are derived from the filters into SpecialStaticData.listCaption. Because this
 * reads and writes static state in CreateSpecialControl and SpecialStaticData, those grid columns
 * must be set before ReBuildGridView runs.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using GalraNix.Helper;
using TalreRo.SpecialEntity.Entity;
using TalreRo.Business;
using RenreLin.UI.UserControls;
using LanraVel;
using LordeRex;

namespace RenreLin.ST
{
    public class SpecialBandDatatable
    {

        /// <summary>
        /// Maps each group column name to itself. It is built on the first handled call and kept
        /// afterwards, but an empty result is stored as null, so the next call builds it again.
        /// </summary>
        private Dictionary<string, string> _groupColumnKey;
        /// <summary>
        /// Passed to BuildRowToColumnsTable, and set to null when there are no group columns.
        /// </summary>
        protected Dictionary<string, string[]> Hashcols;
        public DataTable ReBuildGridView(SpecialParamObject SpecialParam, DataTable dt)
        {
            // When IsHandle is false, the table is returned as given.
            if (SpecialParam.IsHandle)
            {
                if (_groupColumnKey == null)
                {
                    _groupColumnKey = new Dictionary<string, string>();
                    foreach (GridColumn column in CreateSpecialControl.gridcolumn)
                    {
                        if (column.BlnRowGroup)
                        {
                            _groupColumnKey.Add(column.Name, column.Name);
                        }
                    }
                    if (_groupColumnKey.Count == 0)
                    {
                        _groupColumnKey = null;
                    }
                }
                if (_groupColumnKey != null && _groupColumnKey.Count > 0)
                {
                    List<FilterMode> list = new List<FilterMode>();
                    foreach (FilterMode mode in SpecialParam.ListFilterMode)
                    {
                        // A filter counts when its BindParam names a group column, found either as
                        // a key or among the values.
                        if (_groupColumnKey.ContainsKey(mode.BindParam))
                        {
                            list.Add(mode);
                        }
                        else
                        {
                            bool isfind = false;
                            // 迭代
                            foreach (KeyValuePair<string, string> keyvalue in _groupColumnKey)
                            {
                                if (keyvalue.Value == mode.BindParam)
                                {
                                    isfind = true;
                                    break;
                                }
                            }
                            if (isfind)
                            {
                                list.Add(mode);
                            }
                        }
                    }
                    object obj2 = null;
                    // Two matching filters are read as inclusive integer bounds and swapped if
                    // reversed: bounds 6 and 3 give "3", "4", "5", "6", reversed when ColumnsAsc
                    // is false. Both values must convert to Int32.
                    if (list.Count == 2)
                    {
                        List<string> list2 = new List<string>();
                        int item = Convert.ToInt32(list[0].Value);
                        int num2 = Convert.ToInt32(list[1].Value);
                        if (item > num2)
                        {
                            int num3 = num2;
                            num2 = item;
                            item = num3;
                        }
                        for (int i = 0; i <= (num2 - item); i++)
                        {
                            list2.Add((item + i).ToString());
                        }
                        if (!SpecialParam.ColumnsAsc)
                        {
                            list2.Reverse();
                        }
                        obj2 = list2.ToArray();
                    }
                    else
                    {
                        // With one matching filter or more than two, the first one is passed; with
                        // none, null is passed.
                        FilterMode mode2 = (list.Count > 0) ? list[0] : null;
                        if (mode2 != null)
                        {
                            obj2 = mode2;
                        }
                    }
                    // The built columns are stored in the static SpecialStaticData.tempGridColumn
                    // instead of being returned.
                    SpecialStaticData.tempGridColumn = GridBusiness.GetGridColumns(obj2, SpecialParam.GridColumn, _groupColumnKey, SpecialParam.BlnOverCaption, SpecialParam.BlnCompoundAverage, SpecialParam.BlnCompoundGrowthRate, SpecialParam.TogetherName, SpecialParam.TogetherBandCaption, SpecialParam.TogetherInTopOrEnd);
                }
                // The data is computed even without group columns; in that case
                // SpecailCalculateData only clears Hashcols.
                DataTable dataTable = SpecailCalculateData(SpecialParam.BlnCompoundGrowthRate, SpecialParam.BlnCompoundAverage, dt);
                InitGridView(SpecialParam.GridColumn, SpecialParam.ListFilterMode, dataTable);
                return dataTable;
            }
            return dt;
        }

        /// <summary>
        /// A column is kept when it has a caption format or a band caption format, and only those
        /// columns take part in caption formatting.
        /// </summary>
        private void InitGridView(GridColumn[] value, List<FilterMode> filters, DataTable dt)
        {
            var columns = new List<GridColumn>();
            // 筛除不需要得列
            for (int i = 0; i < value.Length; i++)
            {
                if (!(string.IsNullOrEmpty(value[i].CaptionFormat) && string.IsNullOrEmpty(value[i].BandCaptionFormat)))
                {
                    columns.Add(value[i]);
                }
            }

            var gridcolumns = columns.ToArray();

            FormatCaptions(gridcolumns, filters, dt);
        }

        /// <summary>
        /// Format绑定列
        /// </summary>
        public virtual void FormatCaptions(GridColumn[] columns, List<FilterMode> filterModes, DataTable dt)
        {
            // Does nothing unless SpecialStaticData.IsBand is set; when it is, listCaption is
            // rebuilt from empty on each call.
            if (SpecialStaticData.IsBand)
            {
                SpecialStaticData.listCaption.Clear();
                Dictionary<string, string> listBandTemp = new Dictionary<string, string>();
                foreach (GridColumn column in columns)
                {
                    var column1 = column;
                    foreach (FilterMode filtermode in filterModes)
                    {
                        if (filtermode.BindParam != null)
                            if (filtermode.BlnControlCaption)
                            {
                                // A filter applies when BlnControlCaption is set and it is bound
                                // to the column's Name or its BandCaptionFilterName.
                                if (filtermode.BindParam.Equals(column1.Name) || filtermode.BindParam.Equals(column1.BandCaptionFilterName))
                                {
                                    string caption = GetCaption(filtermode, column1.BandCaptionFormat);

                                    if (!string.IsNullOrEmpty(caption))
                                    {
                                        // A caption is stored only if some data column name starts
                                        // with the grid column's name. It is stored once per
                                        // BandName, so the first caption found for a band wins.
                                        for (int i = 0; i < dt.Columns.Count; i++)
                                        {
                                            if (dt.Columns[i].ColumnName.StartsWith(column1.Name))
                                            {
                                                if (SpecialStaticData.listCaption.ContainsKey(column1.BandName))
                                                {
                                                    break;
                                                }
                                                SpecialStaticData.listCaption.Add(column1.BandName, caption);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                    }
                }
                listBandTemp.Clear();
            }
        }

        /// <summary>
        /// 获取标题名
        /// </summary>
        private string GetCaption(FilterMode mode, string _format)
        {
            string caption = null;
            // A DateTime value is formatted with the format string directly; other values need a
            // non-null format and go through the token handling below.
            if (mode.Value is DateTime)
            {
                caption = ((DateTime)mode.Value).ToString(_format);
            }
            else
            {
                if (_format == null)
                {
                    return null;
                }
                // The FilterValue token is replaced by the value and the text split on "|"; a
                // single part is returned as it is.
                caption = _format.Replace("FilterValue", mode.Value.ToString());
                string[] strs = caption.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                if (strs.Length <= 1)
                {
                    return caption;
                }
                caption = null;
                object ObjCaptionStr = null;
                // Each part is a type letter, one separator character, then text. "D" parts are
                // numbers: the first is held pending, and each later one is added to it as an
                // integer, with unparsable text counting as 0. An "S" part appends the pending
                // number and its text, or starts the caption over when nothing is pending. Other
                // letters are ignored. For value 5, "S:FY|D:FilterValue|D:1" gives "FY", then 5,
                // then 6, so the result is "FY6".
                foreach (string s in strs)
                {
                    string _type = s.Substring(0, 1);
                    string _str = s.Substring(2);
                    // An error inside the switch is logged, and the loop goes on with the next
                    // part.
                    try
                    {
                        switch (_type)
                        {
                            case "D":
                                if (ObjCaptionStr == null)
                                {
                                    ObjCaptionStr = _str;
                                }
                                else
                                {
                                    int time = 0;
                                    int.TryParse(ObjCaptionStr.ToString(), out time);
                                    int year = 0;
                                    int.TryParse(_str, out year);
                                    ObjCaptionStr = time + year;
                                }
                                break;
                            case "S":
                                if (ObjCaptionStr != null)
                                {
                                    caption = caption + ObjCaptionStr + _str;
                                    ObjCaptionStr = null;
                                }
                                else
                                {
                                    caption = _str;
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Error(ex);
                    }
                }
                // A number still pending at the end is appended to the caption.
                if (ObjCaptionStr != null)
                {
                    caption = caption + ObjCaptionStr;
                }
            }
            return caption;
        }

        /// <summary>
        /// 计算数据
        /// </summary>
        /// <param name="BlnCompoundGrowthRate">计算复合增长率</param>
        /// <param name="BlnCompoundAverage">计算复合平均</param>
        /// <param name="dt">结果集</param>
        /// <returns></returns>
        private DataTable SpecailCalculateData(bool BlnCompoundGrowthRate, bool BlnCompoundAverage, DataTable dt)
        {
            try
            {
                if ((_groupColumnKey != null) && (_groupColumnKey.Count > 0))
                {
                    List<string> orderColumns = new List<string>();
                    List<string> rowKeyColumns = new List<string>();
                    List<string> visibleColumns = new List<string>();
                    // Rank, row-key and visible names come from the static grid column list, not
                    // from SpecialParam.
                    foreach (GridColumn column in CreateSpecialControl.gridcolumn)
                    {
                        if (column.BlnColumnRank)
                        {
                            orderColumns.Add(column.Name);
                        }
                        if (column.BlnRowKey)
                        {
                            rowKeyColumns.Add(column.Name);
                        }
                        if (column.Visible)
                        {
                            visibleColumns.Add(column.Name);
                        }
                    }
                    // Mode 1 is passed for compound growth rate, 2 for compound average and −1
                    // otherwise; growth rate wins when both flags are set.
                    if (BlnCompoundGrowthRate)
                    {
                        dt = GridBusiness.BuildRowToColumnsTable(dt, Hashcols, _groupColumnKey, orderColumns.ToArray(), rowKeyColumns.ToArray(), visibleColumns, 1, null);
                    }
                    else if (BlnCompoundAverage)
                    {
                        dt = GridBusiness.BuildRowToColumnsTable(dt, Hashcols, _groupColumnKey, orderColumns.ToArray(), rowKeyColumns.ToArray(), visibleColumns, 2, null);
                    }
                    else
                    {
                        dt = GridBusiness.BuildRowToColumnsTable(dt, Hashcols, _groupColumnKey, orderColumns.ToArray(), rowKeyColumns.ToArray(), visibleColumns, -1, null);
                    }
                }
                else
                {
                    Hashcols = null;
                }
            }
            catch (Exception ex)
            {
                // On error the table is returned as it stood before the failing call.
                LogHelper.Error(ex);
            }
            return dt;
        }
    }
}
