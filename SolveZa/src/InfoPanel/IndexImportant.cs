/*
 * Draws a panel headed 重要指数 that lists the main index codes taken from Dc, one row per index with
 * its short name, current price and change range. AddSubscribePacket loads the code list and
 * builds one custom report request for three fields. Each matching response updates the scroll
 * range and redraws on the parent's UI thread. The scroll bar position sets the first row drawn,
 * and the mouse wheel moves it.
 */
using LorreNor;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa.Service;
using DalsaVexDataCore;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 重要指数
    /// </summary>
    internal class IndexImportant : InfoPanelChartBase
    {
        /// <summary>
        /// Codes to show, in display order; replaced on every AddSubscribePacket call and may be
        /// null.
        /// </summary>
        private List<int> _resultItems;

        /// <summary>
        /// Index into _resultItems of the first visible row, set from the scroll bar.
        /// </summary>
        private int _currentIdex;

        /// <summary>
        /// 纵向滚动条。
        /// </summary>
        private VScrollContainer _vScroll;

        public IndexImportant()
            : base(true)
        {
            _resultItems = new List<int>();
            _vScroll = new VScrollContainer();
            _vScroll.PositionChanged += VScroll_PositionChanged;
            this.Charts.Add(_vScroll);
        }

        private void VScroll_PositionChanged(int pos)
        {
            _currentIdex = pos;
            InvalidateRegion(this);
        }

        public override string ChartName
        {
            get { return "indeximportant"; }
        }

        public override List<DataPacket> AddSubscribePacket()
        {
            _resultItems = Dc.GetMainIndexCodes();

            // Without a code list no request is built and null is returned.
            if (_resultItems == null)
            {
                return null;
            }

            // Asks for the current price, change range and previous close of every code in one
            // packet.
            List<Int16> fieldList = new List<Int16>(3);

            fieldList.Add((short)(ReqFieldIndexOrg.Now));
            fieldList.Add((short)(ReqFieldIndexOrg.DifferRange));
            fieldList.Add((short)(FieldIndex.PreClose));
            ReqCustomReportOrgDataPacket reqPacket = new ReqCustomReportOrgDataPacket();
            reqPacket.CustomCodeList = _resultItems;
            reqPacket.FieldFlag = 1; //按照字段指标返回
            reqPacket.FieldIndexList = fieldList;
            CurrentMsgId = reqPacket.MsgId;

            return new List<DataPacket>() { reqPacket };
        }

        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            if (e.DataPacket is ResCustomReportOrgDataPacket)
            {
                if (ParentControl.IsHandleCreated && ParentControl is SolveZa.Base.CtrlCommon)
                {
                    // The field is read once into a local, so the null check and Count see the
                    // same list even if AddSubscribePacket replaces it in the meantime.
                    List<int> items = _resultItems;
                    _vScroll.SetScrollData(VisibleDataRowCount, items == null ? 0 : items.Count);
                    QuoteControlBase.SafeDrawChart refreshChart = ((SolveZa.Base.CtrlCommon)ParentControl).InvalidateRegion;
                    ParentControl.Invoke(refreshChart, this);
                }
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A 9-px scroll bar runs down the right edge, below the header.
            _vScroll.ClientRectangle = new Rectangle(ClientRectangle.X + ClientRectangle.Width - 9, ClientRectangle.Y +
               HeadRectangle.Height, 9, ClientRectangle.Height - HeadRectangle.Height);
            // The row count depends on the height, so the scroll range is reset on every resize.
            _vScroll.SetScrollData(VisibleDataRowCount, _resultItems == null ? 0 : _resultItems.Count);
            base.OnSizeChanged(e);
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return _vScroll.OnMouseWheel(sender, e);
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);

            DrawHead(graphics, "重要指数");

            //行情数据。
            if (_resultItems != null && _resultItems.Count > 0)
            {
                // Stops at whichever comes first, the end of the list or the last visible row: 12
                // codes starting at 5 with 10 visible rows draws 7 rows.
                for (int i = 0; i + _currentIdex < _resultItems.Count && i < VisibleDataRowCount; i++)
                {
                    // The name sits at the row's vertical centre, 2 px lower.
                    graphics.DrawString(Dc.GetFieldDataString(_resultItems[i + _currentIdex], FieldIndex.NameAbbr), QuoteFontManager.CurrentQuoteFont.Font10,
                        QuoteDrawService.BrushColorNormal, new PointF(ContentRectangle.X, ContentRectangle.Y + i * RowHeight + RowHeight / 2 + 2), QuoteDrawService.StringFormat_VCenter_HLeft);

                    string str = string.Empty;
                    SolidBrush brush = QuoteDrawService.BrushColorNormal;

                    //涨跌幅
                    ReadFieldInfo.GetFieldInfo(_resultItems[i + _currentIdex], "DifferRangeDetail", out str, out brush);
                    // GetFieldInfo replaces both the text and the brush, so each number gets its
                    // own colour; the change range is right-aligned near the right edge.
                    DrawTools.DrawNumber(graphics, str, brush.Color,
                        new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight * i + 2, ContentRectangle.Width + HorizontalPadding - 10, RowHeight), QuoteDrawService.StringFormat_VCenter_HRight);
                    //现价数据
                    ReadFieldInfo.GetFieldInfo(_resultItems[i + _currentIdex], "Now", out str, out brush);
                    // The price is right-aligned at about 65% of the width; integer division runs
                    // first, so a width of 250 gives 250 / 100 * 65 = 130.
                    DrawTools.DrawNumber(graphics, str, brush.Color,
                        new Rectangle(ContentRectangle.X, ContentRectangle.Y + RowHeight * i + 2, ContentRectangle.Width / 100 * 65, RowHeight), QuoteDrawService.StringFormat_VCenter_HRight);
                }
            }

            // Drawn last so it sits on top of the rows.
            _vScroll.DrawBackground(graphics);
        }
    }
}
