/*
 * Shows a fixed list of financial fields for the current Code as label and value rows, with a
 * 9-pixel vertical scrollbar on the right edge. InitData fixes the row order, and the scrollbar's
 * position becomes CurrentIndex, the first row drawn. Resizing and code changes reset the
 * scrollbar's range to the visible row count and the data count. DrawBackground reads each value
 * through ReadFieldInfo, and arriving data packets for the same code trigger a redraw on the
 * parent's UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using LorreNor;
using System.Windows.Forms;
using SolveZa.CommonControls;
using SolveZa.Base;
using SolveZa.Service;
using EmQTCP;
using DalsaVexDataCore;
namespace SolveZa.InfoPanel
{
    class FinancialInfo : InfoPanelChartBase
    {
        private VScrollContainer _vScroll;
        private List<KeyValuePair<string, FieldIndex>> _data = null;
        /// <summary>
        /// Index into _data of the top visible row, set only from the scrollbar's position.
        /// </summary>
        private int _currentIndex;
        private int CurrentIndex
        {
            get { return _currentIndex; }
            set { _currentIndex = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public FinancialInfo() : base(false) {
            this.HorizontalPadding = 0;
            this.CurrentIndex = 0;
            InitData();

            this._vScroll = new VScrollContainer();
            this._vScroll.PositionChanged += new VScrollContainer.PositionChangedHandle(VScrollPositionChanged);
            // Adding the scrollbar to Charts registers it as a chart part of this panel, next to
            // the rows drawn here.
            this.Charts.Add(this._vScroll);
            
        }

        public override Rectangle ContentRectangle
        {
            get
            {
                // Content is inset 2 pixels at the top and by HorizontalPadding on each side; the
                // constructor sets that padding to 0.
                return new Rectangle(ClientRectangle.X + HorizontalPadding,
                                        ClientRectangle.Y + 2,
                                        ClientRectangle.Width - 2 * HorizontalPadding,
                                        ClientRectangle.Height - 2);
            }
        }

        private void InitData()
        {
            // The entries appear on screen in this order; each Value's ToString() is the field key
            // passed to ReadFieldInfo.GetFieldInfo.
            this._data = new List<KeyValuePair<string, FieldIndex>>();
            this._data.Add(new KeyValuePair<string, FieldIndex>("报告期时间", FieldIndex.HB));
            this._data.Add(new KeyValuePair<string, FieldIndex>("总股本(万股)", FieldIndex.ZGB));
            this._data.Add(new KeyValuePair<string, FieldIndex>("流通A股(万股)", FieldIndex.LTAGB));
            this._data.Add(new KeyValuePair<string, FieldIndex>("流通B股(万股)", FieldIndex.LTBGB));
            this._data.Add(new KeyValuePair<string, FieldIndex>("总市值(亿元)", FieldIndex.ZSZ));
            this._data.Add(new KeyValuePair<string, FieldIndex>("流通市值(亿元)", FieldIndex.LTSZ));
            this._data.Add(new KeyValuePair<string, FieldIndex>("每股收益", FieldIndex.MGSY));
            this._data.Add(new KeyValuePair<string, FieldIndex>("每股净资产", FieldIndex.MGJZC));
            this._data.Add(new KeyValuePair<string, FieldIndex>("净资产收益率", FieldIndex.JZCSYL));
            this._data.Add(new KeyValuePair<string, FieldIndex>("市盈率(TTM)", FieldIndex.NJGPSYL));
            this._data.Add(new KeyValuePair<string, FieldIndex>("市净率(LF)", FieldIndex.NJGPSJL));
            this._data.Add(new KeyValuePair<string, FieldIndex>("主营收入(万元)", FieldIndex.ZBGSZYSR));
            this._data.Add(new KeyValuePair<string, FieldIndex>("净利润(万元)", FieldIndex.JLR));
            this._data.Add(new KeyValuePair<string, FieldIndex>("总资产(万元)", FieldIndex.ZZC));
            this._data.Add(new KeyValuePair<string, FieldIndex>("总负债(万元)", FieldIndex.ZFZ));
            this._data.Add(new KeyValuePair<string, FieldIndex>("股东权益(万元)", FieldIndex.GDQY));
            this._data.Add(new KeyValuePair<string, FieldIndex>("资本公积(万元)", FieldIndex.ZBGJJ));
        }
        private void VScrollPositionChanged(int pos)
        {
            this.CurrentIndex = pos;
            // The whole panel is redrawn so the rows start again from the new CurrentIndex.
            this.InvalidateRegion(this);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Places the 9-pixel scrollbar flush with the right edge at full height. Its range is
            // reset with every resize because the number of visible rows changes with height.
            this._vScroll.ClientRectangle = new Rectangle(this.ClientRectangle.X + this.ClientRectangle.Width - 9, this.ClientRectangle.Y, 9, this.ClientRectangle.Height);
            this._vScroll.SetScrollData(this.VisibleDataRowCount, this._data.Count);
            base.OnSizeChanged(e);
        }

        public override string ChartName
        {
            get { return "financialinfo"; }
        }

        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
            this._vScroll.DrawBackground(graphics);
            // With a Code of 0 only the background and scrollbar are drawn, and no data rows.
            if (this.Code != 0)
            {
                SolidBrush brush = QuoteDrawService.BrushColorNormal;
                string strValue = string.Empty;
                for (int index = 0; index < this.VisibleDataRowCount; index++)
                {
                    // The return ends the whole draw, not just this row. For example, with 17
                    // entries, 10 visible rows and CurrentIndex 8, rows 8 to 16 are drawn, and
                    // then 9 + 8 = 17 stops the loop.
                    if (index >= this._data.Count || (index + this.CurrentIndex >= this._data.Count))
                    {
                        return;
                    }
                    // The row width is cut by 13 pixels so that right-aligned values stay clear of
                    // the 9-pixel scrollbar.
                    Rectangle itemRectangle = new Rectangle(ContentRectangle.X,
                                                            ContentRectangle.Y + RowHeight * index, ContentRectangle.Width - 13, RowHeight);
                    graphics.DrawString(this._data[index + this.CurrentIndex].Key, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, itemRectangle, QuoteDrawService.StringFormat_VCenter_HLeft);
                    // Gets both the text and the brush for the value; the brush set earlier is
                    // only a starting value and is replaced here.
                    ReadFieldInfo.GetFieldInfo(this.Code, this._data[index + this.CurrentIndex].Value.ToString(), out strValue, out brush);
                    DrawTools.DrawChineseAndNumber(graphics, strValue, brush, QuoteFontManager.CurrentQuoteFont.Font10, itemRectangle, QuoteDrawService.StringFormat_VCenter_HRight); 

                }
            }
        }
        public override void Cm_DoCMReceiveData(object sender, CMRecvDataEventArgs e)
        {
            // Reacts only to F10 packets for the code now shown, and only when the parent is a
            // CtrlCommon whose handle exists, since Invoke needs a handle.
            if (e.DataPacket is ResF10DataPacket && ((ResF10DataPacket)e.DataPacket).F10Data.Code == this.Code && this.ParentControl.IsHandleCreated && this.ParentControl is CtrlCommon)
            {
                QuoteControlBase.SafeDrawChart invokeDelegate = new QuoteControlBase.SafeDrawChart(((CtrlCommon)this.ParentControl).InvalidateRegion);
                // Invoke runs InvalidateRegion on the parent control's own thread and blocks until
                // it finishes, so the redraw does not happen on the thread that received the
                // packet.
                this.ParentControl.Invoke(invokeDelegate, this);
            }
        }

        public override bool OnMouseWheel(object sender, MouseEventArgs e)
        {
            return this._vScroll.OnMouseWheel(sender, e);
        }

        protected override void OnCodeChanged()
        {
            // A new code scrolls back to the first row before the range is set again.
            this._vScroll.SetPostion(0);
            this._vScroll.SetScrollData(this.VisibleDataRowCount, this._data.Count);
            base.OnCodeChanged();
        }

        public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Builds a navigation address that carries this.Code and hands it to GotoPage, which
            // opens a detail view for the same security.
            string url = string.Format("EM://quoteloader?view=quotestockview&type=f10&code={0}", this.Code);
            GotoPage(url);
        }

        private string ObjectValueToString(int code, FieldIndex index, object objValue)
        {
            switch (index)
            {
                case FieldIndex.ZGB:
                case FieldIndex.LTAGB:
                case FieldIndex.LTBGB:
                    {
                        // The raw value is divided by 10000 to match the ten-thousand-share units
                        // in the labels, then rounded to a whole number; for example, 123456789
                        // becomes 12345.7, shown as "12346".
                        float fValue = Convert.ToSingle(Convert.ToDouble(objValue) / 10000.0);
                        return fValue.ToString("F0");
                    }
                case FieldIndex.ZSZ:
                case FieldIndex.LTSZ:
                    {
                        // Dividing by 100000000 gives the hundred-million units in the value
                        // labels, so 1234567890 becomes "12".
                        float fValue = Convert.ToSingle(Convert.ToDouble(objValue) / 100000000.0);
                        return fValue.ToString("F0");
                    }
                case FieldIndex.MGSY:
                    // The format specifier comes from SecurityAttribute.GetPriceAccuracy, so the
                    // number of decimals follows the security's price precision.
                    return string.Format("{0:" + SecurityAttribute.GetPriceAccuracy(code) + "}", objValue);
                case FieldIndex.NJGPSYL:
                case FieldIndex.NJGPSJL:
                case FieldIndex.MGJZC:
                    return string.Format("{0:F2}", objValue);
                case FieldIndex.JZCSYL:
                    return string.Format("{0:F2}%", objValue);
                case FieldIndex.ZBGSZYSR:
                case FieldIndex.JLR:
                case FieldIndex.ZZC:
                case FieldIndex.ZFZ:
                case FieldIndex.GDQY:
                case FieldIndex.ZBGJJ:
                    {
                        float fValue = Convert.ToSingle(Convert.ToDouble(objValue) / 10000.0);
                        return fValue.ToString("F0");
                    }
                case FieldIndex.HB:
                    if (objValue == null)
                    {
                        return "--";
                    }
                    string date = objValue.ToString().Trim();
                    // Only an 8-character value gets slashes. Inserting at 6 before 4 keeps the
                    // first index valid, so "12345678" becomes "123456/78" and then "1234/56/78";
                    // any other length is returned trimmed but otherwise unchanged.
                    if (date.Length == 8)
                    {
                        date = date.Insert(6, "/");
                        date = date.Insert(4, "/");
                    }
                    return date;

                default:
                    return "--";
            }
        }

        public override void Dispose()
        {
            // Setting the field to null after disposing makes a second Dispose call skip the
            // scrollbar.
            if (_vScroll != null)
            {
                _vScroll.Dispose();
                _vScroll = null;
            }

            base.Dispose();
        }

    }
}
