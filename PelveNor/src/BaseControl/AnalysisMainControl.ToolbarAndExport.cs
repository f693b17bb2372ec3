/*
 * Holds the toolbar button handlers, the custom drawing of the stock grid and the Excel export for
 * the analysis grid control. Export takes the checked rows of gvStockPool in on-screen column
 * order through GetGridDataTableForVisible, drops unbound columns, turns dates into text, sets
 * captions from colInfos, reshapes the gvGridCount statistics table to match, and passes both
 * tables to the export service. Several buttons only forward to handler fields or to methods kept
 * elsewhere in the class, and the row deletion buttons rebuild statistics and refresh account data
 * when IsCalculation is set. The statistics grid gvGridCount is kept in step with gvStockPool on
 * scroll, column moves and width changes, with a column offset of two.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using CyriTo;
using LanraVel;
using LordeRex;
using DraviNix;
using QuateMex;
using QuateMex.DataService;
using QuateMex.Entity;
using PelveNor.Comm;
using ZenraBex;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.Utils.Drawing;
using DevExpress.Data;



namespace PelveNor.BaseControl
{
    public partial class AnalysisMainControl : UserControl, IndexDataCallBack
    {
        /// <summary>
        /// Marker words searched for in rating cell text; gvStockPool_CustomDrawCell removes the
        /// marker and draws Star after the remaining text, in red for RedStar and blue for
        /// BuleStar.
        /// </summary>
        private static readonly string RedStar = "红星";
        private static readonly string BuleStar = "蓝星";

        private static readonly string Star = "★";

        //  增加现债指标列表
        public static List<string> BondNeedAuthenticationIndex = new List<string>();

        /// <summary>
        /// Fills the list once per type. ContainsConstrainedBondIndex matches these entries as
        /// substrings of column captions, so any caption containing one of them is shown locked to
        /// users who are not debt members. The list is public and mutable, so entries added
        /// elsewhere take effect the same way.
        /// </summary>
        static AnalysisMainControl()
        {
            BondNeedAuthenticationIndex.Add("待偿年限(年)(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价全价(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价净价(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价收益率(%)(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价修正久期(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价凸性(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价基点价值(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价利差久期(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价利差凸性(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价利率久期(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("估价利率凸性(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("市场全价(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("市场净价(中国债券信息网)");
            BondNeedAuthenticationIndex.Add("市场收益率(%)(中国债券信息网)");
        }

        public Dictionary<string, DataRow> StockBlockDetails
        {
            // Returns the field itself, so callers read and change the same dictionary the control
            // uses.
            get { return stockBlockDetails; }
        }

        /// <summary>
        /// The three events only add and remove subscribers on private delegate fields; subscribers
        /// run wherever those fields are invoked.
        /// </summary>
        public event ShowGridMenuEventHandler ShowGridMenuEvent
        {
            add { showGridMenuHandler += value; }
            remove { showGridMenuHandler -= value; }
        }


        public event ShowHeaderParamEventHandler ShowHeaderParamEvent
        {
            add { showHeaderParamHandler += value; }
            remove { showHeaderParamHandler -= value; }
        }

        public event ShowHeaderMenuEventHandler ShowHeaderMenuEvent
        {
            add { showHeaderMenuHandler += value; }
            remove { showHeaderMenuHandler -= value; }
        }

        public Hashtable AnalysisUrlParameters
        {
            get { return analysisUrlParameters; }
            set { analysisUrlParameters = value; }
        }

        [Browsable(false)]
        public GridColumn SelectedColumn
        {
            get { return _selectedColumn; }
            // Only columns accepted by IsNotFixedColumn can be selected; any other non-null value
            // is ignored and the previous selection stays. Every header is reset to DefaultColor
            // before the new one is painted red, and _selectedChangeHandler fires only when a
            // different column instance is chosen. Setting null clears the selection but leaves
            // the header colors as they were.
            set
            {
                if (value != null)
                {
                    if (IsNotFixedColumn(value.Name))
                    {
                        foreach (GridColumn item in this.gvStockPool.Columns)
                        {
                            item.AppearanceHeader.ForeColor = DefaultColor;
                        }
                        bool changed = !ReferenceEquals(_selectedColumn, value);
                        _selectedColumn = value;
                        _selectedColumn.AppearanceHeader.ForeColor = Color.Red;
                        if (changed)
                        {
                            if (_selectedChangeHandler != null)
                            {
                                _selectedChangeHandler(_selectedColumn.Name, new EventArgs());
                            }
                        }
                    }
                }
                else
                {
                    _selectedColumn = value;
                }
            }
        }

        public Color DefaultColor
        {
            get
            {
                // Plain black, built anew on each read; it is the color used to reset headers when
                // a new column is selected.
                return Color.FromArgb(0, 0, 0);
            }
        }

        [Browsable(false)]
        public GridView InnerGridView
        {
            get { return this.gvStockPool; }
            // Only reassigns the field, so MainGridView and every handler below then use the new
            // view.
            set { this.gvStockPool = value; }
        }

        [Browsable(false)]
        public bool IsCalculation
        {
            get
            {
                // Read by the delete-selected and delete-unselected handlers to decide whether
                // account data is refreshed afterwards.
                return _isCalculation;
            }
            set
            {
                _isCalculation = value;
            }
        }

        [Browsable(false)]
        public DataTable CalcGridAllData
        {
            get
            {
                return calcGridAllData;
            }
            set
            {
                calcGridAllData = value;
            }
        }

        public List<AnalysisModuleModel> AnalysisModuleList { set { _analysisModuleList = value; } get { return _analysisModuleList; } }

        public List<string> NowBlocks { set { nowBlocks = value; } get { return nowBlocks; } }

        private void AnalysisMainControl_GridViewDoubleClick(object sender, EventArgs e)
        {
            // Double-clicking a grid row opens parameter editing through GetModifyParameters.
            GetModifyParameters();
        }

        public WellaNia.XtraGrid.EMGridControl MainGrid { get { return this.gcStockPool; } }
        public GridView MainGridView { get { return this.gvStockPool; } }

        /// <summary>
        /// 获取GridView中的数据
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public System.Data.DataTable GetGridDataTable(GridView grid)
        {
            // Builds one DataColumn per grid column in collection order, hidden columns included,
            // named by the grid column's Name rather than its FieldName.
            System.Data.DataTable dt = new System.Data.DataTable();
            DataColumn newDataColumn;
            //构造DataTable结构与GRID中一致
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                newDataColumn = new DataColumn(grid.Columns[i].Name, grid.Columns[i].ColumnType);
                dt.Columns.Add(newDataColumn);
            }
            DataRow newDataRow;
            for (int i = 0; i < grid.RowCount; i++)
            {
                // A row is copied only when its ISCHECKED cell prints as "True", so the grid must
                // have a column named ISCHECKED. Rows are read by row handle from 0 to RowCount -
                // 1, which follows the view's current sorting and filtering.
                if (grid.GetRowCellValue(i, grid.Columns["ISCHECKED"]).ToString().Equals("True"))
                {
                    newDataRow = dt.NewRow();
                    for (int j = 0; j < grid.Columns.Count; j++)
                    {
                        // Cell j goes into table column j, which was built from grid column j.
                        newDataRow[j] = grid.GetRowCellValue(i, grid.Columns[j]);
                    }
                    dt.Rows.Add(newDataRow);
                }
            }
            return dt;
        }

        /// <summary>
        /// 获取GridView中的数据(根据视图中的列位置，返回行数据）
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public System.Data.DataTable GetGridDataTableForVisible(GridView grid)
        {
            // Same as GetGridDataTable, but only visible columns are kept and they are laid out in
            // on-screen order.
            System.Data.DataTable dt = new System.Data.DataTable();
            DataColumn newDataColumn;
            // The three collections are keyed by VisibleIndex, so each grid column must have a
            // distinct VisibleIndex. Hidden columns all share -1, so they are left out.
            Dictionary<int, DataColumn> dicVisbleIndexColumns = new Dictionary<int, DataColumn>();
            Dictionary<int, int> dicOlderIndex = new Dictionary<int, int>();
            List<int> columnsVisibleIndex = new List<int>();
            //构造DataTable结构与GRID中一致
            for (int i = 0; i < grid.Columns.Count; i++)
            {
                // Hidden columns have a negative VisibleIndex and are skipped.
                if (grid.Columns[i].VisibleIndex < 0)
                    continue;
                newDataColumn = new DataColumn(grid.Columns[i].Name, grid.Columns[i].ColumnType);
                columnsVisibleIndex.Add(grid.Columns[i].VisibleIndex);
                dicVisbleIndexColumns.Add(grid.Columns[i].VisibleIndex, newDataColumn);
                dicOlderIndex.Add(grid.Columns[i].VisibleIndex, i);
            }

            // Sorting the visible indexes puts the table columns in on-screen order. Example:
            // columns A, B, C, D with visible indexes 2, 0, -1, 1 give the table B, D, A, and
            // dicOlderIndex maps 0 to 1, 1 to 3 and 2 to 0.
            columnsVisibleIndex.Sort();

            for (int i = 0; i < columnsVisibleIndex.Count; i++)
            {
                dt.Columns.Add(dicVisbleIndexColumns[columnsVisibleIndex[i]]);
            }

            DataRow newDataRow;
            for (int i = 0; i < grid.RowCount; i++)
            {
                if (grid.GetRowCellValue(i, grid.Columns["ISCHECKED"]).ToString().Equals("True"))
                {
                    newDataRow = dt.NewRow();
                    for (int j = 0; j < columnsVisibleIndex.Count; j++)
                    {
                        // dicOlderIndex turns the on-screen position back into the grid column's
                        // position in the Columns collection, so each value is read from the right
                        // column.
                        newDataRow[j] = grid.GetRowCellValue(i, grid.Columns[dicOlderIndex[columnsVisibleIndex[j]]]);
                    }
                    dt.Rows.Add(newDataRow);
                }
            }
            return dt;
        }

        private void AnalysisMainControl_ExportExcelHandler(object sender, EventArgs e)
        {
            string modType = "";
            // The export uses the form's parameters when the control sits in AnalysisMainForm, and
            // its own otherwise.
            Hashtable urlParameters = analysisMainForm != null ? analysisMainForm.AnalysisUrlParameters : AnalysisUrlParameters;    //简版(AnalysisMain)没有AnalysisMainForm
            if (urlParameters != null && urlParameters.ContainsKey("modType"))
            {
                // The value is taken with "as string", so a non-string value leaves modType null
                // before it reaches GetModuleCaption.
                modType = urlParameters["modType"] as string;
            }
            DataView GridDataView = this.gvStockPool.DataSource as DataView;
            DataTable newGridDataTable = null; //去掉第一列选中状态
            DataTable gridDataTable = null;   //GridView数据
            DataTable countData = null;       //统计数据
            DataTable newCountData = null;    //去掉ISCHECKED的统计数据
            try
            {
                newGridDataTable = new DataTable();
                gridDataTable = new DataTable();


                //删除GridView当中的选中列
                gridDataTable = GetGridDataTableForVisible(this.gvStockPool);
                List<string> partList = new List<string>();
                List<string> defPartList = new List<string>();
                // The table columns are named by grid column Name. Any table column whose name
                // equals no grid column FieldName is removed, so only columns whose Name matches a
                // bound field reach the file.
                for (int i = 0; i < this.gvStockPool.Columns.Count; i++)
                {
                    partList.Add(this.gvStockPool.Columns[i].FieldName);
                }
                for (int i = 0; i < gridDataTable.Columns.Count; i++)
                {
                    if (!partList.Contains(gridDataTable.Columns[i].ColumnName))
                    {
                        defPartList.Add(gridDataTable.Columns[i].ColumnName);
                    }
                }
                foreach (string item in defPartList)
                {
                    if (gridDataTable.Columns.Contains(item))
                        gridDataTable.Columns.Remove(item);
                }


                //导出时需过滤日期
                for (int i = 0; i < gridDataTable.Columns.Count; i++)
                {
                    DataColumn column = null;

                    // DateTime columns are rebuilt as string columns so dates can be written in
                    // one fixed text format.
                    if (gridDataTable.Columns[i].DataType == typeof(DateTime))
                    {
                        column = new DataColumn(gridDataTable.Columns[i].ColumnName, typeof(string));
                    }
                    else
                    {
                        column = new DataColumn(gridDataTable.Columns[i].ColumnName, gridDataTable.Columns[i].DataType);
                    }


                    newGridDataTable.Columns.Add(column);
                }

                //生成新的数据行
                for (int i = 0; i < gridDataTable.Rows.Count; i++)
                {
                    DataRow newRow = null;
                    newRow = newGridDataTable.NewRow();
                    for (int j = 0; j < gridDataTable.Columns.Count; j++)
                    {
                        if (gridDataTable.Columns[j].DataType == typeof(DateTime))
                        {
                            string date = string.Empty;
                            string jjDate = string.Empty;
                            // Empty or DBNull values become an empty string. A value that parses
                            // is written as yyyy-MM-dd, and one that does not parse is kept as its
                            // trimmed text.
                            jjDate = gridDataTable.Rows[i][j].ToString().Trim();
                            DateTime dt;
                            if (!(string.IsNullOrEmpty(jjDate)))
                            {
                                if (DateTime.TryParse(jjDate, out dt))
                                {
                                    date = dt.ToString("yyyy-MM-dd");
                                }
                                else
                                {
                                    date = jjDate;
                                }
                            }
                            newRow[j] = date;
                        }
                        else
                        {
                            newRow[j] = gridDataTable.Rows[i][j];
                        }
                    }
                    newGridDataTable.Rows.Add(newRow);
                }

                #region 设置列名的标题

                // The first two columns are taken to be code and short name, and the export needs
                // at least three columns because of the RemoveAt(2) below.
                newGridDataTable.Columns[0].Caption = "证券代码";
                newGridDataTable.Columns[1].Caption = "证券简称";

                for (int i = 2; i < newGridDataTable.Columns.Count; i++)
                {
                    string colName = newGridDataTable.Columns[i].ColumnName;
                    // Only columns known to colInfos get their parameter caption; the rest keep
                    // the column name as caption.
                    if (colInfos.ContainsKey(colName))
                    {
                        newGridDataTable.Columns[i].Caption = colInfos[colName].CaptionHasParam;
                    }
                }
                // Removes the third column after the captions are set, so it never appears in the
                // exported sheet.
                newGridDataTable.Columns.RemoveAt(2);
                #endregion

                #region 加工统计数据

                // Statistics are exported only when gvGridCount is bound. Otherwise newCountData
                // stays null and is passed to the export call as null.
                if (this.gvGridCount.DataSource != null)
                {
                    // Works on a copy of the bound table, so removing columns does not change the
                    // statistics grid on screen.
                    countData = ((DataView)this.gvGridCount.DataSource).Table.Copy();
                    newCountData = new DataTable();
                    List<string> gridDataColumnsList = new List<string>();
                    List<string> countDataColumnsList = new List<string>();

                    for (int i = 0; i < newGridDataTable.Columns.Count; i++)
                    {
                        gridDataColumnsList.Add(newGridDataTable.Columns[i].ColumnName);
                    }

                    for (int i = 0; i < countData.Columns.Count; i++)
                    {
                        // Keeps count columns that also exist in the export table, plus CAPTION,
                        // and drops every other column.
                        if (!gridDataColumnsList.Contains(countData.Columns[i].ColumnName) && !(countData.Columns[i].ColumnName.Equals("CAPTION")))
                            countDataColumnsList.Add(countData.Columns[i].ColumnName);
                    }
                    foreach (string item in countDataColumnsList)
                    {
                        if (countData.Columns.Contains(item))
                            countData.Columns.Remove(item);
                    }

                    // The statistics table starts with an unnamed text column and CAPTION in the
                    // positions of code and name. After them come the export columns from index 2
                    // on, so statistics line up under the grid columns.
                    DataColumn titleColumn = new DataColumn("", typeof(string));
                    newCountData.Columns.Add(titleColumn);

                    DataColumn captionColumn = new DataColumn("CAPTION", typeof(string));
                    newCountData.Columns.Add(captionColumn);

                    for (int i = 2; i < newGridDataTable.Columns.Count; i++)
                    {
                        DataColumn dc = null;
                        Type dcDataType = newGridDataTable.Columns[i].DataType;

                        // Date columns become object and decimal, double or float columns become
                        // double; other types are kept.
                        if (dcDataType == typeof(DateTime))
                        {
                            dc = new DataColumn(newGridDataTable.Columns[i].ColumnName, typeof(object));
                        }
                        else if (dcDataType == typeof(decimal) || dcDataType == typeof(Double) || dcDataType == typeof(float))
                        {
                            dc = new DataColumn(newGridDataTable.Columns[i].ColumnName, typeof(double));
                        }
                        else
                        {
                            dc = new DataColumn(newGridDataTable.Columns[i].ColumnName, newGridDataTable.Columns[i].DataType);
                        }

                        newCountData.Columns.Add(dc);
                    }

                    for (int i = 0; i < countData.Rows.Count; i++)
                    {
                        DataRow newRow = null;
                        newRow = newCountData.NewRow();
                        for (int j = 0; j < countData.Columns.Count; j++)
                        {
                            // Values are copied by column name, so a different column order
                            // between the two tables does not matter.
                            newRow[countData.Columns[j].ColumnName] = countData.Rows[i][countData.Columns[j].ColumnName];
                        }
                        newCountData.Rows.Add(newRow);
                    }
                }
                #endregion

                // A leading "*" is removed and square brackets are stripped. Example: "*[Sheet1]"
                // becomes "Sheet1", giving a file name of Sheet1, an underscore, the module
                // caption and ".xls".
                if (SelectPageTitle.StartsWith("*")) SelectPageTitle = SelectPageTitle.Substring(1).Replace("[", "").Replace("]", "");
                SelectPageTitle = SelectPageTitle.Replace("[", "").Replace("]", "");
                ClientCallBack.GetInstance().ExportService.ExportDataTableToExcel(newGridDataTable, newCountData, SelectPageTitle + "_" + ModuleHelper.GetModuleCaption(modType) + ".xls", DraviNix.columnName.CODE);
            }
            catch (Exception exx)
            {
                // Any failure during export is only written to the file log; the user sees no
                // message.
                LogWriter.Write("数据浏览器", "AnalysisMainControl导出Excel表格出现异常。" + Environment.NewLine + exx.Message + Environment.NewLine + exx.StackTrace, LanraVel.LogScope.File);
            }
            finally
            {
                // All four work tables are disposed whether or not the export succeeded.
                if (gridDataTable != null)
                {
                    gridDataTable.Dispose();
                    gridDataTable = null;
                }

                if (newGridDataTable != null)
                {
                    newGridDataTable.Dispose();
                    newGridDataTable = null;
                }

                if (countData != null)
                {
                    countData.Dispose();
                    countData = null;
                }

                if (newCountData != null)
                {
                    newCountData.Dispose();
                    newCountData = null;
                }
            }

        }

        private bool ContainsConstrainedBondIndex(string caption)
        {
            // Stops at the first list entry found anywhere in the caption. A caption that only
            // adds text around an entry still counts as restricted.
            bool returnValue = false;

            foreach (string item in BondNeedAuthenticationIndex)
            {
                if (caption.Contains(item))
                {
                    returnValue = true;
                    break;
                }
            }

            return returnValue;
        }

        private void gvStockPool_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // For a restricted bond indicator, users who are not debt members see the lock text in
            // place of any value, including empty ones.
            if (!Authentication.IsDebtMember && ContainsConstrainedBondIndex(e.Column.Caption))
            {
                e.DisplayText = "锁";
            }
            else
            {
                if (e.CellValue == DBNull.Value || e.CellValue == null || string.IsNullOrEmpty(e.CellValue.ToString()))
                {
                    // Null, DBNull and blank values show emptyWords. The rating check below still
                    // runs on that text.
                    e.DisplayText = emptyWords;
                }

                if (e.Column.Caption.Contains("评级"))
                {
                    // RedStar is checked first, so text holding both markers gets a red star, and
                    // the blue marker text stays in what is drawn.
                    if (e.DisplayText.Contains(RedStar))
                    {
                        var g = e.Graphics;
                        string content = e.DisplayText.Replace(RedStar, "");
                        var stringSize = g.MeasureString(content, this.Font);
                        g.DrawString(content, this.Font, _brushblack, new PointF(e.Bounds.X, e.Bounds.Y));
                        // The text is drawn in black at the cell's top-left corner, and the star
                        // starts 6 pixels before the measured end of that text. Handled stops the
                        // grid from drawing the cell again over it.
                        g.DrawString(Star, this.Font, _brushred, new PointF(e.Bounds.X + stringSize.Width - 6, e.Bounds.Y));
                        e.Handled = true;
                    }
                    else if (e.DisplayText.Contains(BuleStar))
                    {
                        var g = e.Graphics;
                        string content = e.DisplayText.Replace(BuleStar, "");
                        var stringSize = g.MeasureString(content, this.Font);
                        g.DrawString(content, this.Font, _brushblack, new PointF(e.Bounds.X, e.Bounds.Y));
                        g.DrawString(Star, this.Font, _brushblue, new PointF(e.Bounds.X + stringSize.Width - 6, e.Bounds.Y));
                        e.Handled = true;
                    }
                }
            }
        }

        private void AnalysisMainControl_NoOtherColumnHandler(object sender, EventArgs e)
        {
            // The sender carries a boxed bool that turns the delete and clear indicator buttons on
            // or off together; any other sender type makes the cast throw.
            btnDelIndicator.Enabled = btnClearIndicator.Enabled = (bool)sender ? true : false;
        }

        private bool useDefaultParam = true; //默认显示默认参数数据

        public bool UseDefaultParam
        {
            get { return useDefaultParam; }
            set { useDefaultParam = value; }
        }

        /// <summary>
        /// 使用模拟参数或直接参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUseDefaultParam_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Each click flips the setting and keeps the glyph and the Down state of the button in
            // step with it.
            useDefaultParam = !useDefaultParam;
            if (useDefaultParam)
            {
                this.btnUseDefaultParam.Glyph = defaultParameterImage;
                btnUseDefaultParam.Down = true;
            }
            else
            {
                this.btnUseDefaultParam.Glyph = unDefaultParameterImage;
                btnUseDefaultParam.Down = false;
            }
            this.btnUseDefaultParam.Refresh();
        }

        private void BtnFetchDataItemClick(object sender, ItemClickEventArgs e)
        {
            // Checks run in order: empty Sheet tab, then fewer than four grid columns, which
            // counts as no indicator chosen, then an empty bound row source. Any exception,
            // including one from SearchAllIndex, is swallowed with no message.
            try
            {
                // On a Sheet tab with a bound but empty row source, the user is asked to pick a
                // block before anything else is checked. The simple browser (AnalysisMain) has no
                // tabs and no AnalysisMainForm.
                if (analysisMainForm != null && analysisMainForm.emXtraTabControl3.SelectedTabPage.Text.IndexOf("Sheet") != -1 && this.GridBindingSource != null && this.GridBindingSource.Rows.Count == 0)
                {
                    App.ShowMessageBox("提示", "请选择板块!", MessageBoxButtonType.OK, MessageBoxFormType.InformationMessageBox);
                }
                else if (gvStockPool.Columns.Count < 4)
                {
                    App.ShowMessageBox("提示", "请选择指标!", MessageBoxButtonType.OK, MessageBoxFormType.InformationMessageBox);
                }
                else
                {
                    if (this.GridBindingSource != null && this.GridBindingSource.Rows.Count == 0)
                    {
                        App.ShowMessageBox("提示", "请选择板块!", MessageBoxButtonType.OK, MessageBoxFormType.InformationMessageBox);
                        return;
                    }

                    SearchAllIndex();

                }
            }
            catch
            {
            }
        }


        private void btnShowPara_ItemClick(object sender, ItemClickEventArgs e)
        {
            IndexesParameterVisable();
        }

        private void btnModifyPara_ItemClick(object sender, ItemClickEventArgs e)
        {
            ModifyAllParameters();
        }

        //是否显示统计数据通过该函数进行显示或隐藏

        private void btnShowData_CheckedChanged(object sender, ItemClickEventArgs e)
        {
            // ChangeVisable decides the new state. When shown, statistics are reloaded in the
            // background and the grid heights are rebuilt.
            if (ChangeVisable())
            {
                btnShowData.Caption = "隐藏统计数据";
                AsyncReflashAccountData();
                BulidCalcGridHeightAndShow();
            }
            else
            {
                btnShowData.Caption = "显示统计数据";
                // When hidden, the statistics grid shrinks to a 19-pixel strip at the bottom of
                // panel1, and the main grid is set to the full panel height.
                this.gcGridCount.Height = 19;
                this.gcStockPool.Height = this.panel1.Height;
                this.gcGridCount.Location = new Point(0, this.panel1.Height - this.gcGridCount.Height);
            }
        }

        private void btnIndexManage_ItemClick(object sender, ItemClickEventArgs e)
        {
            IndexMainForm frm = new IndexMainForm();

            // The manager opens with the indicator codes already in the sheet. Indexes are
            // reloaded only when the modal dialog reports a change, and the form is disposed
            // afterwards.
            List<string> indList = new List<string>();

            foreach (var item in CurrentIndexList.Values)
            {
                indList.Add(item.IndicatorCode);
            }

            frm.OpenIndexManager(GetIndexType(), indList);

            frm.ShowDialog(this);
            if (frm.HasChanged)
            {
                ClientCallBack.GetInstance().UIService.ReFlashIndex();
            }

            frm.Dispose();
        }

        private void barButtonItem16_ItemClick(object sender, ItemClickEventArgs e)
        {
            this.DeleteCurrentRow();
        }

        private void btnDelIndicator_ItemClick(object sender, ItemClickEventArgs e)
        {
            DeleteIndexColumn();
        }
        private void btnClearIndicator_ItemClick(object sender, ItemClickEventArgs e)
        {
            ClearIndexesColumns();
        }


        private void barButtonItem14_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Statistics are rebuilt right after the deletion, but account data is recalculated in
            // the background only while IsCalculation is set.
            DeleteSelectedRows();
            BuildStatisticsInfos();
            if (IsCalculation)
            {
                AsyncReflashAccountData();
            }
        }

        private void btnHelper_ItemClick(object sender, ItemClickEventArgs e)
        {
            string url = "http://help.example/Help/数据浏览器使用帮助文档.pdf";
            try
            {
                // Opens the help document through the shell; any failure, such as no handler for
                // the file, is ignored.
                System.Diagnostics.Process.Start(url);
            }
            catch (Exception) { }
        }

        private void barButtonItem15_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Mirrors barButtonItem14 but removes the unselected rows, with the same statistics
            // rebuild and conditional refresh.
            DeleteUnSelectedRows();
            BuildStatisticsInfos();
            if (IsCalculation)
            {
                AsyncReflashAccountData();
            }
        }

        private void btnExportExcel_ItemClick(object sender, ItemClickEventArgs e)
        {
            // Export and new-sheet only forward to handler fields set elsewhere; with no handler
            // set, the click does nothing.
            if (_exportExcelHandler != null)
            {
                _exportExcelHandler(sender, e);
            }
        }

        private void btnCreateNewSheet_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (_createNewSheetHandler != null)
            {
                _createNewSheetHandler(sender, e);
            }
        }

        private void btnClearResult_ItemClick(object sender, ItemClickEventArgs e)
        {
            ClearGridData();
        }

        #region gvGridCount事件

        private void gvGridCount_LeftCoordChanged(object sender, EventArgs e)
        {
            // The statistics grid always takes the main grid's horizontal scroll position, so it
            // cannot scroll on its own.
            this.gvGridCount.LeftCoord = this.gvStockPool.LeftCoord;
        }

        #endregion

        #region gvStockPoolGrid事件
        /// <summary>
        /// 列位置改变时，对应调整统计数据列位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvStockPool_ColumnPositionChanged(object sender, EventArgs e)
        {
            // Acts only when the sender is a named GridColumn; a sender of any other type changes
            // nothing.
            GridColumn tempGridColumn = sender as GridColumn;
            if (tempGridColumn != null)
            {
                if (!string.IsNullOrEmpty(tempGridColumn.Name))
                {
                    foreach (GridColumn columnInList in this.gvStockPool.Columns)
                    {
                        foreach (GridColumn columnInCountGrid in this.gvGridCount.Columns)
                        {
                            if (columnInList.FieldName == columnInCountGrid.Name)
                            {
                                // Statistics columns are named after main grid FieldNames and sit
                                // two places to the left, since the statistics grid lacks the
                                // first two main columns. Example: a main column at visible index
                                // 5 puts its statistics column at 3.
                                columnInCountGrid.VisibleIndex = columnInList.VisibleIndex - 2;
                            }
                        }

                    }
                    this.gcGridCount.Refresh();
                }
            }
        }

        /// <summary>
        /// 列宽改变时，对自己调整统计数据和列都位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvStockPool_ColumnWidthChanged(object sender, ColumnEventArgs e)
        {
            // i is the position in the Columns collection, not the on-screen position. Example: i
            // = 4 sets the width of statistics column 2; otherwise all widths are aligned again
            // through EqGridWidth.
            int i = this.gvStockPool.Columns.IndexOf(e.Column);
            if (this.gvGridCount.Columns.Count > i - 2 && i > 2)
            {
                this.gvGridCount.Columns[i - 2].Width = e.Column.Width;
            }
            else
            {
                EqGridWidth();
                this.gcGridCount.Refresh();
            }
        }

        private void gvStockPool_CustomDrawColumnHeader(object sender, ColumnHeaderCustomDrawEventArgs e)
        {
            try
            {
                // The ISCHECKED header is drawn as a plain header plus one checkbox. The checkbox
                // is ticked when the checked count equals DataRowCount, so an empty grid shows it
                // ticked. Clearing InnerElements drops the default glyphs, and drawing errors are
                // swallowed.
                if (ReferenceEquals(e.Column, ISCHECKED))
                {
                    int count = GetCheckedRowCount();
                    e.Info.InnerElements.Clear();
                    e.Painter.DrawObject(e.Info);
                    bool check = count == this.gvStockPool.DataRowCount;
                    DrawCheckBox(e.Graphics, e.Bounds, check);
                    e.Handled = true;
                }
            }
            catch
            {
            }

        }

        private void UpdateInnerElements(ColumnHeaderCustomDrawEventArgs e, bool restore, ref Rectangle sortBounds)
        {
            // Call first with restore false to save the sort glyph bounds into sortBounds. Then
            // call with restore true and the same sortBounds to put them back after painting.
            foreach (DevExpress.Utils.Drawing.DrawElementInfo el in e.Info.InnerElements)
            {
                if (el.ElementPainter is SortedShapeObjectPainter)
                {
                    if (restore)
                    {
                        el.ElementInfo.Bounds = sortBounds;
                    }
                    else
                    {
                        //save sorted shape info and set bounds to empty 
                        //so it will not get drawn by native Painter
                        sortBounds = el.ElementInfo.Bounds;
                        el.ElementInfo.Bounds = Rectangle.Empty;
                    }
                }
            }
        }

        private static void DrawCustomSortedShape(Graphics g, Rectangle r, ColumnSortOrder so)
        {
            Image i = null;
            //draw default icon
            if (so == ColumnSortOrder.None) return;
            if (so == ColumnSortOrder.Descending)
            {
                i = StartService.AnalysisStartService.GetIcon("btnDownArrow", new Point(656, 16), new Size(16, 16));
            }
            else if (so == ColumnSortOrder.Ascending)
            {
                i = StartService.AnalysisStartService.GetIcon("btnUpArrow", new Point(640, 16), new Size(16, 16));
            }
            g.DrawImageUnscaled(i, r.X + (r.Width - i.Width) / 2,
                r.Y + (r.Height - i.Height) / 2);
        }


        private void gvStockPool_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            // Data rows show a 1-based number, so handle 0 shows 1. Negative handles above -1000
            // get an AntiqueWhite background and "G" plus the handle, so -3 shows "G-3". Handles
            // at or below -1000 keep their default text. The indicator header cell shows the
            // sequence-number title.
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            if (e.Info.IsRowIndicator)
            {
                if (e.RowHandle >= 0)
                {
                    e.Info.DisplayText = (e.RowHandle + 1).ToString();
                }
                else if (e.RowHandle < 0 && e.RowHandle > -1000)
                {
                    e.Info.Appearance.BackColor = Color.AntiqueWhite;
                    e.Info.DisplayText = "G" + e.RowHandle.ToString();
                }
            }
            else
            {
                e.Info.DisplayText = "序号";
            }
        }
        #endregion
    }
}
