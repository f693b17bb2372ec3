// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System;
using System.Drawing;
using System.IO;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of a PictureEdit; a value is an Image or its bytes, drawn in cells by SizeMode.</summary>
    public class RepositoryItemPictureEdit : RepositoryItem
    {
        PictureSizeMode sizeMode = PictureSizeMode.Clip;
        public override string EditorTypeName { get { return "PictureEdit"; } }
        public PictureSizeMode SizeMode { get { return sizeMode; } set { sizeMode = value; OnPropertiesChanged(); } }
        public bool ShowMenu { get; set; } = true;
        public ContentAlignment PictureAlignment { get; set; } = ContentAlignment.MiddleCenter;
        public PictureStoreMode PictureStoreMode { get; set; }

        /// <summary>The image of a value (Image, or image file bytes).</summary>
        public static Image ToImage(object value)
        {
            var img = value as Image;
            if (img != null) return img;
            var bytes = value as byte[];
            if (bytes != null && bytes.Length > 0)
            {
                try { return Image.FromStream(new MemoryStream(bytes)); } catch (ArgumentException) { return null; }
            }
            return null;
        }

        public override string GetDisplayText(FormatInfo format, object editValue) { return ToImage(editValue) == null ? NullText : string.Empty; }

        public override void DrawCellValue(GraphicsCache cache, Rectangle bounds, object value, AppearanceObject cellAppearance)
        {
            var img = ToImage(value);
            if (img == null) { base.DrawCellValue(cache, bounds, value, cellAppearance); return; }
            cache.Graphics.DrawImage(img, PlaceImage(img.Size, bounds, sizeMode));
        }

        internal static Rectangle PlaceImage(Size img, Rectangle bounds, PictureSizeMode mode)
        {
            if (mode == PictureSizeMode.Stretch) return bounds;
            if (mode == PictureSizeMode.Zoom || (mode == PictureSizeMode.Squeeze && (img.Width > bounds.Width || img.Height > bounds.Height)))
            {
                float k = Math.Min((float)bounds.Width / Math.Max(1, img.Width), (float)bounds.Height / Math.Max(1, img.Height));
                var s = new Size((int)(img.Width * k), (int)(img.Height * k));
                return new Rectangle(bounds.X + (bounds.Width - s.Width) / 2, bounds.Y + (bounds.Height - s.Height) / 2, s.Width, s.Height);
            }
            return new Rectangle(bounds.X + (bounds.Width - img.Width) / 2, bounds.Y + (bounds.Height - img.Height) / 2, img.Width, img.Height);
        }

        protected override BaseEdit CreateEditorCore() { return new PictureEdit(); }
    }
}
