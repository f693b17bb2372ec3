/*
 * Hosts four lending-quote views in a tab control: latest, intraday, history and intraday history.
 * All four views are built when the panel is constructed, and each is placed on its page lazily.
 * The selection handler then resumes the ThreadQueryClass on the selected page and suspends the
 * rest. LoadIn and LoadOut act only on the selected page when the whole panel is shown or hidden.
 * Dispose releases the four views directly, then the tab control and pages, and logs any failure.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using CyriTo;
using PriroVel;

namespace RenmeDor
{
    /// <summary>
    /// Four tabs: latest, intraday, history and intraday history. Every tab's control is created
    /// with the panel, but it is added to its page only when that tab is first selected. The
    /// latest-quote control is added at Load.
    /// </summary>
    public class LendingQuotations : CyriTo.ControlBase
    {
        private IContainer components;
        private CyriTo.EMTabControl xtraTabControl1;
        private CyriTo.EMTabPage xtraTabPage1;

        #region 用户控件
        /// <summary>
        /// The latest and intraday views are the same LastestQuoControl type, told apart only by
        /// the ControlType each gets. The two history views differ in the same way.
        /// </summary>
        private LastestQuoControl lastestQuoControl = new LastestQuoControl(ControlType.LendingQuotations);
        private LastestQuoControl inDayQuoControl = new LastestQuoControl(ControlType.LendingRiNei);
        private HistoryQuoControl historyQuoControl = new HistoryQuoControl(ControlType.LendingQuotations);
        private HistoryQuoControl historyQuoControlInday = new HistoryQuoControl(ControlType.LendingQuotationsInDay);
        private CyriTo.EMTabPage xtraTabPage3;
        private CyriTo.EMTabPage xtraTabPage4;
        private CyriTo.EMTabPage xtraTabPage2;
        #endregion
        public LendingQuotations()
        {
            this.InitializeComponent();
            this.Load += new EventHandler(LendingQuotations_Load);
        }

        private void LendingQuotations_Load(object sender, EventArgs e)
        {
            xtraTabPage1.Controls.Add(lastestQuoControl);
            // The handler is attached here, at Load, so the tab selection set inside
            // InitializeComponent does not run it.
            this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
        }

        private void xtraTabControl1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // A page counts as unvisited while its Controls collection is empty, so each control
            // is added only once.
            if (this.xtraTabControl1.SelectedTabPageIndex == 1 && this.xtraTabPage2.Controls.Count == 0)
            {
                // Indexes follow the AddRange order in InitializeComponent: index 1 is
                // xtraTabPage2, 2 is xtraTabPage3 and 3 is xtraTabPage4. Reordering the pages
                // there would put views on the wrong tabs.
                this.xtraTabPage2.Controls.Add(this.inDayQuoControl);
            }
            if (this.xtraTabControl1.SelectedTabPageIndex == 2 && this.xtraTabPage3.Controls.Count == 0)
            {
                 this.xtraTabPage3.Controls.Add(this.historyQuoControl);
            }
            if (this.xtraTabControl1.SelectedTabPageIndex == 3 && this.xtraTabPage4.Controls.Count == 0)
            {
                this.xtraTabPage4.Controls.Add(this.historyQuoControlInday);
            }
            // Each filled page whose first control is a ThreadQueryClass is resumed if it is
            // selected and suspended otherwise, so only the visible tab keeps refreshing. Pages
            // with any other first control are skipped.
            foreach (EMTabPage tabPage in this.xtraTabControl1.TabPages)
            {
                // Pages not yet visited have no view to pause, so they are skipped.
                if (tabPage.Controls.Count == 0)
                {
                    continue;
                }
                // Each page is given exactly one view, so the first control is that view. A view
                // that is not a ThreadQueryClass casts to null.
                ThreadQueryClass quo = tabPage.Controls[0] as ThreadQueryClass;
                if (quo == null)
                {
                    continue;
                }
                // Pages are compared by reference against the control's current selection.
                if (tabPage == this.xtraTabControl1.SelectedTabPage)
                {
                    // For example, moving from tab 0 to tab 2 resumes the history view on
                    // xtraTabPage3. It also suspends the latest view on xtraTabPage1, and the
                    // intraday view on xtraTabPage2 if that page was filled earlier.
                    quo.ResumeThread();
                }
                else
                {
                    quo.SuspendThread();
                }
            }
        }

        /// <summary>
        /// When the panel is shown again, only the selected page resumes. The other pages stay as
        /// the selection handler left them.
        /// </summary>
        private void LendingQuotations_LoadIn(object sender, EventArgs e)
        {
            // A selected page that holds no view yet is skipped, so no thread is started for it.
            if (xtraTabControl1.SelectedTabPage != null && xtraTabControl1.SelectedTabPage.Controls.Count > 0)
            {
                ThreadQueryClass quo = xtraTabControl1.SelectedTabPage.Controls[0] as ThreadQueryClass;
                if (quo != null)
                {
                    quo.ResumeThread();
                }
            }
        }

        /// <summary>
        /// When the panel is hidden, the selected page is suspended, so no tab keeps refreshing.
        /// </summary>
        private void LendingQuotations_LoadOut(object sender, EventArgs e)
        {
            if (xtraTabControl1.SelectedTabPage != null && xtraTabControl1.SelectedTabPage.Controls.Count > 0)
            {
                // Only the selected view is suspended here. The others were already suspended by
                // the selection handler when they lost the selection.
                ThreadQueryClass quo = xtraTabControl1.SelectedTabPage.Controls[0] as ThreadQueryClass;
                if (quo != null)
                    quo.SuspendThread();
            }
        }

        protected override void Dispose(bool disposing)
        {

            try
            {
                // The quote controls are disposed explicitly because pages never visited do not
                // hold them, and disposing the pages would miss them. Setting each to null makes a
                // second Dispose skip it.
                if (lastestQuoControl != null)
                {
                    lastestQuoControl.Dispose();
                    lastestQuoControl = null;
                }
                if (inDayQuoControl != null)
                {
                    inDayQuoControl.Dispose();
                    inDayQuoControl = null;
                }
                if (historyQuoControl != null)
                {
                    historyQuoControl.Dispose();
                    historyQuoControl = null;
                }
                if (historyQuoControlInday != null)
                {
                    historyQuoControlInday.Dispose();
                    historyQuoControlInday = null;
                }                
                // The tab control and pages are disposed whether disposing is true or false. Only
                // components depends on that flag.
                if (this.xtraTabControl1 != null)
                {
                    this.xtraTabControl1.Dispose();
                }
                if (this.xtraTabPage1 != null)
                {
                    this.xtraTabPage1.Dispose();
                }
                if (this.xtraTabPage3 != null)
                {
                    this.xtraTabPage3.Dispose();
                }
                if (this.xtraTabPage4 != null)
                {
                    this.xtraTabPage4.Dispose();
                }
                if (this.xtraTabPage2 != null)
                {
                    this.xtraTabPage2.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // An exception from any step jumps here, so the steps after it, base.Dispose
                // included, do not run. The error is logged and not rethrown.
                LanraVel.LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LanraVel.LogScope.Error);
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.xtraTabPage4 = new CyriTo.EMTabPage();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.Size = new System.Drawing.Size(636, 690);
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.OffsetProportional;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3,
            this.xtraTabPage4});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(636, 670);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "最新行情";
            this.xtraTabPage1.Title = "最新行情";
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(636, 670);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "日内行情";
            this.xtraTabPage2.Title = "日内行情";
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(636, 670);
            this.xtraTabPage3.TabIndex = 2;
            this.xtraTabPage3.Text = "历史行情";
            this.xtraTabPage3.Title = "历史行情";
            // 
            // xtraTabPage4
            // 
            this.xtraTabPage4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new System.Drawing.Size(636, 670);
            this.xtraTabPage4.TabIndex = 3;
            this.xtraTabPage4.Text = "历史日内行情";
            this.xtraTabPage4.Title = "历史日内行情";
            // 
            // LendingQuotations
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "LendingQuotations";
            this.Size = new System.Drawing.Size(636, 690);
            this.Load += new System.EventHandler(this.LendingQuotations_Load);
            this.LoadOut += new System.EventHandler(this.LendingQuotations_LoadOut);
            this.LoadIn += new System.EventHandler(this.LendingQuotations_LoadIn);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion



    }
}
