/*
 * Shows a grid of research report rows inside a quote panel, with two link-style buttons laid out
 * under it. The grid is filled by RequestData, which sends a report request and keeps its message
 * id. Cm_DoCMReceiveData accepts only the response carrying that id and rebuilds the rows in
 * ShowFundManager. A System.Timers.Timer repeats RequestData every 60 seconds between
 * StartWorkThread and StopWorkThread. Double-clicking a row sends a second request keyed by that
 * row's id. Its reply is marshalled onto the main form's thread, where the matching item is
 * opened. Mouse moves drive the hover highlight and cursor of the two buttons, and clicks open
 * their pages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Timers;
using CyriTo;
using LorreNor;
using SolveZa.Base;
using SolveZa.SimpleReportForm;
using SolveZa.Service;
using EmQTCP;

namespace SolveZa.FullView
{
    /// <summary>
    /// 个股分析里显示研究报告的容器
    /// </summary>
    internal class ResarchContainer : QuoteControlBase
    {
        #region Define
        /// <summary>
        /// 报表
        /// </summary>
        private SimpleReportFormContainer _ResearchContainer;
        /// <summary>
        /// 研究报告按钮
        /// </summary>
        private Rectangle _RecResearchReport;
        /// <summary>
        /// 分析师盈利预测按钮
        /// </summary>
        private Rectangle _RecProfitForecastReport;
        /// <summary>
        /// -查看更多研究报告按钮是否高亮
        /// </summary>
        private bool _BtnResearchReportActive = false;
        /// <summary>
        /// 分析师盈利预测按钮是否高亮
        /// </summary>
        private bool _BtnProfitForecastReportActive = false;
        /// <summary>
        /// 更新数据的Timer
        /// </summary>
        private System.Timers.Timer _requestTimer;
        /// <summary>
        /// 研究报告的数据
        /// </summary>
        private List<ResearchReportItem> _ReportSet;
        /// <summary>
        /// 点击资讯列表的项目请求的消息id
        /// </summary>
        private int infoRateMsgID = -1;
        /// <summary>
        /// 点击资讯列表的项目请求的资讯id
        /// </summary>
        private int infoRateCode;
        /// <summary>
        /// 点击资讯列表的项目请求的股票代码
        /// </summary>
        private string infoCode = string.Empty;
        /// <summary>
        /// 请求数据的对象
        /// </summary>
        private ReqResearchReportOrgDataPacket _ReqDataPacket;

        #endregion

        public ResarchContainer()
            : base()
        {
            //资讯
            _ResearchContainer = new SimpleReportFormContainer(MarketType.MTypeAStk, ReportConfigDefines.ST_AStock, ReportConfigDefines.Rep_ResearchReport);
            // STKLABEL holds each report's InfoCode (see ShowFundManager), so the rowKey passed to
            // the row events is that InfoCode.
            _ResearchContainer.KeyIndex = FieldIndex.STKLABEL;
            _ResearchContainer.SetGridCloumnHeadFont(QuoteFontManager.CurrentQuoteFont.Font7);
            _ResearchContainer.SetGridStyle(SimpleReportForm.ReportStyle.QuoteReport);
            _ResearchContainer.RowSelectChanged += new RowSelectChangedHandler(_ResearchContainer_RowSelectChanged);
            _ResearchContainer.RowDoubleClecked += new RowSelectChangedHandler(_ResearchContainer_RowDoubleClecked);
            _ResearchContainer.ShowHScroll = false;
            _ResearchContainer.ShowVScroll = true;
            Charts.Add(_ResearchContainer);
            // The timer is not started here; only StartWorkThread starts it. With no
            // SynchronizingObject set, Elapsed and so RequestData run on a thread-pool thread.
            _requestTimer = new System.Timers.Timer(60000);//每分钟获取一次最新研究报告数据
            _requestTimer.AutoReset = true;
            _requestTimer.Elapsed += new ElapsedEventHandler(RequestTimer_Elapsed);
        }

        private void _ResearchContainer_RowDoubleClecked(object rowKey, Dictionary<FieldIndex, object> rowData)
        {
            if (rowKey == null)
                return;
            //双击点上后跳转到该资讯的内容页
            infoCode = rowKey as string;
            // The MARKET column carries SecuVarietyCode, as filled by ShowFundManager, and is used
            // here as the id for the follow-up request.
            object objInfoId = rowData[FieldIndex.MARKET];
            int info = 0;
            if (objInfoId != null)
            {

                try
                {
                    // A value that cannot be converted leaves info at 0, so no request is sent for
                    // that row.
                    info = Convert.ToInt32(objInfoId);
                }
                catch (Exception) { }
            }
            if (info != 0)
            {
                // The id and the message id are kept so that the response can be recognised and
                // its items fetched from Dc with the same code in Cm_DoCMReceiveData.
                infoRateCode = info;
                ReqInfoRateOrgDataPacket packet = new ReqInfoRateOrgDataPacket();
                packet.Code = info;
                packet.MaxCount = 30;
                infoRateMsgID = packet.MsgId;
                Cm.Request(packet);
            }
        }

        private void _ResearchContainer_RowSelectChanged(object rowKey, Dictionary<FieldIndex, object> rowData)
        {
           
        }

        /// <summary>
        /// 每隔60秒更新
        /// </summary>
        private void RequestTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            RequestData();//定时更新
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // The research button ends 20 scaled pixels left of the centre, and the
            // profit-forecast button starts 20 to the right of that end, which is exactly at the
            // centre. Example, taking each scaled value as its nominal number: width 800 gives
            // sepWidth 400, so research spans 262 to 380 and profit spans 400 to 518. Both sit on
            // the client bottom with height RowHeight+5.
            int sepWidth = this.ClientRectangle.Width / 2;
            _RecResearchReport = new Rectangle(ClientRectangle.X + sepWidth - QuoteFontManager.Caculate_Dpi_PX(138), ClientRectangle.Bottom - RowHeight - QuoteFontManager.Caculate_Dpi_PX(5),
                QuoteFontManager.Caculate_Dpi_PX(118), RowHeight + QuoteFontManager.Caculate_Dpi_PX(5));
            _RecProfitForecastReport = new Rectangle(_RecResearchReport.Right + QuoteFontManager.Caculate_Dpi_PX(20), _RecResearchReport.Top,
                  QuoteFontManager.Caculate_Dpi_PX(118), RowHeight + QuoteFontManager.Caculate_Dpi_PX(5));

            // The grid takes the full width and the height left after the button strip and a
            // further 5-pixel gap.
            _ResearchContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height - _RecResearchReport.Height - QuoteFontManager.Caculate_Dpi_PX(5));
            base.OnSizeChanged(e);
        }

        public override void DrawBackground(Graphics graphics)
        {
            // After the base background, a separator is drawn 3 scaled pixels above the buttons,
            // inside the gap under the grid. The two labels follow, each drawn with the selected
            // brush while its hover flag is set.
            base.DrawBackground(graphics);

            //绘制分割线
            graphics.DrawLine(QuoteDrawService.PenBarThreeLineShadowColor, ClientRectangle.Left, _RecResearchReport.Top - QuoteFontManager.Caculate_Dpi_PX(3), ClientRectangle.Right, _RecResearchReport.Top - QuoteFontManager.Caculate_Dpi_PX(3));

            graphics.DrawString("[查看更多研究报告]", QuoteFontManager.CurrentQuoteFont.Font9,
             _BtnResearchReportActive ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal,
             _RecResearchReport, QuoteDrawService.StringFormat_VCenter_HRight);

            graphics.DrawString("[所有股票盈利预测]", QuoteFontManager.CurrentQuoteFont.Font9,
                     _BtnProfitForecastReportActive ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorHTabFontNormal,
                     _RecProfitForecastReport, QuoteDrawService.StringFormat_VCenter_HRight);
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Each button tracks its own hover flag, and a repaint is requested only when a flag
            // actually changes, not on every move.
            if (_RecResearchReport.Contains(e.Location))
            {
                this.ParentControl.Cursor = Cursors.Hand;
                if (!_BtnResearchReportActive)
                {
                    _BtnResearchReportActive = true;
                    InvalidateRegion(this);
                }
            }
            else if (_BtnResearchReportActive)
            {
                this.ParentControl.Cursor = Cursors.Default;
                _BtnResearchReportActive = false;
                InvalidateRegion(this);
            }

            // The second check runs independently of the first, so leaving the research button
            // while entering this one still ends with the hand cursor.
            if (_RecProfitForecastReport.Contains(e.Location))
            {
                this.ParentControl.Cursor = Cursors.Hand;
                if (!_BtnProfitForecastReportActive)
                {
                    _BtnProfitForecastReportActive = true;
                    InvalidateRegion(this);
                }
            }
            else if (_BtnProfitForecastReportActive)
            {
                this.ParentControl.Cursor = Cursors.Default;
                _BtnProfitForecastReportActive = false;
                InvalidateRegion(this);
            }
            base.OnMouseMove(sender, e);
        }

        public override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            // The cursor is reset unconditionally, while a repaint is requested only if a
            // highlight was showing.
            this.ParentControl.Cursor = Cursors.Default;
            if (_BtnResearchReportActive || _BtnProfitForecastReportActive)
            {
                _BtnResearchReportActive = false;
                _BtnProfitForecastReportActive = false;
                InvalidateRegion(this);
            }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The research button opens its page in an application page, and the profit-forecast
            // button navigates through GotoPage instead. The click is still passed to the base
            // afterwards.
            if (_RecResearchReport.Contains(e.Location))
            {
                string url = "http://app.research.example/html_Report/index.html?LeftMenuId=F004|S004004";
                _AppControlBase.OpenPage("研究报告", url, false);
            }
            else if (_RecProfitForecastReport.Contains(e.Location))
            {
                //联动分析师盈利预测页面
                string url = "EM://quoteloader?view=quotemainview&container=qm_shsz&blockBar=AStock&blockid=001004&reporttype=profitForecast";
                this.GotoPage(url);
            }
            base.OnMouseDown(sender, e);
        }

        public override void RequestData()
        {
            _ReqDataPacket = new ReqResearchReportOrgDataPacket(100,0,0);
            // Storing the new message id makes Cm_DoCMReceiveData ignore responses to any earlier
            // report request.
            CurrentMsgId = _ReqDataPacket.MsgId;
            Cm.Request(_ReqDataPacket);
        }

        public override void StartWorkThread()
        {
            // Checking Enabled keeps repeated calls from restarting a running timer.
            if (_requestTimer != null && _requestTimer.Enabled == false)
                _requestTimer.Start();
        }
        /// <summary>
        /// 停止线程
        /// </summary>
        public override void StopWorkThread()
        {
            if (_requestTimer != null && _requestTimer.Enabled == true)
                this._requestTimer.Stop();
        }
        #region Framework callback

        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Both branches compare the packet's MsgId with the id saved at request time, so stale
            // or unrelated responses of the same type are passed straight to the base.
            if (e.DataPacket is ResResearchReportOrgDataPacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                // A null result becomes an empty list, so the grid is cleared rather than left
                // showing old rows.
                _ReportSet = Dc.GetResearchReportItems() ?? new List<ResearchReportItem>(0);
                ShowFundManager();
            }
            else  if(e.DataPacket is ResInfoRateOrgDataPacket && infoRateMsgID == e.DataPacket.MsgId)
            {
                List<OneInfoRateOrgItem> infoOrg = Dc.GetInfoRateOrg(infoRateCode);
                try
                {
                    IApp app = ServiceHelper.GetService<IApp>();
                    if (app.MainForm != null && app.MainForm.IsHandleCreated && !app.MainForm.IsDisposed)
                    {
                        // The content is shown through BeginInvoke on the main form, and only
                        // while its handle exists and it is not disposed. Any exception here,
                        // including a failed service lookup, is swallowed.
                        app.MainForm.BeginInvoke(new ShowReportContentEventHandle(ShowReportContent), infoOrg);
                    }
                }
                catch (Exception)
                {
                }
                
            }
            base.Cm_DoCMReceiveData(sender, e);

        }
        private delegate void ShowReportContentEventHandle(List<OneInfoRateOrgItem> data);
        private void ShowReportContent(List<OneInfoRateOrgItem> data)
        {
            // A null list is ignored, and an empty one returns before indexing.
            if (data != null)
            {
                if (data.Count == 0)
                {
                    return;
                }
                // If no item's InfoCode matches the double-clicked one (compared
                // case-insensitively), index stays 0 and the first item is shown.
                int index = 0;
                for (int i = 0; i < data.Count; i++)
                {
                    OneInfoRateOrgItem item = data[i];
                    if (string.Compare(item.InfoCode, infoCode, true) == 0)
                    {
                        index = i;
                        break;
                    }
                }
                InfoMineTools.ShowReportContent(data[index], data);
            }
        }
        public override void Dispose()
        {
            // Stops the timer before disposing it, so no further Elapsed ticks call RequestData.
            if (_requestTimer.Enabled)
            {
                _requestTimer.Stop();
            }
            _requestTimer.Dispose();
            base.Dispose();
        }
        #endregion

        #region Private Methods
        private void ShowFundManager()//研究报告的数据
        {
            // Rebuilds every row from _ReportSet on each response. The STKLABEL and MARKET columns
            // written here are the same ones the double-click handler reads back.
            List<Dictionary<FieldIndex, object>> listValues = new List<Dictionary<FieldIndex, object>>(this._ReportSet.Count);
            for (int i = 0; i < _ReportSet.Count; i++)
            {
                Dictionary<FieldIndex, object> dict = new Dictionary<FieldIndex, object>();
                dict[FieldIndex.STKLABEL] = this._ReportSet[i].InfoCode;

                dict[FieldIndex.MARKET] = _ReportSet[i].SecuVarietyCode;
                dict[FieldIndex.SECUCODE] = this._ReportSet[i].SecuCode;
                dict[FieldIndex.SECUNAME] = this._ReportSet[i].SecuSName;

                dict[FieldIndex.EMRATING] = this._ReportSet[i].EmratingValue;
                dict[FieldIndex.INDUSTRY_NAME] = this._ReportSet[i].InsSName;
                dict[FieldIndex.DATETIME] = this._ReportSet[i].Date;
                listValues.Add(dict);
            }
            this._ResearchContainer.DataSource = listValues;
            this._ResearchContainer.DrawGrid();//绘制表格
        }
        #endregion

    }
}
