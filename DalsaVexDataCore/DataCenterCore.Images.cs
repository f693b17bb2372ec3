using System.Collections.Generic;
using System.Drawing;

namespace DalsaVexDataCore
{
    /// <summary>
    /// 行情界面用到的图标。程序的图标资源不在第一版代码里，这里给出同名的空白占位图（单色小方块），
    /// 画工具栏按钮按状态区分深浅：Normal 暗、Pass 中、Selected 亮。
    /// </summary>
    public partial class DataCenterCore
    {
        private static readonly Dictionary<string, Image> _images = new Dictionary<string, Image>();

        private static Image Placeholder(string name)
        {
            lock (_images)
            {
                Image image;
                if (!_images.TryGetValue(name, out image))
                {
                    int shade = name.EndsWith("Selected") || name.EndsWith("Slected") || name.EndsWith("MouseDown") ? 160 : name.EndsWith("Pass") || name.EndsWith("MouseOn") || name.EndsWith("On") ? 110 : 70;
                    Bitmap bmp = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        g.Clear(Color.FromArgb(shade, shade, shade));
                        g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
                    }
                    image = bmp;
                    _images[name] = image;
                }
                return image;
            }
        }

        public Image Up { get { return Placeholder("Up"); } }

        /// <summary>画线工具用的光标（画笔、橡皮；程序没有光标资源，用系统光标）</summary>
        public static System.Windows.Forms.Cursor CurPencil { get { return System.Windows.Forms.Cursors.Cross; } }
        public static System.Windows.Forms.Cursor CurRubber { get { return System.Windows.Forms.Cursors.No; } }

        public Image ArcNormal { get { return Placeholder("ArcNormal"); } }
        public Image ArcPass { get { return Placeholder("ArcPass"); } }
        public Image ArcSelected { get { return Placeholder("ArcSelected"); } }
        public Image BoxLineNormal { get { return Placeholder("BoxLineNormal"); } }
        public Image BoxLinePass { get { return Placeholder("BoxLinePass"); } }
        public Image BoxLineSelected { get { return Placeholder("BoxLineSelected"); } }
        public Image DeleteAllNormal { get { return Placeholder("DeleteAllNormal"); } }
        public Image DeleteAllPass { get { return Placeholder("DeleteAllPass"); } }
        public Image DeleteAllSelected { get { return Placeholder("DeleteAllSelected"); } }
        public Image DeleteNormal { get { return Placeholder("DeleteNormal"); } }
        public Image DeletePass { get { return Placeholder("DeletePass"); } }
        public Image DeleteSelected { get { return Placeholder("DeleteSelected"); } }
        public Image Down { get { return Placeholder("Down"); } }
        public Image DownArrowNormal { get { return Placeholder("DownArrowNormal"); } }
        public Image DownArrowPass { get { return Placeholder("DownArrowPass"); } }
        public Image DownArrowSelected { get { return Placeholder("DownArrowSelected"); } }
        public Image EightPointLineNormal { get { return Placeholder("EightPointLineNormal"); } }
        public Image EightPointLinePass { get { return Placeholder("EightPointLinePass"); } }
        public Image EightPointLineSelected { get { return Placeholder("EightPointLineSelected"); } }
        public Image FibonacciPeriodNormal { get { return Placeholder("FibonacciPeriodNormal"); } }
        public Image FibonacciPeriodPass { get { return Placeholder("FibonacciPeriodPass"); } }
        public Image FibonacciPeriodSelected { get { return Placeholder("FibonacciPeriodSelected"); } }
        public Image FivePointLineNormal { get { return Placeholder("FivePointLineNormal"); } }
        public Image FivePointLinePass { get { return Placeholder("FivePointLinePass"); } }
        public Image FivePointLineSelected { get { return Placeholder("FivePointLineSelected"); } }
        public Image FreeKarlFischerLineNormal { get { return Placeholder("FreeKarlFischerLineNormal"); } }
        public Image FreeKarlFischerLinePass { get { return Placeholder("FreeKarlFischerLinePass"); } }
        public Image FreeKarlFischerLineSelected { get { return Placeholder("FreeKarlFischerLineSelected"); } }
        public Image FuquanImage { get { return Placeholder("FuquanImage"); } }
        public Image GannAngleNormal { get { return Placeholder("GannAngleNormal"); } }
        public Image GannAnglePass { get { return Placeholder("GannAnglePass"); } }
        public Image GannAngleSelected { get { return Placeholder("GannAngleSelected"); } }
        public Image GoldenSectionNormal { get { return Placeholder("GoldenSectionNormal"); } }
        public Image GoldenSectionPass { get { return Placeholder("GoldenSectionPass"); } }
        public Image GoldenSectionSelected { get { return Placeholder("GoldenSectionSelected"); } }
        public Image HorizonSpaceNormal { get { return Placeholder("HorizonSpaceNormal"); } }
        public Image HorizonSpacePass { get { return Placeholder("HorizonSpacePass"); } }
        public Image HorizonSpaceSelected { get { return Placeholder("HorizonSpaceSelected"); } }
        public Image HorizontalLineNormal { get { return Placeholder("HorizontalLineNormal"); } }
        public Image HorizontalLinePass { get { return Placeholder("HorizontalLinePass"); } }
        public Image HorizontalSelected { get { return Placeholder("HorizontalSelected"); } }
        public Image ImgClose { get { return Placeholder("ImgClose"); } }
        public Image LinearHuiGuiDaiNormal { get { return Placeholder("LinearHuiGuiDaiNormal"); } }
        public Image LinearHuiGuiDaiPass { get { return Placeholder("LinearHuiGuiDaiPass"); } }
        public Image LinearHuiGuiDaiSelected { get { return Placeholder("LinearHuiGuiDaiSelected"); } }
        public Image LinearHuiGuiXianNoraml { get { return Placeholder("LinearHuiGuiXianNoraml"); } }
        public Image LinearHuiGuiXianPass { get { return Placeholder("LinearHuiGuiXianPass"); } }
        public Image LinearHuiGuiXianSelected { get { return Placeholder("LinearHuiGuiXianSelected"); } }
        public Image MeasureNormal { get { return Placeholder("MeasureNormal"); } }
        public Image MeasurePass { get { return Placeholder("MeasurePass"); } }
        public Image MeasureSelected { get { return Placeholder("MeasureSelected"); } }
        public Image MountainLineNormal { get { return Placeholder("MountainLineNormal"); } }
        public Image MountainLinePass { get { return Placeholder("MountainLinePass"); } }
        public Image MountainLineSelected { get { return Placeholder("MountainLineSelected"); } }
        public Image MouseNormal { get { return Placeholder("MouseNormal"); } }
        public Image MousePass { get { return Placeholder("MousePass"); } }
        public Image MouseSelected { get { return Placeholder("MouseSelected"); } }
        public Image MultiInfoImage { get { return Placeholder("MultiInfoImage"); } }
        public Image ParallelNormal { get { return Placeholder("ParallelNormal"); } }
        public Image ParallelPass { get { return Placeholder("ParallelPass"); } }
        public Image ParallelSegmentNormal { get { return Placeholder("ParallelSegmentNormal"); } }
        public Image ParallelSegmentPass { get { return Placeholder("ParallelSegmentPass"); } }
        public Image ParallelSegmentSelected { get { return Placeholder("ParallelSegmentSelected"); } }
        public Image ParallelSelected { get { return Placeholder("ParallelSelected"); } }
        public Image PercentageLineNormal { get { return Placeholder("PercentageLineNormal"); } }
        public Image PercentageLinePass { get { return Placeholder("PercentageLinePass"); } }
        public Image PercentageLineSelected { get { return Placeholder("PercentageLineSelected"); } }
        public Image PeriodLineNormal { get { return Placeholder("PeriodLineNormal"); } }
        public Image PeriodLinePass { get { return Placeholder("PeriodLinePass"); } }
        public Image PeriodLineSlected { get { return Placeholder("PeriodLineSlected"); } }
        public Image PriceDownImg { get { return Placeholder("PriceDownImg"); } }
        public Image PriceUpImg { get { return Placeholder("PriceUpImg"); } }
        public Image RangeRulerNormal { get { return Placeholder("RangeRulerNormal"); } }
        public Image RangeRulerPass { get { return Placeholder("RangeRulerPass"); } }
        public Image RangeRulerSelected { get { return Placeholder("RangeRulerSelected"); } }
        public Image RectangleNormal { get { return Placeholder("RectangleNormal"); } }
        public Image RectanglePass { get { return Placeholder("RectanglePass"); } }
        public Image RectangleSelected { get { return Placeholder("RectangleSelected"); } }
        public Image RegressionChannelNormal { get { return Placeholder("RegressionChannelNormal"); } }
        public Image RegressionChannelPass { get { return Placeholder("RegressionChannelPass"); } }
        public Image RegressionChannelSelected { get { return Placeholder("RegressionChannelSelected"); } }
        public Image RenameImage { get { return Placeholder("RenameImage"); } }
        public Image ResistanceSpeedCurveNormal { get { return Placeholder("ResistanceSpeedCurveNormal"); } }
        public Image ResistanceSpeedCurvePass { get { return Placeholder("ResistanceSpeedCurvePass"); } }
        public Image ResistanceSpeedCurveSelected { get { return Placeholder("ResistanceSpeedCurveSelected"); } }
        public Image RhomboidNormal { get { return Placeholder("RhomboidNormal"); } }
        public Image RhomboidPass { get { return Placeholder("RhomboidPass"); } }
        public Image RhomboidSelected { get { return Placeholder("RhomboidSelected"); } }
        public Image SegmentNormal { get { return Placeholder("SegmentNormal"); } }
        public Image SegmentPass { get { return Placeholder("SegmentPass"); } }
        public Image SegmentSelected { get { return Placeholder("SegmentSelected"); } }
        public Image SingleInfoImage { get { return Placeholder("SingleInfoImage"); } }
        public Image StockTag_Text_Image { get { return Placeholder("StockTag_Text_Image"); } }
        public Image CustTabCommomImage0 { get { return Placeholder("CustTabCommomImage0"); } }
        public Image CustTabCommomImage1 { get { return Placeholder("CustTabCommomImage1"); } }
        public Image CustTabCommomImage2 { get { return Placeholder("CustTabCommomImage2"); } }
        public Image CustTabCommomImage3 { get { return Placeholder("CustTabCommomImage3"); } }
        public Image CustTabSelectedImage0 { get { return Placeholder("CustTabSelectedImage0"); } }
        public Image CustTabSelectedImage1 { get { return Placeholder("CustTabSelectedImage1"); } }
        public Image CustTabSelectedImage2 { get { return Placeholder("CustTabSelectedImage2"); } }
        public Image CustTabSelectedImage3 { get { return Placeholder("CustTabSelectedImage3"); } }
        public Image StockDescription { get { return Placeholder("StockDescription"); } }
        public Image SymmetricalAngleNormal { get { return Placeholder("SymmetricalAngleNormal"); } }
        public Image SymmetricalAnglePass { get { return Placeholder("SymmetricalAnglePass"); } }
        public Image SymmetricalAngleSelected { get { return Placeholder("SymmetricalAngleSelected"); } }
        public Image SymmetricalLineNormal { get { return Placeholder("SymmetricalLineNormal"); } }
        public Image SymmetricalLinePass { get { return Placeholder("SymmetricalLinePass"); } }
        public Image SymmetricalLineSelected { get { return Placeholder("SymmetricalLineSelected"); } }
        public Image TextNormal { get { return Placeholder("TextNormal"); } }
        public Image TextPass { get { return Placeholder("TextPass"); } }
        public Image TextSelected { get { return Placeholder("TextSelected"); } }
        public Image ThreePointLineNormal { get { return Placeholder("ThreePointLineNormal"); } }
        public Image ThreePointLinePass { get { return Placeholder("ThreePointLinePass"); } }
        public Image ThreePointLineSelected { get { return Placeholder("ThreePointLineSelected"); } }
        public Image TimeRulerNormal { get { return Placeholder("TimeRulerNormal"); } }
        public Image TimeRulerPass { get { return Placeholder("TimeRulerPass"); } }
        public Image TimeRulerSelected { get { return Placeholder("TimeRulerSelected"); } }
        public Image TopBannerAddUserStock { get { return Placeholder("TopBannerAddUserStock"); } }
        public Image TopBannerAddUserStockMouseDown { get { return Placeholder("TopBannerAddUserStockMouseDown"); } }
        public Image TopBannerAddUserStockMouseOn { get { return Placeholder("TopBannerAddUserStockMouseOn"); } }
        public Image TopBannerLeftArrow { get { return Placeholder("TopBannerLeftArrow"); } }
        public Image TopBannerLeftArrowMouseDown { get { return Placeholder("TopBannerLeftArrowMouseDown"); } }
        public Image TopBannerLeftArrowMouseOn { get { return Placeholder("TopBannerLeftArrowMouseOn"); } }
        public Image TopBannerMenuExpand { get { return Placeholder("TopBannerMenuExpand"); } }
        public Image TopBannerMenuExpandOn { get { return Placeholder("TopBannerMenuExpandOn"); } }
        public Image TopBannerRemoveUserStock { get { return Placeholder("TopBannerRemoveUserStock"); } }
        public Image TopBannerRemoveUserStockMouseDown { get { return Placeholder("TopBannerRemoveUserStockMouseDown"); } }
        public Image TopBannerRemoveUserStockMouseOn { get { return Placeholder("TopBannerRemoveUserStockMouseOn"); } }
        public Image TopBannerRightArrow { get { return Placeholder("TopBannerRightArrow"); } }
        public Image TopBannerRightArrowMouseDown { get { return Placeholder("TopBannerRightArrowMouseDown"); } }
        public Image TopBannerRightArrowMouseOn { get { return Placeholder("TopBannerRightArrowMouseOn"); } }
        public Image TrendLineNormal { get { return Placeholder("TrendLineNormal"); } }
        public Image TrendLinePass { get { return Placeholder("TrendLinePass"); } }
        public Image TrendLineSelected { get { return Placeholder("TrendLineSelected"); } }
        public Image TriangleNormal { get { return Placeholder("TriangleNormal"); } }
        public Image TrianglePass { get { return Placeholder("TrianglePass"); } }
        public Image TriangleSelected { get { return Placeholder("TriangleSelected"); } }
        public Image TwistRulerNormal { get { return Placeholder("TwistRulerNormal"); } }
        public Image TwistRulerPass { get { return Placeholder("TwistRulerPass"); } }
        public Image TwistRulerSelected { get { return Placeholder("TwistRulerSelected"); } }
        public Image UpArrpwNormal { get { return Placeholder("UpArrpwNormal"); } }
        public Image UpArrpwPass { get { return Placeholder("UpArrpwPass"); } }
        public Image UpArrpwSelected { get { return Placeholder("UpArrpwSelected"); } }
        public Image WLineNormal { get { return Placeholder("WLineNormal"); } }
        public Image WLinePass { get { return Placeholder("WLinePass"); } }
        public Image WLineSelected { get { return Placeholder("WLineSelected"); } }
        public Image WaveRulerNormal { get { return Placeholder("WaveRulerNormal"); } }
        public Image WaveRulerPass { get { return Placeholder("WaveRulerPass"); } }
        public Image WaveRulerSelected { get { return Placeholder("WaveRulerSelected"); } }
    }
}
