using System.Drawing;

namespace LorreNor
{
    /// <summary>
    /// 行情界面的配色方案（深色）
    /// </summary>
    public class ColorTheme
    {
        public Color ColorBackGround = Color.FromArgb(0, 0, 0);
        public Color CommonTextColor = Color.FromArgb(200, 200, 200);
        public Color CommonButtonEndColor = Color.FromArgb(30, 30, 30);
        public Color CommonButtonBeginColor = Color.FromArgb(60, 60, 60);
        public Color BarThreeLineEndColor = Color.FromArgb(40, 40, 40);
        public Color BarThreeLineBeginColor = Color.FromArgb(70, 70, 70);
        public Color ColorUp = Color.FromArgb(255, 50, 50);
        public Color ColorQuoteInnerSpliter = Color.FromArgb(60, 60, 60);
        public Color ColorDown = Color.FromArgb(0, 230, 0);
        public Color SelectedButtonEndColor = Color.FromArgb(80, 20, 10);
        public Color SelectedButtonBeginColor = Color.FromArgb(120, 40, 20);
        public Color NewsTitleBackEndColor = Color.FromArgb(25, 25, 25);
        public Color NewsTitleBackBeginColor = Color.FromArgb(50, 50, 50);
        public Color NormalTabButtonWhiteTextColor = Color.FromArgb(230, 230, 230);
        public Color ColorBoard = Color.FromArgb(128, 0, 0);
        public Color SplitColorLowNormal = Color.FromArgb(30, 30, 30);
        public Color SplitColorLowActive = Color.FromArgb(60, 30, 10);
        public Color SplitColorHighNormal = Color.FromArgb(70, 70, 70);
        public Color SplitColorHighActive = Color.FromArgb(193, 83, 31);
        public Color SelectedBackColor = Color.FromArgb(40, 40, 90);
        public Color ColumnSplitColor = Color.FromArgb(50, 50, 50);
        public Color ColorBar = Color.FromArgb(35, 35, 35);
        public Color NormalTabButtonGrayBackColor = Color.FromArgb(45, 45, 45);
        public Color NormalTabButtonBlueTextColor = Color.FromArgb(80, 160, 255);
        public Color BarMouseOnEndColor = Color.FromArgb(50, 50, 50);
        public Color BarMouseOnBeginColor = Color.FromArgb(80, 80, 80);
        public Color BarHighLightMouseOnEndColor = Color.FromArgb(150, 60, 20);
        public Color BarHighLightMouseOnBeginColor = Color.FromArgb(210, 100, 40);
        public Color BarHighLightEndColor = Color.FromArgb(130, 50, 15);
        public Color BarHighLightBeginColor = Color.FromArgb(193, 83, 31);
        public Color BarEndColor = Color.FromArgb(30, 30, 30);
        public Color BarBeginColor = Color.FromArgb(55, 55, 55);
        public Color BBSButtonMouseOnBackgroundEndColor = Color.FromArgb(50, 50, 50);
        public Color BBSButtonMouseOnBackgroundBeginColor = Color.FromArgb(80, 80, 80);
        public Color BBSButtonBackgroundEndColor = Color.FromArgb(30, 30, 30);
        public Color BBSButtonBackgroundBeginColor = Color.FromArgb(55, 55, 55);
        public Color NormalTabButtonBounderColor = Color.FromArgb(70, 70, 70);
        public Color NormalTabButtonBlackBackColor = Color.FromArgb(20, 20, 20);
        public Color KlineButtonSpecialTextColor = Color.FromArgb(255, 200, 0);
        public Color ColorHTabItemSelectBk = Color.FromArgb(193, 83, 31);
        public Color ColorHTabItemNormalBk = Color.FromArgb(35, 35, 35);
        public Color ColorHTabFontSelect = Color.FromArgb(255, 255, 255);
        public Color ColorHTabFontNormal = Color.FromArgb(180, 180, 180);
        public Color ColorDownKline = Color.FromArgb(84, 255, 255);
        public Color ColorCode = Color.FromArgb(255, 255, 0);
        public Color ColorArrow = Color.FromArgb(200, 200, 200);
        public Color ButtonTriangleNormalColor = Color.FromArgb(160, 160, 160);
        public Color BarBackGroundColor = Color.FromArgb(25, 25, 25);
    }

    /// <summary>
    /// 行情界面配色管理：当前使用的配色方案
    /// </summary>
    public static class ColorThemeManager
    {
        private static ColorTheme _currentColorTheme = new ColorTheme();

        public static ColorTheme CurrentColorTheme
        {
            get { return _currentColorTheme; }
            set { _currentColorTheme = value ?? new ColorTheme(); }
        }
    }
}
