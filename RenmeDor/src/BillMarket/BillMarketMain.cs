/*
 * Hosts six bill quotation panels on a tab control with left-side headers. The first three tabs
 * are live rediscount, repo and Shibor quotes, and the last three cover the same kinds over a
 * chosen date range. The constructor lays out the pages, gives each panel its type code and
 * date-panel setting, then hooks the host's LoadIn and LoadOut events. A panel's grid and filter
 * panel are built on first selection of its tab, and that build also sends the panel's first
 * report request. Each request goes through Requestor.AsyncBindDataSource, whose callback hands
 * the returned DataTable to that panel's filter panel to filter and show. A 45-second timer
 * re-requests only the selected live tab and is switched off while the host is loaded out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZenraBex;
using LanraVel;
using CyriTo;
namespace RenmeDor.BillMarket
{
    /// <summary>
    /// 票据市场主界面
    /// </summary>
    public class BillMarketMain : ControlBase
    {
        #region 变量声明
        /// <summary>
        /// Container that owns the refresh timer, so disposing it in Dispose also releases the
        /// timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The tab strip holding all six pages; its selected page decides which panel is built on
        /// first view and which live tab the timer refreshes.
        /// </summary>
        private EMTabControl xtraTabControl1;
        private EMTabPage BillPage0;
        private EMTabPage BillPage1;
        private EMTabPage BillPage2;
        private EMTabPage BillPage3;
        private EMTabPage BillPage4;
        private EMTabPage BillPage5;
        /// <summary>
        /// Panels 0 to 5 are told apart by their Name in CreateGridControl and
        /// control_QueryDataEvent, and each has a matching SelectBillInfoDataN and UpdateBillInfoN
        /// pair.
        /// </summary>
        private BillQuotationMainControl BillControlPanel0;
        private BillQuotationMainControl BillControlPanel1;
        private BillQuotationMainControl BillControlPanel2;
        private BillQuotationMainControl BillControlPanel3;
        private BillQuotationMainControl BillControlPanel4;
        private BillQuotationMainControl BillControlPanel5;
        /// <summary>
        /// Fires every 45000 ms once enabled; it is enabled by the first built tab and by LoadIn,
        /// and disabled by LoadOut and Dispose.
        /// </summary>
        private Timer timerRefreshData;

        /// <summary>
        /// Gates the immediate re-request of the selected live tab in BillMarketMain_LoadIn.
        /// </summary>
        private bool isLoadComplete =false;
        #endregion

        #region 销毁加载
        /// <summary>
        /// 释放程序使用的所有资源
        /// </summary>
        /// <param name="disposing">如果释放资源，值为真；否则为假。</param>
        protected override void Dispose(bool disposing)
        {
            // The timer is stopped before components are disposed, so no further ticks are raised
            // while the panels are being torn down.
            if (timerRefreshData.Enabled)
            {
                timerRefreshData.Enabled = false;
            }

            // Managed resources, including the timer created with this container, are released
            // only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // base.Dispose runs whether or not disposing is true, so ControlBase can release its
            // own resources.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds six pages, each holding one panel docked to fill a 960x468 page inside the
        /// 960x488 tab control. Layout is suspended on the tab control, on each page and on this
        /// control until all properties are set. An exception is written to the log and swallowed,
        /// so the constructor goes on with whatever had been created.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                this.components = new System.ComponentModel.Container();
                this.xtraTabControl1 = new EMTabControl();
                this.BillPage0 = new EMTabPage();
                this.BillControlPanel0 = new BillQuotationMainControl();
                this.BillPage1 = new EMTabPage();
                this.BillControlPanel1 = new BillQuotationMainControl();
                this.BillPage2 = new EMTabPage();
                this.BillControlPanel2 = new BillQuotationMainControl();
                this.BillPage3 = new EMTabPage();
                this.BillControlPanel3 = new BillQuotationMainControl();
                this.BillPage4 = new EMTabPage();
                this.BillControlPanel4 = new BillQuotationMainControl();
                this.BillPage5 = new EMTabPage();
                this.BillControlPanel5 = new BillQuotationMainControl();
                this.timerRefreshData = new System.Windows.Forms.Timer(this.components);
                ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
                this.xtraTabControl1.SuspendLayout();
                this.BillPage0.SuspendLayout();
                this.BillPage1.SuspendLayout();
                this.BillPage2.SuspendLayout();
                this.BillPage3.SuspendLayout();
                this.BillPage4.SuspendLayout();
                this.BillPage5.SuspendLayout();
                this.SuspendLayout();
                this.xtraTabControl1.AlwaysShowClose = false;
                this.xtraTabControl1.AlwaysShowMenuGlyph = false;
                this.xtraTabControl1.CanZoom = false;
                this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
                this.xtraTabControl1.HeaderPosition = TabHeaderPosition.Left;
                this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
                this.xtraTabControl1.LockTabControl = false;
                this.xtraTabControl1.Name = "xtraTabControl1";
                this.xtraTabControl1.NewBackColor = System.Drawing.Color.Empty;
                this.xtraTabControl1.SelectedTabPage = this.BillPage0;
                this.xtraTabControl1.SelectedTabPageIndex = 0;
                this.xtraTabControl1.ShowToolTip = false;
                this.xtraTabControl1.Size = new System.Drawing.Size(960, 488);
                this.xtraTabControl1.TabHeaderStyle = TabHeaderStyle.Default;
                this.xtraTabControl1.TabIndex = 0;
                this.xtraTabControl1.TabPages.AddRange(new EMTabPage[] {
            this.BillPage0,
            this.BillPage1,
            this.BillPage2,
            this.BillPage3,
            this.BillPage4,
            this.BillPage5});
                this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
                this.BillPage0.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right)));
                this.BillPage0.Controls.Add(this.BillControlPanel0);
                this.BillPage0.IsDrawn = true;
                this.BillPage0.Name = "BillPage0";
                this.BillPage0.Selected = true;
                this.BillPage0.Size = new System.Drawing.Size(960, 468);
                this.BillPage0.TabIndex = 0;
                this.BillPage0.Text = "票据转贴报价";
                this.BillPage0.Title = "票据转贴报价";
                this.BillControlPanel0.BackColor = System.Drawing.SystemColors.Control;
                this.BillControlPanel0.Dock = System.Windows.Forms.DockStyle.Fill;
                this.BillControlPanel0.Location = new System.Drawing.Point(0, 0);
                this.BillControlPanel0.Name = "BillControlPanel0";
                this.BillControlPanel0.Option = 33;
                this.BillControlPanel0.Size = new System.Drawing.Size(960, 468);
                this.BillControlPanel0.TabIndex = 0;
                this.BillControlPanel0.VisibleDataPanel = false;
                this.BillPage1.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right)));
                this.BillPage1.Controls.Add(this.BillControlPanel1);
                this.BillPage1.IsDrawn = true;
                this.BillPage1.Name = "BillPage1";
                this.BillPage1.Size = new System.Drawing.Size(960, 468);
                this.BillPage1.TabIndex = 1;
                this.BillPage1.Text = "票据回购报价";
                this.BillPage1.Title = "票据回购报价";
                this.BillControlPanel1.BackColor = System.Drawing.SystemColors.Control;
                this.BillControlPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
                this.BillControlPanel1.IsInitComp = false;
                this.BillControlPanel1.Location = new System.Drawing.Point(0, 0);
                this.BillControlPanel1.Name = "BillControlPanel1";
                this.BillControlPanel1.Option = 0;
                this.BillControlPanel1.Size = new System.Drawing.Size(960, 468);
                this.BillControlPanel1.TabIndex = 1;
                this.BillControlPanel1.VisibleDataPanel = false;
                this.BillPage2.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right)));
                this.BillPage2.Controls.Add(this.BillControlPanel2);
                this.BillPage2.IsDrawn = true;
                this.BillPage2.Name = "BillPage2";
                this.BillPage2.Size = new System.Drawing.Size(960, 468);
                this.BillPage2.TabIndex = 2;
                this.BillPage2.Text = "Shibor基准报价";
                this.BillPage2.Title = "Shibor基准报价";
                this.BillControlPanel2.BackColor = System.Drawing.SystemColors.Control;
                this.BillControlPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
                this.BillControlPanel2.IsInitComp = false;
                this.BillControlPanel2.Location = new System.Drawing.Point(0, 0);
                this.BillControlPanel2.Name = "BillControlPanel2";
                this.BillControlPanel2.Option = 0;
                this.BillControlPanel2.Size = new System.Drawing.Size(960, 468);
                this.BillControlPanel2.TabIndex = 1;
                this.BillControlPanel2.VisibleDataPanel = false;
                this.BillPage3.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right)));
                this.BillPage3.Controls.Add(this.BillControlPanel3);
                this.BillPage3.IsDrawn = true;
                this.BillPage3.Name = "BillPage3";
                this.BillPage3.Size = new System.Drawing.Size(960, 468);
                this.BillPage3.TabIndex = 3;
                this.BillPage3.Text = "历史转贴报价";
                this.BillPage3.Title = "历史转贴报价";
                this.BillControlPanel3.BackColor = System.Drawing.SystemColors.Control;
                this.BillControlPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
                this.BillControlPanel3.IsInitComp = false;
                this.BillControlPanel3.Location = new System.Drawing.Point(0, 0);
                this.BillControlPanel3.Name = "BillControlPanel3";
                this.BillControlPanel3.Option = 0;
                this.BillControlPanel3.Size = new System.Drawing.Size(960, 468);
                this.BillControlPanel3.TabIndex = 1;
                this.BillControlPanel3.VisibleDataPanel = false;
                this.BillPage4.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right)));
                this.BillPage4.Controls.Add(this.BillControlPanel4);
                this.BillPage4.IsDrawn = true;
                this.BillPage4.Name = "BillPage4";
                this.BillPage4.Size = new System.Drawing.Size(960, 468);
                this.BillPage4.TabIndex = 4;
                this.BillPage4.Text = "历史回购报价";
                this.BillPage4.Title = "历史回购报价";
                this.BillControlPanel4.BackColor = System.Drawing.SystemColors.Control;
                this.BillControlPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
                this.BillControlPanel4.IsInitComp = false;
                this.BillControlPanel4.Location = new System.Drawing.Point(0, 0);
                this.BillControlPanel4.Name = "BillControlPanel4";
                this.BillControlPanel4.Option = 0;
                this.BillControlPanel4.Size = new System.Drawing.Size(960, 468);
                this.BillControlPanel4.TabIndex = 1;
                this.BillControlPanel4.VisibleDataPanel = false;
                this.BillPage5.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                            | AnchorStyles.Left)
                            | AnchorStyles.Right)));
                this.BillPage5.Controls.Add(this.BillControlPanel5);
                this.BillPage5.IsDrawn = true;
                this.BillPage5.Name = "BillPage5";
                this.BillPage5.Size = new System.Drawing.Size(960, 468);
                this.BillPage5.TabIndex = 5;
                this.BillPage5.Text = "历史Shibor报价";
                this.BillPage5.Title = "历史Shibor报价";
                this.BillControlPanel5.BackColor = System.Drawing.SystemColors.Control;
                this.BillControlPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
                this.BillControlPanel5.IsInitComp = false;
                this.BillControlPanel5.Location = new System.Drawing.Point(0, 0);
                this.BillControlPanel5.Name = "BillControlPanel5";
                this.BillControlPanel5.Option = 0;
                this.BillControlPanel5.Size = new System.Drawing.Size(960, 468);
                this.BillControlPanel5.TabIndex = 1;
                this.BillControlPanel5.VisibleDataPanel = false;
                this.timerRefreshData.Interval = 45000;
                this.timerRefreshData.Tick += new System.EventHandler(this.timerRefreshData_Tick);
                this.Controls.Add(this.xtraTabControl1);
                this.Name = "BillMarketMain";
                this.Size = new System.Drawing.Size(960, 488);
                ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
                this.xtraTabControl1.ResumeLayout(false);
                this.BillPage0.ResumeLayout(false);
                this.BillPage1.ResumeLayout(false);
                this.BillPage2.ResumeLayout(false);
                this.BillPage3.ResumeLayout(false);
                this.BillPage4.ResumeLayout(false);
                this.BillPage5.ResumeLayout(false);
                this.ResumeLayout(false);
            }
            catch (Exception exp)
            {
                LogWriter.Write("债券", "初始化错误：" +exp.Message+"\r\n"+exp.StackTrace, LogScope.Middle);
            }
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Construction order matters: the designer layout comes first, then the type codes and
        /// panel visibility that override it, and the load events are hooked last.
        /// </summary>
        public BillMarketMain()
        {
            InitializeComponent();
            // Overrides the designer values; for example panel 1's designer Option of 0 becomes
            // 34, while panel 0 keeps 33.
            InitOptionType();
            InitShowUiPanel();
            // Each handler is attached once per instance, so every LoadIn re-enables the timer and
            // every LoadOut disables it.
            this.LoadIn += new EventHandler(this.BillMarketMain_LoadIn);
            this.LoadOut += new EventHandler(this.BillMarketMain_LoadOut);
        }

        /// <summary>
        /// 被切开卸载数据
        /// </summary>
        private void BillMarketMain_LoadOut(object sender, EventArgs e)
        {
            // Stops auto refresh while this panel is switched away; LoadIn turns it back on.
            timerRefreshData.Enabled = false;
        }

        /// <summary>
        /// 切开后重新加载数据
        /// </summary>
        private void BillMarketMain_LoadIn(object sender, EventArgs e)
        {
            // isLoadComplete is initialised to false and is never set in this class, so this
            // immediate reload does not run as shown; only re-enabling the timer takes effect.
            if (isLoadComplete)
            {
                // Only the three live tabs are requested again on reload; history tabs keep their
                // last query result.
                switch (xtraTabControl1.SelectedTabPageIndex)
                {
                    // Indexes 0 to 2 are the live tabs; the history tabs at 3 to 5 match no case
                    // and send nothing.
                    case 0:
                        SelectBillInfoData0();
                        break;
                    case 1:
                        SelectBillInfoData1();
                        break;
                    case 2:
                        SelectBillInfoData2();
                        break;
                }
            }
            // The timer is enabled on every LoadIn, even when no tab has been built yet; the tick
            // checks IsInitComp, so unbuilt tabs are not requested.
            timerRefreshData.Enabled = true;
        }

        /// <summary>
        /// 初始化数据类型
        /// 转贴现33
        /// 回购34
        /// shibor -1
        /// </summary>
        private void InitOptionType()
        {
            // Codes passed to the filter panels: 33 is rediscount, 34 is repo and -1 marks the
            // Shibor tabs. Panels 3-5 reuse the codes of the live tabs 0-2 for their history.
            BillControlPanel0.Option = 33;
            BillControlPanel1.Option = 34;
            BillControlPanel2.Option = -1;
            BillControlPanel3.Option = 33;
            BillControlPanel4.Option = 34;
            BillControlPanel5.Option = -1;
        }

        private void InitShowUiPanel()
        {
            // Only the history tabs (3-5) show the date query panel; the live tabs have no date
            // range.
            BillControlPanel0.VisibleDataPanel = false;
            BillControlPanel1.VisibleDataPanel = false;
            BillControlPanel2.VisibleDataPanel = false;
            BillControlPanel3.VisibleDataPanel = true;
            BillControlPanel4.VisibleDataPanel = true;
            BillControlPanel5.VisibleDataPanel = true;
        }

        #endregion

        #region 请求数据

        // 转贴现33
        // 回购34
        // shibor -1

        /// <summary>
        /// 查询最新数据
        /// </summary>
        private void SelectBillInfoData0()
        {
            // The command is the report name followed by a type argument, giving "rpt
            // name=BillMarketDetail type=33".
            string strCmd = "rpt name=BillMarketDetail ";
            string strType = "type=33";
            strCmd = strCmd + strType;
            // The request runs asynchronously with the "Bond" argument and passes the resulting
            // table to UpdateBillInfo0; the last three arguments are null.
            Requestor.AsyncBindDataSource<DataTable>(strCmd, new Action<DataTable>(UpdateBillInfo0), "Bond", null, null, null);
        }

        /// <summary>
        /// Same command as SelectBillInfoData0 but with type=34, delivered to UpdateBillInfo1.
        /// </summary>
        private void SelectBillInfoData1()
        {
            string strCmd = "rpt name=BillMarketDetail ";
            string strType = "type=34";
            strCmd = strCmd + strType;
            Requestor.AsyncBindDataSource<DataTable>(strCmd, new Action<DataTable>(UpdateBillInfo1), "Bond", null, null, null);
        }

        /// <summary>
        /// The live Shibor report takes no type argument, so the command is only the report name;
        /// results go to UpdateBillInfo2.
        /// </summary>
        private void SelectBillInfoData2()
        {
            string strCmd = "rpt name=BillShiborDetail ";
            Requestor.AsyncBindDataSource<DataTable>(strCmd, new Action<DataTable>(UpdateBillInfo2), "Bond", null, null, null);
        }

        /// <summary>
        /// 查询历史数据
        /// </summary>
        private void SelectBillInfoData3(string start, string enddate)
        {
            // The & and * markers are replaced by the start and end dates, e.g. 20240101 and
            // 20240131 give "startDate=20240101 endDate=20240131". A date containing either
            // character would be substituted again, so the template order matters.
            string strCmd = "rpt name=BillMarketHistory type=33 startDate=& endDate=* ";
            strCmd = strCmd.Replace("&", start);
            strCmd = strCmd.Replace("*", enddate);
            // Results go to UpdateBillInfo3, both for the first default-range query and for every
            // later query from the panel's query event.
            Requestor.AsyncBindDataSource<DataTable>(strCmd, new Action<DataTable>(UpdateBillInfo3), "Bond", null, null, null);
        }

        /// <summary>
        /// Repo history uses the same template as SelectBillInfoData3 with type=34 and delivers to
        /// UpdateBillInfo4.
        /// </summary>
        private void SelectBillInfoData4(string start, string enddate)
        {
            string strCmd = "rpt name=BillMarketHistory type=34 startDate=& endDate=* ";
            strCmd = strCmd.Replace("&", start);
            strCmd = strCmd.Replace("*", enddate);
            Requestor.AsyncBindDataSource<DataTable>(strCmd, new Action<DataTable>(UpdateBillInfo4), "Bond", null, null, null);
        }

        /// <summary>
        /// Shibor history has its own report name and no type argument; results go to
        /// UpdateBillInfo5.
        /// </summary>
        private void SelectBillInfoData5(string start, string enddate)
        {
            string strCmd = "rpt name=BillShiborHistory startDate=& endDate=* ";
            strCmd = strCmd.Replace("&", start);
            strCmd = strCmd.Replace("*", enddate);
            Requestor.AsyncBindDataSource<DataTable>(strCmd, new Action<DataTable>(UpdateBillInfo5), "Bond", null, null, null);
        }

        #endregion

        #region 画UI
        /// <summary>
        /// 创建gridcontrol
        /// </summary>
        /// <param name="control"></param>
        private void CreateGridControl(BillQuotationMainControl control)
        {
            // Each branch below picks a filter panel, builds the grid columns and sends the first
            // request for its tab.
            if (control != null)
            {               
                BillQuotationMainControl.IComboxFilterPanel comboxFilterPanel=null;

                // Panels are matched by Name, so each BillControlPanelN must keep a distinct name
                // set in InitializeComponent.
                if (control.Name == BillControlPanel0.Name)
                {
                    // Live rediscount uses UCFilterCombox0 with its date picker hidden and option
                    // 33, the same code as the panel's own Option.
                    comboxFilterPanel = new UCFilterCombox0();
                    comboxFilterPanel.BlnShowDateControl = false;
                    comboxFilterPanel.Option = 33;

                    // Live tabs get the date band so the grid is built with a band header row; the
                    // history tabs leave VisibleDateBand as set by the control.
                    control.VisibleDateBand = true;
                    // Eight header titles are paired in order with Column0 to Column7.
                    AddControl(control, comboxFilterPanel
                        , "时间,方向,期限(天),利率(%),金额(百万元),承兑行类型,票据类型,质地品种"
                        , "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7");
                    // AddControl has already set ComboxFilterPanel by this point, which
                    // UpdateBillInfo0 reads when the response arrives.
                    SelectBillInfoData0();
                }
                else if (control.Name == BillControlPanel1.Name)
                {
                     comboxFilterPanel = new UCFilterCombox0();
                     comboxFilterPanel.BlnShowDateControl = false;
                     comboxFilterPanel.Option = 34;

                     control.VisibleDateBand = true;
                     AddControl(control, comboxFilterPanel
                         , "时间,方向,期限(天),利率(%),金额(百万元),承兑行类型,票据类型,质地品种"
                         , "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7");
                    SelectBillInfoData1();
                }
                else if (control.Name == BillControlPanel2.Name)
                {
                    // Both Shibor tabs use UCFilterCombox2 and set no Option on it.
                    comboxFilterPanel = new UCFilterCombox2();
                    control.VisibleDateBand = true;
                    comboxFilterPanel.BlnShowDateControl = false;
                    // Nine Shibor columns, paired in order with Column0 to Column8.
                    AddControl(control, comboxFilterPanel
                        , "时间,报价机构,报价类型,期限,最新Shibor值(%),买入加点(bp),买入参考值(%),卖出加点(bp),卖出参考值(%)"
                        , "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8");
                    SelectBillInfoData2();
                }
                else if (control.Name == BillControlPanel3.Name)
                {
                    // Rediscount history shows the date picker and adds a leading trade-time
                    // column, giving nine columns rather than the live tab's eight.
                    comboxFilterPanel = new UCFilterCombox0();
                    comboxFilterPanel.BlnShowDateControl = true;
                    comboxFilterPanel.Option = 33;
                    AddControl(control, comboxFilterPanel, "成交时间,时间,方向,期限(天),利率(%),金额(百万元),承兑行类型,票据类型,质地品种"
                        , "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8");

                    // The first history query uses the filter panel's default date range,
                    // formatted as yyyyMMdd to match the report command.
                    string start = comboxFilterPanel.StartDate.ToString("yyyyMMdd");
                    string end = comboxFilterPanel.EndDate.ToString("yyyyMMdd");
                    SelectBillInfoData3(start, end);
                    // Only the three history panels get AddIcon and a QueryDataEvent handler; the
                    // live panels get neither.
                    control.AddIcon();
                    // The handler is attached only here, and this branch runs once per panel
                    // because IsInitComp is set afterwards; running it again would attach it twice
                    // and query twice.
                    control.QueryDataEvent += new BillQuotationMainControl.QueryData(control_QueryDataEvent);
                }
                else if (control.Name == BillControlPanel4.Name)
                {
                    // Repo history mirrors panel 3, with option 34 and the same nine columns.
                    comboxFilterPanel = new UCFilterCombox0();
                    comboxFilterPanel.Option = 34;
                    comboxFilterPanel.BlnShowDateControl = true;

                    AddControl(control, comboxFilterPanel
                    , "成交时间,时间,方向,期限(天),利率(%),金额(百万元),承兑行类型,票据类型,质地品种"
                    , "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8");

                    string start = comboxFilterPanel.StartDate.ToString("yyyyMMdd");
                    string end = comboxFilterPanel.EndDate.ToString("yyyyMMdd");
                    SelectBillInfoData4(start, end);
                    control.AddIcon();
                    control.QueryDataEvent += new BillQuotationMainControl.QueryData(control_QueryDataEvent);
                }
                else if (control.Name == BillControlPanel5.Name)
                {
                    // Shibor history shows the date picker and uses ten columns, the live Shibor
                    // set plus a leading trade-time column.
                    comboxFilterPanel = new UCFilterCombox2();
                    comboxFilterPanel.BlnShowDateControl = true;

                    AddControl(control, comboxFilterPanel
                            , "成交时间,时间,报价机构,报价类型,期限,最新Shibor值(%),买入加点(bp),买入参考值(%),卖出加点(bp),卖出参考值(%)"
                            , "Column0,Column1,Column2,Column3,Column4,Column5,Column6,Column7,Column8,Column9");

                    string start = comboxFilterPanel.StartDate.ToString("yyyyMMdd");
                    string end = comboxFilterPanel.EndDate.ToString("yyyyMMdd");
                    SelectBillInfoData5(start, end);
                    control.AddIcon();
                    control.QueryDataEvent += new BillQuotationMainControl.QueryData(control_QueryDataEvent);
                }

                //更新icontrol
                control.ComboxFilterPanel = comboxFilterPanel;

                // The link is two-way: the filter panel needs its owning control to push filtered
                // rows into that control's grid.
                comboxFilterPanel.BillQuotationMainControl = control;

            }
        }

        /// <summary>
        /// 查询事件
        /// </summary>
        /// <param name="control"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        void control_QueryDataEvent(BillQuotationMainControl control, DateTime startDate, DateTime endDate)
        {
            // Turns the picked range into yyyyMMdd strings and re-requests the history report of
            // the panel that raised the event; a panel matching none of the three history names is
            // ignored.
            if (control.Name == BillControlPanel3.Name)
            {      
                SelectBillInfoData3(startDate.ToString("yyyyMMdd"), endDate.ToString("yyyyMMdd"));
            }
            else if (control.Name == BillControlPanel4.Name)
            {
                SelectBillInfoData4(startDate.ToString("yyyyMMdd"), endDate.ToString("yyyyMMdd"));
            }
            else if (control.Name == BillControlPanel5.Name)
            {
                SelectBillInfoData5(startDate.ToString("yyyyMMdd"), endDate.ToString("yyyyMMdd")); 
            }
        }

        /// <summary>
        /// 筛选条件改变后更新表格显示
        /// </summary>
        /// <param name="control"></param>
        private void FilterChangedEvent(BillQuotationMainControl.IComboxFilterPanel control)
        {

        }

        /// <summary>
        /// 挂接筛选面板并创建表格
        /// </summary>
        /// <param name="control"></param>
        /// <param name="filterpanel"></param>
        /// <param name="header"></param>
        /// <param name="fileds"></param>
        private void AddControl(BillQuotationMainControl control, BillQuotationMainControl.IComboxFilterPanel filterpanel, string header, string fileds)
        {
            // A filter panel that is not a WinForms Control is still linked to the grid but is not
            // placed in PanelFilter.
            if (filterpanel is Control)
            {
                control.PanelFilter.Controls.Add(filterpanel as Control);
            }

            // Header and field lists are index-paired, so both strings must hold the same number
            // of comma-separated entries; a shorter field list throws on colnames[i].
            IList<string> columns = StringHelper.SplitString(header, ',');
            IList<string> colnames = StringHelper.SplitString(fileds, ',');

            // Maps each field name to its header title; CreateGridControl uses it to title the
            // grid columns.
            Dictionary<string, string> dicColumnTitles = new Dictionary<string, string>();
            Dictionary<string, string> dataBandColumns = null;
            // Set before the grid is built; CreateGridControl assigns the same panel again after
            // AddControl returns.
            control.ComboxFilterPanel = filterpanel;

            //至少有个提示列
            for (int i = 0; i < columns.Count; i++)
            {
                // Keyed by field name, so a repeated field name keeps only the last header title.
                dicColumnTitles[colnames[i]] = columns[i];
            }

            //是否有时间提示列
            if (control.VisibleDateBand)
            {
                // For the live rediscount tab this maps Column0 to Column7 all to the same empty
                // band name, so one band spans every column.
                dataBandColumns = new Dictionary<string, string>();
                // Every column is put in one band with an empty title.
                string databandName = "";
                for (int i = 0; i < columns.Count; i++)
                {
                    dataBandColumns[colnames[i]] = databandName;
                }
                control.GridTableView.CreateGridControl(dicColumnTitles, dataBandColumns, null);
            }
            else
            {
                // Tabs without the date band, which are the history tabs, use the two-argument
                // overload and get no band row.
                control.GridTableView.CreateGridControl(dicColumnTitles, null);
            }

            //序号控制
            control.GridTableView.GridShowIndicator = true;
        }
        #endregion

        #region 刷新数据
        /// <summary>
        /// 更新可查询行情1
        /// </summary>
        /// <param name="datatable"></param>
        private void UpdateBillInfo0(DataTable datatable)
        {
            // The filter panel keeps the raw table and applies its current filter, so a refresh
            // keeps what the user has selected. These callbacks assume CreateGridControl has
            // already set ComboxFilterPanel.
            BillControlPanel0.ComboxFilterPanel.DataTable = datatable;
            BillControlPanel0.ComboxFilterPanel.FilterDataTable();
        }

        /// <summary>
        /// Each UpdateBillInfoN writes only to panel N; the delegate passed in SelectBillInfoDataN
        /// decides which panel a response lands in.
        /// </summary>
        private void UpdateBillInfo1(DataTable datatable)
        {
            BillControlPanel1.ComboxFilterPanel.DataTable = datatable;
            BillControlPanel1.ComboxFilterPanel.FilterDataTable();
        }

        private void UpdateBillInfo2(DataTable datatable)
        {
            BillControlPanel2.ComboxFilterPanel.DataTable = datatable;
            BillControlPanel2.ComboxFilterPanel.FilterDataTable();
        }

        /// <summary>
        /// For history tabs this runs after the first default-range query and again after each
        /// query raised from the date panel.
        /// </summary>
        private void UpdateBillInfo3(DataTable datatable)
        {
            BillControlPanel3.ComboxFilterPanel.DataTable = datatable;
            BillControlPanel3.ComboxFilterPanel.FilterDataTable();
        }

        private void UpdateBillInfo4(DataTable datatable)
        {
            BillControlPanel4.ComboxFilterPanel.DataTable = datatable;
            BillControlPanel4.ComboxFilterPanel.FilterDataTable();
        }

        private void UpdateBillInfo5(DataTable datatable)
        {
            BillControlPanel5.ComboxFilterPanel.DataTable = datatable;
            BillControlPanel5.ComboxFilterPanel.FilterDataTable();
        }

        #endregion

        #region 控制面板改变
        /// <summary>
        /// Runs on every tab change and builds a panel at most once, because IsInitComp is set
        /// right after CreateGridControl.
        /// </summary>
        private void xtraTabControl1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            //检查本次选中的页面中的报价控件是否已经初始化，如果没有的话，需要创建
            EMTabPage page = e.TabPage;
            // Assumes each page holds its quotation control as its first child; a page with no
            // controls would throw here.
            if (page.Controls[0] is BillQuotationMainControl)
            {
                BillQuotationMainControl bqmc = page.Controls[0] as BillQuotationMainControl;
                if (bqmc != null)
                {
                    // Each grid is built lazily on first selection; the Visible check skips pages
                    // that are not shown yet, and they are built on a later selection.
                    if (!bqmc.IsInitComp && bqmc.Visible)
                    {
                        CreateGridControl(bqmc);
                        // Marked only after the build returns, so an exception in
                        // CreateGridControl leaves the panel unmarked and a later selection tries
                        // again.
                        bqmc.IsInitComp = true;
                        //选择查询时打开自动刷新
                        if (!timerRefreshData.Enabled)
                        {
                            // The first built tab of any kind starts the timer, including a
                            // history tab, although ticks only refresh live tabs.
                            timerRefreshData.Enabled = true;
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 自动刷新数据
        /// </summary>
        private void timerRefreshData_Tick(object sender, EventArgs e)
        {
            // Only the live tabs (0-2) refresh, and only while selected and already built; history
            // tabs reload only through their query event.
            if (this.BillControlPanel0.IsInitComp && xtraTabControl1.SelectedTabPage == BillPage0)
            {
                // SelectedTabPage is compared with each page field, so at most one of these three
                // requests is sent per tick.
                SelectBillInfoData0();
            }
            if (this.BillControlPanel1.IsInitComp && xtraTabControl1.SelectedTabPage == BillPage1)
            {
                SelectBillInfoData1();
            }
            if (this.BillControlPanel2.IsInitComp && xtraTabControl1.SelectedTabPage == BillPage2)
            {
                SelectBillInfoData2();
            }
        }
    }
}
