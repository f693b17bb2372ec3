// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A list box drawing an image (from ImageList by item index) before each item.</summary>
    public class ImageListBoxControl : ListBoxControl
    {
        public ImageList ImageList { get; set; }
        protected override int GlyphWidth { get { return ImageList == null ? 0 : ImageList.ImageSize.Width + 4; } }
        protected override void DrawItemGlyph(Graphics g, Rectangle bounds, int index)
        {
            if (ImageList != null && index < ImageList.Images.Count) g.DrawImage(ImageList.Images[index], bounds.X + 2, bounds.Y + (bounds.Height - ImageList.ImageSize.Height) / 2);
        }
    }
}
