/*
 * Base class for quote views hosted by a QuoteViewLoader: it passes lifecycle, request, focus and
 * key calls on to its CtrlCommon child controls, and it turns incoming Security commands and
 * function keys into page navigation. The host drives it by setting IsInstanceCreated, which marks
 * the children and starts a one-second timer that runs DelayLoad once if NeedDelayLoad is set. The
 * host also calls OnViewLoadIn and OnViewLoadOut, which switch the children's Active flag. Global
 * key presses go to the focused child first and, if it does not handle them, to OnViewKeyDown,
 * which builds quoteloader URLs from the current Code. Subclasses override SetCode, SetMarketCode
 * and SetPageTitle, and Code and the market type are the state those hooks share with the command
 * and key handling.
 */
using CyriTo;
using LanraVel;
using LorreNor;
using SolveZa.Base;
using DalsaVexDataCore;
using EmQTCP;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace AlnoRa
{
    /// <summary>
    /// 行情器所对应的功能视图基类
    /// </summary>
    public class QuoteBaseView : UserControl
    {
        /// <summary>
        /// Win32 import of the kernel32 function that sets a process's minimum and maximum
        /// working-set sizes, given a process handle and the two sizes.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        public static extern bool SetProcessWorkingSetSize(IntPtr proc, int min, int max);
        /// <summary>
        /// 当前市场类型
        /// </summary>
        protected MarketType _MarketType = MarketType.Null;
        /// <summary>
        /// 上一次的市场类型
        /// </summary>
        private MarketType _OldMarketType = MarketType.Null;
        /// <summary>
        /// 标记控件所在的视图是否被创建
        /// </summary>
        private bool _IsInstanceCreated = false;
        /// <summary>
        /// DelayLoad定时器
        /// </summary>
        private Timer _TimerDelayLoad;
        /// <summary>
        /// 连接管理器
        /// </summary>
        protected ConnectManager Cm;
        /// <summary>
        /// 数据中心
        /// </summary>
        protected DataCenterCore Dc;
        /// <summary>
        /// 当前代码
        /// </summary>
        protected int Code = 0;
        /// <summary>
        /// 全局的接口服务
        /// </summary>
        protected IApp b;
        /// <summary>
        /// 页面所在的外壳(设置页标题)
        /// </summary>
        protected IApp AppControlBase { get { return b; } }
        /// <summary>
        /// 标记控件内部是否需要延迟加载
        /// </summary>
        private bool _needDelayLoad = false;
        /// <summary>
        /// Set from outside through the ViewLoader property. OnViewLoadIn, SecurityProcess,
        /// OnViewKeyDown and PrintParameters read it without a null check, so it must be assigned
        /// before any of them runs.
        /// </summary>
        private QuoteViewLoader _viewLoader;
        /// <summary>
        /// Designer container created in InitializeComponent and disposed only on the disposing
        /// path of Dispose.
        /// </summary>
        private IContainer components = null;


        #region "------------------ 属性 ------------------"

        /// <summary>
        /// 当前市场类型
        /// </summary>
        protected MarketType Market
        {
            // Setting the same value again does nothing, so SetMarketCode fires only on a real
            // change.
            get { return _MarketType; }
            set
            {
                //如果市场类型不一致，会通知所有控件更改类型
                if (_MarketType != value)
                {
                    // The old value is saved before the new one is stored, so SetMarketCode
                    // receives both. For example, going from Null to a market X calls
                    // SetMarketCode(X, Null, true).
                    _OldMarketType = _MarketType;
                    _MarketType = value;
                    SetMarketCode(_MarketType, _OldMarketType, true);
                }
            }
        }

        /// <summary>
        /// 视图Loader
        /// </summary>
        public QuoteViewLoader ViewLoader
        {
            // Plain storage with no side effects; the host assigns the loader that this view
            // navigates through.
            get { return _viewLoader; }
            set { _viewLoader = value; }
        }

        /// <summary>
        /// 是否创建了实例
        /// </summary>
        public bool IsInstanceCreated
        {
            // Reflects the last value set by the host; it starts as false.
            get { return _IsInstanceCreated; }
            set
            {
                // Only a change of value reaches the callbacks, so setting true twice runs
                // OnInstanceCreated once and restarts the delay timer only once.
                if (_IsInstanceCreated != value)
                {
                    _IsInstanceCreated = value;
                    if (_IsInstanceCreated)
                    {
                        // Marks every CtrlCommon child as created and starts the one-shot delay
                        // timer.
                        OnInstanceCreated();
                    }
                    else
                    {
                        // Clears the children's flag and stops the timer, so a pending DelayLoad
                        // is cancelled if deactivation comes within the one-second interval.
                        OnInstanceDeactive();
                    }
                }
            }
        }

        /// <summary>
        /// 标记控件内部是否需要延迟加载
        /// </summary>
        public bool NeedDelayLoad
        {
            // Read only when the delay timer ticks, so it can be set any time before that tick,
            // even after IsInstanceCreated became true.
            get { return _needDelayLoad; }
            set { _needDelayLoad = value; }
        }


        #endregion

        #region "------------------ 构造函数 ------------------"

        /// <summary>
        /// Gets the shared connection manager and data center, builds designer state, fetches the
        /// IApp service into b, prepares the delay timer and subscribes to the static mouse-move
        /// flag event.
        /// </summary>
        public QuoteBaseView()
        {
            try
            {
                // The managers come from CreateInstance factories, so every view works with
                // whatever instance those factories return rather than creating its own
                // connection.
                Cm = ConnectManager.CreateInstance();
                Dc = DataCenterCore.CreateInstance();
                InitializeComponent();
                b = ServiceHelper.GetService<IApp>();
                // The timer is created here but started only by OnInstanceCreated. The 1000 ms
                // interval makes DelayLoad run about one second after the instance is marked as
                // created.
                _TimerDelayLoad = new Timer();
                _TimerDelayLoad.Interval = 1000;
                _TimerDelayLoad.Tick += _TimerDelayLoad_Tick;
                // The event is subscribed through the type, so it is static and holds a reference
                // to this view until Dispose removes the handler.
                CtrlCommon.MouseMoveFlagChanged += OnMouseMoveFlagChanged;
            }
            catch (Exception ex)
            {
                // Any exception is logged by message and swallowed, so construction still
                // succeeds, but the steps after the failing one do not run.
                LogUtilities.LogMessage(ex.Message);
            }
        }

        #endregion


        /// <summary>
        /// 获取控件基类句柄
        /// </summary>
        /// <returns>控件基类句柄</returns>
        protected IntPtr GetControlBaseHandle()
        {
            // The result stays IntPtr.Zero unless a loader has been assigned.
            IntPtr intFormHandle = IntPtr.Zero;
            if (_viewLoader!=null)
            {
                // Reading Handle creates the loader's window handle if it does not exist yet.
                // Without a loader the result is 0.
                intFormHandle = _viewLoader.Handle;
            }
            return intFormHandle;
        }

        #region "------------------ 函数 ------------------"

        /// <summary>
        /// 鼠标移动标记事件
        /// </summary>
        /// <param name="flag"></param>
        public void OnMouseMoveFlagChanged(bool flag)
        {
            // Handler for the static CtrlCommon.MouseMoveFlagChanged event. It passes the flag on
            // to the overridable method so that subclasses can reach controls nested in other
            // ways.
            SetCtrlCommonFocuse(flag);
        }

        /// <summary>
        /// 设置Ctrl控件
        /// </summary>
        /// <param name="flag"></param>
        public virtual void SetCtrlCommonFocuse(bool flag)
        {
            // Visits direct children and the direct children of any Panel child. A CtrlCommon
            // nested deeper, for example inside a Panel inside a Panel, or inside another
            // container type, is not updated.
            foreach (Control ctl in Controls)
            {
                if (ctl is CtrlCommon)
                {
                    ((CtrlCommon)ctl).MouseMoveToFocusFlag = flag;
                }
                else if (ctl is Panel)
                {
                    foreach (Control ctl1 in (ctl as Panel).Controls)
                    {
                        if (ctl1 is CtrlCommon)
                        {
                            ((CtrlCommon)ctl1).MouseMoveToFocusFlag = flag;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike SetCtrlCommonFocuse, this and CancelRequestAll reach only CtrlCommon controls
        /// that are direct children of the view. Controls inside panels are skipped unless a
        /// subclass overrides the method.
        /// </summary>
        public virtual void RequestAll()
        {
            foreach (Control c in Controls)
            {
                if (c is CtrlCommon)
                {
                    (c as CtrlCommon).RequestAll();
                }
            }
        }

        /// <summary>
        /// Mirror of RequestAll, with the same direct-children-only scope.
        /// </summary>
        public virtual void CancelRequestAll()
        {
            foreach (Control c in Controls)
            {
                if (c is CtrlCommon)
                {
                    (c as CtrlCommon).CancelRequestAll();
                }
            }
        }


        /// <summary>
        /// 视图被加载时的回调
        /// </summary>
        public virtual void OnViewLoadIn(Hashtable parameters)
        {
            // Activating the children comes first, so they are already active when SetPageTitle
            // and the parameter push run.
            foreach (Control c in Controls)
            {
                if (c is CtrlCommon)
                {
                    (c as CtrlCommon).Active = true;
                }
            }
            // Title is set before the parameters are handed to the loader; the base SetPageTitle
            // is empty, so only overrides have an effect here.
            SetPageTitle();
            // Hands the page parameters to the loader. ViewLoader must already be set, because it
            // is dereferenced directly.
            ViewLoader.PushParamHashtable(parameters);
        }

        /// <summary>
        /// 视图被关闭时的回调
        /// </summary>
        public virtual void OnViewLoadOut()
        {
            // Only deactivates the direct CtrlCommon children; it does not touch the delay timer
            // or the instance flag.
            foreach (Control c in Controls)
            {
                if (c is CtrlCommon)
                {
                    (c as CtrlCommon).Active = false;
                }
            }
        }

        /// <summary>
        /// Instance被创建的回调
        /// </summary>
        public virtual void OnInstanceCreated()
        {
            // Marks the children before the timer starts, so their created flag is already set
            // when DelayLoad may run on the first tick.
            foreach (Control c in Controls)
            {
                if (c is CtrlCommon)
                {
                    (c as CtrlCommon).IsInstanceCreated = true;
                }
            }
            // Starting the timer here, together with the Stop in the tick handler, gives one
            // delayed load per transition of IsInstanceCreated to true.
            _TimerDelayLoad.Start();
        }

        /// <summary>
        /// Instance被销毁的回调
        /// </summary>
        public virtual void OnInstanceDeactive()
        {
            // Reverses OnInstanceCreated in the same order: the children first, then the timer.
            foreach (Control c in Controls)
            {
                if (c is CtrlCommon)
                {
                    (c as CtrlCommon).IsInstanceCreated = false;
                }
            }
            // Stopping here keeps a deactivated view from running DelayLoad if it is deactivated
            // within a second of being created.
            _TimerDelayLoad.Stop();
        }

        /// <summary>
        /// 延迟调用
        /// </summary>
        public virtual void DelayLoad()
        {
            // Runs on the UI thread from the WinForms timer tick. It forwards the call only to
            // direct CtrlCommon children.
            foreach (Control c in Controls)
            {
                if (c is CtrlCommon)
                {
                    (c as CtrlCommon).DelayLoad();
                }
            }
        }

        /// <summary>
        /// Tick handler of the one-shot delay timer.
        /// </summary>
        private void _TimerDelayLoad_Tick(object sender, EventArgs e)
        {
            // The timer is stopped before any work, so even a slow DelayLoad cannot be re-entered
            // by another tick; it runs at most once per start.
            _TimerDelayLoad.Stop();
            // The tick always stops the timer, but DelayLoad runs only if NeedDelayLoad is true at
            // the moment of the tick.
            if (NeedDelayLoad)
            {
                DelayLoad();
            }
        }

        /// <summary>
        /// 功能视图处理EMQ安全信息
        /// </summary>
        /// <param name="security">EMQ安全对象</param>
        /// <returns>true成功处理，false处理失败</returns>
        public virtual bool SecurityProcess(Security security)
        {
            // 功能
            if (security.Type == "功能")
            {
                // The URL is split at '?': element 0 is the target, which is checked for the
                // quoteloader suffix, and element 1 is the query, which is parsed into the page
                // parameters further down.
                string[] tempUrl = security.Url.Split('?');
                //功能中的直接得到功能号
                if (tempUrl[0].TrimEnd().EndsWith("quoteloader"))
                {
                    #region

                    // EmCode is compared in lower case, so "F5" and "f5" both map to the F5 key.
                    // F3, F4 and F5 also accept a two-digit form, while F8 accepts only "08".
                    if (security.EmCode.ToLower() == "05" || security.EmCode.ToLower() == "f5")
                    {
                        // Function-key codes are replayed through GlobeKeyDown, so they reach the
                        // focused child or OnViewKeyDown just as a real key press would, and its
                        // result becomes the return value.
                        return GlobeKeyDown(Keys.F5);
                    }
                    else if (security.EmCode.ToLower() == "04" || security.EmCode.ToLower() == "f4")
                    {
                        return GlobeKeyDown(Keys.F4);
                    }
                    else if (security.EmCode.ToLower() == "03" || security.EmCode.ToLower() == "f3")
                    {
                        return GlobeKeyDown(Keys.F3);
                    }
                    else if (security.EmCode.ToLower() == "08")
                    {
                        return GlobeKeyDown(Keys.F8);
                    }
                    else if (this is QuoteStockContainerView)
                    {
                        #region
                        // Only the stock container view handles the cycle codes. Each recognised
                        // code switches its QuoteStock to the kline chart with the matching cycle
                        // and returns true. Any other code falls through to the generic parameter
                        // page below.
                        switch (security.EmCode.ToLower())
                        {
                            case "min1":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint1);
                                return true;
                            case "min5":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint5);
                                return true;
                            case "min15":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint15);
                                return true;
                            case "min30":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint30);
                                return true;
                            case "min60":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint60);
                                return true;
                            case "day":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleDay);
                                return true;
                            case "week":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleWeek);
                                return true;
                            case "mon1":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMonth);
                                return true;
                            case "mon3":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleSeason);
                                return true;
                            case "year":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleYear);
                                return true;
                            #region 大智慧周期

                            // Numeric aliases for the cycles: "92" to "99" map, in order, to 5,
                            // 15, 30 and 60 minutes, day, week, month and year. Unlike the named
                            // codes, they have no 1-minute or season alias.
                            case "92":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint5);
                                return true;
                            case "93":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint15);
                                return true;
                            case "94":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint30);
                                return true;
                            case "95":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMint60);
                                return true;
                            case "96":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleDay);
                                return true;
                            case "97":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleWeek);
                                return true;
                            case "98":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleMonth);
                                return true;
                            case "99":
                                (this as QuoteStockContainerView).QuoteStock.CurrentControlBaseChangedStockId("kline", KLineCycle.CycleYear);
                                return true;
                            #endregion
                        }
                        #endregion
                    }

                    // Builds the page parameters from the query string. For
                    // "x/quoteloader?view=abc&code=5" with Code = 123, the table becomes {view:
                    // "abc", code: 123}.
                    Hashtable qloader = new Hashtable();
                    // Expects the URL to contain a query part after the '?', made of name=value
                    // pairs separated by '&'.
                    string[] qloaderParams = tempUrl[1].Split('&');

                    // Hashtable.Add throws ArgumentException when a name appears twice in the
                    // query, so each parameter name must be unique.
                    foreach (string param in qloaderParams)
                    {
                        // Each pair is split at '=', and both the name and the value are trimmed
                        // before they are stored.
                        string[] p = param.Split('=');
                        //如果查看代码和详情功能按键数字键盘中出现的功能号则发送当前股票代码信息
                        if (p[0].Trim() == "code" && Code != 0)
                        {
                            // When a current stock is set, a "code" parameter is replaced by Code,
                            // stored as an int. All other values, and "code" when Code is 0, stay
                            // as strings.
                            qloader.Add(p[0].Trim(), Code);
                        }
                        else
                        {
                            qloader.Add(p[0].Trim(), p[1].Trim());
                        }
                    }
                    // The second argument is true for this navigation, the same as for the other
                    // user-started jumps in this class; the back-history navigations in
                    // OnViewKeyDown pass false.
                    ViewLoader.GotoPage(qloader, true);
                    // A quoteloader command always counts as handled once navigation starts,
                    // whatever page it leads to.
                    return true;

                    #endregion
                }
                else if(security.EmCode.ToLower()=="09" || security.EmCode.ToLower() == "f9")
                {
                    // Outside quoteloader targets, only the F9 code is handled; every other
                    // function command falls through and returns false.
                    return GlobeKeyDown(Keys.F9);
                }
            }
            //股票
            else
            {
                #region
                
                // UserDefine carries the numeric stock code; when it is null or empty, the code
                // stays 0.
                int strCode = 0;
                if (!String.IsNullOrEmpty(security.UserDefine))
                {
                    strCode = Convert.ToInt32(security.UserDefine);
                }
               // Registers the stock's basic fields (its EmCode, type code and Chinese name) under
               // the numeric code before the market type is looked up from the data center.
               DllImportHelper.SetStockBasicField(strCode, security.EmCode, security.StrTypeCode, security.Chinese);
                // The market type comes from the data center for the parsed code and is used only
                // by the stock container branch.
                MarketType marketType = Dc.GetMarketType(strCode);
                // 股行情器
                if (this is QuoteStockContainerView)
                {
                    // Setting Market first lets SetMarketCode run for a market change before
                    // SetCode loads the new stock with a data request.
                    Market = marketType;
                    SetCode(strCode, true);
                    // Invalidates only the direct children, so each of them repaints for the new
                    // stock.
                    foreach (Control c in Controls)
                    {
                        c.Invalidate();
                    }
                    Focus();
                    SetPageTitle();
                }
                // 报价器
                else if (this is QuoteReportsView)
                {
                    // Reads the reporttype parameter that the loader holds for the current page; a
                    // missing or non-string value counts as not being a multi-stock list.
                    string strType = ViewLoader.Parameters["reporttype"] as string;
                    // Case-insensitive match: in a multi-stock list the stock is placed into the
                    // list in place, and any other report type opens the stock's trend page
                    // instead.
                    if (strType != null && strType.ToLower() == "multistocklist")
                    {
                        (this as QuoteReportsView).SetMultiStockCodeFromKeyBoard(Convert.ToInt32(security.UserDefine));
                    }
                    else
                    {
                        // Uses the raw UserDefine string in the URL, not the parsed strCode.
                        string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", security.UserDefine);
                        ViewLoader.GotoPage(url, true);
                    }
                    Focus();
                }
                else if (this is QuoteReportsView_V2)
                {
                    // Same rule as the QuoteReportsView branch: a multi-stock list keeps the user
                    // on the page, and any other report type opens the trend page.
                    string strType = ViewLoader.Parameters["reporttype"] as string;
                    if (strType != null && strType.ToLower() == "multistocklist")
                    {
                        (this as QuoteReportsView_V2).SetMultiStockCodeFromKeyBoard(Convert.ToInt32(security.UserDefine));
                    }
                    else
                    {
                        // Same trend-page URL as the other branches, built from the raw UserDefine
                        // text.
                        string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", security.UserDefine);
                        ViewLoader.GotoPage(url, true);
                    }
                    Focus();
                }
                // 主界面
                else if (this is QuoteMainView)
                {
                    // The main view follows the same multi-stock-list rule as the two report
                    // views.
                    string strType = ViewLoader.Parameters["reporttype"] as string;
                    if (strType != null && strType.ToLower() == "multistocklist")
                    {
                        (this as QuoteMainView).SetMultiStockCodeFromKeyBoard(Convert.ToInt32(security.UserDefine));
                    }
                    else
                    {
                        // Outside a multi-stock list, the main view also opens the trend page for
                        // the entered stock.
                        string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", security.UserDefine);
                        ViewLoader.GotoPage(url, true);
                    }
                    Focus();
                }
                //其他
                else
                {
                    // Any other view type always opens the trend page, without checking reporttype
                    // and without taking focus.
                    string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", security.UserDefine);
                    ViewLoader.GotoPage(url, true);
                }

                // Every stock entry counts as handled once it reaches this point, whatever the
                // view type.
                return true;

                #endregion
            }
            // Reached only by function commands that match none of the cases above.
            return false;
        }

        /// <summary>
        /// 设置当前股票代码，子类可以重载该函数
        /// </summary>
        protected virtual void SetCode(int code, bool isRequest)
        {
            // Base behaviour only stores the code; overrides in subclasses decide what isRequest
            // triggers. Code is the value that the F1, F2, F9 and F10 keys and the quoteloader
            // "code" parameter use.
            Code = code;
        }

        /// <summary>
        /// 设置当前市场类型，子类可以重载
        /// </summary>
        /// <param name="marketCode"></param>
        protected virtual void SetMarketCode(MarketType marketCode, MarketType oldMarketType, bool isDiffer)
        {

        }

        /// <summary>
        /// 设置页面标题
        /// </summary>
        protected virtual void SetPageTitle()
        {
           
        }

        /// <summary>
        /// 全局键盘按下的调用
        /// </summary>
        public virtual bool GlobeKeyDown(Keys e)
        {
            // Becomes true only when a focused child that is not a CtrlCommon has been sent the
            // key, which suppresses the fallback to the first child.
            bool isHaveFocus = false;
            //首先查看当前有没有Focus的Ctrl，有得话就转交给这个Ctrl处理
            foreach (Control ctrl in Controls)
            {
                // Control.Focused is true only for the control that holds input focus itself, so a
                // child whose own sub-control has focus does not match and the key goes to the
                // fallback instead.
                if (ctrl.Focused)
                {
                    if (ctrl is CtrlCommon)
                    {
                        // A focused CtrlCommon decides the result: if it reports the key as
                        // handled, this returns true; otherwise the view-level handling in
                        // OnViewKeyDown runs.
                        if ((ctrl as CtrlCommon).GlobeKeyDown(new KeyEventArgs(e)))
                        {
                            return true;
                        }
                        else
                        {
                            return OnViewKeyDown(new KeyEventArgs(e));
                        }
                    }
                    else
                    {
                        // Other focused children receive the key as a message sent to their window
                        // handle; the loop then goes on, and the method finally returns false.
                        CastleServiceHelper.SendMessage(ctrl.Handle, 0x100, Convert.ToInt32(e), 0);
                        isHaveFocus = true;
                    }
                }
            }

            // With no focused child, the first control in the Controls collection gets the key; a
            // view with no children returns false.
            if (!isHaveFocus && Controls.Count > 0)
            {
                if (Controls[0] is CtrlCommon)
                {
                    if ((Controls[0] as CtrlCommon).GlobeKeyDown(new KeyEventArgs(e)))
                    {
                        return true;
                    }
                    else
                    {
                        return OnViewKeyDown(new KeyEventArgs(e));
                    }
                }
                else
                {
                    // A first child that is not a CtrlCommon receives the key as a message, and
                    // the method still returns false.
                    CastleServiceHelper.SendMessage(Controls[0].Handle, 0x100, Convert.ToInt32(e), 0); 
                }
            }
            return false;
        }

        /// <summary>
        /// 全局键盘弹起的调用
        /// </summary>
        public virtual bool GlobeKeyUp(Keys e)
        {
            // Same routing as GlobeKeyDown, but the view-level fallback is OnViewKeyUp, which
            // returns false in this base class.
            bool isHaveFocus = false;
            //首先查看当前有没有Focus的Ctrl，有得话就转交给这个Ctrl处理
            foreach (Control ctrl in Controls)
            {
                if (ctrl.Focused)
                {
                    if (ctrl is CtrlCommon)
                    {
                        if ((ctrl as CtrlCommon).GlobeKeyUp(new KeyEventArgs(e)))
                        {
                            return true;
                        }
                        else
                        {
                            return OnViewKeyUp(new KeyEventArgs(e));
                        }
                    }
                    else
                    {
                        // A focused non-CtrlCommon child receives the key-up message, and the loop
                        // continues.
                        CastleServiceHelper.SendMessage(ctrl.Handle, 0x101, Convert.ToInt32(e), 0); 
                        isHaveFocus = true;
                    }
                }
            }

            // Unlike GlobeKeyDown, the fallback here applies only when the first child is a
            // CtrlCommon; a first child of another type gets no key-up message.
            if (!isHaveFocus && Controls.Count > 0 && Controls[0] is CtrlCommon)
            {
                if ((Controls[0] as CtrlCommon).GlobeKeyUp(new KeyEventArgs(e)))
                {
                    return true;
                }
                else
                {
                    return OnViewKeyUp(new KeyEventArgs(e));
                }
            }
            return false;
        }

        /// <summary>
        /// 全局按键事件
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected virtual bool OnViewKeyDown(KeyEventArgs e)
        {
            // View-level shortcuts work only while the shell's selected module is a
            // QuoteViewLoader; otherwise every key returns false.
            if (b.SelectedModule is QuoteViewLoader)
            {
                // T键按下 and ctrl  选股器
                if (ModifierKeys == Keys.Control && e.KeyCode == Keys.T)
                {
                    // Ctrl is read from the live ModifierKeys state rather than from e, so it must
                    // be held down when this runs. The page opens through the shell service b.
                    b.OpenPage("条件选股", "EM://SckStockFilterManager?modType=stock", false);
                    return true;
                }

                int emcode = 0;
                // The current code is shared by the F1, F2, F9 and F10 branches, which all act
                // only when it is non-zero. With no current code those keys fall through and
                // return false.
                emcode = Code;


                // The switch is on KeyData, which includes the modifier keys, so Shift+F1 or
                // Ctrl+F10 match no case and return false.
                switch (e.KeyData)
                {
                    #region F1-F10各种全局按键事件
                    // F5 and F8 are recognised but do nothing at the view level, so they return
                    // false and subclasses can handle them in an override.
                    case Keys.F5:
                        break;
                    case Keys.F8:
                        break;

                    // F1 and F2 open the fenshi and fenjia pages of the current stock's quote
                    // view.
                    case Keys.F1:
                        if (emcode != 0)
                        {
                            string url = string.Format("EM://quoteloader?view=quotestockview&type=fenshi&code={0}", emcode);
                            ViewLoader.GotoPage(url, true);
                            return true;
                        }
                        break;
                    case Keys.F2:
                        if (emcode != 0)
                        {
                            string url = string.Format("EM://quoteloader?view=quotestockview&type=fenjia&code={0}", emcode);
                            ViewLoader.GotoPage(url, true);
                            return true;
                        }
                        break;
                    case Keys.F3:
                        // F3 and F4 look up a fixed code key in DetailData.EmCodeToUnicode and
                        // open its trend page. If the map is null or lacks the key, the key is not
                        // handled.
                        if (DetailData.EmCodeToUnicode != null && DetailData.EmCodeToUnicode.ContainsKey("000001.SH"))
                        {
                            int shangZhengCode = DetailData.EmCodeToUnicode["000001.SH"];
                            string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", shangZhengCode);
                            ViewLoader.GotoPage(url, true);
                            return true;
                        }
                        break;
                    case Keys.F4:
                        if (DetailData.EmCodeToUnicode != null && DetailData.EmCodeToUnicode.ContainsKey("399001.SZ"))
                        {
                            int shenZHengCode = DetailData.EmCodeToUnicode["399001.SZ"];
                            string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", shenZHengCode);
                            ViewLoader.GotoPage(url, true);
                            return true;
                        }
                        break;
                    
                    case Keys.F6:
                        // F6 always navigates to a fixed main-view URL, whatever the current
                        // stock.
                        ViewLoader.GotoPage("EM://quoteloader?view=quotemainview&container=qm_custholdstock&blockid=0.U&reporttype=marketQuotation", true);
                        return true;
                    case Keys.F7:
                        // F7 opens the news comment page only when the lazy connection exists and
                        // has server push enabled, and otherwise returns false at once.
                        if (Dc.ConnectionManager.LazyConnect !=null && Dc.ConnectionManager.LazyConnect.EnableServerPushData)
                        {
                            ViewLoader.GotoPage(QuoteViewConstant.NewsComment, true);
                            return true;
                        }
                        return false;
                        #endregion
                    case Keys.Escape:
                        //增加关闭页面
                        if (ViewLoader.App.MainForm.OwnedForms.Length > 0)
                        {
                            foreach (Form f in ViewLoader.App.MainForm.OwnedForms)
                            {
                                if (f is OwFormShell)
                                {
                                    if (f.Visible)
                                    {
                                        f.Close();
                                        return true;
                                    }
                                }
                            }
                        }
                        // With no such form open, Escape returns to the view popped from the
                        // loader's view stack. The false flag keeps this navigation from being
                        // recorded again.
                        Hashtable cachede = ViewLoader.PopViewHashtable();
                        if (cachede != null)
                        {
                            // 快速键的时候不加
                            ViewLoader.GotoPage(cachede, false);
                            return true;
                        }
                        break;
                    case Keys.Back:
                        // Backspace uses the URL stack rather than the view stack; on an empty
                        // stack it returns false.
                        Hashtable vh = ViewLoader.PopUrlHashtable();
                        if (vh != null)
                        {
                            // 快速键的时候不加
                            ViewLoader.GotoPage(vh, false);
                            return true;
                        }
                        break;
                    case Keys.F9:
                        // F9Uitlity.GetPath returns both the target URL and, through the out
                        // parameter, the page title. An empty URL leaves the key unhandled.
                        string title = string.Empty;

                        string url9;
                        if (emcode != 0)
                        {
                            url9 = F9Uitlity.GetPath(emcode, out title);
                            if (!string.IsNullOrEmpty(url9))
                            {
                                // The F9 page opens through the shell service b, not through
                                // ViewLoader, in the same way as the Ctrl+T page.
                                b.OpenPage(title, url9, false);
                                return true;
                            }
                        }
                        break;

                    case Keys.F10:
                        if (emcode != 0)
                        {
                            // F10 opens the f10 page of the current stock's quote view.
                            string urlF10 = string.Format("EM://quoteloader?view=quotestockview&type=f10&code={0}", emcode);
                            ViewLoader.GotoPage(urlF10, true);
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// 全局按键事件
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        protected virtual bool OnViewKeyUp(KeyEventArgs e)
        {
            // The base class handles no key-up at the view level; GlobeKeyUp returns this false
            // unless a subclass overrides it.
            return false;
        }

        /// <summary>
        /// 获取当前的焦点
        /// </summary>
        public Control GetRootActiveControl(Control baseCtrl)
        {
            // Follows the ActiveControl chain down through nested ContainerControls and returns
            // the deepest control in it. For a form whose active control is a UserControl with an
            // active TextBox, the result is the TextBox.
            if (baseCtrl is ContainerControl)
            {
                if ((baseCtrl as ContainerControl).ActiveControl != null)
                {
                   return GetRootActiveControl((baseCtrl as ContainerControl).ActiveControl);
                }
                // A container with no active control is itself the end of the chain.
                return baseCtrl;
            }
            // A control that is not a ContainerControl is returned as given.
            return baseCtrl;
        }

        protected string PrintParameters()
        {
            // Formats each loader parameter as "[key: value]" followed by two spaces. For example,
            // {view: abc} gives "[view: abc]  ". The order follows Hashtable enumeration, which is
            // not sorted.
            StringBuilder sb = new StringBuilder();
            foreach (DictionaryEntry de in ViewLoader.Parameters)
            {
                sb.AppendFormat("[{0}: {1}]  ", de.Key, de.Value);
            }
            return sb.ToString();
        }

        #endregion

        /// <summary>
        /// Tears down the timer and the static event subscription before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_TimerDelayLoad.Enabled)
            {
                _TimerDelayLoad.Stop();
            }
            // The handler is removed before the timer is disposed, so no tick can reach this view
            // during teardown.
            _TimerDelayLoad.Tick -= _TimerDelayLoad_Tick;
            _TimerDelayLoad.Dispose();
            // Removing the handler from the static event drops the reference that would otherwise
            // keep this view reachable after it is closed.
            CtrlCommon.MouseMoveFlagChanged -= OnMouseMoveFlagChanged;
            // Clearing the references to the shared managers leaves the instances themselves
            // untouched; only this view lets go of them.
            Dc = null;
            Cm = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: it creates the components container and sets font-based auto scaling.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Text = "QuoteBaseView";
        }
    }
}
