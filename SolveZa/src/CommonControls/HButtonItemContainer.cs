namespace SolveZa.CommonControls
{
    using System.Drawing;

    using LorreNor;

    /// <summary>
    /// 普通按钮(非页签)：点击时由所在的页签容器发出ButtonClick；不可用时按钮变暗，点击无效
    /// </summary>
    public class HButtonItemContainer : HButtonItemContainerBase
    {
        private bool _enable = true;

        /// <summary>
        /// 是否可用
        /// </summary>
        public bool Enable
        {
            get { return this._enable; }
            set { this._enable = value; }
        }

        public override void DrawBackground(Graphics graphics)
        {
            base.DrawBackground(graphics);
            if (!this._enable)
            {
                using (SolidBrush shade = new SolidBrush(Color.FromArgb(128, ColorThemeManager.CurrentColorTheme.ColorBackGround)))
                {
                    graphics.FillRectangle(shade, ClientRectangle);
                }
            }
        }

        /// <summary>可用的按钮在鼠标下显示手形：页签容器只在非默认光标时处理点击</summary>
        public override void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (this.ParentControl != null)
            {
                this.ParentControl.Cursor = this._enable ? System.Windows.Forms.Cursors.Hand : System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
