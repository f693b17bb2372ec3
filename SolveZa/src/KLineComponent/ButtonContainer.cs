using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.KLineComponent
{
    /// <summary>
    /// 图表标题栏上的一排按钮：左边的按钮从左往右排，右边的按钮从右往左排；
    /// 负责按钮的位置、绘制、鼠标经过和点击的分发
    /// </summary>
    public class ButtonContainer : SolveZa.Base.QuoteControlBase
    {
        private List<TitleButton> _leftButtonList = new List<TitleButton>();
        private List<TitleButton> _rightButtonList = new List<TitleButton>();
        private Point _mousePoint = new Point(-1, -1);

        /// <summary>按钮高度</summary>
        public int ButtonContainerHeight { get; set; }

        /// <summary>左边的按钮（从左往右）</summary>
        public List<TitleButton> LeftButtonList
        {
            get { return _leftButtonList; }
        }

        /// <summary>右边的按钮（从右往左）</summary>
        public List<TitleButton> RightButtonList
        {
            get { return _rightButtonList; }
        }

        /// <summary>鼠标是否停在某个按钮上（宿主据此换手形光标）</summary>
        public bool CursorFlag { get; set; }

        private static Font ButtonFont
        {
            get { return QuoteFontManager.CurrentQuoteFont.FontArial9; }
        }

        private static int TextWidth(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }
            return TextRenderer.MeasureText(text, ButtonFont).Width;
        }

        private static int PartWidth(string name, Image image, int fixedWidth)
        {
            if (fixedWidth > 0)
            {
                return fixedWidth;
            }
            if (image != null)
            {
                return image.Width;
            }
            return TextWidth(name);
        }

        /// <summary>
        /// 按当前区域重新计算每个按钮（前缀、主体、后缀）的位置
        /// </summary>
        public void SetButRectangle()
        {
            int height = ButtonContainerHeight > 0 ? Math.Min(ButtonContainerHeight, ClientRectangle.Height) : ClientRectangle.Height;
            int y = ClientRectangle.Y + (ClientRectangle.Height - height) / 2;
            int x = ClientRectangle.X;
            foreach (TitleButton button in _leftButtonList)
            {
                x = PlaceButton(button, x, y, height);
            }
            int right = ClientRectangle.Right;
            foreach (TitleButton button in _rightButtonList)
            {
                int width = ButtonWidth(button);
                PlaceButton(button, right - width, y, height);
                right -= width;
            }
        }

        private static int ButtonWidth(TitleButton button)
        {
            int width = MainWidth(button);
            if (button.HasPreButton)
            {
                width += PartWidth(button.PreButtonName, button.PreButtonImage, button.PreButtonWidth);
            }
            if (button.HasSufButton)
            {
                width += PartWidth(button.SufButtonName, button.SufButtonImage, button.SubButtonWidth);
            }
            return width;
        }

        private static int MainWidth(TitleButton button)
        {
            // 没有后缀时 SubButtonWidth 是整个按钮的最小宽度（如关闭按钮“X”）
            int width = PartWidth(button.ButtonName, button.ButtonImage, 0);
            if (!button.HasSufButton && button.SubButtonWidth > width)
            {
                width = button.SubButtonWidth;
            }
            return width;
        }

        private static int PlaceButton(TitleButton button, int x, int y, int height)
        {
            if (button.HasPreButton)
            {
                int preWidth = PartWidth(button.PreButtonName, button.PreButtonImage, button.PreButtonWidth);
                button.PrePositionRect = new Rectangle(x, y, preWidth, height);
                x += preWidth;
            }
            int width = MainWidth(button);
            button.PositionRect = new Rectangle(x, y, width, height);
            x += width;
            if (button.HasSufButton)
            {
                int sufWidth = PartWidth(button.SufButtonName, button.SufButtonImage, button.SubButtonWidth);
                button.SufPositionRect = new Rectangle(x, y, sufWidth, height);
                x += sufWidth;
            }
            return x;
        }

        /// <summary>
        /// 画一组按钮：鼠标停在上面的部分用选中图片或选中画刷
        /// </summary>
        public void DrawButtonContainer(Graphics graphics, List<TitleButton> buttonList)
        {
            if (graphics == null || buttonList == null)
            {
                return;
            }
            foreach (TitleButton button in buttonList)
            {
                if (button.HasPreButton)
                {
                    DrawPart(graphics, button, button.PrePositionRect, button.PreButtonName, button.PreButtonImage, button.PreButtonSelectedImage);
                }
                DrawPart(graphics, button, button.PositionRect, button.ButtonName, button.ButtonImage, button.ButtonSelectedImage);
                if (button.HasSufButton)
                {
                    DrawPart(graphics, button, button.SufPositionRect, button.SufButtonName, button.SufButtonImage, button.SufButtonSelectedImage);
                }
            }
        }

        private void DrawPart(Graphics graphics, TitleButton button, Rectangle rect, string name, Image image, Image selectedImage)
        {
            if (rect.Width <= 0 || rect.Height <= 0)
            {
                return;
            }
            bool over = rect.Contains(_mousePoint);
            if (button.ButBGBru != null && over)
            {
                graphics.FillRectangle(button.ButBGBru, rect);
            }
            else if (button.ButBgBruNormal != null)
            {
                graphics.FillRectangle(button.ButBgBruNormal, rect);
            }
            if (button.PenButFrame != null)
            {
                graphics.DrawRectangle(button.PenButFrame, rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            }
            Image shown = over && selectedImage != null ? selectedImage : image;
            if (shown != null)
            {
                graphics.DrawImage(shown, rect.X + (rect.Width - shown.Width) / 2, rect.Y + (rect.Height - shown.Height) / 2, shown.Width, shown.Height);
                return;
            }
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            Brush brush = over && button.ButEffectiveBru != null ? button.ButEffectiveBru : (button.ButBru ?? button.ButIneffectiveBru);
            if (brush == null)
            {
                brush = Brushes.White;
            }
            graphics.DrawString(name, ButtonFont, brush, rect, button.ButtonFormat ?? StringFormat.GenericDefault);
        }

        private IEnumerable<TitleButton> AllButtons()
        {
            foreach (TitleButton button in _leftButtonList)
            {
                yield return button;
            }
            foreach (TitleButton button in _rightButtonList)
            {
                yield return button;
            }
        }

        /// <summary>
        /// 鼠标移动：记下位置，把各部分的“有效”标志设为鼠标是否在其上，CursorFlag 表示停在按钮上
        /// </summary>
        public void ButOnMouseMove(object sender, MouseEventArgs e)
        {
            _mousePoint = e.Location;
            bool onButton = false;
            foreach (TitleButton button in AllButtons())
            {
                button.PreEffective = button.HasPreButton && button.PrePositionRect.Contains(e.Location);
                button.SufEffective = button.HasSufButton && button.SufPositionRect.Contains(e.Location);
                button.ButEffective = button.PositionRect.Contains(e.Location);
                if (button.PreEffective || button.SufEffective || button.ButEffective)
                {
                    onButton = true;
                }
            }
            CursorFlag = onButton;
        }

        /// <summary>
        /// 鼠标点击：点中的按钮分发给它自己的点击事件
        /// </summary>
        public void ButOnMouseClick(object sender, MouseEventArgs e)
        {
            ButOnMouseMove(sender, e);
            foreach (TitleButton button in new List<TitleButton>(AllButtons()))
            {
                if (button.PreEffective || button.SufEffective || button.ButEffective)
                {
                    button.OnClick(sender, e);
                    return;
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            foreach (TitleButton button in AllButtons())
            {
                button.Dispose();
            }
            _leftButtonList.Clear();
            _rightButtonList.Clear();
        }
    }
}
