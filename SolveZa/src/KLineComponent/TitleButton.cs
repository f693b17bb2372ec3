/*
 * Holds the state of a K-line title button made of up to three regions: an optional front button,
 * a main button and an optional back button. Each region has its own rectangle, name, images, tag,
 * "effective" flag and click event, and the brushes and pen are shared. The owner sets the
 * effective flags and then calls OnClick or OnMouseDown, which pass the event to the matching
 * subscribed handler. Dispose clears every reference and subscriber.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using System.Windows.Forms;
using LorreNor;

//按钮处理类，K线上的功能按钮，包含前按钮、主按钮和后按钮，对应不同的显示图片和位置
namespace SolveZa.KLineComponent
{
    public class TitleButton : IDisposable
    {
        private bool _hasPreButton = false;
        private Rectangle _prePositionRect;
        private String _preButtonName;
        private Image _preButtonImage;
        private Image _preButtonSelectedImage;

        private Rectangle _positionRect;
        private String _buttonName;
        private Image _buttonImage;
        private Image _buttonSelectedImage;

        private bool _hasSufButton = false;
        private Rectangle _sufPositionRect;
        private String _sufButtonName;
        private Image _sufButtonImage;
        private Image _sufButtonSelectedImage;

        /// <summary>
        /// When true, OnClick and OnMouseDown fire the main button's handlers even if ButEffective
        /// is false.
        /// </summary>
        private bool _effectiveUnified;

        private SolidBrush _butBru;
        private SolidBrush _butEffectiveBru;
        private SolidBrush _butIneffectiveBru;
        private LinearGradientBrush _butBgBru;
        private SolidBrush _butBgBruNormal;
        private Pen _penButFrame;

        /// <summary>
        /// These flags choose which region receives a click; the owner sets them, and OnClick
        /// checks them in the order front, back, main.
        /// </summary>
        private bool _butEffective;
        private bool _preEffective;
        private bool _sufEffective;

        /// <summary>
        /// 统一的按钮的高度
        /// </summary>
        public int ButtonHeight { get; set; }

        /// <summary>
        /// 副按钮的宽度
        /// </summary>
        public int SubButtonWidth { get; set; }

        /// <summary>
        /// 前按钮的宽度
        /// </summary>
        public int PreButtonWidth { get; set; }

        /// <summary>
        /// Defaults to QuoteDrawService.StringFormat_VCenter_HCenter in the constructor.
        /// </summary>
        public StringFormat ButtonFormat { get; set; }
        public bool HasPreButton
        {
            get { return _hasPreButton; }
            set { _hasPreButton = value; }
        }
        public Rectangle PrePositionRect
        {
            get { return _prePositionRect; }
            set { _prePositionRect = value; }
        }
        public String PreButtonName
        {
            get { return _preButtonName; }
            // Setting a name or either image turns HasPreButton on, even when the value is null;
            // only the HasPreButton setter turns it off.
            set
            {
                _preButtonName = value;
                HasPreButton = true;
            }
        }

        public Image PreButtonImage
        {
            get { return _preButtonImage; }
            set
            {
                _preButtonImage = value;
                HasPreButton = true;
            }
        }
        public Image PreButtonSelectedImage
        {
            get { return _preButtonSelectedImage; }
            set
            {
                _preButtonSelectedImage = value;
                HasPreButton = true;
            }
        }

        private object _preButtonTag;

        public object PreButtonTag
        {
            get { return _preButtonTag; }
            set { _preButtonTag = value; }
        }

        public Rectangle PositionRect
        {
            get { return _positionRect; }
            set { _positionRect = value; }
        }
        public String ButtonName
        {
            get { return _buttonName; }
            set { _buttonName = value; }
        }
        public Image ButtonImage
        {
            get { return _buttonImage; }
            set { _buttonImage = value; }
        }
        public Image ButtonSelectedImage
        {
            get { return _buttonSelectedImage; }
            set { _buttonSelectedImage = value; }
        }

        private object _buttonTag;
        public object ButtonTag
        {
            get { return _buttonTag; }
            set { _buttonTag = value; }
        }

        /// <summary>
        /// The three back-button setters below turn this on in the same way as the front-button
        /// setters.
        /// </summary>
        public bool HasSufButton
        {
            get { return _hasSufButton; }
            set { _hasSufButton = value; }
        }
        public Rectangle SufPositionRect
        {
            get { return _sufPositionRect; }
            set { _sufPositionRect = value; }
        }
        public String SufButtonName
        {
            get { return _sufButtonName; }
            set
            {
                _sufButtonName = value;
                HasSufButton = true;
            }
        }
        public Image SufButtonImage
        {
            get { return _sufButtonImage; }
            set
            {
                _sufButtonImage = value;
                HasSufButton = true;
            }
        }
        public Image SufButtonSelectedImage
        {
            get
            {
                return _sufButtonSelectedImage;
            }
            set
            {
                _sufButtonSelectedImage = value;
                HasSufButton = true;
            }
        }

        private object _sufButtonTag;

        public object SufButtonTag
        {
            get { return _sufButtonTag; }
            set { _sufButtonTag = value; }
        }

        public bool EffectiveUnified
        {
            get { return _effectiveUnified; }
            set { _effectiveUnified = value; }
        }

        public bool ButEffective
        {
            get { return _butEffective; }
            set { _butEffective = value; }
        }

        public bool PreEffective
        {
            get { return _preEffective; }
            set { _preEffective = value; }
        }
        public bool SufEffective
        {
            get { return _sufEffective; }
            set { _sufEffective = value; }
        }

        public SolidBrush ButBru
        {
            get { return _butBru; }
            set { _butBru = value; }
        }
        public SolidBrush ButEffectiveBru
        {
            get { return _butEffectiveBru; }
            set { _butEffectiveBru = value; }
        }
        public SolidBrush ButIneffectiveBru
        {
            get { return _butIneffectiveBru; }
            set { _butIneffectiveBru = value; }
        }

        public LinearGradientBrush ButBGBru
        {
            get { return _butBgBru; }
            set { _butBgBru = value; }
        }

        public SolidBrush ButBgBruNormal
        {
            get { return _butBgBruNormal; }
            set { _butBgBruNormal = value; }
        }

        public Pen PenButFrame
        {
            get { return _penButFrame; }
            set { _penButFrame = value; }
        }

        /// <summary>
        /// Private delegates back the public events, so Dispose can drop every subscriber by
        /// setting these fields to null.
        /// </summary>
        private MouseEventHandler PreBut_Event;

        public event MouseEventHandler PreBut_OnClick
        {
            add { PreBut_Event += value; }
            remove { PreBut_Event -= value; }
        }
        private MouseEventHandler But_Event;

        public event MouseEventHandler But_OnClick
        {
            add { But_Event += value; }
            remove { But_Event -= value; }
        }
        private MouseEventHandler SufBut_Event;

        public event MouseEventHandler SufBut_OnClick
        {
            add { SufBut_Event += value; }
            remove { SufBut_Event -= value; }
        }

        private MouseEventHandler But_DownEvent;

        public event MouseEventHandler But_OnMouseDown
        {
            add { But_DownEvent += value; }
            remove { But_DownEvent -= value; }
        }

        public bool FlagAUnified = true;//表明这个按钮是不是按钮数组中的统一的那个按钮

        /// <summary>
        /// The height is 18 passed through QuoteFontManager.Caculate_Dpi_PX, so it scales with the
        /// display DPI.
        /// </summary>
        public TitleButton()
        {
            ButtonHeight = QuoteFontManager.Caculate_Dpi_PX(18);
            ButtonFormat = QuoteDrawService.StringFormat_VCenter_HCenter;
        }

        /// <summary>
        /// At most one handler runs per click. For example, if both PreEffective and ButEffective
        /// are true and both regions have subscribers, only the front handler fires. A region is
        /// skipped when it has no subscriber, and the click then falls through to the next region.
        /// </summary>
        public void OnClick(object sender, MouseEventArgs e)
        {
            if (HasPreButton && PreBut_Event != null && PreEffective)
            {
                PreBut_Event(sender, e);
                return;
            }

            if (HasSufButton && SufBut_Event != null && SufEffective)
            {
                SufBut_Event(sender, e);
                return;
            }

            // The main handler is reached only after the front and back checks fail.
            if (ButEffective && But_Event != null)
            {
                But_Event(sender, e);
                return;
            }

            // Like the branch above, this one checks But_Event for null before calling it.
            if (EffectiveUnified && But_Event != null)
                But_Event(sender, e);
        }

        /// <summary>
        /// Fires But_DownEvent when the main button is effective or the button is unified. The
        /// delegate is checked for null before it is called.
        /// </summary>
        public void OnMouseDown(object sender, MouseEventArgs e)
        {
            if ((ButEffective || EffectiveUnified) && But_DownEvent != null)
                But_DownEvent(sender, e);
        }

        /// <summary>
        /// Only references are cleared here, and the brushes, pen and images are not disposed, so
        /// whoever created them keeps ownership. After this call the events have no subscribers,
        /// and OnClick does nothing until new handlers are added.
        /// </summary>
        public void Dispose()
        {
            ButtonFormat = null;
            _preButtonImage = null;
            _preButtonSelectedImage = null;
            _buttonImage = null;
            _buttonSelectedImage = null;
            _sufButtonImage = null;
            _sufButtonSelectedImage = null;
            _butBru = null;
            _butEffectiveBru = null;
            _butIneffectiveBru = null;
            _butBgBru = null;
            _butBgBruNormal = null;
            _penButFrame = null;
            PreBut_Event = null;
            But_Event = null;
            SufBut_Event = null;
            But_DownEvent = null;
        }
    }
}
