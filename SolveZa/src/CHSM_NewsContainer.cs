/*
 * Shows three stacked, scrollable lists of information records (notices, reports and company news)
 * for a set of integer codes. SetCode stores the codes, empties the lists and calls RequestData,
 * which sends one request per list and stores each request's MsgId in its chart. When a reply
 * arrives, Cm_DoCMReceiveData matches its MsgId to a chart, gathers that chart's records for every
 * code from Dc, sorts them and hands the list to the chart. The scroll position is one row index
 * across all three sections, and ResetClientRectangle turns it into a rectangle and start row for
 * each chart.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EmQTCP;
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;

namespace SolveZa
{
    sealed class CHSM_NewsContainer : QuoteControlBase
    {
        /// <summary>
        /// Codes whose records are shown; SetCode replaces it by reference, and a null or empty
        /// list makes RequestData send nothing.
        /// </summary>
        private List<int> _codes;
        private CHSM_NewsChart _noticeChart;
        private CHSM_NewsChart _reportChart;
        private CHSM_NewsChart _newsChart;
        /// <summary>
        /// Merged records for all codes, one list per chart; each chart's Data points at its list,
        /// and SetCode is where the lists are emptied.
        /// </summary>
        private List<OneInfoMineOrgDataRec> _noticeList;
        private List<OneInfoMineOrgDataRec> _reportList;
        private List<OneInfoMineOrgDataRec> _newsList;
        /// <summary>
        /// Scroll strip drawn 12 pixels wide on the right edge; its position is a row index over
        /// the notice, report and news rows taken as one sequence.
        /// </summary>
        private VScrollContainer _vScroll;
        /// <summary>
        /// Top visible row in that sequence: rows 0–5 are the notice section, 6–11 the report
        /// section, and 12 onward are news items.
        /// </summary>
        private int _currentIndex;

        public CHSM_NewsContainer()
        {
            _noticeList = new List<OneInfoMineOrgDataRec>();
            _reportList = new List<OneInfoMineOrgDataRec>();
            _newsList = new List<OneInfoMineOrgDataRec>();
            _codes = new List<int>();

            _noticeChart = new CHSM_NewsChart();
            _noticeChart.Title = "公司公告";
            _noticeChart.TitleLocation = QuoteDrawService.StringFormat_VCenter_HLeft;
            // DataLimited matches the RecsCount sent in RequestData: 5 here and for reports, 50
            // for news.
            _noticeChart.DataLimited = 5;
            _noticeChart.InfoType = InfoMineOrg.INFOMINE_NOTICE;

            _reportChart = new CHSM_NewsChart();
            _reportChart.Title = "研究报告";
            _reportChart.TitleLocation = QuoteDrawService.StringFormat_VCenter_HLeft;
            _reportChart.DataLimited = 5;
            _reportChart.InfoType = InfoMineOrg.INFOMINE_REPORT;

            _newsChart = new CHSM_NewsChart();
            _newsChart.Title = "公司新闻";
            _newsChart.TitleLocation = QuoteDrawService.StringFormat_VCenter_HLeft;
            _newsChart.DataLimited = 50;
            _newsChart.InfoType = InfoMineOrg.INFOMINE_COMPANYNEWS;

            _vScroll = new VScrollContainer();
            // Total equals the visible count, so there is nothing to scroll until the first reply
            // sets the real total.
            _vScroll.SetScrollData(VisibleRowCount, VisibleRowCount);
            _vScroll.PositionChanged += VScrollPositionChanged;

            Charts.Add(_noticeChart);
            Charts.Add(_reportChart);
            Charts.Add(_newsChart);
            Charts.Add(_vScroll);
        }

        /// <summary>
        /// Stores the new top row, then lays out the charts again and repaints so the sections
        /// shift to match.
        /// </summary>
        private void VScrollPositionChanged(int pos)
        {
            _currentIndex = pos;
            ResetClientRectangle();
            InvalidateRegion(this);
        }

        /// <summary>
        /// The old records are cleared before the new request goes out; otherwise replies for the
        /// new codes would be appended after the previous codes' records.
        /// </summary>
        public void SetCode(List<int> codes)
        {
            _noticeList.Clear();
            _reportList.Clear();
            _newsList.Clear();
            _codes = codes;

            RequestData();
        }

        /// <summary>
        /// Each packet's MsgId is copied into its chart after the request is sent, so
        /// Cm_DoCMReceiveData can tell which of the three replies has arrived.
        /// </summary>
        public override void RequestData()
        {
            if (_codes == null || _codes.Count == 0)
            {
                return;
            }

            ReqCompanyNewsVersionedDataPacket reqCompanyNewsVersionedDataPacket = new ReqCompanyNewsVersionedDataPacket();
            reqCompanyNewsVersionedDataPacket.CodeList = _codes;
            reqCompanyNewsVersionedDataPacket.RecsCount = 50;//默认50条
            Cm.Request(reqCompanyNewsVersionedDataPacket);
            _newsChart.CurrentMsgId = reqCompanyNewsVersionedDataPacket.MsgId;

            ReqLatestNoticeVersionedDataPacket reqLatestNoticeVersionedDataPacket = new ReqLatestNoticeVersionedDataPacket();
            reqLatestNoticeVersionedDataPacket.CodeList = _codes;
            reqLatestNoticeVersionedDataPacket.RecsCount = 5;
            Cm.Request(reqLatestNoticeVersionedDataPacket);
            _noticeChart.CurrentMsgId = reqLatestNoticeVersionedDataPacket.MsgId;

            ReqCompanyReportVersionedDataPacket reqCompanyReportVersionedDataPacket = new ReqCompanyReportVersionedDataPacket();
            reqCompanyReportVersionedDataPacket.CodeList = _codes;
            reqCompanyReportVersionedDataPacket.RecsCount = 5;
            Cm.Request(reqCompanyReportVersionedDataPacket);
            _reportChart.CurrentMsgId = reqCompanyReportVersionedDataPacket.MsgId;
        }

        /// <summary>
        /// The reply is only matched by MsgId, and the records come from Dc.GetInfoMineOrg for each
        /// code. They are appended to the chart's list, sorted and assigned to the chart. A packet
        /// that matches no chart still updates the scroll total and repaints.
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            ResVersionedInfoDataPacket packet = e.DataPacket as ResVersionedInfoDataPacket;
            // Invoke below needs the parent's handle to exist, and the cast to CtrlCommon needs
            // the parent to be that type.
            if (packet != null && ParentControl.IsHandleCreated && ParentControl is CtrlCommon)
            {
                if (packet.MsgId == _noticeChart.CurrentMsgId)
                {
                    foreach (int code in _codes)
                    {
                        Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> temp =
                            Dc.GetInfoMineOrg(code);
                        if (temp == null)
                            continue;

                        if (temp.ContainsKey(InfoMineOrg.INFOMINE_NOTICE))
                        {
                            _noticeList.AddRange(temp[InfoMineOrg.INFOMINE_NOTICE]);
                        }
                    }

                    // Sort uses the record type's own comparison, so records from all codes end up
                    // in a single order rather than grouped by code.
                    _noticeList.Sort();
                    _noticeChart.Data = _noticeList;
                }
                else if (packet.MsgId == _reportChart.CurrentMsgId)
                {
                    foreach (int code in _codes)
                    {
                        Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> temp =
                            Dc.GetInfoMineOrg(code);
                        if (temp == null)
                            continue;

                        if (temp.ContainsKey(InfoMineOrg.INFOMINE_REPORT))
                        {
                            _reportList.AddRange(temp[InfoMineOrg.INFOMINE_REPORT]);
                        }
                    }

                    _reportList.Sort();
                    _reportChart.Data = _reportList;
                }
                else if (packet.MsgId == _newsChart.CurrentMsgId)
                {
                    foreach (int code in _codes)
                    {
                        Dictionary<InfoMineOrg, List<OneInfoMineOrgDataRec>> temp =
                            Dc.GetInfoMineOrg(code);
                        if (temp == null)
                            continue;

                        if (temp.ContainsKey(InfoMineOrg.INFOMINE_COMPANYNEWS))
                        {
                            _newsList.AddRange(temp[InfoMineOrg.INFOMINE_COMPANYNEWS]);
                        }
                    }

                    _newsList.Sort();
                    _newsChart.Data = _newsList;
                }

                // The total row count is the full 6-row sections of the announcement and report charts plus
                // the news rows, with news capped at 50 like the request. For example, a height of
                // 6 + 6 rows plus 30 news items gives 42.
                int result = 12
                            +(_newsList.Count>50?50:_newsList.Count);
                _vScroll.SetScrollData(VisibleRowCount, result);

                // Invoke runs the repaint on the thread that owns the parent control's handle, as
                // WinForms requires for drawing.
                SafeDrawChart safe = ((CtrlCommon)ParentControl).InvalidateRegion;
                ParentControl.Invoke(safe, this);
            }
        }

        /// <summary>
        /// Keeps the scroll strip on the right edge and lays out the charts again. It recomputes
        /// the total the same way as the receive handler, then restores the saved top row after
        /// SetScrollData.
        /// </summary>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 12,
                ClientRectangle.Y, 12, ClientRectangle.Height);

            ResetClientRectangle();

            int result = 12
                + (_newsList.Count > 50 ? 50 : _newsList.Count);
            _vScroll.SetScrollData(VisibleRowCount, result);
            _vScroll.SetPostion(_currentIndex);
            InvalidateRegion(this);
        }

        /// <summary>
        /// Each section is cut by the rows scrolled past it. For example, with a RowHeight of 20
        /// and a top row of 2, the notice section starts at its row 2 and is 120 − 40 = 80 high,
        /// the report section sits below it at 120, and news gets the rest.
        /// </summary>
        void ResetClientRectangle()
        {
            // The top row is inside the notice section, so only the notices are clipped; both
            // other sections start at their first row.
            if (_currentIndex < 6)
            {
                _noticeChart.DrawStartPosition = _currentIndex;
                _noticeChart.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y,
                    ClientRectangle.Width - 12, 6 * RowHeight - _currentIndex * RowHeight);

                _reportChart.DrawStartPosition = 0;
                _reportChart.ClientRectangle = new Rectangle(ClientRectangle.X,
                    _noticeChart.ClientRectangle.Y + _noticeChart.ClientRectangle.Height,
                    ClientRectangle.Width - 12, 6 * RowHeight);
                _newsChart.DrawStartPosition = 0;
                _newsChart.ClientRectangle = new Rectangle(ClientRectangle.X,
                    _reportChart.ClientRectangle.Y + _reportChart.ClientRectangle.Height,
                    ClientRectangle.Width - 12,
                    ClientRectangle.Height - _noticeChart.ClientRectangle.Height
                    - _reportChart.ClientRectangle.Height);
            }
            else if (_currentIndex < 12)
            {
                // The top row is inside the report section, so the notice section shrinks to a
                // zero-size rectangle. For example, a top row of 8 starts the reports at their row
                // 2.
                _noticeChart.DrawStartPosition = 0;
                _noticeChart.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 0, 0);

                _reportChart.DrawStartPosition = _currentIndex - 6;
                _reportChart.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y,
                    ClientRectangle.Width - 12, 6 * RowHeight - (_currentIndex - 6) * RowHeight);

                _newsChart.DrawStartPosition = 0;
                _newsChart.ClientRectangle = new Rectangle(ClientRectangle.X,
                    _reportChart.ClientRectangle.Y + _reportChart.ClientRectangle.Height,
                    ClientRectangle.Width - 12,
                    ClientRectangle.Height - _noticeChart.ClientRectangle.Height
                    - _reportChart.ClientRectangle.Height);
            }
            else
            {
                // The top row is past both fixed sections, so both collapse, and news fills the
                // whole height starting at item _currentIndex − 12, for example item 3 for a top
                // row of 15.
                _noticeChart.DrawStartPosition = 0;
                _noticeChart.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 0, 0);

                _reportChart.DrawStartPosition = 0;
                _reportChart.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y, 0, 0);

                _newsChart.DrawStartPosition = _currentIndex - 12;
                _newsChart.ClientRectangle = new Rectangle(ClientRectangle.X,
                    ClientRectangle.Y, ClientRectangle.Width - 12, ClientRectangle.Height);
            }
        }

        /// <summary>
        /// Wheel handling goes to the scroll container, and its return value is passed on
        /// unchanged.
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return _vScroll.OnMouseWheel(sender, e);
        }
    }
}
