/*
 * Describes one owner-drawn item on an OwForm: its text, font, state images, colours, enabled and
 * visible flags, and its position relative to a corner of the form. Each "current" value
 * (CurrentImage, NowForeColor, NowBackColor) holds the look in use at the moment. Assigning the
 * matching base property (Image, ForeColor, BackColor) also resets that current value to the
 * resting look. Click and MouseDown are events backed by private delegates, and DoClick and
 * DoMouseDown raise them. GetRegion turns the relative offsets into a rectangle in form
 * coordinates using the owning form's present size.
 */
using System.Drawing;

namespace RalraTo
{
    public class OwFormItem
    {
        private object tag;
        /// <summary>
        /// 作为挂载数据使用
        /// </summary>
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        private string text;
        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
        /// <summary>
        /// Every item gets its own 9 point SimSun font instance unless one is assigned.
        /// </summary>
        private System.Drawing.Font font = new Font("SimSun", 9, FontStyle.Regular, GraphicsUnit.Point);
        /// <summary>
        /// 字体
        /// </summary>
        public System.Drawing.Font Font
        {
            get { return font; }
            set { font = value; }
        }

        /// <summary>
        /// GetRegion takes its width and height from here. The default is 0 by 0, so the region is
        /// empty until a size is set.
        /// </summary>
        private System.Drawing.Size size;
        /// <summary>
        /// 大小
        /// </summary>
        public System.Drawing.Size Size
        {
            get { return size; }
            set { size = value; }
        }
        private System.Drawing.Size imageSize;
        /// <summary>
        /// 图片大小
        /// </summary>
        public System.Drawing.Size ImageSize
        {
            get { return imageSize; }
            set { imageSize = value; }
        }
        /// <summary>
        /// 点击事件
        /// </summary>
        private FormItemClick clickHandler;
        /// <summary>
        /// Explicit add and remove accessors keep subscribers in clickHandler so that DoClick can
        /// invoke them directly. Handlers run in subscription order.
        /// </summary>
        public event FormItemClick Click
        {
            add
            {
                clickHandler += value;
            }
            remove
            {
                clickHandler -= value;
            }
        }
        /// <summary>
        /// 触发控件点击方法
        /// </summary>
        public void DoClick()
        {
            // With no subscribers the delegate is null, and invoking it would throw.
            if (clickHandler != null)
            {
                // The item is the sender and the event arguments are null, so handlers must not
                // read their second parameter.
                clickHandler(this, null);
            }
        }
        /// <summary>
        /// 鼠标按下事件
        /// </summary>
        private FormItemClick mouseDownHandler;
        public event FormItemClick MouseDown
        {
            add
            {
                mouseDownHandler += value;
            }
            remove
            {
                mouseDownHandler -= value;
            }
        }

        /// <summary>
        /// 触发控件鼠标按下方法
        /// </summary>
        public void DoMouseDown()
        {
            // Same null guard as DoClick, and it also passes null event arguments.
            if (mouseDownHandler != null)
            {
                mouseDownHandler(this, null);
            }
        }
        private Image image;
        /// <summary>
        /// 默认图片
        /// </summary>
        public System.Drawing.Image Image
        {
            get { return image; }
            set
            {
                // Setting the default image also resets the current one. After a hover or click
                // image has been swapped in, reassigning Image restores the resting picture.
                image = value;
                currentImage = value;
            }
        }
        /// <summary>
        /// This is the image in use at the moment. It is equal to Image after Image is set, and
        /// other code may replace it with the hover or click image.
        /// </summary>
        private Image currentImage;
        /// <summary>
        /// 当前图片
        /// </summary>
        public System.Drawing.Image CurrentImage
        {
            get { return currentImage; }
            set { currentImage = value; }
        }
        private Image mouseOverImage;
        /// <summary>
        /// 鼠标覆盖图片
        /// </summary>
        public System.Drawing.Image MouseOverImage
        {
            get { return mouseOverImage; }
            set { mouseOverImage = value; }
        }
        private Image clickImage;
        /// <summary>
        /// 点击图片
        /// </summary>
        public System.Drawing.Image ClickImage
        {
            get { return clickImage; }
            set { clickImage = value; }
        }
        private bool enabled = true;
        /// <summary>
        ///  是否可用
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        /// <summary>
        /// The meaning depends on RelativeOrientation: for Left orientations it is the distance
        /// from the left edge, and for Right orientations it is the distance from the right edge to
        /// the item's left side.
        /// </summary>
        private int relativeX;
        /// <summary>
        /// 相对于父窗体坐标
        /// </summary>
        public int RelativeX
        {
            get { return relativeX; }
            set { relativeX = value; }
        }
        /// <summary>
        /// For Top orientations this is the distance from the top edge. For Bottom orientations it
        /// is the distance from the bottom edge to the item's top side.
        /// </summary>
        private int relativeY;
        /// <summary>
        /// 相对于父窗体坐标
        /// </summary>
        public int RelativeY
        {
            get { return relativeY; }
            set { relativeY = value; }
        }
        private bool visible = true;
        /// <summary>
        /// 是否可见
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        /// <summary>
        /// This starts equal to foreColor so the resting colour is in use before any state change.
        /// </summary>
        private Color nowForeColor = Color.FromArgb(34, 34, 34);
        /// <summary>
        /// 获取当前前景色
        /// </summary>
        public System.Drawing.Color NowForeColor
        {
            get { return nowForeColor; }
            set { nowForeColor = value; }
        }
        private Color foreColor = Color.FromArgb(34, 34, 34);
        /// <summary>
        /// 前景色
        /// </summary>
        public System.Drawing.Color ForeColor
        {
            get { return foreColor; }
            set
            {
                foreColor = value;
                // Assigning ForeColor also resets the current colour, which ends any hover or
                // click colour.
                nowForeColor = value;
            }
        }
        /// <summary>
        /// The four-argument overload takes alpha first, so this hover colour is partly transparent
        /// (alpha 100 of 255).
        /// </summary>
        private Color hoverForeColor = Color.FromArgb(100, 79, 91, 115);
        /// <summary>
        /// 鼠标in并且起作用的前景色
        /// </summary>
        public System.Drawing.Color HoverForeColor
        {
            get { return hoverForeColor; }
            set { hoverForeColor = value; }
        }
        private Color clickForeColor = Color.FromArgb(79, 91, 115);
        /// <summary>
        /// 鼠标down并且不起作用的前景色
        /// </summary>
        public System.Drawing.Color ClickForeColor
        {
            get { return clickForeColor; }
            set { clickForeColor = value; }
        }
        
        private bool showRoundSelectStyle = false;
        /// <summary>
        /// 显示按钮选中的边框样式
        /// </summary>
        public bool ShowRoundSelectStyle
        {
            get { return showRoundSelectStyle; }
            set { showRoundSelectStyle = value; }
        }
        /// <summary>
        /// This starts equal to backColor, just as nowForeColor starts equal to foreColor.
        /// </summary>
        private Color nowBackColor = Color.FromArgb(84, 114, 175);
        /// <summary>
        /// 获取当前背景色
        /// </summary>
        public System.Drawing.Color NowBackColor
        {
            get { return nowBackColor; }
            set { nowBackColor = value; }
        }
        private Color backColor = Color.FromArgb(84, 114, 175);
        /// <summary>
        /// 背景色
        /// </summary>
        public System.Drawing.Color BackColor
        {
            get { return backColor; }
            set
            {
                backColor = value;
                // Assigning BackColor also resets the current background to the resting value.
                nowBackColor = value;
            }
        }
        /// <summary>
        /// Defaults to true. ResetForm turns it off for its close button.
        /// </summary>
        private bool changePositionWhenClick = true;

        public bool ChangePositionWhenClick
        {
            get { return changePositionWhenClick; }
            set { changePositionWhenClick = value; }
        }
        /// <summary>
        /// The alpha is 200 + 20 = 220 and the RGB is the same as backColor, giving a slightly
        /// translucent version of the resting background.
        /// </summary>
        private Color hoverBackColor = Color.FromArgb(200 + 20, 84, 114, 175);
        /// <summary>
        /// 鼠标in并且起作用的背景色
        /// </summary>
        public System.Drawing.Color HoverBackColor
        {
            get { return hoverBackColor; }
            set { hoverBackColor = value; }
        }
        private Color clickBackColor = Color.FromArgb(84, 114, 174);
        /// <summary>
        /// 鼠标down并且不起作用的背景色
        /// </summary>
        public System.Drawing.Color ClickBackColor
        {
            get { return clickBackColor; }
            set { clickBackColor = value; }
        }
        /// <summary>
        /// GetRegion needs this form for the Right and Bottom orientations. If it is null there, a
        /// NullReferenceException is thrown.
        /// </summary>
        private OwForm owForm;

        public OwForm OwForm
        {
            get { return owForm; }
            set { owForm = value; }
        }
        private RelativeOrientation relativeOrientation;
        /// <summary>
        /// 相对方位
        /// </summary>
        public RelativeOrientation RelativeOrientation
        {
            get { return relativeOrientation; }
            set { relativeOrientation = value; }
        }
        private FormItemStyle style;
        /// <summary>
        /// 当前控件风格
        /// </summary>
        public FormItemStyle Style
        {
            get { return style; }
            set { style = value; }
        }


        /// <summary>
        /// 创建区域
        /// </summary>
        /// <returns></returns>
        public RectangleF GetRegion()
        {
            RectangleF rect = new RectangleF();
            // For an orientation value outside the four cases below, X and Y stay 0.
            switch (relativeOrientation)
            {
                case RelativeOrientation.LeftAndTop:
                    rect.X = relativeX;
                    rect.Y = relativeY;
                    break;
                case RelativeOrientation.RightAndBottom:
                    // Example: the form is 600 wide and relativeX is 30, so X = 570. RelativeX
                    // must be at least Size.Width for the item to stay inside the form.
                    rect.X = owForm.Width - relativeX;
                    rect.Y = owForm.Height - relativeY;
                    break;
                case RelativeOrientation.LeftAndBottom:
                    rect.X = relativeX;
                    rect.Y = owForm.Height - relativeY;
                    break;
                case RelativeOrientation.RightAndTop:
                    rect.X = owForm.Width - relativeX;
                    rect.Y = relativeY;
                    break;
            }
            // Width and height always come from Size, whatever the orientation, so the rectangle
            // is anchored at its computed top-left corner.
            rect.Width = size.Width;
            rect.Height = size.Height;
            return rect;
        }

    }
}
