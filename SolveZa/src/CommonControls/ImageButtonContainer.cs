/*
 * Hosts a clickable image button drawn inside a parent quote control, swapping between a common
 * image and a hover image as the pointer enters and leaves. Mouse enter and leave set a hover
 * flag, change the parent's cursor and invalidate the button's region so that DrawBackground
 * repaints it. Each mouse down flips the Enabled flag, repaints, then raises Click, so Enabled
 * works as an on/off toggle state rather than gating input. The images must be assigned before the
 * first paint, since drawing reads them directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;


namespace SolveZa.CommonControls
{
    /// <summary>
    /// 类，单击切换显示和循环显示
    /// </summary>
    internal class ImageButtonContainer : SolveZa.Base.QuoteControlBase
    {
        #region 字段

        /// <summary>
        /// 判断是否鼠标在自定义区
        /// </summary>
        private Boolean bMOnControl = false;
        
        /// <summary>
        /// 按钮默认显示的图片
        /// </summary>
        private Image btnImCommon;

        /// <summary>
        /// 按钮被选中时显示的图片
        /// </summary>
        private Image btnImMOn;

        /// <summary>
        /// 按钮无效时的显示的图片
        /// </summary>
        private Image btnImDisable;

        /// <summary>
        /// 按钮名
        /// </summary>
        private String btnName;

        /// <summary>
        /// 按钮是否有效
        /// </summary>
        private Boolean bEnabled;

        #endregion

        #region 属性

        /// <summary>
        /// 图片
        /// </summary>
        public Image BtnImageCommon
        {
            set { btnImCommon = value; }
            get { return btnImCommon; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public Image BtnImageEnabled
        {
            set { btnImDisable = value; }
            get { return btnImDisable; }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public Image BtnImageMouseOn
        {
            set { btnImMOn = value; }
            get { return btnImMOn; }
        }

        /// <summary>
        /// 按钮名
        /// </summary>
        public String Name
        {
            set { btnName = value; }
            get { return btnName; }
        }

        /// <summary>
        /// 按钮是否有效
        /// </summary>
        public Boolean Enabled
        {
            set { bEnabled = value; }
            get { return bEnabled; }
        }

        #endregion

        #region 事件

        /// <summary>
        /// 手动定义事件
        /// </summary>
        public event EventHandler Click;
        #endregion

        #region  构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public ImageButtonContainer(string btnName)
        {
            // Only the name is set here; the images stay null until their properties are assigned.
            this.Name = btnName;
        }
        #endregion

       

        /// <summary>
        /// 绘制
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {

            //绘制背景底色
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);

            // Either value of Enabled chooses the image by the hover flag alone: the hover image
            // when the pointer is over the button, the common image otherwise.
            if (Enabled == false)
            {
                //绘制背景图片,鼠标不在该区域：使用默认图片
                if (!bMOnControl)
                {
                    graphics.DrawImage(btnImCommon, this.ClientRectangle);
                }
                //绘制背景图片,鼠标在该区域：使用选中图片
                else
                {
                    graphics.DrawImage(btnImMOn, this.ClientRectangle);
                }
            }
            else
            {

                //绘制背景图片,鼠标不在该区域：使用默认图片
                if (!bMOnControl)
                {
                    graphics.DrawImage(btnImCommon, this.ClientRectangle);
                }
                //绘制背景图片,鼠标在该区域：使用选中图片
                else
                {
                    graphics.DrawImage(btnImMOn, this.ClientRectangle);
                }
            }


        }

        #region 事件

        /// <summary>
        /// 鼠标移入
        /// </summary>
        public override void OnMouseEnter(MouseEventArgs e)
        {

            // The cursor belongs to the parent control, so entering shows a hand over the whole
            // host until OnMouseLeave resets it.
            this.ParentControl.Cursor = Cursors.Hand;

            // Set before invalidating so the repaint picks the hover image.
            bMOnControl = true;
            //刷新控件
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// 鼠标移出
        /// </summary>
        public override void OnMouseLeave(MouseEventArgs e)
        {
            this.ParentControl.Cursor = Cursors.Default;

            // Cleared before invalidating so the repaint returns to the common image.
            bMOnControl = false;
            //刷新控件
            this.InvalidateRegion(this);
        }

        /// <summary>
        /// 鼠标单击
        /// </summary>
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Toggles on every press: starting from false, the first click makes Enabled true and
            // the second makes it false again.
            bEnabled = !bEnabled;

            //刷新控件
            this.InvalidateRegion(this);

            // Click is raised after the state flip, so handlers see the new Enabled value.
            if (this.Click != null)
            {
                Click(this, e);
            }
        }
        #endregion

        public override void Dispose()
        {
            // Dropping the subscriber list releases references to the handlers before the base
            // disposal runs.
            if (Click != null)
                Click = null;

            base.Dispose();

        }
    }
}
