/*
 * Draws a news list control: an optional gradient header row with the title text, then one row per
 * item showing a two-part number from PublishDate, a bracketed type label and the item title.
 * DrawBackground paints from the properties, starting at an index taken from DrawStartPosition and
 * stopping at the visible row count or DataLimited. Mouse moves run CalculateMouseIndex, which
 * maps the pointer to a row, switches the parent's cursor and stores the hovered index. The next
 * repaint underlines that row, and a click opens it through InfoMineTools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveZa.Base;
using LorreNor;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using SolveZa.Service;

namespace SolveZa
{
    internal class CHSM_NewsChart : QuoteControlBase
    {
        public CHSM_NewsChart()
        {
            // Starting with an empty list makes drawing show the empty-state text until Data is
            // set; the setter can still store null, which drawing and hit testing both check for.
            _items = new List<OneInfoMineOrgDataRec>();
        }

        List<OneInfoMineOrgDataRec> _items;
        List<int> _codes;
        /// <summary>
        /// Zero or less means no cap. A positive value is compared with the absolute item index i,
        /// not with the number of rows drawn.
        /// </summary>
        int _dataLimited;
        string _title;
        InfoMineOrg _infoType;
        /// <summary>
        /// Zero means the header row is drawn and rows start at item 0. A positive value n drops
        /// the header, and the first row drawn is item n-1.
        /// </summary>
        int _drawStartPosition;

        /// <summary>
        /// -1 means no title is under the pointer. Otherwise it holds a row index from
        /// CalculateMouseIndex, which drawing compares with i and clicking offsets by
        /// DrawStartPosition.
        /// </summary>
        int _mouseCurrentIndex = -1;
        StringFormat _titleLocation = QuoteDrawService.StringFormat_VCenter_HCenter;

        /// <summary>
        /// 关联的代码
        /// </summary>
        public List<int> Codes
        {
            get { return _codes; }
            set { _codes = value; }
        }

        /// <summary>
        /// 资讯信息
        /// </summary>
        public List<OneInfoMineOrgDataRec> Data
        {
            get { return _items; }
            set { _items = value; }
        }

        /// <summary>
        /// 信息的数据条数（0表示不限制）
        /// </summary>
        public int DataLimited
        {
            get { return _dataLimited; }
            set { _dataLimited = value; }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// 标题显示的位置（左边、居中、右边）
        /// </summary>
        public StringFormat TitleLocation
        {
            get { return _titleLocation; }
            set { _titleLocation = value; }
        }

        /// <summary>
        /// 显示数据的行数
        /// </summary>
        public override int VisibleDataRowCount
        {
            get
            {
                // With Height 100 and RowHeight 20 this gives (100-20)/20 = 4 rows when the header
                // is shown and 100/20 = 5 rows without it.
                return DrawStartPosition == 0 ? (this.ClientRectangle.Height - RowHeight) / RowHeight : this.ClientRectangle.Height / RowHeight;
            }
        }

        /// <summary>
        /// 信息类型
        /// </summary>
        public InfoMineOrg InfoType
        {
            get { return _infoType; }
            set { _infoType = value; }
        }

        /// <summary>
        /// 绘制起始位置
        /// </summary>
        public int DrawStartPosition
        {
            get { return _drawStartPosition; }
            set { _drawStartPosition = value; }
        }

        #region override functions
        public override void DrawBackground(Graphics graphics)
        {
            // A zero-sized control has nothing to paint, so it returns before any brush is
            // created.
            if (Width <= 0 || Height <= 0)
                return;

            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);

            if (DrawStartPosition == 0)
            {
                //画表头
                RectangleF rectBuyTitle = new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y, this.ClientRectangle.Width, RowHeight);
                // The gradient brush depends on this paint's rectangle and the current theme, so
                // it is built on each paint and disposed right after filling.
                LinearGradientBrush linGrBrush_TitleBack = new LinearGradientBrush(
                    rectBuyTitle, ColorThemeManager.CurrentColorTheme.NewsTitleBackBeginColor, ColorThemeManager.CurrentColorTheme.NewsTitleBackEndColor, 90);
                graphics.FillRectangle(linGrBrush_TitleBack, rectBuyTitle);
                linGrBrush_TitleBack.Dispose();
                graphics.DrawLine(QuoteDrawService.PenNewsTitleBackUpLightColor, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Right, this.ClientRectangle.Top);
                RectangleF rect = new RectangleF(this.ClientRectangle.X, this.ClientRectangle.Y + 2, this.ClientRectangle.Width, RowHeight - 1);
                graphics.DrawString(Title, QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushNewsTitleTextColor, rect, TitleLocation);
            }

            RectangleF rectString;
            var left = 0.0f;
            if (Data != null && Data.Count > 0)
            {
                var i = DrawStartPosition == 0 ? 0 : DrawStartPosition - 1;
                var j = 0;
                while (i < Data.Count)
                {
                    // Both checks return rather than break, ending the whole paint once the cap or
                    // the visible row count is reached.
                    if (DataLimited > 0 && i >= DataLimited)
                        return;

                    if (j >= VisibleDataRowCount)
                        return;

                    // Only the last four digits are used, split into two zero-padded pairs;
                    // PublishDate 71205 gives 1205, and (1205-5)/100 = 12, giving "12-05".
                    var strDate = string.Format("{0}-{1}", ((Data[i].PublishDate % 10000 - Data[i].PublishDate % 100) / 100).ToString("D2"), (Data[i].PublishDate % 100).ToString("D2"));
                    var x = (float)ClientRectangle.X;
                    // Rows move one RowHeight down when the header is drawn, and the 2-pixel
                    // offset matches the header text rectangle and the +2 used in
                    // CalculateMouseIndex.
                    var y = ClientRectangle.Y + RowHeight * (DrawStartPosition == 0 ? j + 1 : j) + 2;
                    var width = graphics.MeasureString(strDate, QuoteFontManager.CurrentQuoteFont.Font10).Width;
                    left = width;
                    var height = RowHeight;
                    rectString = new RectangleF(x, y, width, height);
                    graphics.DrawString(strDate, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectString, QuoteDrawService.StringFormat_VCenter_HCenter);

                    strDate = "[" + EnumUtility.GetInfoMineString(Data[i].InfoType) + "]";
                    x = ClientRectangle.X + left;
                    width = graphics.MeasureString(strDate, QuoteFontManager.CurrentQuoteFont.Font10).Width;
                    left += width;
                    rectString = new RectangleF(x, y, width, height);
                    graphics.DrawString(strDate, QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName, rectString, QuoteDrawService.StringFormat_VCenter_HCenter);

                    x = ClientRectangle.X + left;
                    // The title gets whatever width is left after the measured date and label, so
                    // long titles are clipped to the control's right edge.
                    width = ClientRectangle.Width - left;
                    rectString = new RectangleF(x, y, width, height);
                    // The hovered row is drawn with the underlined font and the selected brush,
                    // which is what makes it look like a link.
                    graphics.DrawString(Data[i].Title, i == _mouseCurrentIndex ? QuoteFontManager.CurrentQuoteFont.Font10U : QuoteFontManager.CurrentQuoteFont.Font10, i == _mouseCurrentIndex ? QuoteDrawService.BrushColorNewsSelected : QuoteDrawService.BrushColorNormal, rectString, QuoteDrawService.StringFormat_VCenter_HLeft);
                    i++;
                    j++;
                }
            }
            else
            {
                // The "no data" text goes in the first data row slot, below the header when it is
                // shown.
                if (DrawStartPosition == 0)
                {
                    rectString = new Rectangle(this.ClientRectangle.X,
                        this.ClientRectangle.Y + RowHeight,
                        this.ClientRectangle.Width,
                        RowHeight);

                    graphics.DrawString("暂无数据", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectString);
                }
                else
                {
                    rectString = new Rectangle(this.ClientRectangle.X, 
                        this.ClientRectangle.Y,
                        this.ClientRectangle.Width, 
                        RowHeight);

                    graphics.DrawString("暂无数据", QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorNormal, rectString);
                }
            }
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            // Hover is recomputed and the control repainted on every move, so the underline
            // follows the pointer.
            _mouseCurrentIndex = CalculateMouseIndex(e.X, e.Y);
            InvalidateRegion(this);
        }

        public override void OnMouseClick(object sender, MouseEventArgs e)
        {
            base.OnMouseClick(sender, e);
            // The hovered index is shifted by DrawStartPosition before use, and the bound check
            // keeps it inside _items; the whole list is passed along with the chosen item.
            if (_mouseCurrentIndex >= 0 && _mouseCurrentIndex + DrawStartPosition < _items.Count)
            {
                InfoMineTools.ShowNewsWebContent(_items[_mouseCurrentIndex + DrawStartPosition], _items);
            }
        }

        #region 其他辅助方法

        public int CalculateMouseIndex(int x, int y)
        {
            int mouseIndex = 0;
            // With ClientRectangle.Y 0, RowHeight 20 and y 65: 65-20-0-2 = 43, ky = 3, and
            // (65-20-0-3-2)/20 = 2, so row 2.
            int ky = (y - RowHeight - ClientRectangle.Y - 2) % RowHeight;
            if (ky == 0)
                mouseIndex = (y - RowHeight - ClientRectangle.Y - 2) / RowHeight;
            else
                mouseIndex = (y - RowHeight - ClientRectangle.Y - ky - 2) / RowHeight;
            // Outside the item range, the cursor goes back to Default only once, guarded by
            // firsttimeleave, and -1 means nothing is hovered.
            if (_items == null || mouseIndex < 0 || mouseIndex + DrawStartPosition >= _items.Count)
            {
                if (firsttimeleave)
                {
                    ParentControl.Cursor = Cursors.Default;
                    firsttimeleave = false;
                }
                return -1;
            }

            float dataWidth;
            // A temporary Graphics from the parent measures the title width and is disposed by the
            // using block, so only the pointer over the title text counts as a hit.
            using (var measureGraphics = ParentControl.CreateGraphics())
                dataWidth = measureGraphics.MeasureString(_items[mouseIndex + DrawStartPosition].Title, QuoteFontManager.CurrentQuoteFont.Font10).Width;
            // The pointer must also be between the first data row's top and the bottom of
            // VisibleRowCount rows; a miss clears the index and restores the cursor.
            if (x > ClientRectangle.X && x < ClientRectangle.X + dataWidth && y > ClientRectangle.Y + RowHeight + 2 && y < ClientRectangle.Y + 2 + RowHeight * VisibleRowCount)
            {
                firsttimeleave = true;
                ParentControl.Cursor = Cursors.Hand;
            }
            else
            {
                mouseIndex = -1;
                if (firsttimeleave)
                {
                    ParentControl.Cursor = Cursors.Default;
                    firsttimeleave = false;
                }
            }
            return mouseIndex;
        }

        /// <summary>
        /// This is true when the cursor may be set to Hand and still needs resetting. It stops the
        /// cursor from being set to Default again on every move outside a title.
        /// </summary>
        private bool firsttimeleave = true;
        #endregion

        public override void OnMouseLeave(MouseEventArgs e)
        {
            // Clearing the hover before repainting removes the underline once the pointer leaves
            // the control.
            _mouseCurrentIndex = -1;
            base.OnMouseLeave(e);
            InvalidateRegion(this);
        }
        #endregion
    }
}
