/*
 * Shows a stock market quote report by hosting one MarketQuoteReportContainer in ControlBases and
 * making it current. The container's code selections are re-raised through CodeSelectChanged. Its
 * work thread runs between OnActive and OnDeactive, and Dispose stops and destroys that thread.
 * DrawGridAndRequestData and the SetSector overloads drive what the report shows.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using SolveZa.ReportForm;


using LorreNor;
using SolveZa.Base;
using DalsaVexDataCore;

namespace BribeLio.Controls
{
    /// <summary>
    /// 行情报表控件,可以切换到报价和分析窗口
    /// </summary>
    public class QuoteMarketReportControl : CtrlCommon
    {
        #region Fields

        /// <summary>
        /// Default report type passed to the container in the constructor.
        /// </summary>
        string _ReportType = ReportConfigDefines.Rep_MarketQuote;
        string _Code = string.Empty;

        #endregion

        #region Constructors

        /// <summary>
        /// 行情报表控件,可以切换到报价和分析窗口
        /// </summary>
        public QuoteMarketReportControl()
        {
            // Any exception during setup is only logged, which can leave _ReportContainer null;
            // OnSizeChanged and Dispose check for that.
            try
            {
                InitializeComponent();

                //报价表
                _ReportContainer = new MarketQuoteReportContainer(MarketType.Stock, _ReportType, true, true);

                _ReportContainer.ParentControl = this;
                _ReportContainer.CodeSelectChanged += new CodeSelectChangedHandler(ReportContainer_CodeSelectChanged);

                ControlBases.Add(_ReportContainer);

                // The first entry of ControlBases becomes the current one.
                CurrentControlBase = ControlBases[0];
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Message);
            }
        }
        #endregion

        #region Methods

        void ReportContainer_CodeSelectChanged(int codeSelect)
        {
            // Re-raises the selected code to this control's subscribers; nothing happens when none
            // are attached.
            if (CodeSelectChanged != null)
                CodeSelectChanged(codeSelect);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_ReportContainer != null)
            {
                _ReportContainer.ClientRectangle = this.ClientRectangle;
            }
        }

        #endregion

        #region Properties

        public event CodeSelectChangedHandler CodeSelectChanged;

        public int SelectCode { get { return _ReportContainer.SelectedCode; } }

        #endregion

        #region Methods

        protected override void OnActive()
        {
            // The report form is drawn before base activation runs, and the work thread starts
            // only after it.
            _ReportContainer.DrawReportForm();
            base.OnActive();
            _ReportContainer.StartWorkThread();
        }

        protected override void OnDeactive()
        {
            // The work thread is stopped before base deactivation runs.
            _ReportContainer.StopWorkThread();
            base.OnDeactive();
        }
        #endregion

        #region Methods

        #region Public                

        /// <summary>
        /// 绘制反向，并请求数据
        /// </summary>
        public void DrawGridAndRequestData()
        {
            // Drawing is sent to the UI thread with Invoke, which waits for it to finish, and the
            // int argument is ignored. Without a window handle the draw is skipped, but data is
            // still requested and subscribed on the calling thread.
            if (this.IsHandleCreated)
                this.Invoke(new Action<int>(i => { _ReportContainer.DrawReportForm(); }), 0);
            _ReportContainer.RequestData();
            _ReportContainer.SubscribeData();
        }

        private void SetSector(string sectorID)
        {
            // The selection resets to 0 after the sector switch.
            _ReportContainer.SectorID = sectorID;
            _ReportContainer.SelectedCode = 0;
        }

        /// <summary>
        /// 设置板块
        /// <remarks>可同时设置板块和报表类型</remarks>
        /// </summary>
        /// <param name="sectorID">板块id</param>
        /// <param name="reportType">报表类型</param>
        public void SetSector(string sectorID, string reportType)
        {
            // Sector and report type are set together, then the selection resets to 0.
            _ReportContainer.SetGridStockID(sectorID, reportType);
            _ReportContainer.SelectedCode = 0;
        }

        #endregion

        #endregion     

        #region Fields

        private ReportFormContainer _ReportContainer;

        private System.ComponentModel.IContainer components;

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Drops all CodeSelectChanged handlers before the container shuts down.
            this.CodeSelectChanged = null;
            if (_ReportContainer != null)
            {
                // Runs whether or not disposing is true, stopping the work thread before
                // destroying it.
                _ReportContainer.StopWorkThread();
                _ReportContainer.DestroyWorkThread();
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Components Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new global::System.ComponentModel.Container();
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;

        }
        #endregion

    }
}
