/*
 * Saves and restores a user "module" of the stock-pool grid, and computes the statistics grid
 * shown beneath it. GetModuleUserInfo packs four things into an AnalysisModuleUserInfo: the grid's
 * column schema without rows, its DevExpress layout XML, the column infos and the indicator tags.
 * btnSave_ItemClick writes that object to a file under the user's AnalysisModule folder and
 * updates the module index. UserModuleTreeDoubleClick reads such a file back and hands it to
 * UseModuleUserInfo, which rebuilds the grid and requests a statistics refresh.
 * SyncGetReflashAccountData, holding thisLock, builds the statistics table from a copy of the
 * bound data, using rows whose ISCHECKED is not "False", and CalcAccountZws fills the
 * weighted-average row from the column chosen in cbbEditBox. The check boxes and pool buttons
 * rebind the statistics grid or call AsyncReflashAccountData after the user changes what is
 * selected or shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DraviNix;
using QuateMex.DataService;
using QuateMex.Entity;
using ZenraBex;
using CyriTo;
using LanraVel;
using WellaNia;
using LordeRex.Entity;
using PelveNor.AnalysisEntity;
using PelveNor.Utils;
using DevExpress.Utils;
using QuateMex;

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 指标概览
    /// </summary>
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        /// <summary>
        /// Owning form. GetModuleUserInfo reads its AnalysisUrlParameters and btnSave_ItemClick
        /// renames its selected tab, so it must be set before either runs.
        /// </summary>
        public AnalysisMainForm AnalysisMainForm
        {
            get { return analysisMainForm; }
            set { analysisMainForm = value; }
        }

        #region "拖动布局相关"

        /// <summary>
        /// <para>property</para>
        /// <para>intro:当前用户模块对象</para>
        /// </summary>
        public AnalysisModuleUserInfo GetModuleUserInfo()
        {
            // Builds a snapshot of the current grid for saving. The owning form's URL parameters
            // must carry modType, since its value is turned into ModuleCategory with ToString.
            AnalysisModuleUserInfo analysisModuleUserInfo = new AnalysisModuleUserInfo();
            analysisModuleUserInfo.UserID = Authentication.UserName;
            analysisModuleUserInfo.PublishName = SelectPageTitle;
            analysisModuleUserInfo.ModuleCategory = analysisMainForm.AnalysisUrlParameters["modType"].ToString();

            if (gvStockPool.DataSource != null)
            {
                // The view's data source is taken as a DataView and its table is copied. Clear
                // then drops every row, so only the column schema is serialized. The copy gets a
                // fresh GUID as its table name, and disposing it leaves the bound table untouched.
                DataTable analysisModuleDataTable = ((gvStockPool.DataSource as DataView).Table).Copy();
                analysisModuleDataTable.TableName = System.Guid.NewGuid().ToString();
                analysisModuleDataTable.Clear();
                analysisModuleUserInfo.SecurityData = DataTableSerializer.GetXmlFormatDataTable(analysisModuleDataTable);
                analysisModuleDataTable.Dispose();
            }

            // The layout is saved to a GUID-named file in the temp folder, read back into
            // LayoutXml and deleted. If no file appears, LayoutXml stays unset.
            string filePath = App.TempDir + "\\" + System.Guid.NewGuid().ToString();
            gvStockPool.SaveLayoutToXml(filePath, OptionsLayoutBase.FullLayout);
            if (File.Exists(filePath))
            {
                analysisModuleUserInfo.LayoutXml=File.ReadAllText(filePath);
                File.Delete(filePath);
            }

            // The colInfos values are stored as a JSON list, and UseModuleUserInfo re-keys them by
            // ColumnInfo.Column.
            if (colInfos != null && colInfos.Count > 0)
            {
                analysisModuleUserInfo.ColumnInfo = JSONHelper.SerializeObject(colInfos.Values);
            }

            // As in UseModuleUserInfo and InitWeightedFactorList, the first three grid columns are
            // skipped. Only tags from the remaining columns are saved, together with
            // DataTransParaList.
            PelveNor.AnalysisEntity.IndicatorEx indicatorEx = new PelveNor.AnalysisEntity.IndicatorEx();
            indicatorEx.DataTransParaList = DataTransParaList;
            List<Hashtable> indicatorExList = new List<Hashtable>();
            for (int i = 3; i < gvStockPool.Columns.Count; i++)
            {
                var gridColumn = gvStockPool.Columns[i];
                // The Tag must be a Hashtable to be saved. Each entry in indicatorExList is what
                // UseModuleUserInfo later maps back by its indicator NO.
                if (gridColumn.Tag != null&&gridColumn.FieldName != "SECURITYCODE")
                {
                    var hashTable = gridColumn.Tag as Hashtable;
                    if (hashTable != null)
                    {
                        indicatorExList.Add(hashTable);
                    }
                }
            }
            indicatorEx.HashTable = indicatorExList;
            analysisModuleUserInfo.IndicatorEx=JSONHelper.SerializeObject(indicatorEx);
            analysisModuleUserInfo.CreateDate = System.DateTime.Now;

            return analysisModuleUserInfo;
        }

        /// <summary>
        /// <para>method</para>
        /// <para>intro:使用用户模块配置</para>
        /// </summary>
        public void UseModuleUserInfo(AnalysisModuleUserInfo userModule)
        {
            // Layout of the statistics grid stays suspended until the end of the method. Both
            // grids are detached from their data and nowBlocks is emptied before the saved module
            // is applied.
            gcGridCount.SuspendLayout();

            nowBlocks.Clear();
            this.gcStockPool.DataSource = null;
            this.gcGridCount.DataSource = null;

            // The stored layout goes to a GUID-named file because RestoreLayoutFromXml is called
            // with a path. With no LayoutXml nothing is written, so the File.Exists checks below
            // skip both restores and the delete.
            string filePath = Path.Combine(Authentication.UserInfoDir, "AnalysisModule\\" + System.Guid.NewGuid().ToString());
            if (userModule.LayoutXml != null && userModule.LayoutXml.Length > 0)
            {
                File.WriteAllText(filePath, userModule.LayoutXml);
            }
            if (File.Exists(filePath))
            {
                // The first restore runs while no data is bound. The same file is applied a second
                // time after the saved schema is bound, so the final layout is the saved one,
                // whatever binding changed.
                gvStockPool.RestoreLayoutFromXml(filePath, OptionsLayoutBase.FullLayout);
            }

            // colInfos is emptied and refilled from the saved list, keyed by Column. If two
            // entries share a Column, the later one wins.
            if (colInfos != null && colInfos.Count > 0)
            {
                colInfos.Clear();
            }
            if (userModule.ColumnInfo != null && userModule.ColumnInfo.Length > 0)
            {
                var value = JSONHelper.DeserializeObject<List<ColumnInfo>>(userModule.ColumnInfo);
                if (value != null && value.Count > 0)
                {
                    foreach (ColumnInfo columnInfo in value)
                    {
                        colInfos[columnInfo.Column] = columnInfo;
                    }
                }
            }

            if (userModule.SecurityData != null)
            {
                // When GetModuleUserInfo wrote SecurityData, it holds only the column schema, so
                // the grid comes back with no rows. GridBindingSource keeps that table for
                // chkJQPJ_CheckedChanged.
                GridBindingSource = DataTableSerializer.GetDataTableFormatXml(userModule.SecurityData);
                this.gcStockPool.DataSource = GridBindingSource;
            }

            // With more than the three leading columns, the last column becomes SelectedColumn.
            // This uses the column order from before the second layout restore.
            if (gvStockPool.Columns.Count > 3)
            {
                SelectedColumn = gvStockPool.Columns[gvStockPool.Columns.Count - 1];
            }

            if (File.Exists(filePath))
            {
                gvStockPool.RestoreLayoutFromXml(filePath, OptionsLayoutBase.FullLayout);
            }

            if (userModule.IndicatorEx != null && userModule.IndicatorEx.Length > 0)
            {
                // DataTransParaList is restored from the saved indicator data and is then used
                // below to fill CurrentIndexList.
                var indicatorEx = JSONHelper.DeserializeObject<PelveNor.AnalysisEntity.IndicatorEx>(userModule.IndicatorEx);
                if (indicatorEx != null)
                {
                    DataTransParaList = indicatorEx.DataTransParaList;

                    // Each column takes the saved HashTable entry whose indicator NO matches its
                    // FieldName, whatever its position in the list.
                    for (int i = 3; i < gvStockPool.Columns.Count; i++)
                    {
                        var gridColumn = gvStockPool.Columns[i];
                        gridColumn.OptionsColumn.AllowMove = true;
                        if (gridColumn.FieldName != "SECURITYCODE")
                        {
                            // An IndicatorObj still held as a JSON string is parsed again for each
                            // column until its NO matches. Once it is replaced by the Indicator
                            // object, the type check skips it, so each entry tags only the first
                            // column with that NO. Columns with no matching entry keep whatever
                            // Tag they had.
                            foreach (var hashTable in indicatorEx.HashTable)
                            if (hashTable["IndicatorObj"] != null && !(hashTable["IndicatorObj"] is Indicator))
                            {
                                Indicator indicator = JSONHelper.DeserializeObject<Indicator>(hashTable["IndicatorObj"].ToString());
                                if (indicator != null)
                                {
                                    if (indicator.NO == gridColumn.FieldName)
                                    {
                                        hashTable["IndicatorObj"] = indicator;
                                        gridColumn.Tag = hashTable;
                                    }
                                }
                            }
                        }
                    }

                    // Indicators from every DataTransPara are added by NO. An NO already present,
                    // whether from this list or from an earlier module, keeps its existing
                    // Indicator.
                    if(CurrentIndexList==null)
                        CurrentIndexList = new Dictionary<string, Indicator>();

                    foreach (DataTransPara pDataTransPara in DataTransParaList)
                    {
                        foreach (Indicator pIndicator in pDataTransPara.IndicatorList)
                        {
                            var indicator = pIndicator;
                            if (!CurrentIndexList.ContainsKey(indicator.NO))
                                CurrentIndexList.Add(indicator.NO, indicator);
                        }
                    }

                }
            }

            // The layout file is deleted only after both restores have used it.
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            // Column setup, the weighting drop-down and the statistics columns are rebuilt for the
            // restored grid. The statistics table is created only when CalcGridAllData is still
            // null and is otherwise kept; a refresh is then requested asynchronously.
            ChangeColumn();
            InitWeightedFactorList();
            initGridCountColumn();

            if (CalcGridAllData == null)
            {
                CalcGridAllData = InitAccountsTable();
                InitGridAccount(CalcGridAllData);
            }
            AsyncReflashAccountData();

            gcGridCount.ResumeLayout();
            gcGridCount.PerformLayout();
        }

        /// <summary>
        ///用户模块保存事件 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnSave_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // LoadAnalysisModuleFile runs first, and the list is created empty if it is still
            // null, so the name lookup below always has a list to search.
            LoadAnalysisModuleFile();
            if (this.AnalysisModuleList == null) this.AnalysisModuleList = new List<AnalysisModuleModel>();

            SaveModuleForm saveModuleForm = new SaveModuleForm();
            saveModuleForm.ModuleName = this.SelectPageTitle;
            saveModuleForm.AnalysisMainControl = this;
            if (saveModuleForm.ShowDialog() == DialogResult.OK)
            {
                AnalysisModuleModel analysisModuleModel = null;
                // A saved module with the same name is overwritten in place and keeps its Path;
                // the first match wins. Otherwise a new entry gets a path from GetNewPath for this
                // index type and is appended.
                for (int i = 0; i < this.AnalysisModuleList.Count; i++)
                {
                    if (saveModuleForm.ModuleName == this.AnalysisModuleList[i].Name)
                    {
                        analysisModuleModel = this.AnalysisModuleList[i];
                        break;
                    }
                }
                if (analysisModuleModel == null)
                {
                    analysisModuleModel = new AnalysisModuleModel();
                    analysisModuleModel.Path = AnalysisModuleXmlHandle.GetNewPath(
                        this.AnalysisModuleList, this.GetIndexType());
                    this.AnalysisModuleList.Add(analysisModuleModel);
                }
                analysisModuleModel.Name = saveModuleForm.ModuleName;
                analysisModuleModel.IndicatorType = GetIndexType();
                // The module content goes to its own file under AnalysisModule, then the whole
                // list is written to analysisFileModuleName as the index. Both writes happen
                // before the success message; the tab title, module tree and sync flag are updated
                // afterwards.
                AnalysisModuleUserInfo analysisModuleUserInfo = this.GetModuleUserInfo();
                string savePath = Path.Combine(Authentication.UserInfoDir, "AnalysisModule\\" + analysisModuleModel.Path);
                SerializeFormatHelper.ToSaveUserModule(analysisModuleUserInfo, savePath);
                AnalysisModuleXmlHandle.WriteXml(this.analysisFileModuleName, this.AnalysisModuleList);
                App.ShowMessageBox("提示", "保存成功!",
                    MessageBoxButtonType.OK, MessageBoxFormType.InformationWarning);

                if (this.analysisMainForm.SelectedTabPage != null)
                {
                    this.analysisMainForm.SelectedTabPage.Text = saveModuleForm.ModuleName;
                }

                UserModuleManager.BindUserModule();
                ClientCallBack.GetInstance().UserDataSync.IsUpdateResult = true;
            }
        }

        /// <summary>
        /// 双击用户模块树的响应
        /// </summary>
        /// <param name="analysisModule"></param>
        public void UserModuleTreeDoubleClick(AnalysisModuleModel analysisModule)
        {
            // Loads a saved module by its Path under the user's AnalysisModule folder. A missing
            // file, or a read that returns null, leaves the grid unchanged.
            string savePath = Path.Combine(Authentication.UserInfoDir, "AnalysisModule\\" + analysisModule.Path);
            if (File.Exists(savePath))
            {
                AnalysisModuleUserInfo analysisModuleUserInfo = SerializeFormatHelper.ToReadUserModule(savePath);
                if (analysisModuleUserInfo != null)
                {
                    UseModuleUserInfo(analysisModuleUserInfo);
                }
            }
        }
        #endregion

        #region 统计相关

        /// <summary>
        /// Builds the statistics table for the stock pool while holding thisLock. It returns null
        /// when no data is bound, and any exception is logged and also gives null.
        /// </summary>
        public DataTable SyncGetReflashAccountData()
        {
            lock (thisLock)
            {
                try
                {
                    if (this.gcStockPool.DataSource == null)
                    {
                        return null;
                    }

                    // Works on a copy of the bound DataTable; a source that is not a DataTable
                    // makes Copy throw into the catch. Every data column that no grid column shows
                    // is dropped. ISCHECKED is read later for each row, so it must be a grid
                    // column, or the method returns null.
                    DataTable dtSource = (this.gcStockPool.DataSource as DataTable).Copy();
                    List<GridColumn> columnList = new List<GridColumn>();
                    List<string> columnFieldNameList = new List<string>();
                    string FieldName = "";
                    for (int i = 0; i < gvStockPool.Columns.Count; i++)
                    {
                        FieldName = gvStockPool.Columns[i].FieldName;
                        columnFieldNameList.Add(FieldName);
                        columnList.Add(gvStockPool.Columns[i]);
                    }
                    List<DataColumn> delColumn = new List<DataColumn>();
                    foreach (DataColumn col in dtSource.Columns)
                    {
                        if (!columnFieldNameList.Contains(col.ColumnName))
                        {
                            delColumn.Add(col);
                        }
                    }
                    foreach (DataColumn d in delColumn)
                    {
                        dtSource.Columns.Remove(d);
                    }

                    // When CalcGridAllData already has data columns, its copy replaces the fresh
                    // table, with every cell past column 0 set to DBNull. This keeps column 0 and
                    // any columns added earlier.
                    DataTable dt = InitAccountsTable();

                    if (CalcGridAllData != null && CalcGridAllData.Columns.Count > 1)
                    {
                        dt.Dispose();
                        dt = CalcGridAllData.Copy();
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            for (int j = 1; j < dt.Columns.Count; j++)
                            {
                                dt.Rows[i][j] = DBNull.Value;
                            }
                        }
                    }


                    // Each non-fixed source column missing from the statistics table is added: as
                    // Double when its grid column has a Numeric display format, as String
                    // otherwise. The IndexOf lookup always succeeds, because the source copy keeps
                    // only grid field names.
                    foreach (DataColumn t1 in dtSource.Columns)
                    {
                        if (IsNotFixedColumn(t1.ColumnName) == false)
                            continue;
                        if (!dt.Columns.Contains(t1.ColumnName))
                        {
                            if (columnList[columnFieldNameList.IndexOf(t1.ColumnName)].DisplayFormat.FormatType ==
                                DevExpress.Utils.FormatType.Numeric)
                            {
                                dt.Columns.Add(t1.ColumnName, typeof(Double));
                            }
                            else
                            {
                                dt.Columns.Add(t1.ColumnName, typeof(String));
                            }
                        }
                    }

                    if (dtSource != null)
                    {
                        List<String> numberColumn = new List<string>();
                        List<String> dateColumn = new List<string>();
                        // Under the countFields lock, every grid field name is removed from
                        // countFields, fixed ones included. Non-fixed columns are then split by
                        // grid ColumnType: any type other than String or DateTime goes to
                        // numberColumn, and String and DateTime columns go to dateColumn.
                        lock (countFields)
                        {
                            for (int i = 0; i < columnList.Count; i++)
                            {
                                string fieldName = columnList[i].FieldName;
                                if (countFields.Contains(fieldName))
                                    countFields.Remove(fieldName);

                                bool isShow = false;

                                if (IsNotFixedColumn(fieldName) == false)
                                    continue;

                                if (columnList[i].ColumnType != typeof(String) &&
                                    columnList[i].ColumnType != typeof(DateTime))
                                {
                                    isShow = true;
                                }
                                else
                                {
                                    isShow = false;
                                }

                                if (isShow)
                                {
                                    numberColumn.Add(fieldName);
                                }
                                else
                                {
                                    dateColumn.Add(fieldName);
                                }
                            }
                        }

                        // Rows written below: 0 sum, 1 mean, 2 count, 3 median, 5 max, 6 min, 7
                        // and 9 sample standard deviation and variance, 8 and 10 the population
                        // ones. The table therefore needs at least 11 rows. total, min and max are
                        // reset after each column.
                        double max = 0, min = 0, total = 0, zt = 0;
                        List<string> reDouble = new List<string>();

                        foreach (String t in numberColumn)
                        {
                            var zdColumn = t;
                            int count = 0;
                            // Only rows with a value and with ISCHECKED not "False" are used. A
                            // value containing % is stripped and its column marked in reDouble, so
                            // later passes strip it too; text that fails to parse counts as 0.
                            // Example: checked 1.5%, 2% and -0.5% give sum 3, count 3, max 2, min
                            // -0.5.
                            for (int i = 0; i < dtSource.Rows.Count; i++)
                            {
                                if (!dtSource.Columns.Contains(zdColumn) ||
                                    dtSource.Rows[i][zdColumn] == DBNull.Value)
                                {
                                    continue;
                                }

                                if (dtSource.Rows[i]["ISCHECKED"].ToString() == "False")
                                {
                                    continue;
                                }

                                double pDouble = 0;
                                string temp = dtSource.Rows[i][zdColumn].ToString();
                                if (temp.IndexOf("%") != -1)
                                {
                                    temp = temp.Replace("%", "");
                                    if (!reDouble.Contains(zdColumn))
                                    {
                                        reDouble.Add(zdColumn);
                                    }
                                }
                                Double.TryParse(temp, out pDouble);
                                total = total + pDouble;
                                zt = zt + Math.Pow(pDouble, 2);
                                // The first used value seeds both min and max, so an all-negative
                                // column still gets correct bounds. With no usable rows, both stay
                                // 0 and the count is 0.
                                if (count == 0)
                                {
                                    min = pDouble;
                                    max = pDouble;
                                }

                                if (max < pDouble) max = pDouble;
                                if (min > pDouble) min = pDouble;
                                count = count + 1;
                            }

                            // The sum is rounded to 5 places, while max and min are stored as
                            // strings.
                            dt.Rows[0][zdColumn] = Math.Round(total, 5);
                            dt.Rows[2][zdColumn] = count;
                            dt.Rows[5][zdColumn] = Math.Round(max, 5).ToString();
                            dt.Rows[6][zdColumn] = Math.Round(min, 5).ToString();
                            total = 0;
                            min = 0;
                            max = 0;
                        }

                        foreach (var tempColumn in dateColumn)
                        {
                            var zdColumn = tempColumn;
                            if (!dtSource.Columns.Contains(zdColumn))
                            {
                                continue;
                            }

                            // For String and DateTime columns, count takes only checked rows with
                            // a value. dateList takes every row whose text parses as a date,
                            // checked or not. The latest and earliest dates are written as
                            // yyyy-MM-dd only when the grid column type is DateTime and at least
                            // one date parsed.
                            List<DateTime> dateList = new List<DateTime>();
                            DateTime dateNew = new DateTime();
                            DateTime dateOld = new DateTime();
                            int count = 0;

                            for (int i = 0; i < dtSource.Rows.Count; i++)
                            {
                                DateTime tempDate = new DateTime();
                                if (DateTime.TryParse(dtSource.Rows[i][zdColumn].ToString(), out tempDate))
                                {
                                    dateList.Add(tempDate);
                                }
                                if (dtSource.Rows[i][zdColumn] == DBNull.Value)
                                {
                                    continue;
                                }
                                if (dtSource.Rows[i]["ISCHECKED"].ToString() == "False")
                                {
                                    continue;
                                }
                                count = count + 1;
                            }

                            if (gvStockPool.Columns[zdColumn].ColumnType == typeof(DateTime))
                            {
                                if (dateList.Count > 0)
                                {
                                    dateList.Sort();
                                    dateNew = dateList[dateList.Count - 1];
                                    dateOld = dateList[0];
                                    dt.Rows[5][zdColumn] = dateNew.ToString("yyyy-MM-dd");
                                    dt.Rows[6][zdColumn] = dateOld.ToString("yyyy-MM-dd");
                                }


                            }

                            dt.Rows[2][zdColumn] = count;
                        }

                        // The mean is the rounded sum in row 0 divided by the count in row 2,
                        // rounded to 5 places. A zero or empty count gives 0. Example: sum 3 and
                        // count 3 give 1.
                        foreach (String t in numberColumn)
                        {
                            string zdColumn = t;
                            //所选样本数不为0时，用于计算平均数
                            double sampleTotalCount = 0;
                            if (!(dt.Rows[2][zdColumn] is DBNull))
                            {
                                double.TryParse(dt.Rows[2][zdColumn].ToString(), out sampleTotalCount);
                                if (sampleTotalCount != 0)
                                {
                                    double summaryAmount = 0;        //总额
                                    if (!(dt.Rows[0][zdColumn] is DBNull))
                                    {
                                        double.TryParse(dt.Rows[0][zdColumn].ToString(), out summaryAmount);
                                        dt.Rows[1][zdColumn] = Math.Round(summaryAmount / sampleTotalCount, 5);
                                    }
                                    continue;
                                }
                            }
                            dt.Rows[1][zdColumn] = 0;
                        }

                        // supSummary accumulates squared deviations from the mean for one column
                        // and is reset after it. Columns with count 0 are skipped and keep empty
                        // median and spread rows.
                        double supSummary = 0;    //离差总和
                        //所选样本数不为0或1时，用于计算方差，标准差，弹性
                        foreach (String t in numberColumn)
                        {
                            string zdColumn = t;
                            int sampleCount = 0;       //样本数
                            if (!(dt.Rows[2][zdColumn] is DBNull))
                            {
                                Int32.TryParse(dt.Rows[2][zdColumn].ToString(), out sampleCount);
                            }

                            if (sampleCount == 0)
                            {
                                continue;
                            }
                            else
                            {
                                double summaryAmount = 0;
                                double avgAmount = 0;
                                if ((dt.Rows[0][zdColumn] is DBNull) == false)
                                {
                                    Double.TryParse(dt.Rows[0][zdColumn].ToString(), out summaryAmount);
                                    avgAmount = summaryAmount / sampleCount;
                                }

                                ArrayList newList = new ArrayList();      //用于求中值

                                // The row filters match the first pass, so newList holds
                                // sampleCount values, and % is stripped only for columns marked in
                                // reDouble. Example: 1.5, 2 and -0.5 with mean 1 give squared
                                // deviations 0.25, 1 and 2.25, for a total of 3.5.
                                for (int i = 0; i < dtSource.Rows.Count; i++)
                                {
                                    if (dtSource.Rows[i][zdColumn] == DBNull.Value)
                                    {
                                        continue;
                                    }
                                    if (dtSource.Rows[i]["ISCHECKED"].ToString() == "False")
                                    {
                                        continue;
                                    }

                                    double tempString = 0;
                                    string value = dtSource.Rows[i][zdColumn].ToString();
                                    if (reDouble.Contains(zdColumn))
                                    {
                                        Double.TryParse(value.Replace("%", ""), out tempString);
                                    }
                                    else
                                    {
                                        Double.TryParse(value, out tempString);
                                    }
                                    newList.Add(tempString);
                                    supSummary = supSummary + Math.Pow(tempString - avgAmount, 2);
                                }

                                ArrayList OrderedHistoryList = SortList(newList);

                                // The median is read from the list SortList returns. For odd n it
                                // takes index (n+1)/2-1: if SortList gives -0.5, 1.5, 2, index 1
                                // gives 1.5. For even n it averages indices n/2-1 and n/2. A
                                // failure there is logged and rethrown, and the outer catch turns
                                // it into a null result.
                                int r = sampleCount % 2;
                                if (r == 1)
                                {
                                    dt.Rows[3][zdColumn] = Math.Round(System.Convert.ToDouble(OrderedHistoryList[(sampleCount + 1) / 2 - 1]), 5);
                                }
                                else
                                {
                                    try
                                    {
                                        if (OrderedHistoryList.Count != 0)
                                        {
                                            double firstMax = System.Convert.ToDouble(OrderedHistoryList[(sampleCount) / 2 - 1]);
                                            double secondMax = System.Convert.ToDouble(OrderedHistoryList[(sampleCount) / 2]);
                                            dt.Rows[3][zdColumn] = Math.Round((firstMax + secondMax) / 2, 5);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        LanraVel.LogWriter.Write("数据浏览器", ex.Message,
                                            LogScope.Error | LogScope.File | LogScope.Database);
                                        LanraVel.LogWriter.Write("数据浏览器", ex.StackTrace,
                                            LogScope.Error | LogScope.File | LogScope.Database);
                                        throw;
                                    }
                                }

                                // Sample variance and its root, divided by n-1, are written only
                                // when n > 1; the population ones, divided by n, are written for
                                // any nonzero n. With the 3.5 example, rows 9 and 7 get 1.75 and
                                // 1.32288, and rows 10 and 8 get 1.16667 and 1.08012. Errors here
                                // are logged and swallowed.
                                try
                                {
                                    if (sampleCount - 1 > 0)
                                    {
                                        dt.Rows[7][zdColumn] = Math.Round(Math.Sqrt(supSummary / (sampleCount - 1)), 5);
                                        dt.Rows[9][zdColumn] = Math.Round(supSummary / (sampleCount - 1), 5);
                                    }
                                    dt.Rows[8][zdColumn] = Math.Round(Math.Sqrt(supSummary / sampleCount), 5);
                                    dt.Rows[10][zdColumn] = Math.Round(supSummary / sampleCount, 5);
                                }
                                catch (Exception ex)
                                {
                                    LanraVel.LogWriter.Write("数据浏览器", ex.Message,
                                        LogScope.Error | LogScope.File | LogScope.Database);
                                    LanraVel.LogWriter.Write("数据浏览器", ex.StackTrace,
                                        LogScope.Error | LogScope.File | LogScope.Database);
                                }

                                supSummary = 0;
                            }
                        }

                        // For columns that held percent values, % is appended to every non-empty
                        // cell of rows 0 to 10.
                        foreach (string t in numberColumn)
                        {
                            var zdColumn = t;
                            if (reDouble.Contains(zdColumn))
                            {
                                for (int i = 0; i <= 10; i++)
                                {
                                    if (dt.Rows[i][zdColumn] is DBNull == false && dt.Rows[i][zdColumn].ToString() != "")
                                    {
                                        dt.Rows[i][zdColumn] = dt.Rows[i][zdColumn].ToString() + "%";
                                    }
                                }
                            }
                        }


                    }


                    // The weighted-average row is filled last, from the same filtered copy, and
                    // only then is the copy disposed.
                    CalcAccountZws(dt, dtSource);
                    dtSource.Dispose();
                    return dt;
                }
                catch (Exception ex)
                {
                    LanraVel.LogWriter.Write("数据浏览器", ex.Message,
                        LogScope.Error | LogScope.File | LogScope.Database);
                    LanraVel.LogWriter.Write("数据浏览器", ex.StackTrace,
                        LogScope.Error | LogScope.File | LogScope.Database);
                    return null;
                }
            }
        }

        /// <summary>
        /// 加权因子
        /// </summary>
        private void InitWeightedFactorList()
        {
            // Rebuilds the weighting drop-down from the columns after the first three whose
            // display format is Numeric. Each item shows a running number from 1, a dot and the
            // colInfos caption for its FieldName. It carries the column's Name, which
            // CalcAccountZws maps back to a FieldName.
            cbbEditBox.Properties.BeginUpdate();
            cbbEditBox.Properties.Items.Clear();
            for (int i = 3; i < gvStockPool.Columns.Count; i++)
            {
                GridColumn aaa = gvStockPool.Columns[i];
                if (aaa.DisplayFormat.FormatType == DevExpress.Utils.FormatType.Numeric)
                {
                    var item = new DropDownItem();
                    item.Name = (cbbEditBox.Properties.Items.Count + 1).ToString() + "." +
                                this.colInfos[aaa.FieldName].Caption;
                    item.Value = aaa.Name;
                    cbbEditBox.Properties.Items.Add(item);
                }
            }
            cbbEditBox.Properties.EndUpdate();
        }

        /// <summary>
        /// Choosing another weighting column requests a fresh statistics table through
        /// AsyncReflashAccountData.
        /// </summary>
        private void cbbEditBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.AsyncReflashAccountData();
        }

        /// <summary>
        /// 针对用安加权进行特殊处理
        /// </summary>
        /// <param name="accountsTable"></param>
        /// <param name="dtSource"></param>
        private void CalcAccountZws(DataTable accountsTable, DataTable dtSource)
        {
            try
            {
                // Nothing is done while _indexCount is -1, when either table is null, or when no
                // weighting column is selected. The target row is the one whose first cell reads
                // 加权平均; without it, the method returns.
                if (this._indexCount == -1) return;
                if (accountsTable == null || dtSource == null) return;
                if (cbbEditBox.SelectedItem == null) return;
                DataRow dataRow = null;
                foreach (DataRow dr in accountsTable.Rows)
                {
                    if (dr[0].ToString() == "加权平均")
                    {
                        dataRow = dr;
                        break;
                    }
                }
                if (dataRow == null)
                {
                    return;
                }
                string columnInfo = (cbbEditBox.SelectedItem as DropDownItem).Value;

                List<String> dateColumn = new List<string>();
                // First, the weighted-average cell of every non-fixed column whose type is neither
                // String nor DateTime is cleared. Columns that the second pass cannot fill
                // therefore stay empty.
                foreach (GridColumn column in gvStockPool.Columns)
                {
                    bool isShow = false;
                    if (IsNotFixedColumn(column.Name) == false) continue;;
                    if (column.ColumnType != typeof(String) && column.ColumnType != typeof(System.DateTime))
                    {
                        isShow = true;
                    }
                    else
                    {
                        isShow = false;
                    }

                    if (isShow)
                    {
                        var columnName = column.FieldName;
                        if (accountsTable.Columns.Contains(columnName))
                            dataRow[columnName] = DBNull.Value;
                    }
                }
                // The selected item's Value is a column Name; ColumnByName turns it into the
                // FieldName used to read weights from the source rows.
                columnInfo = gvStockPool.Columns.ColumnByName(columnInfo).FieldName;

                foreach (GridColumn column in gvStockPool.Columns)
                {

                    bool isShow = false;
                    if (IsNotFixedColumn(column.Name) == false) continue;;
                    if (column.ColumnType != typeof(String) && column.ColumnType != typeof(System.DateTime))
                    {
                        isShow = true;
                    }
                    else
                    {
                        isShow = false;
                    }

                    if (isShow)
                    {
                        var columnName = column.FieldName;
                        // Weighted mean = sum(weight × value) / sum(weight), with the selected
                        // column as weight and this column as value. It uses checked rows where
                        // both are non-null. Example: weights 2 and 3 with values 10 and 20 give
                        // 80 / 5 = 16. If the weight column is not in the source copy, the cell
                        // stays cleared.
                        double total = 0;
                        double quanzong = 0;
                        if (dtSource.Columns.Contains(columnInfo))
                        {

                            String ph = ""; //标识每一列是否为百分数
                            for (int i = 0; i < dtSource.Rows.Count; i++)
                            {
                                if (dtSource.Rows[i][columnInfo] == DBNull.Value ||
                                    dtSource.Rows[i][columnName] == DBNull.Value ||
                                    !Convert.ToBoolean(dtSource.Rows[i]["ISCHECKED"]))
                                {
                                    continue;
                                }

                                if (dtSource.Rows[i]["ISCHECKED"].ToString()== "False")
                                {
                                    continue;
                                }

                                double val = 0;
                                double quan = 0;
                                string temp = dtSource.Rows[i][columnInfo].ToString();
                                string temptwo = dtSource.Rows[i][columnName].ToString();

                                // Percent mode is fixed by the first row used. If either text
                                // there contains %, ph becomes "%" and % is stripped from both
                                // texts on every row; otherwise ph is a single space, meaning
                                // plain parsing. The empty string therefore means the mode is
                                // still undecided.
                                if (ph == "")   //根据百分数进行初始化
                                {
                                    if (temp.IndexOf("%") != -1 || temptwo.IndexOf("%") != -1)
                                    {
                                        ph = "%";
                                    }
                                    else
                                    {
                                        ph = " ";
                                    }
                                }

                                if (ph.Trim() != "")
                                {
                                    Double.TryParse(temp.Replace("%", ""), out val);
                                    Double.TryParse(temptwo.Replace("%", ""), out quan);
                                }
                                else
                                {
                                    Double.TryParse(temp, out val);
                                    Double.TryParse(temptwo, out quan);
                                }

                                total = total + val * quan;
                                quanzong = quanzong + val;
                            }

                            // The space marker is turned back into plain mode. A zero weight sum
                            // leaves the cell empty; in percent mode the rounded result is stored
                            // as text with % appended.
                            if (ph == " ") ph = "";
                            if (quanzong == 0)
                            {
                                dataRow[columnName] = DBNull.Value;
                            }
                            else
                            {
                                if (ph == "")
                                {
                                    dataRow[columnName] = Math.Round((total / quanzong), 5);
                                }
                                else
                                {
                                    dataRow[columnName] = Math.Round((total / quanzong), 5) + ph;
                                }
                            }

                        }


                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the weighted-average row can be left partly
                // filled.
                LogWriter.Write("数据浏览器", ex.Message, LogScope.Error | LogScope.File | LogScope.Database);
                LogWriter.Write("数据浏览器", ex.StackTrace, LogScope.Error | LogScope.File | LogScope.Database);

            }
        }

        /// <summary>
        /// Each statistics check box rebinds the statistics grid from
        /// GetCheckedVisableDataTableRows, then resizes and shows it via
        /// BulidCalcGridHeightAndShow.
        /// </summary>
        private void chkQH_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkSSPJ_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkZD_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkBZC_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkFC_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkJS_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkZWS_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkZX_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }
        private void chkZTBZC_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkZTFC_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
        }

        private void chkJQPJ_CheckedChanged(object sender, EventArgs e)
        {
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
            BulidCalcGridHeightAndShow();
            // When checked, the first weighting column is selected, every bound column after the
            // first three is added to countFields under its lock, and a refresh is requested.
            // GridBindingSource is read here, so it must not be null.
            if (chkJQPJ.Checked)
            {
                if (cbbEditBox.Properties.Items.Count > 0)
                {
                    cbbEditBox.SelectedIndex = 0;
                }
                lock (countFields)
                {
                    for (int i = 3; i < GridBindingSource.Columns.Count; i++)
                    {
                        if (countFields.Contains(GridBindingSource.Columns[i].ColumnName) == false)
                        {
                            countFields.Add(GridBindingSource.Columns[i].ColumnName);
                        }
                    }
                }
                this.AsyncReflashAccountData();
            }
        }

        private void btnPalSelectAll_Click(object sender, EventArgs e)
        {
            // Selecting or clearing all rows runs under thisLock, the same lock
            // SyncGetReflashAccountData takes. Statistics info is rebuilt at once; the statistics
            // table is refreshed only when IsCalculation is true.
            lock (thisLock)
            {
                this.SelectAllRows();
                this.BuildStatisticsInfos();
                if (IsCalculation)
                {
                    this.AsyncReflashAccountData();
                }
            }
        }

        private void btnPalUnSelectAll_Click(object sender, EventArgs e)
        {
            lock (thisLock)
            {
                this.UnselectAllRows();
                this.BuildStatisticsInfos();
                if (IsCalculation)
                {
                    this.AsyncReflashAccountData();
                }
            }
        }

        private void btnPalUpFilter_Click(object sender, EventArgs e)
        {
            // The up and down filters run without thisLock and request a statistics refresh only
            // when IsCalculation is true.
            this.UpTiChuRows();
            if (IsCalculation)
            {
                this.AsyncReflashAccountData();
            }
        }

        private void btnPalDownFilter_Click(object sender, EventArgs e)
        {
            this.DownTiChuRows();
            if (IsCalculation)
            {
                this.AsyncReflashAccountData();
            }
        }

        private void gvGridCount_Click(object sender, EventArgs e)
        {
            // Clicking the statistics grid rebinds it without resizing it.
            gcGridCount.DataSource = GetCheckedVisableDataTableRows();
        }

        private void gcStcokPool_Click(object sender, EventArgs e)
        {
            // Clicking the pool grid only repaints its view.
            gvStockPool.Invalidate();
        }

        private void gcStockPool_DoubleClick(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
