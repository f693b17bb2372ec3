using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using AxHost = System.Windows.Forms.AxHost;

namespace GalraNix.Helper
{
    /// <summary>
    /// 图片所需要
    /// </summary>
    public class ImageConverterHelper : AxHost
    {
        /// <summary>
        /// AxHost's picture conversion methods are protected static, so deriving from it gives
        /// access to them. The private constructor blocks instantiation from outside.
        /// </summary>
        private ImageConverterHelper()
            : base("")
        {
        }

        /// <summary>
        /// The _ JPEG encoder
        /// </summary>
        private static ImageCodecInfo jpgEncoder;

        /// <summary>
        /// The _encoderparameters
        /// </summary>
        private static EncoderParameters encoderparameters;

        /// <summary>
        /// 图片转换使用的内存流
        /// </summary>
        private static MemoryStream ms;


        /// <summary>
        /// Static initializer
        /// </summary>
        static ImageConverterHelper()
        {
            //设置图片格式
            Encoder myEncoder = Encoder.Quality;
            var myEncoder2 = Encoder.Compression;

            // jpgEncoder is null when no codec has the JPEG format GUID.
            jpgEncoder = GetEncoder(ImageFormat.Jpeg);

            encoderparameters = new EncoderParameters(1);
            // Quality 0 is the lowest JPEG quality on the 0–100 scale, which gives the smallest
            // files. Only this parameter goes into the one-slot collection.
            var myEncoderParameter = new EncoderParameter(myEncoder, 0L);
            var myEncoderParameter2 = new EncoderParameter(myEncoder2, 4L);
            encoderparameters.Param[0] = myEncoderParameter;
        }

        /// <summary>
        /// 将图片转换成byte
        /// </summary>
        /// <param name="imageIn">The image in.</param>
        /// <returns></returns>
        public static byte[] ImageToByteArray(Image imageIn)
        {
            ms = new MemoryStream();
            // The output is always GIF bytes, whatever the source image format is.
            imageIn.Save(ms, ImageFormat.Gif);
            return ms.ToArray();
        }

        /// <summary>
        /// 将byte转换成图片
        /// </summary>
        /// <param name="byteArrayIn">The byte array in.</param>
        /// <returns></returns>
        public static Image ByteArrayToImage(byte[] byteArrayIn)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);
            // The stream stays open: GDI+ reads from it for as long as the image is used.
            Image returnImage = Image.FromStream(ms);
            return returnImage;
        }

        /// <summary>
        /// byte转换Thumbnail
        /// </summary>
        /// <param name="byteArrayIn">The byte array in.</param>
        /// <param name="imageFullName">Full name of the image.</param>
        public static void SaveThumbnailByteArray(byte[] byteArrayIn, string imageFullName, int width, int height)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Image image = Image.FromStream(ms);
            // The image is stretched to exactly width by height, so the aspect ratio is not
            // preserved.
            Image returnImage = image.GetThumbnailImage(width, height, null, default(System.IntPtr));
            returnImage.Save(imageFullName);
        }

        /// <summary>
        /// byte转换Thumbnail
        /// </summary>
        /// <param name="byteArrayIn">The byte array in.</param>
        /// <param name="imageFullName">Full name of the image.</param>
        public static void SaveThumbnailByteArray(byte[] byteArrayIn, string imageFullName)
        {
            // The default thumbnail size is fixed at 300 x 423 pixels.
            ImageConverterHelper.SaveThumbnailByteArray(byteArrayIn, imageFullName, 300, 423);
        }

        /// <summary>
        /// byte转换图片保存
        /// </summary>
        /// <param name="byteArrayIn">The byte array in.</param>
        /// <param name="imageFullName">Full name of the image.</param>
        public static void SaveByteArray(byte[] byteArrayIn, string imageFullName)
        {
            MemoryStream ms = new MemoryStream(byteArrayIn);
            Image image = Image.FromStream(ms);
            // Written as JPEG at quality 0, whatever extension imageFullName has.
            image.Save(imageFullName, jpgEncoder, encoderparameters);
        }

        /// <summary>
        /// 将Image转换成IPictureDisp
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public static stdole.IPictureDisp ImageToPictureDisp(Image image)
        {
            // Office ribbon icons take an IPictureDisp, not a System.Drawing.Image.
            return (stdole.IPictureDisp)(AxHost.GetIPictureDispFromPicture(image));
        }

        /// <summary>
        /// 将IPictureDisp转换成Image
        /// </summary>
        /// <param name="pictureDisp">The picture disp.</param>
        /// <returns></returns>
        public static Image PictureDispToImage(stdole.IPictureDisp pictureDisp)
        {
            return AxHost.GetPictureFromIPicture(pictureDisp);
        }

        /// <summary>
        /// Gets the encoder.
        /// </summary>
        /// <param name="format">The format.</param>
        /// <returns></returns>
        private static ImageCodecInfo GetEncoder(ImageFormat format)
        {
            ImageCodecInfo[] codecs = ImageCodecInfo.GetImageDecoders();
            foreach (ImageCodecInfo codec in codecs)
            {
                // Matches on the format GUID; the first match wins. Returns null when nothing
                // matches.
                if (codec.FormatID == format.Guid)
                {
                    return codec;
                }
            }
            return null;
        }
    }
}
