/*
 * Lets the user split, merge, fill and clear rectangular regions through a right-click menu. Each
 * region holds one chart in SelectedIChartRect.Chart, and filling a region first tears down the
 * chart already there. A quote report added this way forwards its selected code to the other
 * charts. SetContainerActive and SetContainerDeactive start and stop the work threads of the quote
 * reports in Charts, and Dispose detaches the menu handler.
 */
using LorreNor;
using SolveZa.Base;
using SolveZa.ReportForm;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SolveZa.SplitRec
{
    /// <summary>
    /// SplitRectangle机制分割容器
    /// </summary>
    class SplitRecContainer : SplitRecContainerBase
    {
        /// <summary>
        /// Right-click menu. Items are matched by their Text in cms_ItemClicked, so a caption must
        /// be changed in both places.
        /// </summary>
        ContextMenuStrip cms;
        public SplitRecContainer()
        {
            cms = new ContextMenuStrip();
            cms.Items.Add("左右分割区域");
            cms.Items.Add("上下分割区域");
            cms.Items.Add("合并相邻区域");
            cms.Items.Add("清空内容");
            cms.Items.Add("加入自选股报价");
            cms.Items.Add("加入走势K线");
            cms.ItemClicked += new ToolStripItemClickedEventHandler(cms_ItemClicked);
        }

        private void cms_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Every menu action needs a selected region.
            if (SelectedIChartRect == null)
                return;

            switch (e.ClickedItem.Text)
            {
                case "加入自选股报价":
                    // Choosing the type already in the region does nothing, which keeps its data
                    // and subscriptions.
                    if (SelectedIChartRect.Chart is CHSM_QuoteReportContainer)
                        return;

                    DeleteSelectedContainer();
                    //加入自选股报价
                    var cont = new CHSM_QuoteReportContainer();
                    cont.ParentControl = this.ParentControl;
                    // The report's row selection is routed to _ReportContainer_CodeSelectChanged
                    // so the other regions follow it.
                    cont.ReportContainer.CodeSelectChanged
                        += new CodeSelectChangedHandler(_ReportContainer_CodeSelectChanged);

                    // The request, subscription and work thread started below are what
                    // DeleteSelectedContainer and SetContainerDeactive undo, by stopping the
                    // thread and cancelling the subscription.
                    SelectedIChartRect.Chart = cont;
                    cont.ReportContainer.RequestData();
                    cont.ReportContainer.SubscribeData();
                    cont.ReportContainer.StartWorkThread();

                    InvalidateRegion(this);
                    return;
                case "加入走势K线":
                    if (SelectedIChartRect.Chart is KLineAndTrendContainer)
                        return;

                    DeleteSelectedContainer();
                    // Unlike the quote report, the trend chart is placed without requesting data
                    // here.
                    var kt = new KLineAndTrendContainer(true, true);
                    kt.ParentControl = this.ParentControl;
                    SelectedIChartRect.Chart = kt;

                    InvalidateRegion(this);
                    return;
                case "左右分割区域":
                    // The current chart goes to the first half and null leaves the second half
                    // empty; true asks for a left-right split, while the false below asks for
                    // top-bottom.
                    var lst = new List<QuoteChartBase>();
                    lst.Add(SelectedIChartRect.Chart);
                    lst.Add(null);
                    Splitrectangle(SelectedIChartRect.Rec, lst, true);
                    return;
                case "上下分割区域":
                    var l2 = new List<QuoteChartBase>();
                    l2.Add(SelectedIChartRect.Chart);
                    l2.Add(null);

                    Splitrectangle(SelectedIChartRect.Rec, l2, false);
                    return;
                case "合并相邻区域":
                    // The selected region's chart is torn down and the view redrawn only when
                    // ConbineIChart reports a merge.
                    if (ConbineIChart(SelectedIChartRect.Rec))
                    {
                        DeleteSelectedContainer();
                        InvalidateRegion(this);
                    }
                    return;
                case "清空内容":
                    DeleteSelectedContainer();
                    InvalidateRegion(this);
                    return;
            }
        }

        /// <summary>
        /// Pushes the chosen code to every chart except quote reports, which keep their own sector
        /// tables; code 0 is ignored.
        /// </summary>
        void _ReportContainer_CodeSelectChanged(int codeSelect)
        {
            if (codeSelect == 0)
                return;
            foreach (var c in Charts)
            {
                if (!(c is CHSM_QuoteReportContainer))
                    c.SetCode(codeSelect, true);
            }
        }

        void DeleteSelectedContainer()
        {
            // Only a chart still listed in Charts is torn down. A quote report's work thread is
            // stopped before its subscription is cancelled, and the region is then left empty.
            if (SelectedIChartRect.Chart != null && Charts.Contains(SelectedIChartRect.Chart))
            {
                if (SelectedIChartRect.Chart is CHSM_QuoteReportContainer)//行情表处理
                {
                    (SelectedIChartRect.Chart as CHSM_QuoteReportContainer)
                        .ReportContainer.StopWorkThread();
                }

                if (SelectedIChartRect.Chart is QuoteControlBase)//订阅数据处理
                {
                    (SelectedIChartRect.Chart as QuoteControlBase)
                        .CancelSubscribeData();
                }

                SelectedIChartRect.Chart = null;
            }
        }

        public void SetContainerActive()
        {
            foreach (var c in Charts)
            {
                if (c is CHSM_QuoteReportContainer)
                {
                    var cont = c as CHSM_QuoteReportContainer;
                    cont.ReportContainer.StartWorkThread();
                }
            }
        }
        public void SetContainerDeactive()
        {
            foreach (var c in Charts)
            {
                if (c is CHSM_QuoteReportContainer)
                {
                    var cont = c as CHSM_QuoteReportContainer;
                    cont.ReportContainer.StopWorkThread();
                }
            }
        }
        public override void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            // A right click while the menu is hidden opens it at the cursor, converted from parent
            // coordinates to screen coordinates. Any other click, including a second right click,
            // hides it.
            if (cms.Visible == false && e.Button == MouseButtons.Right)
            {
                cms.Show(ParentControl.PointToScreen(e.Location));
            }
            else
            {
                cms.Hide();
            }
        }
        public override void Dispose()
        {
            // A new delegate for the same method and target removes the handler added in the
            // constructor.
            cms.ItemClicked -= new ToolStripItemClickedEventHandler(cms_ItemClicked);
            base.Dispose();
        }
    }
}
