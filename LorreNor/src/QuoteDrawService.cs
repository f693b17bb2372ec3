using System.Drawing;
using System.Drawing.Drawing2D;

namespace LorreNor
{
    /// <summary>
    /// 行情绘制公用的画刷、画笔和文字格式（按当前配色方案创建一次）
    /// </summary>
    public static class QuoteDrawService
    {
        public static readonly SolidBrush BruDealDetailTextColor = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BruMultiTrendBgColor = new SolidBrush(Color.FromArgb(24, 24, 24));
        public static readonly SolidBrush BrushBBSButtonCaption = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushBBSButtonCaptionMouseOn = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushBBSTitle = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly SolidBrush BrushBarArrowDownColor = new SolidBrush(Color.FromArgb(0, 230, 0));
        public static readonly SolidBrush BrushBarArrowUpColor = new SolidBrush(Color.FromArgb(255, 50, 50));
        public static readonly SolidBrush BrushBarBackGroundColor = new SolidBrush(ColorThemeManager.CurrentColorTheme.BarBackGroundColor);
        public static readonly SolidBrush BrushButtonBackground = new SolidBrush(Color.FromArgb(0, 0, 0));
        public static readonly SolidBrush BrushButtonSelectedBackground = new SolidBrush(Color.FromArgb(0, 0, 0));
        public static readonly SolidBrush BrushButtonTriangleNormalColor = new SolidBrush(ColorThemeManager.CurrentColorTheme.ButtonTriangleNormalColor);
        public static readonly SolidBrush BrushButtonTriangleSelectedColor = new SolidBrush(Color.FromArgb(255, 255, 255));
        public static readonly SolidBrush BrushColorAmount = new SolidBrush(Color.FromArgb(0, 255, 255));
        public static readonly SolidBrush BrushColorArrow = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorArrow);
        public static readonly SolidBrush BrushColorBackGround = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorBackGround);
        public static readonly SolidBrush BrushColorBigBuyOrder = new SolidBrush(Color.FromArgb(255, 0, 255));
        public static readonly SolidBrush BrushColorBlue = new SolidBrush(Color.FromArgb(80, 160, 255));
        public static readonly SolidBrush BrushColorBlueName = new SolidBrush(Color.FromArgb(80, 160, 255));
        public static readonly SolidBrush BrushColorCode = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorCode);
        public static readonly SolidBrush BrushColorCode_Name = new SolidBrush(Color.FromArgb(255, 255, 0));
        public static readonly SolidBrush BrushColorDDXDown = new SolidBrush(Color.FromArgb(0, 230, 0));
        public static readonly SolidBrush BrushColorDown = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorDown);
        public static readonly SolidBrush BrushColorDownKline = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorDownKline);
        public static readonly SolidBrush BrushColorEqual = new SolidBrush(Color.FromArgb(220, 220, 220));
        public static readonly SolidBrush BrushColorF10NormalText = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushColorF10SelectedBack = new SolidBrush(Color.FromArgb(40, 40, 40));
        public static readonly SolidBrush BrushColorF10SelectedText = new SolidBrush(Color.FromArgb(255, 255, 255));
        public static readonly SolidBrush BrushColorGray = new SolidBrush(Color.FromArgb(128, 128, 128));
        public static readonly SolidBrush BrushColorGridCloumnOrderFlag = new SolidBrush(Color.FromArgb(255, 200, 0));
        public static readonly SolidBrush BrushColorHTabFontNormal = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorHTabFontNormal);
        public static readonly SolidBrush BrushColorHTabFontSelect = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorHTabFontSelect);
        public static readonly SolidBrush BrushColorIndustryTitle = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly SolidBrush BrushColorInfopanelInnerTitleBkg = new SolidBrush(Color.FromArgb(40, 40, 40));
        public static readonly SolidBrush BrushColorInfopanelNormalWhite = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly SolidBrush BrushColorKlineTrendCor = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushColorKlineTrendVolume = new SolidBrush(Color.FromArgb(255, 255, 0));
        public static readonly SolidBrush BrushColorLabelBG = new SolidBrush(Color.FromArgb(40, 40, 40));
        public static readonly SolidBrush BrushColorLiangbi = new SolidBrush(Color.FromArgb(255, 255, 0));
        public static readonly SolidBrush BrushColorMaimaiTitle = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly SolidBrush BrushColorName = new SolidBrush(Color.FromArgb(255, 255, 0));
        public static readonly SolidBrush BrushColorNewsSelected = new SolidBrush(Color.FromArgb(255, 255, 255));
        public static readonly SolidBrush BrushColorNewsTextWhite = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly SolidBrush BrushColorNewsType = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushColorNewsViewed = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushColorNormal = new SolidBrush(Color.FromArgb(220, 220, 220));
        public static readonly SolidBrush BrushColorOrderQueue5KAbove = new SolidBrush(Color.FromArgb(255, 0, 255));
        public static readonly SolidBrush BrushColorOrderQueueCancel = new SolidBrush(Color.FromArgb(128, 128, 128));
        public static readonly SolidBrush BrushColorOrderQueueKAbove = new SolidBrush(Color.FromArgb(255, 255, 0));
        public static readonly SolidBrush BrushColorOrderQueueNew = new SolidBrush(Color.FromArgb(0, 255, 255));
        public static readonly SolidBrush BrushColorOrderQueuePartDealFill = new SolidBrush(Color.FromArgb(90, 60, 20));
        public static readonly SolidBrush BrushColorPieBuyL = new SolidBrush(Color.FromArgb(204, 40, 40));
        public static readonly SolidBrush BrushColorPieBuyM = new SolidBrush(Color.FromArgb(153, 30, 30));
        public static readonly SolidBrush BrushColorPieBuyS = new SolidBrush(Color.FromArgb(102, 20, 20));
        public static readonly SolidBrush BrushColorPieBuyXL = new SolidBrush(Color.FromArgb(255, 50, 50));
        public static readonly SolidBrush BrushColorPieSellL = new SolidBrush(Color.FromArgb(0, 160, 0));
        public static readonly SolidBrush BrushColorPieSellM = new SolidBrush(Color.FromArgb(0, 120, 0));
        public static readonly SolidBrush BrushColorPieSellS = new SolidBrush(Color.FromArgb(0, 80, 0));
        public static readonly SolidBrush BrushColorPieSellXL = new SolidBrush(Color.FromArgb(0, 200, 0));
        public static readonly SolidBrush BrushColorPurple = new SolidBrush(Color.FromArgb(200, 80, 255));
        public static readonly SolidBrush BrushColorQuoteBorder = new SolidBrush(Color.FromArgb(90, 90, 90));
        public static readonly SolidBrush BrushColorRedName = new SolidBrush(Color.FromArgb(255, 50, 50));
        public static readonly SolidBrush BrushColorSame = new SolidBrush(Color.FromArgb(220, 220, 220));
        public static readonly SolidBrush BrushColorSkyBlue = new SolidBrush(Color.FromArgb(135, 206, 250));
        public static readonly SolidBrush BrushColorSplitArrowActive = new SolidBrush(ColorThemeManager.CurrentColorTheme.SplitColorHighActive);
        public static readonly SolidBrush BrushColorTitleBackground = new SolidBrush(Color.FromArgb(0, 0, 0));
        public static readonly SolidBrush BrushColorTitleContext = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly SolidBrush BrushColorTopBannerMenuNormal = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushColorTopBannerMenuOn = new SolidBrush(Color.FromArgb(255, 200, 0));
        public static readonly SolidBrush BrushColorUp = new SolidBrush(ColorThemeManager.CurrentColorTheme.ColorUp);
        public static readonly SolidBrush BrushColorVolumn = new SolidBrush(Color.FromArgb(255, 255, 0));
        public static readonly SolidBrush BrushCommonTextColor = new SolidBrush(ColorThemeManager.CurrentColorTheme.CommonTextColor);
        public static readonly SolidBrush BrushDarkBlueBackground = new SolidBrush(Color.FromArgb(10, 20, 60));
        public static readonly SolidBrush BrushDeepAnalysisQ1 = new SolidBrush(Color.FromArgb(255, 50, 50));
        public static readonly SolidBrush BrushDeepAnalysisQ2 = new SolidBrush(Color.FromArgb(255, 150, 50));
        public static readonly SolidBrush BrushDeepAnalysisQ3 = new SolidBrush(Color.FromArgb(0, 200, 0));
        public static readonly SolidBrush BrushDeepAnalysisQ4 = new SolidBrush(Color.FromArgb(0, 120, 255));
        public static readonly SolidBrush BrushHideButtonBackGroundColor = new SolidBrush(Color.FromArgb(0, 0, 0));
        public static readonly SolidBrush BrushKlineButtonTextNormalColor = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushKlineButtonTextSelectColor = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushLightBlueBackground = new SolidBrush(Color.FromArgb(40, 60, 100));
        public static readonly SolidBrush BrushNavigationBackground = new SolidBrush(Color.FromArgb(0, 0, 0));
        public static readonly SolidBrush BrushNewsTitleTextColor = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly SolidBrush BrushSelectedTextColor = new SolidBrush(Color.FromArgb(255, 255, 255));
        public static readonly SolidBrush BrushSelectedTextShadowColor = new SolidBrush(Color.FromArgb(255, 255, 255));
        public static readonly SolidBrush BrushSplitArrowNormal = new SolidBrush(Color.FromArgb(60, 60, 60));
        public static readonly SolidBrush BrushTrendMaimaiDown = new SolidBrush(Color.FromArgb(0, 230, 0));
        public static readonly SolidBrush BrushTrendMaimaiUp = new SolidBrush(Color.FromArgb(255, 50, 50));
        public static readonly SolidBrush BrushVTabTextNormalColor = new SolidBrush(Color.FromArgb(200, 200, 200));
        public static readonly SolidBrush BrushZHTitleColor = new SolidBrush(Color.FromArgb(230, 230, 230));
        public static readonly Pen PenBBSButtonBorderColor = new Pen(Color.FromArgb(90, 90, 90));
        public static readonly Pen PenBBSButtonBorderHighlightColor = new Pen(Color.FromArgb(193, 83, 31));
        public static readonly Pen PenBBSButtonMouseOnBorderHighlightColor = new Pen(Color.FromArgb(193, 83, 31));
        public static readonly Pen PenBBSSplitLineColor = new Pen(Color.FromArgb(60, 60, 60));
        public static readonly Pen PenBackground = new Pen(ColorThemeManager.CurrentColorTheme.ColorBackGround);
        public static readonly Pen PenBarArrowDownColor = new Pen(Color.FromArgb(0, 230, 0));
        public static readonly Pen PenBarArrowUpColor = new Pen(Color.FromArgb(255, 50, 50));
        public static readonly Pen PenBarBorderColor = new Pen(Color.FromArgb(90, 90, 90));
        public static readonly Pen PenBarThreeLineShadowColor = new Pen(Color.FromArgb(20, 20, 20));
        public static readonly Pen PenBoard = new Pen(ColorThemeManager.CurrentColorTheme.ColorBoard);
        public static readonly Pen PenButtonSplitColor1 = new Pen(Color.FromArgb(60, 60, 60));
        public static readonly Pen PenButtonSplitColor2 = new Pen(Color.FromArgb(60, 60, 60));
        public static readonly Pen PenColorCode = new Pen(ColorThemeManager.CurrentColorTheme.ColorCode);
        public static readonly Pen PenColorF10Border = new Pen(Color.FromArgb(90, 90, 90));
        public static readonly Pen PenColorInfopanelHighLight = new Pen(Color.FromArgb(193, 83, 31));
        public static readonly Pen PenColorInfopanelInnerTitleBkg = new Pen(Color.FromArgb(40, 40, 40));
        public static readonly Pen PenColorOrderQueuePartDealBorder = new Pen(Color.FromArgb(255, 128, 0));
        public static readonly Pen PenColorOrderQueueSpliter = new Pen(Color.FromArgb(60, 60, 60));
        public static readonly Pen PenColumnSplitColor = new Pen(ColorThemeManager.CurrentColorTheme.ColumnSplitColor);
        public static readonly Pen PenCommonButtonDownLineColor = new Pen(Color.FromArgb(0, 230, 0));
        public static readonly Pen PenCommonButtonUpHighLightColor = new Pen(Color.FromArgb(255, 50, 50));
        public static readonly Pen PenCross = new Pen(Color.FromArgb(200, 200, 200));
        public static readonly Pen PenCurrentDataRowLine = new Pen(Color.FromArgb(255, 255, 255));
        public static readonly Pen PenDealDetailFrameColor = new Pen(Color.FromArgb(128, 0, 0));
        public static readonly Pen PenDownKLine = new Pen(ColorThemeManager.CurrentColorTheme.ColorDownKline);
        public static readonly Pen PenFrameDash = new Pen(ColorThemeManager.CurrentColorTheme.ColorBoard) { DashStyle = DashStyle.Dash };
        public static readonly Pen PenFrameDashRed = new Pen(Color.FromArgb(255, 50, 50)) { DashStyle = DashStyle.Dash };
        public static readonly Pen PenHideButtonHighLightColor1 = new Pen(Color.FromArgb(193, 83, 31));
        public static readonly Pen PenHideButtonHighLightColor2 = new Pen(Color.FromArgb(193, 83, 31));
        public static readonly Pen PenHideButtonHighLightColor3 = new Pen(Color.FromArgb(193, 83, 31));
        public static readonly Pen PenKlineDrawBox = new Pen(Color.FromArgb(200, 200, 200));
        public static readonly Pen PenLiangbi = new Pen(Color.FromArgb(255, 255, 0));
        public static readonly Pen PenMmdSpliterColor = new Pen(Color.FromArgb(60, 60, 60));
        public static readonly Pen PenMultiSelectedBorderColor = new Pen(Color.FromArgb(255, 255, 255));
        public static readonly Pen PenNewsTitleBackUpLightColor = new Pen(Color.FromArgb(255, 50, 50));
        public static readonly Pen PenNewsTitleSplitColor = new Pen(Color.FromArgb(60, 60, 60));
        public static readonly Pen PenNormalTabButtonBounderColor = new Pen(ColorThemeManager.CurrentColorTheme.NormalTabButtonBounderColor);
        public static readonly Pen PenQuoteBorderColor = new Pen(Color.FromArgb(90, 90, 90));
        public static readonly Pen PenQuoteBorderDashColor = new Pen(Color.FromArgb(90, 90, 90)) { DashStyle = DashStyle.Dash };
        public static readonly Pen PenQuoteInnerSpliterColor = new Pen(ColorThemeManager.CurrentColorTheme.ColorQuoteInnerSpliter);
        public static readonly Pen PenSame = new Pen(Color.FromArgb(220, 220, 220));
        public static readonly Pen PenSelectedButtonDownLineColor = new Pen(Color.FromArgb(0, 230, 0));
        public static readonly Pen PenSelectedButtonSideColor = new Pen(Color.FromArgb(255, 255, 255));
        public static readonly Pen PenSelectedButtonUpHighLightColor = new Pen(Color.FromArgb(255, 50, 50));
        public static readonly Pen PenSelectedOrangeColor = new Pen(Color.FromArgb(255, 255, 255));
        public static readonly Pen PenThickTrendFrame = new Pen(ColorThemeManager.CurrentColorTheme.ColorBoard, 2f);
        public static readonly Pen PenTrendFrame = new Pen(ColorThemeManager.CurrentColorTheme.ColorBoard);
        public static readonly Pen PenTrendFrameDash = new Pen(ColorThemeManager.CurrentColorTheme.ColorBoard) { DashStyle = DashStyle.Dash };
        public static readonly Pen PenUp = new Pen(ColorThemeManager.CurrentColorTheme.ColorUp);
        public static readonly Pen PenVolume = new Pen(Color.FromArgb(255, 255, 0));
        public static readonly Pen PenVolumeDash = new Pen(Color.FromArgb(255, 255, 0)) { DashStyle = DashStyle.Dash };
        public static readonly StringFormat StringFormat_VBottom_HLeft = new StringFormat { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Near, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VBottom_HCenter = new StringFormat { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VBottom_HRight = new StringFormat { LineAlignment = StringAlignment.Far, Alignment = StringAlignment.Far, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VCenter_HLeft = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Near, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VCenter_HCenter = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VCenter_HRight = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = StringAlignment.Far, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VTop_HLeft = new StringFormat { LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Near, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VTop_HCenter = new StringFormat { LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap };
        public static readonly StringFormat StringFormat_VTop_HRight = new StringFormat { LineAlignment = StringAlignment.Near, Alignment = StringAlignment.Far, FormatFlags = StringFormatFlags.NoWrap };

        /// <summary>
        /// 短线精灵各类型的文字画刷：看涨的红色，看跌的绿色
        /// </summary>
        public static SolidBrush GetShortLineBrush(ShortLineType type)
        {
            switch (type)
            {
                case ShortLineType.SurgedLimit:
                case ShortLineType.OpenDeclineLimit:
                case ShortLineType.BiggerBidOrder:
                case ShortLineType.InstitutionBidOrder:
                case ShortLineType.RocketLaunch:
                case ShortLineType.StrongRebound:
                case ShortLineType.CancelBigAskOrder:
                case ShortLineType.InstitutionBidTrans:
                case ShortLineType.MultiSameBidOrders:
                    return BrushColorUp;
                case ShortLineType.None:
                    return BrushColorNormal;
                default:
                    return BrushColorDown;
            }
        }
    }
}
