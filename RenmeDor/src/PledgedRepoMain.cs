/*
 * Shows four quote views in a four-page tab panel and keeps only the view on the selected page
 * running its query thread. The constructor builds the tabs in InitializeComponent and hooks Load.
 * Load attaches the first view and only then subscribes to selection changes. The selection
 * handler attaches each other view on the first visit to its page, then resumes the selected view
 * and suspends the rest. LoadIn and LoadOut do the same for the selected view alone when the whole
 * panel is shown or hidden.
 */
namespace RenmeDor
{
    using CyriTo;
    using LanraVel;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    /// <summary>
    /// A ControlBase panel whose LoadIn and LoadOut events, wired in InitializeComponent, drive the
    /// thread state of the selected page's view.
    /// </summary>
    public class PledgedRepoMain : ControlBase
    {
        private IContainer components;
        private EMTabControl xtraTabControl1;
        private EMTabPage xtraTabPage1;
        private EMTabPage xtraTabPage2;
        private EMTabPage xtraTabPage3;
        private EMTabPage xtraTabPage4;
        /// <summary>
        /// All four views are constructed with the panel, but each is attached to its page only
        /// when that tab is first opened.
        /// </summary>
        private LastestQuoControl lastestQuoControl = new LastestQuoControl(ControlType.PledgedRepo);
        /// <summary>
        /// Attached to the second page, index 1.
        /// </summary>
        private LastestQuoControl inDayQuoControl = new LastestQuoControl(ControlType.PledgedRiNei);
        /// <summary>
        /// Attached to the third page, index 2.
        /// </summary>
        private HistoryQuoControl historyQuoControl = new HistoryQuoControl(ControlType.PledgedRepo);
        /// <summary>
        /// Attached to the fourth page, index 3, and built with the in-day history control type.
        /// </summary>
        private HistoryQuoControl historyQuoControlInday = new HistoryQuoControl(ControlType.PledgedRepoHistoryInDay);

        public PledgedRepoMain()
        {
            this.InitializeComponent();
            // Load is hooked after InitializeComponent, so the tab pages already exist when the
            // handler adds the first view.
            base.Load += new EventHandler(this.PledgedRepoMain_Load);
        }

        private void PledgedRepoMain_Load(object sender, EventArgs e)
        {
            // The first page is selected from the start, so its view is attached here rather than
            // on a selection change.
            this.xtraTabPage1.Controls.Add(this.lastestQuoControl);
            // The handler is attached only after the first view is in place, so no selection
            // change before load attaches or suspends any view.
            this.xtraTabControl1.TabPageSelectionChanged += new EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
        }

        private void PledgedRepoMain_LoadIn(object sender, EventArgs e)
        {
            // Only the selected page's view is resumed when this panel is shown. A page whose view
            // is not attached yet, or whose first control is not a ThreadQueryClass, is skipped.
            if ((this.xtraTabControl1.SelectedTabPage != null) && (this.xtraTabControl1.SelectedTabPage.Controls.Count > 0))
            {
                // Index 0 is used because this class adds exactly one control to each page.
                ThreadQueryClass class2 = this.xtraTabControl1.SelectedTabPage.Controls[0] as ThreadQueryClass;
                if (class2 != null)
                {
                    class2.ResumeThread();
                }
            }
        }

        /// <summary>
        /// Called when the panel is hidden: only the selected view is suspended here, because views
        /// on other pages were left suspended by the last selection change.
        /// </summary>
        private void PledgedRepoMain_LoadOut(object sender, EventArgs e)
        {
            if ((this.xtraTabControl1.SelectedTabPage != null) && (this.xtraTabControl1.SelectedTabPage.Controls.Count > 0))
            {
                ThreadQueryClass class2 = this.xtraTabControl1.SelectedTabPage.Controls[0] as ThreadQueryClass;
                if (class2 != null)
                {
                    class2.SuspendThread();
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                // The views are disposed here directly because any not yet attached to a page are
                // not reached through the tab control. Nulling them makes a repeated Dispose skip
                // them.
                if (this.lastestQuoControl != null)
                {
                    this.lastestQuoControl.Dispose();
                    this.lastestQuoControl = null;
                }
                if (this.inDayQuoControl != null)
                {
                    this.inDayQuoControl.Dispose();
                    this.inDayQuoControl = null;
                }
                if (this.historyQuoControl != null)
                {
                    this.historyQuoControl.Dispose();
                    this.historyQuoControl = null;
                }
                if (this.historyQuoControlInday != null)
                {
                    this.historyQuoControlInday.Dispose();
                    this.historyQuoControlInday = null;
                }
                if (this.xtraTabControl1 != null)
                {
                    this.xtraTabControl1.Dispose();
                }
                if (this.xtraTabPage1 != null)
                {
                    this.xtraTabPage1.Dispose();
                }
                if (this.xtraTabPage2 != null)
                {
                    this.xtraTabPage2.Dispose();
                }
                if (this.xtraTabPage3 != null)
                {
                    this.xtraTabPage3.Dispose();
                }
                if (this.xtraTabPage4 != null)
                {
                    this.xtraTabPage4.Dispose();
                }
                // The components container is disposed only on an explicit Dispose, not on the
                // finalizer path.
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                // An exception from any step above is logged and not rethrown, and the steps after
                // it, including base.Dispose, do not run.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Log);
            }
        }

        /// <summary>
        /// Each view is attached the first time its tab is selected, and the Count check keeps a
        /// repeat visit from adding it twice. Index 0 needs no branch because the first page's view
        /// is attached on load. After that, every page holding a view is visited so that only the
        /// selected one keeps refreshing and all others are suspended.
        /// </summary>
        private void xtraTabControl1_TabPageSelectionChanged(EMTabPageChangedEventArgs e)
        {
            // For example, opening the third tab for the first time gives SelectedTabPageIndex 2
            // and an empty xtraTabPage3, so historyQuoControl is added; a later visit finds Count
            // 1 and skips the add.
            if ((this.xtraTabControl1.SelectedTabPageIndex == 1) && (this.xtraTabPage2.Controls.Count == 0))
            {
                this.xtraTabPage2.Controls.Add(this.inDayQuoControl);
            }
            if ((this.xtraTabControl1.SelectedTabPageIndex == 2) && (this.xtraTabPage3.Controls.Count == 0))
            {
                this.xtraTabPage3.Controls.Add(this.historyQuoControl);
            }
            if ((this.xtraTabControl1.SelectedTabPageIndex == 3) && (this.xtraTabPage4.Controls.Count == 0))
            {
                this.xtraTabPage4.Controls.Add(this.historyQuoControlInday);
            }
            // This loop runs after the attach step, so a view added to the selected page just
            // above is resumed in the same pass.
            foreach (EMTabPage page in this.xtraTabControl1.TabPages)
            {
                if (page.Controls.Count != 0)
                {
                    ThreadQueryClass class2 = page.Controls[0] as ThreadQueryClass;
                    if (class2 != null)
                    {
                        if (page == this.xtraTabControl1.SelectedTabPage)
                        {
                            class2.ResumeThread();
                        }
                        else
                        {
                            // Every unselected view is suspended on each change, including views
                            // that were already suspended.
                            class2.SuspendThread();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the four pages with indices 0 to 3, which the selection handler tests by number,
        /// so their order in AddRange must stay as it is. It also makes the first page the selected
        /// one, which PledgedRepoMain_Load relies on when it attaches the first view directly, and
        /// it wires LoadIn and LoadOut.
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new EMTabControl();
            this.xtraTabPage1 = new EMTabPage();
            this.xtraTabPage2 = new EMTabPage();
            this.xtraTabPage3 = new EMTabPage();
            this.xtraTabPage4 = new EMTabPage();
            this.xtraTabControl1.BeginInit();
            this.xtraTabControl1.SuspendLayout();
            base.SuspendLayout();
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = DockStyle.Fill;
            this.xtraTabControl1.Font = new Font("Tahoma", 8.25f);
            this.xtraTabControl1.HeaderPosition = TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.Size = new Size(0x394, 0x1b9);
            this.xtraTabControl1.TabHeaderStyle = TabHeaderStyle.Line;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabPage1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new Size(0x394, 0x1a5);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "最新行情";
            this.xtraTabPage1.Title = "最新行情";
            this.xtraTabPage2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new Size(0x394, 0x1a5);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "日内行情";
            this.xtraTabPage2.Title = "日内行情";
            this.xtraTabPage3.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new Size(0x394, 0x1a5);
            this.xtraTabPage3.TabIndex = 2;
            this.xtraTabPage3.Text = "历史行情查询";
            this.xtraTabPage3.Title = "历史行情查询";
            this.xtraTabPage4.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.xtraTabPage4.IsDrawn = true;
            this.xtraTabPage4.Name = "xtraTabPage4";
            this.xtraTabPage4.Size = new Size(0x394, 0x1a5);
            this.xtraTabPage4.TabIndex = 3;
            this.xtraTabPage4.Text = "历史日内行情查询";
            this.xtraTabPage4.Title = "历史日内行情查询";
            EMTabPage[] pages = new EMTabPage[] { this.xtraTabPage1, this.xtraTabPage2, this.xtraTabPage3, this.xtraTabPage4 };
            this.xtraTabControl1.TabPages.AddRange(pages);
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.xtraTabControl1);
            base.Name = "PledgedRepoMain";
            base.Size = new Size(0x394, 0x1b9);
            base.LoadOut += new EventHandler(this.PledgedRepoMain_LoadOut);
            base.LoadIn += new EventHandler(this.PledgedRepoMain_LoadIn);
            this.xtraTabControl1.EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
