/*
 * Splits its client area into two news lists side by side, company news on the left and
 * announcements plus research reports on the right. The constructor builds both lists, gives each
 * the info types it shows and adds them to ControlBases. OnSizeChanged lays the two lists out
 * every time the control is resized.
 */
using LorreNor;
using SolveZa.CommonControls;
using SolveZa.Base;
using SolveZa.Service;
using System;
using System.Drawing;
using System.Windows.Forms;
using SolveZa.NewsReport;
using System.Collections.Generic;

namespace SolveZa.Controls
{
    public partial class CtrlNewsReportShow : CtrlCommon
    {
        NewsListViewWithTitleContainer newsListViewLeft;
        NewsListViewWithTitleContainer newsListViewRight;

        public CtrlNewsReportShow()
        {
            try
            {
                // A failure anywhere in this block is logged and swallowed, so the control is
                // still created, though possibly without one or both lists.
                this.InitializeComponent();

                // 左侧公司新闻
                this.newsListViewLeft = new NewsListViewWithTitleContainer("公司新闻", true, false, default(NewsListColumn), NewsListColumn.InfoType, NewsListColumn.Title);
                // 公司新闻 的信息类型就只有一个：证券公司新闻
                List<InfoMineOrg> infos = new List<InfoMineOrg>();
                // The left list is limited to the single GS type; the right list gets GG and YB.
                infos.Add(InfoMineOrg.GS);
                this.newsListViewLeft.InfoMineTypes = infos;
                // Each list gets this control as its parent, and being added to ControlBases is
                // what includes it in this control's handling of its child parts.
                this.newsListViewLeft.ParentControl = this;

                // 右侧公告、研报
                this.newsListViewRight = new NewsListViewWithTitleContainer("公告、研报", true, false, default(NewsListColumn), NewsListColumn.InfoType, NewsListColumn.Title);
                infos = new List<InfoMineOrg>();
                infos.Add(InfoMineOrg.GG);
                infos.Add(InfoMineOrg.YB);
                this.newsListViewRight.InfoMineTypes = infos;
                this.newsListViewRight.ParentControl = this;

                this.ControlBases.Add(newsListViewLeft);
                this.ControlBases.Add(newsListViewRight);
            }
            catch (Exception e)
            {
                LogUtilities.LogMessage(e.ToString());
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A zero width or height skips the layout and also skips base.OnSizeChanged.
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }

            // With an odd width the extra pixel goes to the right list: for a width of 519, the
            // left list is 259 wide and the right list starts at X + 259 and is 260 wide.
            int region = this.ClientRectangle.Width / 2; //左右显示区域，各占一半
            // Null checks cover a constructor that failed part way and left one or both lists
            // unset.
            if (newsListViewLeft != null)
                this.newsListViewLeft.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, region, this.ClientRectangle.Height);
            if (newsListViewRight != null)
            {
                this.newsListViewRight.ClientRectangle = new Rectangle(this.ClientRectangle.X + (this.ClientRectangle.Width / 2),
                    this.ClientRectangle.Y, this.ClientRectangle.Width - region,
                    this.ClientRectangle.Height);
            }

            base.OnSizeChanged(e);
        }

    }
}
