using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using LorreNor;
using SolveZa.Service;

namespace SolveZa.KLineComponent
{
    using System.Windows.Forms;
    using SolveZa.KLineDrawTools;
    using DalsaVexInd;

    /// <summary>
    /// K线和指标的分图类
    /// </summary>
    public class KLineQuoteChartBase : KLineBase
    {
        #region 变量属性

        /// <summary>
        /// 记录显示与否
        /// </summary>
        private bool _quoteAverFlag;

        /// <summary>
        /// 绘图对象
        /// </summary>
        private DrawBase _drawObj;

        /// <summary>
        /// 是否当前活动窗口，用于设定各个子窗口的状态栏的颜色
        /// </summary>
        public bool ChartActiveFlag;

        /// <summary>
        /// 判断当前窗口是否被选中
        /// </summary>
        public bool ChartSelectOrNot;

        /// <summary>
        /// 记录最大最小需要被显示否
        /// </summary>
        public bool ShowMaxAndMinValue;

        /// <summary>
        /// 记录是否显示资讯
        /// </summary>
        public bool ShowNewsFlag;

        /// <summary>
        /// 记录最小值索引
        /// </summary>
        public int MinPriceIndex = -1;

        /// <summary>
        /// 记录最大值索引
        /// </summary>
        public int MaxPriceIndex = -1;

        /// <summary>
        /// 记录图形类型
        /// </summary>
        public ChartType chartType;

        /// <summary>
        /// 坐标轴类型
        /// </summary>
        private CoordType _corType;

        /// <summary>
        /// 最大值
        /// </summary>
        public double AllMaxQuota;

        /// <summary>
        /// 最小值
        /// </summary>
        public double AllMinQuota;

        /// <summary>
        /// buffer地址
        /// </summary>
        private IntPtr bufferIntPtr = IntPtr.Zero;

        /// <summary>
        /// 均线菜单
        /// </summary>
        private ContextMenuStrip _menuStripAve;

        /// <summary>
        /// Menu item that opens the parameter dialog for the moving averages. Only
        /// IntialButMenuStrip creates it, so it exists on the main chart alone. QuoteAveFlag and
        /// SetMainChartIndicator enable it while MA is shown and disable it while MA is hidden.
        /// </summary>
        public ToolStripMenuItem MenuItemSetAve;
        /// <summary>
        /// Toggle item whose caption switches between the show and hide texts; its click handler
        /// inverts QuoteAveFlag. Sub-panels never build the menu, so on them this stays null.
        /// </summary>
        public ToolStripMenuItem MenuItemHideShow;

        /// <summary>
        /// 设置参数窗口
        /// </summary>
        private FormSetPara _frmSetPara;

        /// <summary>
        /// 指标公式列表窗口
        /// </summary>
        private FormulaUI.FrmFormulaList _frmFormulaList;

        /// <summary>
        /// 是否已确认或恢复默认参数
        /// </summary>
        private bool _flagConfirm;

        /// <summary>
        /// 显示或隐藏均线
        /// </summary>
        public bool QuoteAveFlag
        {
            get
            {
                return this._quoteAverFlag;
            }
            set
            {
                // The flag is stored first because IntialButMenuStrip and SetMainChartIndicator
                // read it back. Showing adds a fresh MA indicator; hiding removes the first entry
                // named MA. Both branches rewrite MenuItemHideShow and MenuItemSetAve, so this
                // setter may only run on a chart whose menu items were built by
                // IntialButMenuStrip.
                this._quoteAverFlag = value;
                if (this._quoteAverFlag)
                {
                    // On the main chart, ChangeIndicator sends a main-location indicator to
                    // SetMainChartIndicator. That method drops any existing entry with the same
                    // formula type (ftTechnique here) before appending this one, and the chart's
                    // indicator data is then recalculated.
                    Indicator indicator = new Indicator(Formulatype.ftTechnique, "MA")
                    {
                        PicCor = CoordinateType.csMainCoordinate,
                        PicLoc = PicLocationType.plmain
                    };
                    this.ChangeIndicator(indicator);
                    this.MenuItemHideShow.Text = ("隐藏均线");
                    this.MenuItemSetAve.Enabled = true;
                }
                else
                {
                    // Linear search by name. Only the first MA entry is removed, even if there are
                    // more. When none is found the list is left as it is, and the menu is still
                    // switched to the show state.
                    int index = -1;
                    for (int i = 0; i < this.Data.Count; i++)
                    {
                        if (this.Data[i].IndicatorName == "MA")
                        {
                            index = i;
                            break;
                        }
                    }
                    if (index != -1)
                    {
                        // RemoveIndicator only takes the entry out of Data and does no
                        // recalculation or repaint, so callers such as MenuItemHideShowClick
                        // invalidate the container afterwards.
                        this.RemoveIndicator(this.Data[index]);
                    }
                    this.MenuItemHideShow.Text = ("显示均线");
                    this.MenuItemSetAve.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 按钮容器
        /// </summary>
        public ButtonContainer ChartButtonContainer;

        /// <summary>
        /// 设置均线
        /// </summary>
        private TitleButton _butSetAverge;

        /// <summary>
        /// 坐标轴类型
        /// </summary>
        public CoordType CorType
        {
            get
            {
                return this._corType;
            }
            set
            {
                // The field is stored before SetCorTypeChecked runs, because that method switches
                // on CorType to decide which container menu item to tick. With no parent
                // container, or no coordinate menu items, it does nothing.
                this._corType = value;
                this.SetCorTypeChecked();
            }
        }

        /// <summary>
        /// 绘图队列
        /// </summary>
        public GraphicsList GList;

        /// <summary>
        /// 是否需要重设绘图队列的位置
        /// </summary>
        public bool ResetPointsFlag;

        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="chartTypePara">K线和指标的类型</param>
        public KLineQuoteChartBase(ChartType chartTypePara)
        {
            // chartType must be assigned before ButtonContainerAddItem, which branches on it to
            // build either the sub-panel buttons or the main-panel average button and menu.
            this.chartType = chartTypePara;
            this.ButtonContainerAddItem();
        }

        /// <summary>
        /// 向容器里加入按钮
        /// </summary>
        private void ButtonContainerAddItem()
        {
            // A new container is made on each call, and its height of 15 matches the ButtonHeight
            // given to every button below.
            this.ChartButtonContainer = new ButtonContainer { ButtonContainerHeight = 15 };
            // Every chart type other than Main gets four action buttons. The Main chart instead
            // gets a single set-average button, which is only created here and is placed into the
            // container later by ButtonContainerAddMainItem.
            if (this.chartType != ChartType.Main)
            {
                TitleButton closeButton = new TitleButton
                                              {
                                                  ButtonName = "X",
                                                  ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                                                  ButIneffectiveBru =
                                                      QuoteDrawService.
                                                      BrushKlineButtonTextNormalColor,
                                                  ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                                                  ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                                                  ButtonHeight = 15,
                                                  SubButtonWidth = 15
                                              };
                TitleButton changeParaButton = new TitleButton
                                                   {
                                                       ButtonName = "改参数",
                                                       ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                                                       ButIneffectiveBru =
                                                           QuoteDrawService.
                                                           BrushKlineButtonTextNormalColor,
                                                       ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                                                       ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                                                       ButtonHeight = 15
                                                   };
                TitleButton addIndexButton = new TitleButton
                                                 {
                                                     ButtonName = "加指标",
                                                     ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                                                     ButIneffectiveBru =
                                                         QuoteDrawService.
                                                         BrushKlineButtonTextNormalColor,
                                                     ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                                                     ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                                                     ButtonHeight = 15
                                                 };
                TitleButton changeIndexButton = new TitleButton
                                                    {
                                                        ButtonName = "换指标",
                                                        ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn,
                                                        ButIneffectiveBru =
                                                            QuoteDrawService.
                                                            BrushKlineButtonTextNormalColor,
                                                        ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                                                        ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                                                        ButtonHeight = 15
                                                    };
                //绑定指标相关的点击事件
                closeButton.But_OnClick += this.BtnCloseClick;
                changeParaButton.But_OnClick += this.ButUpdateParaOnClick;
                addIndexButton.But_OnClick += this.ButAddIndexOnClick;
                changeIndexButton.But_OnClick += this.ButChangeIndexOnClick;
                //按顺序添加各个按钮
                this.ChartButtonContainer.RightButtonList.Add(closeButton);
                // Counting the close button added just before, RightButtonList ends up ordered
                // close, change indicator, add indicator, change parameters, which differs from
                // the order in which the buttons were created.
                this.ChartButtonContainer.RightButtonList.Add(changeIndexButton);
                this.ChartButtonContainer.RightButtonList.Add(addIndexButton);
                this.ChartButtonContainer.RightButtonList.Add(changeParaButton);
            }
            else
            {
                //创建设置均线按钮
                this._butSetAverge = new TitleButton
                                          {
                                              ButtonName = "设置均线",
                                              SufButtonName = "▼",
                                              ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor,
                                              ButEffectiveBru =
                                                  QuoteDrawService.BrushColorTopBannerMenuOn,
                                              ButIneffectiveBru =
                                                  QuoteDrawService.
                                                  BrushKlineButtonTextNormalColor,
                                              ButBgBruNormal = QuoteDrawService.BrushColorBackGround,
                                              ButtonHeight = 15,
                                              SubButtonWidth = 11
                                          };
                // The button body and its suffix arrow open the same context menu. The menu is
                // built immediately afterwards, so _menuStripAve exists before any click can reach
                // BtnSetParaClick.
                this._butSetAverge.But_OnClick += this.BtnSetParaClick;
                this._butSetAverge.SufBut_OnClick += this.BtnSetParaClick;
                //主图菜单
                this.IntialButMenuStrip();
            }
        }

        /// <summary>
        /// 按钮容器加主图参数设置的菜单
        /// </summary>
        public void ButtonContainerAddMainItem()
        {
            // Only the main chart has _butSetAverge, so on sub-panels this is a no-op. Each call
            // appends the button again, so calling it twice lists the button twice.
            if (this.ChartButtonContainer != null && this._butSetAverge != null)
            {
                this.ChartButtonContainer.RightButtonList.Add(this._butSetAverge);
            }
        }

        /// <summary>
        /// 加指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButAddIndexOnClick(object sender, MouseEventArgs e)
        {
            // The container is limited to six horizontal panels. At six, the add is refused with a
            // message and no dialog opens.
            if (((KLineContainer)this.ParentControl).HNumPanels == 6)
            {
                MessageBox.Show("当前窗口不能再插入更多分析指标，请先在插入前，删除一些曲线！");
                return;
            }
            // Kept in a field because FormAddOnTransportFormula, which is raised from inside the
            // modal dialog, closes this same instance after inserting the chosen indicator.
            // ShowDialog blocks until the dialog closes, and the form is disposed after that.
            this._frmFormulaList = new FormulaUI.FrmFormulaList();
            this._frmFormulaList.OnTransportFormula += this.FormAddOnTransportFormula;
            this._frmFormulaList.ShowDialog();
            this._frmFormulaList.Dispose();
        }

        /// <summary>
        /// 指标公式新增指标
        /// </summary>
        /// <param name="f"></param>
        public void FormAddOnTransportFormula(Formula f)
        {
            // Each selection builds a new Indicator straight from the chosen formula.
            Indicator selectedIndicator = this.GetIndicatorByFormula(f);
            // An indicator meant for its own inner window opens one more panel. With HNumPanels at
            // 3, count is 4 and ShowChartList[3], the next unused slot, receives the indicator.
            // Any other placement goes to ShowChartList[0] through that chart's ChangeIndicator
            // routing.
            if (selectedIndicator.PicLoc == PicLocationType.plindepinnerwnd)
            {
                // HNumPanels is raised only after ChangeHPanelCount and GetAndDealKData have run,
                // so the field still holds the old count while those calls execute.
                int count = ((KLineContainer)this.ParentControl).HNumPanels + 1;
                ((KLineContainer)this.ParentControl).ShowChartList[count - 1].ChangeIndicator(selectedIndicator);
                ((KLineContainer)this.ParentControl).ChangeHPanelCount(count);
                ((KLineContainer)this.ParentControl).GetAndDealKData();
                ((KLineContainer)this.ParentControl).HNumPanels += 1;
            }
            else
            {
                ((KLineContainer)this.ParentControl).ShowChartList[0].ChangeIndicator(selectedIndicator);
            }
            // Closes the list dialog opened by ButAddIndexOnClick, which ends its ShowDialog call.
            // This handler therefore relies on _frmFormulaList being that open instance.
            this._frmFormulaList.Close();
            ((KLineContainer)this.ParentControl).InvokeInvalidate();
        }

        /// <summary>
        /// 指标公式更新指标
        /// </summary>
        /// <param name="f"></param>
        public void FormUpdateOnTransportFormula(Formula f)
        {
            // Handler for the change-indicator dialog. When some chart is selected, or when the
            // formula belongs on the main panel, the indicator goes through this chart's
            // ChangeIndicator routing. Only with no selection and a non-main placement is a new
            // panel appended, and only while fewer than six exist; at six the choice is dropped
            // without a message.
            KLineQuoteChartBase selectedChart = ((KLineContainer)this.ParentControl).GetSelectedChart();
            Indicator selectedIndicator = this.GetIndicatorByFormula(f);
            if ((selectedChart != null) ||
                ((selectedChart == null) && (selectedIndicator.PicLoc == PicLocationType.plmain)))
            {
                // A second Indicator is built from the formula here. selectedIndicator is used
                // only for the placement test above.
                this.ChangeIndicator(this.GetIndicatorByFormula(f));
            }
            else
            {
                if (((KLineContainer)this.ParentControl).HNumPanels < 6)
                {
                    int count = ((KLineContainer)this.ParentControl).HNumPanels + 1;
                    ((KLineContainer)this.ParentControl).ShowChartList[count - 1].ChangeIndicator(this.GetIndicatorByFormula(f));
                    ((KLineContainer)this.ParentControl).ChangeHPanelCount(count);
                    ((KLineContainer)this.ParentControl).GetAndDealKData();
                    ((KLineContainer)this.ParentControl).HNumPanels += 1;
                }
            }
            ((KLineContainer)this.ParentControl).InvokeInvalidate();
        }

        /// <summary>
        /// 换指标
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButChangeIndexOnClick(object sender, MouseEventArgs e)
        {
            // Unlike the add flow, this dialog is held in a local, and
            // FormUpdateOnTransportFormula does not close it.
            FormulaUI.FrmFormulaList frmFormulaList = new FormulaUI.FrmFormulaList();
            frmFormulaList.OnTransportFormula += this.FormUpdateOnTransportFormula;
            frmFormulaList.ShowDialog();
            frmFormulaList.Dispose();
        }

        /// <summary>
        /// 设置均线参数按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void BtnSetParaClick(object sender, MouseEventArgs e)
        {
            // Pops up the average menu at the click coordinates on the grandparent control,
            // ParentControl.ParentControl. It then clears the button's body and suffix highlight
            // flags.
            this._menuStripAve.Show(this.ParentControl.ParentControl, e.X, e.Y);
            this._butSetAverge.ButEffective = false;
            this._butSetAverge.SufEffective = false;
        }

        /// <summary>
        /// 修改参数时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButUpdateParaOnClick(object sender, MouseEventArgs e)
        {
            this.ShowChangeParaForm();
        }

        /// <summary>
        /// 关闭按钮的点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnCloseClick(object sender, MouseEventArgs e)
        {
            // Highlight flags on both button lists are cleared first, and then the container's
            // RemoveIndicator takes the indicator away.
            this.SetCloseButtonEffective(this.ChartButtonContainer.RightButtonList);
            this.SetCloseButtonEffective(this.ChartButtonContainer.LeftButtonList);
            ((KLineContainer)this.ParentControl).RemoveIndicator();
        }

        /// <summary>
        /// 设置参数的相关按钮
        /// </summary>
        public void IntialButMenuStrip()
        {
            // Builds the two-item average menu. It is reached from the constructor for the main
            // chart while _quoteAverFlag is still false, so the menu starts with the show caption
            // and a disabled parameter item. Item sizes are fixed pixel values.
            this._menuStripAve = new ContextMenuStrip();
            this.MenuItemSetAve = new ToolStripMenuItem();
            this.MenuItemHideShow = new ToolStripMenuItem();
            //
            // _menuStripAve
            // 
            this._menuStripAve.Items.AddRange(new ToolStripItem[]
                                                    {
                                                        this.MenuItemSetAve,
                                                        this.MenuItemHideShow
                                                    });
            this._menuStripAve.Name = "_menuStripAve";
            this._menuStripAve.Size = new System.Drawing.Size(151, 71);
            // 
            // MenuItemSetAve
            // 
            this.MenuItemSetAve.Name = "MenuItemSetAve";
            this.MenuItemSetAve.Size = new System.Drawing.Size(150, 22);
            this.MenuItemSetAve.Text = "设置参数";
            this.MenuItemSetAve.Click += this.MenuItemSetAveClick;
            // 
            // MenuItemHideShow
            // 
            this.MenuItemHideShow.Name = "MenuItemHideShow";
            this.MenuItemHideShow.Size = new System.Drawing.Size(150, 22);
            if (this.QuoteAveFlag)
            {
                this.MenuItemHideShow.Text = ("隐藏均线");
                this.MenuItemSetAve.Enabled = true;
            }
            else
            {
                this.MenuItemHideShow.Text = ("显示均线");
                this.MenuItemSetAve.Enabled = false;
            }
            this.MenuItemHideShow.Click += this.MenuItemHideShowClick;
        }

        /// <summary>
        /// 点参数得菜单，进入参数设置窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemSetAveClick(object sender, EventArgs e)
        {
            this.ShowChangeParaForm();
        }

        /// <summary>
        /// 显示隐藏菜单的相关处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MenuItemHideShowClick(object sender, EventArgs e)
        {
            // Inverts QuoteAveFlag through its setter, which adds or removes the MA indicator and
            // updates both menu items. The repaint is requested here because the setter does not
            // invalidate anything itself.
            if (!this.QuoteAveFlag)
            {
                this.QuoteAveFlag = true;
            }
            else
            {
                this.QuoteAveFlag = false;
            }
            ((KLineContainer)this.ParentControl).InvokeInvalidate();
        }

        #region 设置参数的相关操作

        /// <summary>
        /// 最后一次修改的公式
        /// </summary>
        private Formula _tempFormula;

        /// <summary>
        /// 最后一次修改的参数
        /// </summary>
        private FormulaPara[] _tempParaData;

        /// <summary>
        /// 根据修改的参数重设指标参数
        /// </summary>
        /// <param name="selectIndicatorIndex"></param>
        private void SetParaIndexParaChanged(int selectIndicatorIndex)
        {
            // Live preview while the dialog is open. The indicator's current ParaData is written
            // into a new unmanaged buffer and saved with SaveFormula only, with no database write.
            // The rewritten formula is stored back on the indicator, and only that indicator is
            // recalculated. Every call allocates a fresh buffer through ChangePara and repoints
            // bufferIntPtr at it.
            FormulaPara[] tempData = this.Data[selectIndicatorIndex].ParaData;
            this.ChangePara(tempData, ref this._tempFormula,false);
            this.Data[selectIndicatorIndex].Formula = this._tempFormula;
            this.CalcluateSingleIndicator(this.Data[selectIndicatorIndex]);
            ((KLineContainer)this.ParentControl).InvokeInvalidate();
        }

        /// <summary>
        /// 修改参数并保持参数对应指标的类
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButConfrimOnClick(object sender, EventArgs e)
        {
            // Every numeric box must lie in the closed range 0 to 999. The first box outside it
            // shows a message giving its 1-based position and returns, which leaves the dialog
            // open with nothing saved; a third box holding 1200 reports position 3.
            for (int i = 0; i < this._frmSetPara._numericUpDownList.Count; i++)
            {
                if ((this._frmSetPara._numericUpDownList[i].Value < 0) || (this._frmSetPara._numericUpDownList[i].Value > 999))
                {
                    MessageBox.Show("第"+(i+1)+"参数值["+this._frmSetPara._numericUpDownList[i].Value+"]超过取值范围[0.00~999.00],请重新输入");
                    return;
                }
            }
            // _tempFormula.para still points at the buffer written by the last preview, so the
            // database save has to come before that buffer is released just below. If no preview
            // ran, the formula keeps the para pointer it was loaded with.
            DllImportHelper.SaveFormulaToDB(ref this._tempFormula);
            if (this.bufferIntPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this.bufferIntPtr);
                this.bufferIntPtr = IntPtr.Zero;
            }
            // FrmSetParaClosed is hooked to the dialog's Shell.Closing and checks this flag to
            // skip the revert, so the flag must already be true when closing starts.
            this._flagConfirm = true;
            this._frmSetPara.Close();
        }

        /// <summary>
        /// 点击恢复默认参数后的相关处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButRestoreDefaultOnClick(object sender, EventArgs e)
        {
            // Restoring defaults counts as a confirmation, so the close handler will not undo it.
            // The formula's unmanaged para array is read into a FormulaPara array. For each
            // parameter, only the user-value slot selected by the container's IndexCycle is reset
            // to its default.
            this._flagConfirm = true;
            FormulaPara[] tempPara = DllImportHelper.ConvertToArray<FormulaPara>(this._tempFormula.para, this._tempFormula.paracount);
            for (int i = 0; i < tempPara.Length; i++)
            {
                tempPara[i].uservalue[(int)((KLineContainer)this.ParentControl).IndexCycle] = tempPara[i].defvalue;
                if (i < this._frmSetPara._numericUpDownList.Count)
                {
                    // Only parameters that have a box are mirrored into the dialog. The cast to
                    // int drops any fraction, so a default of 12.5 shows as 12 while the parameter
                    // itself keeps 12.5.
                    this._frmSetPara._numericUpDownList[i].Value = (int)tempPara[i].defvalue;
                }
            }
            // With a valid indicator, the defaults are written to both the formula store and the
            // database at once (flagSaveToDB true). They are then assigned to the indicator, which
            // is recalculated. A later confirm saves to the database again.
            if (this._frmSetPara.IndicatorIndex != -1)
            {
                this.ChangePara(tempPara, ref this._tempFormula, true);
                this.Data[this._frmSetPara.IndicatorIndex].ParaData = tempPara;
                this.Data[this._frmSetPara.IndicatorIndex].Formula = this._tempFormula;
                this.CalcluateSingleIndicator(this.Data[this._frmSetPara.IndicatorIndex]);
            }
            ((KLineContainer)this.ParentControl).InvokeInvalidate();
        }

        /// <summary>
        /// 修改参数  
        /// </summary>
        /// <param name="tempPara">修改的参数</param>
        /// <param name="tempFormula">参数对应的公式</param>
        /// <param name="flagSaveToDB">true:写入数据库,false:写入阅览室</param>
        private void ChangePara(FormulaPara[] tempPara, ref Formula tempFormula,bool flagSaveToDB)
        {
            //分配内存空间
            int size = Marshal.SizeOf(typeof(FormulaPara));
            // One contiguous block of size × count bytes holds the marshalled array, with element
            // i starting at byte i × size. With a 40-byte struct and 3 parameters, the block is
            // 120 bytes and the elements start at 0, 40 and 80. bufferIntPtr is repointed to this
            // block, and ButConfrimOnClick and FrmSetParaClosed free whatever block it then points
            // at.
            this.bufferIntPtr = Marshal.AllocHGlobal(size * tempPara.Length);
            // 将数组元素逐个复制到分配的内存空间中
            for (int i = 0; i < tempPara.Length; i++)
            {
                IntPtr addr = new IntPtr(((IntPtr)this.bufferIntPtr).ToInt64() + i * size);
                // fDeleteOld is false because the freshly allocated memory holds no earlier
                // structure whose fields would need releasing.
                Marshal.StructureToPtr(tempPara[i], addr, false);
            }
            // The formula now refers to unmanaged memory owned by this chart. That memory stays
            // valid only until bufferIntPtr is freed on the confirm or revert path.
            tempFormula.para = this.bufferIntPtr;
            tempFormula.paracount = tempPara.Length;
            // 写入阅览室
            DllImportHelper.SaveFormula(ref tempFormula);
            if (flagSaveToDB)
            {
                DllImportHelper.SaveFormulaToDB(ref tempFormula);
            }
        }

        /// <summary>
        /// 关闭时间窗口的事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmSetParaClosed(object sender, EventArgs e)
        {
            // Runs while the dialog's shell is closing, and also serves as the confirm handler
            // when no indicator was chosen. After a confirm or restore, or when IndicatorIndex is
            // -1, nothing is reverted. The flag is cleared here so that the next dialog session
            // starts unconfirmed.
            if (this._flagConfirm || this._frmSetPara.IndicatorIndex == -1)
            {
                this._flagConfirm = false;
                return;
            }
            // On a plain close, put back the parameter copy and formula taken when the dialog
            // opened, in the reading room too, then recalculate. This undoes the live preview that
            // SetParaIndexParaChanged applied.
            this.ChangePara(this._tempParaData, ref this._tempFormula, false);
            this.Data[this._frmSetPara.IndicatorIndex].ParaData = this._tempParaData;
            this.Data[this._frmSetPara.IndicatorIndex].Formula = this._tempFormula;
            this.CalcluateSingleIndicator(this.Data[this._frmSetPara.IndicatorIndex]);
            // Releases the block that ChangePara allocated for the revert and zeroes the field, so
            // the next free test skips it.
            if (this.bufferIntPtr != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(this.bufferIntPtr);
                this.bufferIntPtr = IntPtr.Zero;
            } 
            ((KLineContainer)this.ParentControl).InvokeInvalidate();
        }

        /// <summary>
        /// 设置参数窗口
        /// </summary>
        private void ShowChangeParaForm()
        {
            // With no indicators there is nothing to edit, so no dialog is shown.
            if (this.Data == null || this.Data.Count <= 0)
            {
                return;
            }
            // The dialog decides which indicator to edit and exposes it as IndicatorIndex. A
            // negative value means none was chosen.
            this._frmSetPara = new FormSetPara(this.Data,((KLineContainer)this.ParentControl));
            // For a chosen indicator, a deep copy of its parameters is taken before any preview,
            // so that a plain close can put them back. The preview, confirm and restore handlers
            // are wired up here.
            if (this._frmSetPara.IndicatorIndex >= 0)
            {
                this._tempParaData = this.Data[this._frmSetPara.IndicatorIndex].ParaDataDeepCopy();
                this._frmSetPara.IndexParaChanged += this.SetParaIndexParaChanged;
                this._frmSetPara.ButConfirmClick += this.ButConfrimOnClick;
                this._frmSetPara.ButRestoreDefaultClick += this.ButRestoreDefaultOnClick;
                // For every formula type except ftConsole, the stored formula is read from the
                // database by type and name into _tempFormula. For ftConsole, _tempFormula keeps
                // whatever an earlier session left in it.
                if (this.Data[this._frmSetPara.IndicatorIndex].Formtype != Formulatype.ftConsole)
                {
                    //记录点击"恢复默认值"之前的公式和参数
                    DllImportHelper.GetDbFormulaByName(Convert.ToInt32(this.Data[this._frmSetPara.IndicatorIndex].Formtype),
                                                       this.Data[this._frmSetPara.IndicatorIndex].IndicatorName,
                                                       ref this._tempFormula);
                }
            }
            else
            {
                // With no indicator there is nothing to snapshot. Confirm is routed to
                // FrmSetParaClosed, which returns early because IndicatorIndex is -1.
                this._tempParaData = null;
                this._frmSetPara.IndexParaChanged += this.SetParaIndexParaChanged;
                this._frmSetPara.ButConfirmClick += this.FrmSetParaClosed;
            }
            // The closing hook is added for every session. ShowDialog blocks until the dialog
            // closes and the form is disposed right after, so _frmSetPara refers to a disposed
            // form until the next session starts.
            this._frmSetPara.Shell.Closing += this.FrmSetParaClosed;
            this._frmSetPara.ShowDialog();
            this._frmSetPara.Dispose();
        }
        #endregion
        #region 重写父类方法

        /// <summary>
        /// 设置图像矩形框大小
        /// </summary>
        public override void SetChartRect()
        {
            // The main chart reserves 15 pixels through SufDivideRightHeight and every other chart
            // reserves none. This value is set first, ahead of the area calculations.
            this.SufDivideRightHeight = 0;
            if (this.chartType == ChartType.Main)
            {
                this.SufDivideRightHeight = 15;
            }
            // The data, title and Y-axis areas are all derived from the same ClientRectangle on
            // every resize.
            base.DataArea = this.AdjustDataRect(ClientRectangle);
            base.TitleArea = this.AdjustTitleRect(ClientRectangle);
            base.CoordYArea = this.AdjustCoordYRect(ClientRectangle);
            // The drawing list takes the new data area as its bounds and is flagged, so that
            // DrawForeground recomputes its point positions once on the next paint.
            if (this.GList != null)
            {
                this.ResetPointsFlag = true;
                this.GList.ClientRectangle = this.DataArea;
            }
            // Bar width is then recomputed from the new width and the current bar count.
            this.AdjustData();
        }

        /// <summary>
        /// 重写父类背景绘制虚函数:画最大最小值,计算当前值对应的坐标
        /// </summary>
        /// <param name="graphics">画板</param>
        public override void DrawBackground(Graphics graphics)
        {
            // Any exception in the background pass is logged by its Source only, and the rest of
            // the pass is skipped.
            try
            {
                base.DrawBackground(graphics);
                KLineContainer pControl = (KLineContainer)this.ParentControl;
                // The base background is always drawn first. Axes and quotes also need a parent
                // container, a non-empty client area and at least one indicator.
                if ((pControl == null) || (this.ClientRectangle.Width <= 0) || (this.ClientRectangle.Height <= 0)
                    || (this.Data == null) || (this.Data.Count == 0))
                {
                    return;
                }
                if ((pControl.KData != null) && (pControl.KData.Count != 0))
                {
                    // The range has to be computed before drawing, because both the axis labels
                    // and the quote positions are scaled by AllMaxQuota and AllMinQuota.
                    this.CalMaxAndMin();
                    // NeedConvert is true for any non-main chart that has indicators. On such a
                    // chart, when the first indicator is VOL, the minimum is forced to 0 so that
                    // the volume axis starts at zero.
                    this.NeedConvert = false;
                    if (this.Data != null && this.Data.Count > 0 && this.chartType != ChartType.Main)
                    {
                        this.NeedConvert = true;
                        if (this.Data[0].IndicatorName == "VOL")
                        {
                            this.AllMinQuota = 0;
                        }
                    }
                    // 画坐标
                    if (this.HasCoordinateY)
                    {
                        // Each axis style is drawn only when the maximum is above 0. CalMaxAndMin
                        // starts the maximum at 0, so a window whose values are all zero or
                        // negative gets no axis labels, while its quotes are still drawn.
                        if (this.CorType == CoordType.Normal)
                        {
                            if (this.AllMaxQuota > 0)
                            {
                                this.DrawCoordinateY(graphics, this.AllMaxQuota, this.AllMinQuota, this.NeedConvert);
                            }
                        }
                        if (this.CorType == CoordType.Logarithmic)
                        {
                            if (this.AllMaxQuota > 0)
                            {
                                this.DrawCoordinateYLog(graphics, this.AllMaxQuota, this.AllMinQuota);
                            }
                        }
                        if (this.CorType == CoordType.Percentage)
                        {
                            if (this.AllMaxQuota > 0)
                            {
                                this.DrawCoordinateYPer(graphics, this.AllMaxQuota, this.AllMinQuota);
                            }
                        }
                    }
                    this.DrawQuota(graphics);
                }
            }
            catch (Exception ex)
            {
                LogUtilities.LogMessage(ex.Source);
            } 
        }

        /// <summary>
        /// 重写父类前景对象,画表格,画标题
        /// </summary>
        /// <param name="graphics">画板</param>
        public override void DrawForeground(Graphics graphics)
        {
            // Without a drawable area and at least one indicator, no lines, title or buttons are
            // drawn, and the base DrawForeground is skipped as well.
            if ((this.ClientRectangle.Width <= 0) || (this.ClientRectangle.Height <= 0) || (this.Data == null)
                || (this.Data.Count == 0))
            {
                return;
            }
            // The title area is filled with the background colour after DrawLine and before any
            // title text, so text from an earlier paint does not remain.
            this.DrawLine(graphics);
            graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.TitleArea);
            var container = (KLineContainer)this.ParentControl;
            // Without bar data only the cycle label is drawn. The value -1 tells DrawStockName to
            // start at the left edge of TitleArea.
            if ((container.KData == null) || (container.KData.Count == 0))
            {
                int stockInfoEndPos = -1;
                this.DrawStockName(graphics, ref stockInfoEndPos);
            }
            else
            {
                this.DrawQuoteTitle(graphics);
            }
            //画按钮容器
            if (container.HasTopReRec && this.TitleArea.Height != 0 && this.TitleArea.Width != 0)
            {
                // Button rectangles are laid out from the current TitleArea on every paint, and
                // only the right-hand list is drawn. Nothing is laid out when the container has no
                // top area or the title area is empty.
                this.ChartButtonContainer.ClientRectangle = this.TitleArea;
                this.ChartButtonContainer.SetButRectangle();
                this.ChartButtonContainer.DrawButtonContainer(graphics, this.ChartButtonContainer.RightButtonList);
            }
            // Positions are recomputed only once after a geometry change, which SetChartRect or
            // ZoomData flag. The flag is then cleared, and the list is drawn on every paint.
            if (this.GList != null)
            {
                if (this.ResetPointsFlag)
                {
                    this.GList.UpdateDrawListPosition();
                }
                this.ResetPointsFlag = false;
                this.GList.Draw(graphics);
            }
            //调用父类按钮容器的画图函数
            base.DrawForeground(graphics);
        }

        /// <summary>
        /// 加上实时的请求
        /// </summary>
        /// <returns></returns>
        public override List<DataPacket> AddRequestPacket()
        {
            // Returns an empty list when the chart has no width or the parent is null, since
            // casting a null parent gives a null container.
            KLineContainer container = (KLineContainer)this.ParentControl;
            List<DataPacket> requestList = new List<DataPacket>();
            if ((this.ClientRectangle.Width <= 0) || (container == null))
            {
                return requestList;
            }
            // Day, week, month, season and year cycles use the day-based builder. Every other
            // cycle uses the minute builder.
            if (container.KLineCycle == KLineCycle.CycleDay
                || container.KLineCycle == KLineCycle.CycleWeek
                || container.KLineCycle == KLineCycle.CycleMonth ||
                container.KLineCycle == KLineCycle.CycleSeason
                || container.KLineCycle == KLineCycle.CycleYear)
            {
                requestList = this.AddNormalRequestPacket();
            }
            else
            {
                requestList = this.AddMinuteRequestPacket();
            }
            return requestList;
        }

        /// <summary>
        /// 构造分钟类的请求
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddMinuteRequestPacket()
        {
            KLineContainer container = (KLineContainer)this.ParentControl;
            // Apply_Size is shared state. Its Size is reset to 0, so a pass that builds no history
            // request leaves 0 behind.
            Apply_Size.Size = 0;
            List<DataPacket> requestList = new List<DataPacket>();
            // Bars that fit are the width divided by a slot of 1.5 bar widths, minus one, rounded
            // by Convert.ToInt32. With DataArea.Width 600 and BarWidth 8, 600 / 12 = 50, giving 49
            // bars. Zero or fewer bars means nothing is requested.
            container.CurrentNumber = Convert.ToInt32(this.DataArea.Width / (container.BarWidth * 1.5)) - 1;
            if (container.CurrentNumber <= 0)
            {
                return requestList;
            }
            // MinReturnSize becomes the number of bars per day for this code and cycle, and
            // GetNowDataPacket later uses it as the realtime ApplySize. minPointOneDay fetches the
            // same value again for the rounding below.
            container.MinReturnSize = TimeUtilities.GetMintKLinePointOneDay(this.Code, container.KLineCycle);
            // Cleared here and set again only when this pass needs history.
            container.FlagRequestHisData = false;
            var minPointOneDay = TimeUtilities.GetMintKLinePointOneDay(this.Code, container.KLineCycle);
            //如果已经有数据了，构造请求
            if ((container.KData != null) && (container.KData.Count > 0))
            {
                // History is needed only when CurrentNumber alone, and CurrentNumber plus the
                // hidden right-hand bars, both reach the loaded count. The shortfall plus 2 is
                // turned into whole days as round(shortfall / perDay + 1.5) × perDay. With
                // CurrentNumber 49, CurrentOffset 0, 30 bars and 48 bars per day, 21 / 48 + 1.5 =
                // 1.94 rounds to 2, so 96 bars are requested.
                if (container.HasData)
                {
                    //新增返回当前需求的如下0.5
                    //如果如果当前K线个数大于或个于已有的，则判断是否需要请求历史数据
                    if (container.CurrentNumber >= container.KData.Count
                        && container.CurrentNumber + container.CurrentOffset >= container.KData.Count)
                    {

                        //所需申请大小向上取整
                        Apply_Size.Size = Convert.ToInt32((container.CurrentNumber + container.CurrentOffset - container.KData.Count + 2) / (minPointOneDay * 1.0f) + 1.5f) * minPointOneDay;
                        // The history request ends on the day before the oldest loaded bar.
                        // CalculateDate returns 0 when that bar's date is 0, and in that case
                        // SizeToNow replaces SizeToEndDate.
                        var firstDate = container.KData.Count == 0
                                            ? 0
                                            : this.CalculateDate(
                                                KlineAndTrendCommonTool.CombineKlineDataDate(container.KData[0]), -1);
                        var reqDateSection = ReqKLineDataRange.SizeToEndDate;
                        if (firstDate == 0)
                        {
                            reqDateSection = ReqKLineDataRange.SizeToNow;
                        }
                        // The minute path asks for the container's KLineCycle, while the day-based
                        // builders ask for RequestCycle. A null packet from GetHisDataPacket is
                        // simply not added.
                        var hisRequest = this.GetHisDataPacket(Apply_Size.Size, reqDateSection, firstDate, 0, container.KLineCycle);
                        if (hisRequest != null)
                        {
                            // Apply_Size.ID keeps the MsgId of the history request whose size
                            // Apply_Size.Size holds.
                            Apply_Size.ID = hisRequest.MsgId;
                            requestList.Add(hisRequest);
                        }
                        // Both flags are set whenever history was needed, even if GetHisDataPacket
                        // returned null.
                        container.FlagRequestHisData = true;
                        container.FlagSetBarWidth = false;
                    }
                    //请求实时数据
                    var nowRequest = this.GetNowDataPacket();
                    if (nowRequest != null)
                    {
                        requestList.Add(nowRequest);
                    }
                    // When the back flag for this code and cycle is set, a catch-up request is
                    // built. The newest bar dated differently from the current trade date gives
                    // the start date, and data from that date to now is asked for using the size
                    // computed above, which is 0 when no history was needed.
                    bool which = Dc.GetKLineReqBackFlag(this.Code, container.KLineCycle);
                    if (which)
                    {
                        int EndDate = 0;
                        // Scans from the newest bar backwards and stops at the first bar not on
                        // the trade date. If every bar is on the trade date, EndDate stays 0 and
                        // no catch-up request is made.
                        for (int i = container.KData.Count - 1; i >= 0; i--)
                        {

                            if (KlineAndTrendCommonTool.CombineKlineDataDate(container.KData[i]) != Dc.GetTradeDate(this.Code))
                            {
                                EndDate = KlineAndTrendCommonTool.CombineKlineDataDate(container.KData[i]);
                                break;
                            }
                        }
                        //"EndDate>0" is to avoid long-term data are all saved in memory.
                        if (EndDate != 0)
                        {
                            // Called with 0 days, CalculateDate returns the same yyyymmdd value
                            // after a DateTime round trip.
                            var backMin = this.CalculateDate(EndDate, 0);
                            var backRequest = this.GetHisDataPacket(Apply_Size.Size, ReqKLineDataRange.StartDateToNow, 0, backMin, container.KLineCycle);
                            if (backRequest != null && backMin != 0)
                            {
                                requestList.Add(backRequest);
                            }
                            // The back flag is cleared only when a start date was found, so bars
                            // that are all on the trade date leave it set for the next pass.
                            Dc.SetKLineReqBackFlag(this.Code, container.KLineCycle, false);
                        }
                        // FlagSetBarWidth is cleared whenever the back flag was set, even if no
                        // catch-up request followed.
                        container.FlagSetBarWidth = false;
                    }
                }
            }
            //没有数据要求请求
            else if (container.HasData)
            {
                //所需申请大小向上取整
                Apply_Size.Size = Convert.ToInt32((container.CurrentNumber + 1) / (minPointOneDay * 1.0f) + 1.5f) * minPointOneDay;
                // First load with no bars yet. The size just above covers the whole window plus
                // one bar, in whole days: round((CurrentNumber + 1) / perDay + 1.5) × perDay. With
                // 49 bars and 48 per day, 50 / 48 + 1.5 = 2.54 rounds to 3, giving 144. The
                // request runs up to now with no end date.
                var hisRequest = this.GetHisDataPacket(Apply_Size.Size, ReqKLineDataRange.SizeToNow, 0, 0, container.KLineCycle);
                if (hisRequest != null)
                {
                    Apply_Size.ID = hisRequest.MsgId;
                    requestList.Add(hisRequest);
                    container.FlagSetBarWidth = false;
                }
                var nowRequest = this.GetNowDataPacket();
                if (nowRequest != null)
                {
                    requestList.Add(nowRequest);
                }
                // On a first load the back flag is cleared whether or not any packet was built.
                Dc.SetKLineReqBackFlag(this.Code, container.KLineCycle, false);    
            }
            return requestList;
        }


        /// <summary>
        /// 构造非分钟类的请求
        /// </summary>
        /// <returns></returns>
        private List<DataPacket> AddNormalRequestPacket()
        {
            // Same fitting rule as the minute builder: bars = round(DataArea.Width / (BarWidth ×
            // 1.5)) - 1, stored on the container for every later step.
            KLineContainer pControl = (KLineContainer)this.ParentControl;
            Apply_Size.Size = 0;
            List<DataPacket> requestList = new List<DataPacket>();
            pControl.CurrentNumber = Convert.ToInt32(this.DataArea.Width / (pControl.BarWidth * 1.5)) - 1;
            if (pControl.CurrentNumber <= 0)
            {
                return requestList;
            }
            // The realtime size is one bar for day-based cycles, and FlagRequestHisData again
            // starts false for this pass.
            pControl.MinReturnSize = 1;
            pControl.FlagRequestHisData = false;
            //如果已经有数据了，构造请求
            if ((pControl.KData != null) && (pControl.KData.Count > 0))
            {
                // The history test is the same as in the minute builder: the shown count, alone
                // and with the hidden right-hand bars added, must both reach the loaded count.
                if (pControl.HasData)
                {
                    //新增返回当前需求的如下0.5

                    //如果如果当前K线个数大于或个于已有的，则判断是否需要请求历史数据
                    if (pControl.CurrentNumber >= pControl.KData.Count
                        && pControl.CurrentNumber + pControl.CurrentOffset >= pControl.KData.Count)
                    {
                        // The shortfall plus 2 bars is counted in cycle units, GetDayCycleCount
                        // turns it into days, and the packet asks for twice that. For a weekly
                        // chart with CurrentNumber 49, CurrentOffset 0 and 30 bars, size 21
                        // becomes 105 days and an ApplySize of 210.
                        int size = pControl.CurrentNumber + pControl.CurrentOffset - pControl.KData.Count + 2;
                        Apply_Size.Size = this.GetDayCycleCount(pControl.KLineCycle, size);
                        var firstDate = pControl.KData.Count == 0
                                            ? 0
                                            : this.CalculateDate(
                                                KlineAndTrendCommonTool.CombineKlineDataDate(pControl.KData[0]), -1);
                        var reqDateSection = ReqKLineDataRange.SizeToEndDate;
                        if (firstDate == 0)
                        {
                            reqDateSection = ReqKLineDataRange.SizeToNow;
                        }
                        // The packet uses RequestCycle, which may differ from KLineCycle.
                        // Apply_Size.Size keeps the undoubled value.
                        var hisRequest = this.GetHisDataPacket(Apply_Size.Size * 2, reqDateSection, firstDate, 0, pControl.RequestCycle);
                        if (hisRequest != null)
                        {
                            Apply_Size.ID = hisRequest.MsgId;
                            requestList.Add(hisRequest);
                        }
                        pControl.FlagRequestHisData = true;
                    }
                    // Catch-up works as in the minute builder, but it sends RequestCycle while
                    // keying the flag by KLineCycle, and it reuses Apply_Size.Size without
                    // doubling it.
                    bool which = Dc.GetKLineReqBackFlag(this.Code, pControl.KLineCycle);
                    if (which)
                    {
                        int EndDate = 0;
                        for (int i = pControl.KData.Count - 1; i >= 0; i--)
                        {

                            if (KlineAndTrendCommonTool.CombineKlineDataDate(pControl.KData[i]) != Dc.GetTradeDate(this.Code))
                            {
                                EndDate = KlineAndTrendCommonTool.CombineKlineDataDate(pControl.KData[i]);
                                break;
                            }
                        }
                        //"EndDate>0" is to avoid long-term data are all saved in memory.
                        if (EndDate != 0)
                        {
                            var backMin = this.CalculateDate(EndDate, 0);
                            var backRequest = this.GetHisDataPacket(Apply_Size.Size, ReqKLineDataRange.StartDateToNow, 0, backMin, pControl.RequestCycle);
                            if (backRequest != null && backMin != 0)
                            {
                                requestList.Add(backRequest);
                            }
                            Dc.SetKLineReqBackFlag(this.Code, pControl.KLineCycle, false);
                        }
                    }
                }
            }
            else if (pControl.HasData && this.Code != 0)//没有数据要求请求
            {
                // First load, made only with a non-zero code: CurrentNumber + 1 bars in days,
                // doubled in the packet. A monthly chart with CurrentNumber 49 asks for 50 × 23 =
                // 1150 days, giving an ApplySize of 2300.
                Apply_Size.Size = this.GetDayCycleCount(pControl.KLineCycle, pControl.CurrentNumber + 1);
                var hisRequest = this.GetHisDataPacket(Apply_Size.Size * 2, ReqKLineDataRange.SizeToNow, 0, 0, pControl.RequestCycle);
                if (hisRequest != null)
                {
                    Apply_Size.ID = hisRequest.MsgId;
                    requestList.Add(hisRequest);
                }
                Dc.SetKLineReqBackFlag(this.Code, pControl.KLineCycle, false);
            }
            // Unlike the minute builder, FlagSetBarWidth is cleared only when at least one packet
            // was built.
            if (requestList.Count > 0)
            {
                pControl.FlagSetBarWidth = false;
            }
            return requestList;
        }
        /// <summary>
        /// 添加资金流向的请求
        /// </summary>
        /// <returns></returns>
        public List<DataPacket> AddFundAfterDivideRequestPacket()
        {
            // Fund variant of the day-based builder. It uses the same window fitting and history
            // test, but sizes stay in bars with no day conversion. The packets are
            // ReqFundKLineAfterDivideDataPacket instances built directly rather than through
            // GetHisDataPacket, and no realtime packet is built.
            KLineContainer pControl = (KLineContainer)this.ParentControl;
            Apply_Size.Size = 0;
            List<DataPacket> requestList = new List<DataPacket>();
            pControl.CurrentNumber = Convert.ToInt32(this.DataArea.Width / (pControl.BarWidth * 1.5)) - 1;
            if (pControl.CurrentNumber <= 0)
            {
                return requestList;
            }
            // The realtime size is one bar, as in the day-based builder.
            pControl.MinReturnSize = 1;

            pControl.FlagRequestHisData = false;
            //如果已经有数据了，构造请求
            if ((pControl.KData != null) && (pControl.KData.Count > 0))
            {
                if (pControl.HasData)
                {
                    //新增返回当前需求的如下0.5
                    if (pControl.CurrentNumber >= pControl.KData.Count
                        && pControl.CurrentNumber + pControl.CurrentOffset >= pControl.KData.Count)
                    {
                        // The shortfall plus 2 bars is doubled in the packet. With CurrentNumber
                        // 49, CurrentOffset 0 and 30 bars, Size is 21 and ApplySize is 42.
                        Apply_Size.Size = pControl.CurrentNumber + pControl.CurrentOffset - pControl.KData.Count + 2;
                        var firstDate = pControl.KData.Count == 0
                                            ? 0
                                            : this.CalculateDate(
                                                KlineAndTrendCommonTool.CombineKlineDataDate(pControl.KData[0]), -1);
                        var reqDateSection = ReqKLineDataRange.SizeToEndDate;
                        if (firstDate == 0)
                        {
                            reqDateSection = ReqKLineDataRange.SizeToNow;
                        }
                        ReqFundKLineAfterDivideDataPacket hisRequest = new ReqFundKLineAfterDivideDataPacket
                                                                           {
                                                                               Code = this.Code,
                                                                               Cycle = pControl.RequestCycle,
                                                                               ApplySize = Apply_Size.Size*2,
                                                                               DataRange = reqDateSection,
                                                                               EndDate = firstDate
                                                                           };
                        // Year and season cycles always ask for a fixed 400, whatever the
                        // shortfall, while Apply_Size.Size keeps the computed value.
                        if ((pControl.KLineCycle == KLineCycle.CycleYear || pControl.KLineCycle == KLineCycle.CycleSeason))
                        {
                            hisRequest.ApplySize = 400;
                        }
                        Apply_Size.ID = hisRequest.MsgId;
                        requestList.Add(hisRequest);
                        pControl.FlagRequestHisData = true;
                    }
                    bool which = Dc.GetKLineReqBackFlag(this.Code, pControl.KLineCycle);
                    if (which)
                    {
                        int endDate = 0;
                        for (int i = pControl.KData.Count - 1; i >= 0; i--)
                        {
                            if (KlineAndTrendCommonTool.CombineKlineDataDate(pControl.KData[i]) != Dc.GetTradeDate(this.Code))
                            {
                                endDate = KlineAndTrendCommonTool.CombineKlineDataDate(pControl.KData[i]);
                                break;
                            }
                        }
                        //"EndDate>0" is to avoid long-term data are all saved in memory.
                        if (endDate != 0)
                        {
                            var backMin = this.CalculateDate(endDate, 0);
                            // The catch-up packet sets no ApplySize, only the range and start
                            // date. It is added only when the start date is non-zero.
                            ReqFundKLineAfterDivideDataPacket backRequest = new ReqFundKLineAfterDivideDataPacket
                                                                                {
                                                                                    Code = this.Code,
                                                                                    Cycle = pControl.RequestCycle,
                                                                                    DataRange =
                                                                                        ReqKLineDataRange.
                                                                                        StartDateToNow,
                                                                                    StartDate = backMin
                                                                                };
                            if (backMin != 0)
                            {
                                requestList.Add(backRequest);
                            }
                            Dc.SetKLineReqBackFlag(this.Code, pControl.KLineCycle, false);
                        }
                    }
                }
            }
            else if (pControl.HasData && this.Code != 0)//没有数据
            {
                // First load with a non-zero code asks for CurrentNumber + 1 bars, doubled. The
                // year and season override above does not apply here.
                Apply_Size.Size = pControl.CurrentNumber + 1;
                ReqFundKLineAfterDivideDataPacket hisRequest = new ReqFundKLineAfterDivideDataPacket
                                                                   {
                                                                       Code = this.Code,
                                                                       Cycle = pControl.RequestCycle,
                                                                       ApplySize = Apply_Size.Size*2,
                                                                       DataRange =
                                                                           ReqKLineDataRange.
                                                                           SizeToNow,
                                                                       EndDate = 0
                                                                   };
                Apply_Size.ID = hisRequest.MsgId;
                requestList.Add(hisRequest);
                Dc.SetKLineReqBackFlag(this.Code, pControl.KLineCycle, false);
            }
            if (requestList.Count > 0)
            {
                pControl.FlagSetBarWidth = false;
            }
            return requestList;
        }
        /// <summary>
        /// 根据周期和个数得到一天的点数
        /// </summary>
        /// <param name="cycle">周期</param>
        /// <param name="count">个数</param>
        /// <returns></returns>
        private int GetDayCycleCount(KLineCycle cycle, int count)
        {
            // Turns a bar count into a day count for day-based history. The day cycle, and any
            // cycle not listed, keep the count; week multiplies by 5, month by 23, season by 69
            // and year by 276. Ten monthly bars become 230.
            int result = count;
            switch (cycle)
            {
                case KLineCycle.CycleWeek:
                    result = count * 5;
                    break;
                case KLineCycle.CycleMonth:
                    result = count * 23;
                    break;
                case KLineCycle.CycleSeason:
                    result = count * 23 * 3;
                    break;
                case KLineCycle.CycleYear:
                    result = count * 23 * 12;
                    break;
            }
            return result;
        }
        /// <summary>
        /// 得到请求历史数据的数据包
        /// </summary>
        /// <param name="tempApplySize">size的大小</param>
        /// <param name="tempRange">数据</param>
        /// <param name="tempEndDate">结束日期</param>
        /// <param name="tempStartDate">起始日期</param>
        /// <returns></returns>
        public DataPacket GetHisDataPacket(int tempApplySize, ReqKLineDataRange tempRange, int tempEndDate, int tempStartDate,KLineCycle requestCycle)
        {
            // The packet class follows the container's RequestTypes[4], and both known classes
            // receive the same six fields. Any other type there leaves the result null, so callers
            // must allow for null.
            KLineContainer pContainer = (KLineContainer)this.ParentControl;
            DataPacket hisRequestPacket = null;
            if (pContainer.RequestTypes[4] == typeof(ReqHisKLineOrgDataPacket))
            {
                hisRequestPacket = new ReqHisKLineOrgDataPacket();

                ((ReqHisKLineOrgDataPacket)hisRequestPacket).Code = this.Code;
                ((ReqHisKLineOrgDataPacket)hisRequestPacket).Cycle = requestCycle;
                ((ReqHisKLineOrgDataPacket)hisRequestPacket).ApplySize = tempApplySize;
                ((ReqHisKLineOrgDataPacket)hisRequestPacket).DataRange = tempRange;
                ((ReqHisKLineOrgDataPacket)hisRequestPacket).EndDate = tempEndDate;
                ((ReqHisKLineOrgDataPacket)hisRequestPacket).StartDate = tempStartDate;
            }
            else if (pContainer.RequestTypes[4] == typeof(ReqHisKLineDataPacket))
            {
                hisRequestPacket = new ReqHisKLineDataPacket();

                ((ReqHisKLineDataPacket)hisRequestPacket).Code = this.Code;
                ((ReqHisKLineDataPacket)hisRequestPacket).Cycle = requestCycle;
                ((ReqHisKLineDataPacket)hisRequestPacket).ApplySize = tempApplySize;
                ((ReqHisKLineDataPacket)hisRequestPacket).DataRange = tempRange;
                ((ReqHisKLineDataPacket)hisRequestPacket).EndDate = tempEndDate;
                ((ReqHisKLineDataPacket)hisRequestPacket).StartDate = tempStartDate;
            }
            return hisRequestPacket;
        }

        /// <summary>
        /// 得到请求当前数据的数据包
        /// </summary>
        /// <returns></returns>
        private DataPacket GetNowDataPacket()
        {
            // The packet class follows RequestTypes[6]. The first class is built for any cycle.
            // The other two are built only when the request cycle's numeric value is below 6, and
            // otherwise null is returned. ApplySize is the container's MinReturnSize, which the
            // request builders set before calling this.
            KLineContainer pContainer = (KLineContainer)this.ParentControl;
            DataPacket nowRequestPacket = null;
            if (pContainer.RequestTypes[6] == typeof(ReqMintKLineOrgDataPacket))
            {
                nowRequestPacket = new ReqMintKLineOrgDataPacket();
                ((ReqMintKLineOrgDataPacket)nowRequestPacket).Code = this.Code;
                ((ReqMintKLineOrgDataPacket)nowRequestPacket).Cycle = pContainer.RequestCycle;
                ((ReqMintKLineOrgDataPacket)nowRequestPacket).ApplySize = pContainer.MinReturnSize;
                ((ReqMintKLineOrgDataPacket)nowRequestPacket).DataRange = ReqKLineDataRange.SizeToNow;
            }
            else if (pContainer.RequestTypes[6] == typeof(ReqMinKLineDataPacket))
            {
                if ((int)pContainer.RequestCycle < 6)
                {
                    nowRequestPacket = new ReqMinKLineDataPacket();
                    ((ReqMinKLineDataPacket)nowRequestPacket).Code = this.Code;
                    ((ReqMinKLineDataPacket)nowRequestPacket).Cycle = pContainer.RequestCycle;
                    ((ReqMinKLineDataPacket)nowRequestPacket).ApplySize = pContainer.MinReturnSize;
                    ((ReqMinKLineDataPacket)nowRequestPacket).DataRange = ReqKLineDataRange.SizeToNow;
                }
            }
            else if (pContainer.RequestTypes[6] == typeof(ReqMintKLineOrgLowDataPacket))
            {
                if ((int)pContainer.RequestCycle < 6)
                {
                    nowRequestPacket = new ReqMintKLineOrgLowDataPacket();
                    ((ReqMintKLineOrgLowDataPacket)nowRequestPacket).Code = this.Code;
                    ((ReqMintKLineOrgLowDataPacket)nowRequestPacket).Cycle = pContainer.RequestCycle;
                    ((ReqMintKLineOrgLowDataPacket)nowRequestPacket).ApplySize = pContainer.MinReturnSize;
                    ((ReqMintKLineOrgLowDataPacket)nowRequestPacket).DataRange = ReqKLineDataRange.SizeToNow;
                } 
            }
            return nowRequestPacket;
        }

        /// <summary>
        /// 清理
        /// </summary>
        public override void Dispose()
        {
            //按钮容器
            this.ChartButtonContainer.Dispose();
            // After the button container is disposed, the dialog and menu references are dropped.
            // The menu objects themselves are not disposed here.
            this._frmSetPara = null;
            // 均线菜单
            this.MenuItemHideShow = null;
            this._menuStripAve = null;
            this.MenuItemSetAve = null;
            //绘图队列
            if (this.GList != null)
            {
                // SaveDrawList runs before Dispose, while the list is still usable.
                this.GList.SaveDrawList();
                this.GList.Dispose();
            }
            // Data is set to null, so any later draw call returns at its guard. Base cleanup runs
            // last.
            this.Data = null;
            base.Dispose();
        }

        #endregion

        #region 绘图(游标,指标)

        /// <summary>
        /// 画标题
        /// </summary>
        /// <param name="graphics">画板</param>
        private void DrawQuoteTitle(Graphics graphics)
        {
            KLineContainer container = (KLineContainer)this.ParentControl;
            int titleX = this.TitleArea.X;
            // titleX is the running x position, and each drawn piece advances it by its measured
            // width. On the main chart the cycle label comes first. The newest-bar summary follows
            // only when no hovered-bar title is shown and HideLastData is off.
            if (this.chartType == ChartType.Main)
            {
                this.DrawStockName(graphics, ref titleX);
                //如果当前有最后数据（有鼠标移动），则不画，反之由则画出最新数据
                if (container != null && !container.HasDataTitle && !container.HideLastData)
                {
                    this.DrawSmallKLineDataValue(graphics, ref titleX);
                }
            }

            //显示鼠标移动过的点数据
            if (container != null && container.HasDataTitle)
            {
                // Picks the bar whose values are shown: the hovered key index, pulled into the
                // visible window. With CurrentIndex 100, CurrentNumber 50 and key index 170, it
                // becomes 149; an index below 100 becomes 100. When every loaded bar fits in the
                // window, an index at or past the end becomes the last bar.
                int indexPoint = container.CurrentKeyIndex;
                if (indexPoint < container.CurrentIndex)
                {
                    indexPoint = container.CurrentIndex;
                }
                else if (container.CurrentNumber >= container.KData.Count
                    && indexPoint >= container.KData.Count - 1)
                {
                    indexPoint = container.KData.Count - 1;
                }else if (indexPoint >= container.CurrentIndex + container.CurrentNumber)
                {
                    indexPoint = container.CurrentIndex + container.CurrentNumber - 1;
                }
                // Without the crosshair the title always shows the newest visible bar. That is the
                // last loaded bar when everything fits, and CurrentIndex + CurrentNumber - 1
                // otherwise.
                if (!container.DrawCross)
                {
                    if (container.CurrentNumber >= container.KData.Count)
                    {
                        indexPoint = container.KData.Count - 1;
                    }
                    else
                    {
                        indexPoint = container.CurrentIndex + container.CurrentNumber - 1;
                    }
                }
                // Every indicator except KLine gets its name in gray, followed by its values.
                // KLine itself gets no entry here.
                for (int indexOne = 0; indexOne < this.Data.Count; indexOne++)
                {
                    if (this.Data[indexOne].IndicatorName != "KLine")
                    {
                        string indicatorTitle = this.Data[indexOne].IndicatorName;
                        graphics.DrawString(indicatorTitle,
                                            QuoteFontManager.CurrentQuoteFont.FontArial9,
                                            QuoteDrawService.BrushColorGray,
                                            new Point(titleX, this.TitleArea.Y));
                        titleX += (int)graphics.MeasureString(indicatorTitle, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                        // MA lines are labelled MA, then the user period for the container's
                        // IndexCycle, then the value to three decimals; period 5 and value 12.3456
                        // give MA5:12.346. NaN shows as ----. An infinite value, or an index past
                        // the line's data, skips that line altogether.
                        if (this.Data[indexOne].IndicatorName == "MA")
                        {
                            for (int indexThree = 0; indexThree < this.Data[indexOne].QuoteData.Count; indexThree++)
                            {
                                string quoteName = "";
                                if ((indexPoint >= container.CurrentIndex)
                                    && (indexPoint < container.CurrentIndex + container.CurrentNumber))
                                {
                                    if ((indexPoint >=
                                        this.Data[indexOne].QuoteData[indexThree].QuoteDataList.Count) ||
                                        (float.IsInfinity(
                                            this.Data[indexOne].QuoteData[indexThree].QuoteDataList[indexPoint])))
                                    {
                                        continue;
                                    }
                                    string sValue = "----";
                                    if (!float.IsNaN(this.Data[indexOne].QuoteData[indexThree].QuoteDataList[indexPoint]))
                                    {
                                        float tempValue = this.Data[indexOne].QuoteData[indexThree].QuoteDataList[indexPoint];
                                        sValue = tempValue.ToString("F3");
                                    }
                                    quoteName = "MA" +
                                        this.Data[indexOne].ParaData[indexThree].uservalue[
                                            Convert.ToInt32(container.IndexCycle)] + ":" + sValue;
                                }
                                else
                                {
                                    // When indexPoint falls outside the visible window, the last
                                    // visible bar is used instead, with the same skip rules.
                                    if (container.CurrentIndex + container.CurrentNumber - 1 >= this.Data[indexOne].QuoteData[indexThree].QuoteDataList.Count
                                    || float.IsInfinity(this.Data[indexOne].QuoteData[indexThree].QuoteDataList[container.CurrentIndex + container.CurrentNumber - 1]))
                                    {
                                        continue;
                                    }
                                    string EndDataValue = "----";
                                    if (!float.IsNaN(this.Data[indexOne].QuoteData[indexThree].QuoteDataList[container.CurrentIndex + container.CurrentNumber - 1]))
                                    {
                                        float tempValue = this.Data[indexOne].QuoteData[indexThree].QuoteDataList[container.CurrentIndex + container.CurrentNumber - 1];
                                        EndDataValue = tempValue.ToString("F3");
                                    }
                                    quoteName = "MA" +
                                        this.Data[indexOne].ParaData[indexThree].uservalue[
                                            Convert.ToInt32(container.IndexCycle)] + ":" + EndDataValue; 
                                }
                                graphics.DrawString(quoteName, QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                    new SolidBrush(
                                                        this.Data[indexOne].QuoteData[indexThree].QuoteColor),
                                                    new Point(titleX, this.TitleArea.Y));
                                titleX += (int)graphics.MeasureString(quoteName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                            }
                        }
                        else
                        {
                            // Other indicators show their parameters for the current IndexCycle as
                            // a bracketed comma list, such as (3,7). After that, each output line
                            // is drawn as name:value.
                            if (this.Data[indexOne].ParaCount > 0)
                            {
                                System.Text.StringBuilder paraTitle = new System.Text.StringBuilder("");
                                paraTitle.Append("(");
                                for (int indexFour = 0; indexFour < this.Data[indexOne].ParaCount; indexFour++)
                                {
                                    if (indexFour == 0)
                                    {
                                        paraTitle.Append(
                                        this.Data[indexOne].ParaData[indexFour].uservalue[
                                            Convert.ToInt32(container.IndexCycle)]);
                                    }
                                    else
                                    {
                                        paraTitle.Append("," +
                                        this.Data[indexOne].ParaData[indexFour].uservalue[
                                            Convert.ToInt32(container.IndexCycle)]);
                                    }
                                }
                                paraTitle.Append(")");
                                graphics.DrawString(paraTitle.ToString(),
                                                    QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                    QuoteDrawService.BrushColorGray,
                                                    new Point(titleX, this.TitleArea.Y));
                                titleX += (int)graphics.MeasureString(paraTitle.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                            }
                            for (int indexTwo = 0; indexTwo < this.Data[indexOne].QuoteData.Count; indexTwo++)
                            {
                                string quoteName = "";
                                if ((indexPoint >= container.CurrentIndex)
                                    && (indexPoint < container.CurrentIndex + container.CurrentNumber))
                                {
                                    if ((indexPoint >=
                                        this.Data[indexOne].QuoteData[indexTwo].QuoteDataList.Count) ||
                                        (float.IsInfinity(
                                            this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexPoint])))
                                    {
                                        continue;
                                    }
                                    // Values are formatted to three decimals, even when they are
                                    // whole numbers.
                                    float tempdt = this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexPoint];
                                    string dt = tempdt.ToString("F3");
                                    // VOL values below 0 are skipped. The others are converted by
                                    // ConvertVolForKlineHand for the market and cycle. The result
                                    // is a long, so F3 appends .000, and 1234 shows as 1234.000.
                                    if (this.Data[indexOne].IndicatorName == "VOL")
                                    {
                                        if (this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexPoint] < 0)
                                        {
                                            continue;
                                        }
                                        long ConvertValue = DrawTools.ConvertVolForKlineHand(
                                            (long)this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexPoint],
                                            container.Market, container.KLineCycle);
                                        dt = ConvertValue.ToString("F3");
                                    }
                                    quoteName = this.Data[indexOne].QuoteData[indexTwo].QuoteName + ":" + dt;
                                }
                                else
                                {
                                    if (container.CurrentIndex + container.CurrentNumber - 1 >= this.Data[indexOne].QuoteData[indexTwo].QuoteDataList.Count
                                    || float.IsInfinity(this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[container.CurrentIndex + container.CurrentNumber - 1]))
                                    {
                                        continue;
                                    }
                                    string dt = this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[container.CurrentIndex + container.CurrentNumber - 1].ToString("F3");
                                    if (this.Data[indexOne].IndicatorName == "VOL")
                                    {
                                        if (this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[container.CurrentIndex + container.CurrentNumber - 1] < 0)
                                        {
                                            continue;
                                        }
                                        dt =
                                            DrawTools.ConvertVolForKlineHand(
                                                (long)
                                                this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[
                                                    container.CurrentIndex + container.CurrentNumber - 1],
                                                container.Market, container.KLineCycle).ToString("F3");
                                    }
                                    quoteName = this.Data[indexOne].QuoteData[indexTwo].QuoteName + ":" + dt;
                                }
                                // Each output line is drawn in its own QuoteColor, with a new
                                // SolidBrush made for each label.
                                graphics.DrawString(quoteName, QuoteFontManager.CurrentQuoteFont.FontArial9,
                                                    new SolidBrush(
                                                        this.Data[indexOne].QuoteData[indexTwo].QuoteColor),
                                                    new Point(titleX, this.TitleArea.Y));
                                titleX += (int)graphics.MeasureString(quoteName, QuoteFontManager.CurrentQuoteFont.FontArial9).Width;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 画数据
        /// </summary>
        /// <param name="graphics">画板</param>
        private void DrawQuota(Graphics graphics)
        {
            for (int i = 0; i < this.Data.Count; i++)
            {
                // The KLine indicator is first drawn by an object chosen from the container's
                // MainPicType (candles, closing-price line or US-style bars), which carries the
                // indicator's selection flag. Every indicator, KLine included, then draws each of
                // its output lines through CreateDrawObj.
                if (this.Data[i].IndicatorName == "KLine")
                {
                    KLineContainer container = (KLineContainer)this.ParentControl;
                    if ((container != null) && (container.MainPicType == MainChartType.LineCandle))
                    {
                        this._drawObj = new DrawCandleLine { FlagKlineSelected = this.Data[i].FlagIndicatorSelected, IndicatorData = this.Data[i] };
                    }
                    else if ((container != null) && (container.MainPicType == MainChartType.LineClosing))
                    {
                        this._drawObj = new DrawClosingLine { FlagClosingLineSelected = this.Data[i].FlagIndicatorSelected, IndicatorData = this.Data[i] };
                    }
                    else if ((container != null) && (container.MainPicType == MainChartType.LineUSA))
                    {
                        this._drawObj = new DrawAmericanLine { FlagUSASelected = this.Data[i].FlagIndicatorSelected, IndicatorData = this.Data[i] };
                    }
                    // The draw object gets this chart as its parent and the full client rectangle,
                    // not just the data area.
                    _drawObj.ParentControl = this;
                    _drawObj.ClientRectangle = this.ClientRectangle;
                    if (this.Data[i].IndicatorRegion != null)
                    {
                        // The indicator's region is emptied before each draw object runs: once
                        // before the candle pass, and again before each output line.
                        this.Data[i].IndicatorRegion.MakeEmpty();
                    }
                    this._drawObj.DrawQuote(graphics);
                    this._drawObj.Dispose();
                }
                for (int j = 0; j < this.Data[i].QuoteData.Count; j++)
                {
                    this.CreateDrawObj(this.Data[i].QuoteData[j]);
                    if (this.Data[i].IndicatorRegion != null)
                    {
                        this.Data[i].IndicatorRegion.MakeEmpty();
                    }
                    this._drawObj.DrawQuote(graphics);
                    // Each draw object is disposed as soon as it has drawn. _drawObj keeps the
                    // reference until the next object replaces it.
                    this._drawObj.Dispose();
                }
            }
        }

        /// <summary>
        /// 设置坐标轴类型菜单选中状态
        /// </summary>
        private void SetCorTypeChecked()
        {
            KLineContainer pControl = (KLineContainer)this.ParentControl;
            // Returns quietly when there is no container or the coordinate menu has no items.
            // Every item is unticked first, so only the item matching CorType ends up ticked.
            if ((pControl == null) || (pControl.MenuItemCoordType == null) || (pControl.MenuItemCoordType.DropDownItems.Count == 0))
            {
                return;
            }
            foreach (ToolStripMenuItem menu in pControl.MenuItemCoordType.DropDownItems)
            {
                menu.Checked = false;
            }
            switch (this.CorType)
            {
                case CoordType.Normal:
                    pControl.MenuItemSubNormal.Checked = true;
                    return;
                case CoordType.Logarithmic:
                    pControl.MenuItemSubLogarithmic.Checked = true;
                    return;
                case CoordType.Percentage:
                    pControl.MenuItemSubPercentage.Checked = true;
                    return;
                default:
                    return;
            }
        }

        #endregion
        #region 数据计算

        /// <summary>
        /// 计算新的日期（避开节假日）
        /// </summary>
        /// <param name="date">原始日期</param>
        /// <param name="addNum">要加的天数</param>
        /// <returns></returns>
        private int CalculateDate(int date, int addNum)
        {
            // Dates are yyyymmdd integers. A 0 passes through as 0, so callers can fall back to
            // SizeToNow. Otherwise the year, month and day are split out, plain calendar days are
            // added without consulting any trading calendar, and the result is packed again.
            // Adding -1 to the first day of a month gives the last day of the previous month. An
            // impossible date makes the DateTime constructor throw ArgumentOutOfRangeException.
            if (date == 0)
            {
                return 0;
            }
            DateTime tempDt = new DateTime(date / 10000, date % 10000 / 100, date % 10000 % 100);
            DateTime dtNew = tempDt.AddDays(addNum);
            return dtNew.Year * 10000 + dtNew.Month * 100 + dtNew.Day;
        }


        /// <summary>
        /// 请求和已有数据的索引相关处理
        /// </summary>
        public void RequestExistingData()
        {
            // Re-derives the window after data arrives. When bars are hidden on the right, the bar
            // count is refitted to the width and the hidden count is recomputed as KData.Count -
            // CurrentIndex - CurrentNumber. With 200 bars, CurrentIndex 120 and 49 bars shown, 31
            // are hidden.
            KLineContainer container = (KLineContainer)this.ParentControl;
            //重新请求的数据
            if (container.CurrentOffset > 0)
            {   
                //重新计算显示点数
                container.CurrentNumber = Convert.ToInt32(DataArea.Width / (container.BarWidth * 1.5)) - 1;
                //重新计算偏移量
                container.CurrentOffset = container.KData.Count - container.CurrentIndex - container.CurrentNumber;
                // A negative result means the window runs past the newest bar. Nothing is then
                // hidden, the count becomes every loaded bar and the bars are widened to fit,
                // capped at MaxBarWidth only while FlagCheckBarWidth is set.
                if (container.CurrentOffset < 0)
                {
                    container.CurrentOffset = 0;
                    container.CurrentNumber = container.KData.Count;
                    //重新计算BarWidth
                    container.BarWidth = DataArea.Width/((container.CurrentNumber + 1)*1.5f);
                    if (container.BarWidth > container.MaxBarWidth && container.FlagCheckBarWidth)
                    {
                        container.BarWidth = container.MaxBarWidth;
                    }
                }
            }
            //当前数据小于最长长度
            if (container.CurrentNumber >= container.KData.Count)
            {
                // Whenever the window is at least as long as the data, it shrinks to the data and
                // the bars widen. Twenty bars over 600 pixels give 600 / 31.5 ≈ 19.05, unless the
                // cap applies.
                container.CurrentNumber = container.KData.Count;
                //重新计算BarWidth
                container.BarWidth = DataArea.Width/((container.CurrentNumber + 1)*1.5f);
                if (container.BarWidth > container.MaxBarWidth && container.FlagCheckBarWidth)
                {
                    container.BarWidth = container.MaxBarWidth;
                }
            }
        }

        /// <summary>
        /// 调整一些数据，如显示点数据
        /// </summary>
        private void AdjustData()
        {
            KLineContainer container = (KLineContainer)this.ParentControl;
            // Inverse of the fitting rule in the request builders: BarWidth = DataArea.Width /
            // ((CurrentNumber + 1) × 1.5). Width 600 with 49 bars gives 600 / 75 = 8, and 600 / (8
            // × 1.5) - 1 gives 49 back. Skipped when the chart has no width or no bars are shown.
            if ((ClientRectangle.Width <= 0) || (container.CurrentNumber <= 0))
            {
                return;
            }
            //宽度值计算(宽度按1.5倍算)
            container.BarWidth = DataArea.Width / ((container.CurrentNumber + 1) * 1.5f);
            // The cap applies only while FlagCheckBarWidth is set. ZoomData clears that flag, so
            // zoomed bars may be wider than MaxBarWidth.
            if (container.BarWidth > container.MaxBarWidth && container.FlagCheckBarWidth)
            {
                container.BarWidth = container.MaxBarWidth;
            }
        }

        /// <summary>
        /// 计算数据中最大值最小值（要先计算最大/最小值再设置每个点的Y位置）
        /// </summary>
        private void CalMaxAndMin()
        {
            // The range starts with a maximum of 0 and a minimum of -1. The -1 marks the minimum
            // as not yet set, and every comparison below replaces it with the first usable value.
            // Because the maximum starts at 0, it never ends below 0.
            this.AllMaxQuota = 0;
            this.AllMinQuota = -1;
            KLineContainer container = ((KLineContainer)this.ParentControl);
            // A negative CurrentIndex leaves the range at 0 and -1.
            if (container.CurrentIndex < 0)
            {
                return;
            }
            int indicatorCount = Data.Count;
            for (int indexOne = 0; indexOne < indicatorCount; indexOne++)
            {
                int quotaCount = this.Data[indexOne].QuoteData.Count;
                for (int indexTwo = 0; indexTwo < quotaCount; indexTwo++)
                {
                    // Only the visible window, from CurrentIndex to CurrentIndex + CurrentNumber -
                    // 1, is scanned, for every output line of every indicator.
                    for (int indexThree = container.CurrentIndex; indexThree < container.CurrentIndex + container.CurrentNumber; indexThree++)
                    {
                        if ((this.Data[indexOne].QuoteData.Count > 0)
                            && (this.Data[indexOne].QuoteData[indexTwo].QuoteDataList.Count > 0) 
                            && (indexThree < this.Data[indexOne].QuoteData[indexTwo].QuoteDataList.Count))
                        {
                            // Infinite and NaN values never count, and for MA, negative values are
                            // skipped too.
                            if ((float.IsInfinity(this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexThree])) ||
                                (float.IsNaN(this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexThree])) || ((this.Data[indexOne].IndicatorName == "MA") &&
                                (this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexThree] < 0)))
                            {
                                continue;
                            }
                            if ((this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexThree] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                            {
                                this.AllMinQuota = this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexThree];
                            }
                            if (this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexThree] > this.AllMaxQuota)
                            {
                                this.AllMaxQuota = this.Data[indexOne].QuoteData[indexTwo].QuoteDataList[indexThree];
                            }
                        }
                        // Function outputs widen the same range for each index. This dispatch runs
                        // even when the index is past the line's data list, and each helper checks
                        // its own array length. Types with no case add nothing.
                        switch (this.Data[indexOne].QuoteData[indexTwo].QuotePicType)
                        {
                            case PicType.ptPolyLine:
                                this.CalMaxAndMinPolyLine(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawLine:
                                this.CalMaxAndMinDrawLine(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawKLine:
                                this.CalMaxAndMinDrawKLine(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptStickLine:
                                this.CalMaxAndMinStickLine(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawIcon:
                                this.CalMaxAndMinDrawIcon(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawText:
                                this.CalMaxAndMinDrawText(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawNumber:
                                this.CalMaxAndMinDrawNumber(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawBand:
                                this.CalMaxAndMinDrawBand(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawFloatRGN:
                                this.CalMaxAndMinDrawFloatRGN(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawTWR:
                                this.CalMaxAndMinDrawTWR(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptFillRGN:
                                this.CalMaxAndMinFillRGN(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                            case PicType.ptDrawGBK:
                                this.CalMaxAndMinDrawGBK(this.Data[indexOne].QuoteData[indexTwo].QuoteFunctionList, indexThree);
                                break;
                        }
                    }
                }
                // For VOL, the range gathered so far, including any earlier indicators in this
                // chart, is converted to display units once that indicator's scan ends.
                if (this.Data[indexOne].IndicatorName == "VOL")
                {
                    this.AllMinQuota = DrawTools.ConvertVolForKlineHand((long)(this.AllMinQuota), this.Market, container.KLineCycle);
                    this.AllMaxQuota = DrawTools.ConvertVolForKlineHand((long)(this.AllMaxQuota), this.Market, container.KLineCycle);
                }
                // For KLine, bar highs and lows also widen the range. MinPriceIndex and
                // MaxPriceIndex record the bars that set a new extreme, and indices outside the
                // loaded bars are skipped.
                if (this.Data[indexOne].IndicatorName == "KLine")
                {
                    for (int indexThree = container.CurrentIndex; indexThree < container.CurrentIndex + container.CurrentNumber; indexThree++)
                    {
                        if (indexThree < 0 || container.KData.Count <= indexThree)
                        {
                            continue;
                        }
                        float high = container.KData[indexThree].High;
                        float low = container.KData[indexThree].Low;
                        if ((low < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                        {
                            this.AllMinQuota = low;
                            this.MinPriceIndex = indexThree;
                        }
                        if (high > this.AllMaxQuota)
                        {
                            this.AllMaxQuota = high;
                            this.MaxPriceIndex = indexThree;
                        }
                    }
                }
            }
            // A flat range is opened by 1% each way so that the axis has a span: 10 and 10 become
            // 10.1 and 9.9. When both are 0 they stay equal.
            if (this.AllMaxQuota.Equals(this.AllMinQuota))
            {
                this.AllMaxQuota *= 1.01;
                this.AllMinQuota *= 0.99;
            }
        }
        #endregion
        #region 设置指标的相关操作

        /// <summary>
        /// 根据PicType的不同创建不同类型的绘图类对象
        /// </summary>
        /// <param name="dataStru">指标数据结构体</param>
        private void CreateDrawObj(QuoteDataStru dataStru)
        {
            // Line, stick and colour-stick outputs share the trend-line drawer. The other listed
            // picture types each get their own drawer class.
            switch (dataStru.QuotePicType)
            {
                case PicType.ptLine:
                case PicType.ptStick:
                case PicType.ptColorStick:
                    this._drawObj = new DrawTrendLine();
                    break;
                case PicType.ptDrawVolumeLinePillar:
                    this._drawObj = new DrawVolumeLine();
                    break;
                case PicType.ptDrawMACDLine:
                    this._drawObj = new DrawMACDLine();
                    break;
                case PicType.ptColor3D:
                    this._drawObj = new DrawColor3D();
                    break;
                case PicType.ptDrawFloatRGN:
                    this._drawObj = new DrawFloatRGN();
                    break;
            }
            // Every draw object receives the picture type, the output data, this chart as its
            // parent and the full client rectangle.
            this._drawObj.PType = dataStru.QuotePicType;
            this._drawObj.DrawData = dataStru;
            this._drawObj.ParentControl = this;
            this._drawObj.ClientRectangle = this.ClientRectangle;
        }

        /// <summary>
        /// 画股票的名称
        /// </summary>
        /// <param name="Graph">画板</param>
        /// <param name="positionX">位置</param>
        private void DrawStockName(Graphics Graph, ref int positionX)
        {
            // Draws only the cycle and price-adjustment label, in parentheses, and nothing for
            // ChartType.Quote or a zero code. A positionX of -1 means start at the title's left
            // edge. On return, positionX sits just past the drawn text.
            if ((this.chartType == ChartType.Quote) || this.Code == 0)
            {
                return;
            }
            if (positionX == -1)
            {
                positionX = this.TitleArea.X;
            }
            //得到周期
            string strCycle = this.GetCycle();
            // An unrecognised cycle gives an empty string, and then no label is drawn at all.
            if (strCycle == string.Empty)
            {
                return;
            }
            System.Text.StringBuilder stockShowInfo = new System.Text.StringBuilder();
            stockShowInfo.Append("(" + strCycle);
            //先复权，后复权和不复权
            if (SecurityAttribute.HasDivideRightTypeList.Contains(Market))
            {
                // Adjustment wording is added only for markets in HasDivideRightTypeList:
                // backward, forward, or otherwise unadjusted. Markets also in
                // FundFinancingTypeList never show the forward wording and fall through to the
                // unadjusted one.
                if (((KLineContainer)ParentControl).DivideType == IsDivideRightType.Backward)
                {
                    stockShowInfo.Append(",后复权)");
                }
                else if (((KLineContainer)ParentControl).DivideType == IsDivideRightType.Forward && !SecurityAttribute.FundFinancingTypeList.Contains(Market))
                {

                    stockShowInfo.Append(",前复权)");
                }
                else
                {
                    stockShowInfo.Append(",不复权)");
                }
            }
            else
            {
                stockShowInfo.Append(")");
            }

            //画标题
            Graph.DrawString(stockShowInfo.ToString(), QuoteFontManager.CurrentQuoteFont.Font9, QuoteDrawService.BrushColorSame, new Point(positionX, TitleArea.Y));
            positionX = positionX + (int)Graph.MeasureString(stockShowInfo.ToString(), QuoteFontManager.CurrentQuoteFont.Font9).Width;
        }

        /// <summary>
        /// 画数值(鼠标没移上去的情况下默认会隔上一个点的距离为最后的数据)
        /// </summary>
        /// <param name="Graph">画板</param>
        /// <param name="positionX">位置</param>
        private void DrawSmallKLineDataValue(Graphics Graph, ref int positionX)
        {
            KLineContainer container = ((KLineContainer)this.ParentControl);
            // Summarises the newest bar: its close, its change and its volume. Nothing is drawn
            // when there are no bars.
            if ((container.KData == null) || (container.KData.Count == 0) || container == null)
            {
                return;
            }

            //设定一些位置值和间距
            positionX = positionX + 5;

            //得到当前值
            float Data = container.KData[container.KData.Count - 1].Close;
            //得到上一个值
            float lastData = 0f;
            // The local Data shadows the chart's Data list and holds the newest close. With only
            // one bar, that bar's own open stands in for the previous close.
            if (container.KData.Count != 1)
            {
                //不是第一个的时候
                lastData = container.KData[container.KData.Count - 2].Close;
            }
            else
            {
                //第一个时
                lastData = container.KData[container.KData.Count - 1].Open;
            }
            //计算涨跌幅度: ((Data-lastData)/lastData)*100（如果是第一个没有前一个点没有办法算涨跌幅度，设为0）
            float Differ = 0f;
            // The change in percent is (Data - lastData) × 100 / lastData, left at 0 when either
            // value is 0. A close of 10.5 against 10 gives 5.00%.
            if (!Data.Equals(0f) && !lastData.Equals(0f))
            {
                Differ = ((Data - lastData) * 100) / lastData;
            }
            //根据涨跌决定颜色的值
            SolidBrush DrawBrush;
            // The colour follows the sign of the raw difference: up, down or same.
            if ((Data - lastData) > 0)
            {
                //涨
                DrawBrush = QuoteDrawService.BrushColorUp;
            }
            else if ((Data - lastData) < 0)
            {
                DrawBrush = QuoteDrawService.BrushColorDown;
            }
            else
            {
                DrawBrush = QuoteDrawService.BrushColorSame;
            }

            //画当前值
            string sData = Data.ToString("F2");
            Graph.DrawString(sData, QuoteFontManager.CurrentQuoteFont.FontArial9, DrawBrush, new Point(positionX, TitleArea.Y));
            // positionX moves past the close and a 5-pixel gap.
            positionX = positionX + 5 + Convert.ToInt32(Graph.MeasureString(sData, QuoteFontManager.CurrentQuoteFont.FontArial9).Width);

            //画涨跌
            string sDiffer = Differ.ToString("F2") + "%";
            // The percentage is drawn only when it is finite.
            if (!float.IsInfinity(Differ))
            {
                Graph.DrawString(sDiffer, QuoteFontManager.CurrentQuoteFont.FontArial9, DrawBrush, new Point(positionX, TitleArea.Y));
                positionX = positionX + Convert.ToInt32(Graph.MeasureString(sDiffer, QuoteFontManager.CurrentQuoteFont.FontArial9).Width);
            }

            //画成交量 
            long Amount =
                DrawTools.ConvertVolForKlineHand(container.KData[container.KData.Count - 1].Volume, Market,
                                                 container.KLineCycle);
            // Volume, converted for market and cycle, is right-aligned 5 pixels from the chart's
            // right edge. It is drawn only if it would start to the right of the current position,
            // so it never overlaps the text already drawn.
            int nWidth = Convert.ToInt32(Graph.MeasureString(Amount.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9).Width);
            if (positionX < this.ClientRectangle.X + this.ClientRectangle.Width - nWidth - 5)
            {
                Graph.DrawString(Amount.ToString(), QuoteFontManager.CurrentQuoteFont.FontArial9,
                                 QuoteDrawService.BrushColorAmount,
                                 new Point(ClientRectangle.X + ClientRectangle.Width - nWidth - 5, TitleArea.Y));
            }
        }

        /// <summary>
        /// 得到当前的周期
        /// </summary>
        /// <returns></returns>
        private string GetCycle()
        {
            // Maps each known cycle to its label. Any other cycle returns an empty string, which
            // DrawStockName treats as nothing to draw.
            string strCycle = "";
            switch (((KLineContainer)this.ParentControl).KLineCycle)
            {
                case KLineCycle.CycleMint1:
                    strCycle = "1分钟线";
                    break;
                case KLineCycle.CycleMint5:
                    strCycle = "5分钟线";
                    break;
                case KLineCycle.CycleMint15:
                    strCycle = "15分钟线";
                    break;
                case KLineCycle.CycleMint30:
                    strCycle = "30分钟线";
                    break;
                case KLineCycle.CycleMint60:
                    strCycle = "60分钟线";
                    break;
                case KLineCycle.CycleMint120:
                    strCycle = "120分钟线";
                    break;
                case KLineCycle.CycleDay:
                    strCycle = "日线";
                    break;
                case KLineCycle.CycleWeek:
                    strCycle = "周线";
                    break;
                case KLineCycle.CycleMonth:
                    strCycle = "月线";
                    break;
                case KLineCycle.CycleSeason:
                    strCycle = "季线";
                    break;
                case KLineCycle.CycleYear:
                    strCycle = "年线";
                    break;
            }
            return strCycle;
        }

        #endregion

        #region 游标和箭头的移动
        /// <summary>
        /// 根据鼠标位置返回索引值
        /// </summary>
        /// <param name="x">横坐标位置</param>
        /// <returns></returns>
        public int GetCurrentIndex(int x)
        {
            KLineContainer container = ((KLineContainer)this.ParentControl);
            int index = 0;
            // Inverse of the bar-centre formula: index = CurrentIndex + (x - 1.75 × BarWidth -
            // DataArea.X) / (1.5 × BarWidth), rounded. With BarWidth 8, DataArea.X 0, CurrentIndex
            // 100 and x 50, (50 - 14) / 12 = 3 gives 103. A negative result becomes 0, and no
            // upper bound is applied.
            if ((Convert.ToInt32(container.CurrentIndex + (x - container.BarWidth - this.DataArea.X - 0.75f * container.BarWidth) / (1.5 * container.BarWidth))) >= 0)
            {
                index = Convert.ToInt32(container.CurrentIndex + (x - container.BarWidth - this.DataArea.X - 0.75f * container.BarWidth) / (1.5 * container.BarWidth));
            }
            return index;
        }

        /// <summary>
        /// 设置键盘向左时的一些相关处理
        /// </summary>
        /// <param name="index">当前的索引</param>
        /// <param name="edage">是否到边界</param>
        /// <param name="newindex">新的索引</param>
        /// <param name="leftEdage">是否到左边的边界（作为加载历史数据的依据）</param>
        /// <returns></returns>
        public float[] SetKeyboardMoveLeft(int index, out bool edage, out int newindex, out bool leftEdage, int step)
        {
            // Moves the keyboard cursor left and returns its point as {x, y}. x = floor(k × 1.5 ×
            // BarWidth + 1.25 × BarWidth + 0.5 × adjustWidth + DataArea.X) for offset k into the
            // window, and y = PositionYList[k]. edage reports that the window scrolled, and
            // leftEdage that no older data can be asked for.
            KLineContainer container = ((KLineContainer)this.ParentControl);
            int adjustWidth = KLineBase.AdjustBarWidth(container.BarWidth);
            newindex = index;
            // Apply_Size.Size is reset here, so it is non-zero only after a history request
            // further down.
            Apply_Size.Size = 0;
            edage = false;
            leftEdage = false;
            //得到该点对应的X/Y坐标值
            float de = 0f;
            float ra = 0f;
            //如果在当前显示的个数里
            if ((index - container.CurrentIndex) >= 0)
            {
                //要是大于size,则设为Size
                if ((index - container.CurrentIndex) >= this.PositionYList.Count)
                {
                    index = this.PositionYList.Count - 1 + container.CurrentIndex;
                    newindex = index;
                }
                // Inside the window, the index is clamped to the last known Y position. With
                // BarWidth 8 and k 3, x is floor(36 + 10 + 0.5 × adjustWidth + DataArea.X).
                de = Convert.ToInt32(Math.Floor((index - container.CurrentIndex) * 1.5 * container.BarWidth + 1.25 * container.BarWidth + 0.5 * adjustWidth + this.DataArea.X));
                if ((index - container.CurrentIndex) >= 0 && ((index - container.CurrentIndex) < this.PositionYList.Count))
                {
                    ra = this.PositionYList[index - container.CurrentIndex];
                }
            }
            else
            {
                //如果在小于0的情况下，如果当前索引大于0（仅判断当前起使点能不能在优化一个起博bar的距离）
                if (container.CurrentIndex > 0)
                {
                    // Left of the window with older bars loaded, the window scrolls by step,
                    // capped at CurrentIndex; CurrentIndex 3 with step 5 moves by 3. The hidden
                    // right-hand count grows by the same amount.
                    if (container.CurrentIndex < step)
                    {
                        step = container.CurrentIndex;
                    }
                    //则起使点左移一格
                    container.CurrentIndex = container.CurrentIndex - step;
                    container.CurrentOffset = container.CurrentOffset + step;
                    //这一块的处理要确保不然会进入else中的处理，，索引要左移是要置标记
                    if (index < container.CurrentIndex)
                    {
                        // The cursor stays on the first visible bar, so x is that of slot 0.
                        index = container.CurrentIndex;
                    }
                    newindex = index;
                    de = Convert.ToInt32(Math.Floor(1.25 * container.BarWidth + 0.5 * adjustWidth + this.DataArea.X));
                    if (((index - container.CurrentIndex) >= 0) && ((index - container.CurrentIndex) < this.PositionYList.Count))
                    {
                        ra = this.PositionYList[index - container.CurrentIndex];
                    }
                    //标记启始点移动了一格，会移动窗口，以便刷新
                    edage = true;
                }
                else
                {
                    //如果当前起使点已经在最后的位置，则游标到第一个数据处
                    index = 0;
                    // At the very first loaded bar, the cursor is pinned to index 0.
                    newindex = 0;
                    de = Convert.ToInt32(Math.Floor(1.25 * container.BarWidth + 0.5 * adjustWidth + this.DataArea.X));
                    if (this.PositionYList.Count > 0)
                    {
                        ra = this.PositionYList[index];
                    }
                    //请求历史数据
                    if (container.HasData)
                    {
                        // When data can be requested, CurrentNumber more bars ending at the oldest
                        // bar's date are asked for. Without HasData, leftEdage is set instead.
                        int firstDate = KlineAndTrendCommonTool.CombineKlineDataDate(container.KData[0]);
                        Apply_Size.Size = container.CurrentNumber;
                        ReqKLineDataRange reqDateSection = ReqKLineDataRange.SizeToEndDate;
                        if (firstDate == 0)
                        {
                            reqDateSection = ReqKLineDataRange.SizeToNow;
                        }
                        DataPacket packet = this.GetHisDataPacket(Apply_Size.Size, reqDateSection, firstDate, 0,container.RequestCycle);
                        Cm.Request(packet);
                    }
                    else
                    {
                        //没有数据库，则不做处理
                        leftEdage = true;
                    }
                }
            }
            return new float[] { de, ra };
        }

        /// <summary>
        /// 键盘向右移动
        /// </summary>
        /// <param name="index"></param>
        /// <param name="newindex"></param>
        /// <param name="rightEdage"></param>
        /// <returns></returns>
        public float[] SetKeyboardMoveRight(int index, out int newindex, out bool rightEdage, int step)
        {
            // Mirror of SetKeyboardMoveLeft for rightward moves, returning {x, y} with the same x
            // formula.
            KLineContainer container = ((KLineContainer)this.ParentControl);
            int adjustWidth = KLineBase.AdjustBarWidth(container.BarWidth);
            newindex = index;
            //得到该点对应的X/Y坐标值
            float de = 0f;
            float ra = 0f;
            rightEdage = false;
            if ((index - container.CurrentIndex) <= 0)
            {
                // An index at or left of the window start is first pulled to CurrentIndex.
                index = container.CurrentIndex;
            }
            //如果在当前显示的个数里
            if ((index - container.CurrentIndex) < container.CurrentNumber)
            {
                //要是大于Size,则设为Size
                if ((index - container.CurrentIndex) >= this.PositionYList.Count)
                {
                    index = this.PositionYList.Count - 1 + container.CurrentIndex;
                    newindex = index;
                }
                de = Convert.ToInt32(Math.Floor((index - container.CurrentIndex) * 1.5 * container.BarWidth + 1.25 * container.BarWidth + 0.5 * adjustWidth + this.DataArea.X));
                if ((index - container.CurrentIndex) >= 0 && ((index - container.CurrentIndex) < this.PositionYList.Count))
                {
                    ra = this.PositionYList[index - container.CurrentIndex];
                }
                else if (this.PositionYList.Count > 0)
                {
                    // When the index lies past the known Y positions, y falls back to the last
                    // one.
                    ra = this.PositionYList[this.PositionYList.Count - 1];
                }
            }
            else
            {
                //判断一下，右移的时候如果已经到最右边了，则启使点不要再右移了
                if (container.CurrentOffset > 0)
                {
                    // Past the window, while bars are hidden on the right, the window scrolls by
                    // step and the hidden count shrinks by the same amount. With no bars hidden,
                    // rightEdage is set. Either way the cursor lands on the last visible bar.
                    container.CurrentIndex = container.CurrentIndex + step;
                    container.CurrentOffset = container.CurrentOffset - step;
                }
                else
                {
                    rightEdage = true;
                }
                index = container.CurrentIndex + container.CurrentNumber - 1;
                newindex = container.CurrentIndex + container.CurrentNumber - 1;
                de = Convert.ToInt32(Math.Floor((index - container.CurrentIndex) * 1.5 * container.BarWidth + 1.25 * container.BarWidth + 0.5 * adjustWidth + this.DataArea.X));
                if (((index - container.CurrentIndex) >= 0) && ((index - container.CurrentIndex) < this.PositionYList.Count))
                {
                    ra = this.PositionYList[index - container.CurrentIndex];
                }
                else if (this.PositionYList.Count > 0)
                {
                    ra = this.PositionYList[this.PositionYList.Count - 1];
                }
            }
            return new float[] { de, ra };
        }

        /// <summary>
        /// 鼠标按下控件区域往左移动
        /// </summary>
        /// <returns>true 成功 其他是不成功</returns>
        public bool SetMouseDownMoveLeft(int step)
        {
            bool left = false;
            KLineContainer container = ((KLineContainer)this.ParentControl);
            Apply_Size.Size = 0;
            // Scrolls the window left by step, capped at CurrentIndex, and reports true. At the
            // first loaded bar it instead asks for CurrentNumber older bars ending at the oldest
            // bar's date and reports false. Apply_Size.Size stays 0 unless that request is made.
            if (container.CurrentIndex > 0)
            {
                if (container.CurrentIndex < step)
                {
                  step  = container.CurrentIndex;
                }
                container.CurrentIndex = container.CurrentIndex - step;
                container.CurrentOffset = container.CurrentOffset + step;
                left = true;
            }
            else
            {
                //请求历史数据
                if (container.HasData)
                {
                    int firstDate = KlineAndTrendCommonTool.CombineKlineDataDate(container.KData[0]);
                    Apply_Size.Size = container.CurrentNumber;
                    ReqKLineDataRange reqDateSection = ReqKLineDataRange.SizeToEndDate;
                    if (firstDate == 0)
                    {
                        reqDateSection = ReqKLineDataRange.SizeToNow;
                    }
                    DataPacket packet = this.GetHisDataPacket(Apply_Size.Size, reqDateSection, firstDate, 0, container.RequestCycle);
                    Cm.Request(packet);
                }
                //没有数据库，则不做处理
            }
            return left;
        }

        /// <summary>
        /// 鼠标按下控件区域往右边移动
        /// </summary>
        /// <returns>true 成功 false 不成功</returns>
        public bool SetMouseDownMoveRight(int step)
        {
            KLineContainer container = ((KLineContainer)this.ParentControl);
            bool right = false;
            // Scrolls right by step, capped at the hidden count, so with 2 bars hidden and step 5
            // it moves by 2. Returns false when nothing is hidden.
            if (container.CurrentOffset > 0)
            {
                if (container.CurrentOffset < step)
                {
                    step = container.CurrentOffset;
                }
                container.CurrentIndex = container.CurrentIndex + step;
                container.CurrentOffset = container.CurrentOffset - step;
                right = true;
            }
            return right;
        }
        #endregion
        #region 放大与缩小数据

        /// <summary>
        /// 放大数据
        /// </summary>
        public void ZoomData()
        {
            KLineContainer container = ((KLineContainer)this.ParentControl);
            // Makes the boxed bar range, inclusive at both ends, the visible window. A box from 40
            // to 59 over 100 bars gives CurrentIndex 40, CurrentNumber 20 and 40 bars hidden on
            // the right (100 - 59 - 1). A box reaching past the newest bar hides nothing.
            container.CurrentIndex = container.BoxStartIndex;
            container.CurrentNumber = container.BoxEndIndex - container.BoxStartIndex + 1;
            container.CurrentOffset = container.KData.Count - container.BoxEndIndex - 1;
            if (container.CurrentOffset < 0)
            {
                container.CurrentOffset = 0;
            }
            // Bars are widened to fill the width. If that exceeds MaxBarWidth, the cap is switched
            // off rather than applied, so zooming can produce bars wider than the usual limit.
            container.BarWidth = DataArea.Width / ((container.CurrentNumber + 1) * 1.5f);
            if (container.BarWidth > container.MaxBarWidth)
            {
                container.FlagCheckBarWidth = false;
            }
            // Drawing-list positions are refreshed on the next paint.
            this.ResetPointsFlag = true;
        }

        #endregion
        #region 更改指标
        /// <summary>
        /// 切换指标
        /// </summary>
        /// <param name="indicatorData">新指标的数据</param>
        public void ChangeIndicator(Indicator indicatorData)
        {
            // Routes an indicator by its placement. On the main chart, anything not meant for an
            // inner window joins this chart, and an inner-window indicator replaces the contents
            // of the selected chart, if there is one. On a sub-panel, non-inner indicators go to
            // the main chart, which is recalculated, and inner-window ones replace this panel's
            // list. In every case, parameters are then fetched again and this chart is
            // recalculated.
            if (this.chartType == ChartType.Main)//主窗口
            {
                if (indicatorData.PicLoc != PicLocationType.plindepinnerwnd)
                {
                    this.SetMainChartIndicator(indicatorData, this);
                }
                else
                {
                    if ((this.ParentControl is KLineContainer) && (((KLineContainer)this.ParentControl).GetSelectedChart() != null))
                    {
                        this.SetQuoteChartIndicator(indicatorData, ((KLineContainer)this.ParentControl).GetSelectedChart());
                    }
                }
            }
            else
            {
                if (indicatorData.PicLoc != PicLocationType.plindepinnerwnd)
                {
                    this.SetMainChartIndicator(indicatorData, this.GetMainChartFromContainer());
                    KLineBase.GetParaDataBy(indicatorData,0);
                    this.GetMainChartFromContainer().CalculateIndicatorData();
                }
                else
                {
                    this.SetQuoteChartIndicator(indicatorData, this);
                }
            }
            //备份参数
            KLineBase.GetParaDataBy(indicatorData,0);
            this.CalculateIndicatorData();
        }

        /// <summary>
        /// 设置指标到主图
        /// </summary>
        /// <param name="tempIndicator">指标的数据</param>
        /// <param name="tempChart">主图图像</param>
        private void SetMainChartIndicator(Indicator tempIndicator, KLineQuoteChartBase tempChart)
        {
            // An empty chart takes the indicator as its only entry, whatever its placement.
            // Otherwise only main-placement indicators are added, and others are ignored.
            if ((tempChart.Data == null) || (tempChart.Data.Count == 0))
            {
                tempChart.Data = new List<Indicator> { tempIndicator};
                return;
            }
            if (tempIndicator.PicLoc == PicLocationType.plmain)
            {
                for (int i = 0; i < tempChart.Data.Count; i++)
                {
                    // An existing entry with the same formula type is removed first. When that
                    // entry is a shown MA, the main chart's backing flag and menu are switched to
                    // hidden directly rather than through QuoteAveFlag, whose setter would add or
                    // remove indicators again.
                    if (tempChart.Data[i].Formtype == tempIndicator.Formtype)
                    {
                        //如果是MA均线（当前的显示均线标记为ture,显示菜单也显示隐藏，显示参数选项可用）
                        if ((tempChart.Data[i].IndicatorName == "MA") &&
                            this.GetMainChartFromContainer().QuoteAveFlag)
                        {
                            if (this.GetMainChartFromContainer() != null)
                            {
                                this.GetMainChartFromContainer()._quoteAverFlag = false;
                                this.GetMainChartFromContainer().MenuItemHideShow.Text = "显示均线";
                                this.GetMainChartFromContainer().MenuItemSetAve.Enabled = false;
                            }
                        }
                        tempChart.Data.Remove(tempChart.Data[i]);
                    }
                }


                //如果是MA均线（当前的显示均线标记为ture,显示菜单也显示隐藏，显示参数选项可用）
                if ((tempIndicator.IndicatorName == "MA") && this.GetMainChartFromContainer() != null)
                {
                    // Adding MA marks the averages as shown in the same direct way.
                    this.GetMainChartFromContainer()._quoteAverFlag = true;
                    this.GetMainChartFromContainer().MenuItemHideShow.Text = "隐藏均线";
                    this.GetMainChartFromContainer().MenuItemSetAve.Enabled = true;
                }
                // The new indicator always goes to the end of the list.
                tempChart.Data.Add(tempIndicator);
            }
        }

        /// <summary>
        /// 设置指标到指标图
        /// </summary>
        /// <param name="tempIndicator">指标的数据</param>
        /// <param name="tempChart">主图图像</param>
        private void SetQuoteChartIndicator(Indicator tempIndicator, KLineQuoteChartBase tempChart)
        {
            // Sub-panel counterpart. An empty list takes the indicator as its only entry.
            // Otherwise an inner-window indicator replaces everything, and anything else is
            // ignored.
            if ((tempChart.Data == null) || (tempChart.Data.Count == 0))
            {
                tempChart.Data = new List<Indicator> { tempIndicator};
                return;
            }
            //如果指标选择指标区出现指标，则替换先所有出有的指标
            if (tempIndicator.PicLoc == PicLocationType.plindepinnerwnd)
            {
                tempChart.Data.Clear();
                tempChart.Data.Add(tempIndicator);
            }
        }

        /// <summary>
        /// 移除指标
        /// </summary>
        /// <param name="indicatorData">指标的相关数据</param>
        private void RemoveIndicator(Indicator indicatorData)
        {
            // Removal uses Indicator equality through Contains and Remove. An empty list or a
            // missing entry is ignored.
            if ((Data == null) || (Data.Count == 0))
            {
                return;
            }
            if (Data.Contains(indicatorData))
            {
                Data.Remove(indicatorData);
            }
        }

        /// <summary>
        /// 根据字符串获取指标类
        /// </summary>
        /// <param name="typeStr">指标类型</param>
        /// <returns></returns>
        public static Indicator GetIndicatorByTypeStr(string typeStr)
        {
            // Parses name_placement_formulatype, so "ABC_1_0" gives the name ABC, PicLoc
            // (PicLocationType)1 and Formulatype 0. A name containing '_' shifts the fields. Fewer
            // than three parts throws IndexOutOfRangeException, and non-numeric parts throw
            // FormatException.
            string[] typeStrs = typeStr.Split(new char[] { '_' });
            return new Indicator((Formulatype)Convert.ToInt32(typeStrs[2]),typeStrs[0]){ PicLoc = (PicLocationType)Convert.ToInt32(typeStrs[1])};
        }

        /// <summary>
        ///  根据公式得到指标
        /// </summary>
        /// <param name="formula">指标公式</param>
        /// <returns></returns>
        private Indicator GetIndicatorByFormula(Formula formula)
        {
            // A new Indicator is built on every call, and nothing is cached.
            return new Indicator(formula);
        }

        /// <summary>
        /// 通过容器得到主图图像
        /// </summary>
        /// <returns></returns>
        private KLineQuoteChartBase GetMainChartFromContainer()
        {
            // Returns the first chart of type Main among the container's Charts, or null when
            // there is none.
            foreach (KLineQuoteChartBase childChart in ((KLineContainer)this.ParentControl).Charts)
            {
                if (childChart.chartType == ChartType.Main)
                {
                    return childChart;
                }
            }
            return null;
        }

        #endregion
        #region 按钮亮度处理

        /// <summary>
        /// 设置action按钮容器中的按钮
        /// </summary>
        /// <param name="tempButtonList">按钮容器</param>
        private void SetCloseButtonEffective(List<TitleButton> tempButtonList)
        {
            // A null list is ignored. Otherwise every button loses its body, prefix, suffix and
            // unified highlight flags.
            if (tempButtonList != null)
            {
                foreach (TitleButton button in tempButtonList)
                {
                    button.ButEffective = false;
                    button.PreEffective = false;
                    button.SufEffective = false;
                    button.EffectiveUnified = false;
                }
            }
        }

        #endregion
        #region 计算指标的数据

        /// <summary>
        /// 计算折线的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinPolyLine(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // Widens the shared range with the polyline price at index. The output is cast to
            // PolyLineOutput, so another type throws InvalidCastException. An index past the array
            // or a non-finite price adds nothing, and -1 in AllMinQuota still means the minimum is
            // unset.
            if ((index >=((PolyLineOutput)QuoteFunctionList).Price.Length) || (double.IsInfinity(((PolyLineOutput)QuoteFunctionList).Price[index])) ||
                (double.IsNaN(((PolyLineOutput)QuoteFunctionList).Price[index])))
            {
                return;
            }
            if ((((PolyLineOutput)QuoteFunctionList).Price[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((PolyLineOutput)QuoteFunctionList).Price[index];
            }
            if (((PolyLineOutput)QuoteFunctionList).Price[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((PolyLineOutput)QuoteFunctionList).Price[index];
            }
            #endregion
        }

        /// <summary>
        /// 计算线段的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawLine(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // The same rule applies to a drawn line's price at index.
            if ((index >=((DrawLineOutput)QuoteFunctionList).Price.Length) || (double.IsInfinity(((DrawLineOutput)QuoteFunctionList).Price[index])) ||
                (double.IsNaN(((DrawLineOutput)QuoteFunctionList).Price[index])))
            {
                return;
            }
            else
            {
                if ((((DrawLineOutput)QuoteFunctionList).Price[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                {
                    this.AllMinQuota = ((DrawLineOutput)QuoteFunctionList).Price[index];
                }
                if (((DrawLineOutput)QuoteFunctionList).Price[index] > this.AllMaxQuota)
                {
                    this.AllMaxQuota = ((DrawLineOutput)QuoteFunctionList).Price[index];
                }
            }
            #endregion
        }

        /// <summary>
        /// 计算K线段的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawKLine(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // All four K-line prices at index must be finite, or nothing is added; close, high,
            // low and open then each widen the range. Only the Close array's length is checked, so
            // the other three arrays must be at least as long.
            if ((index >=((DrawKlineOutput)QuoteFunctionList).Close.Length) || (double.IsInfinity(((DrawKlineOutput)QuoteFunctionList).Close[index])) ||
                (double.IsNaN(((DrawKlineOutput)QuoteFunctionList).Close[index])) || (double.IsInfinity(((DrawKlineOutput)QuoteFunctionList).High[index])) ||
                (double.IsNaN(((DrawKlineOutput)QuoteFunctionList).High[index])) || (double.IsInfinity(((DrawKlineOutput)QuoteFunctionList).Low[index])) ||
                (double.IsNaN(((DrawKlineOutput)QuoteFunctionList).Low[index])) || (double.IsInfinity(((DrawKlineOutput)QuoteFunctionList).Open[index])) ||
                (double.IsNaN(((DrawKlineOutput)QuoteFunctionList).Open[index])))
            {
                return;
            }
            else
            {
                if ((((DrawKlineOutput)QuoteFunctionList).Close[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                {
                    this.AllMinQuota = ((DrawKlineOutput)QuoteFunctionList).Close[index];
                }
                if (((DrawKlineOutput)QuoteFunctionList).Close[index] > this.AllMaxQuota)
                {
                    this.AllMaxQuota = ((DrawKlineOutput)QuoteFunctionList).Close[index];
                }

                if ((((DrawKlineOutput)QuoteFunctionList).High[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                {
                    this.AllMinQuota = ((DrawKlineOutput)QuoteFunctionList).High[index];
                }
                if (((DrawKlineOutput)QuoteFunctionList).High[index] > this.AllMaxQuota)
                {
                    this.AllMaxQuota = ((DrawKlineOutput)QuoteFunctionList).High[index];
                }

                if ((((DrawKlineOutput)QuoteFunctionList).Low[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                {
                    this.AllMinQuota = ((DrawKlineOutput)QuoteFunctionList).Low[index];
                }
                if (((DrawKlineOutput)QuoteFunctionList).Low[index] > this.AllMaxQuota)
                {
                    this.AllMaxQuota = ((DrawKlineOutput)QuoteFunctionList).Low[index];
                }

                if ((((DrawKlineOutput)QuoteFunctionList).Open[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                {
                    this.AllMinQuota = ((DrawKlineOutput)QuoteFunctionList).Open[index];
                }
                if (((DrawKlineOutput)QuoteFunctionList).Open[index] > this.AllMaxQuota)
                {
                    this.AllMaxQuota = ((DrawKlineOutput)QuoteFunctionList).Open[index];
                }
            }
            #endregion
        }

        /// <summary>
        /// 计算柱状线的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinStickLine(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // Both stick-line ends must be finite, and each then widens the range. Only Price1's
            // length is checked, so Price2 must be at least as long.
            if ((index >=((StickLineOutput)QuoteFunctionList).Price1.Length) || (double.IsInfinity(((StickLineOutput)QuoteFunctionList).Price1[index])) ||
                (double.IsNaN(((StickLineOutput)QuoteFunctionList).Price1[index])) || (double.IsInfinity(((StickLineOutput)QuoteFunctionList).Price2[index])) ||
                (double.IsNaN(((StickLineOutput)QuoteFunctionList).Price2[index])))
            {
                return;
            }
            else
            {
                if ((((StickLineOutput)QuoteFunctionList).Price1[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                {
                    this.AllMinQuota = ((StickLineOutput)QuoteFunctionList).Price1[index];
                }
                if (((StickLineOutput)QuoteFunctionList).Price1[index] > this.AllMaxQuota)
                {
                    this.AllMaxQuota = ((StickLineOutput)QuoteFunctionList).Price1[index];
                }

                if ((((StickLineOutput)QuoteFunctionList).Price2[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
                {
                    this.AllMinQuota = ((StickLineOutput)QuoteFunctionList).Price2[index];
                }
                if (((StickLineOutput)QuoteFunctionList).Price2[index] > this.AllMaxQuota)
                {
                    this.AllMaxQuota = ((StickLineOutput)QuoteFunctionList).Price2[index];
                }
            }
            #endregion
        }

        /// <summary>
        /// 计算特殊符号的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawIcon(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // The icon's anchor price at index widens the range, under the same finite and length
            // checks as a polyline.
            if ((index >=((DrawIconOutput)QuoteFunctionList).Price.Length) || (double.IsInfinity(((DrawIconOutput)QuoteFunctionList).Price[index])) ||
                (double.IsNaN(((DrawIconOutput)QuoteFunctionList).Price[index])))
            {
                return;
            }
            if ((((DrawIconOutput)QuoteFunctionList).Price[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((DrawIconOutput)QuoteFunctionList).Price[index];
            }
            if (((DrawIconOutput)QuoteFunctionList).Price[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((DrawIconOutput)QuoteFunctionList).Price[index];
            }
            #endregion
        }

        /// <summary>
        /// 计算画字的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawText(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // The text's anchor price at index widens the range, with the same checks.
            if ((index >=((DrawTextOutput)QuoteFunctionList).Price.Length) || (double.IsInfinity(((DrawTextOutput)QuoteFunctionList).Price[index])) ||
                (double.IsNaN(((DrawTextOutput)QuoteFunctionList).Price[index])))
            {
                return;
            }
            if ((((DrawTextOutput)QuoteFunctionList).Price[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((DrawTextOutput)QuoteFunctionList).Price[index];
            }
            if (((DrawTextOutput)QuoteFunctionList).Price[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((DrawTextOutput)QuoteFunctionList).Price[index];
            }
            #endregion
        }

        /// <summary>
        /// 计算数字的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawNumber(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // The number's anchor price at index widens the range, with the same checks.
            if ((index >=((DrawNumberOutput)QuoteFunctionList).Price.Length) || (double.IsInfinity(((DrawNumberOutput)QuoteFunctionList).Price[index])) ||
                (double.IsNaN(((DrawNumberOutput)QuoteFunctionList).Price[index])))
            {
                return;
            }
            if ((((DrawNumberOutput)QuoteFunctionList).Price[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((DrawNumberOutput)QuoteFunctionList).Price[index];
            }
            if (((DrawNumberOutput)QuoteFunctionList).Price[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((DrawNumberOutput)QuoteFunctionList).Price[index];
            }
            #endregion
        }

        /// <summary>
        /// 计算带状线的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawBand(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // Both band edges must be finite, and each then widens the range. Only Price1's length
            // is checked.
            if ((index >=((DrawBandOutput)QuoteFunctionList).Price1.Length) || (double.IsInfinity(((DrawBandOutput)QuoteFunctionList).Price1[index])) ||
                (double.IsNaN(((DrawBandOutput)QuoteFunctionList).Price1[index])) || (double.IsInfinity(((DrawBandOutput)QuoteFunctionList).Price2[index])) ||
                (double.IsNaN(((DrawBandOutput)QuoteFunctionList).Price2[index])))
            {
                return;
            }
            if ((((DrawBandOutput)QuoteFunctionList).Price1[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((DrawBandOutput)QuoteFunctionList).Price1[index];
            }
            if (((DrawBandOutput)QuoteFunctionList).Price1[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((DrawBandOutput)QuoteFunctionList).Price1[index];
            }
            if ((((DrawBandOutput)QuoteFunctionList).Price2[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((DrawBandOutput)QuoteFunctionList).Price2[index];
            }
            if (((DrawBandOutput)QuoteFunctionList).Price2[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((DrawBandOutput)QuoteFunctionList).Price2[index];
            }
            #endregion
        }

        /// <summary>
        /// 计算浮动区间的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawFloatRGN(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // The floating-region price at index widens the range, with the same checks as a
            // polyline.
            if ((index >=((DrawFloatRGNOutput)QuoteFunctionList).Price.Length) || (double.IsInfinity(((DrawFloatRGNOutput)QuoteFunctionList).Price[index])) ||
                (double.IsNaN(((DrawFloatRGNOutput)QuoteFunctionList).Price[index])))
            {
                return;
            }
            if ((((DrawFloatRGNOutput)QuoteFunctionList).Price[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((DrawFloatRGNOutput)QuoteFunctionList).Price[index];
            }
            if (((DrawFloatRGNOutput)QuoteFunctionList).Price[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((DrawFloatRGNOutput)QuoteFunctionList).Price[index];
            }
            #endregion
        }

        /// <summary>
        /// 计算不连续的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawTWR(FormulaFunctionOutput QuoteFunctionList, int index)
        {
        }


        /// <summary>
        /// 计算填充区的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinFillRGN(FormulaFunctionOutput QuoteFunctionList, int index)
        {
            #region 计算
            // Both fill-region edges must be finite, and each then widens the range. Only Price1's
            // length is checked.
            if ((index >=((FillRGNOutput)QuoteFunctionList).Price1.Length) || (double.IsInfinity(((FillRGNOutput)QuoteFunctionList).Price1[index])) ||
                (double.IsNaN(((FillRGNOutput)QuoteFunctionList).Price1[index])) || (double.IsInfinity(((FillRGNOutput)QuoteFunctionList).Price2[index])) ||
                (double.IsNaN(((FillRGNOutput)QuoteFunctionList).Price2[index])))
            {
                return;
            }
            if ((((FillRGNOutput)QuoteFunctionList).Price1[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((FillRGNOutput)QuoteFunctionList).Price1[index];
            }
            if (((FillRGNOutput)QuoteFunctionList).Price1[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((FillRGNOutput)QuoteFunctionList).Price1[index];
            }

            if ((((FillRGNOutput)QuoteFunctionList).Price2[index] < this.AllMinQuota) || (this.AllMinQuota.Equals(-1)))
            {
                this.AllMinQuota = ((FillRGNOutput)QuoteFunctionList).Price2[index];
            }
            if (((FillRGNOutput)QuoteFunctionList).Price2[index] > this.AllMaxQuota)
            {
                this.AllMaxQuota = ((FillRGNOutput)QuoteFunctionList).Price2[index];
            }
            #endregion
        }

        /// <summary>
        /// 计算不连续的最大/小值
        /// </summary>
        /// <param name="QuoteFunctionList">指标的数据</param>
        ///  <param name="index">数据的索引</param>
        private void CalMaxAndMinDrawGBK(FormulaFunctionOutput QuoteFunctionList, int index)
        {
        }

        #endregion
    }
}
