// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Collections.Generic;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Carries the images of an ImageCollection (the designer's ImageStream); made here from images or a strip.</summary>
    public class ImageCollectionStreamer
    {
        readonly List<Image> images = new List<Image>();
        Image strip;

        public ImageCollectionStreamer() { }
        public ImageCollectionStreamer(ImageCollection source) { if (source != null) foreach (Image i in source.Images) images.Add(i); }
        public ImageCollectionStreamer(Image strip) { this.strip = strip; }

        public void LoadTo(ImageCollection target)
        {
            if (strip != null) target.AddImageStrip(strip);
            foreach (var i in images) target.AddImage(i);
        }
    }
}
