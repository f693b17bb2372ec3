using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace PriroVel.Common
{
    /// <summary>
    /// 类说明：键盘精灵常量(证券分类名称、界面图片)
    /// </summary>
    public class Const
    {
        /// <summary>
        /// 键盘精灵的证券分类名称(与数据文件STR_TYPE列及分类页签一一对应)
        /// </summary>
        public static readonly string[] FM_SecuAsstClassifyTypeNms = new string[] {
            "沪深股票", "三板股票", "香港股票", "基金", "指数", "债券", "期货", "理财",
            "利率", "功能", "外盘期货", "美国股票", "现货", "期权", "外汇", "板块" };

        /// <summary>
        /// 数据进程预先缓存检索结果的单个字符：数字0-9和字母A-Z
        /// </summary>
        public static readonly string[] PreLoadWords = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => c.ToString()).ToArray();

        /// <summary>
        /// 顶部标题背景
        /// </summary>
        public static Image ImageIconPictureTitle { get { return GetImage("title.png"); } }
        /// <summary>
        /// 列表背景
        /// </summary>
        public static Image ImageIconPictureContent { get { return GetImage("content.png"); } }
        /// <summary>
        /// 设置按钮：默认
        /// </summary>
        public static Image ImageIconPictureSetting0 { get { return GetImage("setting0.png"); } }
        /// <summary>
        /// 设置按钮：鼠标经过
        /// </summary>
        public static Image ImageIconPictureSetting1 { get { return GetImage("setting1.png"); } }
        /// <summary>
        /// 设置按钮：按下
        /// </summary>
        public static Image ImageIconPictureSetting2 { get { return GetImage("setting2.png"); } }
        /// <summary>
        /// 设置按钮：不可用
        /// </summary>
        public static Image ImageIconPictureSetting3 { get { return GetImage("setting3.png"); } }

        /// <summary>
        /// 页签向左翻
        /// </summary>
        public static Image ImageTabLeft { get { return GetImage("tableft.png"); } }
        /// <summary>
        /// 页签向右翻
        /// </summary>
        public static Image ImageTabRight { get { return GetImage("tabright.png"); } }

        private static readonly Dictionary<string, Image> images = new Dictionary<string, Image>();

        /// <summary>
        /// 取程序集内嵌的图片(每张只读一次)
        /// </summary>
        private static Image GetImage(string name)
        {
            lock (images)
            {
                Image image;
                if (!images.TryGetValue(name, out image))
                {
                    image = Image.FromStream(typeof(Const).Assembly.GetManifestResourceStream("PriroVel.Resources." + name));
                    images.Add(name, image);
                }
                return image;
            }
        }
    }
}
