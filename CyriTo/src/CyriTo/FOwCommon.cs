using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using LanraVel;

namespace CyriTo
{
    /// <summary>
    /// 字体(FOwFormItem.Font 存的是它的序号)
    /// </summary>
    public enum FontType
    {
        H9,
        H10,
        H11,
        H12,
        DynWXHei,
        FzltHei,
    }

    /// <summary>
    /// 皮肤窗口公用：切图、字体、颜色表
    /// </summary>
    public static class FOwCommon
    {
        public static readonly StringFormat EmptyStringFormat = new StringFormat();

        /// <summary>双缓冲绘图上下文</summary>
        public static BufferedGraphicsContext CurrentContext
        {
            get { return BufferedGraphicsManager.Current; }
        }

        /// <summary>FOwFormItem的颜色序号：1/2 悬停/按下文字，3/4/5 背景，0x12 文字，32 文字阴影</summary>
        private static readonly Dictionary<int, Color> colors = new Dictionary<int, Color>
        {
            { 0, Color.Black },
            { 1, Color.FromArgb(100, 79, 91, 115) },
            { 2, Color.FromArgb(79, 91, 115) },
            { 3, Color.FromArgb(84, 114, 175) },
            { 4, Color.FromArgb(220, 84, 114, 175) },
            { 5, Color.FromArgb(84, 114, 174) },
            { 0x12, Color.FromArgb(34, 34, 34) },
            { 32, Color.FromArgb(229, 229, 229) },
        };

        public static Color GetColor(int color)
        {
            Color c;
            return colors.TryGetValue(color, out c) ? c : Color.Black;
        }

        private static readonly Dictionary<FontType, Font> fonts = new Dictionary<FontType, Font>();

        public static Font GetFont(FontType type)
        {
            lock (fonts)
            {
                Font font;
                if (!fonts.TryGetValue(type, out font))
                {
                    switch (type)
                    {
                        case FontType.H9:
                            font = new Font("宋体", PToPx(9f), FontStyle.Regular, GraphicsUnit.Pixel, 134);
                            break;
                        case FontType.H10:
                            font = new Font("宋体", PToPx(10f), FontStyle.Regular, GraphicsUnit.Pixel, 134);
                            break;
                        case FontType.H11:
                            font = new Font("宋体", PToPx(11f), FontStyle.Regular, GraphicsUnit.Pixel, 134);
                            break;
                        case FontType.DynWXHei:
                            font = new Font("微软雅黑", PToPx(12f), FontStyle.Bold, GraphicsUnit.Pixel, 134);
                            break;
                        case FontType.FzltHei:
                            font = new Font("微软雅黑", PToPx(10.5f), FontStyle.Regular, GraphicsUnit.Pixel, 134);
                            break;
                        default:
                            font = new Font("宋体", 12f, FontStyle.Regular, GraphicsUnit.Pixel, 134);
                            break;
                    }
                    fonts[type] = font;
                }
                return font;
            }
        }

        public static Font GetFont(int type)
        {
            return GetFont((FontType)type);
        }

        /// <summary>磅转像素(96dpi)：9磅 = 12像素</summary>
        public static float PToPx(float point)
        {
            return point * 96f / 72f;
        }

        /// <summary>
        /// 从图片文件切出一块(精灵图)；文件不存在或读取失败返回null
        /// </summary>
        public static Image GetImage(string path, Point startPos, Size size)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                using (Image image = Image.FromFile(path))
                {
                    Bitmap tmpImg = new Bitmap(size.Width, size.Height);
                    using (Graphics g = Graphics.FromImage(tmpImg))
                    {
                        g.DrawImage(image, new Rectangle(0, 0, size.Width, size.Height), new Rectangle(startPos.X, startPos.Y, size.Width, size.Height), GraphicsUnit.Pixel);
                    }
                    return tmpImg;
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("EmStart", "读取图片发生错误:" + path + "\r\n" + ex.Message, LogScope.Error);
                return null;
            }
        }
    }
}
