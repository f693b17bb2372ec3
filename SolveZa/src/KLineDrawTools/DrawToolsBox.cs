/*
 * Shows a vertical palette of chart drawing tools in five titled sections, each a grid of icons
 * four to a row, and reports the picked tool through PicButtonClick. The constructor loads three
 * icon lists per section (normal, hover, selected) from DataCenterCore, maps every icon to its
 * ToolType, and lays out one rectangle per section. Painting draws the ShowImage lists into an
 * off-screen buffer that OnSizeChanged allocates. A 100 ms timer, started on mouse enter or move,
 * polls the cursor to swap in hover icons and show tooltips, while mouse-down swaps in the
 * selected icon and raises the event; both paths share the hover and selection indexes and restore
 * slots from the untouched NormalImage lists.
 */
using CyriTo;
using LorreNor;
using DalsaVexDataCore;
using EmQTCP;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// Hit-testing and drawing share one geometry: a cell's column is the x offset from its section
    /// rectangle divided by picwidth, its row is the y offset divided by picheight, and its flat
    /// slot index row * columnNum + column indexes every image list of that section.
    /// </summary>
    public class DrawToolsBox : UserControl
    {

        /// <summary>
        /// Designer container; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Raised only from OnMouseDown when a cell other than the current selection is clicked,
        /// with that cell's ToolType; clicking the already selected cell raises nothing.
        /// </summary>
        public event PicButtonClickHandler PicButtonClick;
        /// <summary>
        /// One bounding rectangle per section, index 0 to 4, filled by InitRec; painting places
        /// icons from its top-left corner and the mouse handlers use Contains on it to find the
        /// section under the cursor.
        /// </summary>
        private Rectangle[] PartImageRec = new Rectangle[5];
        /// <summary>
        /// Source of every icon; the image instances it returns are also the keys of ImageToolType,
        /// so lookups succeed only while it hands back the same instances each time.
        /// </summary>
        private DataCenterCore Dc;
        /// <summary>
        /// Per-section icons as currently drawn. Each list starts as a copy of the normal list, and
        /// hover or selection replaces single slots with the matching PassImage or SelectedImage
        /// entry; because it is a separate list, restoring a slot from NormalImage always has the
        /// original icon to copy from.
        /// </summary>
        private Dictionary<int, List<Image>> ShowImage;
        /// <summary>
        /// Maps normal, hover and selected icons alike to their tool, so the tool can be found from
        /// whatever ShowImage holds at a slot.
        /// </summary>
        private Dictionary<Image, ToolType> ImageToolType;

        /// <summary>
        /// Keyed by section 0 to 4; the three state dictionaries list tools in the same order, so
        /// slot n means the same tool in each of them and in ShowImage.
        /// </summary>
        private Dictionary<int, List<Image>> NormalImage;
        private Dictionary<int, List<Image>> PassImage;
        private Dictionary<int, List<Image>> SelectedImage;

        /// <summary>
        /// Cell pitch: icon size plus one pixel, measured from the segment icon and applied to
        /// every cell in all sections.
        /// </summary>
        private int picwidth;
        private int picheight;
        /// <summary>
        /// Icons per row in every section; InitRec, OnPaint and both hit tests depend on it.
        /// </summary>
        private int columnNum = 4;
        /// <summary>
        /// Hovered cell as (section, slot), or -2 when no cell shows its hover icon; the checks
        /// only test for &gt;= 0. The pair stays set while the hovered cell is the selected one.
        /// </summary>
        private int moveRecIndex = -2;
        private int moveRowIndex = -2;
        /// <summary>
        /// Selected cell as (section, slot), or -1 when nothing is selected. The second index is
        /// the flat slot number within the section, not a row.
        /// </summary>
        private int selectedRecIndex = -1;
        private int selectedRowIndex = -1;
        /// <summary>
        /// Section headings, indexed like the sections and drawn in the band above each grid.
        /// </summary>
        private string[] titletext = new string[] { "趋势", "时间", "空间", "时空", "工具" };

        /// <summary>
        /// Polls the cursor every 100 ms instead of doing hover work inside OnMouseMove; runs from
        /// mouse enter or move until mouse leave or an exception in the tick.
        /// </summary>
        private Timer _timerMouseMove;

        /// <summary>
        /// Drawing surface of _bufferedGraphics; null until the first OnSizeChanged with a positive
        /// size, and set back to null whenever the buffer is freed.
        /// </summary>
        private Graphics _graphics = null;

        private BufferedGraphicsContext _contextGraphics = null;
        private BufferedGraphics _bufferedGraphics = null;
        private Image _img = null;

        /// <summary>
        /// Shared tooltip that shows the hovered tool's name and is hidden when the cursor leaves a
        /// cell or the control.
        /// </summary>
        private ToolTip tooltip = new ToolTip();

        /// <summary>
        /// The dictionaries must exist before InitBasicImage fills them, and InitRec must run last
        /// because it reads picwidth, picheight and the section counts that InitBasicImage sets.
        /// The timer is only configured here; it first starts on a mouse enter or move.
        /// </summary>
        public DrawToolsBox()
        {
            BackColor = Color.FromArgb(214, 214, 214);

            Dc = DataCenterCore.CreateInstance();

            ShowImage = new Dictionary<int, List<Image>>();

            NormalImage = new Dictionary<int, List<Image>>();
            PassImage = new Dictionary<int, List<Image>>();
            SelectedImage = new Dictionary<int, List<Image>>();

            ImageToolType = new Dictionary<Image, ToolType>();

            _timerMouseMove = new Timer();
            _timerMouseMove.Interval = 100;
            _timerMouseMove.Tick += TimerMouseMoveTick;

            InitializeComponent();
            InitBasicImage();
            InitImageToolType();
            InitRec();
        }

        /// <summary>
        /// The _graphics null check also covers _bufferedGraphics, since OnSizeChanged creates the
        /// two together and this method and OnSizeChanged clear them together.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            if (_graphics != null)
            {
                _graphics.Dispose();
                _bufferedGraphics.Dispose();
                _graphics = null;
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        }
        #endregion

        /// <summary>
        /// Builds the normal, hover and selected lists of each section in matching tool order and
        /// stores a copy of the normal list as the starting ShowImage. Sections hold 10, 6, 6, 10
        /// and 7 icons. Dictionary.Add would throw on a second run with the same section keys, so
        /// this runs once, from the constructor.
        /// </summary>
        private void InitBasicImage()
        {
            List<Image> normalimage = new List<Image>();
            List<Image> passimage = new List<Image>();
            List<Image> selectedimage = new List<Image>();

            // Only the first icon is measured; the added pixel leaves a one-pixel strip after each
            // icon before the next cell begins.
            picwidth = Dc.SegmentNormal.Width + 1;//第0组
            picheight = Dc.SegmentNormal.Height + 1;

            normalimage.Add(Dc.SegmentNormal);
            normalimage.Add(Dc.TrendLineNormal);
            normalimage.Add(Dc.HorizontalLineNormal);
            normalimage.Add(Dc.ParallelSegmentNormal);
            normalimage.Add(Dc.ParallelNormal);
            normalimage.Add(Dc.FivePointLineNormal);
            normalimage.Add(Dc.ThreePointLineNormal);
            normalimage.Add(Dc.EightPointLineNormal);
            normalimage.Add(Dc.MountainLineNormal);
            normalimage.Add(Dc.WLineNormal);

            passimage.Add(Dc.SegmentPass);
            passimage.Add(Dc.TrendLinePass);
            passimage.Add(Dc.HorizontalLinePass);
            passimage.Add(Dc.ParallelSegmentPass);
            passimage.Add(Dc.ParallelPass);
            passimage.Add(Dc.FivePointLinePass);
            passimage.Add(Dc.ThreePointLinePass);
            passimage.Add(Dc.EightPointLinePass);
            passimage.Add(Dc.MountainLinePass);
            passimage.Add(Dc.WLinePass);

            selectedimage.Add(Dc.SegmentSelected);
            selectedimage.Add(Dc.TrendLineSelected);
            selectedimage.Add(Dc.HorizontalSelected);
            selectedimage.Add(Dc.ParallelSegmentSelected);
            selectedimage.Add(Dc.ParallelSelected);
            selectedimage.Add(Dc.FivePointLineSelected);
            selectedimage.Add(Dc.ThreePointLineSelected);
            selectedimage.Add(Dc.EightPointLineSelected);
            selectedimage.Add(Dc.MountainLineSelected);
            selectedimage.Add(Dc.WLineSelected);

            // Section 0 has 10 entries, so InitRec gives it three rows, the last holding two
            // icons.
            NormalImage.Add(0, normalimage);
            PassImage.Add(0, passimage);
            SelectedImage.Add(0, selectedimage);

            List<Image> showimage = new List<Image>(normalimage);
            ShowImage.Add(0, showimage);

            normalimage = new List<Image>();
            passimage = new List<Image>();
            selectedimage = new List<Image>();

            // Section 1 holds 6 icons, two rows with two in the second.
            normalimage.Add(Dc.FibonacciPeriodNormal);//1
            normalimage.Add(Dc.PeriodLineNormal);
            normalimage.Add(Dc.SymmetricalLineNormal);
            normalimage.Add(Dc.SymmetricalAngleNormal);
            normalimage.Add(Dc.TimeRulerNormal);
            normalimage.Add(Dc.FreeKarlFischerLineNormal);

            passimage.Add(Dc.FibonacciPeriodPass);
            passimage.Add(Dc.PeriodLinePass);
            passimage.Add(Dc.SymmetricalLinePass);
            passimage.Add(Dc.SymmetricalAnglePass);
            passimage.Add(Dc.TimeRulerPass);
            passimage.Add(Dc.FreeKarlFischerLinePass);

            selectedimage.Add(Dc.FibonacciPeriodSelected);
            selectedimage.Add(Dc.PeriodLineSlected);
            selectedimage.Add(Dc.SymmetricalLineSelected);
            selectedimage.Add(Dc.SymmetricalAngleSelected);
            selectedimage.Add(Dc.TimeRulerSelected);
            selectedimage.Add(Dc.FreeKarlFischerLineSelected);

            NormalImage.Add(1, normalimage);
            PassImage.Add(1, passimage);
            SelectedImage.Add(1, selectedimage);

            showimage = new List<Image>(normalimage);
            ShowImage.Add(1, showimage);

            normalimage = new List<Image>();
            passimage = new List<Image>();
            selectedimage = new List<Image>();

            normalimage.Add(Dc.GoldenSectionNormal);//2
            normalimage.Add(Dc.PercentageLineNormal);
            normalimage.Add(Dc.HorizonSpaceNormal);
            normalimage.Add(Dc.RangeRulerNormal);
            normalimage.Add(Dc.WaveRulerNormal);
            normalimage.Add(Dc.TwistRulerNormal);

            passimage.Add(Dc.GoldenSectionPass);
            passimage.Add(Dc.PercentageLinePass);
            passimage.Add(Dc.HorizonSpacePass);
            passimage.Add(Dc.RangeRulerPass);
            passimage.Add(Dc.WaveRulerPass);
            passimage.Add(Dc.TwistRulerPass);

            selectedimage.Add(Dc.GoldenSectionSelected);
            selectedimage.Add(Dc.PercentageLineSelected);
            selectedimage.Add(Dc.HorizonSpaceSelected);
            selectedimage.Add(Dc.RangeRulerSelected);
            selectedimage.Add(Dc.WaveRulerSelected);
            selectedimage.Add(Dc.TwistRulerSelected);

            NormalImage.Add(2, normalimage);
            PassImage.Add(2, passimage);
            SelectedImage.Add(2, selectedimage);

            showimage = new List<Image>(normalimage);
            ShowImage.Add(2, showimage);

            normalimage = new List<Image>();//3
            passimage = new List<Image>();
            selectedimage = new List<Image>();

            normalimage.Add(Dc.ResistanceSpeedCurveNormal);
            normalimage.Add(Dc.GannAngleNormal);
            normalimage.Add(Dc.LinearHuiGuiXianNoraml);
            normalimage.Add(Dc.LinearHuiGuiDaiNormal);
            normalimage.Add(Dc.RectangleNormal);
            normalimage.Add(Dc.BoxLineNormal);
            normalimage.Add(Dc.RhomboidNormal);
            normalimage.Add(Dc.TriangleNormal);
            normalimage.Add(Dc.ArcNormal);
            normalimage.Add(Dc.RegressionChannelNormal);

            passimage.Add(Dc.ResistanceSpeedCurvePass);
            passimage.Add(Dc.GannAnglePass);
            passimage.Add(Dc.LinearHuiGuiXianPass);
            passimage.Add(Dc.LinearHuiGuiDaiPass);
            passimage.Add(Dc.RectanglePass);
            passimage.Add(Dc.BoxLinePass);
            passimage.Add(Dc.RhomboidPass);
            passimage.Add(Dc.TrianglePass);
            passimage.Add(Dc.ArcPass);
            passimage.Add(Dc.RegressionChannelPass);

            selectedimage.Add(Dc.ResistanceSpeedCurveSelected);
            selectedimage.Add(Dc.GannAngleSelected);
            selectedimage.Add(Dc.LinearHuiGuiXianSelected);
            selectedimage.Add(Dc.LinearHuiGuiDaiSelected);
            selectedimage.Add(Dc.RectangleSelected);
            selectedimage.Add(Dc.BoxLineSelected);
            selectedimage.Add(Dc.RhomboidSelected);
            selectedimage.Add(Dc.TriangleSelected);
            selectedimage.Add(Dc.ArcSelected);
            selectedimage.Add(Dc.RegressionChannelSelected);

            NormalImage.Add(3, normalimage);
            PassImage.Add(3, passimage);
            SelectedImage.Add(3, selectedimage);

            showimage = new List<Image>(normalimage);
            ShowImage.Add(3, showimage);

            // Section 4 holds 7 icons, so its second row has three.
            normalimage = new List<Image>();
            passimage = new List<Image>();
            selectedimage = new List<Image>();

            normalimage.Add(Dc.MouseNormal);//4
            normalimage.Add(Dc.UpArrpwNormal);
            normalimage.Add(Dc.DownArrowNormal);
            normalimage.Add(Dc.TextNormal);
            normalimage.Add(Dc.MeasureNormal);
            normalimage.Add(Dc.DeleteNormal);
            normalimage.Add(Dc.DeleteAllNormal);

            passimage.Add(Dc.MousePass);
            passimage.Add(Dc.UpArrpwPass);
            passimage.Add(Dc.DownArrowPass);
            passimage.Add(Dc.TextPass);
            passimage.Add(Dc.MeasurePass);
            passimage.Add(Dc.DeletePass);
            passimage.Add(Dc.DeleteAllPass);

            selectedimage.Add(Dc.MouseSelected);
            selectedimage.Add(Dc.UpArrpwSelected);
            selectedimage.Add(Dc.DownArrowSelected);
            selectedimage.Add(Dc.TextSelected);
            selectedimage.Add(Dc.MeasureSelected);
            selectedimage.Add(Dc.DeleteSelected);
            selectedimage.Add(Dc.DeleteAllSelected);

            NormalImage.Add(4, normalimage);
            PassImage.Add(4, passimage);
            SelectedImage.Add(4, selectedimage);

            showimage = new List<Image>(normalimage);
            ShowImage.Add(4, showimage);
        }
        /// <summary>
        /// Registers all three state icons of every tool under the same ToolType. Dictionary.Add
        /// throws ArgumentException on a repeated key, so two Dc properties returning one shared
        /// image instance would make the constructor fail.
        /// </summary>
        private void InitImageToolType()
        {
            #region image

            ImageToolType.Add(Dc.SegmentNormal, ToolType.Line);
            ImageToolType.Add(Dc.SegmentPass, ToolType.Line);
            ImageToolType.Add(Dc.SegmentSelected, ToolType.Line);

            ImageToolType.Add(Dc.TrendLineNormal, ToolType.TrendLine);
            ImageToolType.Add(Dc.TrendLinePass, ToolType.TrendLine);
            ImageToolType.Add(Dc.TrendLineSelected, ToolType.TrendLine);

            ImageToolType.Add(Dc.HorizontalLineNormal, ToolType.HorizontalLine);
            ImageToolType.Add(Dc.HorizontalLinePass, ToolType.HorizontalLine);
            ImageToolType.Add(Dc.HorizontalSelected, ToolType.HorizontalLine);

            ImageToolType.Add(Dc.ParallelNormal, ToolType.ParallelLine);
            ImageToolType.Add(Dc.ParallelPass, ToolType.ParallelLine);
            ImageToolType.Add(Dc.ParallelSelected, ToolType.ParallelLine);

            ImageToolType.Add(Dc.ParallelSegmentNormal, ToolType.ParallelSegment);
            ImageToolType.Add(Dc.ParallelSegmentPass, ToolType.ParallelSegment);
            ImageToolType.Add(Dc.ParallelSegmentSelected, ToolType.ParallelSegment);

            ImageToolType.Add(Dc.ThreePointLineNormal, ToolType.ThreePointLine);
            ImageToolType.Add(Dc.ThreePointLinePass, ToolType.ThreePointLine);
            ImageToolType.Add(Dc.ThreePointLineSelected, ToolType.ThreePointLine);

            ImageToolType.Add(Dc.FivePointLineNormal, ToolType.FivePointLine);
            ImageToolType.Add(Dc.FivePointLinePass, ToolType.FivePointLine);
            ImageToolType.Add(Dc.FivePointLineSelected, ToolType.FivePointLine);

            ImageToolType.Add(Dc.EightPointLineNormal, ToolType.EightPointLine);
            ImageToolType.Add(Dc.EightPointLinePass, ToolType.EightPointLine);
            ImageToolType.Add(Dc.EightPointLineSelected, ToolType.EightPointLine);

            ImageToolType.Add(Dc.MountainLineNormal, ToolType.MountainLine);
            ImageToolType.Add(Dc.MountainLinePass, ToolType.MountainLine);
            ImageToolType.Add(Dc.MountainLineSelected, ToolType.MountainLine);

            ImageToolType.Add(Dc.WLineNormal, ToolType.WLine);
            ImageToolType.Add(Dc.WLinePass, ToolType.WLine);
            ImageToolType.Add(Dc.WLineSelected, ToolType.WLine);

            ImageToolType.Add(Dc.DeleteAllNormal, ToolType.DeleteAll);
            ImageToolType.Add(Dc.DeleteAllPass, ToolType.DeleteAll);
            ImageToolType.Add(Dc.DeleteAllSelected, ToolType.DeleteAll);

            ImageToolType.Add(Dc.DeleteNormal, ToolType.DeleteSingle);
            ImageToolType.Add(Dc.DeletePass, ToolType.DeleteSingle);
            ImageToolType.Add(Dc.DeleteSelected, ToolType.DeleteSingle);

            ImageToolType.Add(Dc.DownArrowNormal, ToolType.ArrowDown);
            ImageToolType.Add(Dc.DownArrowPass, ToolType.ArrowDown);
            ImageToolType.Add(Dc.DownArrowSelected, ToolType.ArrowDown);

            ImageToolType.Add(Dc.MeasureNormal, ToolType.MeasuringDistance);
            ImageToolType.Add(Dc.MeasurePass, ToolType.MeasuringDistance);
            ImageToolType.Add(Dc.MeasureSelected, ToolType.MeasuringDistance);

            ImageToolType.Add(Dc.MouseNormal, ToolType.Pointer);
            ImageToolType.Add(Dc.MousePass, ToolType.Pointer);
            ImageToolType.Add(Dc.MouseSelected, ToolType.Pointer);

            ImageToolType.Add(Dc.TextNormal, ToolType.Text);
            ImageToolType.Add(Dc.TextPass, ToolType.Text);
            ImageToolType.Add(Dc.TextSelected, ToolType.Text);

            ImageToolType.Add(Dc.UpArrpwNormal, ToolType.ArrowUp);
            ImageToolType.Add(Dc.UpArrpwPass, ToolType.ArrowUp);
            ImageToolType.Add(Dc.UpArrpwSelected, ToolType.ArrowUp);

            ImageToolType.Add(Dc.GoldenSectionNormal, ToolType.GoldenSection);
            ImageToolType.Add(Dc.GoldenSectionPass, ToolType.GoldenSection);
            ImageToolType.Add(Dc.GoldenSectionSelected, ToolType.GoldenSection);

            ImageToolType.Add(Dc.HorizonSpaceNormal, ToolType.HorizonSpaceLine);
            ImageToolType.Add(Dc.HorizonSpacePass, ToolType.HorizonSpaceLine);
            ImageToolType.Add(Dc.HorizonSpaceSelected, ToolType.HorizonSpaceLine);

            ImageToolType.Add(Dc.PercentageLineNormal, ToolType.PercentageLine);
            ImageToolType.Add(Dc.PercentageLinePass, ToolType.PercentageLine);
            ImageToolType.Add(Dc.PercentageLineSelected, ToolType.PercentageLine);

            ImageToolType.Add(Dc.RangeRulerNormal, ToolType.RangeRuler);
            ImageToolType.Add(Dc.RangeRulerPass, ToolType.RangeRuler);
            ImageToolType.Add(Dc.RangeRulerSelected, ToolType.RangeRuler);

            ImageToolType.Add(Dc.TwistRulerNormal, ToolType.TwistRuler);
            ImageToolType.Add(Dc.TwistRulerPass, ToolType.TwistRuler);
            ImageToolType.Add(Dc.TwistRulerSelected, ToolType.TwistRuler);

            ImageToolType.Add(Dc.WaveRulerNormal, ToolType.WaveRuler);
            ImageToolType.Add(Dc.WaveRulerPass, ToolType.WaveRuler);
            ImageToolType.Add(Dc.WaveRulerSelected, ToolType.WaveRuler);

            ImageToolType.Add(Dc.FibonacciPeriodNormal, ToolType.FibonacciPeriod);
            ImageToolType.Add(Dc.FibonacciPeriodPass, ToolType.FibonacciPeriod);
            ImageToolType.Add(Dc.FibonacciPeriodSelected, ToolType.FibonacciPeriod);

            ImageToolType.Add(Dc.FreeKarlFischerLineNormal, ToolType.FreeKarlFischerLine);
            ImageToolType.Add(Dc.FreeKarlFischerLinePass, ToolType.FreeKarlFischerLine);
            ImageToolType.Add(Dc.FreeKarlFischerLineSelected, ToolType.FreeKarlFischerLine);

            ImageToolType.Add(Dc.PeriodLineNormal, ToolType.PeriodLine);
            ImageToolType.Add(Dc.PeriodLinePass, ToolType.PeriodLine);
            ImageToolType.Add(Dc.PeriodLineSlected, ToolType.PeriodLine);

            ImageToolType.Add(Dc.SymmetricalAngleNormal, ToolType.SymmetricalAngleLine);
            ImageToolType.Add(Dc.SymmetricalAnglePass, ToolType.SymmetricalAngleLine);
            ImageToolType.Add(Dc.SymmetricalAngleSelected, ToolType.SymmetricalAngleLine);

            ImageToolType.Add(Dc.SymmetricalLineNormal, ToolType.SymmetricalLine);
            ImageToolType.Add(Dc.SymmetricalLinePass, ToolType.SymmetricalLine);
            ImageToolType.Add(Dc.SymmetricalLineSelected, ToolType.SymmetricalLine);

            ImageToolType.Add(Dc.TimeRulerNormal, ToolType.TimeRuler);
            ImageToolType.Add(Dc.TimeRulerPass, ToolType.TimeRuler);
            ImageToolType.Add(Dc.TimeRulerSelected, ToolType.TimeRuler);

            ImageToolType.Add(Dc.ArcNormal, ToolType.Arc);
            ImageToolType.Add(Dc.ArcPass, ToolType.Arc);
            ImageToolType.Add(Dc.ArcSelected, ToolType.Arc);

            ImageToolType.Add(Dc.BoxLineNormal, ToolType.BoxLine);
            ImageToolType.Add(Dc.BoxLinePass, ToolType.BoxLine);
            ImageToolType.Add(Dc.BoxLineSelected, ToolType.BoxLine);

            ImageToolType.Add(Dc.GannAngleNormal, ToolType.GannAngleLine);
            ImageToolType.Add(Dc.GannAnglePass, ToolType.GannAngleLine);
            ImageToolType.Add(Dc.GannAngleSelected, ToolType.GannAngleLine);

            ImageToolType.Add(Dc.LinearHuiGuiDaiNormal, ToolType.LinearHuiGuiDai);
            ImageToolType.Add(Dc.LinearHuiGuiDaiPass, ToolType.LinearHuiGuiDai);
            ImageToolType.Add(Dc.LinearHuiGuiDaiSelected, ToolType.LinearHuiGuiDai);

            ImageToolType.Add(Dc.LinearHuiGuiXianNoraml, ToolType.LinearHuiGuiXian);
            ImageToolType.Add(Dc.LinearHuiGuiXianPass, ToolType.LinearHuiGuiXian);
            ImageToolType.Add(Dc.LinearHuiGuiXianSelected, ToolType.LinearHuiGuiXian);

            ImageToolType.Add(Dc.RectangleNormal, ToolType.Rectangle);
            ImageToolType.Add(Dc.RectanglePass, ToolType.Rectangle);
            ImageToolType.Add(Dc.RectangleSelected, ToolType.Rectangle);

            ImageToolType.Add(Dc.RegressionChannelNormal, ToolType.RegressionChannel);
            ImageToolType.Add(Dc.RegressionChannelPass, ToolType.RegressionChannel);
            ImageToolType.Add(Dc.RegressionChannelSelected, ToolType.RegressionChannel);

            ImageToolType.Add(Dc.ResistanceSpeedCurveNormal, ToolType.ResistanceSpeedCurve);
            ImageToolType.Add(Dc.ResistanceSpeedCurvePass, ToolType.ResistanceSpeedCurve);
            ImageToolType.Add(Dc.ResistanceSpeedCurveSelected, ToolType.ResistanceSpeedCurve);

            ImageToolType.Add(Dc.RhomboidNormal, ToolType.Rhomboid);
            ImageToolType.Add(Dc.RhomboidPass, ToolType.Rhomboid);
            ImageToolType.Add(Dc.RhomboidSelected, ToolType.Rhomboid);

            ImageToolType.Add(Dc.TriangleNormal, ToolType.Triangle);
            ImageToolType.Add(Dc.TrianglePass, ToolType.Triangle);
            ImageToolType.Add(Dc.TriangleSelected, ToolType.Triangle);
            #endregion
        }
        /// <summary>
        /// Stacks the section rectangles top to bottom at x = 9, starting at y = 18, each as wide
        /// as four cells and as tall as its rows, with 24 pixels between sections for the separator
        /// and title.
        /// </summary>
        private void InitRec()
        {
            int left = 9;
            int top = 18;

            for (int i = 0; i < 5; i++)
            {
                // Rounds the icon count up to whole rows: for 10 icons, 10 / 4.0 = 2.5 differs
                // from 10 / 4 = 2, giving 3 rows; for 8 icons both give 2, giving 2 rows.
                int row = ShowImage[i].Count * 1.0 / columnNum == ShowImage[i].Count / columnNum ? ShowImage[i].Count / columnNum : ShowImage[i].Count / columnNum + 1;//全部有几行
                PartImageRec[i] = new Rectangle(left, top, columnNum * picwidth, picheight * row);
                // Example: section 0 has 10 icons, so its height is 3 * picheight and section 1
                // starts at y = 18 + 3 * picheight + 24.
                top += PartImageRec[i].Height + 24;
            }
        }

        /// <summary>
        /// Clears the selection from outside: the selected slot gets its normal icon back and both
        /// selection indexes become -1. Hover state is left as it is.
        /// </summary>
        public void SetAllPicsToNormal()
        {
            // With no selection the index is -1, which cannot index the dictionaries, so the
            // restore is skipped.
            if (selectedRecIndex >= 0)
            {
                ShowImage[selectedRecIndex][selectedRowIndex] = NormalImage[selectedRecIndex][selectedRowIndex];
            }

            selectedRecIndex = -1;
            selectedRowIndex = -1;
            Invalidate();
        }

        /// <summary>
        /// Returns the tooltip label for a tool; any type not listed in the switch gives an empty
        /// string.
        /// </summary>
        private string GetNameFromToolType(ToolType tooltype)//通过tooltype拿到name
        {
            switch (tooltype)
            {
                case ToolType.Pointer:
                    return "鼠标";
                //trend
                case ToolType.Line:
                    return "线段";
                case ToolType.TrendLine:
                    return "趋势线";
                case ToolType.HorizontalLine:
                    return "水平线";
                case ToolType.ParallelSegment:
                    return "平行线段";
                case ToolType.ParallelLine:
                    return "平行趋势线";
                case ToolType.ThreePointLine:
                    return "三浪线";
                case ToolType.FivePointLine:
                    return "五浪线";
                case ToolType.EightPointLine:
                    return "八浪线";
                case ToolType.MountainLine:
                    return "头肩线";
                case ToolType.WLine:
                    return "M头W底";
                //time
                case ToolType.FibonacciPeriod:
                    return "斐波那契周期线";
                case ToolType.PeriodLine:
                    return "周期线";
                case ToolType.SymmetricalLine:
                    return "对称线";
                case ToolType.SymmetricalAngleLine:
                    return "对称角度线";
                case ToolType.TimeRuler:
                    return "时间尺";
                case ToolType.FreeKarlFischerLine:
                    return "自由费氏线";
                //space
                case ToolType.GoldenSection:
                    return "黄金分割线";
                case ToolType.PercentageLine:
                    return "百分比线";
                case ToolType.HorizonSpaceLine:
                    return "水平空间线";
                case ToolType.RangeRuler:
                    return "幅度尺";
                case ToolType.WaveRuler:
                    return "波浪尺";
                case ToolType.TwistRuler:
                    return "转折尺";
                //time and space
                case ToolType.ResistanceSpeedCurve:
                    return "阻力速度线";
                case ToolType.GannAngleLine:
                    return "江恩角度线";
                case ToolType.LinearHuiGuiXian:
                    return "线性回归线";
                case ToolType.LinearHuiGuiDai:
                    return "线性回归带";
                case ToolType.Rectangle:
                    return "矩形";
                case ToolType.BoxLine:
                    return "箱型线";
                case ToolType.Rhomboid:
                    return "平行四边形";
                case ToolType.Triangle:
                    return "三角形";
                case ToolType.Arc:
                    return "圆弧";
                case ToolType.RegressionChannel:
                    return "回归通道";
                //tool
                case ToolType.ArrowUp:
                    return "上箭头";
                case ToolType.ArrowDown:
                    return "下箭头";
                case ToolType.Text:
                    return "文字";
                case ToolType.MeasuringDistance:
                    return "测量距离";
                case ToolType.DeleteSingle:
                    return "删除";
                case ToolType.DeleteAll:
                    return "全部删除";
                case ToolType.Set:
                    return "设置";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Reallocates the off-screen buffer to the new client size, disposing the previous buffer
        /// and its Graphics first so only one buffer is held.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // A zero-size client area gets no new buffer; the previous one, if any, stays in
            // place.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }

            if (_graphics != null)
            {
                _graphics.Dispose();
                _bufferedGraphics.Dispose();
                _graphics = null;
            }
            _contextGraphics = BufferedGraphicsManager.Current;
            // The buffer targets a Graphics of this control covering ClientRectangle, so Render in
            // OnPaint copies the finished frame onto the control in one step.
            _bufferedGraphics = _contextGraphics.Allocate(CreateGraphics(), ClientRectangle);
            _graphics = _bufferedGraphics.Graphics;
            // The clip is one pixel wider and taller than the client area.
            _graphics.SetClip(new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));
            _graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

        }
        /// <summary>
        /// Draws through _graphics without a null check, so it depends on OnSizeChanged having
        /// allocated the buffer. Per section it draws a two-tone separator, the title, then the
        /// ShowImage icons row by row, and finally copies the whole frame to the screen with
        /// Render.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            _graphics.FillRectangle(new SolidBrush(Color.FromArgb(214, 214, 214)), ClientRectangle);

            for (int i = 0; i < 5; i++)
            {
                Pen dpen = new Pen(Color.FromArgb(158, 158, 158));
                _graphics.DrawLine(dpen, new Point(1, PartImageRec[i].Y - 22), new Point(Width - 1, PartImageRec[i].Y - 22));
                dpen.Dispose();
                dpen = new Pen(Color.FromArgb(239, 239, 239));
                _graphics.DrawLine(dpen, new Point(1, PartImageRec[i].Y - 21), new Point(Width - 1, PartImageRec[i].Y - 21));
                dpen.Dispose();
                // Title band 18 pixels high starting 16 pixels above the grid, inside the 24-pixel
                // gap InitRec leaves between sections.
                Rectangle rec = new Rectangle(PartImageRec[i].X, PartImageRec[i].Y - 16, PartImageRec[i].Width, 18);
                _graphics.DrawString(titletext[i], QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorBackGround, rec, QuoteDrawService.StringFormat_VCenter_HCenter);
                int x, y;

                // Icons start at the section's top-left and advance by picwidth; after every
                // fourth icon x returns to the left edge and y moves down by picheight, the same
                // layout the hit tests invert.
                x = PartImageRec[i].X;
                y = PartImageRec[i].Y;

                for (int j = 0; j < ShowImage[i].Count; j++)
                {
                    // The j != 0 test keeps the first icon in row 0 instead of starting with a
                    // line break.
                    if ((j % columnNum) == 0 && j != 0)//换行
                    {
                        x = PartImageRec[i].X;
                        y += picheight;
                    }
                    _graphics.DrawImage(ShowImage[i][j], new Point(x, y));
                    x += picwidth;
                }
            }
            // Without this call the frame stays in the off-screen buffer and nothing reaches the
            // screen.
            _bufferedGraphics.Render();
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself; the default erase would
        /// paint the control directly, outside the buffer.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Handles at most one section per click, since every exit path breaks out of the loop, and
        /// base.OnMouseDown runs in all cases. Example with picwidth 25: a click 60 pixels right of
        /// the section edge gives column 2, and in row 1 the index 1 * 4 + 2 = 6.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            for (int i = 0; i < 5; i++)
            {
                if (PartImageRec[i].Contains(e.Location))//单击在第i个区域内
                {
                    int colum, row, index;
                    // Contains guarantees non-negative offsets and a column below columnNum,
                    // because the rectangle is exactly columnNum cells wide.
                    colum = (e.Location.X - PartImageRec[i].X) / picwidth;//在第i个区域内，第几行，第几列
                    row = (e.Location.Y - PartImageRec[i].Y) / picheight;
                    index = row * columnNum + colum;

                    // Only the last row can be partly filled; in a 10-icon section, slots 10 and
                    // 11 of row 2 are empty.
                    if (index >= ShowImage[i].Count)//没有该元素
                    {
                        break;
                    }

                    // Clicking the current selection again neither repaints nor raises
                    // PicButtonClick.
                    if (selectedRecIndex == i && selectedRowIndex == index)//单击在之前选中的位置上
                    {
                        break;
                    }

                    //非line的区域
                    if (((e.Location.X - PartImageRec[i].X) * 1.0) / picwidth == (e.Location.X - PartImageRec[i].X) / picwidth)
                    {
                        // Reached when the x offset is an exact multiple of picwidth, because only
                        // then does the floating division equal the integer one; with picwidth 25,
                        // an offset of 50 gives 2.0 == 2 and the click is dropped, while 51 gives
                        // 2.04 and passes.
                        break;
                    }

                    // Same test on the y offset with picheight, so a click on the first pixel row
                    // of any cell is dropped.
                    if (((e.Location.Y - PartImageRec[i].Y) * 1.0) / picheight == (e.Location.Y - PartImageRec[i].Y) / picheight)
                    {
                        break;
                    }

                    // Returns the previous selection to its normal icon before the new one is
                    // marked, so at most one slot shows a selected icon.
                    if (selectedRecIndex >= 0)
                    {
                        ShowImage[selectedRecIndex][selectedRowIndex] = NormalImage[selectedRecIndex][selectedRowIndex];
                    }

                    ShowImage[i][index] = SelectedImage[i][index];

                    selectedRecIndex = i;
                    selectedRowIndex = index;

                    if (PicButtonClick != null)
                    {

                        // ShowImage now holds the selected icon, which InitImageToolType also
                        // mapped, so the lookup finds the tool.
                        ToolType name = ImageToolType[ShowImage[i][index]];//拿到tooltype 做事件
                        PicButtonClick(name);
                    }

                    Invalidate();
                    break;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Only makes sure the polling timer runs; the hover logic lives in TimerMouseMoveTick, and
        /// restarting here revives the timer after an exception in a tick stopped it.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!_timerMouseMove.Enabled)
            {
                _timerMouseMove.Start();
            }
        }

        /// <summary>
        /// Stops polling and undoes the hover icon unless it marks the selected cell, so leaving
        /// the control leaves no hover icon on an unselected slot.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            _timerMouseMove.Stop();

            if (moveRecIndex >= 0 && moveRowIndex >= 0)//还有没转成blue图片的？
            {
                // The selected cell keeps its selected icon; in that case the hover indexes also
                // stay set.
                if (moveRecIndex != selectedRecIndex || moveRowIndex != selectedRowIndex)
                {
                    ShowImage[moveRecIndex][moveRowIndex] = NormalImage[moveRecIndex][moveRowIndex];
                    moveRecIndex = -2;
                    moveRowIndex = -2;
                }
            }
            tooltip.Hide(this);
            Invalidate();
            base.OnMouseLeave(e);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            // Starts polling as soon as the cursor enters, before any move event.
            _timerMouseMove.Start();
        }

        /// <summary>
        /// 线上区域移动事件。
        /// </summary>
        private void TimerMouseMoveTick(object sender, EventArgs e)
        {
            // Any exception in the tick, for instance from the service lookup or Invoke, lands in
            // the catch and stops the timer until the next mouse enter or move starts it again.
            try
            {
                // Focus is taken on every tick unless the application reports IsShowSecuAsst as
                // true.
                IApp app = ServiceHelper.GetService<IApp>();
                if (!app.IsShowSecuAsst)
                {
                    this.Focus();
                }

                Point p;
                bool flag;
                int i, j, k;

                // Converts the screen cursor position to client coordinates by subtracting the
                // screen position of the control's top-left corner.
                p = new Point(Control.MousePosition.X - PointToScreen(new Point(0, 0)).X, Control.MousePosition.Y - PointToScreen(new Point(0, 0)).Y);//拿到mouse location

                // An unchanged position skips all work, including the repaint, so a still cursor
                // costs only this comparison per tick.
                if (pointBefore == p)
                {
                    return;
                }

                // Set when the cursor is inside one of the section rectangles; if it stays false
                // the cursor is over a title, separator or margin.
                flag = false;

                for (i = 0; i < 5; i++)
                {
                    if (PartImageRec[i].Contains(p))//这次的鼠标位置，第i个区域的image
                    {
                        j = (p.X - PartImageRec[i].X) / picwidth;
                        k = (p.Y - PartImageRec[i].Y) / picheight;
                        int n = k * columnNum + j;
                        // Clears the previous hover first; if the cursor is still over the same
                        // cell, the code below sets the hover icon again before the repaint, so
                        // the frame shows no change.
                        if (moveRecIndex >= 0 && moveRowIndex >= 0)//还有没转成blue图片的？
                        {
                            if (moveRecIndex != selectedRecIndex || moveRowIndex != selectedRowIndex)
                            {
                                ShowImage[moveRecIndex][moveRowIndex] = NormalImage[moveRecIndex][moveRowIndex];
                                moveRecIndex = -2;
                                moveRowIndex = -2;
                            }
                        }

                        //第k行，第j列的图片是有的
                        if (n < ShowImage[i].Count)
                        {
                            //非line的区域
                            if (((p.X - PartImageRec[i].X) * 1.0) / picwidth != (p.X - PartImageRec[i].X) / picwidth &&
                            ((p.Y - PartImageRec[i].Y) * 1.0) / picheight != (p.Y - PartImageRec[i].Y) / picheight)
                            {
                                // Both offsets must miss exact multiples of the cell pitch, the
                                // same pixel test OnMouseDown applies; on such a boundary pixel or
                                // over an empty slot the cursor and tooltip are reset instead.
                                this.Cursor = Cursors.Hand;

                                //设置文本部分
                                string s = GetNameFromToolType(ImageToolType[ShowImage[i][n]]);
                                // The tooltip sits half a cell right of and below the cursor, and
                                // its text comes from the tool mapped to the icon now in the slot.
                                tooltip.Show(s, this, new Point(p.X + picwidth / 2, p.Y + picheight / 2));

                                // The selected cell keeps its selected icon while hovered, yet it
                                // is still recorded as the hovered cell.
                                if (i != selectedRecIndex || n != selectedRowIndex)
                                {
                                    ShowImage[i][n] = PassImage[i][n];
                                }

                                moveRecIndex = i;
                                moveRowIndex = n;
                            }
                            else
                            {
                                this.Cursor = Cursors.Default;
                                tooltip.Hide(this);
                            }
                        }
                        else
                        {
                            this.Cursor = Cursors.Default;
                            tooltip.Hide(this);
                        }

                        flag = true;
                        break;
                    }
                }

                // The cursor is outside all grids, so any hover icon on an unselected slot goes
                // back to normal.
                if (flag == false)
                {
                    this.Cursor = Cursors.Default;
                    tooltip.Hide(this);
                    if (moveRecIndex >= 0 && moveRowIndex >= 0)
                    {
                        if (moveRecIndex != selectedRecIndex || moveRowIndex != selectedRowIndex)
                        {
                            ShowImage[moveRecIndex][moveRowIndex] = NormalImage[moveRecIndex][moveRowIndex];
                            moveRecIndex = -2;
                            moveRowIndex = -2;
                        }
                    }
                }
                // A Windows Forms timer ticks on the UI thread, so Invoke runs Invalidate right
                // away; the control repaints after every position change, not only when an icon
                // changed.
                invalitateHandle handle = Invalidate;
                this.Invoke(handle);
                // Stored only after a complete pass; after an exception the position is not
                // recorded, so a later tick redoes the work.
                pointBefore = p;
            }
            catch
            {
                _timerMouseMove.Stop();
            }
        }

        /// <summary>
        /// Last cursor position handled by the tick, in client coordinates; it starts at (-1, 0), a
        /// point just left of the client area.
        /// </summary>
        Point pointBefore = new Point(-1, 0);

        /// <summary>
        /// Signature of PicButtonClick; the argument is the tool of the clicked cell.
        /// </summary>
        public delegate void PicButtonClickHandler(ToolType tooltype);

        /// <summary>
        /// Parameterless delegate used to pass Invalidate to Control.Invoke.
        /// </summary>
        private delegate void invalitateHandle();
    }
}
