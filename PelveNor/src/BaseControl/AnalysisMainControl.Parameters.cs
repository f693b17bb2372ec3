/*
 * Handles editing the parameters of the indicator columns in the stock pool grid, plus
 * housekeeping for that grid. Each indicator column keeps its Indicator in its Tag Hashtable under
 * "IndicatorObj", and colInfos, keyed by field name, holds a plain caption and a caption with
 * parameters. Edits come either from a single-column dialog (GetModifyParameters to
 * InitParameterFrm) or from a batch dialog (ModifyAllParameters, whose event reaches
 * ModifyParamList). Both routes end in GetParameter, which does one of three things: it expands
 * report-date lists into several indicator queries through SetMultiReport, it rescales the column
 * in place when only the unit changed, or it queries the indicator again; ModifyGridControl then
 * updates the column. Loops over indicator columns start at index 3, skipping the first three grid
 * columns. The rest covers the statistics text, clearing data, writing the result table to a file,
 * toggling parameter captions and removing indicator columns.
 */
using CyriTo;
using LanraVel;
using LordeRex;
using LordeRex.Entity;
using LordeRex.ParameterForm;
using QuateMex.DataService;
using QuateMex.Entity;
using PelveNor.Utils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils;
using DevExpress.XtraBars;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 分析报告主窗口Control
    /// </summary>
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        #region 刷新参数列表
        /// <summary>
        /// 删除已改变的参数列表(去除未修改)
        /// </summary>
        /// <param name="no">指标编号</param>
        private void DeleteParameterType(string no)
        {
            // Removes every indicator whose NO equals the given number from each DataTransPara
            // group, then drops groups left with no indicators. Example: groups A{X,Y} and B{X}
            // with no = X end as A{Y}, and B is removed. A null group list or indicator list is
            // replaced by an empty one, so later loops can iterate it.
            if (DataTransParaList == null) { DataTransParaList = new List<DataTransPara>(); }
            List<DataTransPara> list = new List<DataTransPara>();
            // Matches are collected first and removed afterwards, because removing from a List
            // while a foreach walks it throws InvalidOperationException.
            foreach (DataTransPara data in DataTransParaList)
            {
                DataTransPara dt = data;
                List<Indicator> dlist = new List<Indicator>();
                if (dt.IndicatorList == null) { dt.IndicatorList = new List<Indicator>(); }
                foreach (Indicator id in dt.IndicatorList)
                {
                    if (id.NO == no) { dlist.Add(id); }
                }
                foreach (Indicator id2 in dlist)
                {
                    dt.IndicatorList.Remove(id2);
                }
                // Queues both the groups this removal emptied and groups that were already empty.
                if (dt.IndicatorList.Count == 0)
                {
                    list.Add(dt);
                }
            }
            if (list != null && list.Count > 0)
            {
                foreach (DataTransPara dt in list)
                {
                    DataTransPara p = dt;
                    DataTransParaList.Remove(p);
                }
            }
        }
        /// <summary>
        /// 修改指标参数后，添加到对应的收集参数列表。
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        private int IndicatorParameterType(Indicator indicator)
        {
            // An indicator with a non-empty StaticName is never grouped and gives 0. Otherwise it
            // joins the first group that holds an indicator with the same DataSourceEngName and
            // parameters that CompareIndicatorPara reports as matching, and 2 is returned. This
            // path needs DataTransParaList and every IndicatorList to be non-null, because only
            // DeleteParameterType creates them.
            if (indicator.StaticName != null && indicator.StaticName.Length > 0)
            {
                return 0;
            }
            else
            {
                List<Indicator> idlist = null;
                foreach (DataTransPara data in DataTransParaList)
                {
                    foreach (Indicator id in data.IndicatorList)
                    {
                        if (id.DataSourceEngName == indicator.DataSourceEngName)
                        {
                            idlist = new List<Indicator>();
                            idlist.Add(id);
                            idlist.Add(indicator);
                            // The immediate return stops both loops, so the indicator is added to
                            // one group at most. Returning also avoids touching the list the inner
                            // foreach is walking.
                            if (IndexDataService.CompareIndicatorPara(idlist[0], idlist[1]))
                            {
                                data.IndicatorList.Add(indicator);
                                return 2;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                // Reached when no group has a matching data source and matching parameters; the
                // indicator is then left out of every group.
                return 0;
            }
        }
        /// <summary>
        /// 初始化单位数据
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        private UnitCodeItem InitDataParaUnit(Indicator indicator)
        {
            // Copies the indicator's unit fields into the dialog's UnitCodeItem and turns the
            // numeric codes into strings. SetMultiReport parses those strings back into doubles
            // when it builds new indicators.
            return new UnitCodeItem()
            {
                OriginalUnitCode = indicator.OriginalUnitCode.ToString(),
                ShowUnitCode = indicator.ShowUnitCode.ToString(),
                UnitCoefficient = indicator.UnitCoefficient,
                UnitName = indicator.UnitName,
                UnitRelationDesc = indicator.UnitRelationDesc,
                UnitRelationName = indicator.UnitRelationName,
                UnitType = indicator.UintType.ToString(),
            };
        }
        /// <summary>
        /// 锁定菜单按钮
        /// </summary>
        private void LockMenuBtn()
        {
            // Only the fetch-data button is toggled by this pair of methods.
            this.btnFetchData.Enabled = false;
        }
        /// <summary>
        /// 解锁菜单按钮
        /// </summary>
        private void UnLockMenuBtn()
        {
            this.btnFetchData.Enabled = true;
        }
        /// <summary>
        /// 可以弹出修改参数菜单
        /// </summary>
        /// <returns></returns>
        public bool CanPopupParameterRightMenu()
        {
            // Returns true only when the selected column is still in gvStockPool, is not a fixed
            // column, has an Indicator under "IndicatorObj" in its Tag, and
            // indexParaService.CanPopup accepts that indicator. As a side effect it stores the
            // column's Tag in selectedColumnHashtable.
            if (SelectedColumn != null)
            {
                if (!gvStockPool.Columns.Contains(SelectedColumn))
                {
                    return false;
                }
                if (IsNotFixedColumn(SelectedColumn.Name))
                {
                    selectedColumnHashtable = SelectedColumn.Tag as Hashtable;
                    if (selectedColumnHashtable != null && selectedColumnHashtable["IndicatorObj"] != null)
                    {
                        Indicator i = selectedColumnHashtable["IndicatorObj"] as Indicator;
                        if (this.indexParaService.CanPopup(i))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 一次性修改所有参数
        /// </summary>
        private void ModifyAllParameters()
        {
            try
            {
                // Builds one batch dialog holding every column that has an Indicator with
                // non-empty ParaMeters and that CanPopup accepts. Each entry gets its grid column,
                // the deserialized parameter list, the unit data and the indicator name. Any
                // exception is logged at Debug scope and nothing else happens.
                ParamsSettingFrm paramSettingFrm = new ParamsSettingFrm();

                int paramCount = 0;
                foreach (GridColumn g in gvStockPool.Columns)
                {
                    if (g.Tag == null) continue;
                    Hashtable ht = g.Tag as Hashtable;
                    if (ht == null) continue;
                    if (!ht.ContainsKey("IndicatorObj")) continue;
                    Indicator indicator = ht["IndicatorObj"] as Indicator;
                    if (indicator == null) continue;
                    if (indicator.ParaMeters == null || indicator.ParaMeters.Length == 0) continue;
                    if (!indexParaService.CanPopup(indicator)) continue;
                    // Parameters are stored on the indicator as a JSON string and turned back into
                    // ObjectParamter objects for the dialog.
                    List<ObjectParamter> objParaList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                    UnitCodeItem unitCodeItem = InitDataParaUnit(indicator);
                    paramSettingFrm.InsertParam(g, objParaList, unitCodeItem, indicator.IndicatorName);
                    paramCount++;
                }
                paramSettingFrm.StartLoad();
                // The current column is pre-selected in the dialog, so the batch edit opens on the
                // column the user was working with.
                paramSettingFrm.SelectDefault(SelectedColumn);
                // The handler is attached before the modal ShowDialog call, so edits confirmed
                // while the dialog is open reach ModifyParamList.
                paramSettingFrm.ModifyParamListEvent += new ModifyParamListEventHandle(paramSettingFrm_ModifyParamListEvent);
                if (paramCount > 0)
                {
                    paramSettingFrm.ShowDialog();
                }
                else
                {
                    // With no qualifying column the dialog is never shown and is disposed straight
                    // away.
                    paramSettingFrm.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("修改参数异常：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Debug);
            }
        }

        /// <summary>
        /// Wraps ModifyParamList so that an exception while applying edits is logged at Debug scope
        /// instead of propagating back into the dialog that raised the event.
        /// </summary>
        void paramSettingFrm_ModifyParamListEvent(List<ParamSettingItem> items)
        {
            try
            {
                ModifyParamList(items);
            }
            catch (Exception ex)
            {
                LogWriter.Write("修改参数异常：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Debug);
            }
        }

        /// <summary>
        /// Applies each edited item to its column: it gets the updated indicator from GetParameter,
        /// updates the column through ModifyGridControl, then resyncs the statistics grid widths
        /// once after the loop. A null or empty list does nothing, and columns without an
        /// "IndicatorObj" entry are skipped.
        /// </summary>
        private void ModifyParamList(List<ParamSettingItem> items)
        {
            if (items != null && items.Count > 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    ParamSettingItem pItem = items[i];
                    GridColumn g = pItem.Column;
                    if (g.Tag == null) continue;
                    Hashtable ht = g.Tag as Hashtable;
                    if (ht == null) continue;
                    if (!ht.ContainsKey("IndicatorObj")) continue;
                    Indicator indicator = ht["IndicatorObj"] as Indicator;
                    if (pItem.MultiReportList != null && pItem.MultiReportList.Count > 0)
                    {
                        // RemoveSelectedColumn removes the selected columns: here only the edited one.
                        SelectedColumn = g;
                        SelectedColumnsList.Clear();
                        SelectedColumnsList.Add(g);
                    }
                    // GetParameter returns null on its multi-report paths; ModifyGridControl
                    // ignores a null indicator, so on those paths this column is not updated here.
                    Indicator ind = GetParameter(indicator, pItem.FrmDataParamUC.CurrentList, pItem.FrmDataParamUC.UnitCodeItem, pItem.MultiReportList);
                    ModifyGridControl(g, ind);
                }
                // Runs once after all items, since captions rebuilt in ModifyGridControl can
                // change column widths.
                ResizeGridCount();
            }
        }
        /// <summary>
        /// Finds the positions of every ReportDateItem parameter. For each entry of MultiReportList
        /// it writes that entry into all of those positions, serializes the list, and sends a
        /// cloned indicator carrying those parameters to TLDoubleClick. Example: parameters [report
        /// date, unit] with eight quarterly entries give up to eight clones, each with one quarter
        /// in slot 0 and the same unit. objParaList is changed in place and reused, so each pass
        /// serializes before the next overwrite.
        /// </summary>
        private void SetMultiReport(Indicator indicator, List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem, List<ObjectParamter> MultiReportList)
        {
            List<int> reportDateIndex = new List<int>();
            for (int i = 0; i < objParaList.Count; i++)
            {
                if (objParaList[i].DefaultValue is ReportDateItem)
                {
                    reportDateIndex.Add(i);
                }
            }
            for (int i = 0; i < MultiReportList.Count; i++)
            {
                for (int j = 0; j < reportDateIndex.Count; j++)
                {
                    objParaList[reportDateIndex[j]] = MultiReportList[i];
                }
                string paramterStr = JSONHelper.SerializeObject(objParaList);
                // Skips an entry whose parameters equal the source indicator's. GetParameter
                // clears ParaMeters on its clone before one of its calls, so on that path no entry
                // is skipped for this reason.
                if (paramterStr != indicator.ParaMeters)
                {
                    Indicator newIndicator = indicator.Clone() as Indicator;
                    newIndicator.ParaMeters = paramterStr;
                    SetDefineIndexParameter(newIndicator, objParaList);
                    // double.TryParse writes 0 to its out value when parsing fails, so a unit code
                    // that does not parse becomes 0, not -1.
                    double originalunitcode = -1;
                    double showunitcode = -1;
                    double unittype = -1;
                    double.TryParse(unitCodeItem.OriginalUnitCode, out originalunitcode);
                    double.TryParse(unitCodeItem.ShowUnitCode, out showunitcode);
                    double.TryParse(unitCodeItem.UnitType, out unittype);
                    newIndicator.OriginalUnitCode = originalunitcode;
                    newIndicator.ShowUnitCode = showunitcode;
                    newIndicator.UnitCoefficient = unitCodeItem.UnitCoefficient;
                    newIndicator.UnitName = unitCodeItem.UnitName;
                    newIndicator.UnitRelationDesc = unitCodeItem.UnitRelationDesc;
                    newIndicator.UnitRelationName = unitCodeItem.UnitRelationName;
                    newIndicator.UintType = unittype;
                    TLDoubleClick(newIndicator, false);
                }
            }
        }
        /// <summary>
        /// 获取参数列表是否修改，是否重新查询对应的指标
        /// </summary>
        /// <param name="indicator">原始指标</param>
        /// <param name="objParaList">修改后的参数列表</param>
        private Indicator GetParameter(Indicator indicator, List<ObjectParamter> objParaList, UnitCodeItem unitCodeItem, List<ObjectParamter> MultiReportList)
        {
            // Has three outcomes. With a multi-report list from the dialog, it removes the
            // selected columns and expands a clone whose ParaMeters is null, then returns null.
            // With a date parameter holding a ReportDateItem, it expands through GetMutiReport and
            // returns null. Otherwise it normalizes the dates, builds the modified clone, and
            // either rescales the grid for a unit-only change or queries the indicator again.
            if (MultiReportList != null && MultiReportList.Count > 0)
            {
                RemoveSelectedColumn();
                Indicator sourceIndicator = indicator.Clone() as Indicator;
                sourceIndicator.ParaMeters = null;
                SetMultiReport(sourceIndicator, objParaList, unitCodeItem, MultiReportList);
                return null;
            }
            bool multiReport = false;
            foreach (ObjectParamter objParam in objParaList)
            {
                // Types "100" and "285" are the date-carrying parameter types this code treats
                // specially.
                if (objParam.Type == "100" || objParam.Type == "285")
                {
                    if (objParam.DefaultValue != null)
                    {
                        // This matches a ReportDateItem value as long as its ToString gives the
                        // full type name, which is the object.ToString default.
                        if ((objParam.DefaultValue).ToString() == "LordeRex.Entity.ReportDateItem")
                        {
                            multiReport = true;
                        }
                        else
                        {
                            // Dates are normalized in place in objParaList, so the JSON serialized
                            // below carries the formatted dates.
                            objParam.DefaultValue = IndexDataService.GetDateForFormat((objParam.DefaultValue).ToString());
                        }
                    }
                }
            }
            if (multiReport)
            {
                // On this path the original indicator keeps its ParaMeters, so an expanded entry
                // identical to the current parameters is skipped by SetMultiReport.
                SetMultiReport(indicator, objParaList, unitCodeItem, GetMutiReport(objParaList));
                return null;
            }
            string parameters = JSONHelper.SerializeObject(objParaList);
            Indicator cloneIndicator = ModifyIndicatorList(indicator, parameters, unitCodeItem);
            // CurrentIndex gets a further clone, and its sub-indicator parameters are rewritten
            // from objParaList before the query.
            CurrentIndex = cloneIndicator.Clone() as Indicator;
            SetDefineIndexParameter(CurrentIndex, objParaList);
            // The comparison runs against the original indicator's parameters, so it needs
            // `indicator` and not the clone. SearchOneIndex runs only when the change was not
            // handled as a pure unit change.
            if (!CompareAndModifyDataSource(indicator, objParaList)) SearchOneIndex(CurrentIndex);
            return cloneIndicator;
        }
        /// <summary>
        /// 将一条参数，拆分为多条参数循环查询
        /// <para>ADD 多个报告期</para>
        /// </summary>
        /// <returns></returns>
        private List<ObjectParamter> GetMutiReport(List<ObjectParamter> list)
        {
            // Expands each ReportDateItem parameter into one ObjectParamter for every year from
            // BeginYear to EndYear inclusive and every selected quarter, with the year as the
            // outer loop. Example: years Y to Y+1 with quarters One and Four give, in order, Y Q1,
            // Y Q4, Y+1 Q1 and Y+1 Q4. Parameters that are not ReportDateItem are not copied into
            // the result, and a start year after the end year gives no entries.
            List<ObjectParamter> multiList = new List<ObjectParamter>();
            try
            {
                if (list != null && list.Count > 0)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        ObjectParamter objParam = list[i];
                        if (objParam.DefaultValue != null && objParam.DefaultValue is ReportDateItem)
                        {
                            ReportDateItem item = objParam.DefaultValue as ReportDateItem;
                            // An empty quarter selection stops the whole scan and returns the
                            // entries built so far.
                            if (item.ReportQuarterDate == null || item.ReportQuarterDate.Length == 0)
                            {
                                return multiList;
                            }
                            int iStartYear = DateTime.Now.Year;
                            int iEndYear = DateTime.Now.Year;
                            int.TryParse(item.BeginYear, out iStartYear);
                            int.TryParse(item.EndYear, out iEndYear);
                            for (int j = iStartYear; j <= iEndYear; j++)
                            {
                                for (int k = 0; k < item.ReportQuarterDate.Length; k++)
                                {
                                    // Each copy takes the source parameter's metadata and gets a
                                    // single report date as its value, so SetMultiReport can place
                                    // it into the report-date slots.
                                    ObjectParamter op = new ObjectParamter();
                                    op.Description = objParam.Description;
                                    op.Name = objParam.Name;
                                    op.ParaType = objParam.ParaType;
                                    op.Sign = objParam.Sign;
                                    op.Type = objParam.Type;
                                    // Quarter four uses TimeParameter.GetYear. A quarter value
                                    // outside these four cases leaves DefaultValue at the
                                    // constructor's value, and the entry is still added.
                                    switch (item.ReportQuarterDate[k])
                                    {
                                        case ReportDateByQuarter.QuarterOne:
                                            op.DefaultValue = TimeParameter.GetYearFirstQuarter(j);
                                            break;
                                        case ReportDateByQuarter.QuarterTwo:
                                            op.DefaultValue = TimeParameter.GetYearSecondQuarter(j);
                                            break;
                                        case ReportDateByQuarter.QuarterThree:
                                            op.DefaultValue = TimeParameter.GetYearThirdQuarter(j);
                                            break;
                                        case ReportDateByQuarter.QuarterFour:
                                            op.DefaultValue = TimeParameter.GetYear(j);
                                            break;
                                    }
                                    multiList.Add(op);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception the log is written and the list built so far is still returned.
                LogWriter.Write("修改参数异常：", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Debug);
            }
            return multiList;
        }

        /// <summary>
        /// 比较参数列表中的数据，如果只是单位变化，直接换算表格中的数据。
        /// </summary>
        /// <param name="indicator">原始指标</param>
        /// <param name="objParaList">修改后的参数列表</param>
        private bool CompareAndModifyDataSource(Indicator indicator, List<ObjectParamter> objParaList)
        {
            // Returns true only when the original parameters include a unit parameter (type
            // "261"), every other original parameter has a same-type entry with an equal value
            // string, and the unit value changed. In that case the indicator's column in
            // GridBindingSource is rescaled in place, so no new query is needed.
            bool flag = false;
            List<ObjectParamter> originalList = LanraVel.JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
            if (originalList.Exists(obj => obj.Type.Equals("261")))//单位
            {
                ObjectParamter objectParamterSrc = null;
                ObjectParamter objectParamterDsc = null;
                int count = 0;
                foreach (ObjectParamter p in originalList)
                {
                    foreach (ObjectParamter objParam in objParaList)
                    {
                        if (p.Type.Equals(objParam.Type))
                        {
                            if (!p.Type.Equals("261"))
                            {
                                // Counts matching non-unit pairs; one-to-one type lists make a
                                // full match equal to the original count minus one, for the single
                                // unit parameter.
                                if (p.DefaultValue.ToString().Equals(objParam.DefaultValue.ToString())) count++;
                            }
                            else
                            {
                                objectParamterSrc = p;
                                objectParamterDsc = objParam;
                            }
                        }
                    }
                }
                if (count == originalList.Count - 1)// eg. originalList(参数：全部单位，元)、objParaList(参数：全部单位，万元)
                {
                    // An unchanged unit leaves flag false, so the caller queries again for
                    // whatever else differs.
                    if (!objectParamterSrc.DefaultValue.ToString().Equals(objectParamterDsc.DefaultValue.ToString()))
                    {
                        flag = true;
                        decimal unitProportionSrc = LordeRex.Unit.UnitDataHandle.GetUnitProportion(objectParamterSrc.DefaultValue.ToString());
                        decimal unitProportionDsc = LordeRex.Unit.UnitDataHandle.GetUnitProportion(objectParamterDsc.DefaultValue.ToString());
                        // The ratio converts stored values into the new unit. Example: if the
                        // source proportion is 1 and the target's is 10000, a cell of 50000
                        // becomes 5.
                        decimal proportion = unitProportionSrc / unitProportionDsc;
                        if (GridBindingSource != null)
                        {
                            foreach (DataColumn dc in GridBindingSource.Columns)
                            {
                                if (dc.ColumnName.Equals(indicator.NO))
                                {
                                    foreach (DataRow dr in GridBindingSource.Rows)
                                    {
                                        decimal d = new decimal(0);
                                        // Cells whose text does not parse as a decimal are left as
                                        // they are.
                                        if (decimal.TryParse(dr[dc].ToString(), out d)) dr[dc] = d * proportion;
                                    }
                                }
                            }
                        }
                        // The selection state is saved and restored around the rebind so the
                        // user's selection survives it. BeginUpdate and EndUpdate batch the grid
                        // repaints.
                        SavePreSelectionState();
                        this.gcStockPool.BeginUpdate();
                        this.gcStockPool.DataSource = GridBindingSource;
                        // A target proportion above 1.5 switches the column to four decimals,
                        // since the rescaled values get smaller. The format is not changed back in
                        // the other direction.
                        if (unitProportionDsc > 1.5M)
                        {
                            gvStockPool.Columns[indicator.NO].DisplayFormat.FormatString = "#,##0.0000";
                            gvStockPool.Columns[indicator.NO].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                        }
                        this.gcStockPool.EndUpdate();
                        ResumePreSelectionState();
                        ReflashAccountDataHandler showAccountData = new ReflashAccountDataHandler(this.AsyncReflashAccountData);
                        // Control.Invoke runs the totals refresh on the control's UI thread and
                        // waits for it to finish.
                        this.Invoke(showAccountData);
                    }
                    else
                    {
                        flag = false;
                    }
                }
            }
            else { return false; }
            return flag;
        }

        /// <summary>
        /// 设置组合指标的参数列表
        /// </summary>
        /// <param name="indicator">当前指标，可能为组合指标</param>
        /// <param name="objParaList">参数表</param>
        private void SetDefineIndexParameter(Indicator indicator, List<ObjectParamter> objParaList)
        {
            // Runs only for a composite indicator with non-empty ParaMeters, and it rewrites each
            // sub-indicator's ParaMeters in place. Sub-indicators without parameters are skipped
            // and take nothing from the flat list.
            if (indicator.DefineIndicator != null && indicator.ParaMeters != null && indicator.ParaMeters.Length > 0)
            {
                // Parameters of a composite indicator form one flat list. Each sub-indicator takes
                // the values of the next block of it, sized by its own parameter count, and keeps
                // its own parameter names (its request names them). Example: sub-indicators
                // with 2 and 3 parameters take entries 0–1 and 2–4. The flat list must hold at
                // least the sum of these counts.
                int paraIndex = 0;
                foreach (Indicator id in indicator.DefineIndicator.IdList)
                {
                    if (id.ParaMeters != null && id.ParaMeters.Length > 0)
                    {
                        List<ObjectParamter> objParaList1 = JSONHelper.DeserializeObject<List<ObjectParamter>>(id.ParaMeters);
                        int idParaCount = objParaList1.Count;
                        for (int j = 0; j < idParaCount; j++)
                        {
                            objParaList1[j].DefaultValue = objParaList[paraIndex + j].DefaultValue;
                        }
                        id.ParaMeters = JSONHelper.SerializeObject(objParaList1);
                        paraIndex = paraIndex + idParaCount;
                    }
                }
            }
        }
        /// <summary>
        /// 初始参数窗口
        /// </summary>
        /// <param name="indicator"></param>
        /// <returns></returns>
        private Indicator InitParameterFrm(Indicator indicator)
        {
            // Opens the single-column parameter dialog. Returns null when the indicator is null,
            // its ParaMeters is the empty string, or the dialog is not closed with OK. On OK, date
            // parameters are normalized and everything is passed to GetParameter along with the
            // dialog's MultiReportList.
            if (indicator == null) return null;
            if (indicator.ParaMeters != "")
            {
                List<ObjectParamter> objParaList = JSONHelper.DeserializeObject<List<ObjectParamter>>(indicator.ParaMeters);
                // The dialog receives both the parameter list and the unit data; on OK its current
                // values replace both.
                UnitCodeItem unitCodeItem = InitDataParaUnit(indicator);
                DataParamFrm paramSettingFrm = new DataParamFrm();
                paramSettingFrm.InitParamFrmSetting(objParaList, unitCodeItem);
                paramSettingFrm.StartPosition = FormStartPosition.CenterParent;
                if (paramSettingFrm.ShowDialog() == DialogResult.OK)
                {
                    objParaList = paramSettingFrm.CurrentList;
                    unitCodeItem = paramSettingFrm.CurrentUnitCodeItem;
                    foreach (ObjectParamter objParam in objParaList)
                    {
                        if (objParam.Type == "100" || objParam.Type == "285")
                        {
                            if (objParam.DefaultValue != null) objParam.DefaultValue = IndexDataService.GetDateForFormat((objParam.DefaultValue).ToString());
                        }
                    }
                    return GetParameter(indicator, objParaList, unitCodeItem,paramSettingFrm.MultiReportList);
                }
                else
                {
                    return null;
                }
            }
            else
                return null;

        }
        /// <summary>
        /// 修改grid显示
        /// </summary>
        /// <param name="selectedColumn"></param>
        private void ModifyGridControl(DevExpress.XtraGrid.Columns.GridColumn selectedColumn, Indicator indicator)
        {
            // Does nothing when the column or the indicator is null. Otherwise it rebuilds the
            // caption with parameters, joined with CRLF, and stores it in colInfos under the
            // column's current field name. It sets the width to the measured caption width plus 4
            // pixels, and records the tallest caption in _heightMax, which ShowColumnCaption uses
            // for the header height.
            if (selectedColumn != null && indicator != null)
            {
                string indicatorCaption = indexParaService.GetParaCaption(indicator, "\r\n");
                // colInfos is read under the FieldName the column has before it is re-keyed
                // further down.
                colInfos[selectedColumn.FieldName].CaptionHasParam = indicatorCaption;
                if (!showParameter)
                {
                    selectedColumn.Caption = colInfos[selectedColumn.FieldName].Caption;
                }
                else {
                    selectedColumn.Caption = colInfos[selectedColumn.FieldName].CaptionHasParam;
                }
                this.AddColumnInfo(selectedColumn, colInfos[selectedColumn.FieldName].Caption, indicatorCaption);
                int stringHeight = ToolBarHelper.GetStringHeight(this.CreateGraphics(), this.Font, indicatorCaption);
                int stringLength = ToolBarHelper.GetStringLength(this.CreateGraphics(), this.Font, indicatorCaption) + 4;
                selectedColumn.Width = stringLength;
                selectedColumn.OptionsColumn.AllowEdit = false;
                selectedColumn.OptionsColumn.AllowMove = true;
                if (_heightMax < stringHeight)
                    _heightMax = stringHeight;
                // The column is re-keyed to the indicator's NO, which is also the DataTable column
                // name that CompareAndModifyDataSource looks for. SECURITYCODE keeps its own field
                // name.
                if (indicator.FieldName == "SECURITYCODE") { selectedColumn.FieldName = indicator.FieldName; }
                else { selectedColumn.FieldName = indicator.NO; }
                if (selectedColumn.Tag != null)
                {
                    Hashtable ht = selectedColumn.Tag as Hashtable;
                    if (ht != null && ht.ContainsKey("IndicatorObj"))
                    {
                        // The Tag is updated only when it already holds an "IndicatorObj" entry,
                        // so later edits read the new indicator.
                        ht["IndicatorObj"] = indicator;
                        selectedColumn.Tag = ht;
                    }
                }
                // Reapplies the header height and captions for all columns, since _heightMax may
                // have grown.
                ShowColumnCaption();
            }
        }
        /// <summary>
        /// 修改列属性时，调用的方法
        /// </summary>
        public void GetModifyParameters()
        {
            // Applies the same checks as CanPopupParameterRightMenu, then opens the single-column
            // dialog. A null result, from a cancel or a multi-report path, leaves the column
            // unchanged because ModifyGridControl ignores null.
            if (SelectedColumn != null)
            {
                if (!gvStockPool.Columns.Contains(SelectedColumn))
                {
                    return;
                }
                if (IsNotFixedColumn(SelectedColumn.Name))
                {
                    this.selectedColumnHashtable = SelectedColumn.Tag as Hashtable;
                    if (selectedColumnHashtable != null && selectedColumnHashtable["IndicatorObj"] != null)
                    {
                        Indicator i = selectedColumnHashtable["IndicatorObj"] as Indicator;
                        if (this.indexParaService.CanPopup(i))
                        {
                            Indicator clone = InitParameterFrm(i);
                            ModifyGridControl(SelectedColumn, clone);
                            ResizeGridCount();
                        }
                    }
                }
            }
        }
        #endregion

        #region BuildStatisticsInfos 在GridControl左下角统计信息

        /// <summary>
        /// 在GridControl左下角统计信息
        /// </summary>
        public void BuildStatisticsInfos()
        {
            // Shows the totals in the navigator text: the view's row count, the checked rows and
            // the rows with ISCHECKED false. Example: 10 rows with 3 unchecked give
            // "[共计10条，选中7条，剔除3条]". The first figure is gvStockPool.RowCount, the view's count,
            // while the other two come from the table.
            DataTable dt = this.gcStockPool.DataSource as DataTable;
            if (dt != null)
            {
                int removeCount = dt.Select("ISCHECKED  = FALSE").Length;
                int totalCount = dt.Rows.Count - removeCount;
                string strInfo = string.Format("[共计{0}条，选中{1}条，剔除{2}条]", gvStockPool.RowCount, totalCount, removeCount);
                this.gcStockPool.EmbeddedNavigator.TextStringFormat = strInfo;
            }
        }
        #endregion
        /// <summary>
        /// 统计表列宽与数据区相同
        /// </summary>
        private void ResizeGridCount()
        {
            // Copies widths so that stock pool column i, from 3 on, sizes statistics column i-2.
            // Example: column 3 maps to 1 and column 5 maps to 3. The check skips indexes the
            // statistics grid does not have.
            this.gvGridCount.BeginUpdate();
            for (int i = 3; i < gvStockPool.Columns.Count; i++)
            {
                if (gvGridCount.Columns.Count >= i - 1)
                {
                    gvGridCount.Columns[i - 2].Width = gvStockPool.Columns[i].Width;
                }
            }
            this.gvGridCount.EndUpdate();
        }


        /// <summary>
        /// 清空数据
        /// </summary>
        public void ClearGridData()
        {
            // Runs under thisLock. It clears the rows but keeps the columns, binds a freshly built
            // totals table, and empties nowBlocks and StockBlockDetails. The cast requires the
            // grid's DataSource to be a DataTable.
            lock (thisLock)
            {
                if (this.gcStockPool.DataSource != null)
                    ((DataTable)this.gcStockPool.DataSource).Rows.Clear();
                DataTable dataTable = InitAccountsTable();
                InitGridAccount(dataTable);
                this.gcGridCount.DataSource = dataTable;
                nowBlocks.Clear();
                StockBlockDetails.Clear();
            }
        }
        /// <summary>
        /// 获取显示到的列转换为DataTable输出
        /// </summary>
        /// <returns></returns>
        public DataTable GetResultTable(bool flag)
        {
            // Builds a rename map: the two fixed code columns plus each selected column's NO
            // mapped to its IndicatorName, where the first entry for a NO wins. When flag is true,
            // only the copy written to the file is renamed; the table returned is
            // GridBindingSource with its own column names. Returns null when SelectedColumnsList
            // or GridBindingSource is null.
            Dictionary<string, string> replaceName = new Dictionary<string, string>();
            replaceName.Add("SECURITYCODE", "证券代码");
            replaceName.Add("SECURITYSHORTNAME", "证券简称");
            if (SelectedColumnsList == null) return null;
            foreach (GridColumn column in SelectedColumnsList)
            {
                Hashtable ht = column.Tag as Hashtable;
                if (ht != null && ht["IndicatorObj"] != null)
                {
                    Indicator idc = ht["IndicatorObj"] as Indicator;
                    if (!replaceName.ContainsKey(idc.NO)) replaceName.Add(idc.NO, idc.IndicatorName);
                }
            }
            if (GridBindingSource == null) return null;
            DataTable ret = GridBindingSource.Copy();
            if (flag)
            {
                foreach (DataColumn dc in ret.Columns)
                {
                    if (replaceName.ContainsKey(dc.ColumnName))
                    {
                        dc.ColumnName = replaceName[dc.ColumnName];
                    }
                }
            }
            // The copy is written as JSON to GridResultTable.dat in the user's Analysis folder,
            // and the folder is created if it is missing.
            string resultTableDirectory = Path.Combine(CyriTo.Authentication.UserInfoDir, "Analysis");
            if (!Directory.Exists(resultTableDirectory)) Directory.CreateDirectory(resultTableDirectory);
            string resultTableFile = Path.Combine(resultTableDirectory, "GridResultTable.dat");
            if (GridBindingSource == null) return null;
            // A new StreamWriter overwrites any existing file instead of appending to it.
            using (StreamWriter sw = new StreamWriter(resultTableFile))
            {
                string jsonString = JSONHelper.SerializeObject(ret);
                sw.Write(jsonString);
            }
            return GridBindingSource;
        }

        /// <summary>
        /// Ensures the module directory exists and loads AnalysisModuleList from the XML file when
        /// the file exists. Any exception is caught and ignored, which leaves AnalysisModuleList as
        /// it was.
        /// </summary>
        public void LoadAnalysisModuleFile()
        {
            try
            {
                if (!Directory.Exists(analysisFileModuleDirectory)) Directory.CreateDirectory(analysisFileModuleDirectory);
                if (File.Exists(analysisFileModuleName))
                {
                    AnalysisModuleList = AnalysisModuleXmlHandle.GetFromXml(analysisFileModuleName);
                }
            }
            catch
            {
            }

        }
        /// <summary>
        /// 显示指标名称
        /// </summary>
        public void ShowColumnCaption()
        {
            // The header height is _heightMax + 2 when parameters are shown and -1 otherwise;
            // IsShowHeaderParam reads -1 as hidden. Captions are switched only for columns from
            // index 3 that have a colInfos entry.
            if (showParameter)
            {
                gvStockPool.ColumnPanelRowHeight = this._heightMax + 2;
            }
            else {
                gvStockPool.ColumnPanelRowHeight = -1;
            }
            for (int i = 3; i < gvStockPool.Columns.Count; i++)
            {
                GridColumn column = gvStockPool.Columns[i];
                if (colInfos.ContainsKey(column.FieldName))
                {
                    if (showParameter)
                    {
                        column.Caption = colInfos[column.FieldName].CaptionHasParam;
                    }
                    else {
                        column.Caption = colInfos[column.FieldName].Caption;
                    }
                }
            }
        }

        public bool IsShowHeaderParam()
        {
            // Reports the header state from the row height ShowColumnCaption sets, so its answer
            // reflects the last time that method ran.
            if (gvStockPool.ColumnPanelRowHeight == -1) return false;
            else return true;
        }

        public bool ChangeHeaderShowHide()
        {
            // Toggles showParameter, lets ChangeColumn apply it, and returns the new state.
            showParameter = !showParameter;
            ChangeColumn();
            if (showParameter)
            {
                return true;
            }
            else
            {
                return false;
            }
        }




        /// <summary>
        /// 指标参数显示与隐藏
        /// </summary>
        private void IndexesParameterVisable()
        {
            // The button caption names the next available action: "隐藏参数" while parameters are
            // shown.
            this.btnShowPara.Caption = ChangeHeaderShowHide() ? "隐藏参数" : "显示参数";
        }

        public void GetModifyParametersEvent()
        {
            // With more than one selected column, the batch handler receives their Names.
            // Otherwise a single selected non-fixed column is passed by Name to the double-click
            // handler. When the matching handler is not set, nothing happens.
            if (SelectedColumnsList.Count > 1)
            {
                if (_btnPLModifyParamsHandler != null)
                {
                    List<string> asd = new List<string>();
                    foreach (var item in SelectedColumnsList)
                    {
                        asd.Add(item.Name);
                    }
                    this._btnPLModifyParamsHandler(asd);
                }
            }
            else
            {
                if (SelectedColumn != null)
                {
                    if (IsNotFixedColumn(SelectedColumn.Name))
                    {
                        if (_doubleClickHandler != null)
                        {
                            this._doubleClickHandler(this.SelectedColumn.Name, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 删除一列指标数据
        /// </summary>
        private void DeleteIndexColumn()
        {
            // Deletes whatever RemoveSelectedColumn treats as the current selection.
            RemoveSelectedColumn();
        }

        private void SelectLastColumn()
        {
            // Selects the last column when there are more than three columns. If that column is
            // fixed, the selection is cleared and an exception is thrown. With three or fewer
            // columns the selection is cleared.
            if (gvStockPool.Columns.Count > 3)
            {
                SelectedColumn = gvStockPool.Columns[gvStockPool.Columns.Count - 1];
                if (!IsNotFixedColumn(SelectedColumn.Name))
                {
                    SelectedColumn = null;
                    throw new Exception("固定列被选定！");
                }
            }
            else { SelectedColumn = null; }
        }

        public void DeleteAllIndexColumn()
        {
            // Columns from index 3 on are collected first and removed afterwards, because removing
            // while indexing would shift the later columns. The selection list is then cleared and
            // the weighted factor list rebuilt.
            List<GridColumn> deleeteList = new List<GridColumn>();
            for (int i = 3; i < gvStockPool.Columns.Count; i++)
            {
                deleeteList.Add(gvStockPool.Columns[i]);
            }
            for (int i = 0; i < deleeteList.Count; i++)
            {
                gvStockPool.Columns.Remove(deleeteList[i]);
            }

            SelectedColumnsList.Clear();
            gvStockPool.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            gvStockPool.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
            
            this.InitWeightedFactorList();
        }
    }
}
