/*
 * Hosts a filter user control that fills the window and prepares it from the host's Parameters
 * table. The base LoadIn event copies Parameters and passes the "modType" value to the control.
 * The Load event then titles the toolbox and queues the block tree and index tree setup on the UI
 * thread. F9 and F5 go to the child control before falling back to the base handler. Disposal
 * releases the child before the designer container and the base class.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using IxreBex.Uctrol;

namespace IxreBex.Form
{
    /// <summary>
    /// 条件选股主窗口
    /// </summary>
    public class SckStockFilter : ControlBase
    {
        private IContainer components;
        private SckStockFilterControl xtraUserControl11;

        public SckStockFilter()
        {
            this.InitializeComponent();
            // LoadIn is a base-class event, and its handler needs Parameters to already hold a
            // "modType" entry.
            base.LoadIn += new EventHandler(this.FrmMainLoadIn);
            this.DoubleBuffered = true;
            // This runs after InitializeComponent, so it overrides the Font scaling chosen there
            // and the designed 1124x694 size is not rescaled.
            this.AutoScaleMode = AutoScaleMode.None;
        }

        private delegate void BindUIDelegate();
        private delegate void Init();

        /// <summary>
        /// Once FrmMainLoadIn runs, this refers to the same table as Parameters, and BindUI reads
        /// "modType" from it.
        /// </summary>
        Hashtable indexUrlParameters = new Hashtable();

        public Hashtable IndexUrlParameters
        {
            get { return indexUrlParameters; }
            set { indexUrlParameters = value; }
        }

        private void InitializeComponent()
        {
            this.xtraUserControl11 = new SckStockFilterControl();
            this.SuspendLayout();
            // 
            // xtraUserControl11
            // 
            this.xtraUserControl11.Dock = DockStyle.Fill;
            this.xtraUserControl11.Location = new Point(0, 0);
            this.xtraUserControl11.Name = "xtraUserControl11";
            this.xtraUserControl11.Size = new Size(1124, 694);
            this.xtraUserControl11.TabIndex = 0;
            // 
            // SckStockFilter
            // 
            this.Appearance.BackColor = Color.White;
            this.Appearance.BorderColor = Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.Appearance.Options.UseBorderColor = true;
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1124, 694);
            this.Controls.Add(this.xtraUserControl11);
            this.Name = "SckStockFilter";
            this.Text = "股票筛选";
            this.ResumeLayout(false);
            this.Load += new EventHandler(this.SckStockFilter_Load);
        }

        private void FrmMainLoadIn(object sender, System.EventArgs e)
        {
            IndexUrlParameters = Parameters;
            // Calling ToString on a missing "modType" entry throws, so the host must supply that
            // key.
            xtraUserControl11.ModType = IndexUrlParameters["modType"].ToString();
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        public override bool ProcessGlobeCmdKey(System.Windows.Forms.Keys key)
        {
            // A key counts as handled only when the child reports it acted; for example, F9 falls
            // through to the base handler when ShowFirstSelectedStockDetails returns false.
            if (key==Keys.F9)//F9
            {
                 if(xtraUserControl11.ShowFirstSelectedStockDetails())
                     return true;
            }
            if (key==Keys.F5) //F5
            {
                if (xtraUserControl11.ShowFirstSelectedStockQuote())
                    return true;
            }
            return base.ProcessGlobeCmdKey(key);
        }

        private void BindUI()
        {
            if (IndexUrlParameters != null && IndexUrlParameters.Count > 0)
            {
                string modParam = IndexUrlParameters["modType"].ToString();
                // Each test lower-cases the value, so "Fund" and "FUND" both pick the fund title;
                // any other value leaves the toolbox text as designed.
                if (modParam.ToLower() == "stock")
                {
                    xtraUserControl11.groupControl_ToolBox.Text = "股票筛选工具栏";
                }
                else if (modParam.ToLower() == "fund")
                {
                    xtraUserControl11.groupControl_ToolBox.Text = "基金筛选工具栏";
                }
                else if (modParam.ToLower() == "bond")
                {
                    xtraUserControl11.groupControl_ToolBox.Text = "债券筛选工具栏";
                }
            }
        }

        public void SckStockFilter_Load(object sender, EventArgs e)
        {
            //绑定界面
            BindUI();
            //绑定板块
            xtraUserControl11.specialblockTreeList.BlockUrlParameters = Parameters;
            // BeginInvoke queues the tree build on this control's message loop, so it runs after
            // Load returns; the parameters are assigned beforehand so they are in place when the
            // queued call runs.
            BeginInvoke(new Init(xtraUserControl11.specialblockTreeList.InitBlockTree));
            //绑定指标
            xtraUserControl11.ucIndexesTabPage1.IndexUrlParameters = Parameters;
            BeginInvoke(new Init(xtraUserControl11.ucIndexesTabPage1.InitIndexTree));
        }

        private void Application_Idle(object sender, EventArgs e)
        {
            // This runs DelayLoad on a background thread, and unsubscribing afterwards means only
            // the first idle event starts one.
            Thread t = new Thread(DelayLoad);
            t.IsBackground = true;
            t.Start();
            Application.Idle -= Application_Idle;
        }

        private void DelayLoad()
        {
            xtraUserControl11.ucIndexesTabPage1.IndexUrlParameters = Parameters;
            // BeginInvoke marshals InitIndexTree from the worker thread back to the UI thread that
            // owns the control.
            BeginInvoke(new Init(xtraUserControl11.ucIndexesTabPage1.InitIndexTree));
        }

        protected override void Dispose(bool disposing)
        {
            // Errors from disposing the child are logged, not thrown, so the container and base
            // class are still disposed; the child is released even when disposing is false.
            try
            {
                if (xtraUserControl11 != null)
                {
                    xtraUserControl11.Dispose();
                    // Nulling the field makes a repeated Dispose call skip the child.
                    xtraUserControl11 = null;
                }
                
            }
            catch (Exception ex)
            {
                LogWriter.Write("数据浏览器：条件选股dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
