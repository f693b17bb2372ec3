/*
 * Paints a menu strip with a white background, a single-color border and a filled highlight behind
 * the selected item's text, and leaves every other part of the strip to the professional renderer.
 * This class always draws item text in black. The image margin appears only on a MenuBoxStrip
 * whose ShowLeftMargin is set.
 */
namespace SolveZa.SectorCtrl
{
    using System.Drawing;
    using System.Windows.Forms;

    internal class MenuBoxStripRenderer : ToolStripProfessionalRenderer
    {
        protected override void OnRenderArrow(ToolStripArrowRenderEventArgs e)
        {
            base.OnRenderArrow(e);
        }

        protected override void OnRenderButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderButtonBackground(e);
        }

        protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderDropDownButtonBackground(e);
        }

        protected override void OnRenderGrip(ToolStripGripRenderEventArgs e)
        {
            base.OnRenderGrip(e);
        }

        protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
        {
            // Any other ToolStrip, or a MenuBoxStrip with ShowLeftMargin false, gets no image
            // margin, so the white fill from OnRenderToolStripBackground shows through there.
            if ((e.ToolStrip is MenuBoxStrip) && ((MenuBoxStrip) e.ToolStrip).ShowLeftMargin)
            {
                base.OnRenderImageMargin(e);
            }
        }

        protected override void OnRenderItemBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderItemBackground(e);
        }

        protected override void OnRenderItemCheck(ToolStripItemImageRenderEventArgs e)
        {
            base.OnRenderItemCheck(e);
        }

        protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
        {
            base.OnRenderItemImage(e);
        }

        /// <summary>
        /// Replaces the base text rendering entirely, so the item's own ForeColor is ignored. The
        /// selection highlight is drawn here instead of in OnRenderMenuItemBackground, which still
        /// runs the base version, and it is painted over whatever that background left.
        /// </summary>
        protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
        {
            string text = e.Text;
            if (e.Item.Selected)
            {
                // The rectangle is inset 2 px on each side and shortened by 1 px because
                // DrawRectangle outlines one pixel beyond its width and height: for a 100 by 22
                // item it spans x 2 to 98 and y 0 to 21.
                Rectangle r = new Rectangle(2, 0, e.Item.Width - 4, e.Item.Height - 1);
                using (Brush brush = new SolidBrush(Color.FromArgb(0xf9, 0x6b, 0x27)))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
                using (Pen pen = new Pen(Color.FromArgb(0xc1, 0x53, 0x1f)))
                {
                    e.Graphics.DrawRectangle(pen, r);
                }
            }
            using (Brush brush2 = new SolidBrush(Color.Black))
            {
                Rectangle textRectangle = e.TextRectangle;
                // The text box moves down 2 px and grows 15 px wider than the layout's text
                // rectangle, so DrawString has more room before it wraps or clips; the height
                // stays the same.
                Rectangle rect = new Rectangle(textRectangle.X, e.TextRectangle.Y + 2, e.TextRectangle.Width + 15, e.TextRectangle.Height);
                e.Graphics.DrawString(text, e.TextFont, brush2, rect);
            }
        }

        protected override void OnRenderLabelBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderLabelBackground(e);
        }

        protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderMenuItemBackground(e);
        }

        protected override void OnRenderOverflowButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderOverflowButtonBackground(e);
        }

        protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
        {
            base.OnRenderSeparator(e);
        }

        protected override void OnRenderSplitButtonBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderSplitButtonBackground(e);
        }

        protected override void OnRenderStatusStripSizingGrip(ToolStripRenderEventArgs e)
        {
            base.OnRenderStatusStripSizingGrip(e);
        }

        protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
        {
            // Fills the whole affected area with white instead of the base renderer's background.
            using (Brush brush = new SolidBrush(Color.White))
            {
                e.Graphics.FillRectangle(brush, e.AffectedBounds);
            }
        }

        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
            // The border color matches the selection outline drawn in OnRenderItemText.
            using (Pen pen = new Pen(Color.FromArgb(0xc1, 0x53, 0x1f)))
            {
                // Width and height are reduced by 1 because DrawRectangle includes the far edge;
                // without this the right and bottom lines would fall outside the strip.
                e.Graphics.DrawRectangle(pen, new Rectangle(0, 0, e.AffectedBounds.Width - 1, e.AffectedBounds.Height - 1));
            }
        }

        protected override void OnRenderToolStripContentPanelBackground(ToolStripContentPanelRenderEventArgs e)
        {
            base.OnRenderToolStripContentPanelBackground(e);
        }

        protected override void OnRenderToolStripPanelBackground(ToolStripPanelRenderEventArgs e)
        {
            base.OnRenderToolStripPanelBackground(e);
        }

        protected override void OnRenderToolStripStatusLabelBackground(ToolStripItemRenderEventArgs e)
        {
            base.OnRenderToolStripStatusLabelBackground(e);
        }
    }
}
