/*
 * Builds a side panel with a tab control filling the top, a splitter, and a stock list docked at
 * the bottom. The first tab holds the indicator tree and the second holds templates. The templates
 * control is created late: Load sizes both tab pages and posts DelayLoad to the message queue.
 * DelayLoad then creates the control, adds it to its tab page and raises DelayLoadComplete. Until
 * that point the MyTemplates property returns null, while IndicatorsTree and StockList are
 * available from construction.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WeltaTia.Component
{
    /// <summary>
    /// Side panel that holds the indicator tree and template tabs above a splitter, with the
    /// security list docked at the bottom.
    /// </summary>
    public class ToolBox : UserControl
    {
        /// <summary>
        /// The delegate has no parameters, so subscribers read anything they need through the
        /// panel's properties.
        /// </summary>
        public delegate void DelayLoadCompleteEventHandle();
        /// <summary>
        /// This multicast field backs the explicit event accessors. It is null while no handler is
        /// attached, which is why DelayLoad checks it before invoking.
        /// </summary>
        private DelayLoadCompleteEventHandle delayLoadCompleteHandlers;

        public MyTemplates MyTemplates
        {
            get { return myTemplates_ToolBox; }
        }

        public IndicatorsTree IndicatorsTree
        {
            get { return indicatorsTree_ToolBox; }
        }

        public StockList StockList
        {
            get { return stockList_ToolBox; }
        }


        public ToolBox()
        {
            InitializeComponent();
            Load += ToolBox_Load;
        }

        private void ToolBox_Load(object sender, EventArgs e)
        {
            // The 20 pixels taken from the height leave room for the tab headers above the pages.
            xtraTabPage_IndicatorsTree.Width = xtraTabControl_ToolBox.Width;
            xtraTabPage_IndicatorsTree.Height = xtraTabControl_ToolBox.Height - 20;

            xtraTabPage_MyTemplate.Width = xtraTabControl_ToolBox.Width;
            xtraTabPage_MyTemplate.Height = xtraTabControl_ToolBox.Height - 20;

            // BeginInvoke posts DelayLoad to the message queue, so the templates tab is built
            // after Load returns and the first paint is not held up.
            BeginInvoke(new DelayLoadEventHandle(DelayLoad));
        }

        /// <summary>
        /// BeginInvoke takes a Delegate, not a method group, so this private delegate type wraps
        /// DelayLoad for posting.
        /// </summary>
        private delegate void DelayLoadEventHandle();

        private void DelayLoad()
        {
            // MyTemplates is created here, not in InitializeComponent, so the MyTemplates property
            // returns null until DelayLoad has run. Callers should wait for DelayLoadComplete.
            myTemplates_ToolBox = new MyTemplates();
            myTemplates_ToolBox.Dock = DockStyle.Fill;
            // Once the page lays out its children, Dock Fill overrides Location and Size.
            myTemplates_ToolBox.Location = new Point(-1, -1);
            myTemplates_ToolBox.Margin = new Padding(0);
            myTemplates_ToolBox.Padding = new Padding(0);
            myTemplates_ToolBox.TemplatePath = null;
            myTemplates_ToolBox.BorderStyle = BorderStyle.None;
            this.xtraTabPage_MyTemplate.Controls.Add(this.myTemplates_ToolBox);
            myTemplates_ToolBox.Size = myTemplates_ToolBox.Size;
            // Subscribers are notified only after the templates control is added to its tab page.
            if (delayLoadCompleteHandlers != null)
            {
                // BeginInvoke runs this on the UI thread, so handlers may touch controls directly.
                // A handler that throws stops the handlers after it in the chain.
                delayLoadCompleteHandlers();
            }
        }

        /// <summary>
        /// Raised once the deferred MyTemplates control has been created and added.
        /// </summary>
        public event DelayLoadCompleteEventHandle DelayLoadComplete
        {
            // A handler attached after DelayLoad has run is never called, because the event is
            // raised only once. The accessors combine delegates into the plain field without
            // locking, so subscribe from the UI thread.
            add
            {
                delayLoadCompleteHandlers += value;
            }
            remove
            {
                delayLoadCompleteHandlers -= value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Disposal errors are logged and swallowed so that base.Dispose still runs.
                Load -= ToolBox_Load;
                // Each child is disposed one by one and its field set to null, so a repeated
                // Dispose skips it.
                if (xtraTabPage_IndicatorsTree != null)
                {
                    xtraTabPage_IndicatorsTree.Dispose();
                    xtraTabPage_IndicatorsTree = null;
                }

                // This field stays null when the panel is disposed before the posted DelayLoad has
                // run, and the check covers that case.
                if (myTemplates_ToolBox != null)
                {
                    myTemplates_ToolBox.Dispose();
                    myTemplates_ToolBox = null;
                }

                if (indicatorsTree_ToolBox != null)
                {
                    indicatorsTree_ToolBox.Dispose();
                    indicatorsTree_ToolBox = null;
                }

                if (stockList_ToolBox != null)
                {
                    stockList_ToolBox.Dispose();
                    stockList_ToolBox = null;
                }
                if (xtraTabControl_ToolBox != null)
                {
                    xtraTabControl_ToolBox.Dispose();
                    xtraTabControl_ToolBox = null;
                }
                if (xtraTabPage_MyTemplate != null)
                {
                    xtraTabPage_MyTemplate.Dispose();
                    xtraTabPage_MyTemplate = null;
                }
            }
            catch (Exception exp)
            {
                LanraVel.LogWriter.Write("数据浏览器：财务纵比dispose--", exp.Message + Environment.NewLine + exp.StackTrace, LanraVel.LogScope.Function);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private CyriTo.EMTabPage xtraTabPage_IndicatorsTree;
        private MyTemplates myTemplates_ToolBox;
        private IndicatorsTree indicatorsTree_ToolBox;
        private StockList stockList_ToolBox;
        public CyriTo.EMTabControl xtraTabControl_ToolBox;
        public CyriTo.EMTabPage xtraTabPage_MyTemplate;
        /// <summary>
        /// This splitter lies between the fill-docked tab control and the bottom-docked stock list.
        /// The stock list is added last and docks first, so dragging the splitter trades the stock
        /// list's height, 247 at start, against the tabs.
        /// </summary>
        private DevExpress.XtraEditors.SplitterControl splitterControl1;
        

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolBox));
            this.splitterControl1 = new DevExpress.XtraEditors.SplitterControl();
            this.xtraTabControl_ToolBox = new CyriTo.EMTabControl();
            this.xtraTabPage_IndicatorsTree = new CyriTo.EMTabPage();
            this.indicatorsTree_ToolBox = new WeltaTia.Component.IndicatorsTree();
            this.xtraTabPage_MyTemplate = new CyriTo.EMTabPage();
            this.stockList_ToolBox = new WeltaTia.Component.StockList();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl_ToolBox)).BeginInit();
            this.xtraTabControl_ToolBox.SuspendLayout();
            this.xtraTabPage_IndicatorsTree.SuspendLayout();
            this.xtraTabPage_MyTemplate.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl_ToolBox
            // 
            this.xtraTabControl_ToolBox.ShowTabHeader = true;
            this.xtraTabControl_ToolBox.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl_ToolBox.ShowBorder = false;
            this.xtraTabControl_ToolBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl_ToolBox.AddTab(xtraTabPage_IndicatorsTree, true);
            this.xtraTabControl_ToolBox.AddTab(xtraTabPage_MyTemplate, false);
            this.xtraTabControl_ToolBox.SelectedTabPage = xtraTabPage_IndicatorsTree;
            this.xtraTabPage_IndicatorsTree.Selected = true;

            // 
            // xtraTabPage_IndicatorsTree
            // 
            this.xtraTabPage_IndicatorsTree.Controls.Add(this.indicatorsTree_ToolBox);


            this.xtraTabPage_IndicatorsTree.Margin = new System.Windows.Forms.Padding(0);
            this.xtraTabPage_IndicatorsTree.Size = new System.Drawing.Size(251, 378);
            this.xtraTabPage_IndicatorsTree.Text = "待选指标";
            this.xtraTabPage_IndicatorsTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            // 
            // xtraTabPage_MyTemplate
            // 
            this.xtraTabPage_MyTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage_MyTemplate.Margin = new System.Windows.Forms.Padding(0);
            this.xtraTabPage_MyTemplate.Text = "我的模板";

            // 
            // indicatorsTree_ToolBox
            // 
            this.indicatorsTree_ToolBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.indicatorsTree_ToolBox.Location = new System.Drawing.Point(0, 0);
            this.indicatorsTree_ToolBox.Margin = new System.Windows.Forms.Padding(0);
            this.indicatorsTree_ToolBox.Padding = new System.Windows.Forms.Padding(0);
            this.indicatorsTree_ToolBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            // 
            // splitterControl1
            // 
            this.splitterControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            // 
            // stockList_ToolBox
            // 
            this.stockList_ToolBox.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stockList_ToolBox.Location = new System.Drawing.Point(0, 0);
            this.stockList_ToolBox.Margin = new System.Windows.Forms.Padding(0);
            this.stockList_ToolBox.Size = new System.Drawing.Size(257, 247);

            // 
            // ToolBox
            // 
            this.AutoScroll = true;
            this.Controls.Add(this.xtraTabControl_ToolBox);
            this.Controls.Add(this.splitterControl1);
            this.Controls.Add(this.stockList_ToolBox);
            this.Size = new System.Drawing.Size(257, 659);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl_ToolBox)).EndInit();
            this.xtraTabControl_ToolBox.ResumeLayout(false);
            this.xtraTabPage_IndicatorsTree.ResumeLayout(false);
            this.xtraTabPage_MyTemplate.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
