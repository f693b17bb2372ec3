/*
 * Shows two news lists side by side for the current security, each with its own title: news and
 * survey items on the left, latest notices and company reports on the right. Both lists are child
 * charts whose layout is recomputed on resize and which receive every incoming data packet
 * forwarded from this container.
 */
using System;
using System.Collections.Generic;
using SolveZa.Base;
using System.Windows.Forms;
using LorreNor;
using System.Drawing;
using EmQTCP;

namespace SolveZa.NewsReport
{
    class NewsReportTogetherContainer : QuoteControlBase
    {
        readonly NewsListViewWithTitleContainer newsListViewLeft;
        readonly NewsListViewWithTitleContainer newsListViewRight;

        public NewsReportTogetherContainer()
        {
            newsListViewLeft = new NewsListViewWithTitleContainer("新闻、提醒", true, false, new NewsListColumn[]
            {
                NewsListColumn.DateTime,
                NewsListColumn.InfoType,
                NewsListColumn.Title,
            });
            newsListViewLeft.InfoMineTypes = new List<InfoMineOrg>();
            newsListViewLeft.InfoMineTypes.Add(InfoMineOrg.CompanyNews);
            newsListViewLeft.InfoMineTypes.Add(InfoMineOrg.survey);
            newsListViewRight = new NewsListViewWithTitleContainer("公告、研报", true, false, new NewsListColumn[]
            {
                NewsListColumn.DateTime,
                NewsListColumn.InfoType,
                NewsListColumn.Title,
            });
            newsListViewRight.InfoMineTypes = new List<InfoMineOrg>();
            newsListViewRight.InfoMineTypes.Add(InfoMineOrg.LatestNotice);
            newsListViewRight.InfoMineTypes.Add(InfoMineOrg.CompanyReport);
            Charts.Add(newsListViewLeft);
            Charts.Add(newsListViewRight);
        }
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Splits the width in half, and the left list is one pixel narrower to leave a
            // divider. Example: width 801 gives a left list of width 399 at X and a right list of
            // width 400 starting at X + 400.
            int newsListRight = this.ClientRectangle.Width / 2;
            if (newsListViewLeft != null)
                newsListViewLeft.ClientRectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y, newsListRight - 1, this.ClientRectangle.Height);
            if (newsListViewRight != null)
                newsListViewRight.ClientRectangle = new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width / 2, this.ClientRectangle.Y, newsListRight, this.ClientRectangle.Height);
        }
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Forwards each packet unchanged to every child that is a QuoteControlBase; each list
            // does its own filtering.
            for (int i = 0; i < Charts.Count; i++)
            {
                if (Charts[i] is QuoteControlBase)
                {
                    ((QuoteControlBase)Charts[i]).Cm_DoCMReceiveData(sender, e);
                }
            }
        }
    }
}
