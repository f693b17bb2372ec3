/*
 * A base WinForms user control that pairs a parent grid of indices with an optional sub grid, a
 * hideable panel holding a point chart or time-series chart, and two date editors. Subclasses
 * supply those controls through the virtual properties and then call BaseInital, which wires grid,
 * splitter and Load events. On Load, BaseLoad docks the panel and splitter, adds the chosen chart,
 * sets default dates and captures the parent view. Assigning ParentData rebinds the parent grid
 * and either feeds a chart or fills the sub grid from the SubDataSet cache, fetching missing
 * tables on a background delegate and posting the result back to the UI thread. IndexArgument
 * bundles the date, period, code and rate settings into a CalIndexArgument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZentaTix.Utility;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using System.Collections;
using System.Globalization;
using ZentaTix.Models;
using LanraVel;
using DevExpress.XtraGrid.Views.Base;

namespace ZentaTix.Custom.CustomControls
{
    public class RightPartControlBase : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Equals DateTime.MinValue; IndexArgument uses it as the start date when no begin editor
        /// was supplied.
        /// </summary>
        public static readonly DateTime DefaultUserStartDate = new DateTime(1, 1, 1);
        private System.ComponentModel.IContainer components = null;
        private GridView _grid;
        private int _defaultSelectIndex = 0;
        /// <summary>
        /// When false, BaseLoad docks TimeSeriesChart in the panel and ParentData feeds it
        /// directly. When true, BaseInital hooks one of the parent grid's row events instead.
        /// </summary>
        private bool _enableMutiRow = true;
        private bool _isLoadChart = false;  //是否显示时点图
        private DataTable _parentDate = null;
        private DataTable _subData = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // RightPartControlBase
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RightPartControlBase";
            this.Size = new System.Drawing.Size(778, 486);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// 选择指数索引
        /// </summary>
        public virtual int SelectedIndex
        {
            get { return _defaultSelectIndex; }
            set { _defaultSelectIndex = value; }
        }

        /// <summary>
        /// 允许多选
        /// </summary>
        public virtual bool EnableMutiIndexSelected
        {
            get { return _enableMutiRow; }
            set { _enableMutiRow = value; }
        }

        /// <summary>
        /// 显示时点图
        /// </summary>
        public virtual bool ShowPointChart
        {
            get { return _isLoadChart; }
            set { _isLoadChart = value; }
        }

        public virtual int PanelHeight { get; set; }//设置下拉显示轮廓高度

        /// <summary>
        /// 指数列表总数据源
        /// </summary>
        public virtual DataTable ParentData
        {
            get
            {
                return _parentDate;
            }

            // Rebinds GCParent at once, so GCParent must be assigned before this is set. The
            // branch then depends on whether a sub grid exists.
            set
            {
                _parentDate = value;
                GCParent.DataSource = _parentDate;
                GCParent.RefreshDataSource();

                #region 父视图为空

                if (GCSub == null)
                {
                    if (ShowPointChart)
                    {
                        // The point chart receives a table reshaped by TranslationHelper, not the
                        // raw parent table.
                        DataTable newData = TranslationHelper.MakePointChartDataShort(_parentDate);
                        TimePointChart.TotalSource = newData;
                    }
                    else
                    {
                        // With multi-select on and no point chart, no chart is fed here.
                        if (!EnableMutiIndexSelected)
                        {
                            TimeSeriesChart.TotalSource = _parentDate;
                            TimeSeriesChart.InitialChart();
                        }
                    }
                }
                #endregion

                #region 父视图不为空 填充子视图数据
                else
                {
                    // SubFields renames sub grid columns by position, so the dictionary needs an
                    // entry for CurrAnalysisType with at least as many names as the sub view has
                    // columns.
                    SubFields = ConstValues.DicSubGridFields[CurrAnalysisType];
                    if (_grid != null && _grid.GetRow(_grid.FocusedRowHandle) == null)
                    {
                    }
                    else if (SubDataSet[CurrentSelectIndex] == null)
                    {
                        // Hashtable's indexer returns null for an absent key, so an index never
                        // fetched counts as a miss. The fetch result arrives later through
                        // AsyncBindSubGrid.
                        new MethodInvoker(this.AsyncBindSubGrid).BeginInvoke(null, null);
                    }
                    else
                    {
                        SubData = (SubDataSet[CurrentSelectIndex] as DataTable);
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// 指数子视图数据
        /// </summary>
        public virtual DataTable SubData
        {
            get
            {
                return _subData;
            }

            set
            {
                _subData = value;
                // GCSub must be assigned before this is set.
                GCSub.DataSource = _subData;
                GCSub.RefreshDataSource();
            }
        }

        /// <summary>
        /// 父视图
        /// </summary>
        public virtual DevExpress.XtraGrid.GridControl GCParent { get; set; }

        /// <summary>
        /// 子视图
        /// </summary>
        public virtual DevExpress.XtraGrid.GridControl GCSub { get; set; }

        /// <summary>
        /// 时点图
        /// </summary>
        public virtual PointChart TimePointChart { get; set; }

        /// <summary>
        /// 时间序列图
        /// </summary>
        public virtual IndexAnalysisChart TimeSeriesChart { get; set; }

        private DockStyle _TheHidenPartDock = DockStyle.Bottom;

        public virtual DockStyle TheHidenPartDock
        {
            get { return _TheHidenPartDock; }
            set { _TheHidenPartDock = value; }
        }

        public virtual DevExpress.XtraEditors.PanelControl HideablePanel { get; set; }//隐藏的容器
        public virtual DevExpress.XtraEditors.SplitterControl SplitterControl { get; set; }//分割线

        public virtual DevExpress.XtraEditors.DateEdit TxtBegin { get; set; }
        public virtual DevExpress.XtraEditors.DateEdit TxtEnd { get; set; }

        /// <summary>
        /// Zero-based dropdown positions; ParamCalCircel and ParamBasicCircel turn them into
        /// CircleType values.
        /// </summary>
        public virtual int DllCalCircleSelectIndex { get; set; }
        public virtual int DllTimeSeqSelectIndex { get; set; }

        private string[] _parenFiles = null;
        /// <summary>
        /// The setter assigns element i to column i of the parent grid's main view. The array needs
        /// at least as many entries as there are columns; extra entries are ignored, so with 3
        /// columns and 4 names the fourth is unused.
        /// </summary>
        public virtual string[] ParenFields
        {
            get { return _parenFiles; }
            set
            {
                _parenFiles = value;

                GridView gv = GCParent.MainView as GridView;
                int count = gv.Columns.Count;
                for (int i = 0; i < count; i++)
                {
                    gv.Columns[i].FieldName = _parenFiles[i];
                }
            }
        }

        private string[] _subFiles = null;
        /// <summary>
        /// Same positional mapping as ParenFields, applied to the sub grid's columns.
        /// </summary>
        public virtual string[] SubFields
        {
            get { return _subFiles; }
            set
            {
                _subFiles = value;

                GridView gv = GCSub.MainView as GridView;
                int count = gv.Columns.Count;
                for (int i = 0; i < count; i++)
                {
                    gv.Columns[i].FieldName = _subFiles[i];
                }
            }
        }

        /// <summary>
        /// 当前选择指数与组合板块的对应关系
        /// </summary>
        public Dictionary<string, BlockType> DicCurrentIndex2ComponentBlock { get; set; }
        /// <summary>
        /// 指数最新日期与其对应的右端点
        /// </summary>
        public Dictionary<string, DateTime> DicIndexRightEndDate { get; set; }
        /// <summary>
        /// 左部左表类型
        /// </summary>
        public virtual AnalysisType CurrAnalysisType { get; private set; }
        /// <summary>
        /// 父表焦点行
        /// </summary>
        public int GCParentFocusedRowHandle
        {
            get
            {
                // Reads GCParent's current main view each time, unlike CurrentSelectIndex, which
                // uses the view captured in BaseLoad.
                return (GCParent.MainView as GridView).FocusedRowHandle;
            }
        }

        /// <summary>
        /// 父表当前选择的指数索引
        /// </summary>
        public string CurrentSelectIndex
        {
            // Empty until BaseLoad has set _grid. Needs an INDEXCODE column in the focused row;
            // with no focused data row it stays empty.
            get
            {
                string strIndex = string.Empty;
                if (_grid != null)
                {
                    int selectIndex = _grid.FocusedRowHandle;
                    DataRowView rowView = _grid.GetRow(selectIndex) as DataRowView;
                    if (rowView != null) strIndex = rowView["INDEXCODE"].ToString();
                }
                return strIndex;
            }
        }

        /// <summary>
        /// 起始日期
        /// </summary>
        public DateTime? ParamStartDate
        {
            // Null when no begin editor exists; IndexArgument then falls back to
            // DefaultUserStartDate.
            get { return TxtBegin == null ? null : new DateTime?(this.TxtBegin.DateTime); }
        }

        /// <summary>
        /// 结束日期
        /// </summary>
        public DateTime ParamEndDate
        {
            // Unlike ParamStartDate, this reads TxtEnd directly, so TxtEnd must be assigned before
            // it is read.
            get { return TxtEnd.DateTime; }
        }

        public CircleType ParamCalCircel
        {
            // The dropdown lists 日, 周, 月, 年 from position 0, and CircleType counts them from
            // Day, so the position is offset by Day; item order must follow CircleType's.
            get { return (CircleType)(this.DllCalCircleSelectIndex + (int)CircleType.Day); }
        }

        public CircleType ParamBasicCircel
        {
            // Applies the same Day offset as ParamCalCircel, using the base-period dropdown.
            get { return (CircleType)(this.DllTimeSeqSelectIndex + (int)CircleType.Day); }
        }

        public CalType ParamCalType
        {
            // Fixed value; no setting in this class changes it.
            get { return CalType.eliminatePreOne; }
        }

        public virtual string ParamIndexCode { get; set; }

        public virtual double ParamRate { get; set; }//订制基期时必传
        public string[] ParamCodes
        {
            // DicCurrentIndex2ComponentBlock must be set before this is read. The code order
            // follows the dictionary's enumeration order.
            get { return DicCurrentIndex2ComponentBlock.Keys.ToArray(); }
        }

        public virtual int ParamSampleNum { get; set; } 

        public CalIndexArgument IndexArgument
        {
            get
            {
                // The getter writes this default back into ParamIndexCode, so later reads see it
                // as well.
                if (string.IsNullOrEmpty(ParamIndexCode)) ParamIndexCode = "000007";//未指定指数
                // ParamRate is entered as a percentage; for example, 5 becomes 0.05.
                double rate = ParamRate / 100;

                // The two branches differ only in the start date. Both truncate dates to midnight
                // with .Date.
                if (this.ParamStartDate == null)
                {
                    return new CalIndexArgument(ParamCodes, RightPartControlBase.DefaultUserStartDate, ParamEndDate.Date, ParamCalCircel, ParamCalType,
                        BlockType.Unknown, ParamIndexCode, rate, ParamSampleNum);
                }
                else
                {
                    return new CalIndexArgument(ParamCodes, ParamStartDate.Value.Date, ParamEndDate.Date, ParamCalCircel, ParamCalType,
                        BlockType.Unknown, ParamIndexCode, rate, ParamSampleNum);
                }
            }
        }

        /// <summary>
        /// Caches sub grid tables keyed by INDEXCODE. The key is the empty string when no row is
        /// focused. BaseLoad clears the cache, and AsyncBindSubGrid writes to it on the UI thread.
        /// </summary>
        public Hashtable SubDataSet = new Hashtable();

        public RightPartControlBase()
        {
            InitializeComponent();
        }

        public RightPartControlBase(DockStyle dockStyle, int height):this()
        {
            this.TheHidenPartDock = dockStyle;
            this.PanelHeight = height;
        }

        /// <summary>
        /// The only place CurrAnalysisType is set. The ParentData setter later uses it to pick the
        /// sub grid field names.
        /// </summary>
        public RightPartControlBase(DockStyle dockStyle, int height,AnalysisType analysisType) : this(dockStyle, height)
        {
            this.CurrAnalysisType = analysisType;
        }

        #region 事件列表

        private void splitterControl1_Click(object sender, EventArgs e)
        {
            // BaseInital hooks this to SplitterControl.MouseClick, so each click toggles the
            // panel's visibility.
            HideablePanel.Visible = !HideablePanel.Visible;
        }
        #endregion

        #region 基础操作

        private void SetHidePartState()
        {
            // Left or right docking gets a vertical-split cursor; any other side gets a horizontal
            // one. The splitter and panel share the dock side, so the splitter sits on the panel's
            // edge.
            if (TheHidenPartDock == DockStyle.Left || TheHidenPartDock == DockStyle.Right) SplitterControl.Cursor = Cursors.VSplit;
            else SplitterControl.Cursor = Cursors.HSplit;
            SplitterControl.Dock = TheHidenPartDock;
            HideablePanel.Dock = TheHidenPartDock;
        }

        #endregion

        #region 事件
        /// <summary>
        /// BaseInital attaches this to Load. HideablePanel, SplitterControl and GCParent must be
        /// assigned before it runs.
        /// </summary>
        public virtual void BaseLoad(object sender, EventArgs e)
        {

            // Height is applied whatever the dock side.
            HideablePanel.Height = PanelHeight;
            SetHidePartState();

            //填充数据
            GCParent.DataSource = this.ParentData;
            GCParent.RefreshDataSource();

            GridView gv = GCParent.MainView as GridView;

            gv.IndicatorWidth = 45;

            #region 动态添加界面控件
            //绘制单选基金的时间序列图

            if (this.EnableMutiIndexSelected == false)
            {
                HideablePanel.SuspendLayout();
                // TimeSeriesChart must be assigned whenever multi-select is off.
                this.TimeSeriesChart.Dock = DockStyle.Fill;
                HideablePanel.Controls.Add(this.TimeSeriesChart);
                HideablePanel.ResumeLayout(false);
            }
            if (TxtBegin != null)
            {
                SetDateEditDateFomate(this.TxtBegin);
                // The default range runs from one year before now to now.
                TxtBegin.DateTime = DateTime.Now.AddYears(-1);
            }
            if (TxtEnd != null)
            {
                SetDateEditDateFomate(this.TxtEnd);
                TxtEnd.DateTime = DateTime.Now;
            }
            if (GCSub != null)
            {
                gv.IndicatorWidth = 45;
            }

            #region 显示时点图
            PaintPointChart();
            #endregion

            #endregion

            // From this point CurrentSelectIndex can return codes; before it, the property yields
            // an empty string.
            _grid = GCParent.MainView as GridView;

            // Clearing the cache makes every Load start with fresh sub tables.
            SubDataSet.Clear();
        }

        public void PaintPointChart()
        {
            if (this.ShowPointChart)
            {
               
                // ResumeLayout(true) lays out the panel at once, unlike the time-series branch in
                // BaseLoad.
                HideablePanel.SuspendLayout();
                this.TimePointChart.Dock = DockStyle.Fill;
                HideablePanel.Controls.Add(this.TimePointChart);
                HideablePanel.ResumeLayout(true);
            }
        }

        private void SetDateEditDateFomate(DevExpress.XtraEditors.DateEdit dateEdit)
        {
            // Display, edit and mask all use the same slash-separated year/month/day pattern, so
            // typed and shown dates agree.
            dateEdit.Properties.DisplayFormat.FormatString = "yyyy/MM/dd";
            dateEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEdit.Properties.EditFormat.FormatString = "yyyy/MM/dd";
            dateEdit.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            dateEdit.Properties.Mask.EditMask = "yyyy/MM/dd";
        }

        /// <summary>
        /// 父视图行数量改变
        /// </summary>
        public void  gvParent_RowCountChanged(object sender, EventArgs e)
        {
            // BaseInital hooks this only when multi-select and ShowPointChart are both on, so
            // TimePointChart must be assigned in that setup.
            if (this.ParentData == null || this.ParentData.Rows.Count == 0) return;

            //指数计算 事件
            TimePointChart.DrawPointCharts();
        }

        public void gvParent_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Same cache-or-fetch logic as the ParentData setter. BaseInital hooks this only for
            // multi-select without a point chart.
            if (ParentData == null || ParentData.Rows.Count == 0) return;

            if (SubDataSet[CurrentSelectIndex] == null)
            {
                new MethodInvoker(this.AsyncBindSubGrid).BeginInvoke(null, null);
            }
            else
            {
                SubData = (SubDataSet[CurrentSelectIndex] as DataTable);
            }
        }
        #endregion

        #region 涉及访问数据库 异步加载

        private void AsyncBindSubGrid()
        {
            // The focused index is taken before the fetch; the table is cached under it and shown
            // only if that index is still focused.
            string index = CurrentSelectIndex;
            // When started through BeginInvoke, this runs on a pool thread. The cache and grid
            // updates are therefore posted back to the UI thread, and the else branch covers a
            // direct call from the UI thread.
            DataTable data = BLL.GetSubData(this);
            if (this.InvokeRequired)
            {
                Action action = delegate {
                    this.SubDataSet[index] = data;
                    // Example: the user focuses A, the fetch starts, and focus moves to B. A's
                    // table is cached, but B's view is left unchanged.
                    if (CurrentSelectIndex == index) this.SubData = data;
                };
                this.BeginInvoke(action);
            }
            else
            {
                this.SubDataSet[index] = data;
                if (CurrentSelectIndex == index) this.SubData = data;
            }
        }
        #endregion

        #region 其他

        /// <summary>
        /// 重写父表和子表行序号列
        /// </summary>
        private void gridView_CustomDrawRowIndicator(object sender, RowIndicatorCustomDrawEventArgs e)
        {
            e.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            // Data rows have handles of 0 and up, so handle 0 is labelled 1. Negative handles get
            // no number, except that the top-left header cell reads 序号.
            if (e.Info.IsRowIndicator && e.RowHandle >= 0)
            {
                e.Info.DisplayText = (e.RowHandle + 1).ToString(CultureInfo.InvariantCulture);
            }
            else if (e.Info.IsTopMost)
            {
                e.Info.DisplayText = "序号";
            }
        }
        #endregion

        /// <summary>
        /// Must run after the subclass assigns its controls and sets EnableMutiIndexSelected and
        /// ShowPointChart, because the event choice reads them only here.
        /// </summary>
        public void BaseInital()
        {
            #region 通用控件操作

            GridView gvParent = this.GCParent.MainView as GridView;
         
            #region 添加事件
           

            // Exactly one parent row event is hooked in multi-select mode, and none in
            // single-select mode.
            if (this.EnableMutiIndexSelected)
            {
                //订制基期时 不自动添加序列
                if (this.ShowPointChart)
                    gvParent.RowCountChanged += this.gvParent_RowCountChanged;
                else
                    gvParent.FocusedRowChanged += this.gvParent_FocusedRowChanged;
            }
            this.SplitterControl.MouseClick += this.splitterControl1_Click;
            // BaseLoad is attached here, so BaseInital must be called before the control loads.
            this.Load += this.BaseLoad;
            gvParent.CustomDrawRowIndicator += this.gridView_CustomDrawRowIndicator;

            #endregion

            //强制颜色
            StyleHelper.SetGridForceColor(gvParent);

            if (GCSub != null)
            {
                GridView gvSub = GCSub.MainView as GridView;
                // The sub grid gets the same numbering and forced colours as the parent, but no
                // row events.
                gvSub.CustomDrawRowIndicator += new RowIndicatorCustomDrawEventHandler(gridView_CustomDrawRowIndicator);
                StyleHelper.SetGridForceColor(gvSub);
            }

            #endregion
        }

    }
}
