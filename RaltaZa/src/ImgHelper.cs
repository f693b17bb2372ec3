/*
 * Loads and caches the reader's interface images through UIService, and cuts sprite sheets into
 * one image per button state. Each property getter fetches its image on first read, stores it in
 * the matching private field, and returns that same instance on every later read. The state
 * dictionaries are keyed by ImageState in the fixed ImageStates order, so cell i of a strip
 * belongs to ImageStates[i]. The constructor loads the two drop-down backgrounds eagerly, because
 * DicDDBtnLeftImagePick and DicDDBtnRightImagePick crop those fields instead of loading again.
 * Static helpers crop a rectangle from an image or a file, and lay several images side by side or
 * stacked into one bitmap.
 */
using System.Collections.Generic;
using LorreLio;
using System.Drawing;

namespace RaltaZa
{
    /// <summary>
    /// 界面资源帮助类
    /// </summary>
    public sealed class ImgHelper
    {
        #region =============Fields=============

        /// <summary>
        /// The drop-down and manage-book backgrounds are filled in the constructor, so they are
        /// never null once an ImgHelper exists. Every other image field below starts null and is
        /// filled by its property getter.
        /// </summary>
        private Image _ddBtnLeftImg;
        private Image _ddBtnRightImg;
        private Image _ddBtnMergeImg;
        private Image _btnManageBookImg;

        private Image logoPicture;
        private Image winBackgroundPicture;
        private Image btnSearch;
        private Image btnSingleSelection;
        private Image btnMouseEnterImg;
        private Image btnUpImg;
        private Image btnRefreshImg;
        private Image btnClearImg;
        private Image btnDownImg;
        private Image dicDDBtnTriangleImg;
        private Image collapseImg;
        private Image ddBtnBackgroundImage;
        private Image ddBtnSelectedImage;
        /// <summary>
        /// Each map is built on the first read of its property and then returned as the same
        /// object. A caller that adds or removes entries therefore changes what every later caller
        /// sees.
        /// </summary>
        private Dictionary<ImageState, Image> checkBoxsImgPick = null;
        private Dictionary<ImageState, Image> dicBtnCloseImgPick = null;
        private Dictionary<ImageState, Image> dicDDBtnLeftImagePick = null;
        private Dictionary<ImageState, Image> dicDDBtnRightImagePick = null;
        private Dictionary<ImageState, Image> dicCloseButtonImgPick = null;
        private Dictionary<ImageState, Image> dicBtnManageBookImgPick = null;
        private Dictionary<ImageState, Image> dicBtnSearchImgPick = null;
        private Dictionary<ImageState, Image> dicBtnArrowImgPick = null;
        private List<Image> treeImagesPick = null;

        /// <summary>
        /// The order here is the cell order the sprite strips are read in: index 0 is Normal, 1
        /// MouserOver, 2 MouserDown, 3 Disable. Reordering it remaps every loop-built dictionary to
        /// different cells.
        /// </summary>
        public static readonly ImageState[] ImageStates = new ImageState[] 
            { ImageState.Normal, ImageState.MouserOver, ImageState.MouserDown, ImageState.Disable };

        #endregion

        /// <summary>
        /// Runs the eager loads that the drop-down state dictionaries depend on. Those dictionaries
        /// crop _ddBtnLeftImg and _ddBtnRightImg directly and would fail on null fields without
        /// this step.
        /// </summary>
        public ImgHelper()
        {
            _ddBtnLeftImg = 
                DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\buttonbg2.png", new Point(0, 0), ConstValues.BtnLeftPartBGImgSize);
            _ddBtnRightImg = 
                DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\buttonbg1.png", new Point(0, 0), ConstValues.BtnRightPartBGImgSize);
            // Places the left background at x = 0 and the right one at x = left width on a fixed
            // 83x84 canvas. Any part of the two images beyond that canvas is clipped.
            _ddBtnMergeImg = MergeImgs(83, 84, new Image[] { _ddBtnLeftImg, _ddBtnRightImg }, true);

            _btnManageBookImg = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\buttonbg.png", new Point(0, 0), ConstValues.BtnBGImgSize);
        }

        #region =============UI图片=============
        /// <summary>
        /// Pattern shared by every single-image getter in this region: a null field triggers one
        /// GetImage call with the resource path, an origin and a size. The result is then kept for
        /// the lifetime of this ImgHelper.
        /// </summary>
        public Image LogoPicture
        {
            get
            {
                if (logoPicture == null)
                {
                    logoPicture = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\icon_logo.png", new Point(0, 0), new Size(13, 15));
                }
                return logoPicture;
            }
        }

        public Image WinBackgroundPicture
        {
            get
            {
                if (winBackgroundPicture == null)
                {
                    winBackgroundPicture = 
                        DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\jl_winbg.png", new Point(0, 0), new Size(286, 270));
                }
                return winBackgroundPicture;
            }
        }

        public Image BtnSearch
        {
            get
            {
                if (btnSearch == null)
                {
                    btnSearch = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\searchbg.png", new Point(0, 0), new Size(57, 19));
                }
                return btnSearch;
            }
        }

        public Image BtnSingleSelection
        {
            get
            {
                if (btnSingleSelection == null)
                {
                    btnSingleSelection =
                        DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\singleselected.png", new Point(0, 0), new Size(60, 20));
                }
                return btnSingleSelection;
            }
        }

        public Image BtnMouseEnterImg
        {
            get
            {
                if (btnMouseEnterImg == null)
                {
                    btnMouseEnterImg =
                        DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\btnMouseEnterBg.png", new Point(0, 0), new Size(57, 21));
                }
                return btnMouseEnterImg;
            }
        }

        public Image BtnUpImg
        {
            get
            {
                if (btnUpImg == null)
                {
                    btnUpImg = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\above.png", new Point(0, 0), new Size(11, 11));
                }
                return btnUpImg;
            }
        }

        public Image BtnRefreshImg
        {
            get
            {
                if (btnRefreshImg == null)
                {
                    btnRefreshImg = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\refresh.png", new Point(0, 0), new Size(15, 14));
                }
                return btnRefreshImg;
            }
        }

        public Image BtnClearImg
        {
            get
            {
                if (btnClearImg == null)
                {
                    btnClearImg = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\empty.png", new Point(0, 0), new Size(13, 13));
                }
                return btnClearImg;
            }
        }

        public Image BtnDownImg
        {
            get
            {
                if (btnDownImg == null)
                {
                    btnDownImg = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\under.png", new Point(0, 0), new Size(11, 11));
                }
                return btnDownImg;
            }
        }

        public Image DicDDBtnTriangleImg
        {
            get
            {
                if (dicDDBtnTriangleImg == null)
                {
                    // Reads the 10x10 cell at (0,10) of grouptriangle.png. CollapseImg reads the
                    // cell above it at (0,0), so the two states share one sheet stacked
                    // vertically.
                    dicDDBtnTriangleImg = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\grouptriangle.png", new Point(0, 10), new Size(10, 10));
                }
                return dicDDBtnTriangleImg;
            }
        }

        public Image CollapseImg
        {
            get
            {
                if (collapseImg == null)
                {
                    // Same sheet as DicDDBtnTriangleImg, top cell. The two getters differ only in
                    // the origin's y value.
                    collapseImg = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\grouptriangle.png", new Point(0, 0), new Size(10, 10));
                }
                return collapseImg;
            }
        }

        public Image DdBtnBackgroundImage
        {
            get
            {
                if (ddBtnBackgroundImage == null)
                {
                    ddBtnBackgroundImage = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\ddlnormalbg.png", new Point(0, 0), new Size(22, 32));
                }
                return ddBtnBackgroundImage;
            }
        }

        public Image DdBtnSelectedImage
        {
            get
            {
                if (ddBtnSelectedImage == null)
                {
                    ddBtnSelectedImage = DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\ddlselectbg.png", new Point(0, 0), new Size(22, 32));
                }
                return ddBtnSelectedImage;
            }
        }

        public Dictionary<ImageState, Image> CheckBoxsImgPick
        {
            get
            {
                if (checkBoxsImgPick == null)
                {
                    checkBoxsImgPick = new Dictionary<ImageState, Image>(4);
                    // The loop asks GetImage for the 60x15 sheet once per state and then crops
                    // 15x15 at x = i * 15. That gives Normal x=0, MouserOver x=15, MouserDown x=30
                    // and Disable x=45, all at y=0.
                    for (int i = 0; i < 4; i++)
                    {
                        checkBoxsImgPick.Add(ImageStates[i],
                            GetPartOfImageRec(DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\CheckBox.png", new Point(0, 0), new Size(60, 15)), 15, 15, i * 15, 0));
                    }
                }
                return checkBoxsImgPick;
            }
        }

        public Dictionary<ImageState, Image> DicBtnCloseImgPick
        {
            get
            {
                if (dicBtnCloseImgPick == null)
                {
                    dicBtnCloseImgPick = new Dictionary<ImageState, Image>(4);
                    for (int i = 0; i < 4; i++)
                    {
                        // Crops four 22x19 cells from an 88x19 sheet: Normal at x=0, MouserOver at
                        // 22, MouserDown at 44, Disable at 66.
                        dicBtnCloseImgPick.Add(ImageStates[i],
                            GetPartOfImageRec(DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\close_btn.PNG", new Point(0, 0), new Size(88, 19)), 22, 19, i * 22, 0));
                    }
                }
                return dicBtnCloseImgPick;
            }
        }

        public Dictionary<ImageState, Image> DicDDBtnLeftImagePick
        {
            get
            {
                if (dicDDBtnLeftImagePick == null)
                {
                    dicDDBtnLeftImagePick = new Dictionary<ImageState, Image>();
                    // Cuts the left background into four full-width strips, each 23 pixels tall.
                    // For example, MouserDown starts at y = 46 and covers rows 46 to 68. Without
                    // the constructor's load of _ddBtnLeftImg, the Width read here would throw.
                    dicDDBtnLeftImagePick.Add(ImageState.Normal, GetPartOfImageRec(_ddBtnLeftImg, _ddBtnLeftImg.Width, 23, 0, 0));
                    dicDDBtnLeftImagePick.Add(ImageState.MouserOver, GetPartOfImageRec(_ddBtnLeftImg, _ddBtnLeftImg.Width, 23, 0, 23));
                    dicDDBtnLeftImagePick.Add(ImageState.MouserDown, GetPartOfImageRec(_ddBtnLeftImg, _ddBtnLeftImg.Width, 23, 0, 46));
                    dicDDBtnLeftImagePick.Add(ImageState.Disable, GetPartOfImageRec(_ddBtnLeftImg, _ddBtnLeftImg.Width, 23, 0, 69));
                }
                return dicDDBtnLeftImagePick;
            }
        }

        public Dictionary<ImageState, Image> DicDDBtnRightImagePick
        {
            get
            {
                if (dicDDBtnRightImagePick == null)
                {
                    dicDDBtnRightImagePick = new Dictionary<ImageState, Image>();
                    // Uses the same strip layout as the left part (y = 0, 23, 46, 69), applied to
                    // the right background image.
                    dicDDBtnRightImagePick.Add(ImageState.Normal, GetPartOfImageRec(_ddBtnRightImg, _ddBtnRightImg.Width, 23, 0, 0));
                    dicDDBtnRightImagePick.Add(ImageState.MouserOver, GetPartOfImageRec(_ddBtnRightImg, _ddBtnRightImg.Width, 23, 0, 23));
                    dicDDBtnRightImagePick.Add(ImageState.MouserDown, GetPartOfImageRec(_ddBtnRightImg, _ddBtnRightImg.Width, 23, 0, 46));
                    dicDDBtnRightImagePick.Add(ImageState.Disable, GetPartOfImageRec(_ddBtnRightImg, _ddBtnRightImg.Width, 23, 0, 69));
                }
                return dicDDBtnRightImagePick;
            }
        }

        public Dictionary<ImageState, Image> DicCloseButtonImgPick
        {
            get
            {
                if (dicCloseButtonImgPick == null)
                {
                    dicCloseButtonImgPick = new Dictionary<ImageState, Image>(4);
                    for (int i = 0; i < 4; i++)
                    {
                        // Uses the same close_btn.PNG cells as DicBtnCloseImgPick, but passes each
                        // cell's origin (i * 22, 0) and size to GetImage instead of cropping a
                        // whole-sheet image locally.
                        dicCloseButtonImgPick.Add(ImageStates[i],
                            DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\close_btn.PNG", new Point(i * 22, 0), new Size(22, 19)));
                    }
                }
                return dicCloseButtonImgPick;
            }
        }

        public Dictionary<ImageState, Image> DicBtnManageBookImgPick
        {
            get
            {
                if (dicBtnManageBookImgPick == null)
                {
                    dicBtnManageBookImgPick = new Dictionary<ImageState, Image>(4);
                    for (int i = 0; i < 4; i++)
                    {
                        // States are stacked vertically here: cell i starts at y = i * 23 with
                        // size 85x23, so Disable starts at y = 69.
                        dicBtnManageBookImgPick.Add(ImageStates[i],
                            DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\buttonbg.png", new Point(0, i * 23), new Size(85, 23)));
                    }
                }

                return dicBtnManageBookImgPick;
            }
        }

        public Dictionary<ImageState, Image> DicBtnSearchImgPick
        {
            get
            {
                if (dicBtnSearchImgPick == null)
                {
                    dicBtnSearchImgPick = new Dictionary<ImageState, Image>(4);
                    for (int i = 0; i < 4; i++)
                    {
                        // Vertical strip with 21-pixel rows: Normal at y=0, MouserOver 21,
                        // MouserDown 42, Disable 63. Each row is 38 wide.
                        dicBtnSearchImgPick.Add(ImageStates[i],
                            DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\searchbutton.png", new Point(0, i * 21), new Size(38, 21)));
                    }
                }
                return dicBtnSearchImgPick;
            }
        }

        public Dictionary<ImageState, Image> DicBtnArrowImgPick
        {
            get
            {
                if (dicBtnArrowImgPick == null)
                {
                    dicBtnArrowImgPick = new Dictionary<ImageState, Image>(4);
                    for (int i = 0; i < 4; i++)
                    {
                        // Horizontal strip of 23x21 cells. For example, Disable starts at x = 3 *
                        // 23 = 69.
                        dicBtnArrowImgPick.Add(ImageStates[i],
                            DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\ArrowImage.png", new Point(i * 23, 0), new Size(23, 21)));
                    }
                }
                return dicBtnArrowImgPick;
            }
        }

        public List<Image> TreeImagesPick
        {
            get
            {
                if (treeImagesPick == null)
                {
                    treeImagesPick = new List<Image>();
                    // The list order follows this point array (x = 32, 16, 0, 96, all at y = 16),
                    // not left-to-right order on the sheet. Anything indexing the list depends on
                    // this exact sequence.
                    foreach (Point p in new Point[] 
                    { new Point(32, 16), new Point(16, 16), new Point(0, 16), new Point(96, 16) })
                    {
                        treeImagesPick.Add(DraviNix.ClientCallBack.GetInstance().UIService.GetImage("RSSReader\\icon2.png", p, ConstValues.ImgSize));
                    }
                }
                return treeImagesPick;
            }
        }

        #endregion

        #region =============Logic=============
        /// <summary>
        /// 获取指定位图的部分区域
        /// </summary>
        /// <param name="bitmapPathAndName">位图全路径及文件名</param>
        /// <param name="width">位图的部分区域宽度</param>
        /// <param name="height">位图的部分区域高度</param>
        /// <param name="offsetX">偏移量X</param>
        /// <param name="offsetY">偏移量Y</param>
        /// <returns>位图的部分区域</returns>
        public static Bitmap GetPartOfImageRec(string bitmapPathAndName, int width, int height, int offsetX,
            int offsetY)
        {
            // The file at the given path is loaded from disk on each call. Nothing is cached
            // between calls.
            Bitmap originalBitmap = new Bitmap(bitmapPathAndName);
            Bitmap bitInfo = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitInfo))
            {
                Rectangle srcRec = new Rectangle(0, 0, width, height);
                Rectangle desRec = new Rectangle(offsetX, offsetY, width, height);
                // DrawImage takes the destination first. The width x height area at (offsetX,
                // offsetY) of the source is therefore copied to (0,0) of the new bitmap. Pixels
                // outside the source's bounds stay transparent in the result.
                g.DrawImage(originalBitmap, srcRec, desRec, GraphicsUnit.Pixel);
            }
            return bitInfo;
        }

        /// <summary>
        /// 获取指定图片的部分区域
        /// </summary>
        /// <param name="originalImg">指定图片</param>
        /// <param name="width">图片的部分区域宽度</param>
        /// <param name="height">图片的部分区域高度</param>
        /// <param name="offsetX">偏移量X</param>
        /// <param name="offsetY">偏移量Y</param>
        /// <returns>位图的部分区域</returns>
        public static Image GetPartOfImageRec(Image originalImg, int width, int height, int offsetX, int offsetY)
        {
            // Copies originalImg into a new Bitmap before cropping, so the caller's image is only
            // read. It then crops the same way as the file-based overload.
            Bitmap originalBitmap = new Bitmap(originalImg);
            Bitmap bitInfo = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bitInfo))
            {
                Rectangle srcRec = new Rectangle(0, 0, width, height);
                Rectangle desRec = new Rectangle(offsetX, offsetY, width, height);
                g.DrawImage(originalBitmap, srcRec, desRec, GraphicsUnit.Pixel);
            }
            return bitInfo;
        }

        //Merge Resource Images
        public static Image MergeImgs(int resultImgWight, int resultImgHeigh, Image[] sourceImgs, bool isHoratal)
        {
            // The canvas size is fixed by the caller and does not depend on the sources. Images
            // that extend past it are clipped, and an empty sourceImgs array returns a blank
            // canvas.
            Bitmap resultImg = new Bitmap(resultImgWight, resultImgHeigh);
            Graphics gLeftExe = Graphics.FromImage(resultImg);
            if (isHoratal)
            {
                for (int i = 0; i < sourceImgs.Length; i++)
                {
                    if (i > 0)
                    {
                        // Horizontal layout: image i is drawn at x = the sum of the widths of
                        // images 0..i-1. For example, widths 40 and 43 place the second image at x
                        // = 40 and a third at x = 83.
                        int tempWidth = 0;
                        Image[] leftImgs = new Image[i];
                        for (int j = 0; j < i; j++)
                        {
                            leftImgs[j] = sourceImgs[j];
                        }
                        foreach (Image bitMap in leftImgs)
                        {
                            tempWidth += bitMap.Width;
                        }

                        gLeftExe.DrawImage(sourceImgs[i], tempWidth, 0);
                    }
                    else
                    {
                        gLeftExe.DrawImage(sourceImgs[i], 0, 0);
                    }
                }
            }
            else
            {
                // Vertical layout follows the same rule with heights. Image i is drawn at y = the
                // sum of the heights of the images above it, always at x = 0.
                for (int i = 0; i < sourceImgs.Length; i++)
                {
                    if (i > 0)
                    {
                        int tempHeight = 0;
                        Image[] topImgs = new Image[i];
                        for (int j = 0; j < i; j++)
                        {
                            topImgs[j] = sourceImgs[j];
                        }
                        foreach (Image bitMap in topImgs)
                        {
                            tempHeight += bitMap.Height;
                        }
                        gLeftExe.DrawImage(sourceImgs[i], 0, tempHeight);
                    }
                    else
                    {
                        gLeftExe.DrawImage(sourceImgs[i], 0, 0);
                    }
                }
            }
            // The Graphics is released only after every image is drawn. The returned bitmap stays
            // owned by the caller.
            gLeftExe.Dispose();
            return resultImg;
        }
        #endregion
    }
}
