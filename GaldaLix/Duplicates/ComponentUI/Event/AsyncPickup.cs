using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading;

using GalraNix.Helper;

namespace GaldaLix.ComponentUI.Event
{
  public class AsyncPickup : IDisposable
  {
    private AutoResetEvent s_Trigger;

    /// <summary>
    /// 用于回填listview的参数
    /// </summary>
    private SortedList<double, ListViewItem> pickedupItems = new SortedList<double, ListViewItem>();
    /// <summary>
    /// 回填listview的事件
    /// </summary>
    private event EventHandler<PickupCompletedArgs<ListViewItem>> pickupCompleted;
    public event EventHandler<PickupCompletedArgs<ListViewItem>> PickupCompleted  
    {  
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]  
        add { pickupCompleted += value; }  
            
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]  
        remove { pickupCompleted -= value; }  
    }  

    private event EventHandler<PickupCompletedArgs<ListViewItem>> searchContext;
    public event EventHandler<PickupCompletedArgs<ListViewItem>> SearchContext
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add { searchContext += value; }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove { searchContext -= value; }
    }

    private string workingValue;
    public string WorkingValue
    {
      get { return this.workingValue; }
      private set { this.workingValue = value; }
    }

		private Thread pickupThread;
    public Thread PickupThread    //Thread
		{
			get { return this.pickupThread; }
			private set { this.pickupThread = value; }
		}

    #region 正则表达式

    /// <summary>
    /// 正则-中文
    /// </summary>
    Regex regex_Chinese = new Regex(@"[\u4e00-\u9fa5]+");
    /// <summary>
    /// 正则-英文
    /// </summary>
    Regex regex_Eng = new Regex(@"^[A-Za-z]+$");

    #endregion

    public AsyncPickup()
    {
      this.s_Trigger = new AutoResetEvent(false);
      this.NeedRepickup = false;
      this.IsTerminated = false;

      this.IntializeThread();
    }

    private void IntializeThread()	//init the PickupThread
		{
      this.PickupThread = new Thread(new ThreadStart(this.Pickup));
      this.PickupThread.Start();
		}

		private bool needRepickup;
    public bool NeedRepickup //如果需要再拾取，则修改该属性
		{
			get { return this.needRepickup; }
			set { this.needRepickup = value; }
		}

    public void Change(string changedValue)
    {
      // The worker is woken even when the text is unchanged; NeedRepickup then keeps its last
      // value, telling handlers whether the text really changed.
      this.s_Trigger.Set();
      if (string.CompareOrdinal(this.WorkingValue, changedValue) != 0)
      {
        this.WorkingValue = changedValue;
        this.NeedRepickup = true;
  		}
		}

    private bool isTerminated;
    public bool IsTerminated //是否停止自动搜索
		{
			get { return this.isTerminated; }
			set { this.isTerminated = value; }
		}

    private void TerminateThread()
    {
      this.IsTerminated = true;
    }

    private void Pickup()
    {
      try
      {
        // IsTerminated is read before and after each wake, so the signal Dispose sends ends the
        // loop; an exception from a pass is logged and the thread keeps waiting.
        while ((!this.IsTerminated) && (this.s_Trigger.WaitOne()) && (!this.IsTerminated))
        {
          // The short pause lets rapid keystrokes collapse into one pass, and Reset then drops
          // signals raised during the pause, so signals raised during the pass start a new one.
          Thread.Sleep(10);
          this.s_Trigger.Reset();
          try
          {
            this.IterateOverAll();
          }
          catch (Exception ex)
          {
            LogHelper.Error(ex);
          }
        }
      }
      catch (Exception ex)
      {
        LogHelper.Error(ex);
      }
    }

    private void IterateOverAll()
    {
      // The same list is reused and cleared each pass, so handlers must copy items rather than
      // keep the reference.
      this.pickedupItems.Clear();

      if (this.searchContext != null)
      {
        this.searchContext(this, new PickupCompletedArgs<ListViewItem>(this.pickedupItems,this.NeedRepickup));
      }
      this.OnFillListView(this.pickedupItems);
    }

    private void OnFillListView(SortedList<double, ListViewItem> lvwItems)
    {
      if (this.pickupCompleted != null)
      {
				// Fills out the listview.
				this.pickupCompleted(this, new PickupCompletedArgs<ListViewItem>(lvwItems));
			}
		}

    //释放资源
    public void Dispose()
    {
      // Terminating and then signalling the event wakes a waiting worker, which then ends.
      this.TerminateThread();
      this.s_Trigger.Set();
      this.s_Trigger.Close();
      this.s_Trigger = null;
    }
	}
}
