/*
 * Keeps the drawing objects laid over a K-line chart and routes mouse, keyboard and paint events
 * to them. Each mouse handler first snaps the cursor to a bar with GetPointLocationByMouse, which
 * fills the shared PointInImage and PointIndexInKline that the handler then passes on. MouseDown
 * with a drawing tool creates an object through GetDrawObject and selects its second key point, so
 * later MouseMove calls stretch it until MouseUp. Objects are saved as date, time and price points
 * through DrawToolCfg, and on loading their pixel positions are recomputed by a binary search of
 * KLineList.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using SolveZa.KLineComponent;

namespace SolveZa.KLineDrawTools
{
    /// <summary>
    /// 绘图工具
    /// </summary>
    public class GraphicsList
    {
        #region Variabel

        /// <summary>
        /// Set on a left press and cleared on a left release; MouseMove drags an object only while
        /// this is true, except objects with FlagThirdPoint.
        /// </summary>
        public bool MouseButtonPressed;

        /// <summary>
        /// Bar index that matches PointInImage; both are written together by
        /// GetPointLocationByMouse and read right after that call.
        /// </summary>
        private int PointIndexInKline;
        #endregion Variabel

        #region Property

        private System.Collections.Generic.List<DrawObject> _drawList;
        public System.Collections.Generic.List<DrawObject> DrawList
        {
            get
            {
                return _drawList;
            }
            set
            {
                _drawList = value;
            }
        }

        /// <summary>
        /// K线的父对象
        /// </summary>
        private SolveZa.KLineComponent.KLineQuoteChartBase _parentControl;

        /// <summary>
        /// K线父对象
        /// </summary>
        public SolveZa.KLineComponent.KLineQuoteChartBase ParentControl
        {
            get
            {
                return _parentControl;
            }
            set
            {
                _parentControl = value;
            }
        }

        /// <summary>
        /// K线图的容器
        /// </summary>
        private SolveZa.KLineComponent.KLineContainer _parentContainer;

        /// <summary>
        /// K线图的容器
        /// </summary>
        public SolveZa.KLineComponent.KLineContainer ParentContainer
        {
            get
            {
                return _parentContainer;
            }
            set
            {
                _parentContainer = value;
            }
        }

        /// <summary>
        /// 当前活动的工具
        /// </summary>
        private ToolType _activeTool;

        /// <summary>
        /// 当前的活动的工具
        /// </summary>
        public ToolType ActiveTool
        {
            get
            {
                return _activeTool;
            }
            set
            {
                _activeTool = value;
            }
        }

        /// <summary>
        /// 当前选择的是第几个画图对象
        /// </summary>
        private int _selectDrawObjIndex;

        /// <summary>
        /// 当前选择的是第几个画图对象
        /// </summary>
        public int SelectDrawObjIndex
        {
            // A value of -1 means no object is selected; otherwise it is a position in DrawList
            // that RemoveAt uses, and the code sets it back to -1 after each removal.
            get
            {
                return _selectDrawObjIndex;
            }
            set
            {
                _selectDrawObjIndex = value;
            }
        }
        /// <summary>
        /// 画图的区域
        /// </summary>
        private System.Drawing.Rectangle _clientRectangle;

        /// <summary>
        /// 画图的区域
        /// </summary>
        public System.Drawing.Rectangle ClientRectangle
        {
            get
            {
                // Bounds both the vertical clamping of the cursor in GetPointLocationByMouse and
                // the clip region in Draw.
                return _clientRectangle;
            }
            set
            {
                _clientRectangle = value;
            }
        }

        /// <summary>
        /// 当前K线图正显示的数据，日K线或分钟K线的
        /// </summary>
        private System.Collections.Generic.List<LorreNor.OneKLineDataRec> _kLineList;

        /// <summary>
        /// 当前K线图正显示的数据，日K线或分钟K线的
        /// </summary>
        public System.Collections.Generic.List<LorreNor.OneKLineDataRec> KLineList
        {
            get
            {
                // GetPosiXAndIndexByDateTime binary-searches this list by date and then time, so
                // it relies on that ascending order.
                return _kLineList;
            }
            set
            {
                _kLineList = value;
            }
        }

        /// <summary>
        /// 绘图工具的周期
        /// </summary>
        private LorreNor.KLineCycle _drawToolCycle;

        /// <summary>
        /// 绘图工具的周期
        /// </summary>
        public LorreNor.KLineCycle DrawToolCycle
        {
            get
            {
                return _drawToolCycle;
            }
            set
            {
                _drawToolCycle = value;
            }
        }

        #endregion Property

        #region Field
        /// <summary>
        /// Snapped cursor position in pixels, overwritten on every GetPointLocationByMouse call.
        /// </summary>
        private Point PointInImage = Point.Empty;

        /// <summary>
        /// Created on first use and reused as the buffer for saving; a successful load replaces it
        /// with the list returned by DrawToolCfg.
        /// </summary>
        private System.Collections.Generic.List<LineShape> _lineShapesList;
        #endregion Field


        #region Method
        /// <summary>
        /// 构造函数 
        /// </summary>
        public GraphicsList()
        {
            DrawList = new System.Collections.Generic.List<DrawObject>();
        }

        /// <summary>
        /// 移动鼠标时
        /// </summary>
        public void MouseMove(object sender, MouseEventArgs e)
        {
            // The cursor is snapped first so that every branch below works with the same point and
            // bar index.
            GetPointLocationByMouse(e);
            // The flag is cleared on every move and set back to true only when an object is being
            // dragged or the cursor is over one.
            ParentControl.ParentControl.DrawToolsSelected = false;
            bool bIsInDrawObjectKeyPoint = false;
            // Dragging is considered only when a drawing tool is active or an object is selected.
            if (ActiveTool != ToolType.Pointer || SelectDrawObjIndex != -1)
            {
                foreach (DrawObject drawobj in DrawList)
                {
                    // && binds tighter than ||, so an object with FlagThirdPoint follows the
                    // cursor even with no button held, while a selected key point moves only
                    // during a press.
                    if (drawobj.FlagKeyPointSelect && MouseButtonPressed || drawobj.FlagThirdPoint)
                    {
                        bIsInDrawObjectKeyPoint = true;
                        ParentControl.ParentControl.ParentControl.Cursor = DalsaVexDataCore.DataCenterCore.CurPencil;
                        drawobj.MouseMove(e, PointInImage, PointIndexInKline);
                        drawobj.GetTimeValueByIndex();
                        ParentControl.ParentControl.DrawToolsSelected = true;
                    }
                    else if (drawobj.FlagSelected && MouseButtonPressed)
                    {
                        // A whole-object drag uses the size-all cursor, while a key-point drag
                        // above uses the pencil cursor.
                        bIsInDrawObjectKeyPoint = true;
                        ParentControl.ParentControl.ParentControl.Cursor = Cursors.SizeAll;
                        drawobj.MouseMove(e, PointInImage, PointIndexInKline);
                        drawobj.GetTimeValueByIndex();
                        ParentControl.ParentControl.DrawToolsSelected = true;
                    }
                }
            }
            bool flag = false;
            // The hover test runs only when nothing was dragged; it can change SelectDrawObjIndex
            // and the selection flags of the objects.
            if (!bIsInDrawObjectKeyPoint)
            {
                JudgeLineSelected(out flag, e);
            }
            if (flag)
            {
                ParentControl.ParentControl.DrawToolsSelected = true;
            }
        }
        public void MouseUp(object sender, MouseEventArgs e)
        {
            // Right and middle releases are ignored entirely, so they neither clear the press flag
            // nor end a drawing.
            if (e.Button != MouseButtons.Left) return;
           
            if (MouseButtonPressed)
            {
                MouseButtonPressed = false;
            }

            // A measuring-distance object lasts only until release; if there are several, the
            // variable ends up holding the last one found.
            DrawObject drawMouseDistance = null;
            foreach (DrawObject drawObj in DrawList)
            {
                if (drawObj is DrawMeasuringDistance)
                {
                    drawMouseDistance = drawObj as DrawMeasuringDistance;
                }
                else if (drawObj.FlagSelected || drawObj.FlagKeyPointSelect)
                {
                    // Every selected object gets its own MouseUp with a freshly snapped point, and
                    // the tool goes back to Pointer, so each tool pick yields one drawing.
                    GetPointLocationByMouse(e);
                    drawObj.MouseUp(e, PointInImage, PointIndexInKline);
                    ActiveTool = ToolType.Pointer;
                }
            }
            // Removal waits until after the foreach, because changing a List<T> during enumeration
            // throws InvalidOperationException.
            if(drawMouseDistance!=null)
                DrawList.Remove(drawMouseDistance);
           
        }
        public void MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;
            MouseButtonPressed = true;
            GetPointLocationByMouse(e);
            //判断是否鼠标单击处于线上
            DrawObject drawObj;
            // Pointer and the delete tools skip creation and go straight to hit-testing; every
            // other tool creates a new object at the click.
            switch (ActiveTool)
            {
                case ToolType.Pointer:
                case ToolType.DeleteAll:
                case ToolType.DeleteSingle:
                    break;
                default:
                    // All existing objects are deselected and their handles hidden, so the new
                    // object is the only one selected.
                    for (int i = 0; i < DrawList.Count; i++)
                    {
                        DrawList[i].FlagKeyPointSelect = false; 
                        DrawList[i].FlagSelected = false;
                        DrawList[i].DrawKeyPoint = false; 
                    }
                    SelectDrawObjIndex = -1;
                    // GetDrawObject returns null for an unmapped tool; nothing is added and the
                    // press flag stays set.
                    drawObj = GetDrawObject(ActiveTool, PointInImage, PointIndexInKline);
                    if (drawObj == null)
                        return;
                    drawObj.GList = this;
                    // AddDrawObject selects key point 1, so the MouseMove calls that follow drag
                    // the second point away from the click.
                    AddDrawObject(drawObj);
                    drawObj.GetTimeValueByIndex();
                    MouseButtonPressed = true;   // 必须写到下面两句前面，否则画完矩形后点击鼠标左键不能移动矩形                        
                    drawObj.DrawKeyPoint = true;
                    // A new Text object falls through to hit-testing and MouseDown forwarding;
                    // every other new object stops here.
                    if (ActiveTool != ToolType.Text)
                        return;
                    break;
            }
            bool bMouseDown;
            // The hit-test result replaces the press flag, so a press that hits nothing counts as
            // not pressed and MouseMove will not drag.
            JudgeLineSelected(out bMouseDown, e);
            MouseButtonPressed = bMouseDown;
            if (!bMouseDown)
            {
                SelectDrawObjIndex = -1;
            }
            // The single-delete tool removes the object just hit and returns before any object
            // receives MouseDown.
            if (ActiveTool == ToolType.DeleteSingle)
            {
                if (SelectDrawObjIndex != -1)
                {
                    DrawList.RemoveAt(SelectDrawObjIndex);
                    SelectDrawObjIndex = -1;
                }
                return;
            }
            // Every object receives MouseDown with the snapped point, whether it is selected or
            // not.
            foreach (DrawObject drawObj2 in DrawList)
            {
                drawObj2.MouseDown(e, PointInImage, PointIndexInKline);
            }
            ParentContainer.ResetDrawTools();
        }

        public void MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double clicks are not snapped and reach only the selected objects.
            foreach (DrawObject drawObj2 in DrawList)
            {
                if (drawObj2.FlagSelected)
                    drawObj2.OnMouseDoubleClick(sender, e);
            }
        }

        public bool OnKeyDown(Object sender, KeyEventArgs e)
        {
            // KeyData equality matches Delete pressed without modifiers; returning true tells the
            // caller that the key was handled.
            if (e.KeyData == (Keys.Delete) && SelectDrawObjIndex != (-1))
            {
                DrawList.RemoveAt(SelectDrawObjIndex);
                SelectDrawObjIndex = -1;
                return true;
            }
            return false;
        }
        private void AddDrawObject(DrawObject drawobj)
        {
            DrawList.Add(drawobj);
            // The new object is appended last, so its index is Count - 1.
            SelectDrawObjIndex = DrawList.Count - 1;
            drawobj.FlagKeyPointSelect = true;
            // Key point 1 is the second point, the one that follows the cursor while the object is
            // drawn.
            drawobj.SelectedPointIndex = 1;
        }

        public void RemoveObject()
        { }

        /// <summary>
        /// 返回相应的对象
        /// </summary>
        private DrawObject GetDrawObject(ToolType toolType,Point p,int pIndex)
        {
            DrawObject drawObj;
            // Two-point shapes are created with their second point at (x+1, y+1); horizontal
            // lines, Fibonacci periods, arrows and text take a single point. Each created object
            // also gets its LineType, which is what SaveDrawList stores.
            switch (toolType)
            {
                case ToolType.Line://画线
                    drawObj = new DrawLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.Line;
                    break;
                case ToolType.Rectangle:
                    drawObj = new DrawRectangle(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.Rectangle;
                    break;
                case ToolType.PeriodLine:
                    // PeriodLine and CycleLine build the same class, as do ResistanceSpeedCurve
                    // and SpeedResistance; only the LineType set here tells them apart in this
                    // file.
                    drawObj = new DrawCycleLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.PeriodLine;
                    break;
                case ToolType.CycleLine:
                    drawObj = new DrawCycleLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.CycleLine;
                    break;
                case ToolType.TrendLine:
                    drawObj = new DrawTrendLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.TrendLine;
                    break;
                case ToolType.ResistanceSpeedCurve:
                    drawObj = new DrawSpeedResitanceLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.ResistanceSpeedCurve;
                    break;
                case ToolType.SpeedResistance:
                    drawObj = new DrawSpeedResitanceLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.SpeedResistance;
                    break;
                case ToolType.HorizontalLine:
                    drawObj = new DrawHorizonLine(p.X, p.Y, pIndex);
                    // The horizontal line gets the container's client rectangle at creation time.
                    drawObj.ClientRectangle = ParentContainer.ClientRectangle;
                    drawObj.LineType = ToolType.HorizontalLine;
                    break;
                case ToolType.SymmetricalLine:
                    drawObj = new DrawSymmetricalLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.SymmetricalLine;
                    break;
                case ToolType.ParallelSegment:
                    drawObj = new DrawParallelSegment(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.ParallelSegment;
                    break;
                case ToolType.Rhomboid:  // 平行四边形
                    drawObj = new DrawRhomboid(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.Rhomboid;
                    break;
                case ToolType.ParallelLine:
                    drawObj = new DrawParallelLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.ParallelLine;
                    break;
                case ToolType.Triangle:
                    drawObj = new DrawTriangle(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.Triangle;
                    break;
                case ToolType.FibonacciPeriod:
                    drawObj = new DrawFibonacciPeriod(p.X, p.Y, pIndex);
                    drawObj.LineType = ToolType.FibonacciPeriod;
                    break;
                case ToolType.TimeRuler:
                    drawObj = new DrawTimeRuler(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.TimeRuler;
                    break;
                case ToolType.SymmetricalAngleLine:
                    drawObj = new DrawSymmetricalAngleLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.SymmetricalAngleLine;
                    break;
                case ToolType.FreeKarlFischerLine:
                    drawObj = new DrawFreeKarlFischerLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.FreeKarlFischerLine;
                    break;
                case ToolType.ThreePointLine:
                    drawObj = new DrawThreePointLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.ThreePointLine;
                    break;
                case ToolType.FivePointLine:
                    drawObj = new DrawFivePointLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.FivePointLine;
                    break;
                case ToolType.EightPointLine:
                    drawObj = new DrawEightPointLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.EightPointLine;
                    break;
                case ToolType.MountainLine: // 山形线
                    drawObj = new DrawMountainLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.MountainLine;
                    break;
                case ToolType.WLine:
                    drawObj = new DrawWLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.WLine;
                    break;
                case ToolType.GoldenSection:  // 黄金分割
                    drawObj = new DrawGoldenSection(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.GoldenSection;
                    break;
                case ToolType.PercentageLine:  // 百分比
                    drawObj = new DrawPercentageLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.PercentageLine;
                    break;
                case ToolType.HorizonSpaceLine: // 横向间隔线
                    drawObj = new DrawHorizonSpaceLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.HorizonSpaceLine;
                    break;
                case ToolType.RangeRuler:
                    drawObj = new DrawRangeRuler(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.RangeRuler;
                    break;
                case ToolType.GannAngleLine:
                    drawObj = new DrawGannAngleLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.GannAngleLine;
                    break;
                case ToolType.Arc:
                    drawObj = new DrawArc(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.Arc;
                    break;
                case ToolType.BoxLine:  // 箱形线
                    drawObj = new DrawBoxLine(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.BoxLine;
                    break;
                case ToolType.ArrowUp:
                    drawObj = new DrawArrowUp(p.X, p.Y, pIndex);
                    drawObj.LineType = ToolType.ArrowUp;
                    break;
                case ToolType.ArrowDown:
                    drawObj = new DrawArrowDown(p.X, p.Y, pIndex);
                    drawObj.LineType = ToolType.ArrowDown;
                    break;
                case ToolType.MeasuringDistance://测定距离
                    drawObj = new DrawMeasuringDistance(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.MeasuringDistance;
                    break;
                case ToolType.Text://画文本
                    // The text object also receives this list through its constructor.
                    drawObj = new DrawText(p.X, p.Y, pIndex, this);
                    drawObj.LineType = ToolType.Text;
                    break;
                case ToolType.LinearHuiGuiXian://线性回归线
                    drawObj = new DrawLinearHuiGuiXian(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.LinearHuiGuiXian;
                    break;
                case ToolType.LinearHuiGuiDai://线性回归带
                    drawObj = new DrawLinearHuiGuiDai(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.LinearHuiGuiDai;
                    break;
                case ToolType.RegressionChannel://回归通道
                    drawObj = new DrawRegressionChannel(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.RegressionChannel;
                    break;
                case ToolType.WaveRuler://波浪标尺
                    drawObj = new WeaveRuler(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.WaveRuler;
                    break;
                case ToolType.TwistRuler://扭转波浪标尺
                    drawObj = new TwistRuler(p.X, p.Y, p.X + 1, p.Y + 1, pIndex);
                    drawObj.LineType = ToolType.TwistRuler;
                    break;
                case ToolType.Pointer:
                // Pointer and any type without a case yield null.
                default:
                    drawObj = null;
                    break;
            }
            if (drawObj!=null)
            {
                // ParentList is set on every object created here, both on new drawings and on
                // drawings rebuilt from saved shapes.
                drawObj.ParentList = this;
            }
            return drawObj;
        }

        /// <summary>
        /// 判断当前鼠标是否在所绘制的线的上面或是否在关键点上面
        /// </summary>
        /// <param name="flag">鼠标是否选中了某个绘图对象</param>
        private void JudgeLineSelected(out bool flag, MouseEventArgs e)
        {
            // The first hit in list order wins. Every later object loses its selection flags and,
            // during a press, its handles; objects before the hit keep their flags.
            flag = false;
            for (int i = 0; i < DrawList.Count; i++)
            {
                if (flag)
                {
                    DrawList[i].FlagKeyPointSelect = false;
                    DrawList[i].FlagSelected = false;
                    if (MouseButtonPressed)
                    {
                        DrawList[i].DrawKeyPoint = false;
                    }
                    continue;
                }
                // The cursor is snapped again on each pass until an object is hit.
                GetPointLocationByMouse(e);
                if (DrawList[i].JudgePointSelected(PointInImage))
                {
                    SelectDrawObjIndex = i;
                    // LastPoint and its bar index are what DrawSymmetricalAngleLine.MouseMove
                    // passes to MoveLine for a whole-object drag.
                    this.DrawList[i].LastPoint = PointInImage;
                    this.DrawList[i].LastPointIndexInKline = PointIndexInKline;
                    flag = true;
                }
            }
        }
        /// <summary>
        /// 保存绘图List
        /// </summary>
        public void SaveDrawList()
        {
            // A container Code of 0 means nothing is saved.
            if (ParentContainer.Code == 0)
                return;

            ConvertDrawListToLineShapeList();
            // Shapes are stored per code and per K-line cycle, so each cycle keeps its own
            // drawings.
            DrawToolCfg.SetLineShapes(ParentContainer.Code, ParentContainer.KLineCycle, _lineShapesList);
        }
        /// <summary>
        /// 将所有DrawObject转化为LineShape
        /// </summary>
        private void ConvertDrawListToLineShapeList()
        {
            if (_lineShapesList != null)
            {
                _lineShapesList.Clear();
            }
            else
            {
                _lineShapesList = new List<LineShape>(0);
            }
            foreach (DrawObject drawObj in DrawList)
            {
                // Text objects are skipped and never saved.
                if(drawObj.LineType == ToolType.Text)
                {
                    continue;
                }
                _lineShapesList.Add(ConvertDrawObjectToLineShape(drawObj));
            }
        }

        /// <summary>
        /// 绘图工具转化为保存的样式类
        /// </summary>
        private LineShape ConvertDrawObjectToLineShape(DrawObject tempDraw)
        {
            // The colour comes from the shared volume pen, with a solid dash style and width 1,
            // and not from the object itself.
            LineShape Line = new LineShape(tempDraw.LineType, LorreNor.QuoteDrawService.PenVolume.Color, System.Drawing.Drawing2D.DashStyle.Solid, 1);
            // Points are copied only when the object has some; otherwise the LineShape's pointers
            // are left as its constructor set them.
            if (tempDraw.ArrTimeAndValue != null && tempDraw.ArrTimeAndValue.Length > 0)
            {
                Line.Pointers.Clear();
                foreach (TimePriceType element in tempDraw.ArrTimeAndValue)
                {
                    PointerParameter tempPointer = new PointerParameter(element.Date,element.Time,element.Price);
                    Line.Pointers.Add(tempPointer);
                }
            }
            return Line;
        }
        /// <summary>
        /// 重绘的时候读取设置
        /// </summary>
        public void GetDrawListFromLineShapeList(int tempCode,LorreNor.KLineCycle cycle)
        {
            if (_lineShapesList != null)
            {
                _lineShapesList.Clear();
            }
            else
            {
                _lineShapesList = new List<LineShape>(0);
            }
            // On success the loaded list replaces _lineShapesList; entries already in DrawList are
            // kept and the loaded ones are appended after them.
            if (DrawToolCfg.TryGetLineShapes(tempCode, cycle, out _lineShapesList))
            {
                if (DrawList == null)
                {
                    DrawList = new List<DrawObject>(0);
                }
                foreach (LineShape Line in _lineShapesList)
                {
                    DrawList.Add(ConvertLineShapeToDrawObject(Line));
                }
            }
        }

        /// <summary>
        /// 将保存的样式转化为绘图工具
        /// </summary>
        private DrawObject ConvertLineShapeToDrawObject(LineShape tempLine)
        {
            // The object is created at Point.Empty; its real position comes from the stored points
            // through UpdateDrawObjectPosition below.
            DrawObject tempDrawObj = GetDrawObject(tempLine.LineShapeType, Point.Empty, 0);
            tempDrawObj.ParentList = this;
            tempDrawObj.ArrTimeAndValue = new TimePriceType[tempLine.Pointers.Count];
            for (int i = 0; i < tempLine.Pointers.Count; i++)
            {
                TimePriceType element = new TimePriceType();
                element.Date = tempLine.Pointers[i].Date;
                element.Time = tempLine.Pointers[i].Time;
                element.Price = tempLine.Pointers[i].Price;
                tempDrawObj.ArrTimeAndValue[i] = element;
            }
            // FlagThirdPointIntialed makes UpdateDrawListPosition re-place this object on later
            // passes.
            tempDrawObj.FlagFirstPaint = false;
            tempDrawObj.FlagThirdPointIntialed = true;
            // ArrTimeAndValue needs at least KeyPointsCount entries, because
            // UpdateDrawObjectPosition indexes it once per key point.
            UpdateDrawObjectPosition(tempDrawObj);
            return tempDrawObj;
        }

        /// <summary>
        /// 根据鼠标的位置返回点的显示坐标和K线对应的索引号
        /// </summary>
        private void GetPointLocationByMouse(MouseEventArgs e)
        {
            // Y is clamped into the drawing area. Example: with Y 20 and Height 300 the range is
            // 20 to 320, so e.Y 5 becomes 20 and e.Y 400 becomes 320.
            int PosY = e.Y;
            if (e.Y < ClientRectangle.Y)
            {
                PosY = ClientRectangle.Y;
            }
            else if (e.Y > ClientRectangle.Y + ClientRectangle.Height)
            {
                PosY = ClientRectangle.Y + ClientRectangle.Height;
            }
            PointIndexInKline = ParentControl.GetCurrentIndex(e.X);
            int PosX = 0;

            int barWidth = SolveZa.KLineComponent.KLineBase.AdjustBarWidth(ParentContainer.BarWidth);

            float PosXf = 0;
            // A cursor left of the first visible bar snaps to that bar; the formula is the general
            // one below with an offset of 0.
            if (PointIndexInKline < ParentContainer.CurrentIndex)
            {
                PosXf = ParentControl.DataArea.X + ParentContainer.BarWidth * (1.25f);
                PosX = System.Convert.ToInt32(System.Math.Floor(PosXf + barWidth / 2.0f));
                PointInImage.X = PosX;
                PointInImage.Y = PosY;
                PointIndexInKline = ParentContainer.CurrentIndex;
                return;
            }

            // A cursor right of the last visible bar snaps to bar CurrentIndex + CurrentNumber -
            // 1, at offset CurrentNumber - 1.
            if (PointIndexInKline > ParentContainer.CurrentIndex + ParentContainer.CurrentNumber - 1)
            {
                PosXf = ParentControl.DataArea.X + (ParentContainer.CurrentNumber - 1) * ParentContainer.BarWidth * (1.5f) + ParentContainer.BarWidth * (1.25f);
                PosX = System.Convert.ToInt32(System.Math.Floor(PosXf + barWidth / 2.0f));
                PointInImage.X = PosX;
                PointInImage.Y = PosY;
                PointIndexInKline = ParentContainer.CurrentIndex + ParentContainer.CurrentNumber - 1;
                return;
            }

            PointIndexInKline = ParentControl.GetCurrentIndex(e.X);
            // The index is also capped at the last bar of data, for a visible area wider than the
            // data.
            if (PointIndexInKline >= ParentContainer.KDataCount)
                PointIndexInKline = ParentContainer.KDataCount - 1;
            // Bars are 1.5 bar widths apart, with a 1.25-width left margin. Example: DataArea.X
            // 10, BarWidth 4 and an offset of 2 give 10 + 12 + 5 = 27; with an adjusted width of 4
            // the snapped X is floor(27 + 2) = 29.
            PosXf = ParentControl.DataArea.X + (PointIndexInKline - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f;
            PosX = System.Convert.ToInt32(System.Math.Floor(PosXf + barWidth / 2.0f));
            PointInImage.X = PosX;
            PointInImage.Y = PosY;
            // Only this in-range branch asks the container to repaint.
            ParentContainer.InvokeInvalidate();
        }




        /// <summary>
        /// 根据日期和时间查找对应的CandleLine的坐标和它的索引号
        /// </summary>
        /// <returns>坐标PosX</returns>
        private int GetPosiXAndIndexByDateTime(int date, int time, out int indexInKline)
        {
            // Binary search over KLineList; an empty or null list gives X 0 and index 0.
            int low=0;
            indexInKline = 0;
            if (KLineList == null || KLineList.Count == 0)
                return 0;
            
            int high = KLineList.Count - 1;
            int middle;
            while (true)
            {
                middle = (low + high) / 2;
                // Times are compared after dividing by 100, so entries that differ only in the
                // last two digits match; for example, 1030 and 1045 both become 10.
                if (SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataDate(KLineList[middle]) == date && SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataTime(KLineList[middle]) / 100 == time / 100)
                {
                    indexInKline = middle;
                    break;
                }
                // When nothing matches, index 0 is used, and the X returned is that of bar 0.
                if (low > high)
                {
                    indexInKline = 0;
                    break;
                }
                if (SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataDate(KLineList[middle]) > date
                    || (SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataDate(KLineList[middle]) == date
                    && SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataTime(KLineList[middle]) / 100 > time / 100))
                {
                    high = middle - 1;
                }
                else if (SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataDate(KLineList[middle]) < date ||
                    (SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataDate(KLineList[middle]) == date
                    && SolveZa.Service.KlineAndTrendCommonTool.CombineKlineDataTime(KLineList[middle]) / 100 < time / 100))
                {
                    low = middle + 1;
                }
            }
            int PosX = 0;

            int barWidth = SolveZa.KLineComponent.KLineBase.AdjustBarWidth(ParentContainer.BarWidth);

            // The same layout formula as GetPointLocationByMouse is used, so restored points line
            // up with points placed by the mouse; an index before CurrentIndex gives an X left of
            // the first visible bar.
            float PosXf = ParentControl.DataArea.X + (indexInKline - ParentContainer.CurrentIndex) * ParentContainer.BarWidth * 1.5f + ParentContainer.BarWidth * 1.25f;
            PosX = System.Convert.ToInt32(System.Math.Floor(PosXf + barWidth / 2.0f));
            return PosX;
        }


        /// <summary>
        /// 根据关键点的时间和价格更新现在的DrawObject
        /// </summary>
        public void UpdateDrawListPosition()
        {
            // Any exception ends the pass silently, and the objects after the failing one keep
            // their old positions.
            try
            {
                for (int i = 0; i < DrawList.Count; i++)
                {
                    // Only objects marked as initialised are re-placed; their paths are rebuilt
                    // after their key points move.
                    if (DrawList[i].FlagThirdPointIntialed)
                    {
                        UpdateDrawObjectPosition(DrawList[i]);
                        DrawList[i].RecordPath();
                    }
                }
            }
            catch(System.Exception)
            {
                
            }
        }
        /// <summary>
        /// 更新Drawobject的位置
        /// </summary>
        private void UpdateDrawObjectPosition(DrawObject tempDrawObj)
        {
            // Each key point is placed from its own stored date, time and price.
            for (int i = 0; i < tempDrawObj.KeyPointsCount; i++)
            {
                GetKeyPointByTimePrice(tempDrawObj, i);
            }
        }

        
        /// <summary>
        /// 通过时间和价格来找到他的坐标
        /// </summary>
        private void GetKeyPointByTimePrice(DrawObject drawObj,int index)
        {
            int pointIndex = 0;
            // The object turns the price into Y itself; the result is truncated to an int when it
            // is stored.
            float f = drawObj.GetPosiYByPrice(drawObj.ArrTimeAndValue[index].Price);
            int x = GetPosiXAndIndexByDateTime(drawObj.ArrTimeAndValue[index].Date, drawObj.ArrTimeAndValue[index].Time, out pointIndex);
            drawObj.KeyPoints[index].X = x;
            drawObj.KeyPoints[index].Y = (int)f;
            drawObj.KeyPointIndexInKLine[index] = pointIndex;
        }


        /// <summary>
        /// 绘制所有的图形
        /// </summary>
        public void Draw(Graphics graphics)
        {
            // The state is saved so that the clip set below does not leak into later chart
            // painting.
            System.Drawing.Drawing2D.GraphicsState gState = graphics.Save();
            try
            {
                // One pixel is added to width and height so that lines on the right and bottom
                // edges stay visible.
                graphics.SetClip(new Rectangle(ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width + 1, ClientRectangle.Height + 1));

                foreach(DrawObject drawObj in DrawList)
                {
                    // Each object is drawn in its own try, so a failing object is logged and the
                    // rest are still drawn.
                    try
                    {
                        drawObj.DrawPath(graphics);
                    }
                    catch (System.Exception ex)
                    {
                        LorreNor.LogUtilities.LogMessage(ex.Message);
                    } 
                }
            }
            catch (System.Exception ex)
            {
                LorreNor.LogUtilities.LogMessage(ex.Message);
            }
            finally
            {
                // Restoring in finally undoes the clip even when clipping itself throws.
                graphics.Restore(gState);
            }
        }

        public void Dispose()
        {
            // References are dropped and each object is disposed; afterwards DrawList is null.
            ParentControl = null;
            ParentContainer = null;
            if (DrawList != null)
            {
                for (int i = 0; i < DrawList.Count; i++)
                {
                    DrawList[i].Dispose();
                }

                DrawList = null;
            }
        }
        #endregion Method
    }
}
