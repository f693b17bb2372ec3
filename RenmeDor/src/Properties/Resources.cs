using System.Drawing;

namespace RenmeDor.Properties
{
    /// <summary>
    /// 程序集资源。lockImage 为空白占位图（原图缺失），盖在非会员不可见的估值单元格上。
    /// </summary>
    internal class Resources
    {
        private static Image _lockImage;

        internal static Image lockImage
        {
            get
            {
                if (_lockImage == null)
                {
                    using (System.IO.Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("RenmeDor.Properties.lockImage.png"))
                    {
                        _lockImage = new Bitmap(Image.FromStream(stream));
                    }
                }
                return _lockImage;
            }
        }
    }
}
