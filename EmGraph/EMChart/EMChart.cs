using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using EmGraph.Component;
using EmGraph.Inside;
using ZedGraph;
using ZPaneLayout = ZedGraph.PaneLayout;

namespace EmGraph.EMChart
{
    /// <summary>X轴刻度文字的改写：传入按格式生成的文字，返回要显示的文字。</summary>
    public delegate string HandleTextLableForAxisHandler(string text);

    /// <summary>
    /// 画数据表的图表控件：SeriesInfos 指定从 DataTable 的哪些列取值，ChartType 指定画法，
    /// 上方工具栏可切换图表类型、多图、网格、数值和导出。
    /// </summary>
    public class EMChart : UserControl
    {
        private readonly ZedGraphControl _zed;
        private readonly ChartToolBar _toolBar;
        private readonly CheckedListBox _legendList;
        private readonly DataGridView _grid;
        private readonly TableLayoutPanel _gridHost;
        private readonly ChartLabel _chartTitle = new ChartLabel("标题");
        private readonly List<GridChartInfo> _gridChartInfos = new List<GridChartInfo>();
        private readonly ChartExport _export = new ChartExport();
        private bool _isShowToolbar = true;
        private bool _isShowLegend = true;
        private bool _isShowLegendCheckBox;
        private bool _isShowGridView;
        private bool _isShowBorder;
        private bool _multiMap;
        private bool _fillingLegend;

        public EMChart()
        {
            BackColor = Color.White;
            _zed = new ZedGraphControl { Dock = DockStyle.Fill, IsShowPointValues = true, IsShowContextMenu = false };
            _zed.PointValueEvent += PointValue;
            _zed.DoubleClick += (s, e) => OnDoubleClickGraph(e);
            Sx = ZoomImage(false);
            Fd = ZoomImage(true);
            ZoomButon = new Button { Size = new Size(24, 24), FlatStyle = FlatStyle.Flat, Image = Fd, Visible = false, Anchor = AnchorStyles.Top | AnchorStyles.Right };
            ZoomButon.Location = new Point(_zed.Width - ZoomButon.Width - 4, 4);
            _zed.Controls.Add(ZoomButon);
            _legendList = new CheckedListBox { Dock = DockStyle.Right, Width = 150, CheckOnClick = true, Visible = false, BorderStyle = BorderStyle.None };
            _legendList.ItemCheck += LegendItemCheck;
            _grid = new DataGridView { Dock = DockStyle.Bottom, Visible = false, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, BackgroundColor = Color.White };
            _gridHost = new TableLayoutPanel { Dock = DockStyle.Fill, Visible = false };
            _toolBar = new ChartToolBar(this) { Dock = DockStyle.Top };
            Controls.Add(_zed);
            Controls.Add(_gridHost);
            Controls.Add(_legendList);
            Controls.Add(_grid);
            Controls.Add(_toolBar);
            IsShowPaneBorder = true;
            IsShowFirstYAxis = true;
            IsEnableHZoom = IsEnableVZoom = true;
            IsPieChartEnable = IsPieChartVisible = IsHorizontalBarVisible = IsMulHistogramVisible = true;
            GridRatio = 0.3f;
            PaneColumnCount = PaneRowCount = 2;
            PaneLayout = PaneLayout.Vertical;
            XAxisFormat = "f1";
        }

        #region 数据与序列

        /// <summary>画图的数据表</summary>
        public DataTable DataTable { get; set; }

        /// <summary>要画的序列，空时 DrawChart(DataTable) 按数据表各列生成</summary>
        public List<SeriesInfo> SeriesInfos { get; set; }

        /// <summary>PaneLayout.GridChart 时 DrawGridChart 画的各格</summary>
        public List<GridChartInfo> GridChartInfos
        {
            get { return _gridChartInfos; }
        }

        /// <summary>画图前对数据表的排序，如 "DAT_DATE ASC"</summary>
        public string Sort { get; set; }

        public ChartType ChartType { get; set; }

        /// <summary>为 true 时各序列按自己的 SeriesInfo.ChartType 画</summary>
        public bool IsUseSeriesType { get; set; }

        /// <summary>为 true 时从工具栏换图表类型不取消 IsUseSeriesType</summary>
        public bool IsUseSeriesTypeNotAffectOtherButton { get; set; }

        /// <summary>
        /// 每个数据列（X列除外）一条序列，图例名取列标题。
        /// </summary>
        public List<SeriesInfo> GenerateSeriesInfos(DataTable table)
        {
            var list = new List<SeriesInfo>();
            string x = string.IsNullOrEmpty(XAxisFiledName) ? table.Columns[0].ColumnName : XAxisFiledName;
            foreach (DataColumn column in table.Columns)
            {
                if (column.ColumnName == x)
                {
                    continue;
                }
                list.Add(new SeriesInfo { XAxisFiledName = x, YAxisFiledName = column.ColumnName, LegendName = column.Caption, ChartType = ChartType, Index = list.Count });
            }
            return list;
        }

        #endregion

        #region 坐标轴

        /// <summary>X值所在列（序列未指定时用）</summary>
        public string XAxisFiledName { get; set; }

        public AxisType XAxisDataType { get; set; }

        public AxisType YAxisDataType { get; set; }

        /// <summary>X轴标题</summary>
        public string XAxisColumnName { get; set; }

        /// <summary>Y轴标题</summary>
        public string YAxisColumnName { get; set; }

        /// <summary>第二Y轴标题</summary>
        public string Y2AxisColumnName { get; set; }

        /// <summary>X轴刻度格式：日期轴如 yyyy-MM，数值轴如 f1</summary>
        public string XAxisFormat { get; set; }

        /// <summary>设置X轴刻度格式并重画</summary>
        public string XAxisFormatWithRefresh
        {
            get { return XAxisFormat; }
            set
            {
                XAxisFormat = value;
                Redraw();
            }
        }

        public string YAxisFormat { get; set; }

        public string Y2AxisFormat { get; set; }

        public bool IsShowXAxisTile { get; set; }

        public bool IsShowYAxisTile { get; set; }

        public bool IsShowY2AxisTitle { get; set; }

        /// <summary>序列的 IsY2Axis 生效：画在右侧第二Y轴上</summary>
        public bool IsShowDoubleYAxis { get; set; }

        /// <summary>双轴状态（与 IsShowDoubleYAxis 同效）</summary>
        public bool IsInBiaxialStatus { get; set; }

        public bool IsShowFirstYAxis { get; set; }

        public bool IsLogarithmic { get; set; }

        public bool IsScientificNotation { get; set; }

        public bool IsShowGridLines { get; set; }

        /// <summary>画Y=0的线</summary>
        public bool IsZeroLine { get; set; }

        /// <summary>X轴刻度文字画出前交给调用方改写</summary>
        public event HandleTextLableForAxisHandler HandleTextLableForAxis;

        #endregion

        #region 外观

        public ChartLabel ChartTitle
        {
            get { return _chartTitle; }
        }

        public bool IsShowLegend
        {
            get { return _isShowLegend; }
            set { _isShowLegend = value; }
        }

        public LegendPos LegendPosition { get; set; }

        /// <summary>图例以勾选列表显示在右侧，勾掉的序列不画</summary>
        public bool IsShowLegendCheckBox
        {
            get { return _isShowLegendCheckBox; }
            set { _isShowLegendCheckBox = value; }
        }

        public bool IsShowToolbar
        {
            get { return _isShowToolbar; }
            set
            {
                _isShowToolbar = value;
                _toolBar.Visible = value;
            }
        }

        public bool IsShowBorder
        {
            get { return _isShowBorder; }
            set
            {
                _isShowBorder = value;
                BorderStyle = value ? BorderStyle.FixedSingle : BorderStyle.None;
            }
        }

        public bool IsShowPaneBorder { get; set; }

        /// <summary>在每个点上标出数值</summary>
        public bool IsShowItemTip { get; set; }

        public bool IsShowItemTipWithRefresh
        {
            get { return IsShowItemTip; }
            set
            {
                IsShowItemTip = value;
                Redraw();
            }
        }

        /// <summary>标出每条序列的最大值、最小值</summary>
        public bool IsShowMaxMinValue { get; set; }

        public bool IsShowMaxMinValueWithRefresh
        {
            get { return IsShowMaxMinValue; }
            set
            {
                IsShowMaxMinValue = value;
                Redraw();
            }
        }

        /// <summary>鼠标停在点上时提示数值</summary>
        public bool IsShowPointValues
        {
            get { return _zed.IsShowPointValues; }
            set { _zed.IsShowPointValues = value; }
        }

        public bool IsShowContextMenu
        {
            get { return _zed.IsShowContextMenu; }
            set { _zed.IsShowContextMenu = value; }
        }

        /// <summary>空值按0画</summary>
        public bool IsSetNullValueToZero { get; set; }

        /// <summary>空值跳过（折线连续），否则折线在空值处断开</summary>
        public bool IsIgnoreMissingValue { get; set; }

        /// <summary>图下方显示数据表格，占高度的 GridRatio</summary>
        public bool IsShowGridView
        {
            get { return _isShowGridView; }
            set { _isShowGridView = value; }
        }

        public float GridRatio { get; set; }

        public bool IsGridAutoColWith { get; set; }

        public bool IsGridAutoRowHeight { get; set; }

        /// <summary>多图与表格图的排列</summary>
        public PaneLayout PaneLayout { get; set; }

        public int PaneColumnCount { get; set; }

        public int PaneRowCount { get; set; }

        /// <summary>工具栏“多图”可用：每条序列各画一图</summary>
        public bool IsMultiSingleMapEnable { get; set; }

        /// <summary>表格图中点选的格换底色</summary>
        public bool IsChangeSelectPannelColor { get; set; }

        #endregion

        #region 缩放

        public bool IsEnableHZoom
        {
            get { return _zed.IsEnableHZoom; }
            set { _zed.IsEnableHZoom = value; }
        }

        public bool IsEnableVZoom
        {
            get { return _zed.IsEnableVZoom; }
            set { _zed.IsEnableVZoom = value; }
        }

        public bool IsEnableWheelZoom
        {
            get { return _zed.IsEnableWheelZoom; }
            set { _zed.IsEnableWheelZoom = value; }
        }

        /// <summary>框选缩放（横向与纵向）</summary>
        public bool IsEnableZoom
        {
            get { return IsEnableHZoom || IsEnableVZoom; }
            set { IsEnableHZoom = IsEnableVZoom = value; }
        }

        /// <summary>图区右上角的放大/缩小按钮，默认隐藏</summary>
        public Button ZoomButon { get; private set; }

        /// <summary>缩小图标</summary>
        public Image Sx { get; private set; }

        /// <summary>放大图标</summary>
        public Image Fd { get; private set; }

        /// <summary>双击图区</summary>
        public event EventHandler DoubleClickGraph;

        #endregion

        #region 工具栏

        /// <summary>工具栏的饼图、环形图可选</summary>
        public bool IsPieChartEnable { get; set; }

        /// <summary>工具栏显示饼图、环形图</summary>
        public bool IsPieChartVisible { get; set; }

        /// <summary>工具栏显示柱状图</summary>
        public bool IsHorizontalBarVisible { get; set; }

        /// <summary>工具栏显示堆积柱状图</summary>
        public bool IsMulHistogramVisible { get; set; }

        /// <summary>不许从工具栏换图表类型</summary>
        public bool UnAllowChangeChartType { get; set; }

        public void IsChartTypeButtonEnable(bool enable)
        {
            _toolBar.TypeSelector.Enabled = enable;
        }

        /// <summary>按当前图表类型和各开关刷新工具栏</summary>
        public void ResetToolsState()
        {
            _toolBar.SyncState();
        }

        internal bool MultiMap
        {
            get { return _multiMap; }
            set { _multiMap = value; }
        }

        /// <summary>从工具栏选了图表类型</summary>
        internal void ChangeChartType(ChartType type)
        {
            ChartType = type;
            if (IsUseSeriesType && !IsUseSeriesTypeNotAffectOtherButton)
            {
                IsUseSeriesType = false;
            }
            Redraw();
        }

        #endregion

        #region 导出

        public ChartExport Export
        {
            get { return _export; }
        }

        /// <summary>导出时用 ExportFileName 作默认文件名</summary>
        public bool IsUseExportFileName { get; set; }

        public string ExportFileName { get; set; }

        /// <summary>当前图的图片（调用方负责释放）</summary>
        public Image GetImage
        {
            get
            {
                if (_gridHost.Visible)
                {
                    var bmp = new Bitmap(Math.Max(1, _gridHost.Width), Math.Max(1, _gridHost.Height));
                    _gridHost.DrawToBitmap(bmp, new Rectangle(Point.Empty, bmp.Size));
                    return bmp;
                }
                using (Graphics g = _zed.CreateGraphics())
                {
                    _zed.MasterPane.ReSize(g, ChartRect());
                }
                return _zed.MasterPane.GetImage(true);
            }
        }

        #endregion

        #region 设计器设置的选项（本图表不画用户自绘图形，不做三维旋转）

        public bool AllowCustomizeAxisAndTitle { get; set; }

        public bool IsSettingTitle { get; set; }

        public double Alpha { get; set; }

        public double Beta { get; set; }

        public bool IsAutoColorForSeries { get; set; }

        public bool BlnChartAutoHeight { get; set; }

        public bool ifShowSourceFrom { get; set; }

        public bool IsCutomerShapZoomingWithChart { get; set; }

        public bool IsLimitCustomerShapeInChartRect { get; set; }

        #endregion

        #region 画图

        /// <summary>绑定数据表并画图；没有序列时按表的各列生成。</summary>
        public void DrawChart(DataTable table)
        {
            DataTable = table;
            if (table != null && (SeriesInfos == null || SeriesInfos.Count == 0) && table.Columns.Count > 1)
            {
                SeriesInfos = GenerateSeriesInfos(table);
            }
            DrawChart();
        }

        /// <summary>按当前数据表、序列和各开关重画。</summary>
        public void DrawChart()
        {
            _gridHost.Visible = false;
            _zed.Visible = true;
            DataTable table = DataTable;
            if (table != null && !string.IsNullOrEmpty(Sort))
            {
                table = new DataView(table) { Sort = Sort }.ToTable();
            }
            List<SeriesInfo> visible = (SeriesInfos ?? new List<SeriesInfo>()).Where(s => s.Visible).OrderBy(s => s.Index).ToList();
            FillLegendList();
            FillGrid(table);

            bool pie = visible.Count > 0 && CurveBuilder.IsPie(CurveBuilder.TypeOf(this, visible[0]));
            var groups = new List<List<SeriesInfo>>();
            if (_multiMap && IsMultiSingleMapEnable && visible.Count > 1 && !pie)
            {
                groups.AddRange(visible.Select(s => new List<SeriesInfo> { s }));
            }
            else
            {
                groups.Add(visible);
            }
            MasterPane master = _zed.MasterPane;
            master.PaneList.Clear();
            master.Title.IsVisible = false;
            master.Border.IsVisible = false;
            master.Margin.All = 0;
            master.Fill = new Fill(BackColor);
            foreach (List<SeriesInfo> group in groups)
            {
                master.Add(new GraphPane());
            }
            using (Graphics g = _zed.CreateGraphics())
            {
                master.ReSize(g, ChartRect());
                if (groups.Count > 1 && PaneLayout == PaneLayout.HalfByHalf)
                {
                    int cols = Math.Max(1, PaneColumnCount);
                    master.SetLayout(g, (groups.Count + cols - 1) / cols, cols);
                }
                else
                {
                    master.SetLayout(g, ZPaneLayout.SingleColumn);
                }
                for (int i = 0; i < groups.Count; i++)
                {
                    string title = groups.Count > 1 ? groups[i][0].Caption : ChartTitle.Text;
                    CurveBuilder.Fill(master.PaneList[i], this, table, groups[i], title);
                }
                master.AxisChange(g);
            }
            _toolBar.SyncState();
            _zed.Invalidate();
        }

        /// <summary>
        /// 表格图：GridChartInfos 每项一格（图在上、表在下），按 PaneColumnCount 列排开。
        /// </summary>
        public void DrawGridChart()
        {
            _zed.Visible = false;
            _grid.Visible = false;
            _legendList.Visible = false;
            foreach (Control old in _gridHost.Controls.Cast<Control>().ToList())
            {
                old.Dispose();
            }
            _gridHost.Controls.Clear();
            _gridHost.ColumnStyles.Clear();
            _gridHost.RowStyles.Clear();
            int cols = Math.Max(1, PaneColumnCount);
            int rows = Math.Max(1, (_gridChartInfos.Count + cols - 1) / cols);
            _gridHost.ColumnCount = cols;
            _gridHost.RowCount = rows;
            for (int c = 0; c < cols; c++)
            {
                _gridHost.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / cols));
            }
            for (int r = 0; r < rows; r++)
            {
                _gridHost.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / rows));
            }
            for (int i = 0; i < _gridChartInfos.Count; i++)
            {
                GridChartInfo info = _gridChartInfos[i];
                var cell = new GridChart { Dock = DockStyle.Fill, Margin = new Padding(2) };
                EMChart chart = cell.ChartContrl;
                chart.BackColor = BackColor;
                chart.IsShowPaneBorder = IsShowPaneBorder;
                chart.IsShowBorder = IsShowBorder;
                chart.LegendPosition = LegendPosition;
                chart.IsUseSeriesType = true;
                chart.ChartType = ChartType;
                chart.IsShowDoubleYAxis = info.SeriesInfos != null && info.SeriesInfos.Any(s => s.IsY2Axis);
                chart.XAxisDataType = info.XAxisDataType;
                chart.XAxisFormat = info.XAxisDataFormat;
                chart.ChartTitle.Text = info.Title;
                chart.SeriesInfos = info.SeriesInfos;
                cell.ShowGrid(IsShowGridView ? info.GridData : null, info.Columns, GridRatio);
                cell.Click += GridCellClick;
                chart.DoubleClickGraph += (s, e) => GridCellClick(cell, e);
                _gridHost.Controls.Add(cell, i % cols, i / cols);
                chart.DrawChart(info.ChartData);
            }
            _gridHost.Visible = true;
        }

        /// <summary>清空图上的序列（数据表和 SeriesInfos 保留，DrawChart 可再画出）。</summary>
        public void ClearChart()
        {
            foreach (GraphPane pane in _zed.MasterPane.PaneList)
            {
                pane.CurveList.Clear();
                pane.GraphObjList.Clear();
            }
            _legendList.Items.Clear();
            _legendList.Visible = false;
            _zed.Invalidate();
        }

        /// <summary>按控件当前大小重排图区。</summary>
        public void ReSizeChartAera()
        {
            using (Graphics g = _zed.CreateGraphics())
            {
                _zed.MasterPane.ReSize(g, ChartRect());
                _zed.MasterPane.AxisChange(g);
            }
            _zed.Invalidate();
        }

        internal bool LegendListShown
        {
            get { return _isShowLegend && _isShowLegendCheckBox; }
        }

        internal string FormatXLabel(GraphPane pane, Axis axis, double val, int index)
        {
            HandleTextLableForAxisHandler handler = HandleTextLableForAxis;
            return handler == null ? null : handler(CurveBuilder.LabelOf(axis, val));
        }

        private void Redraw()
        {
            if (DataTable != null)
            {
                DrawChart();
            }
        }

        private RectangleF ChartRect()
        {
            Size size = _zed.ClientSize;
            if (size.Width < 10 || size.Height < 10)
            {
                size = new Size(Math.Max(Width, 320), Math.Max(Height - (_isShowToolbar ? _toolBar.Height : 0), 240));
            }
            return new RectangleF(0, 0, size.Width, size.Height);
        }

        private void FillLegendList()
        {
            bool show = LegendListShown && SeriesInfos != null && SeriesInfos.Count > 0;
            _legendList.Visible = show;
            if (!show)
            {
                return;
            }
            _fillingLegend = true;
            _legendList.Items.Clear();
            foreach (SeriesInfo s in SeriesInfos)
            {
                _legendList.Items.Add(s.Caption ?? "", s.Visible);
            }
            _fillingLegend = false;
        }

        private void LegendItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (_fillingLegend || SeriesInfos == null || e.Index >= SeriesInfos.Count)
            {
                return;
            }
            SeriesInfos[e.Index].Visible = e.NewValue == CheckState.Checked;
            BeginInvoke(new MethodInvoker(DrawChart));
        }

        private void FillGrid(DataTable table)
        {
            _grid.Visible = _isShowGridView && table != null;
            if (!_grid.Visible)
            {
                return;
            }
            _grid.Height = (int)(Height * GridRatio);
            _grid.AutoSizeColumnsMode = IsGridAutoColWith ? DataGridViewAutoSizeColumnsMode.AllCells : DataGridViewAutoSizeColumnsMode.None;
            _grid.AutoSizeRowsMode = IsGridAutoRowHeight ? DataGridViewAutoSizeRowsMode.AllCells : DataGridViewAutoSizeRowsMode.None;
            _grid.DataSource = table;
        }

        private void GridCellClick(object sender, EventArgs e)
        {
            if (!IsChangeSelectPannelColor)
            {
                return;
            }
            foreach (Control cell in _gridHost.Controls)
            {
                cell.BackColor = cell == sender ? Color.FromArgb(220, 232, 250) : BackColor;
            }
        }

        private string PointValue(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            PointPair p = curve[iPt];
            var s = curve.Tag as SeriesInfo;
            string value = CurveBuilder.FormatValue(curve is PieItem ? ((PieItem)curve).Value : p.Y, s == null ? null : s.ValueFormat);
            return curve is PieItem ? curve.Label.Text + ": " + value : curve.Label.Text + "\n" + CurveBuilder.LabelOf(pane.XAxis, p.X) + ": " + value;
        }

        private void OnDoubleClickGraph(EventArgs e)
        {
            EventHandler handler = DoubleClickGraph;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>放大镜图标：zoomIn 为 true 画“+”，否则画“-”。</summary>
        private static Image ZoomImage(bool zoomIn)
        {
            var bmp = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bmp))
            using (var pen = new Pen(Color.FromArgb(60, 60, 60), 1.6f))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                g.DrawEllipse(pen, 1, 1, 10, 10);
                g.DrawLine(pen, 10, 10, 15, 15);
                g.DrawLine(pen, 3.5f, 6, 8.5f, 6);
                if (zoomIn)
                {
                    g.DrawLine(pen, 6, 3.5f, 6, 8.5f);
                }
            }
            return bmp;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Sx.Dispose();
                Fd.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
