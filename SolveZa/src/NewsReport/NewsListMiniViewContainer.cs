/*
 * Compact variant of the shared news list, built on NewsListViewBaseContainer. It uses a 10-point
 * font, at most 30 rows and tight column widths measured from sample text. Each row is drawn
 * column by column, with colour and alignment chosen by column kind and only the title underlined
 * on hover. OpenNewsListMoreView opens the full list view for the current block or stock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.CommonControls;
using SolveZa.Base;

namespace SolveZa.NewsReport
{
    internal class NewsListMiniViewContainer : NewsListViewBaseContainer
    {
        public NewsListMiniViewContainer(NewsListColumn[] columns)
            : base(columns)
        {
            // Overrides the base values set in the base constructor. Those values apply after
            // base(columns) has run.
            _NewsListMaxCount = 30;
            // Row height is the 10-point Chinese font height rounded up, with no extra pixel.
            _NewsRowHeight = Convert.ToInt32(Math.Ceiling((double)(QuoteFontManager.CurrentQuoteFont.SzChsFont10.Height)));
            _Font = QuoteFontManager.CurrentQuoteFont.Font10;
        }

        protected override int CalcColumnWidth(NewsListColumn column)
        {
            // Each width is the measured width of a sample string in _Font, with at most 2 px
            // extra.
            int width = 0;
            switch (column)
            {
                case NewsListColumn.DateSimple:
                    {
                        width = TextRenderer.MeasureText("MM-DD", _Font).Width;
                    }
                    break;
                case NewsListColumn.DateNormale:
                    {
                        width = TextRenderer.MeasureText("YYYY-MM-DD", _Font).Width;
                    }
                    break;
                case NewsListColumn.DateTime:
                    {
                        width = TextRenderer.MeasureText("YYYY-MM-DD HH:MM", _Font).Width + 2;
                    }
                    break;
                case NewsListColumn.StockName:
                    {
                        width = TextRenderer.MeasureText("[股票名称]", _Font).Width;
                    }
                    break;
                case NewsListColumn.InfoType:
                    {
                        width = TextRenderer.MeasureText("[类别]", _Font).Width;
                    }
                    break;
                case NewsListColumn.StockNameWithInfoType:
                    {
                        width = TextRenderer.MeasureText("[股票名称·类别]", _Font).Width + 2;
                    }
                    break;
                // Title returns 0 from this method.
                case NewsListColumn.Title:
                    break;
            }
            return width;
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // No left margin here. Only the 12 px scroll bar strip is taken from the right side.
            _ListViewDataRegion = new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width - 12, ClientRectangle.Height);
            Layout(_ListViewDataRegion);
            _VScroll.ClientRectangle = new Rectangle(_ListViewDataRegion.Right, _ListViewDataRegion.Top, 12, _ListViewDataRegion.Height);
            // Integer division keeps whole rows only.
            _PageSize = _ListViewDataRegion.Height / _NewsRowHeight;
        }

        protected override void DrawSingleNews(Graphics graphics, OneInfoMineOrgDataRec newsInfo, int rowIndex)
        {
            int x = _ListViewDataRegion.X;
            int y = rowIndex * _NewsRowHeight + _ListViewDataRegion.Y + 2;
            RectangleF itemRect;
            string buf = string.Empty;
            for (int i = 0; i < _Columns.Length; i++)
            {
                // Each column gets its width from _ColumnWidth, and x advances by that width after
                // drawing.
                itemRect = new RectangleF(x, y, _ColumnWidth[i], _NewsRowHeight);
                buf = this.ConvertShowString(_Columns[i], newsInfo);
                Font font = QuoteFontManager.CurrentQuoteFont.Font10;

                // Only the title column is underlined on hover. Dates and tags keep the plain
                // font.
                if (_Columns[i] == NewsListColumn.Title && rowIndex + _SerialNumber == _CurrentRowIndex)
                {
                    font = QuoteFontManager.CurrentQuoteFont.Font10U;
                }
                
                // White is the default, used by the title column. Date columns get the normal
                // brush and name/type columns get the type brush.
                Brush brush = QuoteDrawService.BrushColorNewsTextWhite;
                if (_Columns[i] == NewsListColumn.DateNormale || _Columns[i] == NewsListColumn.DateSimple || _Columns[i] == NewsListColumn.DateTime)
                {
                    brush = QuoteDrawService.BrushColorNormal;
                }
                else if (_Columns[i] == NewsListColumn.InfoType || _Columns[i]== NewsListColumn.StockName || _Columns[i] == NewsListColumn.StockNameWithInfoType )
                {
                    brush = QuoteDrawService.BrushColorNewsType;
                }

                // The selected brush overrides the column colour, but only for the hovered title.
                if (_Columns[i] == NewsListColumn.Title && rowIndex + _SerialNumber == _CurrentRowIndex)
                {
                    brush = QuoteDrawService.BrushColorNewsSelected;
                }
                // Text is centred by default. Stock names, name-with-type and titles are
                // left-aligned instead.
                StringFormat fm = QuoteDrawService.StringFormat_VCenter_HCenter;
                if (_Columns[i] == NewsListColumn.StockName || _Columns[i] == NewsListColumn.StockNameWithInfoType || _Columns[i] == NewsListColumn.Title)
                {
                    fm = QuoteDrawService.StringFormat_VCenter_HLeft;
                }
                graphics.DrawString(buf, font, brush, itemRect, fm);
                x += _ColumnWidth[i];
            }
        }

        public void OpenNewsListMoreView()
        {
            // Does nothing when the list is empty.
            if (_NewsCount == 0)
            {
                return;
            }
            string url = string.Empty;
            // A block id takes priority over the stock code. The block form uses a fixed label as
            // the title, while the code form uses the stock's name field.
            if (!string.IsNullOrEmpty(_BlockID))
            {
                // The info types are joined with "|" into one parameter.
                url = string.Format("EM://quoteloader?view=newslistview&blockid={0}&title={1}&infotype={2}", _BlockID, "滚动资讯", string.Join("|", InfoMineOrgStrArray));
            }
            else
            {
                url = string.Format("EM://quoteloader?view=newslistview&code={0}&title={1}&infotype={2}", Code, Dc.GetFieldDataString(Code, FieldIndex.F_NAME), string.Join("|", InfoMineOrgStrArray));
            }
            GotoPage(url);
        }
    }
}
