/*
 * Hosts two forecast views on a tab control whose headers sit at the bottom. The China macro view
 * is built with the form and sits on the first page. The macro-and-market view is created only
 * when the second page is first selected. Detail requests from the macro view open a new
 * DetailForm. Load positions the splitters of whichever views exist. Dispose releases the tabs and
 * views and nulls their fields, so repeated calls skip them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PriviVio
{
    /// <summary>
    /// 宏观预测主界面
    /// </summary>
    public class MacroMainForm : CyriTo.ControlBase
    {
        private System.ComponentModel.IContainer components = null;
        private CyriTo.EMTabControl xtraTabControl1;
        private CyriTo.EMTabPage xtraTabPage2;
        private CyriTo.EMTabPage xtraTabPage1;
        /// <summary>
        /// Stays null until the tab handler creates it, which is why Load and Dispose both test it
        /// first.
        /// </summary>
        private Forecast marketForecast = null;
        /// <summary>
        /// Created in InitializeComponent; the constructor subscribes to its QueryDetailInfo event,
        /// so it must exist before that line runs.
        /// </summary>
        private Forecast macroForecast = null;
        /// <summary>
        /// Releases the tab control, both tab pages and both forecast views even when disposing is
        /// false. Any exception is logged rather than rethrown, so base disposal is skipped if an
        /// earlier step throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (xtraTabControl1 != null)
                {
                    xtraTabControl1.Dispose();
                    xtraTabControl1 = null;
                }
                if (xtraTabPage2 != null)
                {
                    xtraTabPage2.Dispose();
                    xtraTabPage2 = null;
                }
                if (xtraTabPage1 != null)
                {
                    xtraTabPage1.Dispose();
                    xtraTabPage1 = null;
                }
                if (marketForecast != null)
                {
                    marketForecast.Dispose();
                    marketForecast = null;
                }
                if (macroForecast != null)
                {
                    macroForecast.Dispose();
                    macroForecast = null;
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                LanraVel.LogWriter.Write("宏观预测： Dispose--", ex.Message + Environment.NewLine + ex.StackTrace,
                    LanraVel.LogScope.System);
            }
        }

        private void InitializeComponent()
        {
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.macroForecast = new PriviVio.Forecast(PriviVio.Model.ForecastViewType.ChinaMacro);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // monthForecast
            // 
            this.macroForecast.Dock = System.Windows.Forms.DockStyle.Fill;
            this.macroForecast.Location = new System.Drawing.Point(0, 0);
            this.macroForecast.Margin = new System.Windows.Forms.Padding(0);
            this.macroForecast.Name = "monthForecast";
            this.macroForecast.Size = new System.Drawing.Size(587, 491);
            this.macroForecast.TabIndex = 0;
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.xtraTabPage1.Controls.Add(this.macroForecast);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Size = new System.Drawing.Size(587, 491);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "中国宏观预测";
            this.xtraTabPage1.Title = "中国宏观预测";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Selected = true;
            this.xtraTabPage2.Size = new System.Drawing.Size(587, 491);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "宏观预测与证券市场";
            this.xtraTabPage2.Title = "宏观预测与证券市场";
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(229)))), ((int)(((byte)(232)))));
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Bottom;
            this.xtraTabControl1.Location = new System.Drawing.Point(245, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage2;
            this.xtraTabControl1.SelectedTabPageIndex = 1;
            this.xtraTabControl1.Size = new System.Drawing.Size(587, 511);
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.Fill;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
            // 
            // MacroMainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.xtraTabControl1.ShowBorder = false;
            this.Name = "MacroMainForm";
            this.Size = new System.Drawing.Size(832, 511);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        public MacroMainForm()
        {
            // The selection handler is attached only after InitializeComponent has already
            // selected the second page, so that first selection does not create the market view.
            InitializeComponent();
            this.Load += MacroMainForm_Load;
            // A detail request from the macro view opens a new DetailForm for that report period
            // and index code.
            this.macroForecast.QueryDetailInfo += new PriviVio.Model.IDelegate.QueryDetailInfoDelegate(this.QueryDetailInfo);

        }

        void MacroMainForm_Load(object sender, EventArgs e)
        {
            this.macroForecast.SettingSpliterContainerPosition();
            // The market view exists only after the second tab has been selected, so it may still
            // be null at load time.
            if (this.marketForecast != null)
            {
                this.marketForecast.SettingSpliterContainerPosition();
            }
        }
        private void QueryDetailInfo(string baogaoqi, string indexCode)
        {
            // Each request creates a separate DetailForm; this form keeps no reference to it, and
            // baogaoqi and indexCode are passed through unchanged.
            PriviVio.DetailForm view = new PriviVio.DetailForm();
            view.QueryDetailInfo(baogaoqi, indexCode);
        }

        /// <summary>
        /// The market view is built lazily the first time tab index 1 is selected. The null check
        /// ensures it is created only once.
        /// </summary>
        private void xtraTabControl1_TabPageSelectionChanged(CyriTo.EMTabPageChangedEventArgs e)
        {
            // Both conditions are needed: returning to page 1 or reselecting page 2 after the view
            // exists does nothing.
            if (this.xtraTabControl1.SelectedTabPageIndex == 1 && marketForecast == null)
            {
                this.marketForecast = new PriviVio.Forecast(PriviVio.Model.ForecastViewType.MacroAndMarket);

                this.marketForecast.Dock = System.Windows.Forms.DockStyle.Fill;
                this.marketForecast.Location = new System.Drawing.Point(0, 0);
                this.marketForecast.Margin = new System.Windows.Forms.Padding(0);
                this.marketForecast.Name = "yearForecast";
                this.marketForecast.Size = new System.Drawing.Size(587, 491);
                this.marketForecast.TabIndex = 1;
                // The view must be on the page before the splitter call on the next line.
                this.xtraTabPage2.Controls.Add(this.marketForecast);
                // The splitter is positioned after the view is added to the page, the same way
                // Load does for the macro view.
                this.marketForecast.SettingSpliterContainerPosition();
            }
        }

    }
}
