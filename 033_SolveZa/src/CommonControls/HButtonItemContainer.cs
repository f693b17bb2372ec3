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
    }
}
