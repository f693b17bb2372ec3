/*
 * Extends the form item with a progress range and a bar. Minimum, Maximum and Value describe the
 * progress, MarqueeX holds a horizontal offset, and BarImage and BarBackImage hold the two bar
 * images. The constructor sets the inherited Style to Rate, and Dispose releases the bar images
 * before handing off to the base cleanup.
 */
namespace CyriTo
{
    using System;
    using System.Drawing;

    public class FOwFormRateItem : FOwFormItem
    {
        private int minimum;
        /// <summary>
        /// The range defaults to 0 to 200. The setters store values as given with no clamping, so
        /// Value is not kept between Minimum and Maximum.
        /// </summary>
        private int maximum = 200;
        private int value;
        private float marqueeX;
        private Image barImage;
        private Image barBackImage;
        private FOwFormRateItemStyle rateStyle;
        /// <summary>
        /// A separate flag from the base class's private one, so each level tracks its own cleanup.
        /// </summary>
        private bool IsDisposed;

        public FOwFormRateItem()
        {
            base.Style = FOwFormItemStyle.Rate;
        }

        public int Minimum
        {
            get
            {
                return this.minimum;
            }
            set
            {
                this.minimum = value;
            }
        }

        public int Maximum
        {
            get
            {
                return this.maximum;
            }
            set
            {
                this.maximum = value;
            }
        }

        public int Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public float MarqueeX
        {
            get
            {
                return this.marqueeX;
            }
            set
            {
                this.marqueeX = value;
            }
        }

        public Image BarImage
        {
            get
            {
                return this.barImage;
            }
            set
            {
                this.barImage = value;
            }
        }

        public Image BarBackImage
        {
            get
            {
                return this.barBackImage;
            }
            set
            {
                this.barBackImage = value;
            }
        }

        public FOwFormRateItemStyle RateStyle
        {
            get
            {
                return this.rateStyle;
            }
            set
            {
                this.rateStyle = value;
            }
        }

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
                    if (this.barImage != null)
                    {
                        this.barImage.Dispose();
                        this.barImage = null;
                    }
                    if (this.barBackImage != null)
                    {
                        this.barBackImage.Dispose();
                        this.barBackImage = null;
                    }
                    // Runs the inherited public Dispose, which frees the item's own images and
                    // suppresses finalization.
                    base.Dispose();
                }
            }
            this.IsDisposed = true;
        }

        /// <summary>
        /// The finalizer passes false, so the bar images are left alone and only the flag is set.
        /// </summary>
        ~FOwFormRateItem()
        {
            this.Dispose(false);
        }
    }
}
