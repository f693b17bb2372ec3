/*
 * A WinForms user control for money-market quotes: a banded grid of rows on top, and a DetailQuo
 * panel for the focused code below. The control type picks a report command and a column layout.
 * Load builds the grid, fetches data and registers the control with ImmediatelyServer, whose
 * QueryData calls refetch through the UI thread. Each returned table's last row carries a date
 * string that goes into the band caption. The rest is rebound only when its values differ from the
 * bound table, and the focused row is kept. Focus changes, including arrow-key navigation, feed
 * the code in column 0 to the detail panel.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using ZenraBex;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace RenmeDor
{
    /// <summary>
    /// The inherited isThreadContinueWork flag and QueryData override tie this control to the
    /// polling that calls QueryData.
    /// </summary>
    public class LastestQuoControl : ThreadQueryClass
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DetailQuo detailQuo1;
        private UCGridTableView ucGridTableView1;

        /// <summary>
        /// Report command sent by GetData; it stays empty for the three history control types,
        /// which SetCmd leaves untouched.
        /// </summary>
        private string _cmd=String.Empty;

        /// <summary>
        /// Grid layout spec: a leading "^", then comma-separated "ColumnN|caption" entries, ending
        /// with "empty". Load appends today's date to it before building the grid.
        /// </summary>
        private String _bandsAndColumns = string.Empty;

        private ControlType _controlType;
        public LastestQuoControl(ControlType controlType)
        {
            _controlType = controlType;
            // DetailQuo must exist before InitializeComponent, which adds it to Panel2 and sets
            // its layout; creating it afterwards would throw there.
            detailQuo1 = new DetailQuo(controlType);
            InitializeComponent();
            // SetCmd runs after InitializeComponent, but _cmd and the layout are not used until
            // Load.
            SetCmd();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The inherited work flag is cleared before any child control is torn down.
                isThreadContinueWork = false;
                // The child controls are disposed whatever the disposing flag is; only the
                // designer container checks it.
                if (splitContainerControl1 != null)
                {
                    splitContainerControl1.Dispose();
                }
                if (detailQuo1 != null)
                {
                    detailQuo1.Dispose();
                }
                if (ucGridTableView1 != null)
                {
                    ucGridTableView1.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // Errors during teardown are logged, not rethrown, so disposal never throws out of
                // this method.
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        private void InitializeComponent()
        {
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.ucGridTableView1 = new UCGridTableView();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridTableView1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.detailQuo1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new Size(879, 511);
            this.splitContainerControl1.SplitterPosition = 400;
            this.splitContainerControl1.TabIndex = 0;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new Point(0, 0);
            this.ucGridTableView1.Name = "uCGridTableView";
            this.ucGridTableView1.Size = new Size(879, 252);
            this.ucGridTableView1.TabIndex = 1;
            // 
            // detailQuo1
            // 
            this.detailQuo1.Dock = DockStyle.Fill;
            this.detailQuo1.Location = new Point(0, 0);
            this.detailQuo1.Name = "detailQuo1";
            this.detailQuo1.Size = new Size(879, 254);
            this.detailQuo1.TabIndex = 0;
            // 
            // LastestQuoControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.BorderStyle = BorderStyle.None;
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "LastestQuoControl";
            this.Size = new Size(879, 511);
            this.Load += new System.EventHandler(this.LastestQuoControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 加载界面样式
        /// </summary>
        private void LastestQuoControl_Load(object sender, EventArgs e)
        {
            this.Dock = DockStyle.Fill;
            this.BorderStyle = BorderStyle.None;

            ucGridTableView1.GridAllowSort = true;
            ucGridTableView1.GridShowIndicator = true;
            // Captions in this list get the grid's special horizontal alignment. The list uses
            // both full-width and ASCII commas as separators.
            ucGridTableView1.NeedSetHAlignmentString = "开盘利率，最高利率，最低利率，最新利率，成交量(万元),累计成交量(万元),加权平均利率，前收盘利率，前加权平均利率";

            string todayString = DateTime.Now.ToString("yyyy-MM-dd");
            // The grid's columns and bands come from the spec chosen by SetCmd; FocusedRowChanged
            // is hooked only after the view exists.
            ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, _bandsAndColumns + todayString, null);
            ((DevExpress.XtraGrid.Views.Grid.GridView)ucGridTableView1.GridView).FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            this.ucGridTableView1.GridView.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridView_KeyDown);
            this.ucGridTableView1.GridView.KeyUp += new System.Windows.Forms.KeyEventHandler(this.GridView_KeyUp);
            this.ucGridTableView1.GridView.CustomDrawCell += GridView_CustomDrawCell;
            BandedGridView bgv = ucGridTableView1.GridView as BandedGridView;
            if (bgv != null && bgv.Bands.Count > 0)
            {
                // Band 0 starts with today's date. UpdateData replaces it with the server's date
                // only while it still parses as a date.
                bgv.Bands[0].Caption = DateTime.Now.ToString("yyyy-MM-dd");
            }
            // Intraday types sort by Column1, the time column, newest first. Snapshot types sort
            // by Column0, the code. History types get no sort.
            switch (_controlType)
            {
                case ControlType.LendingRiNei:
                case ControlType.PledgedRiNei:
                case ControlType.OutrightRiNei:
                    this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns["Column1"],
                        DevExpress.Data.ColumnSortOrder.Descending);
                    break;
                case ControlType.LendingQuotations:
                case ControlType.PledgedRepo:
                case ControlType.OutrightRepo:
                    this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns["Column0"],
                        DevExpress.Data.ColumnSortOrder.Descending);
                    break;
            }
            // The first fetch happens here; registering with ImmediatelyServer afterwards lets
            // later refreshes arrive through QueryData.
            GetData();
            ImmediatelyServer.CurrentQuery = this;
        }

        public override void QueryData()
        {
            // Invoke blocks the calling thread until GetData has run on the thread that owns this
            // control.
            Invoke(new QueryDataDelegate(GetData));
        }

        /// <summary>
        /// Copies the rows a DataView exposes, in its sort and filter order, into a new table with
        /// the source schema. For example, a view filtered to 2 of 5 rows yields a 2-row table.
        /// </summary>
        public DataTable CreateTable(DataView obDataView)
        {
            DataTable obTable = obDataView.Table.Clone();
            int cols = 0;
            System.String[] colNames = new System.String[obTable.Columns.Count];
            foreach (DataColumn column in obTable.Columns)
            {
                colNames[cols++] = column.ColumnName;
            }
            foreach (DataRowView rowView in obDataView)
            {
                DataRow drNewRow = obTable.NewRow();
                // If any column copy throws, the rest of that row keeps its default values, and
                // the row is still added.
                try
                {
                    foreach (String col in colNames)
                    {
                        drNewRow[col] = rowView[col];
                    }
                }
                catch (Exception ex)
                {
                }

                obTable.Rows.Add(drNewRow);
            }
            return obTable;
        }

        private void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Negative handles, such as no focused row, are ignored.
            if (e.FocusedRowHandle < 0)
            {
                return;
            }
            GridView obDataGridView = sender as GridView;
            string currentCode = string.Empty;
            if (e.FocusedRowHandle > -1)
            {
                currentCode = obDataGridView.GetRowCellValue(e.FocusedRowHandle, obDataGridView.Columns[0]).ToString();
            }
            // Rows with an empty code or the summary label 合计 do not drive the detail panel.
            if (string.IsNullOrEmpty(currentCode) || currentCode == "合计")
            {
                return;
            }
            // The previous code is kept in HistroyEmCode before the new one is set. The detail
            // page in view decides which query runs: page 0 is intraday, any other is one month.
            detailQuo1.HistroyEmCode = detailQuo1.CurrentEmCode;
            detailQuo1.CurrentEmCode = currentCode;
            if (detailQuo1.SelectPageIndex == 0)
            {
                detailQuo1.QueryDetailRiNeiByCode();
            }
            else
            {
                detailQuo1.QueryDetaiOneMonthByCode();
            }
        }

        private void GetData()
        {
            // BindDataUCGridTableView_last receives the result table, and "Bond" is passed with
            // the request.
            Requestor.AsyncBindDataSource<DataTable>(_cmd, BindDataUCGridTableView_last, "Bond");
        }

        /// <summary>
        /// 设置请求命令
        /// </summary>
        private void SetCmd()
        {
            switch (_controlType)
            {
                case ControlType.LendingRiNei: //拆借日内行情
                    _cmd = "rpt name=IboMarketDetail";
                    // Intraday layouts have ten columns, with the time in Column1. Snapshot
                    // layouts below have nine columns, with no time column.
                    _bandsAndColumns = "^Column0|拆借代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
                    break;
                case ControlType.PledgedRiNei: //质押式回购日内行情
                    // Pledged and outright repo share one report and differ only in the type
                    // parameter, 9 or 10.
                    _cmd = "rpt name=RepoMarketDetail type="+ 9;
                    _bandsAndColumns = "^Column0|回购代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
                    break;
                case ControlType.OutrightRiNei: //买断式日内回购行情
                    _cmd = "rpt name=RepoMarketDetail type=" + 10;
                    _bandsAndColumns = "^Column0|回购代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty";
                    break;

                case ControlType.LendingQuotations: //隔夜拆借行情
                    _cmd = "rpt name=IboMarket";
                    _bandsAndColumns = "^Column0|拆借代码,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty";
                    break;
                case ControlType.PledgedRepo: //质押式回购
                    _cmd = "rpt name=RepoMarket type="+ 9;
                    _bandsAndColumns = "^Column0|回购代码,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty";
                    break;
                case ControlType.OutrightRepo: //买断式回购
                    _cmd = "rpt name=RepoMarket type=" + 10;
                    _bandsAndColumns = "^Column0|回购代码,Column1|开盘利率,Column2|最高利率,Column3|最低利率,Column4|最新利率,Column5|成交量(万元),Column6|加权平均利率,Column7|前收盘利率,Column8|前加权平均利率,empty";
                    break;

                case ControlType.LendingQuotationsInDay: // 隔夜拆借历史行情数据
                case ControlType.PledgedRepoHistoryInDay:// 质押式回购历史行情数据
                case ControlType.OutrightRepoHistoryInDay: // 买断式回购历史行情数据
                    // History types set no command, so _cmd and the layout stay empty.
                    break;
            }
        }

        private void BindDataUCGridTableView_last(DataTable dtSource)
        {
            // UpdateData runs on the control's UI thread, whichever thread delivered the table.
            Invoke(new UpdateDataSource(UpdateData), new object[] { dtSource });
        }

        private void UpdateData(DataTable dtSource)
        {
            // An empty or null result leaves the grid as it is.
            if (dtSource == null || dtSource.Rows.Count == 0)
            {
                return;
            }
            // The last row is a trailer whose first cell is a date string. It is removed before
            // comparing or binding, so only quote rows reach the grid.
            string lastDateString = dtSource.Rows[dtSource.Rows.Count - 1][0].ToString();
            dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
            DataTable currentSource = ucGridTableView1.GridControl.DataSource as DataTable;
            // If the row and column counts and every value match the bound table, the refresh is
            // skipped entirely.
            if (currentSource != null && CommonHelper.SameValues(currentSource, dtSource))
            {
                return;
            }
            // The band caption changes only if it currently parses as a date, so a non-date
            // caption is left alone.
            BandedGridView bgv = ucGridTableView1.GridView as BandedGridView;
            if (bgv != null && bgv.Bands.Count > 0)
            {
                DateTime bandDate;
                if (DateTime.TryParse(bgv.Bands[0].Caption, out bandDate))
                {
                    bgv.Bands[0].Caption = lastDateString;
                }
            }
            ((DevExpress.XtraGrid.Views.Grid.GridView)ucGridTableView1.GridView).FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            switch (_controlType)
            {
                case ControlType.LendingRiNei:
                case ControlType.PledgedRiNei:
                case ControlType.OutrightRiNei:
                    // Intraday rows repeat a code across times, so code plus time identifies the
                    // row. Snapshot rows are matched by code alone.
                    BindKeepingFocus(dtSource, "Column0", "Column1");
                    break;
                case ControlType.LendingQuotations:
                case ControlType.PledgedRepo:
                case ControlType.OutrightRepo:
                    BindKeepingFocus(dtSource, "Column0");
                    break;
            }
            ((DevExpress.XtraGrid.Views.Grid.GridView)ucGridTableView1.GridView).FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            // With no focused row, or an empty grid, the value is null and the detail panel is
            // left as is.
            object focusedCode = ucGridTableView1.GridView.GetRowCellValue(ucGridTableView1.GridView.FocusedRowHandle, ucGridTableView1.GridView.Columns[0]);
            if (focusedCode == null)
            {
                return;
            }
            detailQuo1.HistroyEmCode = detailQuo1.CurrentEmCode;
            detailQuo1.CurrentEmCode = focusedCode.ToString();
            // Unlike the focus handler, this path calls RefreshData and does not check for the
            // summary label.
            detailQuo1.RefreshData();
        }

        /// <summary>
        /// 绑定新数据并按关键列重新定位原焦点行
        /// </summary>
        private void BindKeepingFocus(DataTable dtSource, params string[] keyColumns)
        {
            // Key values are captured as strings before the data source is swapped, because the
            // old DataRow belongs to the replaced table.
            DataRow focusedRow = ucGridTableView1.GridView.GetDataRow(ucGridTableView1.GridView.FocusedRowHandle);
            string[] keyValues = null;
            if (focusedRow != null)
            {
                keyValues = new string[keyColumns.Length];
                for (int i = 0; i < keyColumns.Length; i++)
                {
                    keyValues[i] = focusedRow[keyColumns[i]].ToString();
                }
            }
            ucGridTableView1.GridControl.DataSource = dtSource;
            ucGridTableView1.GridControl.RefreshDataSource();
            // With no prior focus, the grid's default focus after rebinding stands.
            if (keyValues == null)
            {
                return;
            }
            // The search is a linear scan in view order, and the first row whose key columns all
            // match takes focus. If none matches, focus stays where the rebind put it.
            for (int rowHandle = 0; rowHandle < ucGridTableView1.GridView.RowCount; rowHandle++)
            {
                DataRow row = ucGridTableView1.GridView.GetDataRow(rowHandle);
                bool matched = true;
                for (int i = 0; i < keyColumns.Length; i++)
                {
                    if (row[keyColumns[i]].ToString() != keyValues[i])
                    {
                        matched = false;
                        break;
                    }
                }
                if (matched)
                {
                    ucGridTableView1.GridView.FocusedRowHandle = rowHandle;
                    break;
                }
            }
        }

        /// <summary>
        /// 方向键抬起时恢复焦点行事件并刷新明细
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Detaching the handler on arrow-key down means holding an arrow key does not query
            // the detail for each row passed. The handler is reattached on release.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)ucGridTableView1.GridView).FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            }
            // The handler is called directly with the current focused row, for every key, so
            // releasing a key loads the detail for the row reached.
            DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs eventArgs = new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs(0, ucGridTableView1.GridView.FocusedRowHandle);
            GridView_FocusedRowChanged(sender, eventArgs);

        }
        /// <summary>
        /// 方向键按下时暂停焦点行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            // Repeated key-down events while a key is held just remove an already detached
            // handler, which changes nothing.
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                ((DevExpress.XtraGrid.Views.Grid.GridView)ucGridTableView1.GridView).FocusedRowChanged -= new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GridView_FocusedRowChanged);
            }
        }
        /// <summary>
        /// Does the same as GridView_FocusedRowChanged but without the negative-handle guard. It is
        /// not subscribed in this code.
        /// </summary>
        private void uUCGridTableView_GridFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            GridView obDataGridView = sender as GridView;
            string currentCode = string.Empty;
            if (e.FocusedRowHandle > -1)
            {
                currentCode = obDataGridView.GetRowCellValue(e.FocusedRowHandle, obDataGridView.Columns[0]).ToString();
            }
            if (string.IsNullOrEmpty(currentCode) || currentCode == "合计")
            {
                return;
            }
            detailQuo1.HistroyEmCode = detailQuo1.CurrentEmCode;
            detailQuo1.CurrentEmCode = currentCode;
            if (detailQuo1.SelectPageIndex == 0)
            {
                detailQuo1.QueryDetailRiNeiByCode();
            }
            else
            {
                detailQuo1.QueryDetaiOneMonthByCode();
            }
        }
        /// <summary>
        /// Reruns the detail query for the active page using the codes DetailQuo already holds.
        /// </summary>
        private void AsynUpdateDetail()
        {
            if (detailQuo1.SelectPageIndex == 0)
            {
                detailQuo1.QueryDetailRiNeiByCode();
            }
            else
            {
                detailQuo1.QueryDetaiOneMonthByCode();
            }
        }

        private void GridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            // Columns whose caption contains "(手)" keep their default display text.
            if (e.Column.Caption.Contains("(手)"))
            {
                return;
            }
            double i=0;
            if (double.TryParse(e.CellValue.ToString(),out i))
            {
                // Any value that parses as a number is shown with four decimals, so 2.5 displays
                // as "2.5000".
                e.DisplayText = i.ToString("N4");
            }
            // Cells whose text equals float.MaxValue or double.MaxValue text show "--". These
            // checks run after the number formatting and replace it.
            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
        }
    }
}
