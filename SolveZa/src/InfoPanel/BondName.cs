/*
 * Info-panel chart named bondname that draws a single row: the security's code string and its name
 * side by side on the panel background.
 */
using DalsaVexDataCore;
using System.Drawing;
using LorreNor;
using System.Windows.Forms;
using SolveZa.Base;

namespace SolveZa.InfoPanel
{
    /// <summary>
    /// 债券信息-简称和代码
    /// </summary>
    class BondName : InfoPanelChartBase
    {
        /// <summary>  
        /// 订阅数据  
        /// </summary>  
        public BondName()
            : base(false)
        {
            this.IsFixedRowHeight = true;
        }  

        /// <summary> 
        /// 图表名称 
        /// </summary> 
        public override string ChartName
        {
            get
            {
                return "bondname";
            }
        } 

        /// <summary>
        /// 最小高度
        /// </summary>
        public override int LayoutMinHeight
        {
            get
            {
                // Together with the fixed row height set in the constructor, this keeps layout
                // from shrinking below one row plus one pixel.
                return RowHeight + 1;
            }
        }

        /// <summary> 
        /// 绘制界面背景 
        /// </summary> 
        /// <param name="graphics"></param>
        public override void DrawBackground(Graphics graphics)
        {
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, ClientRectangle);
            // With Code 0, only the background is painted.
            if (Code != 0)
            {
                // The left half holds the code right-aligned and the right half holds the name
                // left-aligned, so the two meet at the centre. Both rectangles start one pixel
                // below the content top.
                SolveZa.Service.DrawTools.DrawNumber(graphics, Dc.GetFieldDataString(Code, FieldIndex.CODE_STR), QuoteDrawService.BrushColorCode.Color,
                    new Rectangle(ContentRectangle.X, ContentRectangle.Y + 1, ContentRectangle.Width / 2, ContentRectangle.Height), QuoteDrawService.StringFormat_VCenter_HRight);
                graphics.DrawString(Dc.GetFieldDataString(Code, FieldIndex.CODE_NAME), QuoteFontManager.CurrentQuoteFont.Font10, QuoteDrawService.BrushColorName,
                    new Rectangle(ContentRectangle.X + ContentRectangle.Width / 2, ContentRectangle.Y + 1, ContentRectangle.Width / 2, ContentRectangle.Height), QuoteDrawService.StringFormat_VCenter_HLeft);
            }
         
        }  
    }
}
