using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CyriTo;
using EmQTCP;
using LorreNor;
using SolveZa.Controls;

namespace SolveZa.Base
{
    /// <summary>
    /// 图形容器基类：占据CtrlCommon上的一块区域，包含若干图形(Charts)，
    /// 负责排版、绘制、鼠标键盘消息的分发以及数据的请求、订阅和接收
    /// </summary>
    public class QuoteControlBase : QuoteChartBase
    {
        /// <summary>本容器里当前（最近点击或鼠标所在）的子容器；没有时为本容器自己</summary>
        protected internal QuoteControlBase CurrentControlBase
        {
            get { return _currentChild ?? this; }
        }

        private QuoteControlBase _currentChild;

        /// <summary>最近一次 ContainerLoadIn 收到的页面参数</summary>
        protected Hashtable _Param;

        /// <summary>键盘精灵选中的代码交给多股同列页；不含多股同列的容器不处理</summary>
        public virtual void SetMultiStockCodeFromKeyBoard(int code)
        {
        }

        #region 定义

        public delegate void SafeDraw();
        public delegate void SafeDrawChart(QuoteChartBase chart);
        public delegate void SafeDrawContainer(QuoteControlBase controlBase);

        /// <summary>
        /// 切换功能页(如分时切到K线)的事件
        /// </summary>
        /// <param name="stockId">功能页id</param>
        /// <param name="parma">参数</param>
        public delegate void ChangeStockIdHandle(string stockId, object parma);

        public event ChangeStockIdHandle ChangedStockId;

        protected const int SRCCOPY = 0x00CC0020;

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        /// <summary>
        /// 数据交互接口
        /// </summary>
        protected ConnectManager Cm;

        /// <summary>
        /// 主程序接口
        /// </summary>
        protected IApp _AppControlBase;

        /// <summary>
        /// 子图形
        /// </summary>
        private ChartList<QuoteChartBase> _charts;

        /// <summary>
        /// 订阅中的推送包，取消订阅时使用
        /// </summary>
        protected List<DataPacket> PushDataPacketList;

        /// <summary>
        /// 当前请求的包号
        /// </summary>
        public int CurrentMsgId;

        /// <summary>
        /// 鼠标刚进入本区域
        /// </summary>
        public bool MouseBeginInThis;

        protected bool _isSaveImg;
        protected Image _image;
        protected Graphics _imgGraphics;

        private Control _parentControl;
        private QuoteControlBase _mouseOnChart;
        private QuoteControlBase _mouseDownChart;
        private CtrlQuoteStock.BuySellPanleStatus _statusBuySell;
        private CtrlQuoteStock.InfoBottomStatus _statusInfoBottom;

        #endregion

        public QuoteControlBase()
        {
            Cm = ConnectManager.CreateInstance();
            _AppControlBase = ServiceHelper.GetService<IApp>();
            _charts = new ChartList<QuoteChartBase>(0);
            PushDataPacketList = new List<DataPacket>();
            InvalidateWhenSizeOrCodeChange = true;
        }

        #region 属性

        /// <summary>
        /// 承载本容器的控件(一般为CtrlCommon)，子容器随之设置
        /// </summary>
        /// <summary>是否激活（字段本身，不触发 OnActive/OnDeactive）</summary>
        protected bool active
        {
            get { return au; }
            set { au = value; }
        }

        /// <summary>所在容器未激活（页面上被别的视图盖住）</summary>
        private bool _hostInactive;

        /// <summary>是否激活：所在容器未激活时也不算激活（自己请求的重绘不画、不接鼠标）；由未激活转为激活（页面换回）时整块重画，大小未变的区域不会因 ClientRectangle 重画</summary>
        public override bool Active
        {
            get { return base.Active && !_hostInactive; }
            set { bool shown = value && !au; base.Active = value; if (shown) InvalidateRegion(this); }
        }

        public override void OnActive()
        {
            base.OnActive();
            // 本容器未激活时加入并随之置为未激活的子容器（如信息面板换市场后的各栏），随本容器一起激活
            ForEachContainer(c => { c.SetHostInactive(false); if (!c.au) c.Active = true; });
        }

        public override void OnDeactive()
        {
            base.OnDeactive();
            ForEachContainer(c => c.SetHostInactive(true));
        }

        private void SetHostInactive(bool value)
        {
            _hostInactive = value;
            ForEachContainer(c => c.SetHostInactive(value));
        }

        /// <summary>K 线画线工具是否处于选中（画线）状态</summary>
        public bool DrawToolsSelected { get; set; }

        /// <summary>把焦点交给本容器里的某个子容器（按键先交给它）</summary>
        public void SetFocuse(QuoteControlBase controlBase)
        {
            _currentChild = controlBase;
        }

        /// <summary>c 是本容器（经子容器）包含的容器时，把通往它的子容器记为当前子容器，返回 true</summary>
        internal bool FocusChild(QuoteControlBase c)
        {
            foreach (QuoteChartBase chart in _charts)
            {
                QuoteControlBase q = chart as QuoteControlBase;
                if (q != null && q != this && (q == c || q.FocusChild(c)))
                {
                    _currentChild = q;
                    return true;
                }
            }
            return false;
        }

        public Control ParentControl
        {
            get { return _parentControl; }
            set
            {
                _parentControl = value;
                foreach (QuoteChartBase chart in _charts)
                {
                    QuoteControlBase container = chart as QuoteControlBase;
                    if (container != null && container != this)
                    {
                        container.ParentControl = value;
                    }
                }
            }
        }

        /// <summary>
        /// 子图形集合
        /// </summary>
        public ChartList<QuoteChartBase> Charts
        {
            get { return _charts; }
        }

        /// <summary>
        /// 区域，改变时执行OnSizeChanged
        /// </summary>
        public new Rectangle ClientRectangle
        {
            get { return base.ClientRectangle; }
            set
            {
                if (base.ClientRectangle != value)
                {
                    base.ClientRectangle = value;
                    OnSizeChanged(EventArgs.Empty);
                }
            }
        }

        public Point Location { get { return base.ClientRectangle.Location; } }
        public int Left { get { return base.ClientRectangle.Left; } }
        public int Top { get { return base.ClientRectangle.Top; } }
        public int Right { get { return base.ClientRectangle.Right; } }
        public int Bottom { get { return base.ClientRectangle.Bottom; } }

        public int Width
        {
            get { return base.ClientRectangle.Width; }
            set { ClientRectangle = new Rectangle(Left, Top, value, Height); }
        }

        public int Height
        {
            get { return base.ClientRectangle.Height; }
            set { ClientRectangle = new Rectangle(Left, Top, Width, value); }
        }

        /// <summary>
        /// 区域或代码改变时是否重绘
        /// </summary>
        public bool InvalidateWhenSizeOrCodeChange { get; set; }

        /// <summary>
        /// 集中重绘：收到数据时只置 InvalidateOrNot，由所在容器的定时器统一重绘
        /// </summary>
        public bool ConcentrateInvalidateFlag;

        /// <summary>
        /// 集中重绘时，是否有待重绘的数据
        /// </summary>
        public bool InvalidateOrNot;

        /// <summary>
        /// 多图中被选中的容器
        /// </summary>
        public bool ContainerSelected { get; set; }

        /// <summary>
        /// 背景绘制完成后是否留存一份图像，前景重绘时先贴回背景
        /// </summary>
        public bool IsSaveImg
        {
            get { return _isSaveImg; }
            set { _isSaveImg = value; }
        }

        /// <summary>
        /// 右侧买卖盘的展开状态
        /// </summary>
        public CtrlQuoteStock.BuySellPanleStatus StatusBuySell
        {
            get { return _statusBuySell; }
            set
            {
                if (_statusBuySell != value)
                {
                    _statusBuySell = value;
                    OnBuySellStatusChanged();
                }
            }
        }

        /// <summary>
        /// 底部信息栏的展开状态
        /// </summary>
        public CtrlQuoteStock.InfoBottomStatus StatusInfoBottom
        {
            get { return _statusInfoBottom; }
            set { _statusInfoBottom = value; }
        }

        #endregion

        #region 代码、市场

        public override void SetCode(int code, bool isRequest)
        {
            bool changed = code != Code;
            if (changed)
            {
                // 旧代码的订阅随代码一起退订（调用方随后只请求、订阅新代码）
                CancelSubscribeData();
            }
            base.SetCode(code, isRequest);
            foreach (QuoteChartBase chart in _charts)
            {
                if (chart != this)
                {
                    chart.SetCode(code, false);
                }
            }
            if (changed)
            {
                OnCodeChanged();
            }
            // 未激活（被别的视图盖住，如成交明细下的信息面板）的容器换了代码也请求、订阅新代码：旧代码已退订，激活时不再请求
            if (isRequest && (Active || changed))
            {
                RequestData();
                SubscribeData();
            }
        }

        /// <summary>
        /// 代码改变后执行
        /// </summary>
        protected virtual void OnCodeChanged()
        {
        }

        public void SetMarket(MarketType market)
        {
            Market = market;
            foreach (QuoteChartBase chart in _charts)
            {
                QuoteControlBase container = chart as QuoteControlBase;
                if (container != null && container != this)
                {
                    container.SetMarket(market);
                }
                else if (chart != this)
                {
                    chart.Market = market;
                }
            }
        }

        #endregion

        #region 排版、绘制

        /// <summary>
        /// 区域改变
        /// </summary>
        protected virtual void OnSizeChanged(EventArgs e)
        {
        }

        /// <summary>
        /// 绘制背景以及各子图形
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            foreach (QuoteChartBase chart in _charts.ToArray())
            {
                if (chart == this || !chart.Active || chart.ClientRectangle.Width <= 0 || chart.ClientRectangle.Height <= 0)
                {
                    continue;
                }
                chart.DrawBackground(graphics);
                chart.DrawForeground(graphics);
            }
        }

        /// <summary>
        /// 只重绘前景时先恢复背景：有留存的图像则贴回，否则重画背景
        /// </summary>
        public virtual void DrawBKImage(Graphics graphics)
        {
            DrawBackground(graphics);
        }

        /// <summary>
        /// 按区域大小建立留存图像
        /// </summary>
        protected void CreateImgGraphics()
        {
            int width = Math.Max(1, Width);
            int height = Math.Max(1, Height);
            if (_image == null || _image.Width != width || _image.Height != height)
            {
                if (_imgGraphics != null)
                {
                    _imgGraphics.Dispose();
                }
                if (_image != null)
                {
                    _image.Dispose();
                }
                _image = new Bitmap(width, height);
                _imgGraphics = Graphics.FromImage(_image);
            }
        }

        /// <summary>
        /// 请求重绘某个图形
        /// </summary>
        public void InvalidateRegion(QuoteChartBase chart)
        {
            CtrlCommon ctrl = _parentControl as CtrlCommon;
            if (ctrl != null)
            {
                ctrl.InvalidateRegion(chart);
            }
            else if (_parentControl != null && _parentControl.IsHandleCreated)
            {
                _parentControl.Invalidate();
            }
        }

        /// <summary>
        /// 请求重绘整个控件
        /// </summary>
        public void InvalidateAll()
        {
            CtrlCommon ctrl = _parentControl as CtrlCommon;
            if (ctrl != null)
            {
                ctrl.InvalidateAll();
            }
            else if (_parentControl != null && _parentControl.IsHandleCreated)
            {
                _parentControl.Invalidate();
            }
        }

        /// <summary>
        /// 请求重绘容器前景
        /// </summary>
        public void InvalidateForeground(QuoteControlBase controlBase)
        {
            CtrlCommon ctrl = _parentControl as CtrlCommon;
            if (ctrl != null)
            {
                ctrl.InvalidateForeground(controlBase);
            }
            else if (_parentControl != null && _parentControl.IsHandleCreated)
            {
                _parentControl.Invalidate();
            }
        }

        #endregion

        #region 数据

        /// <summary>
        /// 请求数据：本容器及各子图形的请求包一次发出，子容器各自请求
        /// </summary>
        public virtual void RequestData()
        {
            List<DataPacket> packets = new List<DataPacket>();
            AddPackets(packets, AddRequestPacket());
            foreach (QuoteChartBase chart in _charts.ToArray())
            {
                if (chart == this)
                {
                    continue;
                }
                if (chart is QuoteControlBase)
                {
                    ((QuoteControlBase)chart).RequestData();
                }
                else
                {
                    AddPackets(packets, chart.AddRequestPacket());
                }
            }
            if (packets.Count > 0)
            {
                Cm.Request(packets);
                CurrentMsgId = packets[0].MsgId;
            }
        }

        /// <summary>
        /// 订阅推送：发出的包留在PushDataPacketList，取消时再发一次
        /// </summary>
        public virtual void SubscribeData()
        {
            List<DataPacket> packets = new List<DataPacket>();
            AddPackets(packets, AddSubscribePacket());
            foreach (QuoteChartBase chart in _charts.ToArray())
            {
                if (chart == this)
                {
                    continue;
                }
                if (chart is QuoteControlBase)
                {
                    ((QuoteControlBase)chart).SubscribeData();
                }
                else
                {
                    AddPackets(packets, chart.AddSubscribePacket());
                }
            }
            if (packets.Count > 0)
            {
                foreach (DataPacket packet in packets)
                {
                    packet.IsPush = true;
                }
                PushDataPacketList.AddRange(packets);
                Cm.Request(packets);
            }
        }

        /// <summary>
        /// 取消订阅：把订阅过的包以非推送方式再发一次
        /// </summary>
        public virtual void CancelSubscribeData()
        {
            if (PushDataPacketList.Count > 0)
            {
                foreach (DataPacket packet in PushDataPacketList)
                {
                    if (packet != null)
                    {
                        packet.IsPush = false;
                    }
                }
                Cm.Request(new List<DataPacket>(PushDataPacketList));
                PushDataPacketList.Clear();
            }
            foreach (QuoteChartBase chart in _charts.ToArray())
            {
                QuoteControlBase container = chart as QuoteControlBase;
                if (container != null && container != this)
                {
                    container.CancelSubscribeData();
                }
            }
        }

        private static void AddPackets(List<DataPacket> target, List<DataPacket> packets)
        {
            if (packets == null)
            {
                return;
            }
            foreach (DataPacket packet in packets)
            {
                if (packet != null)
                {
                    target.Add(packet);
                }
            }
        }

        /// <summary>
        /// 接收数据，转给子容器
        /// </summary>
        public virtual void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            foreach (QuoteChartBase chart in _charts.ToArray())
            {
                QuoteControlBase container = chart as QuoteControlBase;
                if (container != null && container != this)
                {
                    container.Cm_DoCMReceiveData(sender, e);
                }
            }
        }

        public virtual void StartWorkThread()
        {
            ForEachContainer(c => c.StartWorkThread());
        }

        public virtual void StopWorkThread()
        {
            ForEachContainer(c => c.StopWorkThread());
        }

        #endregion

        #region 状态

        /// <summary>
        /// 所在控件激活
        /// </summary>
        public virtual void ParentCtrlActive()
        {
            ForEachContainer(c => c.ParentCtrlActive());
        }

        /// <summary>
        /// 所在控件关闭
        /// </summary>
        public virtual void ParentCtrlDeactive()
        {
            ForEachContainer(c => c.ParentCtrlDeactive());
        }

        /// <summary>
        /// 装入保存的状态
        /// </summary>
        public virtual void ContainerLoadIn(Hashtable param)
        {
        }

        /// <summary>
        /// 离开时保存状态
        /// </summary>
        public virtual void ContainerLoadOut()
        {
        }

        /// <summary>
        /// 装载菜单
        /// </summary>
        public virtual void SystemMenuLoad()
        {
            ForEachContainer(c => c.SystemMenuLoad());
        }

        public virtual void OnBuySellStatusChanged()
        {
        }

        public virtual void OnCustomBlockUpdated()
        {
            ForEachContainer(c => c.OnCustomBlockUpdated());
        }

        public virtual void OnCustomBlockElementUpdated(string blockId, List<string> lstUpdCodes, List<string> lstDelCodes)
        {
            ForEachContainer(c => c.OnCustomBlockElementUpdated(blockId, lstUpdCodes, lstDelCodes));
        }

        public virtual void OnBlockSyncSuccess()
        {
            ForEachContainer(c => c.OnBlockSyncSuccess());
        }

        private void ForEachContainer(Action<QuoteControlBase> action)
        {
            foreach (QuoteChartBase chart in _charts.ToArray())
            {
                QuoteControlBase container = chart as QuoteControlBase;
                if (container != null && container != this)
                {
                    action(container);
                }
            }
        }

        #endregion

        #region 导航

        /// <summary>
        /// 切换功能页(如分时切到K线)
        /// </summary>
        public void SendChangeStockIdEvent(string stockId, object parma)
        {
            if (ChangedStockId != null)
            {
                ChangedStockId(stockId, parma);
            }
        }

        /// <summary>
        /// 打开页面：当前模块提供GotoPage(string, bool)时在模块内跳转，否则新开页面
        /// </summary>
        public void GotoPage(string url)
        {
            GotoPage(url, true);
        }

        public void GotoPage(string url, bool isStackPush)
        {
            if (_AppControlBase == null)
            {
                _AppControlBase = ServiceHelper.GetService<IApp>();
            }
            if (_AppControlBase == null)
            {
                LogUtilities.LogMessage("GotoPage: 无主程序接口 " + url);
                return;
            }
            Control module = _AppControlBase.SelectedModule;
            MethodInfo method = module == null ? null : module.GetType().GetMethod("GotoPage", new Type[] { typeof(string), typeof(bool) });
            if (method != null)
            {
                method.Invoke(module, new object[] { url, isStackPush });
            }
            else
            {
                _AppControlBase.OpenPage("", url, true);
            }
        }

        #endregion

        #region 鼠标、键盘

        private QuoteControlBase ChildAt(int x, int y)
        {
            for (int i = _charts.Count - 1; i >= 0; i--)
            {
                QuoteControlBase container = _charts[i] as QuoteControlBase;
                if (container != null && container != this && container.Active && container.ClientRectangle.Contains(x, y))
                {
                    return container;
                }
            }
            return null;
        }

        public virtual void OnMouseEnter(MouseEventArgs e)
        {
        }

        public virtual void OnMouseLeave(MouseEventArgs e)
        {
            if (_mouseOnChart != null)
            {
                QuoteControlBase old = _mouseOnChart;
                _mouseOnChart = null;
                old.OnMouseLeave(e);
            }
        }

        public virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (MouseBeginInThis)
            {
                MouseBeginInThis = false;
                OnMouseEnter(e);
            }
            QuoteControlBase target = _mouseDownChart != null && e.Button == MouseButtons.Left && Control.MouseButtons == MouseButtons.Left
                ? _mouseDownChart : ChildAt(e.X, e.Y);
            if (target != _mouseOnChart)
            {
                if (_mouseOnChart != null)
                {
                    _mouseOnChart.OnMouseLeave(e);
                }
                _mouseOnChart = target;
                if (target != null)
                {
                    target.MouseBeginInThis = true;
                }
            }
            if (target != null)
            {
                _currentChild = target;
                target.OnMouseMove(sender, e);
            }
        }

        public virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
            _currentChild = _mouseDownChart = ChildAt(e.X, e.Y);
            if (_mouseDownChart != null)
            {
                _mouseDownChart.OnMouseDown(sender, e);
            }
        }

        public virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            QuoteControlBase target = _mouseDownChart ?? ChildAt(e.X, e.Y);
            _mouseDownChart = null;
            if (target != null)
            {
                target.OnMouseUp(sender, e);
            }
        }

        public virtual void OnMouseClick(object sender, MouseEventArgs e)
        {
            QuoteControlBase target = ChildAt(e.X, e.Y);
            if (target != null)
            {
                target.OnMouseClick(sender, e);
            }
        }

        public virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            QuoteControlBase target = ChildAt(e.X, e.Y);
            if (target != null)
            {
                target.OnMouseDoubleClick(sender, e);
            }
        }

        public virtual void OnMouseHover(object sender, MouseEventArgs e)
        {
            QuoteControlBase target = ChildAt(e.X, e.Y);
            if (target != null)
            {
                target.OnMouseHover(sender, e);
            }
        }

        /// <summary>
        /// 滚轮，返回true表示已处理
        /// </summary>
        public virtual bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            QuoteControlBase target = _mouseOnChart;
            if (target != null)
            {
                return target.OnMouseWheel(sender, e);
            }
            return false;
        }

        /// <summary>
        /// 按键，返回true表示已处理
        /// </summary>
        public virtual bool OnKeyDown(object sender, KeyEventArgs e)
        {
            // 容器自己不处理的键交给其中显示着的子容器（如 K 线构造器中的 K 线容器），当前子容器在先
            return KeyToChildren(c => c.OnKeyDown(sender, e));
        }

        public virtual bool OnKeyUp(object sender, KeyEventArgs e)
        {
            // 弹起同按下一样交给子容器（如板块监控在弹起时装载所选板块）
            return KeyToChildren(c => c.OnKeyUp(sender, e));
        }

        private bool KeyToChildren(Func<QuoteControlBase, bool> key)
        {
            foreach (bool current in new[] { true, false })
            {
                foreach (QuoteChartBase chart in Charts)
                {
                    QuoteControlBase child = chart as QuoteControlBase;
                    if (child != null && (child == _currentChild) == current && child.Active && key(child))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        public override void Dispose()
        {
            ChangedStockId = null;
            if (_imgGraphics != null)
            {
                _imgGraphics.Dispose();
                _imgGraphics = null;
            }
            if (_image != null)
            {
                _image.Dispose();
                _image = null;
            }
            base.Dispose();
        }
    }
}
