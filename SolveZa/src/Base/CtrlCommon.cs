/*
 * Hosts a list of drawn chart containers (QuoteControlBase) inside one window: it paints them into
 * a shared double buffer, routes mouse, wheel and key input to them, and passes data requests and
 * server packets on to them. The Invalidate methods queue paint requests in a PaintManager and
 * call Invalidate. OnPaint then reads those requests under a lock and draws everything, one chart,
 * or one container's foreground, then renders the buffer to the screen. The Active property
 * connects or disconnects this control from ConnectManager packets and the block service events,
 * and tells the children to request, subscribe or cancel data. Instead of handling each move
 * event, a 15 ms timer polls the pointer position; that poll drives enter and leave on the
 * children and restarts a hover countdown timer. SetCode and SetMarket push the new state to every
 * child, and data is requested once at this level.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using DalsaVexDataIO;
using DalsaVexDataCore;
using EmQTCP;
using CyriTo;
using LanraVel;
using System.Drawing.Drawing2D;

namespace SolveZa.Base
{
    /// <summary>
    /// 描述：通用Ctrl基类
    /// </summary>
    public class CtrlCommon : UserControl
    {
        #region 定义

        /// <summary>
        /// 数据交互接口
        /// </summary>
        protected ConnectManager Cm;

        /// <summary>
        /// 客户端数据中心
        /// </summary>
        protected DataCenterCore Dc;

        /// <summary>
        /// 所有图形ctrl集合
        /// </summary>
        protected ChartList<QuoteControlBase> ControlBases;

        /// <summary>
        /// 鼠标move状态的标记
        /// </summary>
        /// <param name="flag">鼠标移动flag</param>
        public delegate void MouseMoveFlagHandle(bool flag);

        /// <summary>
        /// 鼠标hover状态下不移动的时间(毫秒)
        /// </summary>
        protected int ShowHoverTime = 1000;

        /// <summary>
        /// Polling timer started by mouse enter or move and stopped by mouse leave or by an
        /// exception in its tick; each tick reads the pointer position and hit-tests it against the
        /// children.
        /// </summary>
        private Timer _timerMouseMove; // 时间触发器
        private bool _isMouseMove; // 鼠标悬浮监控时间触发

        /// <summary>
        /// 智能板数据服务接口
        /// </summary>
        protected IBlockService _blockService;

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        protected CtrlCommon()
        {
            // Set before anything else so that the flag is true for every new instance.
            MouseMoveToFocusFlag = true;

            // ConnectManager and DataCenterCore are obtained through CreateInstance rather than
            // constructed, and every control uses the same access path; packet handling is
            // attached only later, in OnActive.
            Cm = ConnectManager.CreateInstance();

            // 获取客户端数据中心
            Dc = DataCenterCore.CreateInstance();

            // The children are added by derived controls; until then every loop over ControlBases
            // in this class does nothing.
            ControlBases = new ChartList<QuoteControlBase>(0);

            // The paint manager must exist before any Invalidate call queues a PaintObject;
            // OnPaint reads from it.
            _paintMgr = new PaintManager();
            InitializeComponent();
            // The background color comes from the current theme when the control is constructed;
            // this class does not re-read it when the theme changes.
            this.BackColor = ColorThemeManager.CurrentColorTheme.ColorBackGround;
            _timerMouseMove = new Timer();
            // A 15 ms interval means the pointer is sampled about 66 times a second while the
            // timer runs; ticks where the position has not changed return early and cost little.
            _timerMouseMove.Interval = 15;
            _timerMouseMove.Tick += new EventHandler(_timerMouseMove_Tick);

            _timerMouseHover = new Timer();
            // Each tick adds _timerMouseHoverInterval (100) to the hover total, not the 50 ms
            // interval, so with ShowHoverTime at 1000 the hover fires on the tenth tick without
            // movement.
            _timerMouseHover.Interval = 50;
            _timerMouseHover.Tick += new EventHandler(_timerMouseHover_Tick);
            // The hover timer starts at construction, not on mouse enter, so the hover countdown
            // runs as soon as the control exists.
            _timerMouseHover.Start();

            // The block service is resolved once here; OnActive and OnDeactive attach and detach
            // its three events, so it must be non-null before Active is set.
            _blockService = ServiceHelper.GetService<IBlockService>();
        }

        #endregion

        /// <summary>
        /// 释放资源
        /// </summary>
        protected virtual void DoDispose()
        {
            // Detaching the packet handler first stops TCP callbacks from invoking into a control
            // whose buffers are being disposed just below.
            Cm.DoCMReceiveData -= new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);

            // The front-buffer graphics and the buffer are only created in OnSizeChanged, so both
            // can still be null if the control never had a positive size.
            if (_graphics != null)
            {
                _graphics.Dispose();
            }
            if (_bufferedGraphics != null)
            {
                _bufferedGraphics.Dispose();
            }

            if (_timerMouseMove.Enabled)
            {
                _timerMouseMove.Stop();
            }
            // Unhooking Tick before Dispose means that no tick already queued can run
            // _timerMouseMove_Tick afterwards.
            _timerMouseMove.Tick -= new EventHandler(_timerMouseMove_Tick);
            _timerMouseMove.Dispose();


            if (_timerMouseHover.Enabled)
            {
                _timerMouseHover.Stop();
            }
            _timerMouseHover.Tick -= new EventHandler(_timerMouseHover_Tick);
            _timerMouseHover.Dispose();
        }

        /// <summary>
        /// 根据大小重新加载
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // A zero or negative size happens when the control is minimized or collapsed;
            // returning keeps the old buffer, because allocating one for an empty rectangle gives
            // nothing to draw into.
            if (Width <= 0 || Height <= 0)
                return;

            // _graphics and _bufferedGraphics are created together below, so checking one is
            // enough to dispose both.
            if (_graphics != null)
            {
                _graphics.Dispose();
                _bufferedGraphics.Dispose();
                _graphics = null;
            }

            //重新实现双缓冲
            _contextGraphics = BufferedGraphicsManager.Current;
            // The buffer is the size of the new client rectangle; every paint path draws into
            // _graphics and then calls Render to copy the buffer to the screen in one step.
            _bufferedGraphics = _contextGraphics.Allocate(this.CreateGraphics(), ClientRectangle);
            _graphics = _bufferedGraphics.Graphics;
            // The clip is one pixel wider and taller than the client area, so borders drawn at
            // Width or Height are not cut off.
            _graphics.SetClip(new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
            // HighSpeed turns off antialiasing, which keeps full redraws cheap when packets arrive
            // often.
            _graphics.SmoothingMode = SmoothingMode.HighSpeed;
        }

        /// <summary>
        /// 装载菜单栏
        /// </summary>
        public void SystemMenuLoad()
        {
            // Each child loads its own menu; nothing here checks whether the child is active.
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.SystemMenuLoad();
            }
        }

        #region 图像服务相关

        #region 图像定义

        private BufferedGraphicsContext _contextGraphics;
        private BufferedGraphics _bufferedGraphics;
        private Graphics _graphics;
        private Image _image;
        private Graphics _imgGraphics;

        /// <summary>
        /// 实例是否已创建完成
        /// </summary>
        public bool IsInstanceCreated;

        /// <summary>
        /// Queue of pending paint requests shared between the Invalidate methods, which add to it,
        /// and OnPaint, which reads it.
        /// </summary>
        private PaintManager _paintMgr;

        #endregion

        /// <summary>
        /// Exposes the back buffer so that code outside this class can draw into the same surface
        /// as the children; it is null until the first positive resize.
        /// </summary>
        public Graphics Graphics
        {
            get { return _graphics; }
        }

        public Graphics ImgGraphics
        {
            get { return _imgGraphics; }
        }

        /// <summary>
        /// 请求数据和订阅数据在这个方法里请求
        /// </summary>
        public virtual void DelayLoad()
        {

        }

        /// <summary>
        /// Left empty so Windows does not erase the background before OnPaint; the buffer covers
        /// the whole area, and erasing first would cause visible flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// 重绘时在这里操作，一些自定义的方法，统一在这个方法里调用
        /// </summary>
        /// <param name="e">e</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // _lockPaint keeps two paint passes from drawing into the shared buffer at the same
            // time, since the draw methods may also be entered through Invoke.
            System.Threading.Monitor.Enter(_lockPaint);
            try
            {
                List<PaintObject> lstPaintObjects = _paintMgr.GetAllPaintObject();
                // A null list from the paint manager is treated as a request for a full redraw, so
                // an Invalidate from Windows (for example after the window is uncovered) still
                // repaints everything.
                if (lstPaintObjects == null)
                {
                    // Draw calls have to run on the UI thread that owns the control; Invoke
                    // marshals them there and waits, so the lock stays held until the draw has
                    // finished.
                    if (InvokeRequired)
                    {
                        Invoke((SafeDrawAll)DrawAll);
                    }
                    else
                        DrawAll();
                }
                else
                {
                    // Requests are handled in the order they were queued; a list with both All and
                    // SingleChart entries redraws the affected chart more than once.
                    foreach (PaintObject lpo in lstPaintObjects)
                    {
                        switch (lpo.ChartPaintType)
                        {
                            case PaintType.All:
                                {
                                    if (InvokeRequired)
                                    {
                                        Invoke((SafeDrawAll)DrawAll);
                                    }
                                    else
                                        DrawAll();
                                    break;
                                }
                            case PaintType.SingleChart:
                                {
                                    if (InvokeRequired)
                                    {
                                        Invoke((SafeDrawChart)DrawChart, lpo.Chart);
                                    }
                                    else
                                        DrawChart(lpo.Chart);
                                    break;
                                }
                            case PaintType.SingleChartForeground:
                                {
                                    // A foreground request whose Chart is not a QuoteControlBase
                                    // is skipped without drawing.
                                    if (lpo.Chart is QuoteControlBase)
                                    {
                                        if (InvokeRequired)
                                        {
                                            Invoke((SafeDrawContainer)DrawForeground, lpo.Chart as QuoteControlBase);
                                        }
                                        else
                                            DrawForeground((QuoteControlBase)lpo.Chart);
                                    }
                                    break;
                                }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while painting is logged with its message only, so one failing
                // request does not stop later paints.
                LogUtilities.LogMessage(ex.Message);
            }
            finally
            {
                System.Threading.Monitor.Exit(_lockPaint);
            }
        }

        /// <summary>
        /// 请求重绘
        /// </summary>
        public void InvalidateAll()
        {
            // Before the window handle exists, Invalidate would have no effect and the request
            // would stay queued; such requests are dropped instead.
            if (IsHandleCreated)
            {
                PaintObject po = new PaintObject();
                po.ChartPaintType = PaintType.All;
                _paintMgr.AddPaintObject(po);
                Invalidate();
            }
        }

        /// <summary>
        /// 请求前景重绘
        /// </summary>
        /// <param name="controlBase"></param>
        public void InvalidateForeground(QuoteControlBase controlBase)
        {
            if (IsHandleCreated)
            {
                // Foreground-only requests redraw the container's background image and foreground
                // without clearing the clip, which is cheaper than SingleChart for things like
                // cursor lines.
                PaintObject po = new PaintObject();
                po.ChartPaintType = PaintType.SingleChartForeground;
                po.Chart = controlBase;
                _paintMgr.AddPaintObject(po);
                Invalidate();
            }
        }

        /// <summary>
        /// 请求重绘某个图形
        /// </summary>
        /// <param name="chart">图形</param>
        public void InvalidateRegion(QuoteChartBase chart)
        {
            if (IsHandleCreated)
            {
                // The chart is stored on the request, and DrawChart later clips to
                // chart.ClientRectangle, so only that area of the buffer changes.
                PaintObject po = new PaintObject();
                po.ChartPaintType = PaintType.SingleChart;
                po.Chart = chart;
                _paintMgr.AddPaintObject(po);
                Invalidate();
            }
        }

        /// <summary>
        /// 画进行整体操作
        /// </summary>
        private void DrawAll()
        {
            // IsInstanceCreated is a public field set by derived code; until it is true, all three
            // draw paths return without touching the buffer.
            if (!IsInstanceCreated || Width == 0 || Height == 0)
                return;

            //暂存切割画
            GraphicsState gs = _graphics.Save();
            try
            {

                // The clip uses Height + 1 instead of ClientRectangle.Height + 1; for a
                // UserControl with no border the two give the same value.
                _graphics.SetClip(new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, Height + 1));
                foreach (QuoteControlBase ctrl in ControlBases)
                {
                    // Inactive or zero-sized children are skipped, but they stay in the list for
                    // input hit-testing.
                    if (ctrl.Active && ctrl.Width != 0 && ctrl.Height != 0)
                    {
                        // The inner try lets one child's drawing exception be logged while the
                        // remaining children still draw.
                        try
                        {
                            ctrl.DrawBackground(_graphics);
                            ctrl.DrawForeground(_graphics);
                        }
                        catch (Exception ex)
                        {
                            LogUtilities.LogMessage(ex.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
            finally
            {
                //运用双缓冲
                _bufferedGraphics.Render();

                //还原
                _graphics.Restore(gs);
            }

            // Real WinForms child controls sit above the buffer image, so they are invalidated
            // after Render to repaint on top of it.
            foreach (Control c in Controls)
            {
                c.Invalidate();
            }
        }

        private void DrawForeground(QuoteControlBase controlBase)
        {
            if (!IsInstanceCreated || !IsHandleCreated)
                return;

            if (!controlBase.Active)
                return;

            try
            {
                // Unlike DrawChart, this path sets no clip and saves no state; it depends on the
                // container keeping its drawing inside its own area.
                controlBase.DrawBKImage(_graphics);
                controlBase.DrawForeground(_graphics);

            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
            _bufferedGraphics.Render();
        }

        /// <summary>
        /// 对单个图形进行操作
        /// </summary>
        /// <param name="chart">图形类</param>
        private void DrawChart(QuoteChartBase chart)
        {
            if (!IsInstanceCreated || !IsHandleCreated)
                return;

            if (!chart.Active)
                return;

            // A chart with an empty area is skipped before Save, so there is no clip state to
            // restore.
            if (chart.ClientRectangle.Width <= 0 || chart.ClientRectangle.Height <= 0)
                return;

            //暂存切割画
            GraphicsState gs = _graphics.Save();
            // The clip is widened by one pixel for the same reason as in OnSizeChanged; for
            // example, a chart at (10, 20) sized 100 by 50 is clipped to (10, 20, 101, 51).
            _graphics.SetClip(new Rectangle(chart.ClientRectangle.X, chart.ClientRectangle.Y, chart.ClientRectangle.Width + 1, chart.ClientRectangle.Height + 1));
            try
            {
                chart.DrawBackground(_graphics);
                chart.DrawForeground(_graphics);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
            finally
            {
                //运用双缓冲
                _bufferedGraphics.Render();

                //还原
                _graphics.Restore(gs);
            }
        }

        #endregion

        /// <summary>
        /// 向系统请求数据，根据不同情况重载相应方法，原则上还是不轻易重载
        /// </summary>
        protected virtual void RequestData()
        {
            // The default implementation passes the request on to every child; overrides that skip
            // base stop the children from requesting.
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.RequestData();
            }
        }

        /// <summary>
        /// 订阅数据
        /// </summary>
        protected virtual void SubscribeData()
        {
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.SubscribeData();
            }
        }

        /// <summary>
        /// 取消订阅数据
        /// </summary>
        protected virtual void CancelSubscribeData()
        {
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.CancelSubscribeData();
            }
        }

        #region 数据服务相关

        /// <summary>
        /// 请求数据，该方法会调用请求数据和订阅数据
        /// </summary>
        public void RequestAll()
        {
            // The request comes before the subscription, so the initial snapshot is asked for
            // before push updates begin.
            RequestData();
            SubscribeData();
        }

        /// <summary>
        /// 取消请求数据、接收数据
        /// </summary>
        public void CancelRequestAll()
        {
            // Only cancels the subscription; data already received is left in place.
            CancelSubscribeData();
        }

        #endregion

        #region 参数

        private int _code;
        private MarketType _ctrlMarketType;
        private bool _active;
        private QuoteControlBase _lockContainer;

        /// <summary>
        /// 股票代码
        /// </summary>
        public int Code
        {
            // Code can only be changed through SetCommonCode, so derived controls can intercept
            // every code change there.
            get { return _code; }
            private set { _code = value; }
        }
        /// <summary>
        /// 市场类型
        /// </summary>
        public MarketType CtrlMarketType
        {
            get { return _ctrlMarketType; }
            set
            {
                // CtrlMarketChanged runs only when the value actually changes; assigning the same
                // market again does not call it.
                if (_ctrlMarketType != value)
                {
                    _ctrlMarketType = value;
                    CtrlMarketChanged();
                }
            }
        }

        #endregion

        /// <summary>
        /// 设置公共代码
        /// </summary>
        /// <param name="code">代码</param>
        protected virtual void SetCommonCode(int code)
        {
            // Overrides should call base, because Code is only stored here.
            Code = code;
        }

        /// <summary>
        /// 设置股票代码
        /// </summary>
        /// <param name="code">新的代码</param>
        public void SetCode(int code)
        {
            SetCode(code, true);
        }

        /// <summary>
        /// 设置股票代码,isRequest表示是否需要请求数据
        /// </summary>
        /// <param name="code">新的代码</param>
        /// <param name="isRequest">是否需要请求数据</param>
        public void SetCode(int code, bool isRequest)
        {
            // The container stores the code first, then passes it to the children with request set
            // to false, so the network request is made once at this level and not once for each
            // child.
            SetCommonCode(code);

            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.SetCode(code, false);
            }
            // Inactive controls only store the code; the data is requested when Active next
            // becomes true, through OnActive.
            if (Active)
            {
                if (isRequest)
                {
                    RequestAll();
                }
            }
        }

        /// <summary>
        /// 设置市场类型
        /// </summary>
        /// <param name="market">新的市场类型</param>
        public void SetMarket(MarketType market)
        {
            // Going through the property means CtrlMarketChanged runs before the children receive
            // the new market.
            CtrlMarketType = market;
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.SetMarket(market);
            }
        }

        /// <summary>
        /// 支持当前画面的市场类型发生变化
        /// </summary>
        /// <param name="isDiffer">是否存在差异，如果存在差异，拆分的需要重新切换市场；反之，拆分的不需要重新切换市场</param>
        public void SetMarket(MarketType market, bool isDiffer)
        {
            // When isDiffer is false the field is written directly, so the market is updated
            // without calling CtrlMarketChanged; the children still receive SetMarket in both
            // cases.
            if (isDiffer)
            {
                CtrlMarketType = market;
            }
            else
            {
                _ctrlMarketType = market;
            }
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.SetMarket(market);
            }
        }

        /// <summary>
        /// 市场类型发生变化
        /// </summary>
        protected virtual void CtrlMarketChanged()
        {

        }

        /// <summary>
        /// 激活或关闭该空间是否显示和接受相应数据
        /// </summary>
        public bool Active
        {
            set
            {
                // A real change calls OnActive or OnDeactive; setting true again while already
                // active only requests again, and setting false again does nothing.
                if (value != _active)
                {
                    _active = value;
                    if (_active)
                    {
                        OnActive();
                    }
                    else
                    {
                        OnDeactive();
                    }
                }
                else
                {
                    if (_active)
                    {
                        RequestAll();
                    }
                }
            }
            get { return _active; }
        }

        /// <summary>
        /// 激活
        /// </summary>
        protected virtual void OnActive()
        {
            // Subscribing here and unsubscribing in OnDeactive keeps inactive controls from
            // receiving packets; removal in OnDeactive works because delegates on the same target
            // and method compare equal.
            Cm.DoCMReceiveData += new EventHandler<CMRecvDataEventArgs>(Cm_DoCMReceiveData);

            RequestData();
            SubscribeData();
            // Block service events are attached only while active, and each attach matches one
            // detach in OnDeactive because the Active setter allows only one transition each way.
            _blockService.OnBlockElementUpdated += new BlockElementUpdateEventHandle(OnCustomBlockElementUpdated);
            _blockService.OnBlockUpdated += new BlockUpdateEventHandle(OnCustomBlockUpdated);
            _blockService.OnBlockSyncSuccess += new BlockLoadSuccessEventHandle(OnBlockSyncSuccess);
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                // Children are told about the activation last, after the data requests have been
                // sent.
                ctrl.ParentCtrlActive();
            }
        }

        /// <summary>
        /// Default handling passes the block change on to every child; derived pages can override
        /// it to react at page level.
        /// </summary>
        protected virtual void OnCustomBlockUpdated()
        {
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.OnCustomBlockUpdated();
            }
        }

        /// <summary>
        /// 板块更新事件处理
        /// 默认情况  调用板块对应的QuoteControl的处理函数
        /// </summary>
        /// <param name="blockId"></param>
        /// <param name="lstUpdCodes"></param>
        /// <param name="lstDelCodes"></param>
        protected virtual void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes);
            }
        }

        protected virtual void OnBlockSyncSuccess()
        {
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.OnBlockSyncSuccess();
            }
        }


        /// <summary>
        /// 关闭
        /// </summary>
        protected virtual void OnDeactive()
        {
            Cm.DoCMReceiveData -= Cm_DoCMReceiveData;
            // Each event attached in OnActive is detached here, so setting Active to false and
            // then true again does not add duplicate handlers.
            _blockService.OnBlockElementUpdated -= new BlockElementUpdateEventHandle(OnCustomBlockElementUpdated);
            _blockService.OnBlockUpdated -= new BlockUpdateEventHandle(OnCustomBlockUpdated);
            _blockService.OnBlockSyncSuccess -= new BlockLoadSuccessEventHandle(OnBlockSyncSuccess);

            // The subscriptions are cancelled before the children are told they are inactive.
            CancelSubscribeData();
            foreach (QuoteControlBase ctrl in ControlBases)
            {
                ctrl.ParentCtrlDeactive();
            }
        }

        /// <summary>
        /// TCP返回数据处理
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        protected virtual void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            try
            {
                //TCP返回数据处理
                for (int index = 0; index < ControlBases.Count; index++)
                {
                    // The handler may be raised off the UI thread, so each child's handler is
                    // wrapped and run through Invoke; if the handle does not exist yet, the packet
                    // is not delivered.
                    SafeCMReveData scmrd = new SafeCMReveData(ControlBases[index].Cm_DoCMReceiveData);
                    if (IsHandleCreated)
                        Invoke(scmrd, sender, e);
                }
                // Incremental factor, finance and price packets change the values drawn by every
                // chart, so after the children have processed them the whole control is queued for
                // a full redraw.
                if (e.DataPacket is ResIncrementFactorOrgDataPacket || e.DataPacket is ResIncrementFinanceOrgDataPacket
                    || e.DataPacket is ResIncrementPriceOrgDataPacket)
                {
                    SafeInvalidate si = new SafeInvalidate(InvalidateAll);
                    if (IsHandleCreated)
                        Invoke(si);
                }
            }
            catch (Exception exx)
            {
                // The packet type is logged with the error, so the packet that failed can be
                // identified.
                LogUtilities.LogMessage(e.DataPacket.ToString() + exx.Message);
            }
        }

        /// <summary>
        /// Delegate types used to cast methods for Control.Invoke, which needs a concrete delegate
        /// instead of a method group.
        /// </summary>
        public delegate void SafeCMReveData(object sender, CMRecvDataEventArgs e);
        public delegate void SafeInvalidate();
        public delegate void SafeDrawAll();
        public delegate void SafeDrawChart(QuoteChartBase chart);
        public delegate void SafeDrawContainer(QuoteControlBase controlBase);

        /// <summary>
        /// Only active controls respond to the market initialization: they request again and then
        /// force a full redraw on the UI thread.
        /// </summary>
        protected virtual void Dc_InitMarkets(object sender, EventArgs e)
        {
            if (Active)
            {
                RequestAll();
                SafeInvalidate si = new SafeInvalidate(InvalidateAll);
                if (IsHandleCreated)
                    Invoke(si);
                LogUtilities.LogMessage("UI收到初始化消息，开始请求，重绘");
            }
        }

        #region 鼠标、键盘等

        /// <summary>
        /// Child that keyboard, click, wheel and hover input is sent to; it is updated by mouse
        /// down, by the move poll, by SetFocuse and by LockContainer.
        /// </summary>
        private QuoteControlBase _currentControlBase;
        /// <summary>
        /// 当前鼠标在哪个QuoteChartBase里
        /// </summary>
        protected internal QuoteControlBase CurrentControlBase
        {
            get { return _currentControlBase; }
            set { _currentControlBase = value; }
        }

        /// <summary>
        /// 锁定的区域，当该值不为空的时候，所有与鼠标和键盘相关的操作，都放在该值上
        /// </summary>
        public QuoteControlBase LockContainer
        {
            get { return _lockContainer; }
            set
            {
                // Setting the lock also moves the current child to it, so keys and the wheel go to
                // the locked container as well; setting null clears both.
                CurrentControlBase = value;
                _lockContainer = value;
            }
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            foreach (QuoteControlBase controlBase in ControlBases)
            {
                // Children are hit-tested in list order and only the first match gets the press,
                // so where children overlap the earlier one in the list wins.
                if (controlBase.ClientRectangle.Contains(e.X, e.Y))
                {
                    controlBase.OnMouseDown(this, e);
                    CurrentControlBase = controlBase;
                    // The child pressed on is remembered so it still gets the mouse-up after the
                    // pointer is released outside its area.
                    _controlBaseMouseDownOn = controlBase;
                    break;
                }
            }
        }

        /// <summary>
        /// 鼠标抬起
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // A locked container takes the mouse-up before the child that got the press, for
            // example while a drag is captured.
            if (LockContainer != null)
            {
                LockContainer.OnMouseUp(this, e);
            }
            else if (ControlBaseMouseDownOn != null)
            {
                ControlBaseMouseDownOn.OnMouseUp(this, e);
            }
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            //单击最后获取
            if (CurrentControlBase != null)
            {
                // The click goes to the current child, which mouse down has just set, instead of
                // being hit-tested again.
                CurrentControlBase.OnMouseClick(this, e);
            }
        }

        /// <summary>
        /// 鼠标双击
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (CurrentControlBase != null)
            {
                CurrentControlBase.OnMouseDoubleClick(this, e);
            }
        }


        /// <summary>
        /// 鼠标移动 
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Move events only make sure polling is running; the hit-testing itself happens in
            // _timerMouseMove_Tick.
            if (!_timerMouseMove.Enabled)
            {
                _timerMouseMove.Start();
            }
        }

        /// <summary>
        /// 鼠标滚轮转动
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// Starts at (-1, 0), outside the client area, so the first poll inside the control does
        /// not match it and counts as movement.
        /// </summary>
        private Point pointBefore = new Point(-1, 0);

        /// <summary>
        /// 鼠标离开控件，这里的离开控件不仅指的是Pc，也指了子控件，比如QuoteContainerBase，因为它的范围没有这个控件大
        /// 因此，以QuoteContainerBase为最小单位
        /// </summary>
        /// <param name="e">EventArgs</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            Cursor = Cursors.Default;

            // The child under the pointer gets a leave event at the last polled position, because
            // the current position is already outside this control.
            if (tempQuoteControlBase != null)
            {
                MouseEventArgs mea = new MouseEventArgs(MouseButtons.Left, 0, pointBefore.X, pointBefore.Y, 0);
                tempQuoteControlBase.OnMouseLeave(mea);
            }
            if (_timerMouseMove.Enabled)
            {
                _timerMouseMove.Stop();
            }
            base.OnMouseLeave(e);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Clearing the last hovered child makes the next poll treat whichever child is under
            // the pointer as newly entered and set its MouseBeginInThis.
            tempQuoteControlBase = null;
            if (!_timerMouseMove.Enabled)
            {
                _timerMouseMove.Start();
            }
        }

        /// <summary>
        /// Stores the flag and returns it; the shown code only sets it to true in the constructor.
        /// </summary>
        public bool MouseMoveToFocusFlag
        {
            set { _mouseMoveToFocusFlag = value; }
            get { return _mouseMoveToFocusFlag; }
        }

        private bool _mouseMoveToFocusFlag;
        /// <summary>
        /// combobox不失去焦点问题，当鼠标移动时，触发事件时设置flag
        /// </summary>
        public static event MouseMoveFlagHandle MouseMoveFlagChanged;

        /// <summary>
        /// combobox不失去焦点问题，当鼠标移动时，触发事件时设置flag
        /// </summary>
        [Obsolete("当前已改为不抢焦点")]
        public static void SetFlagChanged(bool flag)
        {
        }

        /// <summary>
        /// 设置焦点
        /// </summary>
        public void SetFocuse(QuoteControlBase controlBase)
        {
            // 嵌套的容器（如自选股页里的表格）：焦点给包含它的顶层容器，各层记下通往它的子容器，按键经各层（页面的按键处理）再到它
            CurrentControlBase = ControlBases.Contains(controlBase) ? controlBase : ControlBases.Find(c => c.FocusChild(controlBase)) ?? controlBase;
        }

        private Timer _timerMouseHover;
        //鼠标hover状态下不移动的时间(毫秒)
        private int _totalTimeMouseHover = 0;
        private int _timerMouseHoverInterval = 100;
        private object _lockPaint = new object();

        private void _timerMouseHover_Tick(object sender, EventArgs e)
        {
            // The timer stops at every tick and restarts only while the total is below
            // ShowHoverTime, so it fires a hover once and then stays stopped until the move poll
            // or focus restarts it.
            _timerMouseHover.Stop();
            _totalTimeMouseHover += _timerMouseHoverInterval;
            if (_totalTimeMouseHover >= ShowHoverTime)
            {
                Point point;
                Point mousePoint = System.Windows.Forms.Control.MousePosition;
                // MousePosition is in screen coordinates; subtracting the screen position of this
                // control's origin converts it to client coordinates, for example screen (500,
                // 300) with origin at (400, 250) gives (100, 50).
                point = new Point(mousePoint.X - PointToScreen(new Point(0, 0)).X, System.Windows.Forms.Control.MousePosition.Y - PointToScreen(new Point(0, 0)).Y);

                // The current child gets the hover if the pointer is still inside it; otherwise
                // the first child in list order containing the point is chosen, and if none
                // contains it no hover is sent.
                if (_currentControlBase != null && _currentControlBase.ClientRectangle.Contains(point))
                {
                    _currentControlBase.OnMouseHover(this, new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
                }
                else
                {
                    foreach (QuoteControlBase ctrl in ControlBases)
                    {
                        if (ctrl.ClientRectangle.Contains(point.X, point.Y))
                        {
                            ctrl.OnMouseHover(this, new MouseEventArgs(MouseButtons.None, 0, point.X, point.Y, 0));
                            break;
                        }
                    }
                }
            }
            else
            {
                _timerMouseHover.Start();
            }
        }


        private void _timerMouseMove_Tick(object sender, EventArgs e)
        {
            try
            {
                Point point;
                Point mousePoint = System.Windows.Forms.Control.MousePosition;
                point = new Point(mousePoint.X - PointToScreen(new Point(0, 0)).X, System.Windows.Forms.Control.MousePosition.Y - PointToScreen(new Point(0, 0)).Y);
                // An unchanged position returns early without resetting the hover total, which
                // lets the hover countdown keep running while the pointer rests.
                if (pointBefore == point)
                {
                    return;
                }
                // Any real movement resets the hover countdown and restarts the hover timer if a
                // hover had already fired and stopped it.
                _totalTimeMouseHover = 0;
                if (!_timerMouseHover.Enabled)
                {
                    _timerMouseHover.Start();
                }
                MouseEventArgs mea = new MouseEventArgs(MouseButtons.Left, 0, point.X, point.Y, 0);
                // While a container is locked, all moves go to it without hit-testing and without
                // enter or leave handling.
                if (LockContainer != null)
                {
                    LockContainer.OnMouseMove(this, mea);
                    return;
                }
                else
                {
                    foreach (QuoteControlBase ctrl in ControlBases)
                    {
                        if (ctrl.ClientRectangle.Contains(point.X, point.Y))
                        {
                            // Switching to a different child marks the new child with
                            // MouseBeginInThis and sends a leave to the old one at its last polled
                            // position, so enter and leave come in pairs.
                            if (tempQuoteControlBase == null || tempQuoteControlBase != ctrl)
                            {
                                ctrl.MouseBeginInThis = true;
                                if (tempQuoteControlBase != null)
                                {
                                    MouseEventArgs mea2 = new MouseEventArgs(MouseButtons.Left, 0, pointBefore.X, pointBefore.Y, 0);
                                    tempQuoteControlBase.OnMouseLeave(mea2);
                                }
                                tempQuoteControlBase = ctrl;
                            }
                            CurrentControlBase = ctrl;
                            ctrl.OnMouseMove(this, mea);
                            break;
                        }
                        else if (ctrl == ControlBases[ControlBases.Count - 1])
                        {
                            if (tempQuoteControlBase != null)
                            {
                                MouseEventArgs mea2 = new MouseEventArgs(MouseButtons.Left, 0, pointBefore.X, pointBefore.Y, 0);
                                tempQuoteControlBase.OnMouseLeave(mea2);
                            }
                            tempQuoteControlBase = null;
                        }
                    }
                }
                // The position is stored only after hit-testing, so leave events above use the
                // previous position; the LockContainer path returns before this line.
                pointBefore = point;
            }
            catch
            {
                // Any exception stops polling until the next mouse enter or move starts it again,
                // so one failing tick does not raise an error every 15 ms.
                _timerMouseMove.Stop();
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // Focus restarts the hover timer; losing focus stops it, so hovers are only reported
            // while the control is focused.
            if (!_timerMouseHover.Enabled)
            {
                _timerMouseHover.Start();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            if (_timerMouseHover.Enabled)
            {
                _timerMouseHover.Stop();
            }
        }

        protected override void WndProc(ref Message message)
        {
            try
            {
                // The mouse wheel message is handled here and not passed to base.WndProc, so the
                // standard MouseWheel event path is not used and CtrlCommon_OnMouseWheel handles
                // the wheel instead.
                const Int32 msgWheel = 0x020A;
                int lParamInt, x, y;
                int wParamInt, delta;
                int msg = message.Msg;
                switch (msg)
                {
                    case msgWheel:
                        lParamInt = (int)message.LParam;
                        // The low word of lParam holds x and the high word holds y; for example,
                        // 0x00C80064 gives x = 100 and y = 200. The coordinates are passed on as
                        // they come in the message.
                        x = lParamInt & 0x0000FFFF;
                        y = lParamInt >> 16;
                        // Going through ToInt64 and an unchecked cast keeps the low 32 bits, so a
                        // 64-bit handle value does not overflow the conversion.
                        wParamInt = unchecked((int)message.WParam.ToInt64());
                        // The arithmetic shift keeps the sign of the high word, so 0x00780000
                        // gives a delta of 120 and 0xFF880000 gives -120.
                        delta = wParamInt >> 16;
                        MouseEventArgs e = new MouseEventArgs(MouseButtons.Middle, 0, x, y, delta);
                        CtrlCommon_OnMouseWheel(e);
                        break;
                    default:
                        base.WndProc(ref message);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Failures while processing messages are logged and not allowed to escape the
                // message loop.
                LogUtilities.LogMessage(ex.Message);
            }
        }

        /// <summary>
        /// 鼠标滚轮转动
        /// </summary>
        /// <param name="e">EventArgs</param>
        /// <returns>返回值，true为此信息已被处理，不再传给父控件</returns>
        public virtual bool CtrlCommon_OnMouseWheel(MouseEventArgs e)
        {
            //如果焦点方法第一个传入Container的话，直接捕获消息则失效，因此这里要单独处理，先不管他
            if (CurrentControlBase != null && CurrentControlBase.OnMouseWheel(this, e))
            {
                return true;
            }
            else
            {
                if (Parent != null)
                {
                    // 522 is the same message number as msgWheel; the delta goes back into the
                    // high word of wParam and y and x are packed into lParam as high and low
                    // words, so a delta of 120 at (100, 200) becomes wParam 0x00780000 and lParam
                    // 0x00C80064.
                    CastleServiceHelper.SendMessage(Parent.Handle, 522, (e.Delta << 16), ((e.Y << 16) + e.X));
                }
                return false;
            }
        }

        /// <summary>
        /// 按键按下
        /// </summary>
        [Obsolete("此方法已被废弃，请重载DoCtrlCommonOnKeyDown(KeyEventArgs e)，已实现OnKeyDown事件")]
        public virtual bool CtrlCommon_OnKeyDown(KeyEventArgs e)
        {
            //如果焦点方法第一个传入Container的话，直接捕获消息则失效，因此这里要单独处理，先不管他
            if (CurrentControlBase != null && CurrentControlBase.OnKeyDown(this, e))
            {
                return true;
            }
            else
            {
                if (Parent != null)
                {
                    // Keys the current child does not handle are sent to the parent window with
                    // the key data as wParam.
                    CastleServiceHelper.SendMessage(Parent.Handle, 256, Convert.ToInt32(e.KeyData), 0);
                }
                return false;
            }
        }

        /// <summary>
        /// Page-level key handling hook that runs after the current child declines the key; return
        /// true to mark it handled.
        /// </summary>
        public virtual bool DoCtrlCommonOnKeyDown(KeyEventArgs e)
        {
            return false;
        }

        public virtual bool DoCtrlCommonOnKeyUp(KeyEventArgs e)
        {
            return false;
        }

        public virtual bool GlobeKeyDown(KeyEventArgs e)
        {
            // The current child gets the key first; only if it returns false does the page-level
            // hook run, and with no current child the hook runs directly.
            if (CurrentControlBase != null)
            {
                if (CurrentControlBase.OnKeyDown(this, e)) return true;
                return DoCtrlCommonOnKeyDown(e);
            }
            else
            {
                return DoCtrlCommonOnKeyDown(e);
            }
        }

        public virtual bool GlobeKeyUp(KeyEventArgs e)
        {
            // Same order as GlobeKeyDown: the current child first, then DoCtrlCommonOnKeyUp.
            if (CurrentControlBase != null)
            {
                if (CurrentControlBase.OnKeyUp(this, e)) return true;
                return DoCtrlCommonOnKeyUp(e);
            }
            else
            {
                return DoCtrlCommonOnKeyUp(e);
            }
        }

        private void _timerKeyDown_Tick(object sender, EventArgs e)
        {

        }
        #endregion

        #region 自定义事件

        /// <summary>
        /// 更新参数的栈
        /// </summary>
        /// <param name="pushStack">是否为压栈</param>
        /// <param name="param">参数</param>
        public delegate void UpdateParametersHandle(bool pushStack, Hashtable param);

        /// <summary>
        /// Raised through UpdateParamsStack; pushStack tells subscribers whether the parameter
        /// table is pushed or applied to the stored state.
        /// </summary>
        public event UpdateParametersHandle OnUpdateParamsStack;
        /// <summary>
        /// 更新栈里面保存的状态
        /// </summary>
        public void UpdateParamsStack(bool pushStack, Hashtable param)
        {
            // With no subscribers the call does nothing.
            if (OnUpdateParamsStack != null)
            {
                OnUpdateParamsStack(pushStack, param);
            }
        }

        /// <summary>
        /// 报表复制的自定义事件
        /// </summary>
        public delegate void ReportElementCopyHandler(List<int> unicode);
        public event ReportElementCopyHandler OnReportElementCopy;
        /// <summary>
        /// 报表复制时触发
        /// </summary>
        /// <param name="codes"></param>
        public void ReportElementCopy(List<int> codes)
        {
            // The list of codes is passed to subscribers as it is.
            if (OnReportElementCopy != null)
            {
                OnReportElementCopy(codes);
            }
        }

        /// <summary>
        /// 设置页签标题
        /// </summary>
        public delegate void SetPageTilteHandler(string title);
        public event SetPageTilteHandler OnSetPageTitle;
        /// <summary>
        /// 设置页签标题
        /// </summary>
        /// <param name="title"></param>
        public void SetPageTitle(string title)
        {
            // Lets a page set the title of its tab without referencing the tab control.
            if (OnSetPageTitle != null)
            {
                OnSetPageTitle(title);
            }
        }
        #endregion

        #region 属性

        private QuoteControlBase _controlBaseMouseDownOn;
        /// <summary>
        /// 鼠标按下在哪个QuoteControlBase的区域里按下的
        /// </summary>
        private QuoteControlBase ControlBaseMouseDownOn
        {
            get { return _controlBaseMouseDownOn; }
            set { _controlBaseMouseDownOn = value; }
        }

        /// <summary>
        /// Child the move poll last found under the pointer; it is used only to pair enter and
        /// leave, and is separate from CurrentControlBase, which lock and focus can also set.
        /// </summary>
        private QuoteControlBase tempQuoteControlBase;

        private System.ComponentModel.IContainer components = null;
        #endregion
        /// <summary>
        /// 释放对象
        /// </summary>
        /// <param name="disposing">释放标志</param>
        protected override void Dispose(bool disposing)
        {
            //清除所有事件对象
            OnUpdateParamsStack = null;
            // Clearing the events first releases the subscribers' references before the children
            // are disposed.
            OnReportElementCopy = null;
            OnSetPageTitle = null;

            // Every child is disposed and the list cleared, so any later loop over ControlBases
            // does nothing.
            if (ControlBases != null)
            {
                foreach (QuoteControlBase controlBase in ControlBases)
                {
                    if (controlBase != null)
                    {
                        controlBase.Dispose();
                    }
                }
                ControlBases.Clear();
            }
            // The move timer is stopped and unhooked here before DoDispose runs its own teardown
            // of both timers and the buffers.
            if (_timerMouseMove != null)
            {
                if (_timerMouseMove.Enabled)
                {
                    _timerMouseMove.Stop();
                }
                _timerMouseMove.Tick -= new EventHandler(_timerMouseMove_Tick);
                _timerMouseMove.Dispose();

            }
            // DoDispose is virtual, so derived controls can add teardown; it runs after the
            // children are disposed and before base.Dispose.
            DoDispose();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the designer layout: font-based auto scaling and a default size of 464 by 324,
        /// with layout suspended while the properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Name = "CtrlCommon";
            this.Size = new Size(464, 324);
            this.ResumeLayout(false);
        }
    }
}
