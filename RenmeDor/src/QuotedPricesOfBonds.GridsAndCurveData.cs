/*
 * Sets up and drives the bond quote analysis screen: a banded main bond list, a buy/sell direction
 * grid, a detail grid, a curve-data grid and a term-structure chart. Mouse clicks and focus
 * changes on the main list keep `_selectedCodes`, the selected-column checkboxes and the loaded
 * quote data in step, and call `BondSelectionChanged` when the selection changes. Focusing a row
 * in the direction grid sets a `magnifyIndex` flag in `_allBaoJiaoInfoTable` and redraws the
 * chart. Curve data arrives as a `DataSet` and is handed to the control's thread through `Invoke`.
 * There it is trimmed to its term and yield columns in `m_TermStructureDataSource`, bounds the
 * year spin editors and is drawn, with `DealDataForChart` able to add shifted upper and lower
 * yield columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using DraviNix;
using DevExpress.XtraCharts;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using PriroVel;
using DevExpress.XtraGrid.Views.Grid;
using ZenraBex;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;

namespace RenmeDor
{
	/// <summary>
	/// 债券报价深度分析控件
	/// </summary>
	public partial class QuotedPricesOfBonds : ControlBase, ISecurityCallBack
	{
		#region 字段

		private void InitControls()
		{
			// InitHiddenView runs on the UI thread before the main grid setup below, so the detail
			// and curve grids are built by the time it runs.
			InitHiddenView();
			// Only column index 0 goes into the editable-column list given to the main grid, even
			// though `GridViewIsEdit` is false.
			List<int> columnAllowEditList = new List<int>();
			columnAllowEditList.Add(0);

			//最新一笔成交-主表
			this.ucGridTableView1.GridColumnAutoWidth = false;
			this.ucGridTableView1.GridColumnWidth = 120;
			this.ucGridTableView1.GridAllowSort = true;
			this.ucGridTableView1.GridViewIsEdit = false;
			this.ucGridTableView1.GridColumnAllowEditList = columnAllowEditList;
			// This long caption list is passed unchanged to each of the four grids set up here;
			// how it is used is up to `UCGridTableView`.
			this.ucGridTableView1.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
			this.ucGridTableView1.GridShowIndicator = true;
			this.ucGridTableView1.GridColumnAutoWidth = false;
			// Columns exist only after this call, so `header` must define the
			// `selectColumnFieldName` and `emCodeFieldName` columns that the lookups just below
			// rely on.
			this.ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, header, null);
			this.ucGridTableView1.GridView.Columns[this.selectColumnFieldName].Width = 60;
            // Keeps the checkbox column out of sorting, so its header does not reorder the list.
            this.ucGridTableView1.GridView.Columns[this.selectColumnFieldName].OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// Calls the price-type selection handler directly with null sender and args, so that
			// handler must not depend on either.
			this.cmbJiaGeLeiXing_SelectedIndexChanged(null, null);
			// Sets the default order of the main list: ascending by bond code.
			this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns[this.emCodeFieldName], DevExpress.Data.ColumnSortOrder.Ascending);

			this.ucGridTableView1.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
			// Focus changes load quote data for the row, double-clicks open its trend page, and
			// mouse-down records which button was used and toggles the checkbox.
			this.ucGridTableView1.GridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(GridView_FocusedRowChanged);
			this.ucGridTableView1.GridView.DoubleClick += new EventHandler(GridView_DoubleClick);
			this.ucGridTableView1.GridView.MouseDown += new MouseEventHandler(GridView_MouseDown);

			this.ucGridTableView1.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
			this.ucGridTableView1.GridPopupMenuShowing += new UCGridTableView.GridPopupMenuShowingHandler(ucGridTableView1_GridPopupMenuShowing);

			//方向-子表
			this.ucGridTableView2_FangXiang.GridColumnAutoWidth = true;
			this.ucGridTableView2_FangXiang.GridAllowSort = true;
			this.ucGridTableView2_FangXiang.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
			this.ucGridTableView2_FangXiang.GridShowIndicator = true;
			// Unlike the other three grids, the direction grid uses a plain `GridView` rather than
			// a banded one.
			this.ucGridTableView2_FangXiang.CreateGridControl(GridShowStyle.GridView, header_XinXi, null);

			// The row focused here decides which side (buy or sell) of the current bond's curve is
			// magnified on the chart.
			this.ucGridTableView2_FangXiang.GridView.FocusedRowChanged += new FocusedRowChangedEventHandler(GridView_FocusedRowChanged_FangXiang);
			this.ucGridTableView2_FangXiang.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);

			//Chart 控件
			this._tArgs.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
			this._tArgs.ShowBeak = true;
			this._tArgs.Rounded = true;
			this._tArgs.RoundRadius = 7;
			this._tArgs.ToolTipLocation = ToolTipLocation.BottomRight;
			this._tArgs.ToolTipType = ToolTipType.Standard;
			this._tArgs.IconType = ToolTipIconType.Information;
			this._tArgs.IconSize = ToolTipIconSize.Small;

			XYDiagram xyDiagram = this.chartStructure.Diagram as XYDiagram;
			// The default X range is applied only when the chart's diagram is an `XYDiagram`.
			if (xyDiagram != null)
			{
				xyDiagram.AxisX.Range.SetMinMaxValues(0, 50);		//默认曲线距离是[0,50）			
			}
		}

		private void InitHiddenView()
		{
			//明细-子表-
			this.ucGridTableView3_MingXi.GridColumnAutoWidth = true;
			this.ucGridTableView3_MingXi.GridColumnWidth = 120;
			this.ucGridTableView3_MingXi.GridAllowSort = true;
			this.ucGridTableView3_MingXi.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
			this.ucGridTableView3_MingXi.GridShowIndicator = true;
			this.ucGridTableView3_MingXi.GridColumnAutoWidth = false;
			this.ucGridTableView3_MingXi.CreateGridControl(GridShowStyle.BandGridView, header_MingXi, null);
			// Newest-first order on `Column0` for the detail rows; `header_MingXi` must define a
			// `Column0` column.
			this.ucGridTableView3_MingXi.GridView.SortInfo.Add(this.ucGridTableView3_MingXi.GridView.Columns["Column0"], DevExpress.Data.ColumnSortOrder.Descending);

			this.ucGridTableView3_MingXi.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);
			this.ucGridTableView3_MingXi.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.GridView_CustomDrawCell);

			this.ucGridTableView4_Curve.GridColumnAutoWidth = false;
			this.ucGridTableView4_Curve.GridColumnWidth = 150;
			this.ucGridTableView4_Curve.NeedSetHAlignmentString = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n正回购方首次成交金额(元),\r\n到期还款金额(元),回购利息(元),总损益(元)\r\n最新收益率 ,最新净价 成交收益率,\r\n收益率差(%),价差 面额(万元),\r\n卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n买入信息,全价差额\r\n净价差额,收益率差(BP),买卖价差\r\n券面总额(万元),收益率,卖出信息\r\n净价,全价,收益率(%),最近成交\r\n票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n加权平均收益率,麦考利久期\r\n开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\ncol12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\ncol22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";
			this.ucGridTableView4_Curve.GridShowIndicator = true;
			this.ucGridTableView4_Curve.GridColumnAutoWidth = false;
			this.ucGridTableView4_Curve.CreateGridControl(GridShowStyle.BandGridView, header_Shouyiquxian, null);

			// The curve grid has its own cell-draw handler instead of the shared
			// `GridView_CustomDrawCell`.
			this.ucGridTableView4_Curve.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.GridView4_CustomDrawCell);
		}

		//按照证券资产界面组件，实现Security接口
		/// <summary>
		/// 双击主表，打开分时走势界面
		/// </summary>
		void GridView_DoubleClick(object sender, EventArgs e)
		{
			// `_currentBondCode` is set only by `GridView_FocusedRowChanged`, so nothing is
			// requested until a row has been focused.
			if (!string.IsNullOrEmpty(this._currentBondCode))
			{
				// Only sends a lookup for the bond; the trend page is opened later from a
				// `SearchSecuInfoFromSecuCodeEventArgs` reply such as the one
				// `SecuAsstService_SearchSecuInfoReceive` handles.
				DraviNix.ClientCallBack.GetInstance().SecuAsstService.SearchOneSecuInfo(this._currentBondCode);
			}
		}

		/// <summary>
		/// 得到指定证券代码的证券信息
		/// </summary>
		/// <param name="args">The <see cref="DraviNix.SearchSecuInfoFromSecuCodeEventArgs"/> instance containing the event data.</param>
		private void SecuAsstService_SearchSecuInfoReceive(SearchSecuInfoFromSecuCodeEventArgs args)
		{
			// Any exception here, including a null `SecurityInfo` or a failed `Invoke`, is
			// swallowed, so a failed lookup simply opens nothing.
			try
			{
				Security sec = args.SecurityInfo;
				// Field mapping in the query: code = `UserDefine`, emcode = `SecurityCode`, name =
				// `Chinese`, typecode = `StrTypeCode`.
				string url = string.Format("EM://quoteloader?view=quotestockview&type=trend&code={0}&emcode={1}&name={2}&typecode={3}", sec.UserDefine, sec.SecurityCode, sec.Chinese, sec.StrTypeCode);
				OpenPageDelegate open = new OpenPageDelegate(this.OpenPage);
				// `Control.Invoke` runs `OpenPage` on the thread that owns this control and waits
				// for it, so the page is opened from the UI thread whatever thread delivered the
				// reply.
				this.Invoke(open, new object[] { url });
			}
			catch
			{
			}
		}

		/// <summary>
		/// 打开关联界面，委托使用
		/// </summary>
		private void OpenPage(string url)
		{
			app.OpenPage("分时走势", url,false);
		}

		/// <summary>
		/// 设置编辑单元格的背景色
		/// </summary>
		private void GridView_CustomRowCellEditForEditing(object sender, DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs e)
		{
			e.RepositoryItem.Appearance.BackColor = Color.FromArgb(242, 246, 251);
		}
		#endregion

		#region 公共方法

		#region 焦点和右键得到报价信息

		/// <summary>
		/// 鼠标点击证券收益分析列表上的选择选项
		/// </summary>
		private void GridView_MouseDown(object sender, MouseEventArgs e)
		{
			// Any click arms focus-driven loading, so a focus change that follows it adds the
			// newly focused bond's quotes in `GridView_FocusedRowChanged`.
			_isNeedChangeWhenOnFocus = true;
			if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				isRightMouse = true;
			}
			else
			{
				isRightMouse = false;
			}

			// Hit-tests the click point so that only clicks inside a cell are acted on.
			GridHitInfo hInfo = this.ucGridTableView1.GridView.CalcHitInfo(e.X, e.Y);
			if (hInfo == null) return;
            // Only a left (non-right) click inside a cell of the checkbox column toggles
            // selection; clicks elsewhere only set the flags above.
            if (hInfo.Column != null && hInfo.Column.FieldName == selectColumnFieldName && hInfo.InRowCell && !isRightMouse)
            {
                DataRow rowModule = this.ucGridTableView1.GridView.GetDataRow(hInfo.RowHandle);
                // The cell must hold a boolean: `Convert.ToBoolean` throws on `DBNull`, and the
                // exception is not caught here.
                bool isSelect = !Convert.ToBoolean(rowModule[selectColumnFieldName]);
                rowModule[selectColumnFieldName] = isSelect;
                if (isSelect)
                {
                    _isNeedChangeWhenOnFocus = true;
                    // If the code is already registered, checking the box changes nothing else and
                    // no selection event is raised.
                    if (!_selectedCodes.ContainsKey(rowModule[emCodeFieldName].ToString()))
                    {
                        AddBaoJiaDataFromMain(rowModule);
                        // Checked again after `AddBaoJiaDataFromMain`, so a code that call already
                        // registered is not added a second time and `Add` cannot hit a duplicate
                        // key.
                        if (!_selectedCodes.ContainsKey(rowModule[emCodeFieldName].ToString()))
                        {
                            _selectedCodes.Add(rowModule[emCodeFieldName].ToString(), rowModule[emCodeFieldName].ToString());
                        }
                        this.BondSelectionChanged();
                    }
                }
                else
                {
                    // Disarming focus loading here keeps `GridView_FocusedRowChanged` from
                    // re-adding the bond just unchecked while the flag stays false.
                    _isNeedChangeWhenOnFocus = false;
                    _selectedCodes.Remove(rowModule[emCodeFieldName].ToString());
                    // Removal order: first the code, then its quote data, then the change
                    // notification.
                    this.RemoveBaoJia(rowModule[emCodeFieldName].ToString());
                    this.BondSelectionChanged();
                }
            }
		}

		//焦点行切换时，如果点击了右键，激活焦点行,并且获取报价信息!
		//如果使用键盘上下键切换焦点行点击了右键，获取报价信息!
		/// <summary>
		/// 主债券列表焦点切换
		/// </summary>
		private void GridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			try
			{
				// Negative handles (no data row focused) are ignored.
				if (e.FocusedRowHandle < 0) return;
				DataRow rowMarket = null;
				rowMarket = this.ucGridTableView1.GridView.GetDataRow(e.FocusedRowHandle);
				_currentBondCode = rowMarket["emCode"].ToString();
				_currentBondName = rowMarket[QuotedPricesOfBonds.NAME_CURVE_NODE_NAME].ToString();
				// Quotes are loaded for a mouse-armed focus change or a right-click.
				// `AddBaoJiaDataFromMain` runs even for an already-selected bond, but
				// `BondSelectionChanged` fires only when the code is new.
				if (this._isNeedChangeWhenOnFocus || isRightMouse)
				{
					this.AddBaoJiaDataFromMain(rowMarket);
					rowMarket[selectColumnFieldName] = true;
					if (!_selectedCodes.ContainsKey(_currentBondCode))
					{
						_selectedCodes.Add(_currentBondCode, _currentBondCode);
						this.BondSelectionChanged();
					}
				}
				this.lblJianCheng.Text = _currentBondCode + "(" + _currentBondName + ")";
				// The direction grid is rebuilt from the detail grid's data; a source that is not
				// a `DataTable` is passed on as null.
				DataTable subItems = this.ucGridTableView3_MingXi.GridControl.DataSource as DataTable;
				this.BindDataForBaoJiaFangXiang(subItems);
			}
			catch(Exception ee)
			{
				// Errors are logged and not rethrown, so a bad row leaves the label and direction
				// grid as they were.
				LanraVel.LogWriter.Write("债券报价深度分析", "选择行切换报错：" + ee.Message + "\r\n" + ee.StackTrace, LogScope.Error);
			}
		}

		/// <summary>
		/// 子报价表焦点切换
		/// </summary>
		private void GridView_FocusedRowChanged_FangXiang(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			//放大曲线
			DataRow focusedMainRow = _allBaoJiaoInfoTable.Rows.Find(_currentBondCode);
			if (focusedMainRow == null)
			{
				return;
			}

			// Every row is cleared first, so at most one bond and one side are magnified at a
			// time.
			for (int i = 0; i < _allBaoJiaoInfoTable.Rows.Count; i++)
			{
				_allBaoJiaoInfoTable.Rows[i]["magnifyIndex"] = 0;
			}

			// Direction row 0 maps to flag 1 (buy) and row 1 to flag 2 (sell); focusing any other
			// row leaves all flags at 0.
			if (this.ucGridTableView2_FangXiang.GridFocusedRowIndex == 0)
			{
				focusedMainRow["magnifyIndex"] = 1;	// 买入
			}
			if (this.ucGridTableView2_FangXiang.GridFocusedRowIndex == 1)
			{
				focusedMainRow["magnifyIndex"] = 2;	// 卖出
			}

			// Redraws the chart so the new magnify flags take effect.
			this.chartStructure.Invalidate();
		}

		#endregion

		#region 处理曲线数据
		
		/// <summary>
		/// 将表格转化为html
		/// </summary>
		private string GetTableHtml(BandedGridView gridview)
		{
			string result = string.Empty;
			StringBuilder strHeader = new StringBuilder();
			StringBuilder strBody = new StringBuilder();
			strHeader.Append("<tr>");
			strBody.Append("<tr>");
			// Builds two rows: one header cell per band, and one cell per column caption beneath.
			for (int i = 0; i < gridview.Bands.Count; i++)
			{
				// `colspan` counts every column in the band, including those skipped at 295. For
				// example, a band "A" with the select, code and name columns gives `<td
				// colspan='3'>A</td>` but only two body cells.
				strHeader.AppendFormat("<td colspan='{0}'>", gridview.Bands[i].Columns.Count);
				strHeader.Append(gridview.Bands[i].Caption);
				strHeader.Append("</td>");
				if (gridview.Bands[i].Columns.Count > 0)
				{
					foreach (BandedGridColumn col in gridview.Bands[i].Columns)
					{
						// The checkbox, bond type code and coupon kind columns are left out of the
						// caption row.
						if (col.FieldName == selectColumnFieldName || col.FieldName == "bondTypeCode" || col.FieldName == "couponKind") continue;
						strBody.Append("<td>");
						strBody.Append(col.Caption);
						strBody.Append("</td>");
					}
				}
			}
			strHeader.Append("</tr>");
			strBody.Append("</tr>");
			result = "<table>" + strHeader.ToString() + strBody.ToString() + "</table>";
			return result;
		}

		#endregion

		#region 绑定数据

		/// <summary>
		/// 绑定曲线数据[异步]
		/// </summary>
		private void BindCurvesDataToChartAndGird(DataSet dsSource)
		{
			UpdateDataSetSource update = new UpdateDataSetSource(UpdateData);
			// `Invoke` runs `UpdateData` on the control's thread and blocks the caller until it
			// finishes.
			this.Invoke(update, new object[] { dsSource });
		}

		private void UpdateData(DataSet dsSource)
		{
			try
			{
				// The key-year checkbox is set before validation, so it ends up checked even when
				// the data is rejected.
				this.ckShowGuanJian.Checked = true;

				//出请求曲线数据错误
				if (dsSource == null || dsSource.Tables.Count < 2 || dsSource.Tables[0].Rows.Count == 0)
				{
					LanraVel.LogWriter.Write("债券深度分析", "获取数据失败：" + this._cmdCurve, LogScope.Error);
					return;
				}

				// The whole DataSet is passed on, not just the first table; then the first table
				// fills the curve grid with all its columns.
				this.SetKeyYearValue(dsSource);
				this.BindCurvesDataToGrid(dsSource.Tables[0]);

				// A copy is trimmed for the chart, so removing columns below does not touch the
				// table bound to the grid.
				this.m_TermStructureDataSource = dsSource.Tables[0].Copy();
				string requiredColumn = "Column1,Column2";	//Column1:期限 Column3:加价 Column4:减价
				for (int j = 0; j < m_TermStructureDataSource.Columns.Count; j++)
				{
					// `Contains` is a substring test on "Column1,Column2". For example, with
					// columns `Column0` to `Column3`, only `Column1` (term) and `Column2` (yield)
					// survive.
					if (!requiredColumn.Contains(m_TermStructureDataSource.Columns[j].ColumnName))
					{
						m_TermStructureDataSource.Columns.RemoveAt(j);
						// `RemoveAt` shifts the later columns down one place, so the index is
						// stepped back to avoid skipping one.
						j--;
					}
				}

				// Start and end terms are read from the first and last rows, so the rows are taken
				// to be in term order; an unparsable value leaves 0.
				float.TryParse(m_TermStructureDataSource.Rows[0]["Column1"].ToString(), out this._startNian);
				//默认选择全部曲线
				float.TryParse(m_TermStructureDataSource.Rows[m_TermStructureDataSource.Rows.Count - 1]["Column1"].ToString(), out this._endNian);

                // The start can go up to one year below the last term and the end up to the last
                // term itself.
                this.spStartNianXian.Properties.MaxValue = (decimal)this._endNian - 1;
                this.spStartNianXian.Properties.MinValue = 0;
                this.spEndNianXian.Properties.MaxValue = (decimal)this._endNian;
                this.spEndNianXian.Properties.MinValue = 1;

                //曲线距离文本框最大值和最小值相差不能小于3
                if (this.spStartNianXian.Properties.MaxValue - this.spStartNianXian.Properties.MinValue < 3)
                {
                    this.spStartNianXian.Properties.MaxValue += 3;
                }
                if (this.spEndNianXian.Properties.MaxValue - this.spEndNianXian.Properties.MinValue < 3)
                {
                    this.spEndNianXian.Properties.MaxValue += 3;
                }

				// The values are assigned only after the ranges are set, so they are checked
				// against the new bounds.
				this.spStartNianXian.Value = (decimal)this._startNian;
				this.spEndNianXian.Value = (decimal)this._endNian;

				// Drawing runs last, after the term range and spin values are in place.
				this.SetDataForChart();
			}
			catch (Exception ee)
			{
				LanraVel.LogWriter.Write("债券报价深度分析", "提取曲线数据回调出错：" + ee.Message + "\r\n" + ee.StackTrace, LogScope.Error);
			}
		}
		#endregion

		#region 为曲线数据拼接加价减价数据

		private void DealDataForChart()
		{
			// Runs only when the price distance is non-zero and the price-range box is checked;
			// otherwise the table is not touched.
			if (this.spJiaGeJuLi.Value != 0 && this.ckJiaGeFanWei.Checked)
			{
				if (!m_TermStructureDataSource.Columns.Contains("Column3"))
				{
					// The band columns are added once and reused on later calls.
					m_TermStructureDataSource.Columns.Add("Column3", Type.GetType("System.Single"));
				}
				if (!m_TermStructureDataSource.Columns.Contains("Column4"))
				{
					m_TermStructureDataSource.Columns.Add("Column4", Type.GetType("System.Single"));
				}

				for (int j = 0; j < m_TermStructureDataSource.Rows.Count; j++)
				{
					try
					{
						decimal zxg;
						// A yield that does not parse becomes 0, so that row's band becomes
						// ±distance/100 around zero.
						decimal.TryParse(m_TermStructureDataSource.Rows[j]["Column2"].ToString(), out zxg);
						// The spin value is divided by 100: a yield of 3.25 with a distance of 10
						// gives 3.35 above and 3.15 below.
						m_TermStructureDataSource.Rows[j]["Column3"] = zxg + this.spJiaGeJuLi.Value / 100;
						m_TermStructureDataSource.Rows[j]["Column4"] = zxg - this.spJiaGeJuLi.Value / 100;
					}
					catch(Exception ee)
					{
						// A failing row is logged and skipped, and the loop goes on with the next
						// row.
						LanraVel.LogWriter.Write("债券报价深度分析", "为曲线数据拼接表格出错：" + ee.Message + "\r\n" + ee.StackTrace, LogScope.Error);
					}
				}
			}
		}

		#endregion

		#endregion
	}
}
