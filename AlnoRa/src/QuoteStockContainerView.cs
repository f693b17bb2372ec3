/*
 * Shows one stock in a CtrlQuoteStock and moves it through a list of stocks. Load in reads "code"
 * (with "emcode", "name", "typecode") or else "defaultcode"; when "securitycode" is present it
 * first asks the security service and continues in the receive handler, otherwise it goes straight
 * to LoadInAfterGetCode. SetCode records the code in the loader's parameters and rebuilds the
 * loader's CurrentBlockStocks and CurrentStockIndex, which GotoNext steps through on arrow keys,
 * Page Up/Down, the mouse wheel or the control's NextStockEvent. Data requests go out through
 * RequestAll on key-up, or 100 ms after the last wheel notch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.Base;
using DraviNix;
using DalsaVexDataCore;
using SolveZa.Controls;
using LorreNor;

namespace AlnoRa
{
    public class QuoteStockContainerView : QuoteBaseView
    {
        #region 更新CtrlQuoteStock的IsInstanceCreated时的安全调用

        /// <summary>
        /// Same signature as LoadInAfterGetCode; the receive handler invokes it directly, so it
        /// runs on whichever thread raised the receive event.
        /// </summary>
        private delegate void SafeLoadInAfterGetCode(int code, Hashtable parameters);

        #endregion

        #region Control Members

        private System.ComponentModel.IContainer components;

        #endregion
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #region var members

        private CtrlQuoteStock _quoteStock;
        public CtrlQuoteStock QuoteStock
        {
            get { return _quoteStock; }
        }

        /// <summary>
        /// True while a navigation key is held: set on key down, cleared on key up, and checked by
        /// the wheel timer so it does not request in between.
        /// </summary>
        private bool _isPageDownUp;
        private bool _isMouseWheel;
        List<int> _currentCodeList;
        int _currentCodeListIndex;
        /// <summary>
        /// One-shot debounce for wheel scrolling; restarted on every notch and stopped in its own
        /// tick.
        /// </summary>
        System.Windows.Forms.Timer MouseWheelActiveTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Time of the last key-up or wheel notch.
        /// </summary>
        DateTime dt = new DateTime();
        /// <summary>
        /// Taken from the service helper in the constructor; SetPageTitle checks it for null, but
        /// the F9 branch calls it without a check.
        /// </summary>
        private CyriTo.IApp AppControlBase;
        /// <summary>
        /// Parameters held while the security lookup is pending, so the receive handler can finish
        /// the load with them.
        /// </summary>
        private Hashtable _currentParameters;
        /// <summary>
        /// Filled with the code's block and position by Dc.GetStockInBlock when the code is not in
        /// the loader's current block list.
        /// </summary>
        private List<int> _currentList;
        private int _currentIndex;
        /// <summary>
        /// Set false at the start of OnViewLoadIn and back to true only at the end of a
        /// LoadInAfterGetCode that passes its market check.
        /// </summary>
        private bool _isUpdateParameter = true;// 是否可以更新 hashtable 表里面的内容

        #endregion

        public QuoteStockContainerView()
        {
            AppControlBase = CyriTo.ServiceHelper.GetService<CyriTo.IApp>();
            InitializeComponent();

            _quoteStock = new CtrlQuoteStock();
            _quoteStock.Dock = DockStyle.Fill;
            Controls.Add(_quoteStock);

            MouseWheelActiveTimer.Interval = 100;
            MouseWheelActiveTimer.Tick += new EventHandler(MouseWheelActiveTime_Tick);

            _quoteStock.UpdateParams += OnUpdateParams;
            _quoteStock.NextStockEvent += OnGotoNext;
            _quoteStock.OnSetPageTitle += (_quoteStock_OnSetPageTitle);
        }

        void _quoteStock_OnSetPageTitle(string title)
        {
            SetPageTitle();
        }

        private void OnUpdateParams(Hashtable ht, bool flag)
        {
            ViewLoader.UpdateParameters(ht, flag);
        }

        public override void OnViewLoadIn(Hashtable parameters)
        {
            // Subscribed on every load in and removed in OnViewLoadOut; removal with a new
            // delegate works because delegates for the same method and target compare equal.
            ClientCallBack.GetInstance().SecuAsstService.SearchSecuInfoReceive += new SearchSecuInfoFromSecuCodeEventHandle(SecuAsstService_SearchSecuInfoReceive);

            // Both flags stay off during load, so the SetCode inside LoadInAfterGetCode does not
            // write "code" back into the loader's parameters.
            _isUpdateParameter = false;
            _quoteStock.IsUpdateUrl = false;

            if (parameters.ContainsKey("type"))
            {
                // Later copied to CurrentStockCtrlId in LoadInAfterGetCode.
                _quoteStock.UrlDefaultStockId = Convert.ToString(parameters["type"]);  
            }

            int code = 0;  
            string emCode = string.Empty;
            string chinese = string.Empty;
            string typeCode = string.Empty;  

            // "code" wins over "defaultcode"; the name, emcode and typecode keys are read only
            // alongside "code". Convert.ToInt32 throws FormatException on a non-numeric string.
            if (parameters.ContainsKey("code"))
            {
                code = Convert.ToInt32(parameters["code"]);

                if (parameters.ContainsKey("emcode"))
                {
                    emCode = Convert.ToString(parameters["emcode"]);
                }
                if (parameters.ContainsKey("name"))
                {
                    chinese = Convert.ToString(parameters["name"]);
                }
                if (parameters.ContainsKey("typecode"))
                {
                    typeCode = Convert.ToString(parameters["typecode"]);
                }
            }
            else if (parameters.ContainsKey("defaultcode"))
            {
                code = Convert.ToInt32(parameters["defaultcode"]);
            }
            // The asynchronous path: code stays as read here and is not used; the handler takes
            // the code from the reply's UserDefine and uses the stored parameters. A
            // "securitycode" value also replaces any "emcode".
            if (parameters.ContainsKey("securitycode"))
            {
                emCode = Convert.ToString(parameters["securitycode"]);
                _currentParameters = parameters;
                ClientCallBack.GetInstance().SecuAsstService.SearchOneSecuInfo(emCode);
            }
            else
            {
                // Direct path: the basic fields are set from the parameters before the view loads,
                // with 0 as the code when neither code key is present.
                DllImportHelper.SetStockBasicField(code, emCode, typeCode, chinese);
                LoadInAfterGetCode(code, parameters);
            }
        }

        private void SecuAsstService_SearchSecuInfoReceive(SearchSecuInfoFromSecuCodeEventArgs args)
        {
            // A reply is applied only with a SecurityInfo, a created handle and the loader's
            // IsInstanceCreated flag set; otherwise it is dropped.
            if (args.SecurityInfo != null)
            {
                if (this.IsHandleCreated && IsInstanceCreated)
                {
                    try
                    {
                        // UserDefine is converted as the integer code; a conversion error lands in
                        // the catch below and is only logged.
                        DllImportHelper.SetStockBasicField(Convert.ToInt32(args.SecurityInfo.UserDefine), args.SecurityInfo.EmCode, args.SecurityInfo.StrTypeCode, args.SecurityInfo.Chinese);
                        SafeLoadInAfterGetCode iSafeD = new SafeLoadInAfterGetCode(LoadInAfterGetCode);
                        iSafeD(Convert.ToInt32(args.SecurityInfo.UserDefine), _currentParameters);
                    }
                    catch (System.Exception ee)
                    {
                        LogUtilities.LogMessage(ee.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 获取股票的代码之后才进行数据的初始化工作
        /// </summary>
        /// <param name="code"></param>
        /// <param name="parameters"></param>
        private void LoadInAfterGetCode(int code, Hashtable parameters)
        {
            // With null parameters nothing is loaded and the update flags stay off.
            if (parameters == null)
            {
                return;
            }

            // Codes whose market is EmMarketNeeq or the default value are not shown: no code is
            // set, nothing is pushed and both update flags remain false.
            _MarketType = Dc.GetMarketType(code);
            if (_MarketType != MarketType.EmMarketNeeq && _MarketType != default(MarketType))
            {
                _quoteStock.CtrlMarketType = Market;
                _quoteStock.CurrentStockCtrlId = _quoteStock.UrlDefaultStockId;
                // Called with isRequest false, and with _isUpdateParameter still false, so only
                // the control and the block list change here.
                SetCode(code, false);

                if (parameters.ContainsKey("cycle"))
                {
                    int cycle = Convert.ToInt32(parameters["cycle"]);
                    _quoteStock.SetCycle(cycle);
                }
                if (parameters.ContainsKey("trenddaycount"))
                {
                    int trendDay = Convert.ToInt32(parameters["trenddaycount"]);
                    // Day counts below 1 are ignored.
                    if (trendDay >= 1)
                    {
                        _quoteStock.SetTrendDayCount(trendDay);
                    }
                }

                SetPageTitle();

                // Records the incoming parameters in the loader's stack; the loader skips the push
                // when they match its current top.
                ViewLoader.PushParamHashtable(parameters);

                // Base load in runs only after the market, code, cycle and day count are in place.
                base.OnViewLoadIn(parameters);

                _isUpdateParameter = true;
                _quoteStock.IsUpdateUrl = true;
                if (_quoteStock.CanFocus)
                {
                    _quoteStock.Focus();
                }

                // Marked created before the full redraw so the control draws with the new code.
                _quoteStock.IsInstanceCreated = true;
                _quoteStock.InvalidateAll();
            }
        }
        
        public override void OnViewLoadOut()
        {
            // Detaches the lookup handler so a late reply cannot reload a view that is no longer
            // shown.
            ClientCallBack.GetInstance().SecuAsstService.SearchSecuInfoReceive -=
                new SearchSecuInfoFromSecuCodeEventHandle(SecuAsstService_SearchSecuInfoReceive);
            // Kline states are saved on every load out.
            KlineStateIO.WriteDataXML(Dc.KlineStates);
            base.OnViewLoadOut();
        }

        protected override void SetMarketCode(MarketType marketCode, MarketType oldMarketType, bool isDiffer)
        {
            _quoteStock.CtrlMarketType = marketCode;
        }

        /// <summary>
        /// Order matters: the loader's "code" is updated with a stack push (only when allowed),
        /// then the control, then the block list. A session value of '|'-separated codes replaces
        /// CurrentBlockStocks; entries that are not integers are skipped, so "12|x|34" gives [12,
        /// 34]. An empty or missing value leaves the current list in place.
        /// </summary>
        protected override void SetCode(int code, bool isRequest)
        {
            Hashtable hash = new Hashtable();
            hash["code"] = code;
            if (_isUpdateParameter)
            {
                ViewLoader.UpdateParameters(hash, true);
            }
            _quoteStock.SetCode(code, isRequest);
            Code = code;

            string sessionCustomerCodes = AppSession.GetSession("IndexPageCustomerCodes");
            List<int> codes = new List<int>();
            if (!string.IsNullOrEmpty(sessionCustomerCodes))
            {
                string[] strCustBlockCodes = sessionCustomerCodes.Split(new Char[] { '|' });
                if (strCustBlockCodes != null)
                {
                    for (int i = 0; i < strCustBlockCodes.Length; i++)
                    {
                        int tempCode = 0;
                        if (int.TryParse(strCustBlockCodes[i], out tempCode))
                        {
                            codes.Add(tempCode);
                        }
                    }
                }
            }
            if (codes.Count > 0)
            {
                ViewLoader.CurrentBlockStocks = codes;
            }

            //很有可能不是因为从指数页面的自选股跳转过来，而是从申银万国行业指数领涨前10名的指数列表跳转过来。

            int currentStockIndex = ViewLoader.CurrentBlockStocks.IndexOf(code);
            // When the code is in the list only the index moves; otherwise the list and index come
            // from the code's own block.
            if (currentStockIndex >= 0)
            {
                ViewLoader.CurrentStockIndex = currentStockIndex;
            }
            else
            {
                Dc.GetStockInBlock(code, ref _currentList, ref _currentIndex);
                ViewLoader.CurrentBlockStocks = _currentList;
                ViewLoader.CurrentStockIndex = _currentIndex;
            }

            // The session list is consumed by this call, so only the first SetCode after it is set
            // uses it.
            AppSession.RemoveSession("IndexPageCustomerCodes");
        }

        #region SetPageTitle
        protected override void SetPageTitle()
        {
            string title = _quoteStock.GetTitle();
            if (AppControlBase != null)
            {
                AppControlBase.SetPageTitle(GetControlBaseHandle(), title);
            }
        }
        #endregion

        #region 快捷键

        /// <summary>
        /// Forward is Right or PageDown (Keys.Next), back is Left or PageUp, both without a
        /// request; the request follows on key up. KeyData includes modifiers, so Shift+Right does
        /// not match and goes to the base.
        /// </summary>
        protected override bool OnViewKeyDown(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Right:
                case Keys.Next:
                    _isPageDownUp = true;
                    GotoNext(false, true);
                    return true;
                case Keys.Left:
                case Keys.Prior:
                    _isPageDownUp = true;
                    GotoNext(false, false);
                    return true;
                case Keys.F9:
                    string url = string.Empty;
                    // The page opens only when GetPath returns a non-empty guid; the key counts as
                    // handled either way.
                    string guid = F9Uitlity.GetPath(Code, out url);
                    if (!string.IsNullOrEmpty(guid))
                        AppControlBase.OpenPage(url, guid, false);
                    return true;
                default:
                    {
                        return base.OnViewKeyDown(e);
                    }
            }

        }

        protected override bool OnViewKeyUp(KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                // Releasing PageUp/PageDown or the left/right arrow keys triggers the request.
                case Keys.Right:
                case Keys.Left:
                case Keys.Prior:
                case Keys.Next:
                    // Clearing the flag lets later wheel timer ticks request again.
                    _isPageDownUp = false;
                    dt = System.DateTime.Now;
                    RequestAll();
                    return true;
                default:
                    {
                        return base.OnViewKeyUp(e);
                    }
            }
        }

        /// <summary>
        /// The quote control gets the key first; the view's own shortcuts apply only when it
        /// declines.
        /// </summary>
        public override bool GlobeKeyDown(Keys e)
        {
            if (_quoteStock.GlobeKeyDown(new KeyEventArgs(e)))
            {
                return true;
            }
            return OnViewKeyDown(new KeyEventArgs(e));
        }
        #endregion

        #region 鼠标滚轮

        /// <summary>
        /// A negative delta (scrolling down) moves forward, a positive one back, and zero does not
        /// move. Stop then Start resets the 100 ms countdown, so several notches within 100 ms end
        /// in one RequestAll after the last.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            MouseWheelActiveTimer.Stop();
            if (e.Delta < 0)
            {
                GotoNext(false, true);
            }
            else if (e.Delta > 0)
            {
                GotoNext(false, false);
            }
            dt = System.DateTime.Now;
            MouseWheelActiveTimer.Start();
        }
        /// <summary>
        /// 主动发送请求，防止丢包
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MouseWheelActiveTime_Tick(object sender, EventArgs e)
        {
            // Stopped first so the timer fires once per burst; while a navigation key is held the
            // request is left to its key up.
            MouseWheelActiveTimer.Stop();
            TimeSpan sp = System.DateTime.Now - dt;
            if (!_isPageDownUp)
            {
                RequestAll();
            }
        }

        #endregion

        /// <summary>
        /// Handler for the control's NextStockEvent, keeping its isRequest choice.
        /// </summary>
        private void OnGotoNext(bool isRequest, bool isNext)
        {
            GotoNext(isRequest, isNext);
        }

        /// <summary>
        /// Does nothing with no block list. The index wraps both ways: with 5 stocks, forward from
        /// 4 gives (4+1)%5 = 0 and back from 0 gives -1, then 4.
        /// </summary>
        private void GotoNext(bool isRequest, bool isNext)
        {
            if (ViewLoader.CurrentBlockStocks == null || ViewLoader.CurrentBlockStocks.Count == 0)
            {
              return;
            }
            if (isNext)
            {
                ViewLoader.CurrentStockIndex = (ViewLoader.CurrentStockIndex + 1) % ViewLoader.CurrentBlockStocks.Count;
            }
            else
            {
                ViewLoader.CurrentStockIndex--;
                if (ViewLoader.CurrentStockIndex < 0)
                {
                    ViewLoader.CurrentStockIndex = ViewLoader.CurrentBlockStocks.Count - 1;
                }
            }
            int code = ViewLoader.CurrentBlockStocks[ViewLoader.CurrentStockIndex];
            // A code of 0 stops here after the index has moved, so the next step goes past that
            // entry.
            if (code == 0)
            {
                return;
            }
            Market = Dc.GetMarketType(code);
            SetCode(code, isRequest);
        }

    }
}
