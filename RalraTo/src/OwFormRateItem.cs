/*
 * Progress-bar item built on OwFormItem. It marks itself with the Rate style and stores a minimum
 * (default 0), a maximum (default 200), the current value, a marquee offset, a bar image and a bar
 * background image, and a RateStyle. Value is stored exactly as given, with no clamping to the
 * Minimum to Maximum range and no check that Minimum is below Maximum.
 */
using System.Drawing;

namespace RalraTo
{
    public class OwFormRateItem : OwFormItem
    {
        private int minimum;
        private int maximum=200;
        private int value;
        
        public OwFormRateItem()
            : base()
        {
            // The Style is set in the constructor so a new item is a Rate item from the start.
            // Callers can still overwrite Style afterwards.
            this.Style = FormItemStyle.Rate;
        }
        /// <summary>
        /// The finalizer disposes both bar images when the item is collected, so this item owns any
        /// Image assigned to BarImage or BarBackImage. An image that other code keeps using should
        /// not be handed over.
        /// </summary>
        ~OwFormRateItem()
        {
            if (barImage != null)
            {
                barImage.Dispose();
            }
            if (barBackImage != null)
            {
                barBackImage.Dispose();
            }
        }
        /// <summary>
        /// 最小进度
        /// </summary>
        public int Minimum
        {
            get { return minimum; }
            set { minimum = value; }
        }
        /// <summary>
        /// 最大进度
        /// </summary>
        public int Maximum
        {
            get { return maximum; }
            set { maximum = value; }
        }
        /// <summary>
        /// 进度值
        /// </summary>
        public int Value
        {
            get { return this.value; }
            set
            {
                this.value = value;
            }
        }
        /// <summary>
        /// A float, so a marquee position can move by fractions of a pixel.
        /// </summary>
        private float marqueeX;
        /// <summary>
        /// 跑马灯X
        /// </summary>
        public float MarqueeX
        {
            get { return marqueeX; }
            set { marqueeX = value; }
        }
        private Image barImage;

        public Image BarImage
        {
            get { return barImage; }
            set { barImage = value; }
        }
        private Image barBackImage;

        public Image BarBackImage
        {
            get { return barBackImage; }
            set { barBackImage = value; }
        }
        private FormRateItemStyle rateStyle;
        /// <summary>
        /// RATE样式
        /// </summary>
        public FormRateItemStyle RateStyle
        {
            get { return rateStyle; }
            set { rateStyle = value; }
        }
    }
}
