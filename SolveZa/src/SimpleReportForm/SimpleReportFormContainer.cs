/*
 * Shows a sorted list of quote rows, one row dictionary per line, in a self-drawn
 * SimpleReportGrid, one page at a time. A vertical scroll bar pages through the rows and a
 * horizontal one shifts the columns. The constructor loads the column and sort settings for the
 * sector/report pair before it builds the scroll bars. Callers assign DataSource and then call
 * DrawGrid, which sorts, resets the page start, primes both scroll bars and draws. _SerialNumber
 * holds the full-list index of the first visible row, and BuildDataSource cuts each page from it.
 * Mouse handlers drive three flags that are set on press and cleared on release, covering column
 * dragging, column resizing and header-click sorting.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SolveZa.Base;
using SolveZa.CommonControls;
using SolveZa;
using LorreNor;
using System.Drawing;

namespace SolveZa.SimpleReportForm
{
	/// <summary>
	/// 简单表格窗体容器.
	/// </summary>
	internal class SimpleReportFormContainer : QuoteControlBase
	{
		#region ==========字段==========

		/// <summary>
		/// 板块类型.
		/// </summary>
		string _SectorType = null;

		/// <summary>
		/// 表格类型.
		/// </summary>
		string _ReportType = null;

		/// <summary>
		/// 滚动条当前序号.
		/// </summary>
		int _SerialNumber = 0;

		/// <summary>
		///  滚动条总行数.
		/// </summary>
		int _TotalCount = 0;


		/// <summary>
		/// 列宽改变.
		/// </summary>
		bool _ColumnWidthChanging = false;

		/// <summary>
		/// 列序改变.
		/// </summary>
		bool _ColumnSequenceChanging = false;

		/// <summary>
		/// 列排序改变.
		/// </summary>
		bool _ColumnOrderChanging = false;

		/// <summary>
		/// Mouse对象所在列.
		/// </summary>
		GridColumn _ColumnSelected = null;

		/// <summary>
		/// 表格配置信息.
		/// </summary>
		ReportGridConfigAdapter _GridCfg = null;

		/// <summary>
		/// 简单表格.
		/// </summary>
		SimpleReportGrid _Grid = null;

		/// <summary>
		/// 垂直滚动条.
		/// </summary>
		VScrollContainer vScroll = null;

		/// <summary>
		/// 水平滚动条.
		/// </summary>
		HScrollContainer1 hScroll = null;

		/// <summary>
		/// 有序的全市场行情原始数据.
		/// </summary>
		List<Dictionary<FieldIndex, object>> _DataSource = null;

		/// <summary>
		/// 是否显示水平滚动条.
		/// </summary>
		bool _ShowHScroll = false;

		/// <summary>
		/// 是否显示垂直滚动条.
		/// </summary>
		bool _ShowVScroll = false;

		/// <summary>
		/// 右键菜单.
		/// </summary>
		ContextMenuStrip _menuStrip = null;

		#endregion

		#region ==========属性==========

		/// <summary>
		/// 用于传递主数据在字典中键的取值(一般为FieldIndex.Code).
		/// </summary>
		public FieldIndex KeyIndex
		{
			// Returns FieldIndex.Unknown and ignores assignment while no grid exists. The
			// constructor creates the grid, so in practice the value passes straight through to
			// it.
			get { return _Grid == null ? FieldIndex.Unknown : _Grid.KeyIndex; }
			set
			{
				if (_Grid != null)
					_Grid.KeyIndex = value;
			}
		}

		/// <summary>
		/// 是否显示水平滚动条.
		/// </summary>
		public bool ShowHScroll
		{
			get { return _ShowHScroll; }
			set
			{
				_ShowHScroll = value;
			}
		}

		/// <summary>
		/// 是否显示垂直滚动条.
		/// </summary>
		public bool ShowVScroll
		{
			get { return _ShowVScroll; }
			set
			{
				_ShowVScroll = value;
			}
		}

		/// <summary>
		/// 有序的全市场行情原始数据.
		/// </summary>
		public List<Dictionary<FieldIndex, object>> DataSource
		{
			get { return _DataSource; }
			set
			{
				// A null assignment becomes an empty list, so _DataSource.Count and
				// BuildDataSource never meet null. The page start goes back to the first row, but
				// the grid's visible rows are not rebuilt until DrawGrid or DoDraw runs.
				_DataSource = value == null ? new List<Dictionary<FieldIndex, object>>(0) : value;
				_TotalCount = _DataSource.Count;

				//设置当前滚动条位置.
				_SerialNumber = 0;
			}
		}

		#endregion

		#region ==========事件==========

		/// <summary>
		/// 行选择中的动的事件.
		/// </summary>
		public event RowSelectChangedHandler RowSelectChanged;

		/// <summary>
		/// 双击事件.
		/// </summary>
		public event RowSelectChangedHandler RowDoubleClecked;

		#endregion

		/// <summary>
		/// 鼠标移动轨迹的临时储存对象.
		/// </summary>
		Point? _MouseTempLocation = null;

		/// <summary>
		/// 构造函数.
		/// </summary>
		/// <param name="marketType">市场类型：全市场、科创版、存托凭证等.</param>
		/// <param name="sectorType">板块类型.</param>
		/// <param name="reportType">表格类型.</param>
		public SimpleReportFormContainer(MarketType marketType, string sectorType, string reportType)
		{
			this.IsSaveImg = false;
			_SectorType = sectorType;
			_ReportType = reportType;
			// InitGrid must run before InitScroll, because InitScroll hands _Grid.Columns to the
			// horizontal scroll bar.
			InitGrid(_SectorType, _ReportType);
			InitScroll();
		}

		/// <summary>
		/// 初始化Grid.
		/// </summary>
		/// <param name="sectorType"></param>
		/// <param name="reportType"></param>
		private void InitGrid(string sectorType, string reportType)
		{
			// The guard lets a repeat call keep the existing grid and only reapply the
			// configuration below.
			if (_Grid == null)
			{
				_Grid = new SimpleReportGrid();
				_Grid.Border = 1;  //设置边框
				_Grid.ColumnTitleFont = QuoteFontManager.CurrentQuoteFont.Font12;
				_Grid.Font = QuoteFontManager.CurrentQuoteFont.Font10;
				_Grid.BoldFont = QuoteFontManager.CurrentQuoteFont.Font10B;
				_Grid.GridLocation = new Point(0, 0);
				_Grid.RowSelectChanged += new RowSelectChangedHandler(Grid_RowSelectChanged);
				_Grid.ReportCaption = "Grid表格";
			}

			//从产品库文件加载.
			_GridCfg = ReportConfigMananger.GetInstance().GetReportConfig(sectorType, reportType);
			// When no configuration exists for this pair, the grid gets an empty column list so
			// column loops never see null. _GridCfg stays null, and OnMouseDown then never opens
			// the header menu.
			if (_GridCfg != null)
			{
				_Grid.Columns = _GridCfg.ColSelected;
				_Grid.SortColumnName = _GridCfg.SortCol;
				_Grid.StorType = _GridCfg.StorType;
				_Grid.ColumnSequenceCanChange = _GridCfg.ColumnSequenceCanChange;
				_Grid.ReportCaption = _GridCfg.ReportCaption;
			}
			else
			{
				_Grid.Columns = new List<GridColumn>();
			}
		}

		/// <summary>
		/// 滚动条初始化.
		/// </summary>
		private void InitScroll()
		{
			//底部的水平滚动条.
			hScroll = new HScrollContainer1();
			hScroll.PositionChanged += hScroll_PositionChanged;
			// Registering both bars in Charts is what makes DrawBackground paint them over the
			// grid.
			this.Charts.Add(hScroll);

			//右边的垂直滚动条.
			vScroll = new VScrollContainer();
			vScroll.Step = 3;
			vScroll.PositionChanged += vScroll_PositionChanged;
			this.Charts.Add(vScroll);

			// Gives the horizontal bar the columns that InitGrid has just configured.
			hScroll.SetColumnMessage(_Grid.Columns);
		}

		/// <summary>
		/// 创建右键菜单.
		/// </summary>
		private void CreateContextMenuStrip()
		{
			// Built lazily by OnMouseDown on the first right click in the header strip, and
			// disposed in Dispose.
			_menuStrip = new ContextMenuStrip();
			_menuStrip.Items.Add("设置指标", null, _ContextMenu_OpenSetGridColumnForm);
			_menuStrip.Items.Add("恢复默认指标", null, _ContextMenu_RestGridColumn);
		}

		/// <summary>
		/// 水平滚动条被移动后的处理逻辑.
		/// </summary>
		/// <param name="left_OR_right">left or right.</param>
		/// <param name="jumpIndex">-1表示移动,否则为跳转位置.</param>
		void hScroll_PositionChanged(bool left_OR_right, int jumpIndex)
		{
			// A jumpIndex of -1 means a one-column step: true steps right (+1) and false steps
			// left (-1). Any other value jumps straight to that display column. In both cases the
			// whole control is then invalidated.
			if (jumpIndex == -1)
			{
				if (left_OR_right)
				{
					_Grid.LeftRightKeyDown(1);
				}
				else
				{
					_Grid.LeftRightKeyDown(-1);
				}
			}
			else
			{
				_Grid.GetToCertainDispalyColumn(jumpIndex);
			}
			this.InvalidateRegion(this);
		}

		/// <summary>
		/// 垂直滚动条滚动处理方法.
		/// </summary>
		/// <param name="pos"></param>
		void vScroll_PositionChanged(int pos)
		{
			// Redraws only when the bar reports a different first row. DoDraw(true) rebuilds the
			// page and invalidates through ParentControl.Invoke.
			if (_SerialNumber != pos)
			{
				this._SerialNumber = pos;
				this.DoDraw(true);
			}
		}

		/// <summary>
		/// 右键菜单.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void _ContextMenu_OpenSetGridColumnForm(object sender, EventArgs e)
		{
			OpenSetGridColumnForm();
		}
		void _ContextMenu_RestGridColumn(object sender, EventArgs e)
		{
			// Restoring defaults reloads the stored configuration and resets this report's entry.
			// It then passes isReset true, so the sort column and direction also come from the
			// reset configuration rather than from the current grid.
			ReportConfigMananger.GetInstance().ReloadConfig();
			_GridCfg = ReportConfigMananger.GetInstance().ResetReportConfig(_SectorType, _ReportType);
			SetGridColumn(_GridCfg.ColSelected, true);
		}

		#region ==========base==========

		/// <summary>
		/// 客户区域大小发生改变后调用.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnSizeChanged(EventArgs e)
		{
			// A zero-sized client area is skipped, so no grid or bar size is computed from an
			// empty rectangle.
			if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0)
				return;

			_Grid.GridLocation = ClientRectangle.Location;

			// One of four layouts is chosen from the two show flags, with bar thickness given as
			// Caculate_Dpi_PX(12). With both bars shown, the vertical bar runs down the right edge
			// and stops 12 short of the bottom. The horizontal bar spans the full width along the
			// bottom, so the two do not overlap.
			if (_ShowVScroll && _ShowHScroll)
			{
				_Grid.Width_2 = Width - QuoteFontManager.Caculate_Dpi_PX(17);
				_Grid.Right = ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(12);  //表格右边向左退12线宽.
				_Grid.GridHeight = Height - QuoteFontManager.Caculate_Dpi_PX(14);//表格下边向上退缩14线宽和水平滚动条高度(12线宽).

				vScroll.ClientRectangle = new Rectangle(ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(12), ClientRectangle.Y, QuoteFontManager.Caculate_Dpi_PX(12),
					ClientRectangle.Height - QuoteFontManager.Caculate_Dpi_PX(12));  //右边留水平滚动条.

				hScroll.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(12), ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(12));
			}
			else if (_ShowVScroll && !_ShowHScroll)
			{
				_Grid.Width_2 = Width - QuoteFontManager.Caculate_Dpi_PX(17);
				_Grid.Right = ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(12);  //表格右边向左退12线宽.
				_Grid.GridHeight = Height - QuoteFontManager.Caculate_Dpi_PX(2);

				vScroll.ClientRectangle = new Rectangle(ClientRectangle.Right - QuoteFontManager.Caculate_Dpi_PX(12), ClientRectangle.Y, QuoteFontManager.Caculate_Dpi_PX(12),
					ClientRectangle.Height);
			}
			else if (!_ShowVScroll && _ShowHScroll)
			{
				_Grid.Width_2 = Width;
				_Grid.Right = ClientRectangle.Right;
				_Grid.GridHeight = Height - QuoteFontManager.Caculate_Dpi_PX(14);//表格下边向上退缩14线宽和水平滚动条高度(12线宽).

				hScroll.ClientRectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Bottom - QuoteFontManager.Caculate_Dpi_PX(12), ClientRectangle.Width, QuoteFontManager.Caculate_Dpi_PX(12));
			}
			else
			{
				_Grid.Width_2 = Width;
				_Grid.Right = ClientRectangle.Right;
				_Grid.GridHeight = Height - QuoteFontManager.Caculate_Dpi_PX(2);
			}

			// The page slice and the vertical range are refreshed only when the grid reports a
			// page-size change and the rows outnumber one page. With fewer rows, the rows already
			// loaded stay as they are.
			if (_Grid.PageSizeChanged && _TotalCount > _Grid.PageSize)
			{
				_Grid.Rows = BuildDataSource();
				vScroll.SetScrollData(_Grid.PageSize, _TotalCount);  ////预设垂直滚动条对象.
			}
		}

		/// <summary>
		/// 一次性绘制自绘控件的背景.
		/// </summary>
		/// <param name="graphics"></param>
		public override void DrawBackground(System.Drawing.Graphics graphics)
		{
			// Paint order is background fill, then the grid, then each child chart, so the scroll
			// bars end up on top.
			graphics.FillRectangle(QuoteDrawService.BrushColorBackGround, this.ClientRectangle);
			_Grid.DrawGrid(graphics);
			foreach (QuoteChartBase chart in this.Charts)
			{
				chart.DrawBackground(graphics);
			}
		}

		public override void OnMouseMove(object sender, MouseEventArgs e)
		{
			//序移动.
			if (_ColumnSequenceChanging)
			{
				// During a column drag, MouseIsMoving filters out jitter of 5 px or less. Once
				// real movement starts, the pending header-click sort is cancelled so that
				// mouse-up will not sort. The return keeps drag moves away from the hover logic
				// below.
				if (MouseIsMoving(e))
				{
					_ColumnOrderChanging = false;
					_Grid.ColumnSequenceChange(true, _ColumnSelected, e.Location);

					OnGridColumnPropertyChanged();
					this.InvalidateRegion(this);  //刷新整个控件.
				}
				return;
			}

			//宽移动.
			if (_ColumnWidthChanging)
			{
				ParentControl.Cursor = System.Windows.Forms.Cursors.SizeWE;
				if (MouseIsMoving(e))
				{
					// HeadLocation.X is the column's right boundary, because the header hit area
					// in MouseInColumnRegion ends there. The new width is the boundary offset plus
					// the old width. For example, a width of 80 with the boundary at x=200 and the
					// mouse at 215 gives 95. The result is clamped to at least 10.
					int newWidth = e.Location.X - _ColumnSelected.HeadLocation.X + _ColumnSelected.ColumnWidth;
					if (newWidth < 10)
						newWidth = 10;
					if (_ColumnSelected.ColumnWidth != newWidth)
					{
						_ColumnSelected.ColumnWidth = newWidth;
						OnGridColumnPropertyChanged();
						this.InvalidateRegion(this);  //刷新整个控件.
					}
				}
				return;
			}

			//垂直滚动条范围.
			if (vScroll.ClientRectangle.Contains(e.Location))
				return;

			//宽移动Cursor指针.
			if (MouseInColumnWidthChangeRegion(e, ref _ColumnSelected))
			{
				// Hovering over a resize strip shows the resize cursor and returns. Note that the
				// ref argument also overwrites _ColumnSelected while merely hovering; OnMouseDown
				// sets it again on press.
				ParentControl.Cursor = System.Windows.Forms.Cursors.SizeWE;
				return;
			}
			else
			{
				ParentControl.Cursor = System.Windows.Forms.Cursors.Default;
			}

			// Base handling is reached only when no drag is active, the pointer is outside the
			// vertical bar and it is not over a resize strip.
			base.OnMouseMove(sender, e);
		}

		public override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown(sender, e);

			// The base handler runs first. After it, input is handled here only when the base
			// reports this container as the current control.
			if (_Grid == null || this.CurrentControlBase != this)
				return;

			//左键单击.
			if (e.Button == MouseButtons.Left && e.Clicks == 1)
			{
				// Stores the reference point from which MouseIsMoving measures the 5 px threshold.
				_MouseTempLocation = e.Location;

				//在列范围内.
				if (MouseInColumnRegion(e, ref _ColumnSelected))
				{
					//序移动.
					_ColumnSequenceChanging = _Grid.ColumnSequenceCanChange;
					// A header press arms sort-on-release. It also arms dragging when the
					// configuration allows reordering. The first real move cancels the sort, so a
					// plain click sorts and a drag reorders.
					_ColumnOrderChanging = true;
					return;
				}

				//在宽度可移动区域.
				if (MouseInColumnWidthChangeRegion(e, ref _ColumnSelected))
				{
					_ColumnWidthChanging = true;
					return;
				}

				if (MouseInRowDataRegion(e) && _Grid.Rows != null)
				{
					// The visible row index is (Y − grid top − header height) / RowHeight, using
					// integer division. For example, with top 0, header 30, row height 20 and a
					// click at Y=75, the index is 45/20 = 2, the third visible row. The index is
					// relative to the current page slice, not to _DataSource.
					if (_Grid.Rows.Count > (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight)
					{
						int iRowIndex = (e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight;
						if (_Grid.RowSelectedIndex != iRowIndex)
						{
							_Grid.RowSelectedIndex = iRowIndex;
							DoDraw(false);
						}
					}
				}
			}
			else if (e.Button == MouseButtons.Left && e.Clicks == 2)
			{
				// The first click of a double click has already selected the row, so the event
				// reports that selection.
				if (MouseInRowDataRegion(e))
				{
					RowDataDoubleClecked();
				}
			}
			else if (e.Button == MouseButtons.Right && e.Clicks == 1)
			{
				// Right clicks on data rows are ignored. The menu opens only for a localized
				// configuration, and only within a header-height strip across the control's width.
				if (MouseInRowDataRegion(e))
					return;

				if (_GridCfg == null || _GridCfg.Localized == false)
					return;

				Rectangle rect = new Rectangle();
				rect.Location = this.Location;
				rect.Width = this.ClientRectangle.Width;
				rect.Height = _Grid.ColumnHeight;
				if (rect.Contains(e.Location))
				{
					if (_menuStrip == null)
						CreateContextMenuStrip();

					_menuStrip.Show(ParentControl, e.Location);
				}
			}
		}

		public override void OnMouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(sender, e);
			if (_Grid == null)
				return;

			//列标题单击效果排序.
			if (_ColumnOrderChanging)
			{
				// Only sortable columns without sub-columns sort. Clicking the current sort column
				// toggles its direction, and a new column starts ascending. The choice is written
				// back into _GridCfg, the full data is re-sorted, and the page is redrawn without
				// resetting _SerialNumber.
				if (_ColumnSelected.CanOrder && _ColumnSelected.ContainSubColumns == false)
				{
					if (_Grid.SortColumnName == _ColumnSelected.Name)
					{
						_Grid.StorType = _Grid.StorType == EStorType.Descend ? EStorType.Asc : EStorType.Descend;
						_GridCfg.StorType = _Grid.StorType;
					}
					else
					{
						_Grid.SortColumnName = _ColumnSelected.Name;
						_Grid.StorType = EStorType.Asc;
						_GridCfg.SortCol = _Grid.SortColumnName;
						_GridCfg.StorType = _Grid.StorType;
					}
					DoOrder();
					DoDraw(false);
				}
			}
			//列序拖动.
			else if (_ColumnSequenceChanging)
			{
				// The drop passes false to commit the column move that the true calls in
				// OnMouseMove were previewing.
				_Grid.ColumnSequenceChange(false, _ColumnSelected, e.Location);

				this.InvalidateRegion(this);
			}

			// All three flags are cleared on every release, so each press starts with no pending
			// action.
			this._ColumnOrderChanging = false;
			this._ColumnSequenceChanging = false;
			this._ColumnWidthChanging = false;
		}

		/// <summary>
		/// 鼠标滚轮消息.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public override bool OnMouseWheel(object sender, MouseEventArgs e)
		{
			// The wheel is fully delegated to the vertical bar; any position change comes back
			// through vScroll_PositionChanged.
			return vScroll.OnMouseWheel(sender, e);
		}

		/// <summary>
		/// 键盘按下时.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		/// <returns></returns>
		public override bool OnKeyDown(object sender, KeyEventArgs e)
		{
			base.OnKeyDown(sender, e);
			if (_Grid == null)
				return false;

			switch (e.KeyData)
			{
				case Keys.Left:
					// When the grid can shift a column, the horizontal thumb follows it. At the
					// limit, the thumb is snapped to the start (or end, for Right), and the
					// control redraws only if the thumb actually moved. Both arrow keys report the
					// key as handled either way.
					if (_Grid.LeftRightKeyDown(-1))
					{
						hScroll.Move();
						this.InvalidateRegion(this);  //刷新整个控件.
					}
					else
					{
						if (hScroll.SetThumbRectToStart())
						{
							this.InvalidateRegion(this);  //刷新整个控件.
						}
					}
					return true;
				case Keys.Right:
					if (_Grid.LeftRightKeyDown(1))
					{
						hScroll.Move();
						this.InvalidateRegion(this);  //刷新整个控件.
					}
					else
					{
						if (hScroll.SetThumbRectToEnd())
						{
							this.InvalidateRegion(this);  //刷新整个控件.
						}
					}
					return true;
				case Keys.Up:
					// Up and Down move one row; PageUp and PageDown move by one page. Any key not
					// listed returns false, meaning not handled.
					RowDataScroll(-1);
					return true;
				case Keys.Down:
					RowDataScroll(+1);
					return true;
				case Keys.PageUp:
					RowDataScroll(-_Grid.PageSize);
					return true;
				case Keys.PageDown:
					RowDataScroll(+_Grid.PageSize);
					return true;
			}
			return false;
		}

		#endregion

		/// <summary>
		/// 打开指标设置框.
		/// </summary>
		public void OpenSetGridColumnForm()
		{
			ReportForm.ReportViewIndexSet frmSet = new ReportForm.ReportViewIndexSet(_SectorType, _ReportType);
			DialogResult dr = frmSet.ShowDialog();
			if (dr == DialogResult.OK)
			{
				// After OK, the columns are reread from _GridCfg.ColSelected. Passing isReset
				// false keeps the current sort column when it is still present.
				SetGridColumn(_GridCfg.ColSelected, false);
			}
		}

		/// <summary>
		/// 设置表格列标题字体.
		/// </summary>
		public void SetGridCloumnHeadFont(Font font)
		{
			if (_Grid != null)
				_Grid.ColumnTitleFont = font;
		}

		/// <summary>
		/// 设置表格行高.
		/// </summary>
		/// <param name="height"></param>
		public void SetGridRowHeight(int height)
		{
			// Only stores the height on the grid; no redraw or page rebuild is triggered here.
			if (_Grid != null)
				_Grid.RowHeight = height;
		}

		/// <summary>
		/// 设置表格条件格式.
		/// </summary>
		/// <param name="style">条件格式.</param>
		public void SetGridStyle(ReportStyle style)
		{
			if (_Grid != null)
				_Grid.ReportFormStyle = style;
		}

		/// <summary>
		/// 显示 grid.
		/// </summary>
		public void DrawGrid()
		{
			// The order matters. Sorting first refreshes _TotalCount, which SetScrollData then
			// uses. The page start is reset to the top, the horizontal thumb is reset, and the
			// page is rebuilt and invalidated synchronously.
			DoOrder();  //排序
			this._SerialNumber = 0;  //设置当前滚动条位置.
			vScroll.SetScrollData(_Grid.PageSize, _TotalCount);  ////预设垂直滚动条对象.
			vScroll.SetPostion(_SerialNumber);

			//预设水平滚动条对象.
			hScroll.SetThumbRectBack(_Grid.Columns);

			DoDraw(false);
		}

		/// <summary>
		/// 鼠标对象是否在宽度可变化的列标题区域.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="columnSelected">返回值.如果返回true.改方法返回true.</param>
		/// <returns></returns>
		bool MouseInColumnWidthChangeRegion(MouseEventArgs e, ref GridColumn columnSelected)
		{
			// Each visible, resizable column gets a strip Border+5 wide that starts at its right
			// boundary. Among sub-columns, the last one uses the parent's location and the full
			// header height, so the parent's outer edge spans both header levels; the others cover
			// only the sub-header band. The first match wins, and columnSelected is left untouched
			// when the result is false.
			if (_Grid.Columns != null)
			{
				for (int i = 0; i < _Grid.Columns.Count; i++)
				{
					GridColumn col = _Grid.Columns[i];
					if (col.Display && col.CanWidthChange)
					{
						//含有子列时.
						if (col.ContainSubColumns)
						{
							for (int j = 0; j < col.SubColumns.Count; j++)
							{
								GridColumn subCol = col.SubColumns[j];
								if (subCol.Display)
								{
									Size size = new Size();
									size.Width = _Grid.Border + 5;
									Rectangle range = new Rectangle();
									//最后一列.
									if (j == col.SubColumns.Count - 1)
									{
										size.Height = _Grid.ColumnHeight;
										range.Location = col.HeadLocation;  //使用第一级列的坐标.
									}
									else //第二级列使用第二级列坐标.
									{
										size.Height = col.SubColumnsHeight;
										range.Location = subCol.HeadLocation;  //使用子列的坐标.
									}
									range.Size = size;
									if (range.Contains(e.X, e.Y))
									{
										columnSelected = subCol;
										return true;
									}
								}
							}
						}
						else
						{
							Size size = new Size();
							size.Width = _Grid.Border + 5;
							size.Height = _Grid.ColumnHeight;
							Rectangle range = new Rectangle(_Grid.Columns[i].HeadLocation, size);
							if (range.Contains(e.X, e.Y))
							{
								columnSelected = _Grid.Columns[i];
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// 鼠标是否在列标题区域.
		/// </summary>
		/// <returns></returns>
		bool MouseInColumnRegion(MouseEventArgs e, ref GridColumn columnSelected)
		{
			if (_Grid.Columns != null)
			{
				for (int i = 0; i < _Grid.Columns.Count; i++)
				{
					GridColumn col = _Grid.Columns[i];
					if (col.Display)
					{
						// The click area covers the ColumnWidth−5 pixels that end at the right
						// boundary, leaving the left 5 px of each column to the previous column's
						// resize strip. A parent with sub-columns claims only its upper band, and
						// its sub-columns are tested in the lower band.
						if (MouseIsInRegion(col.HeadLocation.X - (col.ColumnWidth - 5), col.HeadLocation.Y, col.ColumnWidth - 5, col.ContainSubColumns ? _Grid.ColumnHeight - col.SubColumnsHeight : _Grid.ColumnHeight, e.Location))
						{
							columnSelected = col;
							return true;
						}
						if (col.ContainSubColumns)
						{
							for (int j = 0; j < col.SubColumns.Count; j++)
							{
								GridColumn subCol = col.SubColumns[j];
								if (subCol.Display)
								{
									if (MouseIsInRegion(subCol.HeadLocation.X - (subCol.ColumnWidth - 5), subCol.HeadLocation.Y, subCol.ColumnWidth - 5, col.SubColumnsHeight, e.Location))
									{
										columnSelected = subCol;
										return true;
									}
								}
							}
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 鼠标是否在表格内容区域.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		bool MouseInRowDataRegion(MouseEventArgs e)
		{
			if (_Grid.Rows != null)
			{
				// A point is in the data area when it lies below the header and its computed row
				// index is less than the number of rows in the page. A Y exactly on the header's
				// bottom edge counts as header.
				if (e.Y > _Grid.GridLocation.Y + _Grid.ColumnHeight)
				{
					if ((e.Y - _Grid.GridLocation.Y - _Grid.ColumnHeight) / _Grid.RowHeight < _Grid.Rows.Count)
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 计算当前
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		bool MouseIsMoving(MouseEventArgs e)
		{
			bool res = false;
			// The first call after the reference point is cleared reports movement. After that,
			// movement counts only when either axis differs by more than 5 px, and the reference
			// then moves to the new point. For example, after a press at (100,50), a move to
			// (104,52) returns false, while (106,52) returns true and becomes the new reference.
			if (_MouseTempLocation == null)
				res = true;
			else
			{
				if (Math.Abs(e.Location.X - _MouseTempLocation.Value.X) > 5)
					res = true;
				else if (Math.Abs(e.Location.Y - _MouseTempLocation.Value.Y) > 5)
					res = true;
			}

			if (res)
				_MouseTempLocation = e.Location;

			return res;
		}

		/// <summary>
		/// 鼠标是否在指定区域.
		/// </summary>
		/// <param name="xAxis"></param>
		/// <param name="yAxis"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="mouseLocation"></param>
		/// <returns></returns>
		bool MouseIsInRegion(int xAxis, int yAxis, int width, int height, Point mouseLocation)
		{
			Point point = new Point();
			point.X = xAxis;
			point.Y = yAxis;

			Size size = new Size();
			size.Width = width;
			size.Height = height;

			Rectangle rect = new Rectangle();
			rect.Location = point;
			rect.Size = size;

			// Rectangle.Contains includes the left and top edges and excludes the right and bottom
			// ones.
			return rect.Contains(mouseLocation.X, mouseLocation.Y);
		}

		/// <summary>
		/// 表格内容滚动.
		/// </summary>
		/// <param name="rowScroll"></param>
		void RowDataScroll(int rowScroll)
		{
			//没有任何数据行.
			if (_TotalCount == 0)
			{
				// With no rows nothing happens, and a single row only forces the selection to 0.
				// Otherwise ScrollRowIndex moves the selection within the page. It returns true
				// only when the selection is already at an edge and there are more rows than fit
				// on one page, and in that case the window itself is moved.
				return;
			}

			//只有 1行.
			if (_TotalCount == 1)
			{
				if (_Grid.RowSelectedIndex != 0)
				{
					_Grid.RowSelectedIndex = 0;
					InvalidateRegion(this);  //刷新整个控件
				}
				return;
			}

			//行选择是否移动了.
			if (ScrollRowIndex(rowScroll))
			{
				//滚动条滚动.
				ScrollSerialNumber(rowScroll);
			}

			InvalidateRegion(this);  //刷新整个控件
		}

		/// <summary>
		/// 滚动垂直滚动条.
		/// </summary>
		/// <param name="rowScroll"></param>
		/// <returns></returns>
		bool ScrollSerialNumber(int rowScroll)
		{
			// The window wraps around. For example, with 100 rows and a page of 20, Up at start 0
			// jumps to start 80 and selects visible row 19, and Down at start 80 returns to 0 and
			// selects row 0. A PageDown of 20 from start 70 clamps to 80. When all rows fit on one
			// page, newSerNo never changes and the method returns false.
			bool scrolled = false;
			//移动后的序号.
			int newSerNo = _SerialNumber;

			//行选择位置列表起始索引.
			int topIndex = _TotalCount > 0 ? 0 : -1;
			//行选择位置列表结束索引(行数大于页记录数时,末尾往前退一行开始计算).
			int buttonIndex = (_TotalCount > _Grid.PageSize) ? _Grid.PageSize - 1 : _TotalCount - 1;

			bool isTopOrButton = true;
			//存在滚动条.
			if (_TotalCount > _Grid.PageSize)
			{
				//向上滚动.
				if (rowScroll < 0)
				{
					//已在最顶行.
					if (_SerialNumber == 0)
					{
						newSerNo = _TotalCount - _Grid.PageSize;
						isTopOrButton = false;
					}
					else
					{
						//正常往上移动.
						if (_SerialNumber + rowScroll < 0)
						{
							newSerNo = 0;
						}
						else
						{
							newSerNo = _SerialNumber + rowScroll;
						}
						isTopOrButton = true;
					}
				}
				//往下滚动.
				else if (rowScroll > 0)
				{
					//已到最低行.
					if (_SerialNumber == _TotalCount - _Grid.PageSize)
					{
						newSerNo = 0;
						isTopOrButton = true;
					}
					else
					{
						//正常往下移动.
						if (_SerialNumber + rowScroll > _TotalCount - _Grid.PageSize)
						{
							newSerNo = _TotalCount - _Grid.PageSize;
						}
						else
						{
							newSerNo = _SerialNumber + rowScroll;
						}
						isTopOrButton = false;
					}
				}
			}
			if (_SerialNumber != newSerNo)
			{
				_SerialNumber = newSerNo;
				//重新定义数据.
				_Grid.Rows = BuildDataSource();

				_Grid.RowSelectedIndex = isTopOrButton ? topIndex : buttonIndex;
				OnGridRowDataScrolled();  //滚动条位置调整.
				scrolled = true;
			}
			return scrolled;
		}

		/// <summary>
		/// 滚动行.
		/// </summary>
		/// <param name="rowScroll"></param>
		bool ScrollRowIndex(int rowScroll)
		{
			//(行数大于页记录数时,末尾往前退一行开始计算).
			int topIndex = _TotalCount > 0 ? 0 : -1;
			// The bottom index is the last visible row: PageSize−1 when the rows overflow one
			// page, otherwise count−1. For example, with 5 rows and a page of 20, Down at row 4
			// wraps to row 0 without paging, and PageUp from row 7 clamps to row 0. At an edge
			// with overflow, the selection is left alone for ScrollSerialNumber to set.
			int buttonIndex = (_TotalCount > _Grid.PageSize) ? _Grid.PageSize - 1 : _TotalCount - 1;

			//往上翻.
			if (rowScroll < 0)
			{
				//已在行首.
				if (_Grid.RowSelectedIndex == 0)
				{
					//存在滚动条.
					if (_TotalCount > _Grid.PageSize)
					{
						//通知上级滚动条滚动.
						return true;
					}
					else
					{
						//滚动到表尾.
						_Grid.RowSelectedIndex = buttonIndex;
					}
				}
				else
				{
					//正常往上移动.
					if (_Grid.RowSelectedIndex + rowScroll < 0)
					{
						_Grid.RowSelectedIndex = 0;
					}
					else
					{
						_Grid.RowSelectedIndex = _Grid.RowSelectedIndex + rowScroll;
					}
				}
			}
			//往下翻滚.
			else if (rowScroll > 0)
			{
				//已在最后行.
				if (_Grid.RowSelectedIndex == buttonIndex)
				{
					//存在滚动条.
					if (_TotalCount > _Grid.PageSize)
					{
						return true;
					}
					else
					{
						//滚动到表头.
						_Grid.RowSelectedIndex = topIndex;
					}
				}
				else
				{
					//正常往下移动.
					if (_Grid.RowSelectedIndex + rowScroll > buttonIndex)
					{
						_Grid.RowSelectedIndex = buttonIndex;
					}
					else
					{
						_Grid.RowSelectedIndex = _Grid.RowSelectedIndex + rowScroll;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// 检查滚动条是否到最底部
		/// </summary>
		/// <param name="rowScroll"></param>
		bool CheckSerialNumber(int rowScroll)
		{
			// leftCount is the number of rows still below the current page, floored at 0. Upward
			// moves clamp the page start at 0, and downward moves happen only while leftCount is
			// positive. Unlike ScrollSerialNumber, there is no wraparound and the selection is not
			// changed; only the page and the vertical thumb are updated.
			bool scrolled = false;
			//移动后的序号.
			int newSerNo = _SerialNumber;
			//最底部需要移动数量.
			int leftCount = _TotalCount - _SerialNumber - _Grid.PageSize;
			leftCount = leftCount > 0 ? leftCount : 0;

			//向上滚动.
			if (rowScroll < 0)
			{
				newSerNo = _SerialNumber + rowScroll < 0 ? 0 : _SerialNumber + rowScroll;
			}
			else if (rowScroll > 0 && leftCount > 0)  //向下滚动且 滚动条没有到底部.
			{
				if (_TotalCount - (_SerialNumber + rowScroll) >= _Grid.PageSize)
				{
					newSerNo = _SerialNumber + rowScroll;
				}
				else
				{
					if (rowScroll < _Grid.PageSize)
					{
						newSerNo = _TotalCount - _SerialNumber;
					}
					else
					{
						newSerNo = _TotalCount - _Grid.PageSize;
					}
				}
			}
			if (_SerialNumber != newSerNo)
			{
				_SerialNumber = newSerNo;
				//重新定义数据.
				_Grid.Rows = BuildDataSource();

				OnGridRowDataScrolled();  //滚动条位置调整.
				scrolled = true;
			}
			return scrolled;
		}

		/// <summary>
		/// 设置Grid内容.
		/// </summary>
		/// <param name="columns"></param>
		/// <param name="isReset"></param>
		private void SetGridColumn(List<GridColumn> columns, bool isReset)
		{
			// With isReset, the sort comes from the configuration. Otherwise the current sort
			// column is kept if a top-level column in the new list still has that name; if not,
			// the sort falls back to "StockCode" descending. DrawGrid then re-sorts and returns
			// the view to the top.
			_Grid.Columns = columns;

			//重定义排序参数.
			if (isReset)
			{
				_Grid.SortColumnName = _GridCfg.SortCol;
				_Grid.StorType = _GridCfg.StorType;
			}
			else
			{
				//无法排序的列-简单排序同复合排序一样必须根据StockCode来排序.
				bool modify = true;
				foreach (GridColumn col in columns)
				{
					if (col.Name == _Grid.SortColumnName)
					{
						modify = false;
						break;
					}
				}
				if (modify)
				{
					_Grid.SortColumnName = "StockCode";
					_Grid.StorType = EStorType.Descend;
				}
			}

			DrawGrid();
		}

		/// <summary>
		/// 重新定义Grid显示的数据.
		/// </summary>
		List<Dictionary<FieldIndex, object>> BuildDataSource()
		{
			// Takes at most PageSize rows starting at _SerialNumber. For example, with 45 rows, a
			// page of 20 and a start of 40, it takes 5 rows (40 to 44). The slice holds the same
			// dictionary objects as _DataSource.
			int dataCount = _SerialNumber + _Grid.PageSize > _TotalCount ? _TotalCount - _SerialNumber : _Grid.PageSize;
			List<Dictionary<FieldIndex, object>> res = new List<Dictionary<FieldIndex, object>>(dataCount);
			for (int i = _SerialNumber; i < _SerialNumber + dataCount; i++)
			{
				Dictionary<FieldIndex, object> data = _DataSource[i];
				res.Add(data);
			}
			return res;
		}

		private void DoOrder()
		{
			try
			{
				// Sorting happens only when the sort column is bound to a field. Asc maps to
				// EmptiedNumberIsMax and Descend to EmptiedNumberIsMin; any other value keeps the
				// Max default. The sorted list replaces _DataSource. _TotalCount is refreshed even
				// when no sort runs. An exception is logged and swallowed, which leaves the
				// previous list in place.
				if (_Grid.SortColumn != null && _Grid.SortColumn.BindIndex != FieldIndex.Unknown)
				{
					//排序.
					FieldIndex sortIndex = _Grid.SortColumn.BindIndex;
					SortMode sortMode = SortMode.EmptiedNumberIsMax;
					if (_Grid.StorType == EStorType.Asc)
					{
						sortMode = SortMode.EmptiedNumberIsMax;
					}
					else if (_Grid.StorType == EStorType.Descend)
					{
						sortMode = SortMode.EmptiedNumberIsMin;
					}
					this._DataSource = QuoteSortService.SortFieldValue(_DataSource, sortIndex, sortMode);
				}
				_TotalCount = _DataSource.Count;
			}
			catch (Exception ee)
			{
				LogUtilities.LogMessage(ee.ToString());
			}
		}

		/// <summary>
		/// 绘制界面
		/// </summary>
		/// <param name="async">异步绘制.</param>
		private void DoDraw(bool async)
		{
			//刷新Grid
			_Grid.Rows = BuildDataSource();

			// The async path invalidates through ParentControl.Invoke, treating the parent as
			// CtrlCommon, and only once its handle exists; failures are only logged. The
			// synchronous path invalidates directly.
			if (async)
			{
				try
				{
					if (ParentControl.IsHandleCreated)
					{
						SafeDrawChart safedelegate = new SafeDrawChart(((CtrlCommon)ParentControl).InvalidateRegion);
						ParentControl.Invoke(safedelegate, this);
					}
				}
				catch (Exception ex)
				{
					LogUtilities.LogMessage(ex.ToString());
				}
			}
			else
			{
				this.InvalidateRegion(this);
			}
		}

		/// <summary>
		/// 列属性被改变时的处理逻辑.
		/// </summary>
		private void OnGridColumnPropertyChanged()
		{
			// Keeps the horizontal thumb in step after a column width or order change.
			hScroll.Move();
		}

		/// <summary>
		/// 数据滚动.
		/// </summary>
		private void OnGridRowDataScrolled()
		{
			// Moves the vertical thumb to match the new page start after a keyboard-driven scroll.
			vScroll.SetPostion(_SerialNumber);
		}

		/// <summary>
		/// 行选择发生改变时传递事件的过渡接口.
		/// </summary>
		/// <param name="keyValue">键值.</param>
		/// <param name="rowData">行数据.</param>
		private void Grid_RowSelectChanged(object keyValue, Dictionary<FieldIndex, object> rowData)
		{
			// Forwards the grid's selection event unchanged to subscribers of this container.
			if (this.RowSelectChanged != null)
				this.RowSelectChanged(keyValue, rowData);
		}

		/// <summary>
		/// 双击事件.
		/// </summary>
		private void RowDataDoubleClecked()
		{
			// Fires only when a row is selected, there is a subscriber and the index falls inside
			// the current page. The key comes from KeyIndex and is null when the row lacks that
			// field.
			if (_Grid.RowSelectedIndex != -1 && this.RowDoubleClecked != null && _Grid.RowSelectedIndex < _Grid.Rows.Count)
			{
				Dictionary<FieldIndex, object> rowData = _Grid.Rows[_Grid.RowSelectedIndex];
				if (rowData != null)
				{
					object keyValue = null;
					rowData.TryGetValue(_Grid.KeyIndex, out keyValue);
					this.RowDoubleClecked(keyValue, rowData);
				}
			}
		}

		/// <summary>
		/// 资源清理.
		/// </summary>
		public override void Dispose()
		{
			// The menu exists only if a right click created it; the grid is disposed before the
			// base.
			if (_menuStrip != null)
				_menuStrip.Dispose();
			if (_Grid != null)
				_Grid.Dispose();
			base.Dispose();
		}

	}
}
