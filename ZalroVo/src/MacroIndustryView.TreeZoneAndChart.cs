/*
 * Drives the left indicator-tree zone, the right-hand indicator and value grids, and the chart of
 * a macro-data view. Tree nodes flagged as templates load their indicator lists from a cache or a
 * template file, and those lists are bound back on the UI thread. Fetched series values are bound
 * either in a normal layout or in a rotated layout, with one row per indicator. The chart is drawn
 * from the same value list. Work that starts on thread-pool threads reaches the controls only
 * through BeginInvoke. One IndicatorsContainer is cached per MacroDataType, so later switches
 * between China, Industry and Global only bring the existing panel to the front.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Text;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Nodes;
using ZalroVo.Entity;
using ZalroVo.Model.Delegates;
using ZalroVo.Model.Entity;
using ZalroVo.Model.Enum;
using ZalroVo.Properties;
using ZalroVo.Uctrol;
using EmSocketClient;
using ZalroVo.BLL;
using ZalroVo.Uctrol.PopupWindow;
using ZalroVo.Utility;
using Microsoft.Win32;
using CyriTo;
using LanraVel;


namespace ZalroVo
{
	public partial class MacroIndustryView : ControlBase, ILocateToWantedNode
	{
		#region 从模板文件中读取指标
		/// <summary>
		/// 从模板文件中读取指标
		/// </summary>
		/// <param name="currentSelectedNode"></param>
		private void GetIndicatorsFormTemptesFile(TreeListNode currentSelectedNode)
		{
			try
			{
				// The node's Entity value is used as the template file name and the cache key, and
				// a Category of "1" marks a leaf template node; any other category does nothing. A
				// null file name makes the dictionary lookup throw, which ends in the outer catch
				// and its message box.
				string fileName = currentSelectedNode.GetValue("Entity") as string;
				string currTreeNodeIsLeaf = currentSelectedNode.GetValue("Category") as string;
				if (currTreeNodeIsLeaf != null)
				{
					if (currTreeNodeIsLeaf.Equals("1"))//如果是叶子节点,并且是模板节点
					{
						List<MacroIndicator> indicatorsFromTempletFile;
						// Templates already in newAddedTemplates skip the file read and the info
						// update, and are bound at once on the UI thread.
						if (newAddedTemplates.TryGetValue(fileName, out indicatorsFromTempletFile))
						{
							BeginInvoke(new FuncBindTempleteIndicators(BindTempleteIndicators), indicatorsFromTempletFile);
						}
						else
						{
							// The file is read on the calling thread; only the indicator-info
							// update runs on the thread pool, and its result arrives in the
							// callback below.
							indicatorsFromTempletFile = CsmDefineFloder.DeSerializeMacroIndicator(fileName, TreeType);
							FuncUpdateIndicatorInfo asyncUpdate = DataTransformer.UpdateIndicatorInfo;
							asyncUpdate.BeginInvoke(indicatorsFromTempletFile, TreeType, async =>
							{
								try
								{
									// EndInvoke returns the updated list and rethrows any
									// exception from the worker. That exception is only logged
									// here, because the outer catch no longer covers code that
									// runs in this callback.
									AsyncResult result = (AsyncResult)async;
									FuncUpdateIndicatorInfo caller = (FuncUpdateIndicatorInfo)result.AsyncDelegate;
									List<MacroIndicator> indicatorFullInfoList = caller.EndInvoke(async);
									BeginInvoke(new FuncBindTempleteIndicators(BindTempleteIndicators), indicatorFullInfoList);
								}
								catch (Exception ex)
								{
									Logger.Write(ex);
								}
							}, null);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// This catches failures while reading the file or starting the asynchronous call,
				// not failures inside the callback.
				Logger.Write(ex);
				MessageBox.Show("模板正在更新中!");
			}
		}

		#endregion

		#region 添加,修改指标_KeyUp
		/// <summary>
		/// 添加,修改指标_KeyUp
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gvIndicators_KeyUp(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Up:
					// Ctrl+Up passes the row just above the first selected handle; with no
					// selection the start index is -1, so MoveRows receives -2.
					if (e.Control)
					{
						_selectRows = null;
						_selectRows = gvIndicators.GetSelectedRows();
						_startIndex = _selectRows.Length == 0 ? -1 : _selectRows[0];
						MoveRows(_startIndex - 1);
					}
					break;
				case Keys.Down:
					if (e.Control)
					{
						_selectRows = null;
						_selectRows = gvIndicators.GetSelectedRows();
						_startIndex = _selectRows.Length == 0 ? -1 : _selectRows[0];
						// Ctrl+Down passes the row just past the block: with rows 3 and 4
						// selected, the start is 3 and the length is 2, so MoveRows(5).
						MoveRows(_startIndex + _selectRows.Length);
					}
					break;
				case Keys.Delete:
					gvIndicators.DeleteSelectedRows();
					break;
				case Keys.F2:
					// The MacroName column is put into edit mode first, and then the rename
					// handler runs, exactly as if the rename button had been clicked.
					EditGivenColumn("MacroName");
					ToolStripMenuItemEditName_Click(btnRename, e);
					break;
				case Keys.O:
					if (e.Control)
					{
						// Ctrl+O and Ctrl+S reuse the bar-item handlers with null event arguments,
						// so those handlers must not read their argument.
						barOpenTemplateItem_ItemClick(barOpenTemplateItem, null);
					}
					break;
				case Keys.S:
					if (e.Control)
					{
						SaveNewTemplateItemItemClick(saveNewTemplateItem, null);
					}
					break;
			}
		}

		#endregion

		#region 指标数据区域_KeyUp
		/// <summary>
		/// 指标数据区域_KeyUp
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gvIndicatorsValues_KeyUp(object sender, KeyEventArgs e)
		{
			// While a header click is in progress, the focused column is recorded as the anchor
			// for the column selection.
			if (isGridHeadClick && gvIndicatorsValues.FocusedColumn != null)
			{
				firstSelectColumn = gvIndicatorsValues.FocusedColumn;
			}
		}

		/// <summary>
		/// 指标数据区域_KeyDown
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void gvIndicatorsValues_KeyDown(object sender, KeyEventArgs e)
		{
			if (gvIndicatorsValues.DataRowCount <= 0)
			{
				return;
			}
			// Ctrl+C is marked handled so the grid does not run its own copy on top of
			// CopyToClipboard.
			if (e.KeyData == (Keys.Control | Keys.C))
			{
				e.Handled = true;
			}
			switch (e.KeyCode)
			{
				case Keys.C:
					if (e.Control)
					{
						CopyToClipboard();
					}
					break;
				case Keys.Back:
					break;
				case Keys.Return:
					// Return in an editable column keeps the edit when the editor holds a
					// non-empty value. An empty, null or DBNull value instead locks the column and
					// closes the editor.
					if (gvIndicatorsValues.FocusedColumn.OptionsColumn.AllowEdit)
					{
						object editingValue = gvIndicatorsValues.EditingValue;
						if (!(editingValue == DBNull.Value) && editingValue != null && editingValue.ToString() != "")
						{
							return;
						}
						gvIndicatorsValues.FocusedColumn.OptionsColumn.AllowEdit = false;
						gvIndicatorsValues.CloseEditor();
					}
					break;
				case Keys.G:
					if (e.Control)
					{
						ToolStripMenuDateLocateItem_Click(ToolStripMenuDataLocateItem, null);
					}
					break;
			}
		}

		#endregion

		#region 初始化菜单上的图片
		private void InitMenuImage()
		{
			#region 按钮菜单上的ICON
			#region 按钮图片
			// Each bar item takes its glyph from points[i], so this array's order and length must
			// match the points array.
			BarItem[] buttonsWithPics = new BarItem[] { btnGetIndicatorsValue, btnExportData, btnSetTime, 
			bt_SavMod,bt_Modiy,btnIndicataor,btnData,saveNewTemplateItem,btnDel,btnRename,btnDataRotate,btnDataStats,btnDataRevert,btnHelperDoc};
			for (int i = 0; i < buttonsWithPics.Length; i++)
			{
				buttonsWithPics[i].Glyph = CommonHelper.GetImage("icon2.png", points[i], ConstValues.ImgSize);
			}
			#endregion
			#region 右键菜单图片
			//获取
			ToolStripMenuItemGetValue.TextImageRelation = TextImageRelation.ImageBeforeText;
			ToolStripMenuItemGetValue.Image = CommonHelper.GetImage("icon2.png", new Point(16, 0), ConstValues.ImgSize);
			//删除点
			ToolStripMenuItemDelPoint.TextImageRelation = TextImageRelation.ImageBeforeText;
			ToolStripMenuItemDelPoint.Image = CommonHelper.GetImage("icon2.png", new Point(128, 0), ConstValues.ImgSize);
			//全部删除
			toolStripMenuItemClearAll.TextImageRelation = TextImageRelation.ImageBeforeText;
			toolStripMenuItemClearAll.Image = CommonHelper.GetImage("icon2.png", new Point(144, 0), ConstValues.ImgSize);

			//修改--改为--保存
			ToolStripMenuItemSavMod.TextImageRelation = TextImageRelation.ImageBeforeText;
			ToolStripMenuItemSavMod.Image = CommonHelper.GetImage("icon2.png", new Point(64, 0), ConstValues.ImgSize);
			//添加时间点
			tsAddPoint.TextImageRelation = TextImageRelation.ImageBeforeText;
			tsAddPoint.Image = CommonHelper.GetImage("icon2.png", new Point(336, 0), ConstValues.ImgSize);
			//设置时间
			ToolStripMenuItemSetDate.TextImageRelation = TextImageRelation.ImageBeforeText;
			ToolStripMenuItemSetDate.Image = CommonHelper.GetImage("icon2.png", new Point(384, 0), ConstValues.ImgSize);
			//导出
			ToolStripMenuItemExport.TextImageRelation = TextImageRelation.ImageBeforeText;
			ToolStripMenuItemExport.Image = CommonHelper.GetImage("icon2.png", new Point(0, 0), ConstValues.ImgSize);
			//统计
			ToolStripMenuItemDataStatitus.TextImageRelation=TextImageRelation.ImageBeforeText;
			ToolStripMenuItemDataStatitus.Image = CommonHelper.GetImage("icon2.png", new Point(288,0), ConstValues.ImgSize);
			#endregion
			#endregion

			#region 统计菜单上的ICON
			// Both arrays hold 20 items and are matched by index with funPoints. Each bar button
			// and its context-menu twin share the same Image instance.
			BarItem[] functionMenuItems = new BarItem[]{
				btnChangeFrequency,btnCalculChanges,btnSum,btnAverage,btnIndex,btnMathMehod,btnColumnAdjust,btnIndicatorCalculate,btnMutiIndicatorCalculte
				,btnIndicatorCopy,btnCalcaulateWithIndicator,btnCalculateWithConst,btnPostpone,btnMakeupZone,btnReplace,btnCutByTime,btnIndicarosMerge,btnRound,btnZoneSum
			    ,btnStandard};
			ToolStripMenuItem[] toolsMenuItems = new ToolStripMenuItem[] 
			{ToolStripMenuItemFrequence,ToolStripMenuItemComputVariance,ToolStripMenuItemSum,ToolStripMenuItemModifyYun,ToolStripMenuItemIndex, ToolStripMenuItemMathFunction,
				ToolStripMenuItemColumnAdjust,ToolStripMenuItem,ToolStripMenuItemMultiIndicator,ToolStripMenuItemIndicatorCopy, ToolStripMenuItemIndicatorBetweenCompute,
				ToolStripMenuItemIndicatorConst,ToolStripMenuItemAfterPosition,ToolStripMenuItemSupplementPeriod,ToolStripMenuItemReplace,ToolStripMenuItemSubstractSample,
			    ToolStripMenuItemIndicatorMerge,ToolStripMenuItemRound,ToolStripMenuItemPeriodSum,ToolStripMenuItemStandard};
			for (int i = 0; i < functionMenuItems.Length; i++)
			{
				Image img = CommonHelper.GetImage("icon2.png", funPoints[i], ConstValues.ImgSize);
				functionMenuItems[i].Glyph = img;
				toolsMenuItems[i].TextImageRelation = TextImageRelation.ImageBeforeText;
				toolsMenuItems[i].Image = img;
			} 
			#endregion
		 
		}

		#endregion

		#region 禁用菜单，不能对树节点进行操作
		public void SetFormalButtons(bool enable)
		{
			// The update is marshalled to the UI thread, so worker threads can call this method;
			// SetEnableButtons runs after the three flags are set.
			BeginInvoke(new MethodInvoker(() =>
			{
				btnDel.Enabled = enable;
				btnRename.Enabled = enable;
				btnEditUnit.Enabled = enable;
				SetEnableButtons();
			}));
		}


		#endregion

		#region 异步调用
		public static void AsyncDo(MethodInvoker method)
		{
			// The delegate runs on a thread-pool thread with no callback and no EndInvoke, so the
			// caller gets no result and no completion signal.
			method.BeginInvoke(null, null);
		}
		#endregion

		#region 图表
		/// <summary>
		/// 异步重绘图表
		/// </summary>
		public void AsyncReDrawChart()
		{
			// ChartUIUpdate builds the table off the UI thread and hands the drawing back through
			// BeginInvoke.
			AsyncDo(ChartUIUpdate);
		}

		/// <summary>
		/// 图形用的数据
		/// </summary>
		public DataTable GetChartDataSource()
		{
			DataTable dt = null;
			// The normal layout reuses _valueGridDataSource with the user's number formats
			// applied. The rotated layout rebuilds a normal-layout table from
			// MacroIndicatorValueList, because the grid then shows the rotated data.
			if (!_isRotated)
			{
				dt = ExportFileWindow.GetShowingData(_valueGridDataSource, NumDataFormats, _defaultNumDataFormat);
			}
			else
			{
				dt = GetNormalGridData(MacroIndicatorValueList, _dateFormat);
			}
			 // The first column, which holds the observation time, is renamed to the fixed caption
			 // that the chart reads.
			 dt.Columns[0].ColumnName = "观察时间";
			return dt;
		}

		/// <summary>
		/// 图表Update
		/// </summary>
		private void ChartUIUpdate()
		{
			// A null value list still triggers a draw, using an empty table and an empty indicator
			// list, so the chart gets cleared rather than left stale.
			if (MacroIndicatorValueList!=null)
			{
				IEnumerable<MacroIndicatorValue> values = MacroIndicatorValueList;
				IEnumerable<MacroIndicator> indiator = values.Select(x => x.Indicator);
				List<MacroIndicator> indiatorList = indiator.ToList();
				DataTable dt = GetChartDataSource();
				BeginInvoke(new DrawChartHandel(_chartControl.Draw), new object[] { dt, indiatorList, _dateFormat });
			}
			else
			{
				List<MacroIndicator> indiatorList = new List<MacroIndicator>(0);
				DataTable dt =  new DataTable();
				BeginInvoke(new DrawChartHandel(_chartControl.Draw), new object[] { dt, indiatorList, _dateFormat });
			}
		}

		/// <summary>
		/// 规范直接执行绘图
		/// </summary>
		internal void DrawChart()
		{
			// This draws synchronously on the caller's thread and, unlike ChartUIUpdate, needs
			// MacroIndicatorValueList to be non-null. It clears _isNeedRePaint so a later tab
			// switch does not redraw again.
			IEnumerable<MacroIndicatorValue> values = MacroIndicatorValueList;
			IEnumerable<MacroIndicator> indiators = values.Select(x => x.Indicator);
			List<MacroIndicator> indiatorList = indiators.ToList();
			DataTable dt = GetChartDataSource();
			_chartControl.Draw(dt, indiatorList, _dateFormat);
			_isNeedRePaint = false;
		}

		#endregion

		#region 获取取值数据结果集后的操作
		/// <summary>
		/// 获取取值数据结果集后的操作
		/// </summary>
		/// <param name="data"></param>
		[Obsolete("数据获取已经走服务而不是走源")]
		private void ActionAfterGetValueData(ResultData data)
		{
			// Every empty form of the result (null data, no tables, a null first table, zero rows)
			// just stops the progress states and binds nothing.
			if (data == null)
			{
				StopInProgressStates();
				return;
			}
			if (data.Data == null)
			{
				StopInProgressStates();
				return;
			}
			if (data.Data.Tables.Count == 0)
			{
				StopInProgressStates();
				return;
			}
			if (data.Data.Tables[0] == null)
			{
				StopInProgressStates();
				return;
			}
			if (data.Data.Tables[0].Rows.Count == 0)
			{
				StopInProgressStates();
				return;
			}
			try
			{
				DataTable dt = data.Data.Tables[0];
				List<MacroIndicatorValue> alignedValues = GetFinaValue(dt);
				BindIndicatorValueGrid(alignedValues);
				_isNeedRePaint = true;//数据有变化了,图表需要更新了
				// The chart is refreshed at once only when tab 1 is showing; otherwise
				// _isNeedRePaint defers the redraw until the chart is shown.
				if (xtraTabControl2.SelectedTabPageIndex == 1)//如果图表正在显示,更新之
				{
					SwitchScreen(xtraTabControl2.SelectedTabPageIndex);
				}
			}
			catch (Exception ex)
			{
				Logger.Write(ex);
				StopInProgressStates();
			}
		}

		/// <summary>
		/// 将数据绑定到取值表格上
		/// </summary>
		/// <param name="finaValueData"></param>
		private void BindIndicatorValueGrid(List<MacroIndicatorValue> finaValueData)
		{
			// An empty list stops the progress states and keeps the previous grid, format and
			// value list.
			if (finaValueData.Count==0)
			{
				StopInProgressStates();
				return;
			}
			try
			{
				//数据结构改变了,需要重新生成
				_dateFormat = GetFormatStr(finaValueData);
				MacroIndicatorValueList = finaValueData;
				// The normal-layout table is stored even in rotated mode, so GetChartDataSource
				// and the exports keep a normal-layout copy.
				_valueGridDataSource = GetNormalGridData(finaValueData, _dateFormat);
				if (_isRotated == false)
				{
					GridColumn[] gridCols = GetNormalGridCols(finaValueData, _dateFormat);
					BindNormalGrid(_valueGridDataSource, gridCols);
				}
				else
				{
					DataTable rotatedGridData = GetRotatedGridData(finaValueData);
					BindRotatedGrid(rotatedGridData);
				}
			}
			catch (Exception ex)
			{
				Logger.Write(ex);
				StopInProgressStates();
			}
		}

		/// <summary>
		/// 由MacroIndicatorValue结构 转换成特殊排列的表格格式
		/// </summary>
		/// <param name="alignValues"></param>
		/// <returns></returns>
		private DataTable GetRotatedGridData(List<MacroIndicatorValue> alignValues)
		{
			//构造表结构
			DataTable dt = new DataTable();
			// The first indicator's series fixes the time columns, so every indicator must carry
			// an aligned series of the same length, and the list must not be empty.
			int countTime = alignValues[0].SeriesValues.Count;
			int countIndicatotr = alignValues.Count;
			Type type = typeof(string);
			dt.Columns.Add("指标名称", type);
			dt.Columns.Add("频率",type);
			dt.Columns.Add("单位", type);
			dt.Columns.Add("指标ID",type);
			dt.Columns.Add("时间区间", type);
			dt.Columns.Add("更新时间", type);
			List<KeyValuePair<DateTime, string>> series = alignValues[0].SeriesValues;
			// Time columns are added from the last series entry back to the first: with 3 points,
			// columns 6, 7 and 8 show series[2], series[1] and series[0].
			for (int i = countTime - 1; i >= 0; i--)
			{
				dt.Columns.Add(series[i].Key.ToString(_dateFormat), typeof(double));
			}
			//构建数据
			DataRow row;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < countIndicatotr; i++)
			{
				row = dt.NewRow();
				row[0] = alignValues[i].Indicator.MacroName;
				row[1] = alignValues[i].Indicator.CurrentFrequencyText;
				row[2] = alignValues[i].Indicator.Unit;
				row[3] = alignValues[i].Indicator.MacroID;
				// Column 4 holds the range "first~last", read from SeriesValues[0] and
				// SeriesValues[countTime-1] and formatted with _dateFormat.
				row[4] =
				   sb.AppendFormat("{0}~{1}", alignValues[i].SeriesValues[0].Key.ToString(_dateFormat), alignValues[i].SeriesValues[countTime - 1].Key.ToString(_dateFormat)).ToString();
				row[5] = alignValues[i].Indicator.UpdateTime;
				for (int j = countTime - 1; j >= 0; j--)
				{
					KeyValuePair<DateTime, string> curpair = alignValues[i].SeriesValues[j];
					if (string.IsNullOrEmpty(curpair.Value))
					{
						// Index 5 + countTime - j maps j = countTime-1 to column 6 and j = 0 to
						// the last column, which matches the header order built above. Empty
						// strings become DBNull, and other strings are converted when stored in
						// the double column.
						row[5 + countTime - j] = DBNull.Value;
					}
					else
					{
						row[5 + countTime - j] = alignValues[i].SeriesValues[j].Value; 
					}
				}
				dt.Rows.Add(row);
				// The shared builder is cleared after each row; otherwise the next row's range
				// text would have this row's text in front of it.
				sb.Length = 0;
			}
			dt.AcceptChanges();
			return dt;
		}

		/// <summary>
		/// 获取一定数据结构的旋转数据给外面包表导出
		/// </summary>
		/// <param name="alignValues"></param>
		/// <param name="rotatedDt"></param>
		/// <returns></returns>
		internal bool TryGetRotatedExportData(List<MacroIndicatorValue> alignValues, List<ColumnTitles> checkedCols, out DataTable rotatedDt, out string[] titles)
		{
			// The chosen fixed columns come first, then one string column per time point.
			// fixedColCount + serisValueCount - j puts j = serisValueCount-1 at index colCount,
			// the first time column.
			int colCount = checkedCols.Count;
			int fixedColCount = colCount - 1;
			int serisValueCount = alignValues[0].SeriesValues.Count;
			int countIndicatotr = alignValues.Count;
			Type type = typeof(string);
			rotatedDt = new DataTable();
			string columnTitle;
			List<string> allTitles = new List<string>(colCount + serisValueCount);
			bool success = false;
			titles = null;
			try
			{
				foreach (ColumnTitles key in checkedCols)
				{
					// An unknown key or a duplicate column title throws here. The catch logs it
					// and the method returns false, with titles possibly still null.
					columnTitle = MacroIndicatorValueManager.DicColumnCNNames[key];
					rotatedDt.Columns.Add(columnTitle, type);
					allTitles.Add(columnTitle);
				}
				List<KeyValuePair<DateTime, string>> series = alignValues[0].SeriesValues;
				for (int i = serisValueCount - 1; i >= 0; i--)
				{
					columnTitle = series[i].Key.ToString(_dateFormat);
					rotatedDt.Columns.Add(columnTitle, type);
					allTitles.Add(columnTitle);
				}
				titles = allTitles.ToArray();
				//构建数据
				DataRow row;
				MacroIndicatorValue mIndicatorValue;
				for (int i = 0; i < countIndicatotr; i++)
				{
					row = rotatedDt.NewRow();
					mIndicatorValue = alignValues[i];
					for (int j = 0; j < colCount; j++)
					{
						// Each fixed cell gets its text from MacroIndicatorValueManager, based on
						// the column key and _dateFormat.
						row[j] = MacroIndicatorValueManager.GetRecVaueByPropertyName(mIndicatorValue, _dateFormat, checkedCols[j]);
					}
					for (int j = serisValueCount - 1; j >= 0; j--)
					{
						row[fixedColCount + serisValueCount - j] = mIndicatorValue.SeriesValues[j].Value;
					}
					rotatedDt.Rows.Add(row);
				}
				rotatedDt.AcceptChanges();
				success = true;
			}
			catch (Exception ex)
			{
				Logger.Write(ex);
			}
			return success;
		}


		/// <summary>
		/// 绑定到网格控制
		/// </summary>
		/// <param name="dt"></param>
		/// <param name="cols"></param>
		private void BindNormalGrid(DataTable dt, GridColumn[] cols)
		{
			// Everything runs on the UI thread between BeginDataUpdate and EndDataUpdate, so the
			// grid repaints once.
			BeginInvoke(new MethodInvoker(() =>
			{
				try
				{
					gvIndicatorsValues.BeginDataUpdate();
					gcIndicatorsValues.DataSource = null;
					gvIndicatorsValues.Columns.Clear();
					if (dt.Rows.Count == 0)
					{
						// An empty table returns early and leaves the grid blank, but the finally
						// block still runs, so the buttons are enabled and the layout is marked as
						// not rotated.
						return;
					}
					gvIndicatorsValues.Columns.AddRange(cols);
					gvIndicatorsValues.ClearSorting();
					gcIndicatorsValues.DataSource = dt;
					// Rows are sorted newest first on column 0, and focus goes to row 0 of column
					// 1, so the column set needs at least two columns.
					gvIndicatorsValues.Columns[0].SortOrder = ColumnSortOrder.Descending;
					gvIndicatorsValues.FocusedColumn = gvIndicatorsValues.Columns[1];
					gvIndicatorsValues.SelectCell(0, gvIndicatorsValues.Columns[1]);
					_hasExtracted = true;
					CollapsColumn();
				}
				finally
				{
					gvIndicatorsValues.EndDataUpdate();
					StopInProgressStates();
					btnExportData.Enabled = true;
					btnSetTime.Enabled = true;
					btnData.Enabled = true;
					_isRotated = false;
					ChangeSomeButtonsCaption();
				}
			}));
		}

		#endregion

		#region 指标树取值区域的显示
		private void LoadLeftTreeZone()
		{
			// The tree-zone map has to exist before ShowCurrTreeZone looks up a container in it.
			LoadTopButtons();
			ShowCurrTreeZone(_currTreeType, false);
		}

		private void LoadTopButtons()
		{
			if (_dicTreeZoneMap == null)
			{
				_dicTreeZoneMap = new Dictionary<MacroDataType, IndicatorsContainer>();
			}
			//本模块区
			SetTopButtonsStyle(_currTreeType);
		}

		private void SetTopButtonsStyle(MacroDataType macroDataType)
		{
			switch (macroDataType)
			{

				case MacroDataType.China:
				case MacroDataType.Industry:
				case MacroDataType.Global:
					// The button strip is built once, and only for these three types;
					// _topBtnCreated keeps the click handlers from being attached twice.
					if (!_topBtnCreated)
					{
						_topTabButtons = new MacroCatelog();
						LoadTopTabButtons(_currTreeType);
						_topBtnCreated = true;
					}
					break;
			}
		}

		private void LoadTopTabButtons(MacroDataType type)
		{
			_topTabButtons.Dock = DockStyle.Top;
			_topTabButtons.TreeType = type;
			_topTabButtons.btnChina.Click += btnChina_Click;
			_topTabButtons.btnGlobal.Click += btnGlobal_Click;
			_topTabButtons.btnIndustry.Click += btnIndustry_Click;
			pcTreeZone.Controls.Add(_topTabButtons);
		}

		private void SelectMyIndicatorTab(MacroDataType type)
		{
			IndicatorsContainer outContainer = null;
			if (_dicTreeZoneMap.TryGetValue(type, out outContainer))
			{
				// A type with no cached container yet is ignored.
				outContainer.xtraTabControl1.SelectedTabPage = outContainer.xtraTabPage4;
			}
		}

		private void ShowCurrTreeZone(MacroDataType type, bool hasNoExtracted)
		{
			IndicatorsContainer container = null;
			// A cached container is reused: the top buttons are synced only when _selectNodesInfo
			// is set, and the custom trees are refreshed on every switch.
			if (_dicTreeZoneMap.TryGetValue(type, out container))
			{
				if (_selectNodesInfo != null)
				{
					_topTabButtons.TreeType = type;
					_topTabButtons.ButtonShowChange();
				}
				//之前创建过,直接切换即可
				container.BringToFront();
				container.RefreshCustomTrees();
				if (_jumpAction != JumpAction.Na && type == MacroDataType.China)
				{
					switch (_jumpAction)
					{
						case JumpAction.MyIndicator:
							SelectMyIndicatorTab(_currTreeType);
							break;
					}
				}
				return;
			}
			//没有创建过
			container = new IndicatorsContainer(type);
			// A new container reports back through these delegates for template loading, the index
			// picker, value extraction, and appending to the indicator grid.
			container.SelectIndexFormShow = OpenSelectIndexForm;
			container.GetIndicators = GetIndicatorsFormTemptesFile;
			container.ExtratIndicatorsData = ExtratValueData; //提取数据的操作开始执行
			container.BindIndicatorGrid = AppendDataToIndicatorGrid; //将选中的指标ID列表插入到右侧主表格中
			container.OtherIndicators2Grid = BindOtherIndicatorsGrid; //绑定其它指标列表,并且插入到右侧主表格中
			container.Dock = DockStyle.Fill;
			container.Location = new Point(0, 0);
			// The tree panel and the container are fixed at 330 pixels wide.
			panel1.Width = 330;
			pcTreeZone.Width = 330;
			container.Size = new Size(330, 576);
			container.tlIndicators.NodesInfo = _selectNodesInfo;
			container.tlIndicators.IsExtrateData = hasNoExtracted;
			pcTreeZone.Controls.Add(container);
			if (_topTabButtons != null)
			{
				_topTabButtons.TreeType = type;
				_topTabButtons.ButtonShowChange();
			}
			container.BringToFront();
			// The container is cached before the jump below, so SelectMyIndicatorTab can find it
			// when _currTreeType is China.
			_dicTreeZoneMap[type] = container;
			//跳转到指定的Tab项
			if (_jumpAction != JumpAction.Na && type == MacroDataType.China)
			{
				switch (_jumpAction)
				{
					case JumpAction.MyIndicator:
						SelectMyIndicatorTab(_currTreeType);
						break;
				}
			}
		}

		/// <summary>
		/// 打开选择指标弹出图
		/// </summary>
		private void OpenSelectIndexForm()
		{
			// The picker is modal and is disposed when it closes; this view is passed in as its
			// ILocate target for locating nodes.
			using (PopUpWindowForm popForm = new PopUpWindowForm(_currTreeType, this))
			{
				popForm.ILocate = this;
				popForm.ShowDialog(this);
			}
		}

		private void btnIndustry_Click(object sender, EventArgs e)
		{
			// _currTreeType is assigned after the zone is shown, so during ShowCurrTreeZone it
			// still holds the previous tree type.
			ShowCurrTreeZone(MacroDataType.Industry, false);
			_currTreeType = MacroDataType.Industry;
		}

		private void btnGlobal_Click(object sender, EventArgs e)
		{
			ShowCurrTreeZone(MacroDataType.Global, false);
			_currTreeType = MacroDataType.Global;
		}

		private void btnChina_Click(object sender, EventArgs e)
		{
			ShowCurrTreeZone(MacroDataType.China, false);
			_currTreeType = MacroDataType.China;
		}

		#endregion

		#region 把公式计算后的指标添加到现有指标表格区域
		private void AppendFormulaedInidicators(IList<MacroIndicator> formulaedInidicators)
		{
			if (_indicatorGridDataSource == null || _indicatorGridDataSource.Count == 0)
			{
				return;
			}
			List<int> rowsInsertTo = new List<int>();
			int[] selectedRows = gvIndicators.GetSelectedRows();
			// Each formula result goes right after its selected row, with the i offset making up
			// for earlier inserts: selected rows 2 and 5 receive inserts at 3 and at 7. Row
			// handles are treated as list indexes, and the list needs at least one result per
			// selected row.
			for (int i = 0; i < selectedRows.Length; i++)
			{
				int curRowHandle = selectedRows[i];
				_indicatorGridDataSource.Insert(curRowHandle + i + 1, formulaedInidicators[i]);
				rowsInsertTo.Add(curRowHandle + i + 1);
			}
			int count = _indicatorGridDataSource.Count;
			BindData2Grid(gcIndicators, gvIndicators, _indicatorGridDataSource);
			// After rebinding, the selection is reset so that only the newly inserted rows are
			// selected.
			for (int i = 0; i < count; i++)
			{
				if (rowsInsertTo.Contains(i))
				{
					gvIndicators.SelectRow(i);
				}
				else
				{
					gvIndicators.UnselectRow(i);
				}
			}
		}
		#endregion

		#region 禁用模块区的某些操作
		private void SetEnableForValueGrid(bool valueGridHasData)
		{
			// These are the same three buttons that BindNormalGrid enables once a bind finishes.
			btnExportData.Enabled = valueGridHasData;
			btnSetTime.Enabled = valueGridHasData;
			btnData.Enabled = valueGridHasData;
		}

		#endregion
	}
}
