using System.Drawing;
using LorreNor;
using SolveZa.Base;

namespace SolveZa.BBS
{
    /// <summary>
    /// 论坛帖子列表：表头下每行依次为 点击/回复（0..115）、[置顶/股东/图片标记] 标题、作者、最后更新
    /// </summary>
    public class BBSChart : QuoteChartBase
    {
        /// <summary>从第 start 帖起画 count 行，mouseIndex（相对 start）行高亮</summary>
        public void DrawData(Graphics graphics, int start, int count, int mouseIndex)
        {
            var items = BBSManager.BBSContent;
            int rowHeight = RowHeight;
            Font font = QuoteFontManager.CurrentQuoteFont.Font10;
            for (int i = 0; i < count && start + i < items.Count; i++)
            {
                BBSItem item = items[start + i];
                int y = ClientRectangle.Y + rowHeight * i; // 图表区已在表头下方
                Brush brush = i == mouseIndex ? QuoteDrawService.BrushBBSButtonCaptionMouseOn : QuoteDrawService.BrushBBSTitle;
                graphics.DrawString(item.Click + "/" + item.Answer, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSButtonCaption, ClientRectangle.X + 5, y + 2);
                string mark = item.Fixed ? "[置顶]" : (item.ShareHolder == 2 ? "[股东]" : (item.HasImg ? "[图]" : string.Empty));
                item.PicWidth = mark.Length == 0 ? 0 : (int)graphics.MeasureString(mark, font).Width;
                if (item.PicWidth > 0)
                {
                    graphics.DrawString(mark, font, QuoteDrawService.BrushBBSButtonCaption, ClientRectangle.X + 115, y + 1);
                }
                graphics.DrawString(item.Title, font, brush, ClientRectangle.X + 115 + item.PicWidth, y + 1);
                int right = ClientRectangle.Right;
                graphics.DrawString(item.LastUpdate, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSButtonCaption, right - 80, y + 2);
                graphics.DrawString(item.Author, QuoteFontManager.CurrentQuoteFont.Font8, QuoteDrawService.BrushBBSButtonCaption, right - 200, y + 2);
                graphics.DrawLine(QuoteDrawService.PenBBSSplitLineColor, ClientRectangle.X, y + rowHeight - 1, right, y + rowHeight - 1);
            }
        }
    }
}
