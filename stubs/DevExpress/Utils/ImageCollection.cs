// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>A list of images (like ImageList, but keeps the images as given).</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        readonly Images images;

        public ImageCollection() { images = new Images(this); ImageSize = new Size(16, 16); TransparentColor = Color.Transparent; }
        public ImageCollection(bool allowModifyImages) : this() { AllowModifyImages = allowModifyImages; }
        public ImageCollection(IContainer container) : this() { if (container != null) container.Add(this); }

        public bool AllowModifyImages { get; set; }
        public Size ImageSize { get; set; }
        public Color TransparentColor { get; set; }
        public Images Images { get { return images; } }
        public int Count { get { return images.Count; } }
        public Image this[int index] { get { return images[index]; } }

        /// <summary>Loads the images of a streamer (one strip cut into ImageSize pieces, or a list).</summary>
        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(this); }
            set { if (value != null) value.LoadTo(this); }
        }

        public void AddImage(Image image) { images.Add(image); }
        public void AddImage(Image image, string name) { images.Add(image, name); }
        public void AddImageStrip(Image strip)
        {
            if (strip == null) return;
            int w = Math.Max(1, ImageSize.Width), h = Math.Max(1, ImageSize.Height);
            for (int x = 0; x + w <= strip.Width; x += w)
            {
                var bmp = new Bitmap(w, h);
                using (var g = Graphics.FromImage(bmp)) g.DrawImage(strip, new Rectangle(0, 0, w, h), new Rectangle(x, 0, w, h), GraphicsUnit.Pixel);
                images.Add(bmp);
            }
        }
        public void Clear() { images.Clear(); }

        public static void DrawImage(Graphics g, Image image, Rectangle r) { if (image != null) g.DrawImage(image, r); }
        public void Draw(Graphics g, Rectangle r, int index) { if (index >= 0 && index < images.Count) g.DrawImage(images[index], r); }

        /// <summary>An ImageList with the same images, for WinForms controls that need one.</summary>
        public ImageList ToImageList()
        {
            var list = new ImageList { ImageSize = ImageSize, ColorDepth = ColorDepth.Depth32Bit };
            foreach (Image i in images) list.Images.Add(i);
            return list;
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}
