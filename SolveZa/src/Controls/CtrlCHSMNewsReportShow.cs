/*
 * Builds a composite control that holds three news report containers, for company announcements,
 * research reports and company news, in the base control's ControlBases collection. The
 * constructor gives each container a title, a left-aligned and vertically centered title format, a
 * one-entry InfoMineOrg list as its category, and this control as parent. It then adds them in the
 * order notice, research, news. Any exception during construction is logged instead of rethrown,
 * so the control can end up with none of the containers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LorreNor;

namespace SolveZa.Controls
{
    public class CtrlCHSMNewsReportShow : Base.CtrlCommon
    {

        NewsReport.NewsReportContainer notice; // 公司公告
        NewsReport.NewsReportContainer research; // 研究报告 Type = 3
              
       

        NewsReport.NewsReportContainer news;  // 公司新闻

        /// <summary>
        /// Created by InitializeComponent and released in Dispose when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public CtrlCHSMNewsReportShow()
        {
            try
            { 
                InitializeComponent();

                notice = new SolveZa.NewsReport.NewsReportContainer();
                notice.Title = "公司公告";
                notice.TitleLocation = QuoteDrawService.StringFormat_VCenter_HLeft;
                notice.InfoType = new List<InfoMineOrg>();
                notice.InfoType.Add(InfoMineOrg.Notice );
                notice.ParentControl = this;

                research = new SolveZa.NewsReport.NewsReportContainer();  
                research.Title = "研究报告";
                research.TitleLocation = QuoteDrawService.StringFormat_VCenter_HLeft;
                research.InfoType = new List<InfoMineOrg>();
                research.InfoType.Add(InfoMineOrg.Research);
                research.ParentControl = this;

                news = new SolveZa.NewsReport.NewsReportContainer();
                news.Title = "公司新闻";
                news.TitleLocation = QuoteDrawService.StringFormat_VCenter_HLeft;
                news.InfoType = new List<InfoMineOrg>();
                news.InfoType.Add(InfoMineOrg.News);
                news.ParentControl = this;     
               
                // The adds come only after all three containers are configured, so an exception
                // while configuring leaves ControlBases without any of them.
                this.ControlBases.Add(notice);
                this.ControlBases.Add(research);
                this.ControlBases.Add(news); 
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.ToString());
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
