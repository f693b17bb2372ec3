/*
 * Draws the horizontal time axis strip under a K-line chart and adds two scroll buttons to it. The
 * class keeps no window state of its own: on every call it reads KData, CurrentIndex,
 * CurrentNumber, BarWidth and KLineCycle from the parent KLineContainer, so each paint shows the
 * container's current state. DrawBackground fills the strip and, when there is data, calls
 * DrawCoordinatX and then DrawDetail. DrawDetail picks a labelling scheme from the bar period and
 * bar width, then places tick marks and date or time labels at each visible bar's x position.
 * DrawForeground lays out and paints the "<<" and ">>" buttons built in the constructor; pressing
 * one passes 3 to the first chart's move method and stores its result in the container's
 * RefreshOrNot. CoordXArea, which every tick position and border check uses, is only assigned in
 * SetChartRect, so that method has to run before drawing.
 */
namespace SolveZa.KLineComponent
{
    using LorreNor;
    using SolveZa.Service;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    /// <summary>
    /// An axis part whose parent control must be a KLineContainer. The drawing methods and both
    /// button handlers cast ParentControl directly with a cast expression, so any other parent type
    /// makes them throw InvalidCastException.
    /// </summary>
    public class KLineCoordX : KLineBase
    {

        #region 自定义属性
        /// <summary>
        /// Holds the two scroll buttons. It is created once in the constructor, its bounds are
        /// reassigned in both SetChartRect and DrawForeground, and Dispose releases it along with
        /// this object.
        /// </summary>
        private ButtonContainer _corXButContainer;    //坐标轴左右按钮容器
        #endregion

        #region 自定义属性访问器
        /// <summary>
        /// set/get坐标原点左右按钮容器
        /// </summary>
        public ButtonContainer CorXButContainer
        {
            get { return _corXButContainer; }
            // The setter accepts any value, including null, which is why Dispose tests for null. A
            // container assigned here after construction does not have the MouseDown handlers
            // wired up by SetButtonContainer unless the caller adds them.
            set { _corXButContainer = value; }
        }
        #endregion

        /// <summary>
        /// Builds the button container during construction, so CorXButContainer is already non-null
        /// when SetChartRect, DrawForeground or a button handler first dereferences it.
        /// </summary>
        public KLineCoordX()
        {
            SetButtonContainer();
        }
        #region 初始化坐标轴区按钮容器
        /// <summary>
        /// 初始化坐标轴区按钮容器函数
        /// </summary>
        private void SetButtonContainer()
        {
            //初始化左右按钮容器参数
            CorXButContainer = new ButtonContainer();
            // The container is 17 units high and each button is 15, which leaves 2 units of slack;
            // change these values together if the strip height changes.
            CorXButContainer.ButtonContainerHeight = 17;

            //初始化右按钮参数"》"
            TitleButton button1 = new TitleButton();
            // The right-hand button. Its text is drawn right-aligned and vertically centred
            // through the shared StringFormat. ButBru and ButIneffectiveBru both use the normal
            // text brush, while ButEffectiveBru uses the select brush.
            button1.ButtonName = ">>";
            button1.ButtonFormat = QuoteDrawService.StringFormat_VCenter_HRight;
            button1.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            button1.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            button1.ButEffectiveBru = QuoteDrawService.BrushKlineButtonTextSelectColor;
            button1.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            button1.PenButFrame = QuoteDrawService.PenTrendFrame;
            // Height and sub-button width are both 15, giving each button a square cell.
            button1.ButtonHeight = 15;
            button1.SubButtonWidth = 15;

            //添加鼠标按下事件
            button1.But_OnMouseDown += new MouseEventHandler(KlineRightMove);

            // Added as the first entry of RightButtonList. KlineRightMove hit-tests
            // RightButtonList[0], so a button inserted ahead of this one would take over that hit
            // test.
            CorXButContainer.RightButtonList.Add(button1);

            //设置按钮参数"《"
            TitleButton button2 = new TitleButton();
            // The left-hand button copies every styling and size value of the right one; only its
            // text, the list it joins and its MouseDown handler differ.
            button2.ButtonName = "<<";
            button2.ButtonFormat = QuoteDrawService.StringFormat_VCenter_HRight;
            button2.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            button2.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
            button2.ButEffectiveBru = QuoteDrawService.BrushKlineButtonTextSelectColor;
            button2.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
            button2.PenButFrame = QuoteDrawService.PenTrendFrame;
            button2.ButtonHeight = 15;
            button2.SubButtonWidth = 15;

            //添加鼠标事件
            button2.But_OnMouseDown += new MouseEventHandler(KlineLeftMove);

            // Must stay at index 0 of LeftButtonList. KlineLeftMove reads
            // LeftButtonList[0].PositionRect, so an empty list would make that index fail.
            CorXButContainer.LeftButtonList.Add(button2);
        }
        #endregion

        #region 事件回调方法
        /// <summary>
        ///  左按钮鼠标按下事件回调函数
        /// </summary>
        private void KlineLeftMove(Object sender, MouseEventArgs e)
        {
            // The handler is attached to the button, yet it still compares the press location with
            // the first left button's PositionRect and returns early when the point lies outside.
            // Only presses inside that rectangle scroll the chart.
            if (!CorXButContainer.LeftButtonList[0].PositionRect.Contains(e.Location))
            {
                return;
            }
            // The first entry of the container's Charts is treated as a KLineQuoteChartBase. In
            // order, the handler zeroes that chart's Apply_Size.Size, calls
            // SetMouseDownMoveLeft(3) and stores the result in the container's RefreshOrNot, then
            // sets the chart's ResetPointsFlag to true. If the first chart is of another type, the
            // `as` cast yields null and the handler throws NullReferenceException instead of a
            // cast error.
            KLineContainer TmpKlineContainer = (KLineContainer)ParentControl;

            (TmpKlineContainer.Charts[0] as KLineQuoteChartBase).Apply_Size.Size = 0;
            (ParentControl as KLineContainer).RefreshOrNot = (TmpKlineContainer.Charts[0] as KLineQuoteChartBase).SetMouseDownMoveLeft(3);
            (TmpKlineContainer.Charts[0] as KLineQuoteChartBase).ResetPointsFlag = true;
        }

        /// <summary>
        /// 右按钮鼠标按下事件回调函数
        /// </summary>
        private void KlineRightMove(Object sender, MouseEventArgs e)
        {
            // Applies the same location test as the left handler, against the first entry of
            // RightButtonList.
            if (!CorXButContainer.RightButtonList[0].PositionRect.Contains(e.Location))
            {
                return;
            }
            // Calls SetMouseDownMoveRight(3) on the first chart, stores its result in
            // RefreshOrNot, then sets ResetPointsFlag. Unlike the left handler, it does not touch
            // Apply_Size, so moving right keeps whatever Size value the chart already had.
            KLineContainer TmpKlineContainer = (KLineContainer)ParentControl;

            (ParentControl as KLineContainer).RefreshOrNot = (TmpKlineContainer.Charts[0] as KLineQuoteChartBase).SetMouseDownMoveRight(3);
            (TmpKlineContainer.Charts[0] as KLineQuoteChartBase).ResetPointsFlag = true;

        }
        #endregion 

        #region 重载函数
        /// <summary>
        /// 设置X轴坐标区域
        /// </summary>
        public override void SetChartRect()
        {
            //设置X轴坐标轴区域
            CoordXArea = AdjustCoordXRect(this.ClientRectangle);
            // CoordXArea comes from AdjustCoordXRect, while the button container gets the full,
            // unadjusted ClientRectangle. Tick positions and label border checks use CoordXArea;
            // the buttons are laid out within the whole strip.
            CorXButContainer.ClientRectangle = ClientRectangle;
        }
        /// <summary>
        /// 绘制背景
        /// </summary>
        public override void DrawBackground(Graphics graphics)
        {
            //绘制背景色
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle.X, this.ClientRectangle.Y + 1, this.ClientRectangle.Width, this.ClientRectangle.Height - 1);

            //没有数据直接返回
            if (((KLineContainer)ParentControl).KData == null || ((KLineContainer)ParentControl).KData.Count == 0)
            {
                // The fill above starts one unit below the top edge and is one unit shorter, so
                // the top row of the client rectangle is left unpainted. DrawDetail indexes KData
                // directly, which is why the method stops here when KData is null or has no bars.
                return;
            }
            //绘制刻度
            DrawCoordinatX(graphics);

        }
        /// <summary>
        /// 绘制K线主图X轴按钮
        /// </summary>
        public override void DrawForeground(Graphics graphics)
        {
            // Buttons are laid out and painted only when the container's HasCoordinateX is true.
            // When it is false nothing is drawn here, but the MouseDown handlers stay attached and
            // still test whatever PositionRect each first button currently holds.
            if (((KLineContainer)ParentControl).HasCoordinateX)
            {
                //绘制图表区域左右按钮
                CorXButContainer.ClientRectangle = ClientRectangle;
                // ClientRectangle is reassigned on every paint just before SetButRectangle, so the
                // layout call gets the current rectangle even if it changed after the last
                // SetChartRect.
                CorXButContainer.SetButRectangle();
                // The left list is painted first, then the right; the same DrawButtonContainer
                // routine handles both, with the list passed in choosing which buttons are drawn.
                CorXButContainer.DrawButtonContainer(graphics, CorXButContainer.LeftButtonList);
                CorXButContainer.DrawButtonContainer(graphics, CorXButContainer.RightButtonList);
            }
        }
        #endregion

        #region 数据矫正


        /// <summary>
        /// 数据矫正:指针的校正
        /// </summary>
        private void ModifyData()
        {
            // Clamps CurrentIndex, CurrentOffset and CurrentNumber against KData.Count in a fixed
            // order; each step works on values the previous step may have changed. KData.Count is
            // read without a null check, so KData must be set before this runs.
            KLineContainer TmpKlineContainer = (KLineContainer)ParentControl;

            //指针矫正
            if (TmpKlineContainer.CurrentIndex < 0)
            {
                // A negative start index is raised to 0 before any of the comparisons below use
                // it.
                TmpKlineContainer.CurrentIndex = 0;
            }

            //判断当前能显示的数量是否大于数据集的数量
            if (TmpKlineContainer.CurrentNumber > TmpKlineContainer.KData.Count - TmpKlineContainer.CurrentOffset - TmpKlineContainer.CurrentIndex)
            {
                // When fewer bars remain after the offset and index than CurrentNumber asks for,
                // the count is rebuilt from the axis width at BarWidth * 1.5 units per bar. With
                // CoordXArea.Width 300 and BarWidth 10: 300 / 15 = 20, rounded to 20, minus 1
                // gives 19.
                TmpKlineContainer.CurrentNumber = Convert.ToInt32(System.Math.Round(CoordXArea.Width / (TmpKlineContainer.BarWidth * 1.5))) - 1;
                // The offset becomes whatever is left after the new count and the index; with
                // KData.Count 50, CurrentNumber 19 and CurrentIndex 0 that is 31. When the data
                // holds fewer bars than the new count the result is negative, and the last step
                // sets it to 0.
                TmpKlineContainer.CurrentOffset = TmpKlineContainer.KData.Count - TmpKlineContainer.CurrentNumber - TmpKlineContainer.CurrentIndex;
            }
            if (TmpKlineContainer.CurrentIndex >= TmpKlineContainer.KData.Count)
            {
                // An index at or past the end of the data is moved back to Count - CurrentOffset -
                // CurrentNumber; with Count 50, offset 31 and number 19 that gives 0.
                TmpKlineContainer.CurrentIndex = TmpKlineContainer.KData.Count - TmpKlineContainer.CurrentOffset - TmpKlineContainer.CurrentNumber;
            }
            // If index, offset and count still add up to more than the data holds, the window is
            // rebuilt from scratch: index 0, count recomputed from the axis width as above, and
            // offset set to the remainder.
            if (TmpKlineContainer.CurrentIndex + TmpKlineContainer.CurrentOffset + TmpKlineContainer.CurrentNumber > TmpKlineContainer.KData.Count)
            {
                TmpKlineContainer.CurrentIndex = 0;
                TmpKlineContainer.CurrentNumber = Convert.ToInt32(System.Math.Round(CoordXArea.Width / (TmpKlineContainer.BarWidth * 1.5))) - 1;
                TmpKlineContainer.CurrentOffset = TmpKlineContainer.KData.Count - TmpKlineContainer.CurrentNumber - TmpKlineContainer.CurrentIndex;
            }
            if (TmpKlineContainer.CurrentOffset < 0)
            {
                // Final guard against a negative offset, which the steps at 174 or 184 produce
                // when KData holds fewer bars than CurrentNumber. CurrentNumber is left as
                // computed, so in that case it can still exceed KData.Count.
                TmpKlineContainer.CurrentOffset = 0;
            }
        }
        #endregion

        #region 绘画及绘画函数
        /// <summary>
        /// 绘画当前图X轴区域及内容
        /// </summary>
        /// <param name="graph">绘画图层</param>
        private void DrawCoordinatX(Graphics graph)
        {
            //绘制X轴刻度
            DrawDetail(graph);
        }


        #region 绘制X轴刻度
        /// <summary>
        /// Chooses one labelling pass over the visible bars, first by KLineCycle and then by
        /// BarWidth range. Within a cycle the BarWidth ranges do not overlap (for the day cycle, as
        /// long as MaxBarWidth is above 1), so at most one pass runs per call. Every pass puts slot
        /// i at CoordXArea.X + (1.75 + 1.5 * i) * BarWidth + 1 and draws a 5-unit tick down from
        /// the top of CoordXArea, with the label's left edge at the tick and its top at
        /// CoordXArea.Y.
        /// </summary>
        private void DrawDetail(Graphics Graph)
        {
            // Window values are read from the parent on every call; nothing is cached between
            // paints.
            KLineContainer TmpKlineContainer = (KLineContainer)ParentControl;

            //指针为小于0时返回
            if (TmpKlineContainer.CurrentNumber < 0 || TmpKlineContainer.CurrentIndex < 0)
            {
                // A negative CurrentNumber or CurrentIndex ends the method before any KData index
                // is formed. A CurrentNumber of 0 passes this check; each loop below then runs
                // zero times, though the reference read before the loop still takes place.
                return;
            }
            // Reference label for the passes driven by MonthConvert: it holds the previous bar's
            // period label so a change between consecutive bars can be detected.
            string UpdateTime = "";     //更新时间
            // Reference date for the intraday passes: it holds the previous bar's
            // CombineKlineDataDate value, and a bar whose value differs starts a new date run.
            int tmpKData = 0;           //第一根K线的会数据
            // Any KLineCycle value without a case below leaves the axis with neither ticks nor
            // labels.
            switch (TmpKlineContainer.KLineCycle)
            {
                // Daily bars, in four BarWidth bands split at 0.1, 1 and MaxBarWidth. The widest
                // band ticks every bar, the next ticks each label change, and the two narrowest
                // mark only "01" bars, the narrowest only every second one.
                case KLineCycle.CycleDay:            //日
                    #region     日线
                    // Middle band (1 < BarWidth < MaxBarWidth): a tick at every bar whose
                    // MonthConvert label differs from the previous bar's. A label of "01" is
                    // written as YearConvert's text in BrushColorSame; any other label is written
                    // as the MonthConvert text in BrushColorKlineTrendCor.
                    if (TmpKlineContainer.BarWidth > 1 && TmpKlineContainer.BarWidth < TmpKlineContainer.MaxBarWidth)
                    {
                        // The reference comes from the bar just left of the window, so the first
                        // visible bar is ticked only if its label differs from that hidden bar's.
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            // At CurrentIndex 0 there is no bar to the left, so the first bar's
                            // own Month field seeds the reference instead.
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        // iDrawLine is the slot number that sets the x position; intIndex is the
                        // matching position in KData.
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                // Running off the end of KData returns from DrawDetail altogether
                                // rather than just leaving the loop. Since only one pass runs per
                                // call and nothing follows the switch, nothing else is skipped.
                                return;
                            }
                            int NewUpdateDate = 0;

                            NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);

                            // The label computed from the combined date is what gets compared with
                            // the reference, and it is also the text drawn for labels other than
                            // "01".
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime != UpdateTime)
                            {
                                // Slot x position: with CoordXArea.X 0 and BarWidth 6, slot 0 sits
                                // at 1.75 * 6 + 1 = 11.5 and slot 2 at (1.75 + 3) * 6 + 1 = 29.5.
                                // The 1.5 * BarWidth step matches the per-bar spacing used in
                                // ModifyData.
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                // The tick is drawn before any label check, so it still appears
                                // when the label is suppressed for crossing the right edge.
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                // If a "01" bar fails here only because YearConvert's text does
                                // not fit, control passes to the else-if, which draws the
                                // MonthConvert text "01" when that does fit.
                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                                // The reference changes only when the label changes; for an
                                // unchanged label old and new are equal, so the effect is the same
                                // as updating on every bar.
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    // Narrow band (0.1 < BarWidth <= 1): only bars labelled "01" whose predecessor
                    // had another label are ticked, and they carry YearConvert's text alone. Every
                    // other label change draws nothing.
                    if (TmpKlineContainer.BarWidth <= 1 && TmpKlineContainer.BarWidth > 0.1)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            // Both conditions are needed: a run of consecutive "01" bars produces
                            // one tick at its first bar, not one per bar.
                            if (NewUpdateTime == "01" && UpdateTime != NewUpdateTime)
                            {
                                // Same slot formula as the wider band; with BarWidth 0.5, slot 100
                                // lands at (1.75 + 150) * 0.5 + 1 = 76.875.
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                // No fallback label here: if YearConvert's text would cross the
                                // right edge, the tick stands alone.
                                if (JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            // The reference moves on every bar, so each comparison is with the
                            // immediately preceding visible bar.
                            UpdateTime = NewUpdateTime;
                        }
                    }
                    // Narrowest band (BarWidth <= 0.1): same qualifying test as the band above,
                    // but intCount numbers the qualifying "01" bars and only the even-numbered
                    // ones (2nd, 4th, ...) get a tick and text, halving their density.
                    if (TmpKlineContainer.BarWidth <= 0.1)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        // Counting starts at the left edge of the window, so which qualifying bars
                        // are drawn shifts by one whenever scrolling moves a qualifying bar in or
                        // out on the left.
                        Int32 intCount = 0;
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime == "01" && UpdateTime != NewUpdateTime)
                            {
                                intCount++;
                                // Example: qualifying bars at slots 3, 40 and 77 give intCount 1,
                                // 2 and 3, so only slot 40 is drawn.
                                if (intCount % 2 == 0)
                                {
                                    float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                    Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                    if (JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                    {
                                        Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                    }
                                }
                            }
                            // Updated for every bar, drawn or not, so skipped qualifying bars
                            // still count as the previous label.
                            UpdateTime = NewUpdateTime;
                        }
                    }
                    // Widest band (BarWidth >= MaxBarWidth): every visible bar is ticked. When its
                    // label equals the previous bar's, DayConvert's text is drawn in
                    // BrushColorSame; at a change the MonthConvert text is drawn in
                    // BrushColorKlineTrendCor.
                    if (TmpKlineContainer.BarWidth >= TmpKlineContainer.MaxBarWidth)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            // Position and tick are computed for every bar here, unlike the
                            // narrower bands, which compute them only for bars that qualify.
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                            // If DayConvert's text would not fit, the else-if still draws the
                            // MonthConvert text when that fits, even for a bar whose label did not
                            // change.
                            if (NewUpdateTime == UpdateTime && JudgeOutOfBorder(DayConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                            {
                                Graph.DrawString(DayConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                            }
                            else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                            {
                                Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                            }
                            // Moving the reference on every bar means the comparison is always
                            // with the immediate predecessor.
                            UpdateTime = NewUpdateTime;
                        }
                    }
                    #endregion   
                    break;
                // Weekly bars, in four bands split at 0.3, 3 and 10: every label change, label
                // changes with text only for selected labels, "01" bars only, and every second
                // "01" bar.
                case KLineCycle.CycleWeek:            //周
                    #region     周线
                    // Middle band (3 < BarWidth < 10): every change of MonthConvert label is
                    // ticked, but text appears only for "01" (as YearConvert's text) and for "04",
                    // "07" and "10" (as the label itself). Other changes leave an unlabelled tick.
                    if (TmpKlineContainer.BarWidth > 3 && TmpKlineContainer.BarWidth < 10)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            // Seeded from the bar left of the window, as in the daily passes, so a
                            // change across the left edge ticks the first visible bar.
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            // The tick and the reference update both happen inside this test, so
                            // bars with an unchanged label cost only the label computation.
                            if (NewUpdateTime != UpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                // For "01" the YearConvert text is tried first; if it does not
                                // fit, the else-if below cannot match because its list leaves out
                                // "01", so that tick stays unlabelled.
                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if ((NewUpdateTime == "04" || NewUpdateTime == "07" || NewUpdateTime == "10"))
                                {
                                    // A listed label such as "07" is drawn only when its measured
                                    // width fits before the right edge of CoordXArea.
                                    if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                    {
                                        Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                    }
                                }
                                // Updated for every label change, including changes to labels that
                                // received no text, so the next comparison is still with the true
                                // previous label.
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    // Wide band (BarWidth >= 10): every label change is ticked and labelled, with
                    // "01" written as YearConvert's text and any other label as itself, the same
                    // scheme as the daily middle band.
                    if (TmpKlineContainer.BarWidth >= 10)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime != UpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                // A "01" whose YearConvert text does not fit falls through to the
                                // else-if and may be written as "01" instead.
                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    // Band 0.3 < BarWidth <= 3: only a "01" bar that follows a different label is
                    // ticked, labelled with YearConvert's text when it fits.
                    if (TmpKlineContainer.BarWidth <= 3 && TmpKlineContainer.BarWidth > 0.3)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            // A run of several "01" weeks in a row yields one tick at the first of
                            // them, because the second test fails for the rest.
                            if (NewUpdateTime == "01" && UpdateTime != NewUpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            // The reference moves on every bar, whether or not a tick was drawn.
                            UpdateTime = NewUpdateTime;
                        }
                    }
                    // BarWidth <= 0.3: the same qualifying "01" bars, but only the even-numbered
                    // ones counted from the window's left edge are drawn.
                    if (TmpKlineContainer.BarWidth <= 0.3)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        // Starts at 0 on each call, so the thinning depends only on the bars now
                        // visible, not on earlier paints.
                        Int32 intCount = 0;
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime == "01" && UpdateTime != NewUpdateTime)
                            {
                                intCount++;
                                // With four qualifying bars visible, the 2nd and 4th are drawn and
                                // the 1st and 3rd leave no mark.
                                if (intCount % 2 == 0)
                                {
                                    float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                    Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                    if (JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                    {
                                        Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                    }
                                }
                            }
                            UpdateTime = NewUpdateTime;
                        }
                    }
                    #endregion
                    break;
                // Monthly bars use a single scheme whatever the BarWidth: a tick and YearConvert's
                // text at each "01" bar whose predecessor had another label.
                case KLineCycle.CycleMonth:        //月
                    #region     月线
                    // The seeding read happens before the loop, so it needs KData[CurrentIndex -
                    // 1] or KData[CurrentIndex] to exist even if CurrentNumber is 0.
                    if (TmpKlineContainer.CurrentIndex > 0)
                    {
                        UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                    }
                    else
                    {
                        UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                    }
                    // The loop bound is CurrentNumber alone; the KData.Count test inside stops it
                    // early when the window reaches past the data.
                    for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                    {
                        int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                        if (intIndex >= TmpKlineContainer.KData.Count)
                        {
                            return;
                        }
                        int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                        string NewUpdateTime = MonthConvert(NewUpdateDate);
                        // Any label other than "01" draws nothing, so on this axis only year marks
                        // appear.
                        if (NewUpdateTime == "01" && UpdateTime != NewUpdateTime)
                        {
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                            if (JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                            {
                                Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                            }
                        }
                        // The reference follows every bar, keeping the "01" test tied to the
                        // immediate predecessor.
                        UpdateTime = NewUpdateTime;
                    }
                    #endregion
                    break;
                // One-minute bars, in seven BarWidth bands from >= 25 down to < 1. In the wider
                // bands a bar on the same date as its predecessor shows its close time as H:MM and
                // the first bar of a new date shows M/DD. Narrower bands thin the time ticks to
                // even minutes, multiples of 5, 10 or 30, then whole hours, and below width 1 only
                // date changes are marked.
                case KLineCycle.CycleMint1:        //分
                    #region     1分线
                    // Band >= 25: every bar is ticked. A date equal to the previous bar's gives
                    // the time text in BrushColorKlineTrendCor; a new date gives M/DD in
                    // BrushColorSame. At CurrentIndex 0 the first bar is compared with itself, so
                    // it always gets a time label.
                    if (TmpKlineContainer.BarWidth >= 25)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            // The reference date is the bar just left of the window, so the first
                            // visible bar gets M/DD only when the date changes across the left
                            // edge.
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            // Date and close time are both read for each bar; the time only
                            // matters when the date is unchanged.
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            // Slot position as in every other pass; with CoordXArea.X 10 and
                            // BarWidth 30, slot 1 sits at 10 + 3.25 * 30 + 1 = 108.5.
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                            // Time text: KCloseTime 93500 gives 93500 / 10000 = 9 and 93500 %
                            // 10000 / 100 = 35, printed "9:35"; D2 pads a minute of 5 to "05". The
                            // same string is built twice, once to measure and once to draw, so a
                            // format change must be made in both places.
                            if (tmpDate == tmpKData && JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                            {
                                Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                            }
                            else if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                            {
                                Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                            }
                            // The reference moves on every bar, so only the first bar after a date
                            // change gets the M/DD label.
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 15 <= BarWidth < 25: on an unchanged date, only bars whose minute field
                    // is even are ticked (minute 34 yes, 35 no), and a close time of 150000 is
                    // skipped. The first bar of a new date is always ticked with M/DD; all other
                    // bars get neither tick nor label.
                    if (TmpKlineContainer.BarWidth < 25 && TmpKlineContainer.BarWidth >= 15)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // 150000 has minute field 0 and would otherwise pass the even test;
                            // the explicit inequality keeps it unmarked. A bar at the start of a
                            // new date skips this branch and falls to the date branch below.
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 2 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                // This branch needs only a date change and ignores the minute
                                // filter, so every new date is marked whatever its close time.
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            // Moved for every bar, including those that got no mark, so the date
                            // test always looks at the immediate predecessor.
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 8 <= BarWidth < 15: time ticks thin to minutes divisible by 5 (minute
                    // 35 yes, 32 no), with 150000 still excluded.
                    if (TmpKlineContainer.BarWidth < 15 && TmpKlineContainer.BarWidth >= 8)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // Example: KCloseTime 104500 has minute field 45, and 45 % 5 is 0, so
                            // on an unchanged date it is ticked and labelled "10:45".
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 5 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }

                    }
                    // Band 4 <= BarWidth < 8: time ticks only at minutes divisible by 10, so
                    // 104500 no longer qualifies but 105000 does, as "10:50".
                    if (TmpKlineContainer.BarWidth < 8 && TmpKlineContainer.BarWidth >= 4)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 10 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }

                    }
                    // Band 2 <= BarWidth < 4: time ticks only where the minute field is 0 or 30,
                    // such as "13:30"; 150000 stays excluded.
                    if (TmpKlineContainer.BarWidth < 4 && TmpKlineContainer.BarWidth >= 2)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 30 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }

                    }
                    // Band 1 <= BarWidth < 2: time ticks only where the minute field is 0, so
                    // values like 100000 and 140000 print "10:00" and "14:00"; 150000 stays
                    // excluded.
                    if (TmpKlineContainer.BarWidth < 2 && TmpKlineContainer.BarWidth >= 1)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }

                    }
                    // Band BarWidth < 1: no time labels at all and the close time is not read.
                    // Only the first bar of each new date is ticked and labelled M/DD, here in
                    // BrushColorKlineTrendCor rather than BrushColorSame.
                    if (TmpKlineContainer.BarWidth < 1)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // With the time filter gone, a run of bars on one date gives exactly
                            // one tick, at its first visible bar (or none if the run began left of
                            // the window).
                            if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    #endregion
                    break;
                // Thirty-minute bars, in bands split at 25, 15 and 4. Wide bars show times at
                // minute 0 or 30 (>= 25) or on the hour (15 to 25), 4 < BarWidth < 15 marks only
                // date changes, and BarWidth <= 4 switches to the MonthConvert label scheme.
                case KLineCycle.CycleMint30:
                    #region     30分线
                    if (TmpKlineContainer.BarWidth >= 25)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // Band >= 25: on an unchanged date, bars whose minute field is 0 or 30
                            // are ticked. There is no 150000 exclusion in this band, so such a
                            // close time is labelled "15:00".
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 30 == 0)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 15 <= BarWidth < 25: on an unchanged date, only whole hours are ticked,
                    // with 150000 excluded; new dates still get M/DD.
                    if (TmpKlineContainer.BarWidth < 25 && TmpKlineContainer.BarWidth >= 15)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 4 < BarWidth < 15: only date changes are marked, with M/DD in
                    // BrushColorKlineTrendCor. Exactly 4 falls into the month-label band below.
                    if (TmpKlineContainer.BarWidth < 15 && TmpKlineContainer.BarWidth > 4)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band BarWidth <= 4: ticks follow a change in the MonthConvert label instead
                    // of the date, and "01" is written as YearConvert's text, as in the daily
                    // middle band.
                    if (TmpKlineContainer.BarWidth <= 4)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            // Unlike the intraday passes above, this comparison uses the
                            // month-label reference seeded from the Month field, not the combined
                            // date.
                            if (NewUpdateTime != UpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    #endregion
                    break;
                // Fifteen-minute bars, in bands split at 25, 15, 6 and 2, stepping from
                // quarter-hour times through half-hours and whole hours to date-only marks and
                // finally month labels.
                case KLineCycle.CycleMint15:        //分
                    #region     15分线
                    if (TmpKlineContainer.BarWidth >= 25)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }

                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // Band >= 25: on an unchanged date, minutes 0, 15, 30 and 45 are
                            // ticked; 150000 is not excluded here.
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 15 == 0)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 15 <= BarWidth < 25: minutes 0 and 30 only, with 150000 excluded.
                    if (TmpKlineContainer.BarWidth < 25 && TmpKlineContainer.BarWidth >= 15)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }

                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 30 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 6 <= BarWidth < 15: whole hours only.
                    if (TmpKlineContainer.BarWidth < 15 && TmpKlineContainer.BarWidth >= 6)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // Both 150000 and 100000 are excluded here, so the ticks that would
                            // read "15:00" and "10:00" are dropped while other whole hours such as
                            // "11:00" remain.
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 == 0 && KCloseTime != 150000 && KCloseTime != 100000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 2 < BarWidth < 6: only date changes are marked, in
                    // BrushColorKlineTrendCor; exactly 2 belongs to the band below.
                    if (TmpKlineContainer.BarWidth < 6 && TmpKlineContainer.BarWidth > 2)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band BarWidth <= 2: the MonthConvert label scheme, with a tick at each label
                    // change and YearConvert's text for "01".
                    if (TmpKlineContainer.BarWidth <= 2)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime != UpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    #endregion
                    break;
                // Five-minute bars, in six bands split at 25, 15, 8, 4 and 0.5.
                case KLineCycle.CycleMint5:        //分
                    #region     5分线
                    if (TmpKlineContainer.BarWidth >= 25)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // Band >= 25: on an unchanged date, bars with a minute field divisible
                            // by 5 are ticked; 150000 is not excluded.
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 5 == 0)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    if (TmpKlineContainer.BarWidth < 25 && TmpKlineContainer.BarWidth >= 15)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // Band 15 <= BarWidth < 25: minutes divisible by 10, with 150000
                            // excluded; 105500 is skipped and 110000 prints "11:00".
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 10 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    if (TmpKlineContainer.BarWidth < 15 && TmpKlineContainer.BarWidth >= 8)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            // Band 8 <= BarWidth < 15: minutes 0 and 30, with 150000 excluded.
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 % 30 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 4 <= BarWidth < 8: whole hours, with 150000 excluded; unlike the
                    // 15-minute hour band, 100000 is kept.
                    if (TmpKlineContainer.BarWidth < 8 && TmpKlineContainer.BarWidth >= 4)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate == tmpKData && KCloseTime % 10000 / 100 == 0 && KCloseTime != 150000)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 0.5 < BarWidth < 4: only date changes are marked, in
                    // BrushColorKlineTrendCor.
                    if (TmpKlineContainer.BarWidth < 4 && TmpKlineContainer.BarWidth > 0.5)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band BarWidth <= 0.5: the MonthConvert label scheme.
                    if (TmpKlineContainer.BarWidth <= 0.5)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime != UpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    #endregion
                    break;
                // Sixty-minute bars, in three bands split at 25 and 8.
                case KLineCycle.CycleMint60:        //分
                    #region     60分线
                    // Band >= 25: every bar gets a tick with no condition, and an if/else picks
                    // its text: the time when the date matches the previous bar, M/DD otherwise.
                    // There is no minute filter and no 150000 exclusion.
                    if (TmpKlineContainer.BarWidth >= 25)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                            // Because the tick is drawn above with no condition, every visible bar
                            // is marked even when neither text fits.
                            if (tmpDate == tmpKData)
                            {
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else
                            {
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 8 < BarWidth < 25: only date changes are marked; exactly 8 falls into
                    // the month-label band.
                    if (TmpKlineContainer.BarWidth < 25 && TmpKlineContainer.BarWidth > 8)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band BarWidth <= 8: the MonthConvert label scheme.
                    if (TmpKlineContainer.BarWidth <= 8)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime != UpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    #endregion
                    break;
                // 120-minute bars: the same three schemes as the 60-minute case, with the lower
                // split moved from 8 to 15.
                case KLineCycle.CycleMint120:        //分
                    #region     120分线
                    // Band >= 25: every bar is ticked and labelled with its time or, on a date
                    // change, its M/DD.
                    if (TmpKlineContainer.BarWidth >= 25)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            int KCloseTime = KlineAndTrendCommonTool.CombineKlineDataTime(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                            // At CurrentIndex 0 the first bar's date is compared with itself, so
                            // it shows a time rather than a date.
                            if (tmpDate == tmpKData)
                            {
                                if (JudgeOutOfBorder(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(KCloseTime / 10000 + ":" + (KCloseTime % 10000 / 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            else
                            {
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band 15 < BarWidth < 25: only date changes are marked; exactly 15 falls into
                    // the month-label band below.
                    if (TmpKlineContainer.BarWidth < 25 && TmpKlineContainer.BarWidth > 15)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1]);
                        }
                        else
                        {
                            tmpKData = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex]);
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int tmpDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                            if (tmpDate != tmpKData)
                            {
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));
                                if (JudgeOutOfBorder(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(tmpDate % 10000 / 100 + "/" + (tmpDate % 10000 % 100).ToString("D2"), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                            }
                            tmpKData = tmpDate;
                        }
                    }
                    // Band BarWidth <= 15: the MonthConvert label scheme.
                    if (TmpKlineContainer.BarWidth <= 15)
                    {
                        if (TmpKlineContainer.CurrentIndex > 0)
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex - 1].Month.ToString();
                        }
                        else
                        {
                            UpdateTime = TmpKlineContainer.KData[TmpKlineContainer.CurrentIndex].Month.ToString();
                        }
                        for (int iDrawLine = 0; iDrawLine < TmpKlineContainer.CurrentNumber; iDrawLine++)
                        {
                            int intIndex = TmpKlineContainer.CurrentIndex + iDrawLine;
                            if (intIndex >= TmpKlineContainer.KData.Count)
                            {
                                return;
                            }
                            int NewUpdateDate = KlineAndTrendCommonTool.CombineKlineDataDate(TmpKlineContainer.KData[intIndex]);
                            string NewUpdateTime = MonthConvert(NewUpdateDate);
                            if (NewUpdateTime != UpdateTime)
                            {
                                float locationX = CoordXArea.X + ((1.75f + 1.5f * iDrawLine) * TmpKlineContainer.BarWidth) + 1;
                                Graph.DrawLine(QuoteDrawService.PenTrendFrame, new PointF(locationX, CoordXArea.Y), new PointF(locationX, CoordXArea.Y + 5));

                                if (NewUpdateTime == "01" && JudgeOutOfBorder(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(YearConvert(NewUpdateDate), QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorSame, locationX, CoordXArea.Y);
                                }
                                else if (JudgeOutOfBorder(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, locationX, Graph))
                                {
                                    Graph.DrawString(NewUpdateTime, QuoteFontManager.CurrentQuoteFont.FontArial9, QuoteDrawService.BrushColorKlineTrendCor, locationX, CoordXArea.Y);
                                }
                                UpdateTime = NewUpdateTime;
                            }
                        }
                    }
                    #endregion
                    break;
            }
        }
        #endregion
        #region
        /// <summary>
        /// 检查绘制的文字显示去范围是否超出框
        /// </summary>
        /// <param name="str">显示文字</param>
        /// <param name="font">字体</param>
        /// <param name="posiX">文字绘画X坐标</param>
        /// <param name="gra">绘画工具类</param>
        /// <returns>超出了返回false</returns>
        private Boolean JudgeOutOfBorder(String str, Font font, float posiX, Graphics gra)
        {

            // Starts as true, and only the right edge is ever checked, so text starting left of
            // CoordXArea.X is never refused.
            Boolean flag = true;
            // Measured with the same font the caller draws with, so the check matches the width
            // actually painted.
            float drawWeith = gra.MeasureString(str, font).Width;
            // Refuses text whose right end passes CoordXArea's right edge. With CoordXArea.X 0 and
            // Width 300, text 20 wide at posiX 285 ends at 305 and is refused; at posiX 280 it
            // ends exactly at 300 and is accepted, because the test is strictly greater. An empty
            // string always passes.
            if (!string.IsNullOrEmpty(str) && posiX + drawWeith > CoordXArea.X + CoordXArea.Width)
            {
                flag = false;
            }
            return flag;
        }
        #endregion
        #endregion
        #region 释放资源
        /// <summary>
        /// 释放x轴图的所有资源
        /// </summary>
        public override void Dispose()
        {
            // The null test covers a container cleared through the public setter.
            if (CorXButContainer != null)
            {
                CorXButContainer.Dispose();
            }
            // The button container is disposed first, then the base class's Dispose runs.
            base.Dispose();
        }
        #endregion
    }
}
