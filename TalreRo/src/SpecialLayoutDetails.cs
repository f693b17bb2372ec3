/*
 * Hosts one dynamically built topic page inside OwnContainer and routes filter and data callbacks
 * to the components placed on it. The topic code in ModSpecialtopic picks the layout: a few codes
 * get a dedicated chart panel or a band grid, and the others are built from layout XML through
 * LayoutlHelper and arranged by OtherRefreshForm, either stacked directly or inside a vertical
 * split container. _listControls is the shared list of page components: every layout path refills
 * it, SendFilter, ReceiveFilter, ReceiveNative and the Rec* methods fan out over it, and
 * BindGridClickEvent searches it for grids. CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails
 * marks the current page, and most rendering paths stop when it is not this instance, because
 * rendering can run on worker threads after the user has switched topics. SendFilter does its work
 * on a background thread that cancels pending queries, reads filter codes from FilterPannel and
 * then calls ReceiveFilter under a lock on _listControls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using TalreRo.SpecialCommon;
using TalreRo.Controls;
using System.Timers;
using System.Threading;
using DevExpress.XtraEditors;
using System.Diagnostics;
using System.Windows.Forms;
using System.Xml;
using TalreRo.BaseControls;
using TalreRo.SpecialEntity.Interface;
using DevExpress.XtraGrid;
using DevExpress.XtraCharts;
using EmGraph.EMChart;
using LanraVel;
using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;
using TalreRo.Controls.Items.InventorySituation;
using System.Linq;
using TalreRo.CustomControls;
using TalreRo.SpecialEntity.Delegate;
using TalreRo.BaseControls.Items.InvestmentMarket;

namespace TalreRo
{
    //这个界面是动态加载的界面 专题票选择输出应该隐藏
    public class SpecialLayoutDetails : IForm, ISpecailRequestId
    {
        #region 公共属性

        /// <summary>
        /// 筛选岗
        /// </summary>
        public virtual SCCompanyLnszie FiltersControl
        {
            get { return _filterControl; }
            set { _filterControl = value; }
        }

        /// <summary>
        /// 数据网格
        /// </summary>
        public virtual IGridControl MainGrid
        {
            get { return _gridControl; }
            set { _gridControl = value; }
        }

        /// <summary>
        /// 说明区
        /// </summary>
        public virtual SCExplain ScExplain
        {
            get { return _scExplain; }
            set { _scExplain = value; }
        }

        /// <summary>
        /// 说明2区
        /// </summary>
        public virtual SCExplain ScExplain2
        {
            get { return _scExplain; }
            set { _scExplain = value; }
        }

        /// <summary>
        /// 分隔栏位置 如果为-1 那么表示不显示动态栏 0.1表示动态栏显示 比例为0.1
        /// </summary>
        public virtual double SplitterPosition
        {
            // Backed by _splitterPosition, which starts at 0.55. OtherRefreshForm works out its
            // own split value from the control list instead of reading this property.
            get { return _splitterPosition; }
            set { _splitterPosition = value; }
        }

        /// <summary>
        /// 布局层次容器中的动态布局器
        /// </summary>
        public virtual SplitContainerControl SplitContainer
        {
            get { return _split; }
            set
            {
                this._split = value;
            }
        }

        /// <summary>
        /// 多条形图和K线图控件
        /// </summary>
        public MACChartControl MacChartControl
        {
            get { return _macChart; }
            set { _macChart = value; }
        }

        /// <summary>
        /// 单条形图控件
        /// </summary>
        public EMChartControl EmChartControl
        {
            get { return _emChart; }
            set { _emChart = value; }
        }

        /// <summary>
        /// 存货数据量
        /// </summary>
        public Inventory Inventory
        {
            get { return _inventory; }
            set { _inventory = value; }
        }

        /// <summary>
        /// 是否为主页的 专题
        /// </summary>
        public bool IsMainTab
        {
            get { return _isMainTab; }
            set { _isMainTab = value; }
        }

        /// <summary>
        /// Sc网格控制器
        /// </summary>
        public List<SCGridTabControl> ScGridTabGontrols
        {
            get
            {
                return _scGridTabControls;
            }
            set
            {
                _scGridTabControls = value;
            }
        }

        /// <summary>
        /// SC的图形控件集合
        /// </summary>
        public SCImage ScImage
        {
            get { return _scImage; }
            set { _scImage = value; }
        }

        /// <summary>
        /// 基于MAC模型构造的专题页面
        /// </summary>
        public CtrlMacBaseForm CtrlMacBaseForm
        {
            get
            {
                // Keeps a pair of forms and hands out the hidden one, so a new layout can be built
                // off screen while the other form stays visible. Trace: the first read creates
                // form 1 hidden and returns it. Once form 1 is visible, a read creates or returns
                // form 2, also hidden. SetCtrlMacBaseFormVisible then swaps which one is shown. A
                // read can therefore allocate a control, and it never returns null.
                if (_ctrlMacBaseForm1 == null)
                {
                    _ctrlMacBaseForm1 = new CtrlMacBaseForm();
                    _ctrlMacBaseForm1.Visible = false;
                }

                if (!_ctrlMacBaseForm1.Visible)
                {
                    return _ctrlMacBaseForm1;
                }

                if (_ctrlMacBaseForm2 == null)
                {
                    _ctrlMacBaseForm2 = new CtrlMacBaseForm();
                    _ctrlMacBaseForm2.Visible = false;
                }

                return _ctrlMacBaseForm2;
            }
        }

        /// <summary>
        /// 用于Band 
        /// </summary>
        private SCBandGridControl SCBandGridControl;

        /// <summary>
        /// 专题类型 为了个性化需求需要加这个类型
        /// </summary>
        public CommonService.SpeicalType ReportTypeName;

        /// <summary>
        /// Backing delegate for the RefreshControl event. The event accessors below combine and
        /// remove handlers on this field.
        /// </summary>
        RefreshLayout _refreshLayout;
        /// <summary>
        /// RefreshControl事件
        /// </summary>
        public event RefreshLayout RefreshControl
        {
            // Synchronized makes each accessor lock on this instance. Delegate combine and remove
            // are read-modify-write steps on _refreshLayout, so two threads subscribing at once
            // cannot lose a handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                _refreshLayout += value;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                _refreshLayout -= value;
            }
        }

        public bool BlnRequestNative;


        /// <summary>
        /// 工作台面板
        /// </summary>
        public ZedNewMacGridChartPannel ZedNewMacGridChartPannel;

        /// <summary>
        /// Created only in DoSpecialTopic for the two EM chart topic codes. While it is non-null,
        /// SizeChanged resizes this panel ahead of every other layout branch.
        /// </summary>
        EMChartControlsPanel _emChartControlsPanel;

        #endregion

        #region 变量

        private SCCompanyLnszie _filterControl; //筛选岗
        private IGridControl _gridControl; //数据网格
        private SCExplain _scExplain; //说明区域
        double _splitterPosition = 0.55;
        public bool BlnCompSCExplain;
        private SplitContainerControl _split; //分割控件  DevExpress的“分割栏” 位于数据网格与说明文区域上下之间
        private MACChartControl _macChart;
        private EMChartControl _emChart;
        private Inventory _inventory;
        private bool _isMainTab;
        /// <summary>
        /// Starts as an empty list, so the getter returns a list rather than null unless a caller
        /// assigns null through the setter.
        /// </summary>
        List<SCGridTabControl> _scGridTabControls = new List<SCGridTabControl>();
        private SCImage _scImage;
        /// <summary>
        /// 自定义可添加的控件
        /// </summary>
        public readonly List<Control> _listControls;

        /// <summary>
        /// Supplies the filter codes: the background SendFilter pass calls its InitComplete and
        /// broadcasts the result. It is set to CtrlMacBaseForm.SCCompanyLnszie1 by the generic MAC
        /// path, or to the last IUserControl in _listControls by AddControlToUi. RestoreInitCommon
        /// and Dispose set it back to null.
        /// </summary>
        public IUserControl FilterPannel;

        /// <summary>
        /// 是否已经添加状态合并报表等状态
        /// </summary>
        public bool BlnAddUi;

        /// <summary>
        /// 这个专题不同数据层需要增加可以增加About属性引用同一个图形控件的不同序列
        /// </summary>
        private CtrlMacBaseForm _ctrlMacBaseForm1;

        /// <summary>
        /// Second form of the pair managed by the CtrlMacBaseForm getter and
        /// SetCtrlMacBaseFormVisible.
        /// </summary>
        CtrlMacBaseForm _ctrlMacBaseForm2;

        /// <summary>
        /// Created eagerly. OtherRefreshForm reuses it for split layouts and builds a new one if
        /// Dispose has set it to null.
        /// </summary>
        public DevExpress.XtraEditors.SplitContainerControl SplitContainerControl =
            new DevExpress.XtraEditors.SplitContainerControl();

        /// <summary>
        /// Starts as the first GridControl found by InitExportGridEvents in depth-first order.
        /// subControl_Click then replaces it with whichever grid the user last clicked.
        /// </summary>
        private GridControl _selectedGrid; //当前选择了的网格

        #endregion

        #region 费专题状态2需要的特性

        /// <summary>
        /// 非专题状态需要定时抓取数据的属性特性
        /// </summary>
        private int _squenceNumber;

        /// <summary>
        /// 标记 如果为true的情况下 不受影响
        /// </summary>
        private bool _blnShowBlock;
        /// <summary>
        /// Its interval is set to 200 ms in the constructor, and it is disposed in both the
        /// Disposed handler and Dispose.
        /// </summary>
        System.Timers.Timer _timer = new System.Timers.Timer();
        private string _filename;

        /// <summary>
        /// 显示布局隔条
        /// </summary>
        public bool BlnShowBlock
        {
            get { return _blnShowBlock; }

            set { _blnShowBlock = value; }
        }

        /// <summary>
        /// 该专题在某次的请求序列
        /// </summary>
        public int SquenceNumber
        {
            get { return _squenceNumber; }

            set { _squenceNumber = value; }
        }

        #endregion

        /// <summary>
        /// 构造方法
        /// </summary>
        public SpecialLayoutDetails()
        {
            // InitializeComponent runs first so that components and the base appearance exist
            // before handlers are attached.
            InitializeComponent();
            this.SizeChanged += new EventHandler(SpecialLayoutDetails_SizeChanged);
            // SetTopLevel(false) turns the form into a child-capable control. WinForms rejects
            // adding a top-level form to another control's Controls, and the render paths add this
            // page to OwnContainer.Controls.
            SetTopLevel(false);
            _listControls = new List<Control>();
            // Timer interval in milliseconds.
            _timer.Interval = 200;

            BackColor = CommonService.SetBackColor();
            this.Disposed += SpecialLayoutDetails_Disposed;
            this.Load += SpecialLayoutDetailsLoad;
        }
        /// <summary>
        /// Empty virtual hook. AddControlToUi also calls it directly with null arguments right
        /// after the page is inserted into OwnContainer, so overrides run at that point as well as
        /// on the Load event.
        /// </summary>
        protected virtual void SpecialLayoutDetailsLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sealed, so the BackColor assignment in the constructor cannot dispatch to a derived
        /// class's setter before that derived class has been constructed.
        /// </summary>
        public sealed override Color BackColor
        {
            set
            {
                base.BackColor = value;
            }

            get
            {
                return base.BackColor;
            }
        }

        /// <summary>
        /// 添加子控件
        /// </summary>
        /// <param name="child"></param>
        public void AddControl(Control child)
        {
            // Adds only to this.Controls and not to _listControls, so a control added this way
            // takes no part in filter or data fan-out.
            this.Controls.Add(child);
        }

        /// <summary>
        /// 专题序列释放事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SpecialLayoutDetails_Disposed(object sender, EventArgs e)
        {
            // Cleanup on the Disposed event. For each OwerControls entry, view data is cleared
            // before DestroyAll runs, so ClearViewData still sees a live component. It then
            // disposes the layout components, the filter panel, both MAC forms, the split
            // container, the chart panels, the timer, the selected grid and the grid tab pages
            // through CommonService.DisposeControl.
            SpecialEntity.IClearData iclear;
            // The foreach casts each OwerControls entry to ICustomDispose, so an entry that does
            // not implement it throws InvalidCastException here.
            foreach (SpecialEntity.Interface.ICustomDispose controls in OwerControls)
            {
                iclear = controls as SpecialEntity.IClearData;
                if (iclear != null)
                {
                    iclear.ClearViewData();
                }
                controls.DestroyAll();
            }
            if (_listControls != null)
            {
                foreach (Control subControl in _listControls)
                {
                    CommonService.DisposeControl(subControl);
                }
            }
            if (FilterPannel != null)
            {
                CommonService.DisposeControl((Control)FilterPannel);
            }
            if (_ctrlMacBaseForm1 != null)
            {
                CommonService.DisposeControl(_ctrlMacBaseForm1);
            }

            if (_ctrlMacBaseForm2 != null)
            {
                CommonService.DisposeControl(_ctrlMacBaseForm2);

            }
            if (SplitContainerControl != null)
            {
                CommonService.DisposeControl(SplitContainerControl);
            }
            if (ZedNewMacGridChartPannel != null)
            {
                CommonService.DisposeControl(ZedNewMacGridChartPannel);
            }
            if (_emChartControlsPanel != null)
            {
                CommonService.DisposeControl(_emChartControlsPanel);
            }
            _timer.Dispose();
            if (_selectedGrid != null)
            {
                CommonService.DisposeControl(_selectedGrid);
            }
            if (this.SelectedGrid != null)
            {
                CommonService.DisposeControl(SelectedGrid);
            }
            if (_emChartControlsPanel != null)
            {
                CommonService.DisposeControl(_emChartControlsPanel);
            }
            if (SCGridTabPages != null)
            {
                foreach (Control subControl in SCGridTabPages)
                {
                    CommonService.DisposeControl(subControl);
                }
            }

        }

        /// <summary>
        /// 重绘界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SpecialLayoutDetails_SizeChanged(object sender, EventArgs e)
        {
            // A zero width occurs before the page is laid out. Halving widths at that point would
            // only produce zero-sized charts, so the handler returns early. The branches below are
            // tried in order, and only the first match is resized.
            if (this.Width == 0)
            {
                return;
            }
            if (_emChartControlsPanel != null)
            {
                _emChartControlsPanel.Size = this.Size;
                // The layout width is kept 16 pixels narrower than the panel.
                _emChartControlsPanel.LayoutWidth = _emChartControlsPanel.Width - 16;
                // Expects the panel to hold at least five chart rows. Each row is split into
                // halves: the pie on the left and the bar unit on the right, starting at x = Width
                // / 2. Example: a row 801 pixels wide gives a pie of 400, a bar of 400 at x = 400,
                // and one pixel lost to integer division.
                for (int i = 0; i < 5; i++)
                {
                    _emChartControlsPanel.EmChartControls[i].barChartControlUnit.ChartControl.Width = _emChartControlsPanel.EmChartControls[i].Width / 2;
                    _emChartControlsPanel.EmChartControls[i].barChartControlUnit.Width = _emChartControlsPanel.EmChartControls[i].Width / 2;
                    _emChartControlsPanel.EmChartControls[i].barChartControlUnit.Location = new Point(_emChartControlsPanel.EmChartControls[i].Width / 2, 0);
                    _emChartControlsPanel.EmChartControls[i].PieChartControl.Width = _emChartControlsPanel.EmChartControls[i].Width / 2;
                }
            }
            else if (ZedNewMacGridChartPannel != null && ModSpecialtopic.SpecialTopicCode == "100000000014603")
            {
                // Applies only when ZedNewMacGridChartPannel exists and the topic code equals this
                // exact value, and fills the page with it.
                ZedNewMacGridChartPannel.Size = this.Size;
                ZedNewMacGridChartPannel.LayoutWidth = this.Width - 16;
            }
            else if ((CtrlMacBaseForm != null) && (CtrlMacBaseForm.Visible))
            {
                CtrlMacBaseForm.Size = this.Size;
            }
            else if (_listControls == null)
            {

            }
            else if ((ModSpecialtopic != null) && (ModSpecialtopic.SpecialTopicCode != "100000000015061"))//存货数据量
            {

            }
            else
            {
                //resize控件
                foreach (Control c in _listControls)
                {
                    // Each Inventory component gets its two charts set to half of its own width.
                    // Example: an inventory 600 pixels wide gets two charts of 300 each.
                    Inventory obj = c as Inventory;
                    if (obj != null)
                    {
                        obj.chartControl1.Width = obj.chartControl2.Width = obj.Width / 2;
                    }
                }
            }


        }


        /// <summary>
        /// 恢复到初始构造时的状态 不抛出异常
        /// </summary>
        public void RestoreInitCommon()
        {
            // Detaches the current layout components from this.Controls without disposing them,
            // then empties _listControls. FilterPannel is cleared first. Any exception is logged
            // rather than thrown, so callers can rely on this method returning normally.
            try
            {
                FilterPannel = null;
                foreach (Control subControl in _listControls)
                {
                    if (this.Controls.Contains(subControl))
                    {
                        this.Controls.Remove(subControl);
                    }
                }
                _listControls.Clear();
            }
            catch (Exception exp)
            {
                CommonService.Log(exp);
            }
        }

        /// <summary>
        /// 设置CtrlMacBase可见
        /// </summary>
        public void SetCtrlMacBaseFormVisible()
        {
            // Counterpart of the CtrlMacBaseForm getter: it shows the form the getter handed out
            // as hidden and hides the other. Trace: if form 1 is hidden, it is shown and brought
            // to the front, and form 2, if present, is hidden. Otherwise form 2 is shown and form
            // 1 is hidden. Form 1 must already exist, which a prior read of the getter guarantees.
            // If it does not exist, the resulting NullReferenceException is logged.
            try
            {
                if (!_ctrlMacBaseForm1.Visible)
                {
                    _ctrlMacBaseForm1.Visible = true;
                    _ctrlMacBaseForm1.BringToFront();
                    if (_ctrlMacBaseForm2 != null)
                    {
                        _ctrlMacBaseForm2.Visible = false;
                    }

                    return;
                }

                _ctrlMacBaseForm2.Visible = true;
                _ctrlMacBaseForm2.BringToFront();
                _ctrlMacBaseForm1.Visible = false;
            }
            catch (Exception exp)
            {
                CommonService.Log(exp);
            }
        }



        /// <summary>
        /// 正式渲染页面[专题状态]
        /// </summary>
        /// <param name="filename">网格filename</param>
        /// <param name="filters">渲染页面需要的输入条件</param>
        public void InitAsyncData(string filename, object filters)
        {
            // When no page is registered yet, this page becomes the current one, so the first page
            // to render claims CurSpeicalPageInfo.
            if (CommonContant.CurSpeicalPageInfo == null)
            {
                CommonContant.CurSpeicalPageInfo = new SpeicalPageInfo();
                CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails = this;
            }

            // DoSpecialTopic returns true when it has taken over rendering for a chart-panel
            // topic, and the generic layout below is skipped.
            if (DoSpecialTopic())
            {
                return;
            }

            //增加提前退出 ，不然会出现需多LayOutDetails界面里面都有请求
            if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != this)
            {
                return;
            }

            // The components built from the layout XML are placed on the page first. RefreshControlPage
            // disposes the list it replaces, so the built components are handed over as a new list.
            List<Control> built = new List<Control>(_listControls);
            // _listControls must not be passed in directly. OtherRefreshForm clears _listControls
            // and then adds the argument's items, so passing the same list would leave the page
            // empty.
            _listControls.Clear();
            RefreshControlPage(built, null);

            BlnAddUi = true;

            // Runs after the components are placed on the page, so the recursive search can find
            // grids nested inside containers. It also resets the selected grid to the first grid
            // found.
            BindGridClickEvent(_listControls);
        }

        /// <summary>
        /// 绑定表格点击事件
        /// </summary>
        /// <param name="listCtrls"></param>
        private void BindGridClickEvent(List<Control> listCtrls)
        {
            // Cleared so that the first grid found in this pass becomes the selected one, instead
            // of a grid kept from an earlier layout.
            _selectedGrid = null;
            try
            {
                for (int i = 0; i < listCtrls.Count; i++)
                {
                    InitExportGridEvents(listCtrls[i]);
                }
            }
            catch (Exception exp)
            {
                CommonService.Log(exp);
            }
        }

        /// <summary>
        /// 刷新一般模型专题页面
        /// </summary>
        /// <param name="listCtrls"></param>
        /// <param name="xmlNodeList"></param>
        private void RefreshControlPage(List<Control> listCtrls, XmlNodeList xmlNodeList)
        {
            // Goes through refreshForm2, which logs layout exceptions instead of letting them
            // reach the caller.
            refreshForm2(listCtrls, xmlNodeList);
        }

        /// <summary>
        /// 特殊专题处理
        /// </summary>
        /// <returns></returns>
        protected bool DoSpecialTopic()
        {
            // Matches by substring with Contains, unlike the exact comparisons in
            // InitAsyncDataForMac. SpecialTopicCode must be non-null.
            if (ModSpecialtopic.SpecialTopicCode.Contains("100000000014603"))
            {
                if (CtrlMacBaseForm != null)
                {
                    CtrlMacBaseForm.Visible = false;
                }

                // SetSpecialMacCode always returns true, so this topic never falls through to the
                // generic layout.
                return SetSpecialMacCode();
            }
            else if (ModSpecialtopic.SpecialTopicCode.Contains("100000000014841") ||
                     ModSpecialtopic.SpecialTopicCode.Contains("100000000014842"))
            {
                // Chooses the single code passed to the panel. If the topic code contains both
                // values, the first one wins.
                string code = null;
                if (ModSpecialtopic.SpecialTopicCode.Contains("100000000014841"))
                {
                    code = "100000000014841";
                }
                else
                {
                    code = "100000000014842";
                }

                // A new panel is built on every call, and the field then refers to it. SizeChanged
                // and refreshForm11 both work through this field.
                _emChartControlsPanel = new EMChartControlsPanel(code);
                _emChartControlsPanel.Location = new Point(0, 0);
                _emChartControlsPanel.BorderStyle = BorderStyle.None;
                RefreshForm d = refreshForm11;

                //增加提前退出 ，不然会出现需多LayOutDetails界面里面都有请求
                if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != this)
                {
                    return true;
                }


                // Invoke needs a window handle. With one, refreshForm11 runs synchronously on the
                // UI thread that owns OwnContainer. Without one, it runs directly on the current
                // thread. OwnContainer must be set before this runs.
                if (OwnContainer.IsHandleCreated)
                {
                    //调用线程委托 _nInited界面加载 将专题放入TabPage的操作 是从timer 线程池生成的 
                    OwnContainer.Invoke(d);
                }
                else
                {
                    refreshForm11();
                }

                // The line-transpose window is closed once this topic's rendering has been done.
                if (CommonContant.LineTranspose != null && CommonContant.LineTranspose.Visible)
                {
                    CommonContant.LineTranspose.Close();
                }

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Blocks by polling every 10 ms until the shared grid-chart panel reports ready, with no
        /// timeout. A flag that is never set keeps the calling thread waiting, and on the UI thread
        /// that freezes the window. After the wait, it checks whether this is still the current
        /// page, then runs newrefreshForm1 on the UI thread.
        /// </summary>
        private bool SetSpecialMacCode()
        {
            //等待图形面板初始化完成
            while (true)
            {
                if (CommonContant.BlnReadyMacGridChartPannel)
                {
                    break;
                }
                Thread.Sleep(10);
            }

            //该专题的曾经切换过的上一个tab可能还在渲染，然后马上切换过来渲染的这个后台线程就会等待上一个线程完成后
            //再继续执行，这岂不是有问题。所以现在判断如果当前的线程序列不是该专题的序列，则放弃了该线程的继续渲染
            if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != this)
            {
                return true;
            }

            // From a worker thread, it waits until OwnContainer has a handle, because Invoke needs
            // one. It gives up without rendering if this page is disposed first, which is checked
            // on the page and not on the container.
            if (OwnContainer.InvokeRequired)
            {
                while (true)
                {
                    if (OwnContainer.IsHandleCreated && !this.IsDisposed)
                    {//线程休眠造线程要安全点
                        RefreshForm d = newrefreshForm1;
                        OwnContainer.Invoke(d);
                        break;
                    }
                    else if (this.IsDisposed)
                    {
                        break;
                    }
                    else
                    {
                        CommonService.Log("线程休眠10MS再刷新UI");
                        Thread.Sleep(10);
                    }
                }
            }
            else
            {
                newrefreshForm1();
            }

            return true;
        }

        /// <summary>
        /// Must run on the UI thread. It creates this page's grid-chart panel once and docks it to
        /// fill the page. It then adds the page to OwnContainer and forces a resize pass so docked
        /// children take the current size.
        /// </summary>
        public void newrefreshForm1()
        {
            OwnContainer.SuspendLayout();
            if (ZedNewMacGridChartPannel == null)
            {
                ZedNewMacGridChartPannel = new TalreRo.CustomControls.ZedNewMacGridChartPannel();
                ZedNewMacGridChartPannel.Location = new System.Drawing.Point(0, 0);
                ZedNewMacGridChartPannel.Size = this.Size;
                ZedNewMacGridChartPannel.Dock = System.Windows.Forms.DockStyle.Fill;
                // Starts at the full panel width. Later SizeChanged calls for this topic set
                // LayoutWidth to the page width minus 16.
                ZedNewMacGridChartPannel.LayoutWidth = ZedNewMacGridChartPannel.Width;
                ZedNewMacGridChartPannel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            AddControl(ZedNewMacGridChartPannel);

            OwnContainer.Controls.Add(this);
            OwnContainer.ResumeLayout(false);
            this.OnResize(null);

            if (CommonContant.LineTranspose != null && CommonContant.LineTranspose.Visible)
            {
                CommonContant.LineTranspose.Close();
            }
        }

        /// <summary>
        /// 这个是旧的，别用
        /// </summary>
        public void refreshForm1()
        {
            // Unlike newrefreshForm1, this uses the shared CommonContant.NewZedMacGridChartPannel
            // and redraws each of its EM charts from that chart's own DataTable.
            OwnContainer.SuspendLayout();

            AddControl(CommonContant.NewZedMacGridChartPannel);//这里初始化后 已经包含this

            OwnContainer.Controls.Add(this);

            OwnContainer.ResumeLayout(false);

            this.OnResize(null);

            foreach (var EMChart in CommonContant.NewZedMacGridChartPannel.EMChartList)
            {
                EMChart.DrawChart(EMChart.DataTable);
            }
        }

        /// <summary>
        /// Inserts the EM chart panel and swaps this page into OwnContainer only when the page has
        /// no parent yet. In every case it then makes the panel the sole entry of _listControls and
        /// sends an initial filter, so filter results reach only that panel.
        /// </summary>
        public void refreshForm11()
        {
            this.SuspendLayout();
            if (this.Parent == null)
            {
                SpecialLayoutDetails oldSpecial = null;
                // The container's first child is taken as the previous topic page. If that child
                // is not a SpecialLayoutDetails, nothing is removed later.
                if (OwnContainer.Controls.Count > 0)
                    oldSpecial = OwnContainer.Controls[0] as SpecialLayoutDetails;

                if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != this)
                {
                    return;
                }

                AddControl(_emChartControlsPanel);
                _emChartControlsPanel.MainForm = this;
                _emChartControlsPanel.Size = this.Size;
                OwnContainer.Controls.Add(this);
                _emChartControlsPanel.LayoutWidth = _emChartControlsPanel.Width - 16;
                // Same half-and-half split of the five chart rows as in
                // SpecialLayoutDetails_SizeChanged, applied once at insertion time.
                for (int i = 0; i < 5; i++)
                {
                    _emChartControlsPanel.EmChartControls[i].barChartControlUnit.ChartControl.Width = _emChartControlsPanel.EmChartControls[i].Width / 2;
                    _emChartControlsPanel.EmChartControls[i].barChartControlUnit.Width = _emChartControlsPanel.EmChartControls[i].Width / 2;
                    _emChartControlsPanel.EmChartControls[i].barChartControlUnit.Location = new Point(_emChartControlsPanel.EmChartControls[i].Width / 2, 0);
                    _emChartControlsPanel.EmChartControls[i].PieChartControl.Width = _emChartControlsPanel.EmChartControls[i].Width / 2;
                }

                // The new page is brought to the front before the old one is removed and disposed,
                // so the old page is not shown on top in between.
                this.BringToFront();
                if (oldSpecial != null)
                {
                    OwnContainer.Controls.Remove(oldSpecial);

                    DisposeOldLayout(oldSpecial);
                }
            }


            // From here on, filter and data fan-out reach only the EM chart panel.
            _listControls.Clear();
            _listControls.Add(_emChartControlsPanel);

            OwnContainer.ResumeLayout(false);
            this.ResumeLayout(false);

            //发送一次筛选条件
            SendFilter(null);
        }

        /// <summary>
        /// 刷新窗口事件
        /// </summary>
        /// <param name="xmlNodeList"></param>
        /// <param name="listCtrls"></param>
        public void refreshForm2(List<Control> listCtrls, XmlNodeList xmlNodeList)
        {
            try
            {
                // Any exception from building the layout is logged and swallowed, so InitAsyncData
                // continues and sets BlnAddUi.
                OtherRefreshForm(listCtrls);
            }
            catch (Exception exp)
            {
                CommonService.Log(exp);
            }
        }


        /// <summary>
        /// 页面加载并不拿筛选参数 主要用于专题
        /// </summary>
        public void InitAsyncData()
        {
            // Renders with no file name and no filter input.
            InitAsyncData(null, null);
        }

        /// <summary>
        /// 专题系列布局类分块,为Mac专题
        /// </summary>
        public void InitAsyncDataForMac()
        {
            // Takes one of three paths by exact code equality: the grid-chart panel, the band
            // grid, or the generic MAC layout built from XML. Each path logs its elapsed
            // milliseconds from the stopwatch.
            List<Control> listControls = new List<Control>();

            string cmd = ModSpecialtopic.SpecialTopicCode;
            Stopwatch watch = new Stopwatch();

            watch.Start();
            //数据监控

            if (cmd == "100000000014603")
            {
                this.SuspendLayout();
                OwnContainer.SuspendLayout();
                if (ZedNewMacGridChartPannel == null)
                {

                    // When this page has no panel, it reuses the one held by SpecialManager if
                    // there is one, and builds a new panel only otherwise.
                    if (this.SpecialManager.ZedNewMacGridChartPannel == null)
                    {
                        ZedNewMacGridChartPannel = new CustomControls.ZedNewMacGridChartPannel();
                    }
                    else
                    {
                        ZedNewMacGridChartPannel = this.SpecialManager.ZedNewMacGridChartPannel;
                    }
                }

                ZedNewMacGridChartPannel.SuspendLayout();
                ZedNewMacGridChartPannel.Location = new Point(0, 0);
                ZedNewMacGridChartPannel.Size = this.Size;
                // Expects the panel to have at least one child control.
                ZedNewMacGridChartPannel.Controls[0].Size = this.Size;
                ZedNewMacGridChartPannel.Dock = System.Windows.Forms.DockStyle.Fill;
                ZedNewMacGridChartPannel.BorderStyle = System.Windows.Forms.BorderStyle.None;
                // The panel is hidden while it is configured. DrawChart runs only when the panel
                // is first added to this page, and the panel is then shown and brought to the
                // front.
                ZedNewMacGridChartPannel.Visible = false;
                if (!this.Controls.Contains(ZedNewMacGridChartPannel))
                {
                    this.Controls.Add(ZedNewMacGridChartPannel);
                    ZedNewMacGridChartPannel.Width = this.Width;
                    ZedNewMacGridChartPannel.Height = this.Height;

                    ZedNewMacGridChartPannel.DrawChart();
                }

                ZedNewMacGridChartPannel.Visible = true;
                ZedNewMacGridChartPannel.BringToFront();

                ZedNewMacGridChartPannel.ResumeLayout(false);
                OwnContainer.ResumeLayout(false);
                this.ResumeLayout(false);
                watch.Stop();
                CommonService.Log(String.Format("初始化 图形控件 耗时: {0}", watch.ElapsedMilliseconds));


                if (CommonContant.LineTranspose != null && CommonContant.LineTranspose.Visible)
                {
                    CommonContant.LineTranspose.Close();
                }

                return;
            }
            else if (cmd == "100000000014242")
            {
                if (ZedNewMacGridChartPannel != null)
                {
                    // Hides the grid-chart panel so the band grid is not covered by it.
                    ZedNewMacGridChartPannel.Visible = false;
                }
                //获取专题布局

                XmlNodeList layoutNodes = LayoutlHelper.GetLayoutRoot(this, ModSpecialtopic.SpecialTopicCode, listControls);

                // The old band grid is detached and disposed here. After this block the field is
                // null, so a new grid is built on every call.
                if (SCBandGridControl != null)
                {
                    SCBandGridControl.Parent = null;
                    SCBandGridControl.Dispose();
                    SCBandGridControl = null;
                }

                if (this.SCBandGridControl == null)
                {
                    var grid = new TalreRo.Controls.SCBandGridControl();

                    this.SCBandGridControl = grid;
                    grid.Location = new System.Drawing.Point(0, 0);
                    grid.Size = this.Size;
                    grid.Dock = System.Windows.Forms.DockStyle.Fill;

                    // The listControls list, as left by SetBandControl, becomes the page's control
                    // list, so filters reach the band layout's components.
                    LayoutlHelper.SetBandControl(this, layoutNodes, listControls, false, grid, CommonContant);

                    _listControls.Clear();
                    _listControls.AddRange(listControls);
                }


                // Only a grid that is not yet parented gets the full first-time setup: it is added
                // to the page, an initial filter is sent, and grid click handlers are bound.
                // Otherwise the grid is only shown.
                if (this.SCBandGridControl.Parent == null)
                {//第一次添加
                    this.Controls.Add(this.SCBandGridControl);
                    this.SCBandGridControl.Visible = true;
                    this.SCBandGridControl.BringToFront();

                    SendFilter(null);

                    BindGridClickEvent(_listControls);
                }
                else
                {
                    this.SCBandGridControl.Visible = true;
                    this.SCBandGridControl.BringToFront();
                }
                watch.Stop();
                CommonService.Log(String.Format("初始化 GIRD 耗时: {0}", watch.ElapsedMilliseconds));

                return;
            }

            if (ZedNewMacGridChartPannel != null)
            {
                ZedNewMacGridChartPannel.Visible = false;
            }

            //获取专题布局

            XmlNodeList root = LayoutlHelper.GetLayoutRoot(this, ModSpecialtopic.SpecialTopicCode, listControls);

            // SendFilter and the Disposed handler both walk OwerControls, so it is emptied before
            // components are built from the new layout.
            OwerControls.Clear();

            LayoutlHelper.BuildControl(this, root, listControls, CommonContant);

            // The getter returns the currently hidden form of the pair, and it is added to this
            // page if it is not already a child.
            if (!Controls.Contains(CtrlMacBaseForm))
            {
                this.Visible = true;
                Controls.Add(CtrlMacBaseForm);
            }

            // Same swap as in AddControlToUi: add this page, bring it to the front, then remove
            // and dispose whatever page was first in the container.
            if (this.Parent == null)
            {
                SpecialLayoutDetails oldSpecial = null;
                if (OwnContainer.Controls.Count > 0)
                    oldSpecial = OwnContainer.Controls[0] as SpecialLayoutDetails;

                //第一次切专题之后 因为gettabpage时候 会将专题从pane里移除 不在同一个tab里面 可能会造成问题
                if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != this)
                {
                    return;
                }

                OwnContainer.Controls.Add(this);
                this.BringToFront();
                if (oldSpecial != null)
                {
                    OwnContainer.Controls.Remove(oldSpecial);

                    DisposeOldLayout(oldSpecial);
                }
            }

            // Reads the same hidden form the getter returned above, as long as visibility has not
            // changed since then. Its filter becomes FilterPannel before the initial filter is
            // sent, and only afterwards does SetCtrlMacBaseFormVisible show that form.
            FilterPannel = CtrlMacBaseForm.SCCompanyLnszie1;
            _listControls.Clear();
            _listControls.AddRange(listControls);

            SendFilter(null);

            //在这之前确保 控件显示最后面 早先CtrlMacBaseForm隔离操作 避免被无缘无故释放的结果
            SetCtrlMacBaseFormVisible();

            BindGridClickEvent(_listControls);


            watch.Stop();
            CommonService.Log(String.Format("初始化 普通MAC专题 耗时: {0}", watch.ElapsedMilliseconds));
        }

        /// <summary>
        /// 刷新图表布局
        /// </summary>
        /// <param name="listCtrls"></param>
        public void OtherRefreshForm(List<Control> listCtrls)
        {
            // Disposes the previous components and adopts listCtrls as _listControls. A single
            // control, or a pair stacked with a filter strip, is placed directly on the page.
            // Larger layouts are split between the two panels of SplitContainerControl at a
            // control chosen by GetSplitterPosition.
            foreach (Control subControl in _listControls)
            {
                CommonService.DisposeControl(subControl);
            }

            _listControls.Clear();
            _listControls.AddRange(listCtrls);
            this.SuspendLayout();
            _curRequestCount = 0;
            Control selectedC = null;
            // For non-MAC types every child is removed from the page. Controls.Clear removes
            // children without disposing them.
            if (CommonService.TypeName != CommonService.SpeicalType.MAC)
                Controls.Clear();
            double splitPosition = -1d;
            foreach (Control c in listCtrls)
            {
                // Each new component's layout is suspended until the matching ResumeLayout loop at
                // the end.
                c.SuspendLayout();
            }


            // A MAC page with exactly three components uses a fixed ratio of 0.45 and splits at
            // its first SCGridTabControl. If none is found, selectedC stays null, IndexOf returns
            // -1, and every component goes into Panel2.
            if (CommonService.TypeName == CommonService.SpeicalType.MAC && _listControls.Count == 3)
            {
                splitPosition = 0.45;
                foreach (Control l in _listControls)
                {
                    if (l is SCGridTabControl)
                    {
                        selectedC = l as SCGridTabControl;
                        break;
                    }
                }
            }
            else
            {
                splitPosition = GetSplitterPosition(_listControls, out selectedC);
            }

            //调整位置 如果网格紧贴这SC说明文要加条线
            if (splitPosition == -1 || splitPosition == 0)
            {

                // One component fills the page. With more components, the first is treated as a
                // filter strip 25 pixels high, or hidden if IsShow finds it empty, and the second
                // fills the rest. Example: a page height of 473 puts the second control at y = 25
                // with a height of 448.
                if (_listControls.Count == 1)
                {
                    _listControls[0].Dock = DockStyle.Fill;
                }
                else
                {
                    if (!IsShow(_listControls[0]))
                    {
                        _listControls[0].Location = new Point(0, 0);
                        _listControls[0].Visible = false;
                        _listControls[1].Location = new Point(0, 0);
                    }
                    else
                    {
                        _listControls[0].Height = 25;
                        _listControls[1].Location = new Point(0, 25);
                        _listControls[1].Height = this.Height - 25;
                        _listControls[0].Dock = DockStyle.Top;
                    }
                    _listControls[1].Dock = DockStyle.Fill;
                }

                // Adding in reverse puts the first list item last in the collection. WinForms
                // docks from the back of the z-order, so the Top strip claims its band before the
                // Fill control takes the remaining space.
                for (int i = _listControls.Count - 1; i > -1; i--)
                {
                    if (CommonService.TypeName == CommonService.SpeicalType.MAC)
                    {
                        // MAC pages keep their old children, so on each iteration any IGridControl
                        // still on the page but not in the new list is removed and disposed.
                        List<Control> grids = FindIGridControl();
                        if (grids != null)
                        {
                            grids.RemoveAll(g => _listControls.Contains(g));
                        }
                        this.Controls.Add(_listControls[i]);
                        _listControls[i].BringToFront();//这样子能保证图形跟网格先刷新的问题
                        RemoveControls(grids);
                    }
                    else
                    {
                        this.Controls.Add(_listControls[i]);
                    }
                }
            }
            else
            {
                if (SplitContainerControl == null)
                {
                    SplitContainerControl = new SplitContainerControl();
                }
                SplitContainerControl.BeginInit();
                SplitContainerControl.SuspendLayout();
                this.SplitContainerControl.Location = new System.Drawing.Point(0, 0);
                this.SplitContainerControl.Appearance.BackColor = CommonService.SetBackColor();
                this.SplitContainerControl.Size = this.Size;
                this.SplitContainerControl.Dock = DockStyle.Fill;
                this.SplitContainerControl.BackColor = CommonService.SetBackColor();
                // Horizontal = false stacks Panel1 above Panel2, and Panel2 is the panel that can
                // collapse.
                this.SplitContainerControl.CollapsePanel = DevExpress.XtraEditors.SplitCollapsePanel.Panel2;
                this.SplitContainerControl.Horizontal = false;
                if (CommonService.TypeName == CommonService.SpeicalType.MAC)
                {
                    // The MAC ratio is converted to pixels from the page height. Example: a height
                    // of 473 × 0.45 = 212.85, which rounds to 213.
                    this.SplitContainerControl.SplitterPosition = Convert.ToInt32(this.Height * splitPosition);
                }
                else
                {
                    this.SplitContainerControl.SplitterPosition = (int)splitPosition;
                }

                this.SplitContainerControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;

                // Components before the split control go to Panel1, and the split control plus
                // everything after it go to Panel2. Example: [filter, grid, chart] split at the
                // chart (index 2) puts filter and grid in Panel1 and the chart in Panel2.
                int indexControl = _listControls.IndexOf(selectedC);//包含的位置


                List<Control> mainControls = new List<Control>();
                List<Control> panelControls = new List<Control>();

                for (int i = 0; i < _listControls.Count; i++)
                {
                    Control control = _listControls[i];
                    if (i < indexControl)
                    {
                        mainControls.Add(control);
                    }
                    else
                    {
                        panelControls.Add(control);
                    }
                }

                // Panel1 is filled in reverse so that, with docking from the back of the z-order,
                // the first component's Top dock is applied before the Fill. Panel2 is filled in
                // order, and the same rule lets its Bottom item dock before its Fill item.
                for (int i = mainControls.Count - 1; i > -1; i--)
                {
                    this.SplitContainerControl.Panel1.Controls.Add(mainControls[i]);
                }

                for (int i = 0; i < panelControls.Count; i++)
                {
                    this.SplitContainerControl.Panel2.Controls.Add(panelControls[i]);
                }

                int mainCount = mainControls.Count;
                // Only one to three Panel1 components get dock settings. Any other count leaves
                // their Dock values as they came from the layout.
                switch (mainCount)
                {
                    case 1:
                        {
                            mainControls[0].Dock = DockStyle.Fill;

                            break;
                        }
                    case 2:
                        {
                            if (mainControls[0] is IUserControl)
                            {
                                IUserControl filter = (IUserControl)mainControls[0];

                                if (!IsShow(filter))
                                {
                                    mainControls[1].Location = new Point(0, 0);
                                    filter.Visible = false;
                                }

                                // The filter is 25 pixels per row, so a two-row filter is 50
                                // pixels high and the second control starts at y = 50. A filter
                                // hidden by IsShow still gets this height and Top dock.
                                int filterHeight = filter.RowCount * 25;
                                filter.Height = filterHeight;
                                mainControls[0].Dock = DockStyle.Top;
                                mainControls[1].Dock = DockStyle.Fill;
                                mainControls[1].Location = new Point(0, filterHeight);

                            }
                            else if (mainControls[1] is SCExplain)
                            {
                                mainControls[0].Dock = DockStyle.Fill;
                                mainControls[1].Dock = DockStyle.Bottom;
                            }

                            break;
                        }
                    case 3:
                        {
                            mainControls[0].Dock = DockStyle.Top;
                            mainControls[2].Dock = DockStyle.Bottom;
                            mainControls[1].Dock = DockStyle.Fill;
                            break;
                        }
                }

                int panelControlsCount = panelControls.Count;
                // One Panel2 component fills the panel. With two, the second is docked to the
                // bottom and the first fills the rest. Larger counts keep their own Dock values.
                switch (panelControlsCount)
                {
                    case 1:
                        {
                            panelControls[0].Dock = DockStyle.Fill;

                            break;
                        }
                    case 2:
                        {
                            panelControls[1].Dock = DockStyle.Bottom;
                            panelControls[0].Dock = DockStyle.Fill;
                            break;
                        }
                }


                this.Controls.Add(this.SplitContainerControl);
                this.SplitContainerControl.ResumeLayout(false);
                this.SplitContainerControl.EndInit();

                this.ResumeLayout(false);
            }

            foreach (Control c in listCtrls)
            {
                c.ResumeLayout(false);
            }

            this.ResumeLayout(false);
            BlnAddUi = true;
        }

        /// <summary>
        /// 删除数据网格
        /// </summary>
        /// <param name="grids"></param>
        private void RemoveControls(List<Control> grids)
        {
            // Removes each given control from the page and disposes it. A null list means there is
            // nothing to remove.
            if (grids != null)
            {
                foreach (Control control in grids)
                {
                    this.Controls.Remove(control);
                    CommonService.DisposeControl(control);
                }
            }
        }

        /// <summary>
        /// 找这个专题下面的数据网格
        /// </summary>
        /// <returns></returns>
        private List<Control> FindIGridControl()
        {
            // Returns null rather than an empty list when no direct child implements IGridControl,
            // so callers must check for null. Only direct children are searched.
            List<Control> list = null;
            foreach (Control c in this.Controls)
            {
                if (c is IGridControl)
                {
                    if (list == null)
                    {
                        list = new List<Control>();

                    }

                    list.Add(c);
                }
            }

            return list;
        }

        /// <summary>
        /// 将专题添加进去
        /// </summary>
        public void AddControlToUi()
        {
            // Puts this page into OwnContainer in place of the previous topic page, picks
            // FilterPannel, and sends the initial filter. The early return resumes the container's
            // layout so the earlier SuspendLayout stays balanced.
            OwnContainer.SuspendLayout();

            if (this.Parent == null)
            {
                SpecialLayoutDetails oldSpecial = null;
                if (OwnContainer.Controls.Count > 0)
                    oldSpecial = OwnContainer.Controls[0] as SpecialLayoutDetails;
                if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != this)
                {
                    OwnContainer.ResumeLayout(false);
                    return;
                }


                OwnContainer.Controls.Add(this);
                this.BringToFront();

                // The Load hook is run by hand here, after insertion into the container.
                this.SpecialLayoutDetailsLoad(null, null);
                if (oldSpecial != null)
                {
                    //必须显式设置老的layout专题为不可见，不然会出现一片空白
                    //该问题是当切专题失败后 会切换过上一个专题，专题的布局上面重影了，第二个布局是空的
                    oldSpecial.Visible = false;

                    OwnContainer.Controls.Remove(oldSpecial);

                    DisposeOldLayout(oldSpecial);
                }
            }

            OwnContainer.ResumeLayout(false);

            // FilterPannel becomes the last IUserControl in _listControls. With none, the previous
            // value is kept.
            foreach (Control c in _listControls)
            {
                if (c is IUserControl)
                {
                    FilterPannel = (IUserControl)c;
                }
            }


            if (CommonContant.CurSpeicalPageInfo.SpecialLayoutDetails != this)
            {
                return;
            }

            //去除第一行 因为DevExpress的控件 在后出现的时候重绘时 要首先重绘 这样可以避免网格控件栏 把其覆盖的问题
            //不知道为什么 第一次渲染的时候 这个this.Width 还是 0 
            if (CommonContant.BlnFirst || CommonService.ISCLIENT == ClientType.Config)
            {
                CommonContant.BlnFirst = false;
                this.Width = this.Width - 1;
            }

            // Each call narrows the page by one pixel, and by two on the first render or in Config
            // client mode. The width change raises SizeChanged, which reruns the chart resizing
            // for the current size.
            SendFilter(null);//添加进去要发送filter

            this.Width = this.Width - 1;
        }

        /// <summary>
        /// 释放布局界面
        /// </summary>
        /// <param name="specialLayout"></param>
        private void DisposeOldLayout(SpecialLayoutDetails specialLayout)
        {
            // Goes through CommonService.DisposeControl, the same disposal helper used for every
            // other component on this page.
            CommonService.DisposeControl(specialLayout);
        }

        /// <summary>
        /// Treats a control as showing content when its direct children's widths add up to at least
        /// 50 pixels. Example: children 20 and 25 pixels wide total 45, which gives false, and a
        /// control with no children gives false as well.
        /// </summary>
        public bool IsShow(Control c)
        {
            int controlLength = 0;
            foreach (Control item in c.Controls)
            {
                controlLength += item.Width;
            }

            if (controlLength < 50)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 获取可拖动条距离上一控件的距离
        /// </summary>
        /// <returns></returns>
        public int GetSplitterPosition(List<Control> listCtrls, out Control control)
        {
            // Returns the Y position of the control where the split starts, and that control
            // through the out parameter. One control, or two with a filter first, gives 0, meaning
            // no split. With three or more, more than two grid tabs picks the last grid tab.
            // Exactly one grid tab picks the last control if the grid tab is first, otherwise the
            // third control if it is an EMChartControl, otherwise the grid tab. Zero or two grid
            // tabs picks the last control. An empty list reaches the last branch and indexing at
            // -1 throws.
            int size = listCtrls.Count;
            if (size == 1)
            {
                //没有此此条
                control = null;
                return 0;
            }
            else if (size == 2)
            {
                //是否第一个是条件
                Control c = listCtrls[0];
                if (c is IUserControl)
                {
                    control = null;
                    return 0;
                }

                control = listCtrls[1];
                return control.Location.Y;
            }
            else
            {
                List<SCGridTabControl> list = new List<SCGridTabControl>();
                foreach (Control c in listCtrls)
                {
                    if (c is SCGridTabControl)
                    {
                        list.Add(c as SCGridTabControl);
                    }
                }

                int count = list.Count;
                if (count > 2)
                {
                    //获取数据网格最后一位的layout
                    control = list[count - 1];
                    return control.Location.Y;
                }
                else if (count == 1)
                {
                    //当前数据网格为第几位，获取下一个控件Layout Y
                    if (listCtrls[0] is SCGridTabControl)
                    {
                        control = listCtrls[size - 1];
                        return control.Location.Y;
                    }
                    else
                    {
                        if (listCtrls[2] is EMChartControl)
                        {
                            control = listCtrls[2];
                            return control.Location.Y;
                        }
                        else
                        {
                            control = list[0];
                            return control.Location.Y;
                        }
                    }

                }
                else
                {
                    control = listCtrls[size - 1];
                    return control.Location.Y;
                }
            }
        }

        /// <summary>
        /// 初始化合并报表事件
        /// </summary>
        /// <param name="subControl"></param>
        public void InitExportGridEvents(Control subControl)
        {
            // Walks the tree depth-first. Every GridControl gets a click handler, and its own
            // children are not searched. The first grid found becomes _selectedGrid when none is
            // set. Calling this twice on the same grid attaches the handler twice.
            if (subControl is GridControl)
            {
                subControl.Click += new EventHandler(subControl_Click);
                if (_selectedGrid == null)
                {
                    _selectedGrid = subControl as GridControl;
                }
            }
            else if (subControl.Controls != null && subControl.Controls.Count > 0)
            {
                foreach (Control subc in subControl.Controls)
                {
                    InitExportGridEvents(subc);
                }
            }
        }

        /// <summary>
        /// 数据网格集合
        /// </summary>
        public GridControl SelectedGrid
        {
            get { return _selectedGrid; }
            set { _selectedGrid = value; }
        }

        void subControl_Click(object sender, EventArgs e)
        {
            // Whichever grid was clicked last becomes the selected grid. A sender that is not a
            // GridControl leaves the selection null.
            _selectedGrid = sender as GridControl;

        }

        /// <summary>
        /// 调用 全级控件子类 recfilter的统一入口
        /// </summary>
        /// <param name="o"></param>
        public override void SendFilter(object o)
        {
            // Both overloads run the same pass: view data is cleared synchronously on the calling
            // thread, then a background thread takes over.
            this.SendFilter(o, false);
        }

        public override void SendFilter(object o, bool isFirst)
        {
            // 普通页面进来的时候初始化以前的数据

            SpecialEntity.IClearData iclear;
            // Each component's ClearViewData failure is logged on its own, so one failing
            // component does not stop the rest from being cleared.
            foreach (SpecialEntity.Interface.ICustomDispose controls in OwerControls)
            {
                iclear = controls as SpecialEntity.IClearData;
                if (iclear != null)
                {
                    try
                    {
                        iclear.ClearViewData();
                    }
                    catch (Exception e)
                    {
                        CommonService.Log(e);
                    }
                }
            }
            // Running on a background thread keeps query cancellation and filter fan-out off the
            // UI thread. IsBackground keeps the thread from holding the process open at exit.
            Thread t = new Thread(new ThreadStart(SendFilter));
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// 强制退出筛选条件执行SendFilter 
        /// </summary>
        private void SendFilter()
        {
            // The shared id collection is cleared first. Only ids added after this point, such as
            // any registered during InitComplete, are cancelled below, and then the filter codes
            // are broadcast. codeList stays null when there is no filter panel.
            CommonContant.QueryThreadIds.Clear();

            List<FilterMode> codeList = null;
            if (FilterPannel != null)
            {
                codeList = FilterPannel.InitComplete();
            }
            foreach (var item in CommonContant.QueryThreadIds)
            {
                CommonService.Log(String.Format("取消数据请求:{0}", item));

                DataHelper.CancelQuery(item);
            }
            ReceiveFilter(codeList, false);
        }

        /// <summary>
        /// 原生态发送
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="o"></param>
        public override void SendNative(object sender, object o)
        {
            // The sender and payload are packed into one array because ParameterizedThreadStart
            // takes a single object. ThreadSendNative unpacks it on a background thread.
            object[] param = new object[2] { sender, o };
            Thread thread = new Thread(new ParameterizedThreadStart(ThreadSendNative));
            thread.IsBackground = true;
            thread.Start(param);
        }

        /// <summary>
        /// 发送原生态的线程
        /// </summary>
        /// <param name="o"></param>
        private void ThreadSendNative(object o)
        {
            object[] obj = o as object[];
            // The filter-code argument is passed as null.
            this.ReceiveNative(obj[0], obj[1], null);
        }

        /// <summary>
        /// 调用 全级控件子类 recfilter的统一入口
        /// </summary>
        /// <param name="obj"></param>
        public override object ReceiveFilter(object obj)
        {
            return this.ReceiveFilter(obj, false);
        }
        public override object ReceiveFilter(object obj, bool isFirst)
        {
            try
            {
                // The lock on _listControls serializes filter broadcasts with ReceiveNative. Each
                // component's failure is logged separately so the rest still receive the filter.
                // The result is always null.
                lock (_listControls)
                {
                    CommonContant.BlnNeedRefreshLineTranspose = true; //需要刷新
                    foreach (Control control in _listControls)
                    {
                        try
                        {
                            SpecialEntity.IRecFilter irec = control as SpecialEntity.IRecFilter;

                            if (irec != null)
                            {
                                irec.ReceiveFilter(obj, false);
                            }
                        }
                        catch (Exception exp)
                        {
                            CommonService.Log(exp);
                        }
                    }
                }
            }
            catch
            {

            }

            return null;
        }

        /// <summary>
        /// 获取原生态数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="obj"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public override object ReceiveNative(object sender, object obj, List<FilterMode> code)
        {
            try
            {
                lock (_listControls)
                {
                    // The foreach casts every component to IEMComponenet. A component that does
                    // not implement it throws InvalidCastException, which is logged and ends the
                    // loop for the remaining components.
                    foreach (IEMComponenet obcompenet in _listControls)
                    {
                        SpecialEntity.IRecNative irec = obcompenet as SpecialEntity.IRecNative;
                        if (irec != null)
                        {
                            irec.ReceiveNative(sender, obj, null);
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                CommonService.Log(exp);
            }

            return null;
        }

        /// <summary>
        /// 绑定DataTable
        /// </summary>
        /// <param name="objTable"></param>
        public override void RecFilterTable(object objTable)
        {

            // Unlike ReceiveFilter, this loop takes no lock and catches nothing, so an exception
            // propagates to the caller. It uses the same IEMComponenet cast as ReceiveNative.
            foreach (IEMComponenet obcompenet in _listControls)
            {
                SpecialEntity.Interface.IRecFilterTable irec = obcompenet as SpecialEntity.Interface.IRecFilterTable;
                if (irec != null)
                {
                    irec.RecFilterTable(objTable);
                }
            }
        }

        /// <summary>
        /// 绑定DataTable
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="columns"></param>
        public override void RecRowToColFilterTable(DataTable dt, GridColumn[] columns)
        {
            // Same pattern as RecFilterTable, forwarding to components that implement
            // IRecRowToCol.
            foreach (IEMComponenet obcompenet in _listControls)
            {
                SpecialEntity.IRecRowToCol irec = obcompenet as SpecialEntity.IRecRowToCol;
                if (irec != null)
                {
                    irec.RecRowToColFilterTable(dt, columns);
                }
            }
        }

        /// <summary>
        /// statictics参数
        /// </summary>
        /// <param name="dataTable"></param>
        /// <param name="sourcenname"></param>
        /// <param name="staticticsname"></param>
        /// <param name="isgroup"></param>
        public override void RecStatictics(DataTable dataTable, string sourcenname, string staticticsname, bool isgroup)
        {

            // Same pattern, forwarding to components that implement IRecStaticticsParams.
            foreach (IEMComponenet obcompenet in _listControls)
            {
                SpecialEntity.IRecStaticticsParams irec = obcompenet as SpecialEntity.IRecStaticticsParams;
                if (irec != null)
                {
                    irec.RecStatictics(dataTable, sourcenname, staticticsname, isgroup);
                }
            }
        }


        /// <summary>
        /// 绑定表格结束事件 主要用于配合ssrs报表 用于统计当前表格的一些统计信息 在controls里面用到了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="source">混合报表的实现</param>
        /// <param name="sourcename"></param>
        /// <param name="statictcsname"></param>
        /// <param name="isgroup"></param>
        /// <param name="issend"></param>
        public override DataTable native_BindTableCompleted(object sender, DataTable source, string sourcename, string statictcsname, bool isgroup, bool issend)
        {
            // The statistics are forwarded to the page's components, and null is always returned.
            BindTableCompleted(sender, source, sourcename, statictcsname, isgroup, issend);
            return null;
        }

        /// <summary>
        /// 绑定表格事件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="sourcename"></param>
        /// <param name="statictcsname"></param>
        /// <param name="isgroup"></param>
        public void BindTableCompleted(object sender, DataTable source, string sourcename, string statictcsname, bool isgroup, bool issend)
        {
            try
            {
                // Empty or null tables are ignored. Statistics are forwarded only when the sender
                // is one of this page's components or nested inside one, so a table from a grid on
                // another page is dropped.
                if (source != null && source.Rows.Count > 0)
                {
                    //方法变更,如果父级Form不为空的话是空的话表格不发送专题
                    bool blnSend = false;
                    foreach (Control ctr in _listControls)
                    {
                        blnSend = BlnContains(ctr, sender);
                        if (blnSend)
                        {
                            break;
                        }
                    }

                    if (!blnSend)
                    {
                        return;
                    }




                    try
                    {
                        // Every IRecStaticticsParams component receives the statistics, including
                        // the grid that sent them.
                        foreach (IEMComponenet obcompenet in _listControls)
                        {
                            SpecialEntity.IRecStaticticsParams irec = obcompenet as SpecialEntity.IRecStaticticsParams;
                            if (irec != null)
                            {
                                irec.RecStatictics(source, sourcename, statictcsname, isgroup);
                            }

                        }
                    }
                    catch (InvalidOperationException exp)
                    {
                        CommonService.Log(exp);
                    }
                    catch (Exception exp)
                    {
                        CommonService.Log(exp);
                    }

                }
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        /// <summary>
        /// Depth-first search for sender by reference among parent and all of its descendants. A
        /// sender that is not a Control makes the cast throw.
        /// </summary>
        private bool BlnContains(Control parent, object sender)
        {
            if (parent == (Control)sender)
            {
                return true;
            }
            else
            {
                foreach (Control child in parent.Controls)
                {
                    bool blnChild = BlnContains(child, sender);
                    if (blnChild)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        ///  主窗口销毁事件
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The handlers are detached first so that no resize or Disposed callback runs
                // against controls while they are being torn down.
                this.SizeChanged -= new EventHandler(SpecialLayoutDetails_SizeChanged);
                this.Disposed -= SpecialLayoutDetails_Disposed;
                if (_ctrlMacBaseForm1 != null)
                {
                    _ctrlMacBaseForm1.Dispose();
                    _ctrlMacBaseForm1 = null;
                }

                if (_ctrlMacBaseForm2 != null)
                {
                    _ctrlMacBaseForm2.Dispose();
                    _ctrlMacBaseForm2 = null;
                }

                if (SCBandGridControl != null)
                {
                    SCBandGridControl.Dispose();
                    SCBandGridControl = null;
                }

                if (SplitContainerControl != null)
                {
                    SplitContainerControl.Dispose();
                    SplitContainerControl = null;
                }

                if (_timer != null)
                {
                    _timer.Enabled = false;
                    _timer.Dispose();
                    _timer = null;
                }

                if (ZedNewMacGridChartPannel != null)
                {
                    ZedNewMacGridChartPannel.Dispose();
                    ZedNewMacGridChartPannel = null;
                }

                if (_emChartControlsPanel != null)
                {
                    _emChartControlsPanel.Dispose();
                    _emChartControlsPanel = null;
                }
                foreach (Control cbase in this.Controls)
                {
                    cbase.Dispose();
                }

                // Each component is disposed in its own try block, so one failure does not stop
                // disposal of the rest.
                foreach (Control subControl in _listControls)
                {
                    try
                    {
                        subControl.Dispose();
                    }
                    catch (Exception exp)
                    {
                        CommonService.Log(exp);
                    }
                }

                _listControls.Clear();
                FilterPannel = null;
                // The container created in InitializeComponent is disposed only when disposing is
                // true, the usual WinForms pattern.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exp)
            {
                CommonService.Log(exp);
            }
        }

        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        public static int Conflict;
        /// <summary>
        /// The host control this page is inserted into. The render paths read it for Invoke, layout
        /// suspension and page swapping, so it must be set before InitAsyncData or
        /// InitAsyncDataForMac runs.
        /// </summary>
        public System.Windows.Forms.Control OwnContainer;
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            //
            // SpecialLayoutDetails
            //
            this.Appearance.BackColor = CommonService.SetBackColor();
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.Name = "SpecialLayoutDetails";
            this.Size = new System.Drawing.Size(1049, 473);
            this.ResumeLayout(false);
        }


        #endregion
    }
}
