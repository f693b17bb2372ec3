/*
 * Shows a three-pane option board: call option codes on the left, put option codes on the right,
 * and a center column of exercise prices, with a block drop-down at the top of the center.
 * Choosing a drop-down entry, from SetOptionCode or a click, clears the row selections and calls
 * RefreshSectorElementCache. That passes GetBlockStockListOrgCallBack to GetBlockStockListOrg; the
 * callback splits the returned members by market type into the two code lists, orders them and
 * repaints. RequestData starts a thread that waits for that callback to report the selected block,
 * then sends a request packet. Replies either merge changed fields into a highlight layer or
 * trigger a full rebuild, which also starts a draw thread that repaints every _DrawThreadInterval.
 * BuildDataSource slices one page from both lists at the shared _SerialNumber offset, rotates the
 * highlight layers under a lock, and builds the cell data that the Draw methods paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;

using LorreNor;
using DalsaVexDataCore;
using SolveZa.Base;
using SolveZa.Service;
using SolveZa.ReportForm;

namespace SolveZa.QuoteMain
{
    /// <summary>
    /// The left and right panes share one scroll offset (_SerialNumber) and one page size. Row r of
    /// each pane, and of the center column, therefore comes from index _SerialNumber + r of its own
    /// code list. InitReport must run before the first layout, because SetClientRectangle reads
    /// RightColumns.Length.
    /// </summary>
    public class OptionElementReport : QuoteControlBase
    {
        #region 列定义
        /// <summary>
        /// Filled by InitReport in the given order and drawn from the center boundary leftwards.
        /// Column 0 therefore sits furthest from the center and the last column sits next to it.
        /// </summary>
        public OptionReportColumn[] LeftColumns;

        /// <summary>
        /// Holds the same columns as LeftColumns in reverse order and is drawn from the center
        /// boundary rightwards. The last configured column sits beside the center on both sides, so
        /// the board reads as a mirror.
        /// </summary>
        public OptionReportColumn[] RightColumns;

        /// <summary>
        /// GetRequestFields picks the requested field list from this value: "trade", "value" or
        /// "venture". Any other value requests an empty field list.
        /// </summary>
        public string OptionElementReportType;
        #endregion 列定义

        /// <summary>
        /// Title text drawn centered in the top row of the left pane by DrawLeft.
        /// </summary>
        public string LeftBlockName;

        /// <summary>
        /// Title text drawn centered in the top row of the right pane by DrawRight.
        /// </summary>
        public string RightBlockName;

        #region 布局
        /// <summary>
        /// SetClientRectangle recomputes these on every resize and every drop-down toggle. The
        /// three pane rectangles split the client width, and the center keeps the fixed width
        /// _CenterWidht.
        /// </summary>
        private Rectangle _LeftRec;
        private Rectangle _CenterRec;
        private Rectangle _RightRec;
        /// <summary>
        /// While the list is open, _DropDownRec covers the button row plus one row per item.
        /// OnMouseMove uses it for the hand cursor, while the clicks in OnMouseDown test the text
        /// and arrow parts separately.
        /// </summary>
        private Rectangle _DropDownRec;
        private Rectangle _DropDownTextRec;
        private Rectangle _DropDownArrowRec;
        /// <summary>
        /// Recomputed only while the list is open, so it keeps its last bounds after the list
        /// closes. OnMouseDown checks _ShowDropDownList before testing it for that reason.
        /// </summary>
        private Rectangle _DropDownListItemsRec;

        /// <summary>
        /// The three vertices of the downward triangle in the arrow button, set by
        /// SetClientRectangle and filled by DrawDropDownListBtn.
        /// </summary>
        private Point[] _Arrow;


        /// <summary>
        /// Height of the title row, the header row, each data row and each drop-down item. Pane
        /// data starts two rows down, and the click handlers and page-size formula subtract the
        /// same two rows.
        /// </summary>
        private int _RowHeight = QuoteFontManager.Caculate_Dpi_PX(22);

        /// <summary>
        /// Fixed width of the exercise-price column. The left pane gets half the client width minus
        /// half of this, and the right pane gets the rest.
        /// </summary>
        private int _CenterWidht = QuoteFontManager.Caculate_Dpi_PX(100);

        #region 下拉框

        /// <summary>
        /// True while the drop-down item list is open. Clicking the button toggles it; choosing an
        /// item, clicking anywhere else, or a new option code closes it.
        /// </summary>
        private bool _ShowDropDownList;

        /// <summary>
        /// Keeps the drop-down's index, text and block value together; the block value is what the
        /// fetch and the request use.
        /// </summary>
        private int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {

                // An out-of-range value, including -1 and any value on an empty list, clears
                // index, text and value. It leaves the row selections and the member lists
                // untouched.
                if (value < 0 || value >= _DropDownItemsValue.Count)
                {
                    _SelectedIndex = -1;
                    _SelectedText = string.Empty;
                    _SelectedValue = string.Empty;
                }
                else
                {
                    // A change is detected by block value, not by index, so choosing the entry
                    // that is already selected neither resets the row selections nor reloads the
                    // members. Row indexes are reset first because they point into member lists
                    // that the reload replaces.
                    if (_SelectedValue != _DropDownItemsValue[value])
                    {
                        LeftSelectedRowIndex = -1;
                        RightSelectedRowIndex = -1;
                        _SelectedIndex = value;
                        _SelectedText = _DropDownItemsText[value];
                        _SelectedValue = _DropDownItemsValue[value];
                        // Starts the member fetch for the new block. RequestSystemBlock polls for
                        // this fetch's callback before it sends the data request.
                        RefreshSectorElementCache();
                    }
                }
            }
        }

        /// <summary>
        /// -1 when nothing is selected. DrawDropDownListBtn uses it to shade the current item in
        /// the open list.
        /// </summary>
        private int _SelectedIndex = -1;

        /// <summary>
        /// Shown on the closed drop-down button; empty when nothing is selected.
        /// </summary>
        private string _SelectedText = string.Empty;

        /// <summary>
        /// Block ID string of the selected entry. An empty value makes RequestData return early and
        /// makes RefreshSectorElementCache blank the panes.
        /// </summary>
        private string _SelectedValue = string.Empty;

        /// <summary>
        /// Display text of each drop-down entry. SetOptionCode keeps it index-aligned with
        /// _DropDownItemsValue.
        /// </summary>
        private List<string> _DropDownItemsText = new List<string>(0);

        private List<string> _DropDownItemsValue = new List<string>(0);
        #endregion 下拉框
        #endregion 布

        #region 数据

        /// <summary>
        /// Call codes of the selected block, in the order DoOrder sets. The row setters index it as
        /// _LeftCodes[row + _SerialNumber].
        /// </summary>
        private List<int> _LeftCodes;

        /// <summary>
        /// Put codes of the selected block, indexed the same way as _LeftCodes. Scrolling limits
        /// come from _TotalCount, which DoOrder takes from the left list.
        /// </summary>
        private List<int> _RightCodes;

        /// <summary>
        /// Cell data for the visible page, keyed by option code and then by bound field. Rows are
        /// drawn in the dictionary's enumeration order, and the selected-line methods derive the
        /// row position from that same order.
        /// </summary>
        private Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>> _LeftReprotDataSet;
        private Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>> _RightReprotDataSet;

        /// <summary>
        /// One formatted exercise-price cell per code in the left page slice, drawn top to bottom
        /// in the center.
        /// </summary>
        private List<GridDataElement_New> _CenterDataSet;

        /// <summary>
        /// 板块数据颜色透层
        /// </summary>
        private Dictionary<int, List<FieldIndex>> _DarkBackground = new Dictionary<int, List<FieldIndex>>(0);

        /// <summary>
        /// 板块数据颜色亮层
        /// </summary>
        private Dictionary<int, List<FieldIndex>> _LightBackground = new Dictionary<int, List<FieldIndex>>(0);

        /// <summary>
        /// 板块数据颜色亮层,写锁
        /// </summary>
        private object _DarkDataLocker = new object();
        #endregion 数据
        #region 变量
        /// <summary>
        /// Which pane the mouse last moved over. RowDataScroll and the Enter key act only on the
        /// active pane, and do nothing when neither is active.
        /// </summary>
        private bool _LeftReportActive;

        private bool _RightReportActive;

        /// <summary>
        /// Last option code applied by SetOptionCode. A repeat of the same code, or zero, is
        /// ignored there.
        /// </summary>
        private int _OptionCode;

        /// <summary>
        /// Packet of the current push subscription. CancelSubscribeData resends it with IsPush
        /// false and then clears it.
        /// </summary>
        private ReqBlockReportDataPacket _reqDataPacket;

        /// <summary>
        /// Start time for the elapsed-time log messages; it is reset at each timed step.
        /// </summary>
        private DateTime _debugDT;

        /// <summary>
        /// Ticks of the last fetch or request start, written into log lines so that related
        /// messages can be matched.
        /// </summary>
        private long _Flag;

        /// <summary>
        /// Read by DoDrawWork on each tick. StopWorkThread pauses repainting, but the thread keeps
        /// running.
        /// </summary>
        private bool _DrawThreadWorking;

        /// <summary>
        /// Sleep in milliseconds between draw-thread ticks.
        /// </summary>
        private int _DrawThreadInterval = 500;

        /// <summary>
        /// Block ID from the last accepted member callback. RefreshSectorElementCache clears it
        /// before each fetch, so RequestSystemBlock waits until it equals _SelectedValue again.
        /// </summary>
        private string _BlockID_BlockStockListOrgCallBack = string.Empty;
        #endregion 变量

        /// <summary>
        /// Starts with empty code lists and empty data sets, so the build and draw methods can run
        /// before any block is chosen.
        /// </summary>
        public OptionElementReport()
        {
            _LeftCodes = new List<int>(0);
            _RightCodes = new List<int>(0);
            _LeftReprotDataSet = new Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>>(0);
            _RightReprotDataSet = new Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>>(0);
            _CenterDataSet = new List<GridDataElement_New>(0);
            _Arrow = new Point[3];
        }

        // reportType: trade, value, venture
        public void InitReport(string reportType, List<OptionReportColumn> columns, string leftBlockName, string rightBlockName)
        {
            // Each column goes into LeftColumns at the same index and into RightColumns at the
            // mirrored index. For columns A, B, C, LeftColumns is A, B, C and RightColumns is C,
            // B, A.
            OptionElementReportType = reportType;

            LeftBlockName = leftBlockName;
            RightBlockName = rightBlockName;
            LeftColumns = new OptionReportColumn[columns.Count];
            RightColumns = new OptionReportColumn[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                this.LeftColumns[i] = columns[i];
                this.RightColumns[columns.Count - 1 - i] = columns[i];
            }
        }

        /// <summary>
        /// A zero code, or the code already shown, is ignored. Otherwise the drop-down is rebuilt
        /// from the option's record and its first entry is selected, which starts the member fetch.
        /// The data request itself still needs RequestData.
        /// </summary>
        public void SetOptionCode(OptionBlockType  optionType, int optionCode)
        {
            if (optionCode != 0 && optionCode != this._OptionCode)
            {
                this.LeftSelectedRowIndex = -1;
                this.RightSelectedRowIndex = -1;

                StockOptionRec stockOption = null;

                // Both lists are cleared before the lookup. An option with no record leaves the
                // drop-down empty, and SelectedIndex = -1 below then clears the selection.
                this._DropDownItemsText.Clear();
                this._DropDownItemsValue.Clear();
                this.Dc.TryGetOptionStockDetailRecs(optionType, optionCode, out stockOption);
                if (stockOption != null)
                {
                    // Each of the four record slots adds an entry only when its JGYF value is
                    // nonzero; the text list gets that JGYF number. For example, JGYF_DY 0 and
                    // JGYF_XY nonzero puts the XY entry at index 0.
                    if (stockOption.JGYF_DY != 0)
                    {
                        this._DropDownItemsText.Add(stockOption.JGYF_DY.ToString());
                        
                    }

                    if (stockOption.JGYF_XY != 0)
                    {

                        this._DropDownItemsText.Add(stockOption.JGYF_XY.ToString());
                    }

                    if (stockOption.JGYF_XJ != 0)
                    {

                        this._DropDownItemsText.Add(stockOption.JGYF_XJ.ToString());
                    }

                    if (stockOption.JGYF_GJ != 0)
                    {

                        this._DropDownItemsText.Add(stockOption.JGYF_GJ.ToString());
                    }



                    // Repeats the four conditions above in the same order, adding the matching
                    // BlockId to the value list. Both lists must keep the same conditions and
                    // order, or text and value would no longer pair up by index in SelectedIndex.
                    if (stockOption.JGYF_DY != 0)
                    {
                        this._DropDownItemsValue.Add(stockOption.BlockId_DY.ToString());
                    }

                    if (stockOption.JGYF_XY != 0)
                    {

                        this._DropDownItemsValue.Add(stockOption.BlockId_XY.ToString());
                    }

                    if (stockOption.JGYF_XJ != 0)
                    {

                        this._DropDownItemsValue.Add(stockOption.BlockId_XJ.ToString());
                    }

                    if (stockOption.JGYF_GJ != 0)
                    {

                        this._DropDownItemsValue.Add(stockOption.BlockId_GJ.ToString());
                    }



                }
                // The list is closed before relayout, so SetClientRectangle sizes the drop-down
                // for the closed state with the new item count.
                this._ShowDropDownList = false;
                if (this._DropDownItemsText.Count > 0)
                {
                    // Index 0 triggers RefreshSectorElementCache only when its block value differs
                    // from the value already selected.
                    SelectedIndex = 0;
                }
                else
                {
                    SelectedIndex = -1;
                }
                // Relayout is needed because the item count changed; it feeds the open-list height
                // and may change the page data.
                this.SetClientRectangle();
                this.InvalidateRegion(this);

                _OptionCode = optionCode;
            }
        }

        #region

        /// <summary>
        /// Every resize relayouts and repaints. A change in the number of visible rows also
        /// rebuilds the page data through SetClientRectangle.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            this.SetClientRectangle();
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// Returns early while the client area has zero width or height, leaving the previous
        /// rectangles and page size in place.
        /// </summary>
        private void SetClientRectangle()
        {
            if (this.ClientRectangle.Width == 0 || this.ClientRectangle.Height == 0)
            {
                return;
            }

            // With a client width of 1000 and a center width of 100, centerX is 500. The left pane
            // spans 0 to 450, the center 450 to 550, and the right pane 550 to 1000.
            int centerX = this.ClientRectangle.Width / 2;
            this._LeftRec = new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top, centerX - _CenterWidht / 2, this.ClientRectangle.Height);
            this._CenterRec = new Rectangle(_LeftRec.Right, this.ClientRectangle.Top, this._CenterWidht, this.ClientRectangle.Height);
            this._RightRec = new Rectangle(_CenterRec.Right, this.ClientRectangle.Top, this.ClientRectangle.Right - _CenterRec.Right, this.ClientRectangle.Height);

            // Open: the height adds one _RowHeight per item to the button row, so OnMouseMove
            // shows the hand cursor over the items as well.
            if (_ShowDropDownList)
            {
                this._DropDownRec = new Rectangle(_CenterRec.Left + QuoteFontManager.Caculate_Dpi_PX(2),
                                              _CenterRec.Top + _RowHeight + QuoteFontManager.Caculate_Dpi_PX(2),
                                              _CenterRec.Width - QuoteFontManager.Caculate_Dpi_PX(3),
                                              _RowHeight - QuoteFontManager.Caculate_Dpi_PX(3) + (_RowHeight * _DropDownItemsText.Count) + QuoteFontManager.Caculate_Dpi_PX(2));
            }
            else
            {
                this._DropDownRec = new Rectangle(_CenterRec.Left + QuoteFontManager.Caculate_Dpi_PX(2),
                                              _CenterRec.Top + _RowHeight + QuoteFontManager.Caculate_Dpi_PX(2),
                                              _CenterRec.Width - QuoteFontManager.Caculate_Dpi_PX(3),
                                              _RowHeight - QuoteFontManager.Caculate_Dpi_PX(3));
            }

            // Data rows that fit below the title and header rows. With a height of 200 and a row
            // height of 22, (200 - 44) / 22 gives 7 rows.
            int pageSize = (this._LeftRec.Height - _RowHeight * 2) / _RowHeight;
            // When the page grows and fewer than a page of rows remain after the offset, the
            // offset is pulled back so the page fills, but not below 0. For 30 rows, offset 25 and
            // a new page of 10, the offset becomes 20.
            if (pageSize > this._PageSize)
            {
                this._PageSize = pageSize;
                if ((this._TotalCount - this._SerialNumber) < this._PageSize)
                {
                    this._SerialNumber = this._TotalCount - this._PageSize;
                    if (this._SerialNumber < 0)
                    {
                        this._SerialNumber = 0;
                    }
                }

                this.BuildDataSource();
            }
            else if (pageSize < this._PageSize)
            {
                this._PageSize = pageSize;

                this.BuildDataSource();
            }

            // Right columns stay shown while their running width fits the right pane. With a pane
            // width of 300 and widths 100, 120, 90, the running sums are 100, 220, 310, so the
            // third column and all columns after it are hidden. The inner loop also sets Display
            // false on LeftColumns at index Length - i - 1.
            int maxRightColumnWidth = 0;
            for (int i = 0; i < this.RightColumns.Length; i++)
            {
                maxRightColumnWidth = maxRightColumnWidth + this.RightColumns[i].Width;
                if (maxRightColumnWidth <= this._RightRec.Width)
                {
                    this.RightColumns[i].Display = true;
                }
                else
                {
                    for (int j = i; j < this.RightColumns.Length; j++)
                    {
                        this.RightColumns[j].Display = false;
                        this.LeftColumns[this.LeftColumns.Length - i - 1].Display = false;
                    }
                    break;
                }
            }

            
            // The text part of the button is the drop-down width minus 20 scaled pixels. The arrow
            // part starts one pixel after it and runs to the drop-down's right edge.
            this._DropDownTextRec = new Rectangle(this._DropDownRec.Left, this._DropDownRec.Top,
                                                  this._DropDownRec.Width - QuoteFontManager.Caculate_Dpi_PX(20), 
                                                  _RowHeight - QuoteFontManager.Caculate_Dpi_PX(3));
            this._DropDownArrowRec = new Rectangle(this._DropDownTextRec.Right + QuoteFontManager.Caculate_Dpi_PX(1), this._DropDownTextRec.Top,
                                                  this._DropDownRec.Right - this._DropDownTextRec.Right - QuoteFontManager.Caculate_Dpi_PX(1), 
                                                  this._DropDownTextRec.Height);

            // Triangle corners relative to the arrow button, in scaled pixels: top left (3, 5),
            // top right (16, 5), bottom tip (9, 12).
            this._Arrow[0].X = this._DropDownArrowRec.Left + QuoteFontManager.Caculate_Dpi_PX(3);
            this._Arrow[0].Y = this._DropDownArrowRec.Top + QuoteFontManager.Caculate_Dpi_PX(5);
            this._Arrow[1].X = this._DropDownArrowRec.Left + QuoteFontManager.Caculate_Dpi_PX(16);
            this._Arrow[1].Y = this._DropDownArrowRec.Top + QuoteFontManager.Caculate_Dpi_PX(5);
            this._Arrow[2].X = this._DropDownArrowRec.Left + QuoteFontManager.Caculate_Dpi_PX(9);
            this._Arrow[2].Y = this._DropDownArrowRec.Top + QuoteFontManager.Caculate_Dpi_PX(12);
            if (_ShowDropDownList)
            {
                // The item list starts one pixel below the button text and is one row per item
                // tall, plus 2 pixels. OnMouseDown divides a click's offset from its top by
                // _RowHeight to find the item.
                this._DropDownListItemsRec = new Rectangle(this._DropDownTextRec.Left, this._DropDownTextRec.Bottom + QuoteFontManager.Caculate_Dpi_PX(1),
                                                        this._DropDownRec.Width, (_RowHeight * _DropDownItemsText.Count) + QuoteFontManager.Caculate_Dpi_PX(2));

            }
        }


        #endregion

        #region 鼠标键盘触发事件处理

        /// <summary>
        /// The hit tests run in order: the drop-down button, then the open item list, which lies
        /// over the center rows, then the two panes. A pane click while the list is open both
        /// closes the list and is handled as a row click.
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);
            if (_DropDownTextRec.Contains(e.Location) || _DropDownArrowRec.Contains(e.Location))
            {
                if (_ShowDropDownList)
                {
                    _ShowDropDownList = false;
                }
                else
                {
                    _ShowDropDownList = true;
                }
                this.SetClientRectangle();
                this.InvalidateRegion(this);
            }
            else if (this._ShowDropDownList && this._DropDownListItemsRec.Contains(e.Location))
            {
                // A click 50 pixels below the list top, with 22-pixel rows, gives index 2, the
                // third item.
                int index = (e.Y - this._DropDownListItemsRec.Top) / _RowHeight;
                if (index >= 0 && index < this._DropDownItemsText.Count)
                {
                    // SelectedIndex first updates _SelectedValue and starts the member fetch, so
                    // the thread that RequestData starts finds a non-empty value and waits for
                    // that fetch. Choosing the current entry skips the fetch but still sends a new
                    // request.
                    this.SelectedIndex = index;
                    this.RequestData();
                    this._ShowDropDownList = false;
                    this.SetClientRectangle();
                    this.InvalidateRegion(this);
                }
            }
            else
            {
                if (this._ShowDropDownList)
                {
                    _ShowDropDownList = false;
                    this.SetClientRectangle();
                    this.InvalidateRegion(this);
                }
                if (_LeftRec.Contains(e.Location))
                {
                    // The row is counted from below the title and header rows. A click at y = 80
                    // with 22-pixel rows gives (80 - 44) / 22 = 1. The LeftSelectedRowIndex setter
                    // turns indexes outside the page's data into -1.
                    int index = (e.Y - this._LeftRec.Top - (_RowHeight * 2)) / _RowHeight;
                    if (e.Button == MouseButtons.Left && e.Clicks == 1)
                    {
                        if (this.LeftSelectedRowIndex != index)
                        {
                            this.LeftSelectedRowIndex = index;
                            this.InvalidateRegion(this);
                        }
                    }
                    else if (e.Button == MouseButtons.Left && e.Clicks == 2 && this.LeftSelectedRowIndex != -1)
                    {
                        // A double click opens the selected call code and hands over the whole
                        // left code list, not just the selected code.
                        this.StockSelected(this._LeftCodes, this._LeftSelectedCode);
                    }
                }
                else if (_RightRec.Contains(e.Location))
                {
                    // Same row arithmetic as the left pane. A double click opens the selected put
                    // code and passes the whole right list.
                    int index = (e.Y - this._RightRec.Top - (_RowHeight * 2)) / _RowHeight;
                    if (e.Button == MouseButtons.Left && e.Clicks == 1)
                    {
                        if (this.RightSelectedRowIndex != index)
                        {
                            this.RightSelectedRowIndex = index;
                            this.InvalidateRegion(this);
                        }
                    }
                    else if (e.Button == MouseButtons.Left && e.Clicks == 2 && this.RightSelectedRowIndex != -1)
                    {
                        this.StockSelected(this._RightCodes, this._RightSelectedCode);
                    }
                }
            }
        }

        /// <summary>
        /// Besides setting the cursor, this is the only place that sets the active pane. Keyboard
        /// scrolling and Enter therefore act on the pane the mouse last crossed.
        /// </summary>
        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);

            if ((_DropDownRec.Contains(e.Location)))
            {
                this.ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                this.ParentControl.Cursor = Cursors.Default;
            }
            // Moving over the center column or outside both panes clears both flags, which turns
            // off keyboard row movement.
            if (_LeftRec.Contains(e.Location))
            {
                this._LeftReportActive = true;
                this._RightReportActive = false;
            }
            else if (_RightRec.Contains(e.Location))
            {
                this._LeftReportActive = false;
                this._RightReportActive = true;
            }
            else
            {
                this._LeftReportActive = false;
                this._RightReportActive = false;
            }

        }

        /// <summary>
        /// Up and Down move one row, and PageUp and PageDown move a page, in the active pane. Enter
        /// opens that pane's selected code. These keys report handled even when no pane is active.
        /// </summary>
        public override bool OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                case Keys.Up:
                    this.RowDataScroll(-1);
                    return true;
                case Keys.Down:
                    this.RowDataScroll(1);
                    return true;
                case Keys.PageUp:
                    this.RowDataScroll(-this._PageSize);
                    return true;
                case Keys.PageDown:
                    this.RowDataScroll(this._PageSize);
                    return true;
                case Keys.Enter:
                    if (_LeftReportActive)
                    {
                        this.StockSelected(this._LeftCodes, this._LeftSelectedCode);

                    }
                    else if (_RightReportActive)
                    {
                        this.StockSelected(this._RightCodes, this._RightSelectedCode);
                    }
                    return true;
                default:
                    return base.OnKeyDown(sender, e);
            }
        }

        /// <summary>
        /// Scrolls both panes together by one row. The row indexes are not changed; the selection
        /// line follows its code, because the selected-line methods re-derive the row from the
        /// code. This handler returns true in every case.
        /// </summary>
        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            int newSerialNumber = this._SerialNumber;
            if (e.Delta > 0)
            {
                // Wheel up steps back one row and stops at 0.
                newSerialNumber = this._SerialNumber - 1 > 0 ? this._SerialNumber - 1 : 0;
            }
            else if ((this._TotalCount - this._SerialNumber) > this._PageSize)
            {
                // Wheel down moves only while more than a page remains after the offset, and it
                // stops at _TotalCount - _PageSize. For 30 rows and a page of 10, offset 19 moves
                // to 20; at 20, 10 > 10 fails, so nothing moves.
                newSerialNumber = ((this._TotalCount - this._SerialNumber) - 1) > this._PageSize ? this._SerialNumber + 1
                                                                                                : this._TotalCount - this._PageSize;
            }
            if (newSerialNumber != this._SerialNumber)
            {
                this._SerialNumber = newSerialNumber;
                this.DoDraw();
            }

            return true;
        }

        /// <summary>
        /// Keyboard scrolling. The active pane's row moves first. The shared offset moves only when
        /// that row is already at an edge and the list is longer than a page.
        /// </summary>
        private void RowDataScroll(int rowScroll)
        {
            if (_LeftReportActive == false && _RightReportActive == false)
            {
                return;
            }

            if (this._TotalCount == 0)
            {
                return;
            }

            // With exactly one row there is nothing to scroll, so row 0 is selected in both panes
            // and a repaint happens only if something changed.
            if (this._TotalCount == 1)
            {
                bool flag = false;
                if (LeftSelectedRowIndex != 0)
                {
                    this.LeftSelectedRowIndex = 0;
                    flag = true;
                }

                if (this.RightSelectedRowIndex != 0)
                {
                    this.RightSelectedRowIndex = 0;
                    flag = true;
                }

                if (flag)
                {
                    this.InvalidateRegion(this);
                }

                return;
            }


            // ScrollLeftRowIndex returns true only when the selection sits at an edge of a list
            // longer than a page; in that case ScrollSerialNumber moves the offset and places the
            // selection.
            if (_LeftReportActive && !_RightReportActive)
            {
                if (this.ScrollLeftRowIndex(rowScroll))
                {
                    this.ScrollSerialNumber(rowScroll, true);
                }
            }
            else if (!_LeftReportActive && _RightReportActive)
            {
                if (this.ScrollRightRowIndex(rowScroll))
                {
                    this.ScrollSerialNumber(rowScroll, false);
                }
            }
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// Returns true, without moving, when the selection is at row 0 moving up, or at the last
        /// visible row moving down, and the list is longer than a page. Lists that fit in one page
        /// wrap instead. Other moves clamp to the page: with 7 rows shown, PageDown of 10 from row
        /// 3 lands on row 6, and only the next press scrolls.
        /// </summary>
        private bool ScrollLeftRowIndex(int rowScroll)
        {
            int minRowIndex = _TotalCount > 0 ? 0 : -1;
            // The last row that can hold data. It is the page's last row when the list is longer
            // than a page, otherwise the list's last row; for example, 5 rows with a page of 8
            // gives 4.
            int maxRowIndex = _TotalCount > this._PageSize ? this._PageSize - 1 : _TotalCount - 1;

            if (rowScroll < 0)
            {
                if (this.LeftSelectedRowIndex == 0)
                {
                    if (_TotalCount > this._PageSize)
                    {
                        return true;
                    }
                    else
                    {
                        this.LeftSelectedRowIndex = maxRowIndex;
                    }
                }
                else
                {
                    if (this.LeftSelectedRowIndex + rowScroll < 0)
                    {
                        this.LeftSelectedRowIndex = 0;
                    }
                    else if (this.LeftSelectedRowIndex + rowScroll > maxRowIndex)
                    {
                        this.LeftSelectedRowIndex = maxRowIndex;
                    }
                    else
                    {
                        this.LeftSelectedRowIndex = this.LeftSelectedRowIndex + rowScroll;
                    }
                }
            }
            else if (rowScroll > 0)
            {
                if (this.LeftSelectedRowIndex == maxRowIndex)
                {
                    if (this._TotalCount > this._PageSize)
                    {
                        return true;
                    }
                    else
                    {
                        this.LeftSelectedRowIndex = minRowIndex;
                    }
                }
                else
                {
                    if (this.LeftSelectedRowIndex + rowScroll > maxRowIndex)
                    {
                        this.LeftSelectedRowIndex = maxRowIndex;
                    }
                    else
                    {
                        this.LeftSelectedRowIndex = this.LeftSelectedRowIndex + rowScroll;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same rules as ScrollLeftRowIndex, applied to RightSelectedRowIndex. Both use
        /// _TotalCount, which counts left codes only.
        /// </summary>
        private bool ScrollRightRowIndex(int rowScroll)
        {
            int minRowIndex = _TotalCount > 0 ? 0 : -1;
            int maxRowIndex = this._TotalCount > _PageSize ? _PageSize - 1 : _TotalCount - 1;

            if (rowScroll < 0)
            {
                if (this.RightSelectedRowIndex == 0)
                {
                    if (this._TotalCount > this._PageSize)
                    {
                        return true;
                    }
                    else
                    {
                        this.RightSelectedRowIndex = maxRowIndex;
                    }
                }
                else
                {
                    if (this.RightSelectedRowIndex + rowScroll < 0)
                    {
                        this.RightSelectedRowIndex = 0;
                    }
                    else if (this.RightSelectedRowIndex + rowScroll > maxRowIndex)
                    {
                        this.RightSelectedRowIndex = maxRowIndex;
                    }
                    else
                    {
                        this.RightSelectedRowIndex = this.RightSelectedRowIndex + rowScroll;
                    }
                }
            }
            else if (rowScroll > 0)
            {
                if (this.RightSelectedRowIndex == maxRowIndex)
                {
                    if (this._TotalCount > this._PageSize)
                    {
                        return true;
                    }
                    else
                    {
                        this.RightSelectedRowIndex = minRowIndex;
                    }
                }
                else
                {
                    if (this.RightSelectedRowIndex + rowScroll > maxRowIndex)
                    {
                        this.RightSelectedRowIndex = maxRowIndex;
                    }
                    else
                    {
                        this.RightSelectedRowIndex = this.RightSelectedRowIndex + rowScroll;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Moves the shared offset by rowScroll, clamped to 0 .. _TotalCount - _PageSize, and wraps
        /// at the ends. Up from 0 jumps to the last page with its last row selected; down from the
        /// last page returns to 0 with the first row selected. Returns whether the offset changed;
        /// nothing happens when the list fits in a page.
        /// </summary>
        private bool ScrollSerialNumber(int rowScroll, bool left_OR_right)
        {
            bool flag = false;
            int newSerialNumber = this._SerialNumber;
            int minRowIndex = _TotalCount > 0 ? 0 : -1;
            int maxRowIndex = _TotalCount > this._PageSize ? _PageSize - 1 : _TotalCount - 1;
            bool selectFirst = true;
            if (_TotalCount > this._PageSize)
            {
                if (rowScroll < 0)
                {
                    if (this._SerialNumber == 0)
                    {
                        newSerialNumber = this._TotalCount - this._PageSize;
                        selectFirst = false;
                    }
                    else
                    {
                        if (this._SerialNumber + rowScroll < 0)
                        {
                            newSerialNumber = 0;
                        }
                        else
                        {
                            newSerialNumber = this._SerialNumber + rowScroll;
                        }
                        selectFirst = true;
                    }
                }
                else if (rowScroll > 0)
                {

                    // At the last page, moving down wraps to the top, where the first row is
                    // selected.
                    if (this._SerialNumber == (this._TotalCount - this._PageSize))
                    {
                        newSerialNumber = 0;
                        selectFirst = true;
                    }
                    else
                    {
                        // For 30 rows, page 10, offset 15 and a PageDown of 10, 25 > 20, so the
                        // offset stops at 20 and the last row is selected.
                        if (this._SerialNumber + rowScroll > this._TotalCount - this._PageSize)
                        {
                            newSerialNumber = this._TotalCount - this._PageSize;
                        }
                        else
                        {
                            newSerialNumber = this._SerialNumber + rowScroll;
                        }
                        selectFirst = false;
                    }
                }
            }
            if (this._SerialNumber != newSerialNumber)
            {
                this._SerialNumber = newSerialNumber;
                // The data is rebuilt before the row is set. The row setter checks the row against
                // the rebuilt data set's count and reads the code at the new offset.
                this.BuildDataSource();
                if (left_OR_right)
                {
                    this.LeftSelectedRowIndex = selectFirst == true ? minRowIndex : maxRowIndex;
                }
                else
                {
                    this.RightSelectedRowIndex = selectFirst == true ? minRowIndex : maxRowIndex;
                }
                flag = true;
            }
            return flag;
        }
        #endregion 鼠标触发事件处理

        #region 事件

        /// <summary>
        /// 当前鼠标选中的左Code
        /// </summary>
        private int LeftSelectedRowIndex
        {
            // -1 means no left row is selected.
            get
            {
                return this._LeftSelectedRowIndex;

            }
            // Rows outside the current page's data set reset the row to -1 and the code to 0
            // without raising the event. A valid row resolves to _LeftCodes[row + _SerialNumber],
            // for example offset 20 and row 3 give _LeftCodes[23]. It raises LeftCodeSelectChanged
            // on every valid set, even when the code is unchanged.
            set
            {
                // The bound is the data set's count, not the page size. BuildReportDataSet leaves
                // out codes that fail FiledDataContainCode, so the count can be below the page
                // size.
                if (value < 0 || value >= this._LeftReprotDataSet.Count)
                {
                    this._LeftSelectedRowIndex = -1;
                    this._LeftSelectedCode = 0;
                }
                else
                {
                    this._LeftSelectedRowIndex = value;
                    this._LeftSelectedCode = this._LeftCodes[value + this._SerialNumber];
                    this.OnLeftCodeSelectChanged(_LeftSelectedCode);
                }
            }
        }

        //记录焦点行号
        private int _LeftSelectedRowIndex = -1;

        /// <summary>
        /// 当前鼠标指向的右Code
        /// </summary>
        private int RightSelectedRowIndex
        {
            get
            {
                return this._RightSelectedRowIndex;
            }
            // Same rules as the left setter, over _RightReprotDataSet and _RightCodes, raising
            // RightCodeSelectChanged.
            set
            {
                if (value < 0 || value >= this._RightReprotDataSet.Count)
                {
                    this._RightSelectedRowIndex = -1;
                    this._RightSelectedCode = 0;

                }
                else
                {
                    this._RightSelectedRowIndex = value;
                    this._RightSelectedCode = this._RightCodes[value + this._SerialNumber];
                    this.OnRightCodeSelectChanged(_RightSelectedCode);
                }
            }
        }

        //记录焦点行号
        private int _RightSelectedRowIndex = -1;

        /// <summary>
        /// Index in both code lists of the first visible row. The wheel, keyboard scrolling and
        /// page-size changes move it; BuildDataSource reads it.
        /// </summary>
        private int _SerialNumber;

        /// <summary>
        /// Number of data rows that fit in a pane, set by SetClientRectangle from the pane height.
        /// </summary>
        private int _PageSize;

        /// <summary>
        /// Row count for scrolling, set from the left code list by DoOrder. Scroll limits and
        /// wrapping follow the call list only.
        /// </summary>
        private int _TotalCount;

        /// <summary>
        /// Codes behind the selected rows; 0 means none. StockSelected ignores 0, and
        /// SetRowSelectedIndex picks row 0 only when the code is 0.
        /// </summary>
        private int _LeftSelectedCode;

        private int _RightSelectedCode;
        #endregion 事件

        #region 联动
        /// <summary>
        /// 左侧代码选中改变事件
        /// </summary>
        public event CodeSelectChangedHandler LeftCodeSelectChanged;

        /// <summary>
        ///  右侧代码选中改变事件
        /// </summary>
        public event CodeSelectChangedHandler RightCodeSelectChanged;

        /// <summary>
        /// Raised by StockSelected with a copy of the chosen pane's whole code list.
        /// </summary>
        public event SectorElementCopyHandler ReportElementCopy;

        /// <summary>
        /// When it has subscribers, StockSelected passes them the selected code and skips the
        /// built-in page jump.
        /// </summary>
        public event UrlJumpHandler UrlJump;

        /// <summary>
        /// 代码选中改变
        /// </summary>
        /// <param name="codeSelect"></param>
        private void OnLeftCodeSelectChanged(int codeSelect)
        {
            // Called from LeftSelectedRowIndex only when a valid row is set.
            if (LeftCodeSelectChanged != null)
            {
                LeftCodeSelectChanged(codeSelect);
            }
        }

        private void OnRightCodeSelectChanged(int codeSelect)
        {
            if (RightCodeSelectChanged != null)
            {
                RightCodeSelectChanged(codeSelect);
            }
        }

        /// <summary>
        /// Returns without a selected block value, or when the parent is not an active CtrlCommon.
        /// Otherwise it sends the request from a new background thread, so the caller does not
        /// block while RequestSystemBlock waits for the member list.
        /// </summary>
        public override void RequestData()
        {
            if (string.IsNullOrEmpty(this._SelectedValue))
            {
                return;
            }
            if (this.ParentControl == null || this.ParentControl as CtrlCommon == null || !(this.ParentControl as CtrlCommon).Active)
            {
                return;
            }

            Thread thread = new Thread(RequestSystemBlock);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 请求板块高级指标数据
        /// </summary>
        private void RequestSystemBlock()
        {
            // Polls every 20 ms, for up to 501 checks or about ten seconds, until the member
            // callback has recorded the selected block. If that never happens, no request is sent
            // and nothing is logged.
            try
            {
                // 等待板块定义输出
                int ii = 0;
                // Reads _SelectedValue afresh on each check, so a selection change during the wait
                // makes the loop wait for the newer block.
                while (ii <= 500)
                {
                    if (this._SelectedValue != this._BlockID_BlockStockListOrgCallBack)
                    {
                        ii++;
                        Thread.Sleep(20);
                    }
                    else
                    {
                        //之前先取消掉上一个板块的行情订阅
                        this.CancelSubscribeData();

                        // The packet carries the selected block value and this report type's field
                        // list. Its MsgId becomes CurrentMsgId, so Cm_DoCMReceiveData drops
                        // replies to older requests.
                        this._reqDataPacket = new ReqOptionReportDataPacket(this._SelectedValue);
                        this._reqDataPacket.FieldIndexList = this.GetRequestFields();
                        this._reqDataPacket.FieldFlag = 1;
                        this.CurrentMsgId = this._reqDataPacket.MsgId;
                        this.Cm.Request(_reqDataPacket);

                        this._debugDT = DateTime.Now;
                        this._Flag = this._debugDT.Ticks;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(string.Format("【期权】RequestSystemBlock() error: {0}", ex.ToString()));
            }
        }

        /// <summary>
        /// 取消板块行情数据订阅
        /// </summary>
        public override void CancelSubscribeData()
        {
            // Does nothing without a stored packet. Otherwise it sends the same packet again with
            // IsPush false and drops the reference, so a second call is a no-op.
            if (_reqDataPacket != null)
            {
                _reqDataPacket.IsPush = false;
                Cm.Request(_reqDataPacket);
                _reqDataPacket = null;
            }
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        public override void Cm_DoCMReceiveData(object sender, EmQTCP.CMRecvDataEventArgs e)
        {
            // Handles only ResOptionReportDatapacket replies whose MsgId matches the latest
            // request. Status 0 merges changed fields into the dark highlight layer; status 1
            // reorders, rebuilds and repaints, then ensures the draw thread exists. Other statuses
            // are ignored.
            if (e.DataPacket is ResOptionReportDatapacket && CurrentMsgId == e.DataPacket.MsgId)
            {
                ResOptionReportDatapacket resDatapacket = (ResOptionReportDatapacket)e.DataPacket;
                if (resDatapacket.PacketStatus == 0)      //推送数据头一个包，接收推送变化的数据，放到透层_DarkBackground
                {
                    try
                    {
                        // Same lock that BuildDataSource holds while it rotates the layers, so a
                        // merge and a rotation do not interleave.
                        Monitor.Enter(this._DarkDataLocker);
                        // Fields are merged per code without duplicates. For a code that is not
                        // yet present, the packet's own list is stored, and later merges for that
                        // code add to that same list.
                        foreach (KeyValuePair<int, List<FieldIndex>> item in resDatapacket.ChangedFields)
                        {
                            if (this._DarkBackground.ContainsKey(item.Key))
                            {
                                List<FieldIndex> darkFileds = this._DarkBackground[item.Key];
                                foreach (FieldIndex f in item.Value)
                                {
                                    if (!darkFileds.Contains(f))
                                    {
                                        darkFileds.Add(f);
                                    }
                                }
                            }
                            else
                            {
                                this._DarkBackground[item.Key] = item.Value;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage("【期权】" + ex.Message);
                    }
                    finally
                    {
                        Monitor.Exit(this._DarkDataLocker);
                    }
                }
                else if (resDatapacket.PacketStatus == 1)     //全量数据通知
                {
                    // DoOrder reorders both lists before the page is rebuilt. When either list has
                    // codes, a first selection is set on the UI thread through Invoke.
                    this._debugDT = DateTime.Now;
                    this.DoOrder();
                    //构造三个区域的数据集
                    this.BuildDataSource();
                    if (this._LeftCodes.Count > 0 || this._RightCodes.Count > 0)
                    {
                        SafeDraw safeDraw = new SafeDraw(SetRowSelectedIndex);
                        this.ParentControl.Invoke(safeDraw);
                    }

                    try
                    {
                        // The repaint goes through the parent's Invoke, which waits for it to
                        // finish. A failure is logged, and the draw thread is still ensured
                        // afterwards.
                        SafeDrawChart safeDraw = new SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
                        ((CtrlCommon)this.ParentControl).Invoke(safeDraw, this);
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage("【期权】" + ex.Message);
                    }
                    this._debugDT = DateTime.Now;
                    // Creates the periodic repaint thread on the first full notice; later notices
                    // find it already running.
                    this.CreateWorkThread();
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread after a full notice. It selects row 0 in a pane only when no code
        /// is selected there, so an existing selection survives the refresh.
        /// </summary>
        private void SetRowSelectedIndex()
        {
            if (this._LeftCodes != null && this._LeftCodes.Count > 0)
            {
                if (this._LeftSelectedCode == 0)
                {
                    this.LeftSelectedRowIndex = 0;
                }
            }
            if (this._RightCodes != null && this._RightCodes.Count > 0)
            {
                if (this._RightSelectedCode == 0)
                {
                    this.RightSelectedRowIndex = 0;
                }
            }
        }

        /// <summary>
        /// Maps the report type to a field list; an unknown type yields an empty list.
        /// </summary>
        private List<short> GetRequestFields()
        {
            switch (OptionElementReportType)
            {

                case "trade": return ReportFormRequestFieldMananger.ReqOptionTradeFields;
                case "value": return ReportFormRequestFieldMananger.ReqOptionValueFields;
                case "venture": return ReportFormRequestFieldMananger.ReqOptionVentureFields;

            }
            return new List<short>(0);
        }
        #endregion 联动

        #region 绘制传递数据

        private Thread _DrawThread;

        /// <summary>
        /// Creates the draw thread only when none exists. The empty loop spins the calling thread
        /// until the new thread reports that it is alive.
        /// </summary>
        private void CreateWorkThread()
        {
            if (this._DrawThread == null)
            {
                this._DrawThread = new Thread(new ThreadStart(DoDrawWork));
                this._DrawThread.Name = "QuoteReport_DrawThread";
                this._DrawThread.IsBackground = true;
                this._DrawThread.Start();
                while (!_DrawThread.IsAlive) ;//确保线程运行起来
            }
        }

        /// <summary>
        /// Aborts the draw thread, waits for it to end and clears the field, so CreateWorkThread
        /// can start a new one. DoDrawWork does not log the resulting ThreadAbortException.
        /// </summary>
        public void DestroyWorkThread()
        {
            if (this._DrawThread != null)
            {
                this._DrawThread.Abort();
                this._DrawThread.Join();
                this._DrawThread = null;
            }
        }


        /// <summary>
        /// On each tick while working, it repaints as long as either highlight layer has entries,
        /// then once more after both are empty so the last highlights are painted over. flag starts
        /// true, so the first idle tick also draws once. Stopping only skips the work. Any
        /// exception other than an abort is logged and ends the loop.
        /// </summary>
        private void DoDrawWork()
        {
            try
            {
                bool flag = true;
                while (true)
                {
                    Thread.Sleep(this._DrawThreadInterval);
                    if (this._DrawThreadWorking == true)
                    {
                        // The counts are read without _DarkDataLocker; they only decide whether to
                        // draw, and the layers are read under the lock inside BuildDataSource.
                        if (_DarkBackground.Count > 0 || _LightBackground.Count > 0)
                        {
                            flag = true;
                            DoDraw();
                        }
                        else
                        {
                            if (flag)
                            {
                                flag = false;
                                DoDraw();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                if (!(ex is ThreadAbortException))
                {
                    LogUtilities.LogMessage("【期权】报价列表绘图输出出错：" + ex.ToString());
                }

            }
        }

        private void DoOrder()
        {
            try
            {
                // Each list is replaced by the list GetQuoteCodeList returns for OptionType in
                // SortMode.Desc; a null result becomes an empty list. If the call throws, the
                // error is logged and the lists already replaced stay replaced.
                this._LeftCodes = this.Dc.GetQuoteCodeList(this._LeftCodes, FieldIndex.OptionType, SortMode.Desc) ?? new List<int>(0);

                this._RightCodes = this.Dc.GetQuoteCodeList(this._RightCodes, FieldIndex.OptionType, SortMode.Desc) ?? new List<int>(0);
                // Only the left count is stored, so scrolling limits follow the call list.
                this._TotalCount = this._LeftCodes.Count;

            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("【期权】" + ex.Message);
            }
        }


        /// <summary>
        /// Used by the draw thread, the wheel handler and DrawReport. The rebuild runs on the
        /// calling thread and advances the highlight layers each time; painting runs through the
        /// parent's Invoke.
        /// </summary>
        private void DoDraw()
        {
            this.BuildDataSource();
            try
            {
                SafeDrawChart safeDraw = new SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
                ((CtrlCommon)this.ParentControl).Invoke(safeDraw, this);
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("【期权】" + ex.Message);
            }
        }

        /// <summary>
        /// 开启绘图线程
        /// </summary>
        public override void StartWorkThread()
        {
            // Only sets the flag; the thread is created by the first full data notice.
            this._DrawThreadWorking = true;
        }

        /// <summary>
        /// 关闭绘图线程
        /// </summary>
        public override void StopWorkThread()
        {
            // Repainting pauses, but the thread and the highlight layers remain.
            this._DrawThreadWorking = false;
        }

        /// <summary>
        /// 绘制报价表
        /// </summary>
        private void DrawReport()
        {
            this.DoDraw();
        }

        /// <summary>
        /// 刷新板块成分缓存数据
        /// </summary>
        private void RefreshSectorElementCache()
        {

            // With no block selected, both lists are emptied and the control repaints through
            // Invoke if the parent has a window handle. The empty lists make BuildDataSource leave
            // every pane blank.
            if (string.IsNullOrEmpty(_SelectedValue))
            {

                this._LeftCodes = new List<int>(0);
                this._RightCodes = new List<int>(0);

                if (this.ParentControl != null && this.ParentControl.IsHandleCreated == true)
                {
                    try
                    {

                        this.ParentControl.Invoke(new Action<int>((i) =>
                        {
                            DrawReport();

                        }), 0);
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage(string.Format("【期权】{0}, error:{1}", this.GetType().Name, ex.ToString()));
                    }
                }
            }
            else
            {
                // The callback block ID is cleared before the fetch, so RequestSystemBlock waits
                // for this fetch rather than accepting an earlier one.
                this._debugDT = DateTime.Now;
                this._Flag = _debugDT.Ticks;
                this._BlockID_BlockStockListOrgCallBack = string.Empty;
                //首先获取板块成分
                this.Dc.GetBlockStockListOrg(_SelectedValue, this.GetBlockStockListOrgCallBack);
            }


        }

        private void GetBlockStockListOrgCallBack(string sectorID, List<int> sectorElements)
        {
            // Results for any block other than the current selection are ignored, so an answer for
            // an earlier choice does not replace the lists.
            if (sectorID == _SelectedValue)
            {

                // Recording the block ID is what releases the waiting loop in RequestSystemBlock.
                _BlockID_BlockStockListOrgCallBack = sectorID;

                this._LeftCodes.Clear();
                this._RightCodes.Clear();
                for (int i = 0; i < sectorElements.Count; i++)
                {

                    MarketType marketType = DllImportHelper.GetMarketType(sectorElements[i]);

                    // Members are split by market type. Calls fill the left (认购) list and puts
                    // fill the right (认沽) list. Any other type is dropped.
                    switch (marketType)
                    {
                        case MarketType.OptionCnCall:
                        case MarketType.OptionSHCall:
                            _LeftCodes.Add(sectorElements[i]);
                            break;
                        case MarketType.OptionCnPut:
                        case MarketType.OptionSHPut:
                            _RightCodes.Add(sectorElements[i]);
                            break;
                        default:
                            break;
                    }
                }
                LogUtilities.LogMessage(string.Format("【期权】获取板块成分耗时：{0}(s)，Flag：{1}，板块ID：{2}，板块成分数量：{3}，对象：{4}", (DateTime.Now - _debugDT).TotalMilliseconds,
                    _Flag, sectorID, sectorElements.Count, this.GetType().Name));
                _debugDT = DateTime.Now;

                // DoOrder is skipped for an empty block, but the repaint below still runs so the
                // panes show the empty state.
                if (_LeftCodes.Count > 0 || _RightCodes.Count > 0)
                {
                    this.DoOrder();
                }
                if (this.ParentControl != null && this.ParentControl.IsHandleCreated == true)
                {
                    try
                    {
                        SafeDraw safeDraw = new SafeDraw(this.DrawReport);
                        this.ParentControl.Invoke(safeDraw);
                    }
                    catch (Exception ex)
                    {
                        LogUtilities.LogMessage(string.Format("【期权】{0}, error:{1}", this.GetType().Name, ex.ToString()));
                    }
                }
                LogUtilities.LogMessage(string.Format("【期权】根据DC中的数据第一次绘制Grid，耗时：{0}(s)，Flag：{1}", (DateTime.Now - _debugDT).TotalMilliseconds, _Flag));
            }

        }

        /// <summary>
        /// 构造数据，并且处理数据颜色亮层
        /// </summary>
        private void BuildDataSource()
        {
            // 数据计算
            this._LeftReprotDataSet.Clear();
            this._RightReprotDataSet.Clear();
            this._CenterDataSet.Clear();

            // Both panes need codes. If either list is empty, all three data sets stay empty,
            // including the center column, and the highlight layers are not rotated.
            if (this._LeftCodes == null || this._LeftCodes.Count == 0 ||
                this._RightCodes == null || this._RightCodes.Count == 0)
            {
                return;
            }

            List<int> leftMyCodes = new List<int>(0);
            List<int> rightMyCodes = new List<int>(0);

            // Page slice: with 25 codes, offset 20 and page 10, 20 + 10 > 25, so 5 codes are taken
            // from index 20. The right slice uses its own count, so the panes can show different
            // numbers of rows; an offset at or past a list's end gives an empty slice.
            int range_Left = _SerialNumber + _PageSize > _LeftCodes.Count ? _LeftCodes.Count - _SerialNumber : _PageSize;
            if (range_Left > 0)
            {
                leftMyCodes = _LeftCodes.GetRange(_SerialNumber, range_Left);
            }
            int range_Right = _SerialNumber + _PageSize > _RightCodes.Count ? _RightCodes.Count - _SerialNumber : this._PageSize;
            if (range_Right > 0)
            {
                rightMyCodes = this._RightCodes.GetRange(_SerialNumber, range_Right);
            }

            Dictionary<int, List<FieldIndex>> flag_1 = null;
            Dictionary<int, List<FieldIndex>> flag_2 = null;

            try
            {
                // Layer rotation: flag_1 is a copy of the light layer and flag_2 is the dark layer
                // itself. The dark layer becomes the new light layer, and an empty dark layer
                // starts collecting. A field changed once is drawn dark blue on the next build,
                // light blue on the build after, and plain after that.
                Monitor.Enter(this._DarkDataLocker);
                flag_1 = DataPoolCopy(this._LightBackground);
                flag_2 = this._DarkBackground;

                this._LightBackground = _DarkBackground;

                this._DarkBackground = new Dictionary<int, List<FieldIndex>>();
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage("【期权】" + ex.Message);
            }
            finally
            {
                Monitor.Exit(this._DarkDataLocker);
            }
            // Both panes use the same pair of highlight snapshots. The center rows come from the
            // left page slice.
            BuildReportDataSet(leftMyCodes, this.LeftColumns, ref this._LeftReprotDataSet, flag_1, flag_2);
            BuildReportDataSet(rightMyCodes, this.RightColumns, ref this._RightReprotDataSet, flag_1, flag_2);
            BuildCenterDataSet(ref this._CenterDataSet);
        }
        /// <summary>
        /// 中间固定数据
        /// </summary>
        /// <param name="dataSet"></param>
        private void BuildCenterDataSet(ref List<GridDataElement_New> dataSet)
        {
            // The list passed in is cleared, and the new items go into _CenterDataSet, which is
            // the list BuildDataSource passes in.
            dataSet.Clear();
            if (this._LeftCodes == null || this._LeftCodes.Count == 0 )
            {
                return;
            }

            List<int> leftMyCodes = new List<int>(0);

            // Same slice arithmetic as the left pane in BuildDataSource. For each code, the center
            // shows the "ExercisePrice" field, or "Error" if formatting throws.
            int range_Left = _SerialNumber + _PageSize > _LeftCodes.Count ? _LeftCodes.Count - _SerialNumber : _PageSize;
            if (range_Left > 0)
            {
                leftMyCodes = _LeftCodes.GetRange(_SerialNumber, range_Left);
            }
      

            foreach (int myCode in leftMyCodes)
            {
                // 数据格式化
                GridDataElement_New gridDataEle = new GridDataElement_New();
                gridDataEle.FieldIndex= FieldIndex.OptionType;
                gridDataEle.BrushBackground = null;
                string str = string.Empty;
                SolidBrush foreBrush = QuoteDrawService.BrushColorEqual;

                try
                {
                    ReadFieldInfo.GetFieldInfo(myCode, "ExercisePrice", out str, out foreBrush);
                }
                catch (Exception)
                {
                    str = "Error";
                }
                gridDataEle.BrushForeground = foreBrush;
                gridDataEle.DataContent = str;

                _CenterDataSet.Add(gridDataEle);
            }
        }

        private void BuildReportDataSet(List<int> myCodes, OptionReportColumn[] columns, ref Dictionary<int, Dictionary<FieldIndex, GridDataElement_New>> dataSet, Dictionary<int, List<FieldIndex>> flag_1, Dictionary<int, List<FieldIndex>> flag_2)
        {
            // Builds one cell per column for each code that passes FiledDataContainCode. Codes
            // that fail are left out, so the drawn rows close up and row positions no longer match
            // list indexes.
            int serailNumber = _SerialNumber;

            foreach (int myCode in myCodes)
            {
                if (DllImportHelper.FiledDataContainCode(myCode) == false)
                {
                    continue;
                }
                Dictionary<FieldIndex, GridDataElement_New> elements = new Dictionary<FieldIndex, GridDataElement_New>();
                for (int i = 0; i < columns.Length; i++)
                {
                    OptionReportColumn column = columns[i];
                    // 数据格式化
                    GridDataElement_New gridDataEle = new GridDataElement_New();
                    gridDataEle.FieldIndex = column.BindIndex;
                    gridDataEle.BrushBackground = null;
                    if (column.BindIndex == FieldIndex.CustomSerialNumber)
                    {
                        // The serial column counts from _SerialNumber + 1 and advances only for
                        // codes that are included; offset 20 numbers the first included row 21.
                        gridDataEle.DataContent = (++serailNumber).ToString();
                        gridDataEle.BrushForeground = QuoteDrawService.BrushCommonTextColor;
                    }
                    else
                    {
                        string str = string.Empty;
                        SolidBrush foreBrush = QuoteDrawService.BrushColorEqual;

                        try
                        {
                            // Each column formats through its FormatStr; if that throws, the cell
                            // shows "Error".
                            ReadFieldInfo.GetFieldInfo(myCode, column.FormatStr, out str, out foreBrush);
                        }
                        catch (Exception)
                        {
                            str = "Error";
                        }
                        gridDataEle.DataContent = str;
                        gridDataEle.BrushForeground = foreBrush;

                        // 数据更新刷新
                        if (flag_2 != null && flag_2.ContainsKey(myCode) && flag_2[myCode].Contains(column.BindIndex))
                        {
                            // Dark takes precedence when a field is in both layers, so a field
                            // that changed again is shown with the fresh highlight.
                            gridDataEle.BrushBackground = QuoteDrawService.BrushDarkBlueBackground;
                        }
                        else if (flag_1 != null && flag_1.ContainsKey(myCode) && flag_1[myCode].Contains(column.BindIndex))
                        {
                            gridDataEle.BrushBackground = QuoteDrawService.BrushLightBlueBackground;
                        }

                    }
                    // Cells are keyed by BindIndex and the drawing code looks them up the same
                    // way. Two columns bound to the same field keep only the later cell.
                    elements[column.BindIndex] = gridDataEle;

                }

                // Keyed by code, so a code that appears twice in the slice keeps only its last
                // cell set.
                dataSet[myCode] = elements;
            }
        }
        /// <summary>
        /// 拷贝数据
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        private Dictionary<int, List<FieldIndex>> DataPoolCopy(Dictionary<int, List<FieldIndex>> source)
        {
            // Copies every key and list element by element, so the copy does not follow later
            // edits to the source lists; a null source returns null.
            Dictionary<int, List<FieldIndex>> target = null;
            if (source != null)
            {
                target = new Dictionary<int, List<FieldIndex>>();
                foreach (int code in source.Keys)
                {
                    target[code] = new List<FieldIndex>();
                    foreach (FieldIndex filed in source[code])
                    {
                        target[code].Add(filed);
                    }

                }
            }
            return target;
        }

        protected void StockSelected(List<int> codes, int selectedCode)
        {
            // Code 0 means no selection and does nothing. Otherwise a copy of the pane's whole
            // list goes to ReportElementCopy subscribers and to a CtrlCommon parent, and then the
            // code opens through UrlJump or, without a subscriber, through a trend-view address
            // passed to GotoPage.
            if (selectedCode != 0)
            {
                List<int> myCodes = new List<int>(codes);

                if (ReportElementCopy != null)
                {
                    ReportElementCopy(myCodes);
                }

                // 若是可用的Tab联动到全景图
                if (this.ParentControl as CtrlCommon != null)
                {
                    ((CtrlCommon)this.ParentControl).ReportElementCopy(myCodes);
                }


                if (UrlJump != null)
                {
                    UrlJump(selectedCode);
                }
                else
                {
                    string url = string.Format(@"EM://quoteloader?view=quotestockview&type=trend&code={0}", selectedCode);
                    this.GotoPage(url);
                }

            }
        }
        #endregion 绘制传递数据

        #region 绘制内容
        /// <summary>
        /// Draws rules under the title row and the header row across the full width, plus vertical
        /// rules at both center boundaries. Then it draws the panes, and the drop-down last so an
        /// open list covers the center rows.
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            
            // 绘制表题
            graphics.DrawLine(QuoteDrawService.PenColumnSplitColor, ClientRectangle.Left, ClientRectangle.Top + _RowHeight, ClientRectangle.Right, ClientRectangle.Top + _RowHeight);
            graphics.DrawLine(QuoteDrawService.PenColumnSplitColor, ClientRectangle.Left, ClientRectangle.Top + (_RowHeight * 2), ClientRectangle.Right, ClientRectangle.Top + (_RowHeight * 2));
            graphics.DrawLine(QuoteDrawService.PenColumnSplitColor, this._LeftRec.Right, ClientRectangle.Top, this._LeftRec.Right, ClientRectangle.Bottom);
            graphics.DrawLine(QuoteDrawService.PenColumnSplitColor, this._RightRec.Left, ClientRectangle.Top, this._RightRec.Left, ClientRectangle.Bottom);

            this.DrawLeft(graphics);
            this.DrawCenter(graphics);
            this.DrawRight(graphics);
            this.DrawDropDownListBtn(graphics);
        }

        /// <summary>
        /// 绘制左部
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawLeft(Graphics graphics)
        {
            // The title rectangle is nudged 2 scaled pixels down inside the first row.
            Rectangle title_1_Rec = new Rectangle(this._LeftRec.Left, this._LeftRec.Top + QuoteFontManager.Caculate_Dpi_PX(2), this._LeftRec.Width, _RowHeight);

            graphics.DrawString(LeftBlockName, QuoteFontManager.CurrentQuoteFont.Font12, QuoteDrawService.BrushColorNormal, title_1_Rec, QuoteDrawService.StringFormat_VCenter_HCenter);

            this.DrawLeftReport(graphics);
        }

        /// <summary>
        /// 绘制中间
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawCenter(Graphics graphics)
        {
            Rectangle title_1_Rec = new Rectangle(this._CenterRec.Left, this._CenterRec.Top + QuoteFontManager.Caculate_Dpi_PX(2), this._CenterRec.Width, _RowHeight);

            graphics.DrawString("月份/行权价", QuoteFontManager.CurrentQuoteFont.Font12, QuoteDrawService.BrushColorNormal, title_1_Rec, QuoteDrawService.StringFormat_VCenter_HCenter);

            // Center data starts two rows down, in line with the pane data rows below their
            // headers.
            Rectangle title_2_Rec = new Rectangle(this._CenterRec.Left, this._CenterRec.Top + (_RowHeight * 2), this._CenterRec.Width,this._CenterRec.Bottom -( _RowHeight * 2));

            this.DrawCenterReport(graphics, title_2_Rec);
        }

        /// <summary>
        /// 绘制右部
        /// </summary>
        /// <param name="graphics"></param>
        private void DrawRight(Graphics graphics)
        {
            Rectangle title_1_Rec = new Rectangle(this._RightRec.Left, this._RightRec.Top + QuoteFontManager.Caculate_Dpi_PX(2), this._RightRec.Width, _RowHeight);

            graphics.DrawString(RightBlockName, QuoteFontManager.CurrentQuoteFont.Font12, QuoteDrawService.BrushColorNormal, title_1_Rec, QuoteDrawService.StringFormat_VCenter_HCenter);

            this.DrawRightReport(graphics);
        }

        #region 绘制左侧

        private void DrawLeftReport(Graphics graphics)
        {
            // Below the title row, the first row holds the column headers. Data rows start at
            // _RowHeight * 2 from the top, the same offset OnMouseDown subtracts.
            Rectangle dataRec_DataAdv = new Rectangle(this._LeftRec.Left, this._LeftRec.Top + _RowHeight, this._LeftRec.Width, this._LeftRec.Height - _RowHeight);
            Rectangle dataRec_1 = new Rectangle(dataRec_DataAdv.Left, dataRec_DataAdv.Top, dataRec_DataAdv.Width, _RowHeight);

            this.DrawLeftReportColumn(graphics, dataRec_1, this.LeftColumns);
            Rectangle dataRec_3 = new Rectangle(dataRec_DataAdv.Left, dataRec_1.Bottom, dataRec_DataAdv.Width, dataRec_DataAdv.Bottom - dataRec_1.Bottom);
            this.DrawLeftReprotData(graphics, dataRec_3);
        }

        private void DrawLeftReportColumn(Graphics graphics, Rectangle columnRec, OptionReportColumn[] columns)
        {
            // Headers are laid out from the pane's right edge leftwards, skipping hidden columns,
            // so the visible columns stay packed against the center.
            Point point_1 = new Point(columnRec.Right, columnRec.Top + QuoteFontManager.Caculate_Dpi_PX(2));

            for (int i = columns.Length - 1; i >= 0; i--)
            {
                OptionReportColumn column = columns[i];
                if (column.Display)
                {

                    point_1.X = (point_1.X - column.Width);

                    Rectangle dataRec = new Rectangle(point_1, new Size(column.Width - QuoteFontManager.Caculate_Dpi_PX(2), _RowHeight));
                    graphics.DrawString(column.ColumnName, QuoteFontManager.CurrentQuoteFont.Font12, QuoteDrawService.BrushColorNormal, dataRec, QuoteDrawService.StringFormat_VCenter_HCenter);
                }

            }
        }

        private void DrawLeftReprotData(Graphics graphics, Rectangle dataRec)
        {
            if (this._LeftReprotDataSet != null && this._LeftReprotDataSet.Count > 0)
            {
                int row_Tag = 0;
                foreach (KeyValuePair<int, Dictionary<FieldIndex, GridDataElement_New>> item in this._LeftReprotDataSet)
                {

                    // Each row restarts at the right edge and walks the visible columns leftwards.
                    // Its y position comes from the entry's place in the dictionary enumeration.
                    Point point = new Point(dataRec.Right, dataRec.Top);
                    for (int i = this.LeftColumns.Length - 1; i >= 0; i--)
                    {
                        OptionReportColumn column = this.LeftColumns[i];
                        if (column.Display)
                        {
                            GridDataElement_New data = item.Value[column.BindIndex];

                            point.X = (point.X - column.Width);
                            point.Y = dataRec.Top + (row_Tag * _RowHeight);

                            // The text rectangle is 6 scaled pixels narrower than the column. The
                            // highlight rectangle starts 3 pixels to its left and is one pixel
                            // shorter than the row.
                            Rectangle strRec = new Rectangle(point, new Size(column.Width - QuoteFontManager.Caculate_Dpi_PX(6), _RowHeight));

                           
                            Rectangle updateRec = new Rectangle(new Point(point.X - QuoteFontManager.Caculate_Dpi_PX(3), point.Y + QuoteFontManager.Caculate_Dpi_PX(1)),
                                                                new Size(column.Width, _RowHeight - QuoteFontManager.Caculate_Dpi_PX(1)));

                            if (data.BrushBackground != null)
                            {
                                graphics.FillRectangle(data.BrushBackground, updateRec);
                            }

                            DrawTools.DrawNumber(graphics, data.DataContent, data.BrushForeground.Color, strRec, QuoteDrawService.StringFormat_VCenter_HCenter);

                        }

                    }
                    row_Tag++;


                }
            }
            this.DrawLeftDataSelectedLine(graphics, dataRec);
        }

        /// <summary>
        /// 绘制选中行
        /// </summary>
        /// <param name="g"></param>
        /// <param name="dataRec"></param>
        private void DrawLeftDataSelectedLine(Graphics g, Rectangle dataRec)
        {
            // Finds the position of the selected code among the page entries and writes it back to
            // LeftSelectedRowIndex when it differs, which raises the selection event again.
            // Nothing is drawn when the code is off the page. The line runs along the bottom edge
            // of the selected row.
            if (this._LeftSelectedCode != 0 && this._LeftReprotDataSet.ContainsKey(_LeftSelectedCode))
            {
                int SelectedIndex = 0;
                foreach (var k in _LeftReprotDataSet.Keys)
                {
                    if (k == _LeftSelectedCode) break;

                    SelectedIndex++;
                }

                if (this.LeftSelectedRowIndex != SelectedIndex)
                {
                    this.LeftSelectedRowIndex = SelectedIndex;
                }
                g.DrawLine(QuoteDrawService.PenCurrentDataRowLine, new Point(dataRec.Left, dataRec.Top + ((this.LeftSelectedRowIndex + 1) * _RowHeight)), new Point(dataRec.Right - QuoteFontManager.Caculate_Dpi_PX(1), dataRec.Top + ((this.LeftSelectedRowIndex + 1) * _RowHeight)));
            }
        }
        #endregion 绘制左侧

        #region 绘制中间
        private void DrawCenterReport(Graphics graphics, Rectangle dataRec)
        {
            // Draws one centered cell per entry, at the full center width, from the top of the
            // data area downwards.
            if (this._CenterDataSet != null && this._CenterDataSet.Count > 0)
            {
                int row_Tag = 0;
                for (int i=0;i<_CenterDataSet.Count;i++)
                {

                    GridDataElement_New data = _CenterDataSet[i];

                    Point point = new Point(dataRec.Left, dataRec.Top + (row_Tag * _RowHeight));
                    Rectangle strRec = new Rectangle(point, new Size(dataRec.Width, _RowHeight));

                    DrawTools.DrawNumber(graphics, data.DataContent, data.BrushForeground.Color, strRec, QuoteDrawService.StringFormat_VCenter_HCenter);


                    row_Tag++;
                }
            }
        }
        #endregion 绘制中间

        #region 绘制右侧

        private void DrawRightReport(Graphics graphics)
        {
            Rectangle dataRec_DataAdv = new Rectangle(this._RightRec.Left, this._RightRec.Top + _RowHeight, this._RightRec.Width, this._RightRec.Height - _RowHeight);
            Rectangle dataRec_1 = new Rectangle(dataRec_DataAdv.Left, dataRec_DataAdv.Top, dataRec_DataAdv.Width, _RowHeight);

            this.DrawRightReportColumn(graphics, dataRec_1, this.RightColumns);
            Rectangle dataRec_3 = new Rectangle(dataRec_DataAdv.Left, dataRec_1.Bottom, dataRec_DataAdv.Width, dataRec_DataAdv.Bottom - dataRec_1.Bottom);
            this.DrawRightReprotData(graphics, dataRec_3);
        }

        private void DrawRightReportColumn(Graphics graphics, Rectangle columnRec, OptionReportColumn[] columns)
        {
            // Mirror of the left headers: laid out from the pane's left edge rightwards, skipping
            // hidden columns.
            Point point_1 = new Point(columnRec.Left, columnRec.Top + QuoteFontManager.Caculate_Dpi_PX(2));
            for (int i = 0; i < columns.Length; i++)
            {

                OptionReportColumn column = columns[i];
                if (column.Display)
                {
                    Rectangle dataRec = new Rectangle(point_1, new Size(column.Width - QuoteFontManager.Caculate_Dpi_PX(2), _RowHeight));
                    graphics.DrawString(column.ColumnName, QuoteFontManager.CurrentQuoteFont.Font12, QuoteDrawService.BrushColorNormal, dataRec, QuoteDrawService.StringFormat_VCenter_HCenter);
                    point_1.X = (point_1.X + column.Width);
                }
            }
        }

        private void DrawRightReprotData(Graphics graphics, Rectangle dataRec)
        {
            if (this._RightReprotDataSet != null && this._RightReprotDataSet.Count > 0)
            {
                int row_Tag = 0;
                foreach (KeyValuePair<int, Dictionary<FieldIndex, GridDataElement_New>> item in this._RightReprotDataSet)
                {

                    // Each row restarts at the left edge, and x advances by each visible column's
                    // width after its cell is drawn.
                    Point point = new Point(dataRec.Left, dataRec.Top);
                    for (int i = 0; i < this.RightColumns.Length; i++)
                    {
                        OptionReportColumn column = this.RightColumns[i];
                        if (column.Display)
                        {
                            GridDataElement_New data = item.Value[column.BindIndex];

                            point.Y = dataRec.Top + (row_Tag * _RowHeight);

                            Rectangle strRec = new Rectangle(point, new Size(column.Width - QuoteFontManager.Caculate_Dpi_PX(6), _RowHeight));
                            // Mirror of the left pane: the highlight rectangle starts 3 scaled
                            // pixels to the right of the text rectangle.
                            Rectangle updateRec = new Rectangle(new Point(point.X + QuoteFontManager.Caculate_Dpi_PX(3), point.Y + QuoteFontManager.Caculate_Dpi_PX(1)),
                                                                new Size(column.Width, _RowHeight - QuoteFontManager.Caculate_Dpi_PX(1)));

                            if (data.BrushBackground != null)
                            {
                                graphics.FillRectangle(data.BrushBackground, updateRec);
                            }

                            DrawTools.DrawNumber(graphics, data.DataContent, data.BrushForeground.Color, strRec, QuoteDrawService.StringFormat_VCenter_HCenter);
                            point.X = (point.X + column.Width);
                        }
                    }
                    row_Tag++;


                }

            }
            this.DrawRightDataSelectedLine(graphics, dataRec);
        }

        /// <summary>
        /// 绘制选中行
        /// </summary>
        /// <param name="g"></param>
        /// <param name="dataRec"></param>
        private void DrawRightDataSelectedLine(Graphics g, Rectangle dataRec)
        {
            // Same lookup and write-back as the left selection line. Here the line starts one
            // scaled pixel inside the pane's left edge.
            if (this._RightSelectedCode != 0 && this._RightReprotDataSet.ContainsKey(_RightSelectedCode))
            {
                int SelectedIndex = 0;
                foreach (var k in _RightReprotDataSet.Keys)
                {
                    if (k == _RightSelectedCode) break;

                    SelectedIndex++;
                }

                if (this.RightSelectedRowIndex != SelectedIndex)
                {
                    this.RightSelectedRowIndex = SelectedIndex;
                }
                g.DrawLine(QuoteDrawService.PenCurrentDataRowLine, new Point(dataRec.Left + QuoteFontManager.Caculate_Dpi_PX(1), dataRec.Top + ((this.RightSelectedRowIndex + 1) * _RowHeight)), new Point(dataRec.Right, dataRec.Top + ((this.RightSelectedRowIndex + 1) * _RowHeight)));
            }
        }
        #endregion 绘制右侧

        #region 绘制下拉
        private void DrawDropDownListBtn(Graphics graphics)
        {
            // The closed button shows _SelectedText on the button background, next to the arrow
            // button with its triangle.
            graphics.FillRectangle(QuoteDrawService.BrushButtonBackground, this._DropDownTextRec);

            Rectangle strRec = new Rectangle(this._DropDownTextRec.Left, this._DropDownTextRec.Top + QuoteFontManager.Caculate_Dpi_PX(2),
                                             this._DropDownTextRec.Width,this._DropDownTextRec.Height);
            graphics.DrawString(this._SelectedText, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, strRec, QuoteDrawService.StringFormat_VCenter_HCenter);


            graphics.FillRectangle(QuoteDrawService.BrushButtonSelectedBackground, this._DropDownArrowRec);
            graphics.FillPolygon(QuoteDrawService.BrushSplitArrowNormal, this._Arrow);

            // When open, the list background is filled, then each item is drawn one row apart. The
            // current SelectedIndex row is filled in the selected color, inset 4 scaled pixels.
            if (this._ShowDropDownList)
            {
                //绘制背景
                graphics.FillRectangle(QuoteDrawService.BrushButtonBackground, _DropDownListItemsRec);
                for (int i = 0; i < this._DropDownItemsText.Count; i++)
                {
                    Rectangle item_Rec = new Rectangle(this._DropDownListItemsRec.Left, this._DropDownListItemsRec.Top + (_RowHeight * i) + QuoteFontManager.Caculate_Dpi_PX(4),
                                                       this._DropDownListItemsRec.Width - QuoteFontManager.Caculate_Dpi_PX(20), _RowHeight - QuoteFontManager.Caculate_Dpi_PX(4));

                    if (i == SelectedIndex)//绘制选中背景
                    {

                        Rectangle item_SelectedRec = new Rectangle(this._DropDownListItemsRec.Left + QuoteFontManager.Caculate_Dpi_PX(4), this._DropDownListItemsRec.Top + (_RowHeight * i) + QuoteFontManager.Caculate_Dpi_PX(4),
                                                        this._DropDownListItemsRec.Width - QuoteFontManager.Caculate_Dpi_PX(8), _RowHeight - QuoteFontManager.Caculate_Dpi_PX(4));
                        graphics.FillRectangle(QuoteDrawService.BrushButtonSelectedBackground, item_SelectedRec);
                    }
                    graphics.DrawString(this._DropDownItemsText[i], QuoteFontManager.CurrentQuoteFont.Font10,
                      QuoteDrawService.BrushColorNormal, item_Rec, QuoteDrawService.StringFormat_VCenter_HCenter);
                }
            }
        }
        #endregion 绘制下拉

        #endregion 绘制内容

        /// <summary>
        /// Clears all four events, so subscribers are no longer referenced by this control, before
        /// the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            if (LeftCodeSelectChanged != null)
            {
                LeftCodeSelectChanged = null;
            }

            if (RightCodeSelectChanged != null)
            {
                RightCodeSelectChanged = null;
            }

            if (ReportElementCopy != null)
            {
                ReportElementCopy = null;
            }

            if (UrlJump != null)
            {
                UrlJump = null;
            }

            base.Dispose();
        }
    }
}
