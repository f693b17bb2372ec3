/*
 * Holds the state of one element drawn on an FOwForm: text, font, images, and colour values for
 * the normal, hover and click states, plus an anchor offset and click and mouse-down handlers.
 * Most properties are plain storage. The Image, ForeColor and BackColor setters also reset the
 * matching current value, so the Now and Current fields track the state in effect while the base
 * values remain the reset target. GetRegion turns the anchor corner and offset into a rectangle in
 * the owning form's coordinates, and Dispose releases the images the item holds.
 */
namespace CyriTo
{
    using System;
    using System.Drawing;

    public class FOwFormItem : IDisposable
    {
        private int font = 3;
        private bool enabled = true;
        private bool visible = true;
        /// <summary>
        /// nowForeColor is the colour in effect at the moment and starts equal to foreColor. The
        /// ForeColor setter keeps the two in step, while NowForeColor can be set on its own to
        /// switch to the hover or click value.
        /// </summary>
        private int nowForeColor = 0x12;
        private int foreColor = 0x12;
        private int hoverForeColor = 1;
        private int clickForeColor = 2;
        /// <summary>
        /// Same pairing as the fore colours: BackColor writes both fields, and NowBackColor changes
        /// only the current one.
        /// </summary>
        private int nowBackColor = 3;
        private int backColor = 3;
        private bool changePositionWhenClick = true;
        private int hoverBackColor = 4;
        private int clickBackColor = 5;
        private object tag;
        private string text;
        private Size size;
        private Size imageSize;
        private FOwFormItemClick clickHandler;
        private FOwFormItemMouseDown mouseDownHandler;
        private Image image;
        /// <summary>
        /// The image in effect at the moment. The Image setter assigns it together with image, and
        /// CurrentImage assigns it alone. Dispose only clears it and never disposes it.
        /// </summary>
        private Image currentImage;
        private Image mouseOverImage;
        private Image clickImage;
        /// <summary>
        /// Offsets measured from the form corner chosen by relativeOrientation; GetRegion turns
        /// them into form coordinates.
        /// </summary>
        private int relativeX;
        private int relativeY;
        /// <summary>
        /// GetRegion reads the owning form only for orientations anchored to the right or bottom
        /// edge.
        /// </summary>
        private FOwForm owForm;
        private ControlPosState relativeOrientation;
        private FOwFormItemStyle style;
        private bool lockClick;
        /// <summary>
        /// Lets Dispose skip its cleanup once it has already run.
        /// </summary>
        private bool IsDisposed;

        public object Tag
        {
            get
            {
                return this.tag;
            }
            set
            {
                this.tag = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }

        public Size Size
        {
            get
            {
                return this.size;
            }
            set
            {
                this.size = value;
            }
        }

        public Size ImageSize
        {
            get
            {
                return this.imageSize;
            }
            set
            {
                this.imageSize = value;
            }
        }

        /// <summary>
        /// The accessors combine into and remove from clickHandler directly, so DoClick calls every
        /// handler that was added and not yet removed.
        /// </summary>
        public event FOwFormItemClick Click
        {
            add
            {
                this.clickHandler = (FOwFormItemClick)Delegate.Combine(this.clickHandler, value);
            }
            remove
            {
                this.clickHandler = (FOwFormItemClick)Delegate.Remove(this.clickHandler, value);
            }
        }

        /// <summary>
        /// Invokes every Click handler with this item as sender and a new EventArgs, and does
        /// nothing when no handler is attached. Enabled and LockClick are not checked here, so the
        /// caller decides whether a click should fire.
        /// </summary>
        public void DoClick()
        {
            if (this.clickHandler != null)
            {
                this.clickHandler(this, new EventArgs());
            }
        }

        public event FOwFormItemMouseDown MouseDown
        {
            add
            {
                this.mouseDownHandler = (FOwFormItemMouseDown)Delegate.Combine(this.mouseDownHandler, value);
            }
            remove
            {
                this.mouseDownHandler = (FOwFormItemMouseDown)Delegate.Remove(this.mouseDownHandler, value);
            }
        }

        /// <summary>
        /// Works like DoClick, but for the MouseDown handlers.
        /// </summary>
        public void DoMouseDown()
        {
            if (this.mouseDownHandler != null)
            {
                this.mouseDownHandler(this, new EventArgs());
            }
        }

        public int Font
        {
            get
            {
                return this.font;
            }
            set
            {
                this.font = value;
            }
        }

        public Image Image
        {
            get
            {
                return this.image;
            }
            // Setting the base image also makes it the current image, which replaces any hover or
            // click image that was showing.
            set
            {
                this.image = value;
                this.currentImage = value;
            }
        }

        public Image CurrentImage
        {
            get
            {
                return this.currentImage;
            }
            set
            {
                this.currentImage = value;
            }
        }

        public Image MouseOverImage
        {
            get
            {
                return this.mouseOverImage;
            }
            set
            {
                this.mouseOverImage = value;
            }
        }

        public Image ClickImage
        {
            get
            {
                return this.clickImage;
            }
            set
            {
                this.clickImage = value;
            }
        }

        public bool Enabled
        {
            get
            {
                return this.enabled;
            }
            set
            {
                this.enabled = value;
            }
        }

        public int RelativeX
        {
            get
            {
                return this.relativeX;
            }
            set
            {
                this.relativeX = value;
            }
        }

        public int RelativeY
        {
            get
            {
                return this.relativeY;
            }
            set
            {
                this.relativeY = value;
            }
        }

        public bool Visible
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }

        public int NowForeColor
        {
            get
            {
                return this.nowForeColor;
            }
            set
            {
                this.nowForeColor = value;
            }
        }

        public int ForeColor
        {
            get
            {
                return this.foreColor;
            }
            set
            {
                // Also overwrites the current colour, so a new base colour takes effect at once,
                // even if a hover or click colour was active.
                this.foreColor = value;
                this.nowForeColor = value;
            }
        }

        public int HoverForeColor
        {
            get
            {
                return this.hoverForeColor;
            }
            set
            {
                this.hoverForeColor = value;
            }
        }

        public int ClickForeColor
        {
            get
            {
                return this.clickForeColor;
            }
            set
            {
                this.clickForeColor = value;
            }
        }

        public int NowBackColor
        {
            get
            {
                return this.nowBackColor;
            }
            set
            {
                this.nowBackColor = value;
            }
        }

        public int BackColor
        {
            get
            {
                return this.backColor;
            }
            set
            {
                // Also overwrites the current back colour, in the same way as ForeColor.
                this.backColor = value;
                this.nowBackColor = value;
            }
        }

        public bool ChangePositionWhenClick
        {
            get
            {
                return this.changePositionWhenClick;
            }
            set
            {
                this.changePositionWhenClick = value;
            }
        }

        public int HoverBackColor
        {
            get
            {
                return this.hoverBackColor;
            }
            set
            {
                this.hoverBackColor = value;
            }
        }

        public int ClickBackColor
        {
            get
            {
                return this.clickBackColor;
            }
            set
            {
                this.clickBackColor = value;
            }
        }

        public FOwForm OwForm
        {
            get
            {
                return this.owForm;
            }
            set
            {
                this.owForm = value;
            }
        }

        public ControlPosState RelativeOrientation
        {
            get
            {
                return this.relativeOrientation;
            }
            set
            {
                this.relativeOrientation = value;
            }
        }

        public FOwFormItemStyle Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }

        public bool LockClick
        {
            get
            {
                return this.lockClick;
            }
            set
            {
                this.lockClick = value;
            }
        }

        /// <summary>
        /// Places the item relative to the corner named by relativeOrientation. Left and top
        /// offsets are used as given, and right and bottom offsets are subtracted from the form's
        /// width or height. For example, with RightAndBottom on a 300 by 200 form, RelativeX 40 and
        /// RelativeY 30, the region starts at (260, 170). Width and height come from Size for every
        /// orientation.
        /// </summary>
        public RectangleF GetRegion()
        {
            // An orientation outside the four cases leaves X and Y at 0.
            RectangleF region = new RectangleF();
            switch (this.relativeOrientation)
            {
                case ControlPosState.LeftAndTop:
                    region.X = this.relativeX;
                    region.Y = this.relativeY;
                    break;

                // The right and bottom cases read owForm, so OwForm must be assigned before
                // GetRegion is called with these orientations, or a NullReferenceException is
                // thrown.
                case ControlPosState.RightAndBottom:
                    region.X = this.owForm.Width - this.relativeX;
                    region.Y = this.owForm.Height - this.relativeY;
                    break;

                case ControlPosState.LeftAndBottom:
                    region.X = this.relativeX;
                    region.Y = this.owForm.Height - this.relativeY;
                    break;

                case ControlPosState.RightAndTop:
                    region.X = this.owForm.Width - this.relativeX;
                    region.Y = this.relativeY;
                    break;
            }
            region.Width = this.size.Width;
            region.Height = this.size.Height;
            return region;
        }

        /// <summary>
        /// Releases the images now and tells the runtime that the finalizer does not need to run.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool Disposing)
        {
            if (!this.IsDisposed)
            {
                if (Disposing)
                {
                    // currentImage is cleared without Dispose because it can refer to the same
                    // object as image (the Image setter assigns both), and image is disposed just
                    // below.
                    this.currentImage = null;
                    if (this.image != null)
                    {
                        this.image.Dispose();
                        this.image = null;
                    }
                    if (this.mouseOverImage != null)
                    {
                        this.mouseOverImage.Dispose();
                        this.mouseOverImage = null;
                    }
                    if (this.clickImage != null)
                    {
                        this.clickImage.Dispose();
                        this.clickImage = null;
                    }
                }
            }
            // The flag is set outside the check, so any call, including the finalizer's, leaves
            // the item marked as disposed, and a second call skips the cleanup.
            this.IsDisposed = true;
        }

        /// <summary>
        /// The finalizer passes false, so no images are touched and only the flag is set.
        /// </summary>
        ~FOwFormItem()
        {
            this.Dispose(false);
        }
    }
}
