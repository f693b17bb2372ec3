using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using LanraVel;
using TalreRo.BaseControls;
using TalreRo.Business;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;
using TalreRo.SpecialEntity.Interface;

namespace TalreRo.Controls
{
    /// <summary>
    /// 专题表格基类: a report grid. On a filter from its page it queries its data source (DataSourceName, statistic
    /// StatisticsEngName) with the filters, shows the rows with the columns the layout gives (GridColumns: field,
    /// caption, band, format), tells its page (Completed, RefreshOffice) and passes the focused row on to the
    /// other components (native messages). SCGridGontrol shows it in a plain view, SCBandGridControl with bands.
    /// </summary>
    public class IGridControl : DevExpress.XtraGrid.GridControl, IEMComponenet, IMainForm, IRecFilter, IRecNative, ISendNative,
        ISendService, IFirstReQuest, ISpecailRequestId, ICustomDispose, IClearData
    {
        /// <summary>
        /// The view the subclass creates before calling InitGridView.
        /// </summary>
        protected GridView _mGridView;

        private IForm _mainForm;
        private readonly object _lockState = new object();
        private List<FilterMode> _filterModes;

        public IGridControl()
        {
            BlnFirst = true;
            FilterRespond = true;
            NeedToSendNativeMsg = true;
            NeedToInitSendNativeMsg = true;
            NeedToSendStatic = true;
            NeedToSendTable = true;
            PageCount = 115500;
            BlockColumnName = "SECURITYCODE";
        }

        public IGridControl(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        #region 布局属性 (set from the layout XML)

        public string EMName { get; set; }
        public string SerialName { get; set; }
        public string DataSourceName { get; set; }
        public string StatisticsEngName { get; set; }
        public string RptRequestConnString { get; set; }
        public string CacheFileId { get; set; }
        public string FundRemoteCode { get; set; }
        public GridColumn[] GridColumns { get; set; }
        public bool BlnClientChineseOrder { get; set; }
        public bool BlnCompoundAverage { get; set; }
        public bool BlnCompoundGrowthRate { get; set; }
        public bool BlnNativing { get; set; }
        public bool BlnNewRowToColSendToChart { get; set; }
        public bool BlnOverCaption { get; set; }
        public bool BlnRemoteFilterBlock { get; set; }
        public bool BlnRemoteFilterForComp { get; set; }
        public bool BlnRowToColSendToChart { get; set; }
        public bool BlnStarColor { get; set; }
        /// <summary>
        /// The grid's securities can be saved as a block (column BlockColumnName).
        /// </summary>
        public bool Block { get; set; }
        public string BlockColumnName { get; set; }
        /// <summary>
        /// Sort direction of StrOrderValue (the column the rows are ordered by).
        /// </summary>
        public bool ColumnsAsc { get; set; }
        public string StrOrderValue { get; set; }
        /// <summary>
        /// The grid answers filters of its page.
        /// </summary>
        public bool FilterRespond { get; set; }
        /// <summary>
        /// The grid answers native messages (a row chosen in another component) by showing only matching rows.
        /// </summary>
        public bool NativeRespond { get; set; }
        public bool NeedToGroup { get; set; }
        public bool NeedToSendMsg { get; set; }
        public bool NeedToSendNativeMsg { get; set; }
        public bool NeedToInitSendNativeMsg { get; set; }
        public bool NeedToSendStatic { get; set; }
        public bool NeedToSendTable { get; set; }
        public int IntAverage { get; set; }
        public string StrAverName { get; set; }
        public string TogetherName { get; set; }
        public string TogetherBandCaption { get; set; }
        public bool TogetherInTopOrEnd { get; set; }
        public int PageCount { get; set; }

        #endregion

        #region 数据

        /// <summary>
        /// The rows shown (as the server returned them).
        /// </summary>
        public DataTable SourceDataTable { get; set; }

        public DataTable FundRemoteDataTable { get; set; }

        public PagingData PagingData { get; set; }

        /// <summary>
        /// Widest text per column (GridBusiness.CalGridBestWiths).
        /// </summary>
        public Dictionary<string, string> Withs { get; set; }

        public bool BlnFirst { get; set; }

        public int UniqueID { get; set; }

        public int SquenceNumber { get; set; }

        /// <summary>
        /// Set when the page is left: late results are dropped.
        /// </summary>
        public bool State { get; set; }

        #endregion

        public event BindCompleted Completed;

        /// <summary>
        /// Raised with the rows and the column captions after each binding (the Office add-in's copy).
        /// </summary>
        public event RefreshOfficeData RefreshOffice;

        public IForm MainForm
        {
            get { return _mainForm; }
            set
            {
                _mainForm = value;
                if (value != null && value.CommonContant != null)
                {
                    UniqueID = value.CommonContant.ObjDataIndex++;
                    if (!value.OwerControls.Contains(this)) value.OwerControls.Add(this);
                }
            }
        }

        void IEMComponenet.ApplyViewToComponenet(IEMView view)
        {
        }

        object IEMComponenet.ChangeBehavior(string url)
        {
            return null;
        }

        /// <summary>
        /// Makes _mGridView the grid's view: read-only, no group panel, the report colours.
        /// </summary>
        protected void InitGridView()
        {
            MainView = _mGridView;
            _mGridView.OptionsBehavior.Editable = false;
            _mGridView.OptionsBehavior.AutoPopulateColumns = false;
            _mGridView.OptionsView.ShowGroupPanel = false;
            _mGridView.OptionsView.ColumnAutoWidth = false;
            if (_mGridView is BandedGridView) GridBusiness.SetGridStyle((BandedGridView)_mGridView);
            else GridBusiness.SetGridStyle(_mGridView);
            _mGridView.FocusedRowChanged += (s, e) =>
            {
                if (NeedToSendNativeMsg && SourceDataTable != null) SendNative(this, SendServices());
            };
        }

        #region 筛选与数据

        public object ReceiveFilter(object obj)
        {
            return ReceiveFilter(obj, false);
        }

        /// <summary>
        /// Queries the data source with the page's filters (a filter with OtherBindParam binds to that column);
        /// the rows arrive in QueryHandler.
        /// </summary>
        public object ReceiveFilter(object obj, bool isFirst)
        {
            if (!FilterRespond || string.IsNullOrEmpty(DataSourceName)) return null;
            List<FilterMode> filters = CommonService.Clone<FilterMode>((obj as List<FilterMode>) ?? new List<FilterMode>());
            foreach (FilterMode f in filters)
            {
                if (!string.IsNullOrEmpty(f.OtherBindParam)) f.BindParam = f.OtherBindParam;
            }
            _filterModes = filters;
            lock (_lockState) State = false;
            Dictionary<string, bool> order = string.IsNullOrEmpty(StrOrderValue) ? null : new Dictionary<string, bool> { { StrOrderValue, ColumnsAsc } };
            DataHelper.QueryData(DataSourceName, filters, null, order, null, NeedToGroup, StatisticsEngName, QueryHandler, MainForm);
            BlnFirst = false;
            return null;
        }

        /// <summary>
        /// Result of the query: dropped when the grid is gone or its page was left, else bound on the UI thread.
        /// </summary>
        protected virtual void QueryHandler(ResultData data)
        {
            if (MainForm != null)
            {
                lock (MainForm.LockRequestCount) MainForm.CurRequestCount--;
            }
            if (data == null || data.Data == null || data.Data.Tables.Count == 0) return;
            lock (_lockState)
            {
                if (State || IsDisposed)
                {
                    data.Data.Dispose();
                    return;
                }
            }
            DataTable table = data.Data.Tables[0];
            if (IsHandleCreated && InvokeRequired)
                BeginInvoke(new Action<DataTable>(BindData), table);
            else
                BindData(table);
        }

        /// <summary>
        /// Shows the rows: columns (and bands) from GridColumns, or one per data column when the layout names none.
        /// </summary>
        public void BindData(DataTable table)
        {
            DataTable old = SourceDataTable;
            SourceDataTable = table;
            BuildColumns(table);
            DataSource = table;
            if (old != null && old != table) CommonService.DisposeDataTable(old);
            GridBusiness.CalGridBestWiths(table, this);
            if (Completed != null)
                Completed(this, table, DataSourceName, StatisticsEngName, NeedToGroup, NeedToSendNativeMsg);
            if (RefreshOffice != null)
                RefreshOffice(table, CaptionTable());
            if (NeedToInitSendNativeMsg && table.Rows.Count > 0) SendNative(this, SendServices());
        }

        private void BuildColumns(DataTable table)
        {
            var banded = _mGridView as BandedGridView;
            _mGridView.Columns.Clear();
            if (banded != null) banded.Bands.Clear();
            IEnumerable<GridColumn> columns = GridColumns != null && GridColumns.Length > 0
                ? GridColumns.Where(c => c.Visible && table.Columns.Contains(c.Name))
                : table.Columns.Cast<DataColumn>().Select(c => new GridColumn { Name = c.ColumnName, Caption = c.ColumnName });
            var bands = new Dictionary<string, GridBand>();
            int index = 0;
            foreach (GridColumn gc in columns)
            {
                DevExpress.XtraGrid.Columns.GridColumn col;
                if (banded != null)
                {
                    string bandName = string.IsNullOrEmpty(gc.BandName) ? gc.Caption : gc.BandName;
                    GridBand band;
                    if (!bands.TryGetValue(bandName, out band))
                    {
                        band = new GridBand { Caption = bandName, Name = "band" + bands.Count };
                        banded.Bands.Add(band);
                        bands[bandName] = band;
                    }
                    var bcol = new BandedGridColumn();
                    banded.Columns.Add(bcol);
                    band.Columns.Add(bcol);
                    col = bcol;
                }
                else
                {
                    col = _mGridView.Columns.AddField(gc.Name);
                }
                col.FieldName = gc.Name;
                col.Name = "col" + gc.Name;
                col.Caption = gc.Caption ?? gc.Name;
                col.Fixed = gc.FixedStyle;
                if (gc.Width > 0) col.Width = gc.Width;
                if (!string.IsNullOrEmpty(gc.CellFormat))
                {
                    col.DisplayFormat.FormatType = table.Columns[gc.Name].DataType == typeof(DateTime) ? FormatType.DateTime : FormatType.Numeric;
                    col.DisplayFormat.FormatString = gc.CellFormat;
                }
                col.Visible = true;
                col.VisibleIndex = index++;
            }
        }

        private DataTable CaptionTable()
        {
            var captions = new DataTable("Captions");
            captions.Columns.Add("FIELD");
            captions.Columns.Add("CAPTION");
            foreach (DevExpress.XtraGrid.Columns.GridColumn c in _mGridView.Columns)
                captions.Rows.Add(c.FieldName, c.Caption);
            return captions;
        }

        /// <summary>
        /// A row chosen in another component: with NativeRespond the grid shows only the rows whose columns equal
        /// the values sent (filters on columns the grid does not have are ignored).
        /// </summary>
        public object ReceiveNative(object sender, object obj, List<FilterMode> code)
        {
            if (!NativeRespond || sender == this || SourceDataTable == null) return null;
            List<FilterMode> filters = code ?? obj as List<FilterMode>;
            if (filters == null) return null;
            var parts = new List<string>();
            foreach (FilterMode f in filters)
            {
                if (f == null || f.BindParam == null || f.Value == null || !SourceDataTable.Columns.Contains(f.BindParam)) continue;
                parts.Add(string.Format("[{0}] = '{1}'", f.BindParam, f.Value.ToString().Replace("'", "''")));
            }
            SourceDataTable.DefaultView.RowFilter = string.Join(" AND ", parts.ToArray());
            DataSource = SourceDataTable.DefaultView;
            return null;
        }

        /// <summary>
        /// Passes the focused row on to the page, which hands it to the other components.
        /// </summary>
        public void SendNative(object sender, object o)
        {
            if (MainForm != null && NeedToSendNativeMsg && o != null) MainForm.SendNative(sender, o);
        }

        /// <summary>
        /// The focused row as filters (column = value) on the page's native fields (all columns when it names none).
        /// </summary>
        public object SendServices()
        {
            return SendServices(null);
        }

        public object SendServices(List<FilterMode> code)
        {
            DataRow row = _mGridView == null ? null : _mGridView.GetFocusedDataRow();
            if (row == null) return code;
            var list = code != null ? new List<FilterMode>(code) : new List<FilterMode>();
            IEnumerable<string> fields = MainForm != null && MainForm.NativeFields.Count > 0
                ? MainForm.NativeFields.Where(f => row.Table.Columns.Contains(f))
                : row.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
            foreach (string f in fields)
                list.Add(new FilterMode(f, FILTER.DENGYU, row[f]));
            return list;
        }

        #endregion

        /// <summary>
        /// Numeric columns fitted to their widest text (true) or given back their layout width (false).
        /// </summary>
        public void AtuoNumnicColumnWith(bool auto)
        {
            if (_mGridView == null || SourceDataTable == null) return;
            foreach (DevExpress.XtraGrid.Columns.GridColumn c in _mGridView.Columns)
            {
                if (!SourceDataTable.Columns.Contains(c.FieldName)) continue;
                Type t = SourceDataTable.Columns[c.FieldName].DataType;
                if (t == typeof(string) || t == typeof(DateTime)) continue;
                if (auto) c.BestFit();
                else
                {
                    GridColumn gc = GridColumns == null ? null : GridColumns.FirstOrDefault(g => g.Name == c.FieldName);
                    c.Width = gc != null && gc.Width > 0 ? gc.Width : 75;
                }
            }
        }

        /// <summary>
        /// Empties the grid (rows, columns and bands).
        /// </summary>
        public void Reset()
        {
            ClearViewData();
            if (_mGridView == null) return;
            _mGridView.Columns.Clear();
            var banded = _mGridView as BandedGridView;
            if (banded != null) banded.Bands.Clear();
        }

        public void ClearViewData()
        {
            DataSource = null;
            if (SourceDataTable != null)
            {
                CommonService.DisposeDataTable(SourceDataTable);
                SourceDataTable = null;
            }
        }

        public void DestroyAll()
        {
            lock (_lockState) State = true;
        }
    }
}
