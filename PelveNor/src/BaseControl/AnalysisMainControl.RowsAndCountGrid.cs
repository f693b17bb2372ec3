/*
 * Keeps a stock pool grid (gcStockPool/gvStockPool) and a statistics grid below it
 * (gcGridCount/gvGridCount) in step. When index data arrives, GetOneIndexDataOnceMoreComplete
 * rebinds the pool grid to GridBindingSource, gives decimal indicator columns a four-decimal
 * format when their unit proportion is large, restores focus and scroll, and asks for new
 * statistics if the panel is on. A statistics request adds the field names from column 3 onward to
 * countFields and sets beginCount. The background loop CheckCount watches that flag, fetches a
 * result table and hands it to RefreshCountGrid on the UI thread. Rows count toward the statistics
 * through their ISCHECKED column, which the weed-up, weed-down, select-all and invert actions
 * rewrite.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CyriTo;
using WellaNia;
using WellaNia.XtraGrid;
using LanraVel;
using LordeRex;
using LordeRex.Unit;
using QuateMex.DataService;
using QuateMex.Entity;
using PelveNor.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraEditors.Repository;


#endregion

namespace PelveNor.BaseControl
{
    /// <summary>
    /// 选股池和相关对象
    /// </summary>
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        /// <summary>
        /// Runs when a round of index data is complete. It rebinds the pool grid and reformats its
        /// columns inside one BeginUpdate/EndUpdate pair, restores the user's position, optionally
        /// refreshes statistics, and then unlocks the menu buttons.
        /// </summary>
        public void GetOneIndexDataOnceMoreComplete()
        {
            // A disposed control can no longer touch its grids, so the whole refresh is skipped.
            if (this.IsDisposed)
                return;
            // Focus and top row are captured before the data source is reset, because rebinding
            // can move both.
            SavePreSelectionState();
            // Batches all the format changes below into one repaint. It is paired with EndUpdate
            // after the loop.
            gcStockPool.BeginUpdate();
            gcStockPool.DataSource = GridBindingSource;

            //按单位设置列的显示格式
            for (int i = 0; i < gvStockPool.Columns.Count; i++)
            {
                // Each column has its own try, so an error on one column is logged and the loop
                // goes on to format the rest.
                try 
	            {
                    // GetColType returns null when no DataTable column has this field name, so
                    // grid columns without backing data are left as they are.
                    Type t = GetColType(GridBindingSource, gvStockPool.Columns[i].FieldName);
                    if (t == null)
                    {
                        continue;
                    }
                    // The column Tag is expected to be a Hashtable that holds the column's
                    // Indicator under the key "IndicatorObj". Other Tags are skipped.
                    System.Collections.Hashtable hash = gvStockPool.Columns[i].Tag as System.Collections.Hashtable;
                    if(hash != null && hash.Count>0)
                    {
                        try
                        {
                            Indicator indicator = hash["IndicatorObj"] as Indicator;
                            // The type is compared by its full name, so only System.Decimal
                            // columns are considered for reformatting.
                            if(indicator != null && t.ToString().Equals("System.Decimal"))
                            {
                                // A proportion of 1 is the fallback. It stays in place when no
                                // parameter of type "261" exists, and then the format is left
                                // unchanged.
                                decimal unitProportion = new decimal(1);
                                // ParaMeters holds a JSON list of parameters. A parse failure
                                // drops into the inner catch and is logged for this column only.
                                var paralst = JSONHelper.DeserializeObject<List<LanraVel.ObjectParamter>>(indicator.ParaMeters);
                                foreach (var paraItem in paralst)
                                {
                                    if (paraItem.Type.Equals("261"))
                                    {
                                       // Only the first parameter of type "261" is used, because
                                       // the loop breaks after it.
                                       unitProportion =UnitDataHandle.GetUnitProportion(paraItem.DefaultValue.ToString());
                                       break;
                                    }
                                }
                                // Only proportions of at least 1.5 switch to the custom format.
                                // With "#,##0.0000", a value of 12345.6789 shows as 12,345.6789,
                                // while a proportion of 1 keeps the column's existing format.
                                if (unitProportion >= (decimal)1.5)
                                {
                                    //按比例进行大小处理
                                    gvStockPool.Columns[i].DisplayFormat.FormatString = "#,##0.0000";
                                    gvStockPool.Columns[i].DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
                                }
                            }
                        }
                        catch(Exception e)
                        {
                            LanraVel.LogWriter.Write("数据浏览器", e.Message + System.Environment.NewLine + e.StackTrace, LogScope.TraceError);
                        }
                    }
	            }
	            catch (Exception ex)
	            {
                    LanraVel.LogWriter.Write("数据浏览器", ex.Message + System.Environment.NewLine + ex.StackTrace, LogScope.TraceError);
	            }
            }
            gcStockPool.EndUpdate();
            // Position is restored after EndUpdate, so the saved handles apply to the rebound
            // rows.
            ResumePreSelectionState();
            if (IsCalculation) //当统计显示状态时
            {
                // Invoke runs the statistics request through the control's UI thread. It only sets
                // countFields and the beginCount flag that CheckCount polls.
                ReflashAccountDataHandler d = AsyncReflashAccountData;
                Invoke(d);
            }
            // Menu buttons are unlocked only after rebinding and the optional statistics request
            // are done.
            UnLockMenuBtn();
        }

        /// <summary>
        /// Stores the focused row handle and top visible row in fields that only
        /// ResumePreSelectionState reads back.
        /// </summary>
        private void SavePreSelectionState()
        {
            foucusRowIndex = gvStockPool.FocusedRowHandle;
            topRowIndex = gvStockPool.TopRowIndex;
        }

        private void ResumePreSelectionState()
        {
            gvStockPool.FocusedRowHandle = foucusRowIndex;
            // Clears the selection of row handle 0 and then selects the saved row. If the saved
            // handle is 0, that row ends up selected again.
            gvStockPool.UnselectRow(0);
            gvStockPool.SelectRow(foucusRowIndex);

            // The top row is set last, so the scroll position matches what it was before
            // rebinding.
            gvStockPool.TopRowIndex = topRowIndex;
        }

        /// <summary>
        /// 获取列的属性值
        /// </summary>
        private Type GetColType(DataTable GridBindingSource, string p)
        {
            // Stays null when no column matches. The search uses an exact, case-sensitive
            // ColumnName comparison and stops at the first match.
            Type type = null;
            for (int i = 0; i < GridBindingSource.Columns.Count; i++ )
            {
                if (GridBindingSource.Columns[i].ColumnName.Equals(p))
                {
                    type = GridBindingSource.Columns[i].DataType; break;
                }
            }
            return type;
        }

        /// <summary>
        /// GridCount表格话隐藏
        /// </summary>
        public void GridCountDisable()
        {
            // The statistics grid is collapsed to zero height rather than hidden. The button
            // caption changes to the "show" text, and CheckCount fetches only while the caption
            // reads "隐藏统计数据", so background statistics stop as well.
            gcGridCount.Height = 0;
            pcCheckedList.Visible = false;
            btnShowData.Caption = "显示统计数据";
        }

        /// <summary>
        /// 添加指标来修改集合
        /// </summary>
        private void ChangeColumn()
        {
            //水平滚动位置保持一致
            gvStockPool.LeftCoord = gvGridCount.LeftCoord;

            if (_noOtherColumnHandler != null)
            {
                // The handler is told whether more columns exist than the three fixed stock
                // columns.
                _noOtherColumnHandler(gvStockPool.Columns.Count > 3, null);
            }
            //计算gvStockPool标题头部的最大高度
            _heightMax = -1;
            foreach (GridColumn col in gvStockPool.Columns)
            {
                if(colInfos.ContainsKey(col.FieldName))
                {
                    // Measures the caption that includes parameters and adds 4 px of padding. The
                    // tallest caption wins, for example captions of 17 and 31 px give 35.
                    int captionHeight = ToolBarHelper.GetStringHeight(CreateGraphics(), gcStockPool.Font, colInfos[col.FieldName].CaptionHasParam) + 4;
                    if (captionHeight > _heightMax)
                    {
                        _heightMax = captionHeight;
                    }
                }
            }

            // ShowColumnCaption is called only after _heightMax holds its final value for this
            // column set.
            ShowColumnCaption();
        }


        /// <summary>
        /// 前3列等宽
        /// </summary>
        private void EqGridWidth()
        {
            //前三列必须都是股票的相关信息
            gvGridCount.Columns[0].Width = gvStockPool.Columns[0].Width+gvStockPool.Columns[1].Width+gvStockPool.Columns[2].Width + 50;
        }

        /// <summary>
        /// 获取选中的股票数量
        /// </summary>
        private int GetCheckedRowCount()
        {
            // Returns 0 when the grid is not bound to a DataTable.
            DataTable dtData = gcStockPool.DataSource as DataTable;
            if (dtData != null)
            {
                // DataTable.Select counts the rows whose ISCHECKED value is true, and the length
                // of the result is the count.
                DataRow[] drs = dtData.Select(" ISCHECKED = true");
                return drs.Length;
            }
            return 0;
        }


        /// <summary>
        /// 设置统计面板显示或隐藏
        /// </summary>
        public bool ChangeVisable()
        {
            // Updates are suspended while the visibility flips, so the statistics grid repaints
            // once.
            gvGridCount.BeginUpdate();
            pcCheckedList.SuspendLayout();
            // Toggles the panel, and IsCalculation always mirrors its new visibility. Other
            // methods use IsCalculation to decide whether to refresh statistics.
            IsCalculation = pcCheckedList.Visible = (!pcCheckedList.Visible);
            if (!IsCalculation) pcCheckedList.ResumeLayout(true);
            gvGridCount.EndUpdate();
            return pcCheckedList.Visible;
        }
       
        /// <summary>
        /// Paints a checkbox in rectangle r using the chkItems repository item's own view info and
        /// painter. This way it looks like the grid's editors.
        /// </summary>
        protected void DrawCheckBox(Graphics g, Rectangle r, bool @checked)
        {
            //创建一个用于呈现复选框的绘图工具
            //用于定义复选框外观和行为的类
            CheckEditViewInfo info = chkItems.CreateViewInfo() as CheckEditViewInfo;
            CheckEditPainter painter = chkItems.CreatePainter() as CheckEditPainter;
            info.EditValue = @checked;
            info.Bounds = r;
            // The view info has to be calculated for these bounds and this value before the
            // painter can draw it.
            info.CalcViewInfo(g);
            //用于呈现
            //复合控件和简单控件的类
            ControlGraphicsInfoArgs args = new ControlGraphicsInfoArgs(info, new GraphicsCache(g), r);
            painter.Draw(args);
            // The GraphicsCache created for this one draw is disposed right away. The Graphics it
            // wraps belongs to the caller.
            args.Cache.Dispose();
        }


        /// <summary>
        /// Cuts the table down in place to SECURITYCODE, SECURITYSHORTNAME and ISCHECKED. A null
        /// table is left alone.
        /// </summary>
        private void BindingBlockToGrid(DataTable dataTable)
        {
            if (dataTable != null)
            {
                // Columns are gathered first and removed in a second loop, because removing from
                // Columns while enumerating it would break the foreach.
                List<DataColumn> removeColumns = new List<DataColumn>();
                bool hasCheckBox = false;
                foreach (DataColumn item in dataTable.Columns)
                {
                    if (item.ColumnName != "SECURITYCODE" && item.ColumnName != "SECURITYSHORTNAME" && item.ColumnName != "ISCHECKED")
                    {
                        removeColumns.Add(item);
                    }
                    if (item.ColumnName == "ISCHECKED")
                    {
                        hasCheckBox = true;
                    }
                }
                foreach (DataColumn dataColumn in removeColumns)
                {
                    dataTable.Columns.Remove(dataColumn);
                }
                // ISCHECKED is added only when no column named "ISCHECKED" was found. Its
                // default of true marks every row as ticked.
                if (!hasCheckBox)
                {
                    DataColumn colCheckbox = new DataColumn("ISCHECKED", typeof(bool));
                    colCheckbox.DefaultValue = true;
                    dataTable.Columns.Add(colCheckbox);
                }
            }
        }

        /// <summary>
        /// 查询传入值
        /// </summary>
        /// <param name="_dt"></param>
        private void GetStockCodeAndPublishCode(DataTable _dt)
        {
            // Works on a copy, so the rows stored in stockBlockDetails belong to that copy and not
            // to the caller's table.
            DataTable dt = _dt.Copy();
            int SECURITYCODEIndex = -1;
            int PUBLISHCODEIndex = -1;
            //找到这两个列的位置
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                // Matches on Caption, not ColumnName. A DataColumn's caption defaults to its name
                // unless one is set.
                if (dt.Columns[i].Caption == "SECURITYCODE")
                {
                    SECURITYCODEIndex = i;
                }
                if (dt.Columns[i].Caption == "PUBLISHCODE")
                {
                    PUBLISHCODEIndex = i;
                }
            }
            // Nothing is stored unless both SECURITYCODE and PUBLISHCODE are found.
            if (PUBLISHCODEIndex != -1 && SECURITYCODEIndex != -1)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string sRowSecuCode = dt.Rows[i][SECURITYCODEIndex].ToString();
                    string sRowPublishCode = dt.Rows[i][PUBLISHCODEIndex].ToString();
                    // Only the first row for each security code is kept. Later rows with the same
                    // code are ignored.
                    if (!stockBlockDetails.ContainsKey(sRowSecuCode))
                    {
                        stockBlockDetails.Add(sRowSecuCode, dt.Rows[i]);
                    }
                }
            }
        }

        //触发生成Excel的事件
        public void btnExportAll_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Forwards the click to the export handler. Nothing happens if none is subscribed.
            if (_exportExcelHandler != null)
            {
                _exportExcelHandler(sender, e);
            }
        }

        //剔除选中行以上的行
        public void btnWeedUp_ItemClick(object sender, ItemClickEventArgs e)
        {
            UpTiChuRows();
            // Statistics are recalculated only while the statistics panel is on.
            if (IsCalculation) //刷新统计面板数据
            {
                AsyncReflashAccountData();
            }
        }

        //剔除选中行以下的行
        public void btnWeedDown_ItemClick(object sender, ItemClickEventArgs e)
        {
            DownTiChuRows();
            if (IsCalculation) //刷新统计面板数据
            {
                // The same refresh as after weeding upward, here applied after the rows below the
                // selection are unticked.
                AsyncReflashAccountData();
            }
        }

        /// <summary>
        /// 向上剔除行
        /// </summary>
        private void UpTiChuRows()
        {
            // Only the first selected row handle matters. With no selection, nothing changes.
            int[] rows = gvStockPool.GetSelectedRows();
            if (!(rows.Length > 0)) return;

            // Unticks every row handle before the selection. For example, a first selected handle
            // of 3 unticks handles 0, 1 and 2, and the selected row stays ticked.
            for (int i = 0; i < rows[0]; i++)
            {
                DataRow row = gvStockPool.GetDataRow(i);
                row["ISCHECKED"] = "False";
            }
            // RefreshData redraws the grid from the changed rows, and BuildStatisticsInfos then
            // recomputes the summary.
            gvStockPool.RefreshData();
            BuildStatisticsInfos();
        }

        /// <summary>
        /// 向下剔除行
        /// </summary>
        private void DownTiChuRows()
        {
            int[] rows = gvStockPool.GetSelectedRows();
            if (!(rows.Length > 0)) return;

            // Starts just after the selected row and runs to RowCount - 1. For example, with 10
            // rows and handle 3 selected, handles 4 to 9 are unticked.
            for (int i = rows[0] + 1; i < gvStockPool.RowCount; i++)
            {
                DataRow row = gvStockPool.GetDataRow(i);
                row["ISCHECKED"] = "False";
            }
            gvStockPool.RefreshData();
            BuildStatisticsInfos();
        }

        /// <summary>
        /// 全部选中
        /// </summary>
        private void SelectAllRows()
        {
            DataTable dtData = gcStockPool.DataSource as DataTable;
            // Ticks every row of the bound table, including rows that are not visible.
            if (dtData != null) foreach (DataRow row in dtData.Rows) row["ISCHECKED"] = true;
            // Invalidate only repaints. Unlike the weed actions, statistics are not rebuilt here.
            gvStockPool.Invalidate();
        }

        //反选
        private void UnselectAllRows()
        {
            DataTable dtData = gcStockPool.DataSource as DataTable;
            if (dtData != null)
            {
                foreach (DataRow row in dtData.Rows)
                {
                    // Inverts each row's tick, so ticked rows become unticked and the other way
                    // round.
                    row["ISCHECKED"] = !Convert.ToBoolean(row["ISCHECKED"]);
                }
            }
            gvStockPool.Invalidate();
        }

        /// <summary>
        /// Worker loop for statistics. It waits 5 s, then polls every 10 ms until threadIsRunning
        /// turns false or the application exits. Any exception that escapes is logged and ends the
        /// loop.
        /// </summary>
        private void CheckCount()
        {
            try
            {
                System.Threading.Thread.Sleep(5000);
                while (this.threadIsRunning)
                {
                    if (AppHost.IsExit) break;
                    if (beginCount)
                    {
                        // The flag is cleared before fetching, so a StartCount call during a fetch
                        // causes one more pass afterwards. A request made while the panel is
                        // hidden is simply dropped.
                        beginCount = !beginCount;
                        if (btnShowData.Caption == "隐藏统计数据")
                        {
                            // The fetch runs on this worker thread, so a slow query does not block
                            // the UI.
                            DataTable result = SyncGetReflashAccountData();
                            if (result != null)
                            {
                                // BeginInvoke needs a window handle. Without one, the result is
                                // discarded.
                                if (this.IsHandleCreated)
                                {
                                    try
                                    {
                                        // Posts the result to the UI thread without waiting.
                                        // RefreshCountGrid then binds it there.
                                        this.BeginInvoke(new RefreshCountDelegate(RefreshCountGrid), new object[] { result });
                                    }
                                    catch (Exception ex)
                                    {
                                        LanraVel.LogWriter.Write("数据浏览器", ex.Message, LogScope.Trace);
                                        LanraVel.LogWriter.Write("数据浏览器", ex.StackTrace, LogScope.Trace);
                                    }
                                }
                            }
                        }
                        System.Threading.Thread.Sleep(10);
                    }
                    System.Threading.Thread.Sleep(10);
                }
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("数据浏览器", ex.Message, LogScope.Trace);
                LanraVel.LogWriter.Write("数据浏览器", ex.StackTrace, LogScope.Trace);
            }
        }
        
        public void RefreshCountGrid(DataTable result)
        {
            try
            {
                // The new result replaces CalcGridAllData, so the filtering below works on fresh
                // values.
                this.CalcGridAllData = result;
                DataTable dt = GetCheckedVisableDataTableRows();
                foreach (GridColumn gcTemp in gvGridCount.Columns)
                {
                    // Every statistics column except the caption column binds to the field that
                    // matches its Name.
                    if (gcTemp.Name != "CaptionColumn")
                    {
                        gcTemp.FieldName = gcTemp.Name;
                        //格式化数值
                        for (int i = 3; i < gvStockPool.Columns.Count; i++)
                        {
                            if (gvStockPool.Columns[i].Name == gcTemp.Name)
                            {
                                gcTemp.DisplayFormat.FormatType = gvStockPool.Columns[i].DisplayFormat.FormatType;
                                gcTemp.DisplayFormat.FormatString = gvStockPool.Columns[i].DisplayFormat.FormatString;
                                break;
                            }
                        }
                    }
                }
                gcGridCount.BeginUpdate();
                // The previous bound table is disposed before the new one is bound. This does not
                // affect CalcGridAllData, because GetCheckedVisableDataTableRows returns a copy.
                if (gcGridCount.DataSource != null)
                {
                    (gcGridCount.DataSource as DataTable).Dispose();
                    gcGridCount.DataSource = null;
                }
                gcGridCount.DataSource = dt;
                gcGridCount.EndUpdate();

                // Statistics info is rebuilt after the grid shows the new rows.
                BuildStatisticsInfos();
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据浏览器", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Trace);
            }
        }

        /// <summary>
        /// 开启统计条件
        /// </summary>
        public void StartCount()
        {
            // Only raises the flag. CheckCount does the work on its next poll, within about 10 ms
            // once its start-up wait is over.
            beginCount = true;
        }

        /// <summary>
        /// 异步请求刷新数据
        /// </summary>
        public void AsyncReflashAccountData()
        {
            //把gvGridCount的列添加到容器
            for (int i = 3; i < gvStockPool.Columns.Count;i++)
            {
                // Each field name is added under a lock on countFields, so other code that takes
                // the same lock never sees the list mid-update. Names are only added here, never
                // removed, and duplicates are skipped.
                lock(countFields)
                {
                    string fieldName = gvStockPool.Columns[i].FieldName;
                    if (!countFields.Contains(fieldName))
                    {
                        countFields.Add(fieldName);
                    }
                } 
            }
            // The flag is set only after all field names are in countFields, so the next fetch
            // includes every current column.
            this.StartCount();
            BuildStatisticsInfos();
        }

        public DataTable InitAccountsTable()
        {
            // Builds the statistics layout: a CAPTION column and eleven rows in a fixed order,
            // from sum (0) to population variance (10).
            DataTable dt = new DataTable();
            
            dt.Columns.Add(new DataColumn("CAPTION"));
            
            DataRow row0 = dt.NewRow();
            DataRow row1 = dt.NewRow();
            DataRow row2 = dt.NewRow();
            DataRow row3 = dt.NewRow();
            DataRow row4 = dt.NewRow();
            DataRow row5 = dt.NewRow();
            DataRow row6 = dt.NewRow();
            DataRow row7 = dt.NewRow();
            DataRow row8 = dt.NewRow();
            DataRow row9 = dt.NewRow();
            DataRow row10 = dt.NewRow();

            // _accountArray keeps the same row objects in the same order.
            // GetCheckedVisableDataTableRows removes rows by these positions.
            _accountArray[0] = row0;
            _accountArray[1] = row1;
            _accountArray[2] = row2;
            _accountArray[3] = row3;
            _accountArray[4] = row4;
            _accountArray[5] = row5;
            _accountArray[6] = row6;
            _accountArray[7] = row7;
            _accountArray[8] = row8;
            _accountArray[9] = row9;
            _accountArray[10] = row10;

            row0[0] = "总和";
            row1[0] = "算术平均";
            row2[0] = "计数";
            row3[0] = "中位数";
            row4[0] = "加权平均";
            row5[0] = "最大";
            row6[0] = "最小";
            row7[0] = "标准差";
            row8[0] = "总体标准差";
            row9[0] = "方差";
            row10[0] = "总体方差";

            // Rows are added in array order, so the row positions match the checkbox mapping used
            // when filtering.
            for (int i = 0; i < _accountArray.Length; i++)
                dt.Rows.Add(_accountArray[i]);

            return dt;
        }

        private void InitGridAccount(DataTable dtDatasource)
        {
            // Only runs when the pool has more than the three fixed stock columns.
            if (gvStockPool.Columns.Count > 3)
            {
                DataTable dtColSource = gcStockPool.DataSource as DataTable;
                foreach (GridColumn col in gvStockPool.Columns)
                {
                    string fieldName = col.FieldName;
                    if (IsNotFixedColumn(fieldName))
                    {
                        // Looks up the statistics column by the pool column's Name and binds it to
                        // the same field.
                        GridColumn colGrid = gvGridCount.Columns.ColumnByName(col.Name);
                        if (colGrid != null) 
                            colGrid.FieldName = fieldName;

                        // Columns.Add(name) creates a string column. Missing fields are added to
                        // both the statistics table and the pool's bound table so every field
                        // resolves.
                        if (!dtDatasource.Columns.Contains(fieldName))
                            dtDatasource.Columns.Add(fieldName);

                        if (dtColSource != null)
                        {
                            if (!dtColSource.Columns.Contains(fieldName))
                                dtColSource.Columns.Add(fieldName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 计算面板显示
        /// </summary>
        public void BulidCalcGridHeightAndShow()
        {
            // Each statistics row gets 19 px. For example, 5 visible rows give a grid 95 px high.
            int height = gcGridCount.MainView.RowCount * 19;
            if (gcGridCount.Height != height)
            {
                gcGridCount.Height = gcGridCount.MainView.RowCount * 19;
            }
            // The statistics grid sits at the bottom of panel1, and the pool grid takes the rest.
            // For example, with panel1 at 400 px and 5 rows, the pool grid is 305 px high.
            gcGridCount.Location = new Point(0, panel1.Height - gcGridCount.Height);
            gcStockPool.Height = panel1.Height - gcGridCount.Height;
        }

        /// <summary>
        /// 获取集合列相关的统计值
        /// </summary>
        public DataTable GetCheckedVisableDataTableRows()
        {
            // The statistics table is created lazily, with empty values, the first time it is
            // needed.
            if (CalcGridAllData == null)
            {
                CalcGridAllData = InitAccountsTable();
                InitGridAccount(CalcGridAllData);
            }
            if (CalcGridAllData != null)
            {
                // Filtering works on a copy, so CalcGridAllData keeps all eleven rows for the next
                // call.
                DataTable dtSource = CalcGridAllData.Copy();
                List<DataRow> removeRows = new List<DataRow>();
                _indexCount = -1;
                if (!chkQH.Checked) //各项统计值的显示隐藏
                {
                    // Rows are collected first and removed together later. Removing them one by
                    // one here would shift the indexes 0 to 10 that each checkbox relies on.
                    if (dtSource.Rows.Count > 0) { removeRows.Add(dtSource.Rows[0]); }
                }
                if (!chkSSPJ.Checked)
                {
                    if (dtSource.Rows.Count > 1) { removeRows.Add(dtSource.Rows[1]); }
                }
                if (!chkJS.Checked)
                {
                    if (dtSource.Rows.Count > 2) { removeRows.Add(dtSource.Rows[2]); }
                }
                if (!chkZWS.Checked)
                {
                    if (dtSource.Rows.Count > 3) { removeRows.Add(dtSource.Rows[3]); }
                }
                if (!chkJQPJ.Checked)
                {
                    if (dtSource.Rows.Count > 4) { removeRows.Add(dtSource.Rows[4]); }
                }
                // No row has been removed yet at this point, so _indexCount is the last index of
                // the full table, which is 10 for eleven rows.
                _indexCount = dtSource.Rows.Count - 1;
                if (!chkZD.Checked)
                {
                    if (dtSource.Rows.Count > 5) { removeRows.Add(dtSource.Rows[5]); }
                }
                if (!chkZX.Checked)
                {
                    if (dtSource.Rows.Count > 6) { removeRows.Add(dtSource.Rows[6]); }
                }
                if (!chkBZC.Checked)
                {
                    if (dtSource.Rows.Count > 7) { removeRows.Add(dtSource.Rows[7]); }
                }
                if (!chkZTBZC.Checked)
                {
                    if (dtSource.Rows.Count > 8) { removeRows.Add(dtSource.Rows[8]); }
                }
                if (!chkFC.Checked)
                {
                    if (dtSource.Rows.Count > 9) { removeRows.Add(dtSource.Rows[9]); }
                }
                if (!chkZTFC.Checked)
                {
                    if (dtSource.Rows.Count > 10) { removeRows.Add(dtSource.Rows[10]); }
                }

                if (removeRows.Count > 0)
                {
                    for (int i = 0; i < removeRows.Count; i++)
                    {
                        dtSource.Rows.Remove(removeRows[i]);
                    }
                }
                // AcceptChanges marks the remaining rows as unchanged before the copy is bound.
                dtSource.AcceptChanges();
                return dtSource;
            }
            else
                return null;
        }

        /// <summary>
        /// 根据显示名称找到对应的列
        /// </summary>
        private int GetNumByCaption(string caption)
        {
            foreach(GridColumn col in gvStockPool.Columns)
            {
                // Line breaks in a caption are compared as spaces, so a caption "A\r\nB" matches
                // "A B". Returns -1 when no caption matches.
                if (col.Caption.Replace("\r\n", " ") == caption)
                    return gvStockPool.Columns.IndexOf(col);
            }
            return -1;
        }

        private void gvGridCount_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            // The row's CAPTION tells which statistic is being drawn, and that decides the
            // formatting.
            string sCaptionTemp = gvGridCount.GetRowCellValue(e.RowHandle, "CAPTION").ToString();
            // The caption column keeps the grid's default drawing.
            if (e.Column != gvGridCount.Columns[0]) //判断不等于第0列
            {
                Font font = new Font("SimSun", (float)9, FontStyle.Regular);
                Brush partnerBrush = new SolidBrush(Color.FromArgb(32, 31, 53));
                // Count cells are drawn as whole numbers, right-aligned. For example, "12.0" is
                // drawn as "12", and text that does not parse is drawn as "0".
                if (sCaptionTemp == "计数")
                {
                    double dVal = 0d;
                    if (e.CellValue != null)
                    {
                        double.TryParse(e.CellValue.ToString(), out dVal);
                    }
                    SizeF optionWidth = e.Graphics.MeasureString(dVal.ToString("0"), font);
                    e.Graphics.DrawString(dVal.ToString("0"), font, partnerBrush, e.Bounds.Right - optionWidth.Width,
                                          e.Bounds.Y + e.Bounds.Height / 2 - optionWidth.Height / 2);
                    e.Handled = true;
                }
                else
                {
                    // An empty cell shows emptyWords, centered.
                    if (e.CellValue ==null ||e.CellValue.ToString().Length == 0)
                    {
                        SizeF optionWidth = e.Graphics.MeasureString(emptyWords, font);
                        e.Graphics.DrawString(emptyWords, font, partnerBrush, e.Bounds.X + e.Bounds.Width/2 - optionWidth.Width/2,
                                             e.Bounds.Y + e.Bounds.Height / 2 - optionWidth.Height / 2);
                        e.Handled = true;
                    }
                    else
                    {
                        //小数和千位分隔符
                        SizeF m_FormateSizef = e.Graphics.MeasureString(e.DisplayText, font);
                        // Text wider than the cell minus 5 px is shortened with an ellipsis.
                        if(m_FormateSizef.Width > e.Bounds.Width - 5)//文字未能完整显示
                        {

                            string FinalShowCaption = string.Empty;
                            // Grows the prefix one character at a time and stops at the first
                            // prefix whose text plus "..." is wider than the limit. That string is
                            // what gets drawn, right-aligned.
                            for (int j = 0; j < e.DisplayText.Length; j++)
                            {
                                FinalShowCaption = e.DisplayText.Substring(0, j+1) + "...";
                                SizeF formatSizef = e.Graphics.MeasureString(FinalShowCaption, font);

                                float nWidth = formatSizef.Width;
                                if (nWidth > e.Bounds.Width - 5)
                                {
                                    break;
                                }
                            }
                            m_FormateSizef = e.Graphics.MeasureString(FinalShowCaption, font);
                            e.Graphics.DrawString(FinalShowCaption, font, partnerBrush, e.Bounds.Right - m_FormateSizef.Width,
                                                      e.Bounds.Y + e.Bounds.Height / 2 - m_FormateSizef.Height / 2);
                        }
                        else
                        {
                            e.Graphics.DrawString(e.DisplayText, font, partnerBrush, e.Bounds.Right - m_FormateSizef.Width,
                                              e.Bounds.Y + e.Bounds.Height / 2 - m_FormateSizef.Height / 2);
                        }

                        // Handled stops the grid from drawing the default text over the custom
                        // text.
                        e.Handled = true;
                    }
                }
                // The brush is created anew for each cell and disposed here.
                partnerBrush.Dispose();
            }
        }
    }
}
