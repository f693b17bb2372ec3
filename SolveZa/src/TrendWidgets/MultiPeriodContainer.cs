/*
 * Lays out one intraday trend pane and several small k-line panes under a top button bar, as a 2×2
 * or 3×3 grid, and routes mouse, keyboard and menu input to them. SetMControlBases rebuilds Charts
 * with the button bar at index 0, the trend pane at 1 and the k-line panes after it. _currentIndex
 * counts only the panes, so the selected pane is Charts[_currentIndex + 1]. Switching between four
 * and nine panes changes _pageCount, rebuilds Charts and calls SetContainerRectangle to recompute
 * each pane's rectangle. A timer tick reads each pane's invalidate flag and repaints either the
 * whole grid or only the flagged panes.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using TorroVan.BlockDetails;
using LorreNor;
using SolveZa.Base;
using SolveZa.KlineTinyComponent;
using SolveZa.KLineComponent;

#endregion

namespace SolveZa.TrendWidgets
{
	/// <summary>
	/// 分析模块构造
	/// </summary>
	public class MultiPeriodContainer : SplitControlBase
	{
		#region 变量声明
		/// <summary>
		/// 周期菜单下拉菜单
		/// </summary>
		private ContextMenuStrip _cycleMenuStrip;
		/// <summary>
		/// 图形数（4或9）
		/// </summary>
		private int _pageCount;
		/// <summary>
		/// 当前行数
		/// </summary>
		private int _rowNum;
		/// <summary>
		/// 当前列数
		/// </summary>
		private int _colNum;
		/// <summary>
		/// 宽度
		/// </summary>
		private int _width;
		/// <summary>
		/// 高度
		/// </summary>
		private int _height;
		/// <summary>
		/// 保留字段(按钮区域所占的高度)
		/// </summary>
		private int _topReserveHeight;
		/// <summary>
		/// 顶部按钮栏
		/// </summary>
		private ButtonContainer _buttonContainer;
		/// <summary>
		/// 当前鼠标选中的图形区域索引
		/// </summary>
		private int _currentIndex = -1;
		/// <summary>
		/// 是否鼠标输入代码或选中新的股票
		/// </summary>
		private bool _doInputCode;

		/// <summary>
		/// 默认分时图
		/// </summary>
		private QuoteControlBase _mTrendContainer;
		/// <summary>
		/// k线图(周期依次为5分钟至月线)
		/// </summary>
		private TinyKlineContainerConstructor[] _kLineContainer = new TinyKlineContainerConstructor[8];
		/// <summary>
		/// 右键下拉菜单
		/// </summary>
		private ContextMenuStrip _menu;
		/// <summary>
		/// 下拉菜单项1（四图）
		/// </summary>
		private ToolStripMenuItem _menuItemFour;
		/// <summary>
		/// 下拉菜单项2（九图）
		/// </summary>
		private ToolStripMenuItem _menuItemNine;
		/// <summary>
		/// 四图按钮
		/// </summary>
		private TitleButton buttonFourPics;
		/// <summary>
		/// 九图按钮
		/// </summary>
		private TitleButton buttonNinePics;
		/// <summary>
		/// 重绘定时器
		/// </summary>
		public Timer invalidatetimer = new Timer();

		/// <summary>
		/// 判断鼠标最后输入代码或选中的股票
		/// </summary>
		public bool DoInputCode
		{
			get { return _doInputCode; }
			set { _doInputCode = value; }
		}
		#endregion

		#region 菜单按钮相关

		/// <summary>
		/// 初始化菜单栏按钮选项
		/// </summary>
		private void IntialMenuStrip()
		{
			// This context menu holds only the four-pane and nine-pane choices; OnMouseClick shows
			// it on right-click.
			_menu = new ContextMenuStrip();
			_menuItemFour = new ToolStripMenuItem("四图", null, MenuItemFourClick, "ItemFour");
			_menuItemNine = new ToolStripMenuItem("九图", null, MenuItemNineClick, "ItemNine");

			_menu.Items.Add(_menuItemFour);
			_menu.Items.Add(_menuItemNine);

			// Nine panes is the starting layout; the button recolor is skipped if the button bar
			// has not been built yet, which is why the constructor builds the buttons first.
			_menuItemNine.Checked = true;
			_pageCount = 9;
			if (buttonNinePics != null)
			{
				SetPicNumColor(buttonNinePics, buttonFourPics);
			}
		}

		/// <summary>
		/// 初始化周期菜单栏滚动列表中的子项内容
		/// </summary>
		private void InitMenuStripItems()
		{
			// _cycleMenuStrip_ItemClicked casts an entry's position straight to KLineCycle, so the
			// order of these Add calls decides which cycle each entry selects.
			_cycleMenuStrip = new ContextMenuStrip();
			_cycleMenuStrip.Items.Add("1分钟");
			_cycleMenuStrip.Items.Add("5分钟");
			_cycleMenuStrip.Items.Add("15分钟");
			_cycleMenuStrip.Items.Add("30分钟");
			_cycleMenuStrip.Items.Add("60分钟");
			_cycleMenuStrip.Items.Add("120分钟");
			_cycleMenuStrip.Items.Add("日线");
			_cycleMenuStrip.Items.Add("周线");
			_cycleMenuStrip.Items.Add("月线");
			_cycleMenuStrip.Items.Add("季线");
			_cycleMenuStrip.Items.Add("年线");
			_cycleMenuStrip.ItemClicked += new ToolStripItemClickedEventHandler(_cycleMenuStrip_ItemClicked);
		}
		#endregion

		/// <summary>
		/// 构造函数
		/// </summary>
		public MultiPeriodContainer()
		{
			_mTrendContainer = CreateTrendContainerInstance.CreateTrendInstance(MarketType.Ashares,
									2, true, true, true, false, false, false, true, false);
			_mTrendContainer.ConcentrateInvalidateFlag = true;
			_mTrendContainer.InvalidateWhenSizeOrCodeChange = false;
			((TrendContainer)(object)_mTrendContainer).HasBorder = true;
			((TrendContainer)(object)_mTrendContainer).HasFullBorder = true;

			// Eight k-line panes are built even in four-pane mode, so switching layouts only
			// changes how many of them go into Charts; pane i starts at cycle value i + 1, so pane
			// 0 gets (KLineCycle)1 and pane 7 gets (KLineCycle)8.
			for (int i = 0; i < 8; i++)
			{
				_kLineContainer[i] = new TinyKlineContainerConstructor(
					2);
				_kLineContainer[i].HasCoordinateX = true;//由于取消了底部行情文字窗口，故显示X坐标，原先分析界面的k线图是不显示X坐标的
				_kLineContainer[i].HasTitle = true;
				_kLineContainer[i].HasCoordinateY = true;
				_kLineContainer[i].HideLastData = true;
				_kLineContainer[i].ConcentrateInvalidateFlag = true;
				_kLineContainer[i].InvalidateWhenSizeOrCodeChange = false;
				_kLineContainer[i].HasBorder = true;
				_kLineContainer[i].HasFullBorder = true;
				_kLineContainer[i].CurrentKlineContainer.KLineCycle = (KLineCycle)(i + 1);
			}
			// Order matters: the buttons must exist before IntialMenuStrip colors the nine-pane
			// button, and SetMControlBases needs both the button bar and the _pageCount of 9 that
			// IntialMenuStrip sets.
			IntialButtonContainer();
			IntialMenuStrip();
			SetMControlBases();
			//重绘定时器
			invalidatetimer.Interval = 400;
			// The constructor only wires the 400 ms tick handler; it does not enable the timer.
			invalidatetimer.Tick += new EventHandler(invalidatetimer_Tick);
			InitMenuStripItems();
		}

		/// <summary>
		/// 面板大小改变时引发,调整各容器大小
		/// </summary>
		protected override void OnPanelSizeChanged()
		{
			// Pane rectangles are recomputed after the base class handles the new size, then the
			// whole container is repainted.
			base.OnPanelSizeChanged();
			SetContainerRectangle();
			InvalidateRegion(this);
		}


		/// <summary>
		/// 处理鼠标单击选中事件（主要是做容器四周的框框重绘处理）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnMouseClick(object sender, MouseEventArgs e)
		{
			// Clicks inside the top bar go only to the buttons and leave the pane selection
			// unchanged.
			Rectangle tempRec = _buttonContainer.ClientRectangle;
			if (tempRec.Contains(e.Location))
			{
				_buttonContainer.ButOnMouseClick(this, e);
			}
			else
			{
				if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
				{
					// tempCount skips the button bar, so it uses _currentIndex numbering: the
					// trend pane is 0 and the k-line panes follow.
					int tempCount = 0;
					// Any selected pane is cleared and repainted first, then the pane under the
					// cursor becomes the selected one; a click in a gap between panes leaves
					// nothing selected and keeps the old _currentIndex.
					foreach (QuoteChartBase item in Charts)
					{
						if (!(item is ButtonContainer))
						{
							if (((QuoteControlBase)(object)item).ContainerSelected)
							{
								((QuoteControlBase)(object)item).ContainerSelected = false;
								InvalidateRegion(item as QuoteControlBase);
							}
							if (item.ClientRectangle.Contains(e.Location))
							{
								_currentIndex = tempCount;
								((QuoteControlBase)(object)item).ContainerSelected = true;
								InvalidateRegion(item as QuoteControlBase);
							}
							tempCount++;
						}
					}
					// A right-click both selects the pane and opens the layout menu at the click
					// point.
					if (e.Button == MouseButtons.Right)
					{
						_menu.Show(ParentControl, e.X, e.Y);//参考九宫格的关联菜单添加（因为仅有两个关联菜单）
					}
				}
			}

		}

		/// <summary>
		/// 鼠标双击事件调转处理函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Only the first pane under the cursor is handled; the old selection at
			// Charts[_currentIndex + 1] is cleared before the index moves to the clicked pane.
			if (e.Button == MouseButtons.Left)
			{
				int tempCount = 0;
				foreach (QuoteChartBase item in Charts)
				{
					if (!(item is ButtonContainer))
					{
						if (item.ClientRectangle.Contains(e.Location))
						{
							((QuoteControlBase)(object)Charts[_currentIndex + 1]).ContainerSelected = false;
							_currentIndex = tempCount;
							((QuoteControlBase)(object)item).ContainerSelected = true;
							string url;
							//判断鼠标双击的是k线图还是分时图
							if (item is TinyKlineContainerConstructor)
							{
								// The cycle is passed as the enum's integer value, so a pane whose
								// KLineCycle converts to 6 yields cycle=6 in the URL.
								url = string.Format("EM://quoteloader?view=quotestockview&type=kline&code={0}&cycle={1}",
									(item as QuoteControlBase).Code,
									Convert.ToInt32(((TinyKlineContainerConstructor)item).CurrentKlineContainer.KLineCycle));
							}
							else
							{
								url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", (item as QuoteControlBase).Code);
							}
							(item as QuoteControlBase).GotoPage(url);
							break;
						}
						tempCount++;
					}
				}
				// All panes are repainted whether or not the double-click hit a pane.
				InvalidateAll();
			}
		}

		/// <summary>
		/// 处理键盘事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public override bool OnKeyDown(object sender, KeyEventArgs e)
		{
			// A selected k-line pane gets the key first; if it reports the key as handled, the
			// container's own navigation is skipped.
			foreach (QuoteChartBase item in Charts)
			{
				if (item is TinyKlineContainerConstructor && ((TinyKlineContainerConstructor)item).ContainerSelected)
				{
					if (((TinyKlineContainerConstructor)item).OnKeyDown(this, e)) return true;
				}
			}

			switch (e.KeyCode)
			{
				// Moves the selection right with wrap-around: in four-pane mode, index 3 goes to
				// (3 + 1) % 4 = 0.
				case Keys.Right:
					{
						AddOrSubstractIndex((_currentIndex + 1) % _pageCount);
						return true;
					}
				case Keys.Left:
					{
						// Adding _pageCount keeps the operand non-negative before the modulo: from
						// index 0 in nine-pane mode, this gives (0 - 1 + 9) % 9 = 8.
						AddOrSubstractIndex((_currentIndex - 1 + _pageCount) % _pageCount);
						return true;
					}
				case Keys.Enter:
					{
						// Enter opens the selected pane in the full view, with the same URL format
						// a double-click uses.
						string url;
						if (Charts[_currentIndex + 1] is TinyKlineContainerConstructor)
						{
							url = string.Format("EM://quoteloader?view=quotestockview&type=kline&code={0}&cycle={1}",
								(Charts[_currentIndex + 1] as QuoteControlBase).Code,
								Convert.ToInt32(((TinyKlineContainerConstructor)Charts[_currentIndex + 1]).CurrentKlineContainer.KLineCycle));
						}
						else
						{
							url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}", (Charts[_currentIndex + 1] as QuoteControlBase).Code);
						}
						(Charts[_currentIndex + 1] as QuoteControlBase).GotoPage(url);
						return true;
					}
				default:
					{
						// Other keys return false so the caller can process them.
						return false;
					}
			}
		}
		/// <summary>
		/// 鼠标移动的重绘处理
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			base.OnMouseMove(sender, e);
			//预防鼠标移动到顶部按钮区域后各容器的绘图并没有得到刷新
			//由于修改了button的高度即顶部bar的高度，若不重绘其他容器，鼠标移过顶部bar会影响到这些容器的绘图刷新
			_buttonContainer.ButOnMouseMove(this, e);
			// The hand cursor shows only to the left of the right edge of the last left-side
			// button, which is the nine-pane button added last in IntialButtonContainer; the rest
			// of the bar gets the default cursor.
			Rectangle tempRec = _buttonContainer.ClientRectangle;
			if (tempRec.Contains(e.Location))
			{
				if (e.X < _buttonContainer.LeftButtonList[_buttonContainer.LeftButtonList.Count - 1].PositionRect.Right)
				{
					ParentControl.Cursor = Cursors.Hand;
				}
				else
				{
					ParentControl.Cursor = Cursors.Default;
				}
				// The bar is repainted on each move inside it, after ButOnMouseMove has taken the
				// new position.
				InvalidateRegion(_buttonContainer);
			}
			else
			{
				ParentControl.Cursor = Cursors.Default;
			}
		}
		#region 窗口事件
		#region 构造窗口内容
		/// <summary>
		/// 创建顶部按钮窗口
		/// </summary>
		private void IntialButtonContainer()
		{
			// Builds four buttons that share brushes; their order in LeftButtonList is their
			// left-to-right order, and OnMouseMove relies on the last one as its cursor bound.
			_buttonContainer = new ButtonContainer();
			//由于修改了按钮窗口的高度，为保证button正正好好显示在窗口内部，故对button的宽高也进行相应修改
			int tempButtonWidth = QuoteFontManager.Caculate_Dpi_PX(11);
			int tempButtonHeight = QuoteFontManager.Caculate_Dpi_PX(18);
			//添加选择股票按钮
			TitleButton tempButton = new TitleButton();
			tempButton.ButtonName = "选择股票";
			tempButton.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			tempButton.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
			tempButton.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			tempButton.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
			tempButton.ButtonHeight = tempButtonHeight;
			tempButton.SubButtonWidth = tempButtonWidth;
			tempButton.But_OnClick += BtnClick;

			//添加周期菜单按钮
			TitleButton buttonSelectCycle = new TitleButton();
			buttonSelectCycle.ButtonName = "切换周期";
			// The ▼ suffix has its own click handler: clicking the text steps to the next cycle,
			// while the suffix opens the full cycle list.
			buttonSelectCycle.SufButtonName = "▼";
			buttonSelectCycle.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			buttonSelectCycle.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
			buttonSelectCycle.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			buttonSelectCycle.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
			buttonSelectCycle.ButtonHeight = tempButtonHeight;
			buttonSelectCycle.SubButtonWidth = tempButtonWidth;
			buttonSelectCycle.But_OnClick += MenuItemCycleClick;
			buttonSelectCycle.SufBut_OnClick += buttonSelectCycle_SufBut_OnClick;


			//添加四图按钮
			buttonFourPics = new TitleButton();
			buttonFourPics.ButtonName = "4图  ";
			buttonFourPics.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			buttonFourPics.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
			buttonFourPics.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			buttonFourPics.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
			buttonFourPics.ButtonHeight = tempButtonHeight;
			buttonFourPics.SubButtonWidth = tempButtonWidth;
			buttonFourPics.But_OnClick += MenuItemFourClick;
			// 添加九图按钮
			buttonNinePics = new TitleButton();
			buttonNinePics.ButtonName = "9图  ";
			buttonNinePics.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			buttonNinePics.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
			buttonNinePics.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			buttonNinePics.ButBgBruNormal = QuoteDrawService.BrushColorBackGround;
			buttonNinePics.ButtonHeight = tempButtonHeight;
			buttonNinePics.SubButtonWidth = tempButtonWidth;
			buttonNinePics.But_OnClick += MenuItemNineClick;

			_buttonContainer.LeftButtonList.Add(tempButton);
			_buttonContainer.LeftButtonList.Add(buttonSelectCycle);
			_buttonContainer.LeftButtonList.Add(buttonFourPics);
			_buttonContainer.LeftButtonList.Add(buttonNinePics);
		}

		private void buttonSelectCycle_SufBut_OnClick(object sender, MouseEventArgs e)
		{
			Point tempPoint = new Point(e.X, e.Y);
			// The point is relative to the parent control, so the menu is shown against it.
			_cycleMenuStrip.Show(ParentControl, tempPoint);
		}

		private void BtnClick(object obj, EventArgs e)
		{
			// The dialog is modal and is disposed after its result is read; an empty code leaves
			// the panes unchanged.
			using (StockSelectForm ssForm = new StockSelectForm())
			{
				ssForm.ShowDialog();
				if (!string.IsNullOrEmpty(ssForm.StockPublishCode))
				{
					// The publish code string is converted to an int for both the field
					// registration and SetCode.
					DllImportHelper.SetStockBasicField(Convert.ToInt32(ssForm.StockPublishCode),
						ssForm.StockId, ssForm.StockType, ssForm.StockName);

					SetCode(Convert.ToInt32(ssForm.StockPublishCode), true);

					InvalidateRegion(this);
					// DoInputCode records that the current code came from the user's own
					// selection.
					DoInputCode = true;
				}
			}
		}

		#endregion
		#region 菜单按钮触发的事件

		/// <summary>
		/// 周期菜单按钮更换周期事件（左右循环更换）
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MenuItemCycleClick(object sender, EventArgs e)
		{
			// Only the first selected k-line pane advances; when the trend pane is selected, no
			// cycle changes.
			for (int i = 0; i < 8; i++)
			{
				if (_kLineContainer[i].ContainerSelected)
				{
					_kLineContainer[i].CurrentKlineContainer.KLineCycle = GetCycle(_kLineContainer[i].CurrentKlineContainer.KLineCycle);
					InvalidateRegion(_kLineContainer[i].CurrentKlineContainer);
					break;
				}
			}
		}

		/// <summary>
		/// Returns the next cycle in the chain 1, 5, 15, 30, 60, 120 minutes, day, week, month,
		/// season, year, then back to 1 minute; a cycle outside this chain yields CycleDay.
		/// </summary>
		public KLineCycle GetCycle(KLineCycle tempCycle)
		{
			KLineCycle CurrentCycle = KLineCycle.CycleDay;
			if (tempCycle == KLineCycle.CycleYear)
			{
				// After the year cycle, markets in FundFinancingTypeList wrap to the day cycle
				// instead of 1 minute.
				if (SecurityAttribute.FundFinancingTypeList.Contains(Market)) //资金板的年改为日线
				{
					CurrentCycle = KLineCycle.CycleDay;
				}
				else
				{
					CurrentCycle = KLineCycle.CycleMint1;
				}
			}
			else if (tempCycle == KLineCycle.CycleMint1)
			{
				CurrentCycle = KLineCycle.CycleMint5;
			}
			else if (tempCycle == KLineCycle.CycleMint5)
			{
				CurrentCycle = KLineCycle.CycleMint15;
			}
			else if (tempCycle == KLineCycle.CycleMint15)
			{
				CurrentCycle = KLineCycle.CycleMint30;
			}
			else if (tempCycle == KLineCycle.CycleMint30)
			{
				CurrentCycle = KLineCycle.CycleMint60;
			}
			else if (tempCycle == KLineCycle.CycleMint60)
			{
				CurrentCycle = KLineCycle.CycleMint120;
			}
			else if (tempCycle == KLineCycle.CycleMint120)
			{
				CurrentCycle = KLineCycle.CycleDay;
			}
			else if (tempCycle == KLineCycle.CycleDay)
			{
				CurrentCycle = KLineCycle.CycleWeek;
			}
			else if (tempCycle == KLineCycle.CycleWeek)
			{
				CurrentCycle = KLineCycle.CycleMonth;
			}
			else if (tempCycle == KLineCycle.CycleMonth)
			{
				CurrentCycle = KLineCycle.CycleSeason;
			}
			else if (tempCycle == KLineCycle.CycleSeason)
			{
				CurrentCycle = KLineCycle.CycleYear;
			}
			return CurrentCycle;
		}

		/// <summary>
		/// 滚动列表事件处理函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void _cycleMenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The clicked entry is found by its text, and its position i becomes the cycle of the
			// first selected k-line pane; with the trend pane selected, nothing changes.
			for (int i = 0; i < _cycleMenuStrip.Items.Count; i++)
			{
				if (_cycleMenuStrip.Items[i].Text.Equals(e.ClickedItem.Text))
				{
					for (int j = 0; j < 8; j++)
					{
						if (_kLineContainer[j].ContainerSelected)
						{
							_kLineContainer[j].CurrentKlineContainer.KLineCycle = (KLineCycle)i;
							InvalidateRegion(_kLineContainer[j].CurrentKlineContainer);
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// 菜单按钮切换为四图所触发的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MenuItemFourClick(object sender, EventArgs e)
		{
			// The button colors are set before the early return, so clicking the active layout's
			// button still re-highlights it.
			SetPicNumColor(buttonFourPics, buttonNinePics);
			if (_pageCount != 4)
			{
				if (_menuItemNine.Checked)
				{
					_menuItemNine.Checked = false;
					_menuItemFour.Checked = true;
					_pageCount = 4;
					// ReSetCurrentIndex runs while Charts still holds the nine-pane list, so
					// clearing the old selection works even when its index is 4 to 8; such an
					// index then falls back to 0, so index 6 becomes the trend pane.
					ReSetCurrentIndex();
				}
			}
			else
			{
				return;
			}
			// Charts is rebuilt with three k-line panes and the grid is recomputed as 2×2.
			SetMControlBases();
			SetContainerRectangle();
			InvalidateRegion(this);
		}

		/// <summary>
		/// 菜单按钮切换为九图所触发的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MenuItemNineClick(object sender, EventArgs e)
		{
			SetPicNumColor(buttonNinePics, buttonFourPics);
			if (_pageCount != 9)
			{
				if (_menuItemFour.Checked)
				{
					_menuItemFour.Checked = false;
					_menuItemNine.Checked = true;
					_pageCount = 9;
					ReSetCurrentIndex();
				}
			}
			else
			{
				return;
			}
			// In four-pane mode, only the first three k-line panes are in Charts; if the last
			// pane's code differs from the trend pane's, all eight get the trend pane's code
			// before the nine-pane grid shows them.
			if (!_kLineContainer[_kLineContainer.Length - 1].Code.Equals(_mTrendContainer.Code))
			{
				for (int i = 0; i < _kLineContainer.Length; i++)
				{
					_kLineContainer[i].SetCode(_mTrendContainer.Code, true);
				}
			}
			SetMControlBases();
			SetContainerRectangle();
			//当是四图切换为九图时，由于Masterttimer停止，若是跟踪行情的情况，鼠标位置是随着股价实时闪动的，当较长时间停留在一个地方不动时
			//会导致行情信息、行情文字等相关模块停止绘图(模块本质是线程,Charts)
			if (ParentControl is CtrlCommon)
			{
				(ParentControl as CtrlCommon).RequestAll();
			}
			InvalidateRegion(this);
		}

		/// <summary>
		/// 设置button按钮字体的颜色
		/// </summary>
		/// <param name="button1"></param>
		/// <param name="button2"></param>
		private void SetPicNumColor(TitleButton button1, TitleButton button2)
		{
			// button1 gets the same brush in all three brush states so it stays highlighted;
			// button2 returns to the three brushes it was built with.
			button1.ButBru = QuoteDrawService.BrushColorAmount;
			button1.ButEffectiveBru = QuoteDrawService.BrushColorAmount;
			button1.ButIneffectiveBru = QuoteDrawService.BrushColorAmount;

			button2.ButBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
			button2.ButEffectiveBru = QuoteDrawService.BrushColorTopBannerMenuOn;
			button2.ButIneffectiveBru = QuoteDrawService.BrushKlineButtonTextNormalColor;
		}

		#endregion
		#region 4图和9图时的容器矩阵设计
		/// <summary>
		/// 将该容器拆分为指定数量的分时k线容器
		/// </summary>
		public void SetContainerRectangle()
		{
			// Layout is skipped while the container has no size or Charts is empty.
			if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0 || Charts.Count == 0) return;
			// The button bar height follows the height of SzChsFont10B, and the bar starts one
			// pixel below the top.
			_topReserveHeight = Convert.ToInt32(QuoteFontManager.CurrentQuoteFont.SzChsFont10B.Height);
			_buttonContainer.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 1,
				ClientRectangle.Width, _topReserveHeight);
			_buttonContainer.SetButRectangle();
			int colNumber;
			// Both layouts are square, because the row height is also divided by colNumber: nine
			// panes use 3 columns and 3 rows, four use 2 and 2.
			if (_pageCount == 9)
			{
				colNumber = 3;
			}
			else
			{
				colNumber = 2;
			}
			// Charts[1] to Charts[_pageCount] are the panes. For example, width 900, height 620,
			// bar 20 and nine panes give 300×200 cells, and i = 5 lands at row 1, column 1, at (X
			// + 300, Y + 222); integer division drops leftover pixels.
			for (int i = 1; i <= _pageCount; i++)
			{
				_rowNum = (i - 1) / colNumber;
				_colNum = (i - 1) % colNumber;
				_width = ClientRectangle.Width / colNumber;
				_height = (ClientRectangle.Height - _topReserveHeight) / colNumber;
				var tempRec = new Rectangle(ClientRectangle.X + _colNum * _width, ClientRectangle.Y + 2 + _topReserveHeight + _rowNum * _height, _width, _height);
				if (Charts[i] is QuoteControlBase)
				{
					(Charts[i] as QuoteControlBase).ClientRectangle = tempRec;
				}
			}
		}
		#endregion

		/// <summary>
		/// 为各图形框赋值
		/// </summary>
		private void SetMControlBases()
		{
			// Each chart currently in the list is marked inactive before the list is cleared.
			if (Charts != null && Charts.Count > 0)
			{
				for (int i = 0; i < Charts.Count; i++)
				{
					Charts[i].Active = false;
				}
			}

			Charts.Clear();
			Charts.Add(_buttonContainer);
			Charts.Add(_mTrendContainer);
			// Adds _pageCount - 1 k-line panes after the trend pane: 8 for nine panes, 3 for four.
			for (int i = 0; i < _pageCount - 1; i++)
			{
				Charts.Add(_kLineContainer[i]);
			}

			// On the first build no pane is selected yet, so the trend pane becomes the selection
			// at index 0.
			if (_currentIndex == -1)
			{
				_currentIndex = 0;
				{
					((QuoteControlBase)(object)Charts[1]).ContainerSelected = true;
				}
			}
		}

		/// <summary>
		/// 重绘相关定时器时间处理函数
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void invalidatetimer_Tick(object sender, EventArgs e)
		{
			#region 处理外部调用的所有invalid容器的情况
			// Counts the panes whose InvalidateOrNot flag is set, over Charts[1] to
			// Charts[_pageCount].
			int tempCount = 0;
			for (int j = 1; j <= _pageCount; j++)
			{
				if (((QuoteControlBase)(object)Charts[j]).InvalidateOrNot)
				{
					tempCount += 1;
				}
			}
			// When all panes are flagged, one repaint of the whole container replaces _pageCount
			// separate region repaints; otherwise only the flagged panes are repainted, and each
			// flag is cleared as it is handled.
			if (tempCount == _pageCount)
			{
				for (int k = 1; k <= _pageCount; k++)
				{
					if (((QuoteControlBase)(object)Charts[k]).InvalidateOrNot)
					{
						((QuoteControlBase)(object)Charts[k]).InvalidateOrNot = false;
					}
				}
				// Repaints wait until the parent's window handle exists, but the flags are cleared
				// either way.
				if (ParentControl != null && ParentControl.IsHandleCreated)
				{
					InvalidateRegion(this);
				}
			}
			else
			{
				for (int k = 1; k <= _pageCount; k++)
				{
					if (((QuoteControlBase)(object)Charts[k]).InvalidateOrNot)
					{
						((QuoteControlBase)(object)Charts[k]).InvalidateOrNot = false;
						if (ParentControl != null && ParentControl.IsHandleCreated)
						{
							InvalidateRegion(Charts[k] as QuoteControlBase);
						}
					}
				}

			}
			#endregion
		}
		#region 图形区域的增加和减少
		/// <summary>
		/// 切换图形数时，若当前图形区域的索引越界，则调整图形区域的索引
		/// </summary>
		private void ReSetCurrentIndex()
		{
			((QuoteControlBase)(object)Charts[_currentIndex + 1]).ContainerSelected = false;
			// This must run before Charts is rebuilt: an index of 4 or more is valid in the
			// nine-pane list but out of range for four panes, so it is reset to the trend pane.
			if (_currentIndex >= _pageCount)
			{
				_currentIndex = 0;
			}
			((QuoteControlBase)(object)Charts[_currentIndex + 1]).ContainerSelected = true;
		}
		/// <summary>
		/// 复位当前框架切换到第一个图形区域（即分时图窗口）
		/// </summary>
		public void ReSetCurrentData()
		{
			((QuoteControlBase)(object)Charts[_currentIndex + 1]).ContainerSelected = false;
			((QuoteControlBase)(object)Charts[1]).ContainerSelected = true;
			// Selection moves back to the trend pane with no repaint requested here.
			_currentIndex = 0;
		}
		#endregion


		/// <summary>
		/// 键盘左右操作后更换选中图框所执行的操作（用其他图框代替传统行情界面的键盘左右操作）
		/// </summary>
		/// <param name="position"></param>
		private void AddOrSubstractIndex(int position)
		{
			// With no selection yet, the first arrow key selects the trend pane and ignores
			// position.
			if (_currentIndex == -1)
			{
				((QuoteControlBase)(object)Charts[1]).ContainerSelected = true;
				_currentIndex = 0;
				InvalidateRegion(Charts[1] as QuoteControlBase);
			}
			else
			{
				((QuoteControlBase)(object)Charts[_currentIndex + 1]).ContainerSelected = false;
				((QuoteControlBase)(object)Charts[position + 1]).ContainerSelected = true;
				// Both the old and the new pane are repainted, the one with the lower Charts index
				// first.
				if (_currentIndex + 1 < position + 1)
				{
					InvalidateRegion(Charts[_currentIndex + 1] as QuoteControlBase);
					InvalidateRegion(Charts[position + 1] as QuoteControlBase);
				}
				else
				{
					InvalidateRegion(Charts[position + 1] as QuoteControlBase);
					InvalidateRegion(Charts[_currentIndex + 1] as QuoteControlBase);
				}
				_currentIndex = position;
			}
		}
		#endregion
		#region dispose资源释放
		/// <summary>
		/// 内存释放回收
		/// </summary>
		public override void Dispose()
		{
			//invalidate定时器事件释放
			if (invalidatetimer.Enabled)
			{
				// The timer is stopped and unhooked before disposal so no tick runs against the
				// released panes.
				invalidatetimer.Stop();
			}
			invalidatetimer.Tick -= invalidatetimer_Tick;
			invalidatetimer.Dispose();

			_buttonContainer.Dispose();
			_menu = null;
			_menuItemFour = null;
			_menuItemNine = null;
			_cycleMenuStrip = null;
			// The pane references are dropped only after base.Dispose has run with them still set.
			base.Dispose();
			_mTrendContainer = null;
			_kLineContainer = null;
		}
		#endregion
	}
}
