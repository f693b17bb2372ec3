/*
 * Builds a map from each of four button states to a button image, on first access. Each image is
 * cut from one shared strip image. The map is then cached for the life of the ImgHelper instance.
 */
using System.Collections.Generic;
using System.Drawing;

namespace LorreLio
{
    public class ImgHelper
    {
        /// <summary>
        /// The order of this array sets which vertical slice of the strip each state gets.
        /// </summary>
        public static readonly ImageState[] ImageStates = new ImageState[] { ImageState.Normal, ImageState.MouserOver, ImageState.MouserDown, ImageState.Disable };
        private Dictionary<ImageState, System.Drawing.Image> dicBtnManageBookImgPick;
        public Dictionary<ImageState, System.Drawing.Image> DicBtnManageBookImgPick
        {
            get
            {
                // The null check means the images are loaded only once; later reads return the
                // same dictionary.
                if (dicBtnManageBookImgPick == null)
                {
                    dicBtnManageBookImgPick = new Dictionary<ImageState, Image>(4);
                    // Slice i is 85×23 pixels starting at y = i*23, so Disable (i = 3) comes from
                    // y 69 to 92; the bound 4 matches the length of ImageStates.
                    for (int i = 0; i < 4; i++)
                    {
                        dicBtnManageBookImgPick.Add(ImageStates[i], DraviNix.ClientCallBack.GetInstance().UIService.GetImage(@"RSSReader\buttonbg.png", new Point(0, i * 23), new Size(85, 23)));
                    }
                }
                return dicBtnManageBookImgPick;
            }
        }
    }
}
