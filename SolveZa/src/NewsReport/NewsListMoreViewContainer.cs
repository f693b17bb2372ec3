/*
 * Full-size variant of the shared news list. It uses a 12-point font, at most 100 rows, 30 px of
 * padding per fixed column and a 50 px left margin. When a row is hovered, every column of that
 * row is underlined and drawn in the selected colour. All text is left-aligned.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;
using SolveZa.CommonControls;
using System.Timers;
using SolveZa.Base;
using EmQTCP;

namespace SolveZa.NewsReport
{
    internal class NewsListMoreViewContainer : NewsListViewBaseContainer
    {
        public NewsListMoreViewContainer(params NewsListColumn[] columns)
            : base(columns)
        {
            // Overrides the base values after base(columns) has run.
            _NewsListMaxCount = 100;
            // Row height is the 12-point Chinese font height plus 1, rounded up.
            _NewsRowHeight = Convert.ToInt32(Math.Ceiling((double)(QuoteFontManager.CurrentQuoteFont.SzChsFont12.Height + 1)));
            _Font = QuoteFontManager.CurrentQuoteFont.Font12;
        }

        protected override int CalcColumnWidth(NewsListColumn column)
        {
            // Every fixed column is its sample text width plus 30 px of spacing.
            int width = 0;
            switch (column)
            {
                case NewsListColumn.DateSimple:
                    {
                        width = TextRenderer.MeasureText("MM-DD", _Font).Width + 30;
                    }
                    break;
                case NewsListColumn.DateNormale:
                    {
                        width = TextRenderer.MeasureText("YYYY-MM-DD", _Font).Width + 30;
                    }
                    break;
                case NewsListColumn.DateTime:
                    {
                        width = TextRenderer.MeasureText("YYYY-MM-DD HH:MM", _Font).Width + 30;
                    }
                    break;
                case NewsListColumn.StockName:
                    {
                        width = TextRenderer.MeasureText("[股票名称]", _Font).Width + 30;
                    }
                    break;
                case NewsListColumn.InfoType:
                    {
                        width = TextRenderer.MeasureText("[类别]", _Font).Width + 30;
                    }
                    break;
                case NewsListColumn.StockNameWithInfoType:
                    {
                        width = TextRenderer.MeasureText("[股票名称·类别]", _Font).Width + 30;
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
            // Uses the same 50 px left margin and 12 px scroll bar strip as the 24-hour list.
            _ListViewDataRegion = new Rectangle(ClientRectangle.X + 50, ClientRectangle.Y, ClientRectangle.Width - 50 - 12, ClientRectangle.Height);
            Layout(_ListViewDataRegion);
            _VScroll.ClientRectangle = new Rectangle(_ListViewDataRegion.Right, _ListViewDataRegion.Top, 12, _ListViewDataRegion.Height);
            _PageSize = _ListViewDataRegion.Height / _NewsRowHeight;
            this.InvalidateRegion(this);
        }

        protected override void DrawSingleNews(Graphics graphics, OneInfoMineOrgDataRec newsInfo, int rowIndex)
        {
            int x = _ListViewDataRegion.X;
            int y = rowIndex * _NewsRowHeight + _ListViewDataRegion.Y + 2;
            RectangleF itemRect;
            string buf = string.Empty;
            for (int i = 0; i < _Columns.Length; i++)
            {
                itemRect = new RectangleF(x, y, _ColumnWidth[i], _NewsRowHeight);
                buf = this.ConvertShowString(_Columns[i], newsInfo);
                Font font = QuoteFontManager.CurrentQuoteFont.Font12;
                // Unlike the mini view, the hover underline applies to every column of the row,
                // not just the title.
                if (rowIndex + _SerialNumber == _CurrentRowIndex)
                {
                    font = QuoteFontManager.CurrentQuoteFont.Font12U;
                }

                Brush brush = QuoteDrawService.BrushColorNormal;
                // Name and type columns get the name brush. Other columns use the normal brush
                // unless the row is hovered.
                if (_Columns[i] == NewsListColumn.InfoType || _Columns[i] == NewsListColumn.StockName || _Columns[i] == NewsListColumn.StockNameWithInfoType)
                {
                    brush = QuoteDrawService.BrushColorName;
                }
                if (rowIndex + _SerialNumber == _CurrentRowIndex)
                {
                    brush = QuoteDrawService.BrushColorNewsSelected;
                }
                StringFormat stringFormat = QuoteDrawService.StringFormat_VCenter_HLeft;
                graphics.DrawString(buf, font, brush, itemRect, stringFormat);
                x += _ColumnWidth[i];
            }
        }
    }
}
