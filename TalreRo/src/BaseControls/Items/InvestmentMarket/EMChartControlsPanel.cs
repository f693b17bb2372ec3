/*
 * Shows five chart units in equal rows of a table under a shared search bar, and refreshes them
 * when the filter changes. ReceiveFilter sends a pie query and a bar query to one data source,
 * each built from the search bar's filters with the statistics-name filter pulled out and passed
 * separately. QueryHandlerPie and QueryHandlerBar take the results, run on the UI thread via
 * Invoke once a handle exists, fill every unit, and decrement MainForm.CurRequestCount. Vertical
 * scrolls snap to row boundaries, and after Load a native subclass keeps re-applying a
 * ShowScrollBar call to the panel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraCharts;
using EMControls;

using TalreRo.SpecialEntity;
using TalreRo.SpecialEntity.Entity;
using TalreRo.CustomDevRilevant.SoftCom;
using TalreRo.CustomDevRilevant;
using TalreRo.SpecialCommon;
using TalreRo.SpecialEntity.Delegate;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using System.Runtime.InteropServices;
using LanraVel;
/// <summary>
/// <description>投资市场大类模块panel</description>
/// </summary>
namespace TalreRo.BaseControls.Items.InvestmentMarket
{
    public partial class EMChartControlsPanel : UserControl, IMainForm, TalreRo.SpecialEntity.IRecFilter, IClearData
    {
        /// <summary>
        /// The data source name passed to every query this panel issues, pie and bar alike.
        /// </summary>
        public const string Datasourcename = "FSPE_FAXINGSHICHANGINFO";

        /// <summary>
        /// Backing field of MainForm; it must be set before results arrive, because both handlers
        /// decrement its CurRequestCount.
        /// </summary>
        public IForm ParContainer;

        /// <summary>
        /// The titles given here fix the order unit1 to unit5, which matches table rows 0 to 4 and
        /// the indexes used by EmChartControls.
        /// </summary>
        public EMChartControlsPanel(string flag)
        {
            InitializeComponent();
            this.emChartControlUnit1.PieChartControl.ChartTitle.Text = "收益方式";
            this.emChartControlUnit1.barChartControlUnit.Label.Text = "收益方式";

            this.emChartControlUnit2.PieChartControl.ChartTitle.Text = "委托期月数";
            this.emChartControlUnit2.barChartControlUnit.Label.Text = "委托期月数";

            this.emChartControlUnit3.PieChartControl.ChartTitle.Text = "币种";
            this.emChartControlUnit3.barChartControlUnit.Label.Text = "币种";

            this.emChartControlUnit4.PieChartControl.ChartTitle.Text = "预计收益率";
            this.emChartControlUnit4.barChartControlUnit.Label.Text = "预计收益率";

            this.emChartControlUnit5.PieChartControl.ChartTitle.Text = "基础资产";
            this.emChartControlUnit5.barChartControlUnit.Label.Text = "基础资产";

            this.Scroll += new ScrollEventHandler(EMChartControlsPanel_Scroll);
            this.Load += new System.EventHandler(EMChartControlsPanel_Load);
             

            // Only this exact flag value makes the search bar run ControlsChange, and it does so
            // before InitCommon shares the bar with the units.
            if (flag == "100000000014842")
            {
                scSearchbar.ControlsChange();
            }

            InitCommon();
        }

        void EMChartControlsPanel_Scroll(object sender, ScrollEventArgs e)
        {
            // A zero delta means nothing moved, and snapping it anyway would re-trigger scrolling.
            // Small steps, thumb tracking and positions inside the search bar are not snapped, or
            // the snap would pull them straight back.
            if (e.NewValue - e.OldValue == 0 || e.ScrollOrientation != ScrollOrientation.VerticalScroll
                || e.Type == ScrollEventType.SmallIncrement || e.Type == ScrollEventType.SmallDecrement
                || e.Type == ScrollEventType.ThumbTrack || e.NewValue <= this.scSearchbar.Height)
                return;  
            // Snaps the scroll position to a chart row boundary. Each of the five rows is a fifth
            // of the table height; with a 1535 px table a row is 307 px, so a new position of 500
            // with a 28 px search bar gives shang 1 and yu 165.
            int shang = (e.NewValue - this.scSearchbar.Height) / (tableLayoutPanel1.Height / 5);
            int size = tableLayoutPanel1.Height / 5;
            int yu = (e.NewValue - this.scSearchbar.Height)%size;
            int banwei = size / 2;
            // Rounds to the nearer row boundary; in the worked example yu 165 exceeds banwei 153
            // (307 / 2), so the position becomes 28 + 2 × 307 = 642.
            if (yu > banwei)
            {
                this.HScroll = false; 
                // AutoScrollPosition reads back negative offsets but is set with positive ones, so
                // negating X keeps the current horizontal position.
                this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X, scSearchbar.Height + (shang + 1) * size);
            }
            else
            {
                this.AutoScrollPosition = new System.Drawing.Point(-this.AutoScrollPosition.X, scSearchbar.Height + shang * size);
            }
        }
       
        /// <summary>
        /// Subclasses an existing window handle so that every message it receives first re-applies
        /// one fixed ShowScrollBar call.
        /// </summary>
        private class SubWindow : System.Windows.Forms.NativeWindow
       {
           /// <summary>
           /// The bar and show arguments passed unchanged to ShowScrollBar on each message.
           /// </summary>
           private int m_Horz;
           private int m_Show;

           public SubWindow(int p_Horz, int p_Show)
           {
               this.m_Horz = p_Horz;

               this.m_Show = p_Show;
           }

           /// <summary>
           /// ShowScrollBar runs before the normal handling, so a scroll bar state changed by any
           /// message is set back right away.
           /// </summary>
           protected override void WndProc(ref System.Windows.Forms.Message m_Msg)
           {
               ShowScrollBar(m_Msg.HWnd, m_Horz, m_Show);

               base.WndProc(ref m_Msg);
           }

           /// <summary>
           /// Once the handle is released (Zero), the instance takes itself out of subWindows so
           /// nothing keeps it alive.
           /// </summary>
           protected override void OnHandleChange()
           {
               base.OnHandleChange();
               if (this.Handle == IntPtr.Zero)
                   subWindows.Remove(this);
           }
       }

       /// <summary>
       /// P/Invoke into the Win32 user32 ShowScrollBar function.
       /// </summary>
       [DllImport("user32.dll", EntryPoint = "ShowScrollBar", CharSet = CharSet.Auto)]
       public static extern int ShowScrollBar(IntPtr hWnd, int bar, int show);

       // Subclassing windows stay referenced here until their handle is released.
       private static readonly List<SubWindow> subWindows = new List<SubWindow>();

       /// <summary>
       /// Each call creates and attaches a new subclass, even for a handle that already has one.
       /// </summary>
       public static void SetScrollBar(IntPtr p_ControlHandle, int p_Horz, int p_Show)
       {
           EMChartControlsPanel.SubWindow subWindow = new EMChartControlsPanel.SubWindow(p_Horz, p_Show);
           subWindow.AssignHandle(p_ControlHandle);
           subWindows.Add(subWindow);
       }



       /// <summary>
       /// The handle exists by Load, which AssignHandle needs; under Win32, bar 0 is SB_HORZ and
       /// show 0 is FALSE, so the horizontal bar is hidden.
       /// </summary>
       private void EMChartControlsPanel_Load(object sender, EventArgs e)
       {
           SetScrollBar(Handle, 0, 0); 
       }

       /// <summary>
       /// Write-only, and it resizes only the chart table; the search bar keeps its own width.
       /// </summary>
       public int LayoutWidth
       {
           set { tableLayoutPanel1.Width = value; }
       }

        /// <summary>
        /// Builds a new array on every read, so loops that index it rebuild it on each access.
        /// </summary>
        public EMChartControlUnit[] EmChartControls
        {
            get { return Getuion(); }
        }

        private EMChartControlUnit[] Getuion()
        {
            List<EMChartControlUnit> euionlist = new List<EMChartControlUnit>();
            euionlist.Add(emChartControlUnit1);
            euionlist.Add(emChartControlUnit2);
            euionlist.Add(emChartControlUnit3);
            euionlist.Add(emChartControlUnit4);
            euionlist.Add(emChartControlUnit5);
            return euionlist.ToArray();
        }

        public SCSerchBar scSearchbar
        {
            get { return scSerchBar1; }
        }
        /// <summary>
        /// 饼图数据初始化
        /// </summary>
        public void InitPieData()
        {
            // The flag is set before the filters are read; the result comes back through
            // QueryHandlerPie.
            scSearchbar.flag = "pie";
            EmSocketClient.DelegateMgr.QueryHandle h = new EmSocketClient.DelegateMgr.QueryHandle(QueryHandlerPie);
            List<FilterMode> list = scSearchbar.GetBarFilterMode();
            // GetStaticEngName removes the statistics filter from list itself, so the query gets
            // the remaining filters plus the name as its own argument.
            string staticname = GetStaticEngName(list);
            QueryData(list, staticname, h);
        }

        /// <summary>
        /// Same DataHelper.QueryData call as InitBarData, with the fixed data source and MainForm;
        /// the returned DataSet is not used by InitPieData.
        /// </summary>
        private DataSet QueryData(List<FilterMode> filters, string staticname, EmSocketClient.DelegateMgr.QueryHandle handler)
        {
            return DataHelper.QueryData(Datasourcename, filters,  null, null, null, true, staticname, handler, MainForm);
        }
        /// <summary>
        /// 柱图数据初始化
        /// </summary>
        public void InitBarData()
        {
            // Mirrors InitPieData except for the "bar" flag and the QueryHandlerBar callback.
            scSearchbar.flag = "bar";
            EmSocketClient.DelegateMgr.QueryHandle h = new EmSocketClient.DelegateMgr.QueryHandle(QueryHandlerBar);
            List<FilterMode> list = scSearchbar.GetBarFilterMode();
            string staticname = GetStaticEngName(list);
            DataHelper.QueryData(Datasourcename, list,  null, null, null, true, staticname, h, MainForm);
        }

        /// <summary>
        /// If several filters match, the last one's value is returned and only it is removed; with
        /// none, "" is returned and Remove(null) removes nothing. A matching filter's Value must be
        /// non-null, or ToString throws.
        /// </summary>
        public string GetStaticEngName(List<FilterMode> filers)
        {
            string staticname = "";
            FilterMode removemode = null;
            foreach (FilterMode mode in filers)
            {
                if (mode.BindParam == "statisticsEngName")
                {
                    staticname = mode.Value.ToString();
                    removemode = mode;
                }
            }
            filers.Remove(removemode);
            return staticname;
        }

        public IForm MainForm
        {
            get
            {
                return ParContainer;
            }
            set
            {
                ParContainer = value;
            }
        }

        /// <summary>
        /// Gives each unit and its bar chart the panel's search bar, prepares grid columns, the
        /// combo box and events, then switches the unit to grid view.
        /// </summary>
        public void InitCommon()
        {
            for (int i = 0; i < 5; i++)
            {
                EmChartControls[i].ScSerchBar= EmChartControls[i].barChartControlUnit.ScSearchBar = scSearchbar;
                //初始化饼图列
                EmChartControls[i].GetGridColumns();
                EmChartControls[i].GridControl.Visible = true;
                EmChartControls[i].barChartControlUnit.InitCombox();
                EmChartControls[i].barChartControlUnit.AddEvent();
                EmChartControls[i].ChangeToGrid();
                
                
            }
            
        }

        /// <summary>
        /// Runs on whatever thread delivers the result; a null DataSet leaves CurRequestCount
        /// unchanged, and a table-less one throws into the catch.
        /// </summary>
        public void QueryHandlerPie(ResultData data)
        {
            try
            {
                if (data.Data != null && data.Data.Tables[0] != null)
                {
                    for (int i = 0; i < 5; i++)
                    {
                        // Wraps the private BindingSource method so Invoke can call it on the UI
                        // thread.
                        TalreRo.SpecialEntity.Delegate.BindingSource methodRandom = new TalreRo.SpecialEntity.Delegate.BindingSource(BindingSource);
                        if (this.IsHandleCreated)
                        {
                            // Each grid gets its own copy of the table, while DarwPie draws from
                            // the shared original.
                            this.Invoke(methodRandom, new object[]{
                            EmChartControls[i],data.Data.Tables[0].Copy() });
                            // Invoke blocks until the delegate runs, so the lambda reads i before
                            // the loop advances it.
                            this.Invoke((MethodInvoker)delegate { EmChartControls[i].DarwPie(data.Data.Tables[0]); });
                        }
                        else
                        {
                            EmChartControls[i].GridControl.DataSource = data.Data.Tables[0].Copy();
                            EmChartControls[i].DarwPie(data.Data.Tables[0]);
                        }
                    }
                    // Decremented once for the whole response, after all five units are filled.
                    MainForm.CurRequestCount--;
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and counted only when the result carries a non-zero ErrCode;
                // otherwise the exception is dropped.
                if ((int)data.ErrCode != 0)
                {
                    MainForm.CurRequestCount--;

                    SpecialCommon.CommonService.Log(exc.Message + exc.StackTrace);
                }
            }
        }

        private void BindingSource(EMChartControlUnit control, DataTable dataTable)
        {
            control.GridControl.DataSource = dataTable;
        }

        /// <summary>
        /// Unlike the pie handler, this one decrements the count before the charts are drawn, and
        /// all five units share one uncopied table.
        /// </summary>
        public void QueryHandlerBar(ResultData data)
        {
            try
            {
                if (data.Data != null && data.Data.Tables[0] != null)
                {
                    MainForm.CurRequestCount--;
                    RefreshChart methodRandom = new RefreshChart(BindData);
                    if (this.IsHandleCreated)
                        this.Invoke(methodRandom, new object[] { data.Data.Tables[0] });
                    else
                        BindData(data.Data.Tables[0]);
                }
            }
            catch (Exception exc)
            {
                if ((int)data.ErrCode != 0)
                {
                    MainForm.CurRequestCount--;
                    SpecialCommon.CommonService.Log(exc.Message + exc.StackTrace);
                }
            }
        }

        private void BindData(DataTable data)
        {
            for (int i = 0; i < 5; i++)
            {
                // Reassigns the shared search bar to each unit before it draws its bar chart.
                EmChartControls[i].ScSerchBar = EmChartControls[i].barChartControlUnit.ScSearchBar = scSearchbar;
                EmChartControls[i].barChartControlUnit.DarwBar(data);
            }
        }

        #region IRecFilter 成员

        /// <summary>
        /// 接收过滤器变化消息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public object ReceiveFilter(object obj)
        {
            // The argument is ignored; this overload delegates with null and false.
            return ReceiveFilter(null, false);
        }

        /// <summary>
        /// Both parameters are ignored; every call issues the pie query and then the bar query, and
        /// returns null.
        /// </summary>
        public object ReceiveFilter(object obj, bool isFirst)
        {   
            InitPieData();
            InitBarData();
            return null;
        }
        public event TalreRo.SpecialEntity.BindCompleted Completed;

        #endregion

        #region IClearData 成员

        /// <summary>
        /// Forwards the clear to each of the five chart units in row order.
        /// </summary>
        public void ClearViewData()
        {
            for (int i = 0; i < 5; i++)
            {
                EmChartControls[i].ClearViewData();
            }
        }
        #endregion
    }
}
