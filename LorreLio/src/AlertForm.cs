/*
 * Shows a small prompt window that paints a message string, and a background image when one is
 * set, through an off-screen buffer, with OK and Cancel buttons. The buttons only set
 * DialogResult, which closes the form when it is shown with ShowDialog and hands the choice to the
 * caller. On each paint, Initialize sizes the background rectangle, then Draw fills the cached
 * buffer and renders it. MyBuffer reallocates that buffer whenever the form size changes, and
 * Dispose releases the shared brush and the buffer.
 */
using System;
using System.Drawing.Drawing2D;
using LanraVel;

namespace LorreLio
{
    using System.Windows.Forms;
    using System.Drawing;
    using CyriTo;

    public partial class AlertForm : EMBaseForm
    {
        #region Fields
        //属性输入
        public string AlertMessage = null;

        //绘制相关
        private Image winBackgroundPicture = null;
        /// <summary>
        /// Covers the whole window with a 2-pixel overhang at the top left, and is recomputed by
        /// Initialize on every paint.
        /// </summary>
        private Rectangle winBackgroundPictureRegion;
        private SolidBrush brush = null;
        private BufferedGraphicsContext currentContext;
        /// <summary>
        /// Cached off-screen buffer, and the form size it was allocated for, so MyBuffer can tell
        /// when a resize makes it stale.
        /// </summary>
        private BufferedGraphics myBuffer = null;
        private Size bufferSize;
        private ImgHelper imgHelper = new ImgHelper();
        
        #endregion

        public AlertForm()
        {
            InitializeComponent();
            currentContext = BufferedGraphicsManager.Current;
        }

        /// <summary>
        /// Chains to the default constructor first so the buttons exist; with false, Cancel is
        /// hidden and OK moves to x=100, leaving a single-button notice.
        /// </summary>
        public AlertForm(bool showDialog) :this()
        {
            if (!showDialog)
            {
                rssButtonOK.Location = new Point(100, 59);
                rssButtonCancel.Visible = false;
            }
        }

        private void AlertForm_Load(object sender, EventArgs e)
        {
            // Both buttons share one image set, and the leave image equals the normal image, so a
            // button returns to its resting look when the pointer leaves.
            this.rssButtonOK.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
            this.rssButtonOK.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
            this.rssButtonOK.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
            this.rssButtonOK.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];

            this.rssButtonCancel.BackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];
            this.rssButtonCancel.BtnMouseDownBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserDown];
            this.rssButtonCancel.BtnMouseHoverBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.MouserOver];
            this.rssButtonCancel.BtnMouseLeaveBackgroundImage = imgHelper.DicBtnManageBookImgPick[ImageState.Normal];

        }

        /// <summary>
        /// 当按钮被点时触发该事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rssButtonOK_Click(object sender, EventArgs e)
        {
            // Any DialogResult other than None closes a modally shown form and returns that value
            // from ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 当按钮被点击时触发该事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rssButtonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        
        /// <summary>
        /// 重绘窗体时，触发该事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Initialize must run before Draw so the background rectangle matches the current
            // size.
            this.Initialize();
            this.Draw();
        }

        /// <summary>
        /// 重绘窗体
        /// </summary>
        private void Draw()
        {
            //使用双缓存绘图，防止闪烁
            BufferedGraphics myBuffer = this.MyBuffer;

            Graphics mygra = myBuffer.Graphics;
            // Drawing goes only to the buffer, so it is cleared first or the previous frame would
            // show through.
            mygra.Clear(this.BackColor);

            //重绘窗体背景
            if (winBackgroundPicture != null)
            {
                mygra.DrawImage(winBackgroundPicture, winBackgroundPictureRegion);
            }

            //重绘提示消息
            if (!string.IsNullOrEmpty(AlertMessage))
            {
                // The text is laid out in a 230x12 box at (15,15), about one 9-point line, so
                // longer messages are cut off.
                mygra.DrawString(AlertMessage,
                                 new Font("SimSun", 9),
                                 GetBrush(Color.Black),
                                 new Rectangle(new Point(15, 15), new Size(230, 12)));
            }

            // Copies the buffer onto the Graphics it was allocated against in MyBuffer, not onto
            // e.Graphics.
            myBuffer.Render();
        }

        private void Initialize()
        {
            // For a 255x130 form the rectangle is at (-2,-2) with size 257x132, so its right and
            // bottom edges meet the form's width and height.
            winBackgroundPictureRegion = new Rectangle(new Point(-2, -2), new Size(this.Size.Width + 2, this.Size.Height + 2));
        }

        /// <summary>
        /// 获取画笔
        /// </summary>
        /// <returns></returns>
        public SolidBrush GetBrush(Color color)
        {
            // One brush is created and recolored on every call, so callers share it and must not
            // dispose it.
            if (brush == null)
            {
                brush = new SolidBrush(color);
            }
            brush.Color = color;
            return brush;
        }

        public BufferedGraphics MyBuffer
        {
            get
            {
                // For example, if the form grows from 249x98, the old buffer is disposed and a new
                // one is allocated at the new size.
                if (bufferSize != this.Size && myBuffer != null)
                {
                    myBuffer.Dispose();
                    myBuffer = null;
                }
                bufferSize = this.Size;
                if (myBuffer == null)
                {
                    myBuffer = currentContext.Allocate(this.CreateGraphics(), new Rectangle(0, 0, bufferSize.Width, bufferSize.Height));
                }
                return myBuffer;
            }
        }

        /// <summary>
        /// 销毁资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The brush and buffer are released even when disposing is false, and errors are only
            // logged, so components and base disposal still run.
            try
            {
                if (brush != null)
                {
                    brush.Dispose();
                }

                if (myBuffer != null)
                {
                    myBuffer.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("高级搜索AlertForm", "销毁资源发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Note);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


    }
}
