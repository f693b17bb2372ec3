/*
 * Hosts one quote view at a time, chosen by the "view" entry of a parameter table, and keeps a
 * stack of such tables for going back. LoadIn reads "view"; QuoteViewChange builds the view on
 * first use, caches it by id, swaps it into Controls, unloads the old one, loads the new one with
 * the parameters and starts a 300 ms one-shot DelayLoad timer. Views write their state back
 * through UpdateParameters and PushParamHashtable, and PopViewHashtable and PopUrlHashtable walk
 * the stack back. Keys, security callbacks, menu loads and market-initialisation events go to the
 * current view, and CurrentBlockStocks with CurrentStockIndex hold the list that stock views step
 * through.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using CyriTo;
using DalsaVexDataCore;
using DraviNix;
using LanraVel;
using LorreNor;
using SolveZa;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.F10;
using SolveZa.Controls;
using EmQTCP;
using System.Collections.Generic;

namespace AlnoRa
{
 public class QuoteViewLoader : ControlBase
 {
  #region 更新CtrlDrawEvoke的IsInstanceCreated时的安全调用

  public delegate void SafeInvalidate();

  /// <summary>
  /// Used with Invoke to run the current view's CancelRequestAll and RequestAll on the UI thread.
  /// </summary>
  private delegate void delegateRequestAll();

  #endregion

  #region Var Members

  private string _CurrentViewId = string.Empty;
  /// <summary>
  /// Views cached by id; a view switched away from stays here and is disposed only in Dispose.
  /// </summary>
  private Dictionary<string, QuoteBaseView> _Views;

  #endregion

  public System.Collections.Generic.List<int> CurrentBlockStocks
  {
   get { return _currentBlockStocks; }
   set { _currentBlockStocks = value; }
  }

  public int CurrentStockIndex
  {
   get { return _currentStockIndex; }
   set { _currentStockIndex = value; }
  }

  #region 创建Controls

  #region IKlineApp接口定义的事件以及方法实现

  #region ctor

  private Timer _TimerDelayLoad;
  private Stack<Hashtable> _ParamsStack;

  private System.Collections.Generic.List<int> _currentBlockStocks;
  private int _currentStockIndex;
  private Guid _guid;
  /// <summary>
  /// Guards LoadIn: while it is 1 or more, LoadIn does nothing; LoadOut lowers it and never below
  /// 0.
  /// </summary>
  private int _loadInCount;

  public QuoteViewLoader()
  {
   _loadInCount = 0;
   _guid = Guid.NewGuid();
   InitializeComponent();

   this.BackColor = Color.Black;
   _Views = new Dictionary<string, QuoteBaseView>();
   LoadIn += new EventHandler(QuoteViewLoader_LoadIn);
   LoadOut += new EventHandler(QuoteViewLoader_LoadOut);
   _TimerDelayLoad = new Timer();
   _TimerDelayLoad.Interval = 300;
   _TimerDelayLoad.Tick += new EventHandler(_TimerDelayLoad_Tick);
   _TimerDelayLoad.Enabled = false;

   _ParamsStack = new Stack<Hashtable>();

   // Seeds the stack with the default page table: view quotemainview, container qm_defaultview.
   BuildQuoteDefaultPageUrl();

   CurrentBlockStocks = new List<int>();

   // Focusing on becoming visible lets key events reach OnKeyDown and OnKeyUp.
   VisibleChanged += QuoteViewLoader_VisibleChanged;
  }

  void QuoteViewLoader_VisibleChanged(object sender, EventArgs e)
  {
   if (Visible)
   {
    Focus();
   }
  }

  /// <summary>
  /// For an id equal to the current one the swap is skipped, but the view is still focused,
  /// reloaded and the timer restarted. An unknown id leaves the current view loaded; with no
  /// current view the lookups below throw KeyNotFoundException, which QuoteViewLoader_LoadIn
  /// catches and logs.
  /// </summary>
  private void QuoteViewChange(string newViewId, string oldViewId)
  {
   if (newViewId != oldViewId)
   {
    QuoteBaseView viewControl;
    if (_Views.ContainsKey(newViewId))
    {
     viewControl = _Views[newViewId];
    }
    else
    {
     switch (newViewId)
     {
      case "quotestockview":
       viewControl = new QuoteStockContainerView();
       break;
      case "quotemainview":
       viewControl = new QuoteMainView();
       break;
      case "quotereportformview_v2":
       viewControl = new QuoteReportsView_V2();
       break;
      case "quotereportformview":
       viewControl = new QuoteReportsView();
       break;
      case "newslistview":
       viewControl = new QuoteNewsListView();
       break;
      case "news24view":
       viewControl = new QuoteNewsView();
       break;
      case "quotereportzhview":
       viewControl = new QuoteReportZHView();
       break;
      case "quotecustholdstockmonitorview":
       viewControl = new QuoteCustHoldStockMonitorView();
       break;
      case "quotecustholdstockmonitorview2":
       viewControl = new QuoteCustHoldStockMonitorView2();
       break;
      default:
       viewControl = null;
       break;
     }

     if (viewControl != null)
     {
      viewControl.ViewLoader = this;
      viewControl.NeedDelayLoad = true;
      _Views.Add(newViewId, viewControl);
     }
    }

    if (viewControl != null)
    {
     // The offset of 2 and the size minus 2 must match OnSizeChanged, or the view jumps on the
     // next resize. They are set after the add, which gives the view this loader's font and so
     // scales it with that font (AutoScaleMode.Font). A view shown again was shrunk when it lost
     // that font; the add lays its content out at the shrunk size and scales only the view back,
     // so its content is laid out again here.
     Controls.Add(viewControl);
     viewControl.Location = new Point(0, 2);
     viewControl.Width = this.Width - 2;
     viewControl.Height = this.Height - 2;
     viewControl.PerformLayout();
     //再切换当前View的时候取消上一个View

     if (!string.IsNullOrEmpty(oldViewId))
     {
      // The old view is flagged not created before its load out and removed from Controls, but
      // stays in the cache for reuse.
      _Views[oldViewId].IsInstanceCreated = false;
      _Views[oldViewId].OnViewLoadOut();
      Controls.Remove(_Views[oldViewId]);
     }

     _CurrentViewId = newViewId;
    }

   }

   _Views[_CurrentViewId].Focus();

   // Load in runs before IsInstanceCreated is set, so handlers that check the flag ignore events
   // raised during the load.
   _Views[_CurrentViewId].OnViewLoadIn(Parameters);
   _Views[_CurrentViewId].IsInstanceCreated = true;
   _TimerDelayLoad.Start();
  }

  /// <summary>
  /// Subscribes to market initialisation, then switches to the "view" parameter; a table without
  /// "view" keeps the current view unloaded.
  /// </summary>
  private void QuoteViewLoader_LoadIn(object sender, EventArgs e)
  {
   if (_loadInCount < 1)
   {
    DataCenterCore dc = DataCenterCore.CreateInstance();
    if (dc != null)
    {
     dc.InitMarkets += new EventHandler(dc_InitMarkets);
    }

    _loadInCount++;
    DateTime currentTime = DateTime.Now;
    try
    {
     if (Parameters.ContainsKey("view"))
     {
      string newViewId = Convert.ToString(Parameters["view"]);
      QuoteViewChange(newViewId, _CurrentViewId);
     }
    }
    catch (Exception ex)
    {
     LogUtilities.LogMessage(string.Format("QuoteViewLoader Error, view type: {0},\r\n error message: {1}", this.GetType().Name, ex.ToString()));
    }

    ConnectManager.CreateInstance();
   }
  }

  /// <summary>
  /// After markets initialise the current view cancels and resends its requests, in that order, on
  /// the UI thread; nothing happens before the handle exists. Invoke waits for each call to finish.
  /// </summary>
  void dc_InitMarkets(object sender, EventArgs e)
  {
   if (_Views != null)
   {
    if (_Views.ContainsKey(_CurrentViewId))
    {
     delegateRequestAll iASR = new delegateRequestAll(_Views[_CurrentViewId].CancelRequestAll);
     delegateRequestAll iAR = new delegateRequestAll(_Views[_CurrentViewId].RequestAll);

     if (IsHandleCreated)
     {
      this.Invoke(iASR);
      this.Invoke(iAR);
     }
    }
   }
  }

  private void QuoteViewLoader_LoadOut(object sender, EventArgs e)
  {
   _loadInCount--;
   if (_loadInCount < 0)
   {
    _loadInCount = 0;
   }

   DoQuoteViewLoadOut();
   ConnectManager.CreateInstance();
  }

  private void _TimerDelayLoad_Tick(object sender, EventArgs e)
  {
   _TimerDelayLoad.Stop();
   DelayLoad();
  }

  protected virtual void DelayLoad()
  {
//nothing.
  }

  /// <summary>
  /// Parameters are replaced wholesale between a full load out and load in, so the load counter
  /// goes 1, 0, 1.
  /// </summary>
  public void GotoPage(Hashtable paramHash, bool isPushStack)
  {
   QuoteViewLoader_LoadOut(this, new EventArgs());
   Parameters = paramHash;
   QuoteViewLoader_LoadIn(this, new EventArgs());
  }

  public void GotoPage(string url, bool isPushStack)
  {
   string[] strUrl;
   Hashtable paraHash;
   string[] strArrTmp;
   string[] strArrPara;
   strUrl = url.Split(new char[] { '?' });
   if (strUrl[0].TrimEnd().EndsWith("quoteloader"))
   {
    paraHash = new Hashtable();
    strArrTmp = strUrl[1].Split(new char[] { '&' });
    foreach (string strPara in strArrTmp)
    {
     strArrPara = strPara.Split(new char[] { '=' });
     paraHash.Add(strArrPara[0].Trim(), strArrPara[1].Trim());
    }
    GotoPage(paraHash, isPushStack);
   }
  }

  #endregion

  #region 管理ParamsHash的Stack

  private void BuildQuoteDefaultPageUrl()
  {
   string url = string.Format("EM://quoteloader?view=quotemainview&container=qm_defaultview");

   string[] strUrl;
   Hashtable paraHash;
   string[] strArrTmp;
   string[] strArrPara;
   strUrl = url.Split(new char[] { '?' });
   if (strUrl[0].TrimEnd().EndsWith("quoteloader"))
   {
    paraHash = new Hashtable();
    strArrTmp = strUrl[1].Split(new char[] { '&' });
    foreach (string strPara in strArrTmp)
    {
     strArrPara = strPara.Split(new char[] { '=' });
     paraHash.Add(strArrPara[0].Trim(), strArrPara[1].Trim());
    }
    PushParamHashtable(paraHash);
   }
  }

  /// <summary>
  /// Returns true when the stack top contains every key of hashParam with an equal value, keys
  /// starting with "cust_" excepted; extra keys in the top are ignored, and an empty stack gives
  /// false. Keys must be strings or the cast throws. Example: top {view=a, code=1, x=2} and table
  /// {view=a, code=1, cust_t=9} give true.
  /// </summary>
  private bool CheckStackTopItem(Hashtable hashParam)
  {
   bool differ = true;
   if (_ParamsStack.Count > 0)
   {
    Hashtable stackTop = _ParamsStack.Peek();
    foreach (DictionaryEntry de in hashParam)
    {
     if (!((string)de.Key).StartsWith("cust_"))
     {
      if (!stackTop.ContainsKey(de.Key) || !(object.Equals(stackTop[de.Key], de.Value)))
      {
       differ = false;
       break;
      }
     }
    }
   }
   else
   {
    differ = false;
   }

   return differ;
  }

  /// <summary>
  /// Discards entries for the current view and returns the first one with another view, or null.
  /// When the stack empties it re-pushes that entry, or the current parameters, so it is never left
  /// empty.
  /// </summary>
  public Hashtable PopViewHashtable()
  {
   Hashtable popedItem = null;
   while (_ParamsStack.Count > 0)
   {
    if (object.Equals(_ParamsStack.Peek()["view"], Parameters["view"]))
    {
     _ParamsStack.Pop();
    }
    else
    {
     popedItem = _ParamsStack.Pop();
     break;
    }
   }
   if (_ParamsStack.Count == 0)
   {
    if (popedItem != null)
    {
     PushParamHashtable(popedItem);
    }
    else
    {
     PushParamHashtable(Parameters);
    }
   }
   return popedItem;
  }

  /// <summary>
  /// Discards entries matching the current parameters and returns the first that differs, refilling
  /// an emptied stack like PopViewHashtable.
  /// </summary>
  public Hashtable PopUrlHashtable()
  {
   Hashtable popedItem = null;
   while (_ParamsStack.Count > 0)
   {
    if (CheckStackTopItem(Parameters))
    {
     _ParamsStack.Pop();
    }
    else
    {
     popedItem = _ParamsStack.Pop();
     break;
    }
   }
   if (_ParamsStack.Count == 0)
   {
    if (popedItem != null)
    {
     PushParamHashtable(popedItem);
    }
    else
    {
     PushParamHashtable(Parameters);
    }
   }
   return popedItem;
  }

  /// <summary>
  /// Stores a shallow copy, so later changes to Parameters do not alter the stored entry.
  /// </summary>
  public void PushParamHashtable(Hashtable hashParam)
  {
   if (!CheckStackTopItem(hashParam))
   {
    Hashtable h = new Hashtable();
    foreach (DictionaryEntry de in hashParam)
    {
     h[de.Key] = de.Value;
    }

    _ParamsStack.Push(h);
   }
  }
  
  /// <summary>
  /// Merges into Parameters. With pushStack false the top is replaced: top {view=s, code=1} and an
  /// update of code 2 pop it and push {view=s, code=2}, unless the new top already matches.
  /// </summary>
  public void UpdateParameters(Hashtable hashParam, bool pushStack)
  {
   foreach (DictionaryEntry de in hashParam)
   {
    Parameters[de.Key] = de.Value;
   }
   if (pushStack)
   {
    PushParamHashtable(Parameters);
   }
   else
   {
    if (_ParamsStack.Count > 0)
    {
     _ParamsStack.Pop();
    }
    PushParamHashtable(Parameters);
   }
  }

  #endregion

  #endregion

  #region OnSizeChanged

  /// <summary>
  /// Keeps the current view 2 pixels down and 2 pixels smaller than the loader, matching
  /// QuoteViewChange.
  /// </summary>
  protected override void OnSizeChanged(EventArgs e)
  {
   base.OnSizeChanged(e);
   if (_Views.ContainsKey(_CurrentViewId))
   {
    _Views[_CurrentViewId].Location = new Point(0, 2);
    _Views[_CurrentViewId].Width = Width - 2;
    _Views[_CurrentViewId].Height = Height - 2;
   }
  }

  #endregion

  #endregion

  /// <summary>
  /// Unsubscribes market initialisation before unloading, so a late event cannot reach an unloaded
  /// view; errors during unload are only logged.
  /// </summary>
  private void DoQuoteViewLoadOut()
  {
   DataCenterCore dc = DataCenterCore.CreateInstance();
   if (dc != null)
   {
    dc.InitMarkets -= new EventHandler(dc_InitMarkets);
   }

   try
   {
    if (_Views.ContainsKey(_CurrentViewId) && _Views[_CurrentViewId] != null)
    {
     _Views[_CurrentViewId].IsInstanceCreated = false;
     _Views[_CurrentViewId].OnViewLoadOut();
    }
   }
   catch (Exception ex)
   {
    LogUtilities.LogMessage(ex.ToString());
   }
   
  }

  #region OnMenusLoadedEvent

  public override void OnMenusLoadedEvent()
  {
   if (_Views.ContainsKey(_CurrentViewId))
   {
    // Only direct child controls of type CtrlCommon load the system menu; nested ones are not
    // visited.
    foreach (Control ctrl in _Views[_CurrentViewId].Controls)
    {

     if (ctrl is CtrlCommon)
     {
      (ctrl as CtrlCommon).SystemMenuLoad();
     }
    }
   }

  }

  #endregion

  #region SecuAsstCallBack

  public override bool SecuAsstCallBack(Security security)
  {
   if (_Views != null)
   {
    if (_Views.ContainsKey(_CurrentViewId))
    {
     // The current view's answer is returned and the base is not consulted.
     return _Views[_CurrentViewId].SecurityProcess(security);
    }
   }

   return base.SecuAsstCallBack(security);
  }

  #endregion

  #region Global Key

  #region 自动搜索菜单栏上的快捷键

  protected override void OnKeyDown(KeyEventArgs e)
  {
   base.OnKeyDown(e);
   ProcessGlobeCmdKey(e.KeyData);
  }

  protected override void OnKeyUp(KeyEventArgs e)
  {
   base.OnKeyUp(e);
   // This and ProcessGlobeCmdKey index the current view directly, so a view must have been loaded
   // first or they throw KeyNotFoundException.
   _Views[_CurrentViewId].GlobeKeyUp(e.KeyData);
  }

  public override bool ProcessGlobeCmdKey(Keys key)
  {
   if (_Views[_CurrentViewId].GlobeKeyDown(key))
   {
    return true;
   }

   return base.ProcessGlobeCmdKey(key);
  }

  #endregion
 
  #region 在任何界面下右键返回上一个界面

  public override void CallPreGoBack()
  {
   // The current view gets Back first; the base goes back only when the view does not handle it.
   if (!_Views[_CurrentViewId].GlobeKeyDown(Keys.Back))
   {
    base.CallPreGoBack();
   }
  }
  #endregion

  #endregion

  protected override void Dispose(bool disposing)
  {
   // Every cached view is disposed, including those not in Controls.
   foreach (QuoteBaseView view in _Views.Values)
   {
    view.Dispose();
   }
   _Views.Clear();
   
   LoadIn -= new EventHandler(QuoteViewLoader_LoadIn);
   LoadOut -= new EventHandler(QuoteViewLoader_LoadOut);

   if (_TimerDelayLoad.Enabled)
   {
    _TimerDelayLoad.Stop();
   }
   _TimerDelayLoad.Tick -= new EventHandler(_TimerDelayLoad_Tick);
   _TimerDelayLoad.Dispose();

   if (disposing && components != null)
   {
    components.Dispose();
   }
   base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
   this.components = new System.ComponentModel.Container();
   this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
  }

  private IContainer components;
 }
}
