/*
 * A tabbed user control shows two quote grids for one code: intraday detail on the first tab and
 * about one month of daily history on the second. The constructor picks a pair of report command
 * templates by ControlType, and Load builds both grids, sorts them descending on Column1 and hooks
 * one shared cell formatter. Tab switches and RefreshData call the query for the selected tab.
 * Each query skips when IsNeedRefresh is false, fills its template with CurrentEmCode and passes
 * it to Requestor for an async fetch. The callbacks marshal back to the UI thread before binding.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;
using CyriTo;
using TorroVan;
using LanraVel;
using ZenraBex;

namespace RenmeDor
{
    public class DetailQuo : DevExpress.XtraEditors.XtraUserControl
    {
        public string HistroyEmCode = string.Empty;// 当前日内行情已经显示的Code，如果和CurrentEmCode不同/需要刷新历史日内行情
        public string CurrentEmCode = string.Empty;
        /// <summary>
        /// Maps grid column keys to captions for the one-month grid. SetHistoryColumns fills it in
        /// the constructor, and Dispose clears it and sets it to null.
        /// </summary>
        private Dictionary<string, string> _historyColumns = new Dictionary<string, string>();
        /// <summary>
        /// Intraday command template whose {0} takes the code. It stays empty when the ControlType
        /// matches none of the constructor's cases, and then string.Format returns an empty string
        /// and the query returns early.
        /// </summary>
        string cmd_riNei = string.Empty;
        /// <summary>
        /// One-month command template: {0} is the trimmed code, and {1} and {2} are the start and
        /// end dates as yyyyMMdd.
        /// </summary>
        string cmd_jinyiyue = string.Empty;
        private IContainer components;
        private CyriTo.EMTabControl detailControl;
        private CyriTo.EMTabPage detailPage1;
        private CyriTo.EMTabPage detailPage2;
        ControlType _controlType;

        /// <summary>
        /// Empties the column map before base disposal. Any exception is written to LogWriter and
        /// not rethrown.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (_historyColumns != null)
                {
                    _historyColumns.Clear();
                    _historyColumns = null;
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        #region 窗口设计
        /// <summary>
        /// Lays out the tab control and its two pages, each holding one grid view. GridControl and
        /// GridView start as null and are only built in DetailQuo_Load. The tab-change and Load
        /// handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.detailControl = new CyriTo.EMTabControl();
            this.detailPage1 = new CyriTo.EMTabPage();
            this.ucGridTableView1 = new RenmeDor.UCGridTableView();
            this.detailPage2 = new CyriTo.EMTabPage();
            this.ucGridTableView2 = new RenmeDor.UCGridTableView();
            ((System.ComponentModel.ISupportInitialize)(this.detailControl)).BeginInit();
            this.detailControl.SuspendLayout();
            this.detailPage1.SuspendLayout();
            this.detailPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // detailControl
            // 
            this.detailControl.AlwaysShowClose = false;
            this.detailControl.AlwaysShowMenuGlyph = false;
            this.detailControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailControl.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.detailControl.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.detailControl.Location = new System.Drawing.Point(0, 0);
            this.detailControl.LockTabControl = false;
            this.detailControl.Name = "detailControl";
            this.detailControl.SelectedTabPage = this.detailPage1;
            this.detailControl.SelectedTabPageIndex = 0;
            this.detailControl.Size = new System.Drawing.Size(721, 507);
            this.detailControl.TabHeaderStyle = CyriTo.TabHeaderStyle.OffsetProportional;
            this.detailControl.TabIndex = 1;
            this.detailControl.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.detailPage1,
            this.detailPage2});
            this.detailControl.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.detailControl_TabPageSelectionChanged);
            // 
            // detailPage1
            // 
            this.detailPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.detailPage1.Controls.Add(this.ucGridTableView1);
            this.detailPage1.IsDrawn = true;
            this.detailPage1.Name = "detailPage1";
            this.detailPage1.Selected = true;
            this.detailPage1.Size = new System.Drawing.Size(721, 487);
            this.detailPage1.TabIndex = 0;
            this.detailPage1.Text = "日内行情";
            this.detailPage1.Title = "日内行情";
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new System.Drawing.Size(721, 487);
            this.ucGridTableView1.TabIndex = 0;
            // 
            // detailPage2
            // 
            this.detailPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.detailPage2.Controls.Add(this.ucGridTableView2);
            this.detailPage2.IsDrawn = true;
            this.detailPage2.Name = "detailPage2";
            this.detailPage2.Size = new System.Drawing.Size(721, 487);
            this.detailPage2.TabIndex = 1;
            this.detailPage2.Text = "近一月日行情";
            this.detailPage2.Title = "近一月日行情";
            // 
            // ucGridTableView2
            // 
            this.ucGridTableView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView2.GridControl = null;
            this.ucGridTableView2.GridView = null;
            this.ucGridTableView2.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableView2.Name = "ucGridTableView2";
            this.ucGridTableView2.Size = new System.Drawing.Size(721, 487);
            this.ucGridTableView2.TabIndex = 0;
            // 
            // DetailQuo
            // 
            this.Controls.Add(this.detailControl);
            this.Name = "DetailQuo";
            this.Size = new System.Drawing.Size(721, 507);
            this.Load += new System.EventHandler(this.DetailQuo_Load);
            ((System.ComponentModel.ISupportInitialize)(this.detailControl)).EndInit();
            this.detailControl.ResumeLayout(false);
            this.detailPage1.ResumeLayout(false);
            this.detailPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// InitializeComponent must run first because it creates the two grid fields used below.
        /// _controlType must be set before SetHistoryColumns, which switches on it.
        /// </summary>
        public DetailQuo(ControlType controlType)
        {
            this.InitializeComponent();
            _controlType = controlType;
            SetHistoryColumns();
            ucGridTableView1.NeedSetHAlignmentString = "开盘利率，最高利率，最低利率，最新利率，成交量(万元),累计成交量(万元),加权平均利率，前收盘利率，前加权平均利率";
            ucGridTableView2.NeedSetHAlignmentString = "开盘利率，最高利率，最低利率，最新利率，成交量(万元),累计成交量(万元),加权平均利率，前收盘利率，前加权平均利率";
            ucGridTableView1.GridShowIndicator = true;
            ucGridTableView2.GridShowIndicator = true;
            // Lending types share one pair of commands, pledged types pass type=9 and outright
            // types pass type=10 to both reports.
            switch (controlType)
            {
                case ControlType.LendingQuotations:
                case ControlType.LendingRiNei:
                    {
                        cmd_riNei = "rpt name=IboMarketDetail emCode={0}";
                        cmd_jinyiyue = "rpt name=IboRepoHistory type=1 emCode={0} startDate={1} endDate={2}";
                        break;
                    }
                case ControlType.PledgedRepo:
                case ControlType.PledgedRiNei:
                    {
                        cmd_riNei = "rpt name=RepoMarketDetail emCode={0} type=9";
                        cmd_jinyiyue = "rpt name=IboRepoHistory type=9 emCode={0} startDate={1} endDate={2}";
                        break;
                    }
                case ControlType.OutrightRepo:
                case ControlType.OutrightRiNei:
                    {
                        cmd_riNei = "rpt name=RepoMarketDetail emCode={0} type=10";
                        cmd_jinyiyue = "rpt name=IboRepoHistory type=10 emCode={0} startDate={1} endDate={2}";
                        break;
                    }
            }
        }

        /// <summary>
        /// 0 means the intraday tab and 1 means the one-month tab.
        /// </summary>
        public int SelectPageIndex
        {
            get
            {
                return detailControl.SelectedTabPageIndex;
            }
        }

        public void QueryDetailRiNeiByCode()
        {
            // Both query methods share this gate, so a call returns without doing anything once
            // HistroyEmCode is set to the current code.
            if (!IsNeedRefresh())
            {
                return;
            }
            string emCode = CurrentEmCode;
            string sql = string.Format(cmd_riNei, emCode);
            // An empty sql string here means no template was chosen for this ControlType.
            if (string.IsNullOrEmpty(emCode)|| string.IsNullOrEmpty(sql))
            {
                return;
            }
            // The DataTable arrives in BindDetailRiNei, which then forwards it to the UI thread.
            Requestor.AsyncBindDataSource<DataTable>(sql, BindDetailRiNei, "Bond");
        }

        public void RefreshData()
        {
            if (detailControl.SelectedTabPageIndex == 0)
                QueryDetailRiNeiByCode();
            else
                QueryDetaiOneMonthByCode();
        }

        private void BindDetailRiNei(DataTable dtSource)
        {
            // Always goes through Invoke, even on the UI thread, and waits while Update binds the
            // table.
            base.Invoke(new UpdateDataSource(Update), new object[] { dtSource });
        }

        private void Update(DataTable dtSource)
        {
            // A null result still refreshes the grid with an empty table, so old rows from a
            // previous code are cleared.
            if (dtSource == null)
            {
                DataTable noData = new DataTable();
                ucGridTableView1.GridRefreshDataSource(noData);
                return;
            }
            // The last row's first cell holds the caption for the band header, and the row is
            // removed so it is not shown as data. For example, with 5 rows, index 4 is read and
            // dropped and 4 rows are bound.
            string code_name = dtSource.Rows[dtSource.Rows.Count-1][0].ToString();
            dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
            BandedGridView gridView = ucGridTableView1.GridView as BandedGridView;
            // The caption is only set when the banded view has at least one band.
            if (gridView.Bands.Count > 0)
            {
                gridView.Bands[0].Caption = code_name;
            }
            ucGridTableView1.GridControl.DataSource = dtSource;
            ucGridTableView1.GridControl.RefreshDataSource();
        }

        // 查询近一月的日行情
        public void QueryDetaiOneMonthByCode()
        {
            if (!IsNeedRefresh())
            {
                return;
            }
            string emCode = CurrentEmCode;
            string endDate, startDate, sql;
            endDate = DateTime.Now.ToString("yyyyMMdd");
            // AddMonths clamps to the end of the shorter month, so the 31st of a month that
            // follows a 30-day month gives the 30th.
            startDate = DateTime.Now.AddMonths(-1).ToString("yyyyMMdd");
            sql = string.Format(cmd_jinyiyue, emCode.Trim(), startDate, endDate);
            if (string.IsNullOrEmpty(emCode) || string.IsNullOrEmpty(sql))
            {
                return;
            }
            Requestor.AsyncBindDataSource<DataTable>(sql, BindDetaiOneMonth, "Bond");
        }

        /// <summary>
        /// When called off the UI thread it calls itself again through Invoke and stops here, so
        /// the binding below runs only on the UI thread.
        /// </summary>
        private void BindDetaiOneMonth(DataTable dtSource)
        {
            if (base.InvokeRequired)
            {
                base.Invoke(new UpdateDataSource(BindDetaiOneMonth), new object[] { dtSource });
                return;
            }
            // A null GridControl means Load has not built this grid yet, so it is created now with
            // the column map and the data.
            if (ucGridTableView2.GridControl != null)
            {
                ucGridTableView2.GridRefreshDataSource(dtSource);
            }
            else
            {                
                ucGridTableView2.NeedSetHAlignmentString = "开盘利率，最高利率，最低利率，最新利率，成交量(万元),累计成交量(万元),加权平均利率，前收盘利率，前加权平均利率";
                ucGridTableView2.CreateGridControl(_historyColumns, dtSource);
            }
        }

        /// <summary>
        /// The checks run in order and later ones overwrite earlier display text. A numeric cell
        /// first becomes N4, for example 2.5 shows as "2.5000", and then turns into "--" if its
        /// text equals float.MaxValue or double.MaxValue.
        /// </summary>
        private void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.CellValue == null || e.CellValue.ToString() == string.Empty)
            {
                e.DisplayText = "--";
                return;
            }
            float fdata = 0;
            if (float.TryParse(e.CellValue.ToString(), out fdata))
            {
                e.DisplayText = fdata.ToString("N4");
            }
            if (e.CellValue.ToString() == float.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            if (e.CellValue.ToString() == double.MaxValue.ToString())
            {
                e.DisplayText = "--";
            }
            // In columns whose caption contains 日期, parsable dates show as yyyy-MM-dd, and any
            // date in year 2079 shows as "--". The early return skips the time rule below.
            if (e.Column.Caption.Contains("日期"))
            {
                DateTime ddata = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out ddata))
                {
                    if (ddata.Year == 2079)
                    {
                        e.DisplayText = "--";
                        return;
                    }
                    e.DisplayText = ddata.ToString("yyyy-MM-dd");
                }
                return;
            }
            // In columns whose caption contains 时间, parsable values show as HH:mm:ss, and other
            // values keep the text set above.
            if (e.Column.Caption.Contains("时间"))
            {
                DateTime ddata = DateTime.MinValue;
                if (DateTime.TryParse(e.CellValue.ToString(), out ddata))
                   e.DisplayText = ddata.ToString("HH:mm:ss");
            }
        }

        /// <summary>
        /// Returns true when HistroyEmCode is empty or differs from CurrentEmCode, and false only
        /// when both hold the same non-empty code.
        /// </summary>
        private bool IsNeedRefresh()
        {
            bool result = false;
            if (string.IsNullOrEmpty(HistroyEmCode))
            {
                result = true;
            }
            else if (HistroyEmCode != CurrentEmCode)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Adds ten keys, Column0 to Column9, and only Column0's caption depends on the
        /// ControlType. Dictionary.Add throws on a duplicate key, so a second call would fail.
        /// </summary>
        private void SetHistoryColumns()
        {
            switch (_controlType)
            {
                case ControlType.LendingQuotations:
                case ControlType.LendingRiNei:
                    {
                        _historyColumns.Add("Column0", "拆借代码");
                        break;
                    }
                default:
                    {
                        _historyColumns.Add("Column0", "回购代码");
                        break;
                    }
            }
            _historyColumns.Add("Column1", "日期");
            _historyColumns.Add("Column2", "开盘利率");
            _historyColumns.Add("Column3", "最高利率");
            _historyColumns.Add("Column4", "最低利率");
            _historyColumns.Add("Column5", "收盘利率");
            _historyColumns.Add("Column6", "成交量(万元)");
            _historyColumns.Add("Column7", "加权平均利率");
            _historyColumns.Add("Column8", "前收盘利率");
            _historyColumns.Add("Column9", "前加权平均利率");
        }

        /// <summary>
        /// Index 0 loads intraday data and index 1 loads the month history. Any other index does
        /// nothing.
        /// </summary>
        private void detailControl_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            if (detailControl.SelectedTabPageIndex == 0)
                QueryDetailRiNeiByCode();
            if (detailControl.SelectedTabPageIndex == 1)
            {
                QueryDetaiOneMonthByCode();
            }
        }

        /// <summary>
        /// Builds the intraday column spec as key|caption pairs, ending with "empty" followed by
        /// today's date as yyyy-MM-dd, and creates both grids from it.
        /// </summary>
        private void DetailQuo_Load(object sender, EventArgs e)
        {
            string dateynm = System.DateTime.Now.ToString("yyyy-MM-dd");
            string columns = string.Empty;
            switch (_controlType)
            {
                case ControlType.LendingQuotations:
                case ControlType.LendingRiNei:
                    {
                        columns = "^Column0|拆借代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty"
                                                + dateynm;
                        break;
                    }
                default:
                    {
                        columns = "^Column0|回购代码,Column1|时间,Column2|开盘利率,Column3|最高利率,Column4|最低利率,Column5|最新利率,Column6|累计成交量(万元),Column7|加权平均利率,Column8|前收盘利率,Column9|前加权平均利率,empty"
                                                + dateynm;
                        break;
                    }
            }
            this.ucGridTableView1.GridAllowSort = true;
            this.ucGridTableView2.GridAllowSort = true;
            // Sorting is set only after CreateGridControl because GridView exists only from then
            // on.
            ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, columns, null);
            ucGridTableView1.GridView.SortInfo.Clear();
            // Column1 is 时间 in the intraday grid and 日期 in the history grid, so both list the
            // newest rows first.
            ucGridTableView1.GridView.SortInfo.Add(ucGridTableView1.GridView.Columns["Column1"], DevExpress.Data.ColumnSortOrder.Descending);
            ucGridTableView2.CreateGridControl(_historyColumns, null);
            ucGridTableView2.GridView.SortInfo.Clear();
            ucGridTableView2.GridView.SortInfo.Add(ucGridTableView2.GridView.Columns["Column1"], DevExpress.Data.ColumnSortOrder.Descending);
            // Both grids share the same formatter, so a date or time rule applies to any column
            // whose caption matches.
            this.ucGridTableView1.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            this.ucGridTableView2.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
        }
        private UCGridTableView ucGridTableView1;
        private UCGridTableView ucGridTableView2;
    }
}
