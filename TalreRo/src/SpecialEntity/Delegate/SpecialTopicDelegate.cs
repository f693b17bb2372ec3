/*
 * Declares the callback types that special-topic views use to pass data and refresh requests
 * between components: filter and native receivers returning an object, refreshes of charts, grids,
 * paging, column designs, combo boxes, layouts, forms and menus, and a handler that receives a
 * security together with an integer type.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Controls;
using System.Xml;
using TalreRo.SpecialEntity.Entity;
using TalreRo.BaseControls.Items.InvestmentMarket;
using TalreRo.SpecialEntity.Client;
using TalreRo.BaseControls.Forms.Conditions;
using TalreRo.SpecialEntity.ChartEntity;

namespace TalreRo.SpecialEntity.Delegate
{
    /// <summary>
    /// Takes the filter object plus a flag and hands back an object, unlike the void refresh
    /// callbacks below.
    /// </summary>
    public delegate object StartFilterReceive(object obj, bool flag);
    public delegate object StartNativeReceive(object obj);
    public delegate void RefreshChartDraw();

    /// <summary>
    /// Inside this namespace the name BindingSource means this delegate and not the Windows Forms
    /// component, because types declared in the namespace take precedence over types imported by
    /// using directives.
    /// </summary>
    public delegate void BindingSource(EMChartControlUnit control, DataTable dataTable);


    public delegate void ReFreshChart();
    public delegate void RefreshLayout(SpecialLayoutDetails layoutDetails);
    public delegate void RefreshDrawChart(DataTable dt);
    public delegate void RefreshGrid(DataTable dt);
    /// <summary>
    /// Delivers a table together with LanraVel paging information, so the grid and its paging state
    /// are refreshed in one call.
    /// </summary>
    public delegate void RefreshGridData(DataTable dt, LanraVel.PagingData data);
    public delegate void RefreshForReceiveFilter(List<string> tabkeys);
    public delegate void RefreshChart(DataTable dt);
    /// <summary>
    /// 刷新基金专题页面
    /// </summary>
    public delegate void RefreshgridFromFundRemoteData();
    /// <summary>
    /// 刷新基于gridcolumn的表格显示方法
    /// </summary>
    public delegate void ReFreshBandGridDesignFromGridColumns(GridColumn[] columns);
    /// <summary>
    /// Passes the column design together with the filter modes that apply to it.
    /// </summary>
    public delegate void ReFreshBandGridDesign(GridColumn[] value, List<FilterMode> filters);
    /// <summary>
    /// 清空表格数据
    /// </summary>
    public delegate void ClearGridData();
    /// <summary>
    /// 分页控件接收刷新分页控件。
    /// </summary>
    public delegate void RefreshPagingData(LanraVel.PagingData data);

    public delegate void RefreshCombox(GridColumn[] cols);
    public delegate void RefreshCheckedItems(DevExpress.XtraEditors.Controls.ItemCheckEventArgs e, object o);

    public delegate void ShowNewFormF5orF9(LanraVel.Security SecurityInfo,int type);


    /// <summary>
    /// 由上一级传递过度设计。
    /// </summary>
    public delegate void RefresdGridColumn(GridColumn[] values, GridColumn[] columns, List<FilterMode> filterModes);
    /// <summary>
    /// 由上一级传递过所有带列名的设置值。
    /// </summary>
    public delegate void RefresdGridColumnCaptions(GridColumn[] columns, List<FilterMode> filterModes);
    public delegate void RefresdFilterData();

    public delegate void SetLineTranspose();

    /// <summary>
    /// 刷新面板上的当前显示数据。
    /// </summary>
    public delegate void RefreshForm();
    /// <summary>
    /// 刷新面板上的菜单树。
    /// </summary>
    public delegate void RefreshMenu();
    /// <summary>
    /// Takes the same controls list and XML node list as RefreshControlPageDelegate, so a method
    /// fitting one also fits the other.
    /// </summary>
    public delegate void RefreshForm1(List<Control> listCtrls,XmlNodeList xmlNodeList);
    public delegate void RefreshTabPageVisible(bool value);
    public delegate void RefreshControlPageDelegate(List<Control> listCtrls,XmlNodeList xmlNodeList);

    public delegate void InitTabTabGrid();

    /// <summary>
    /// Has the same shape as EventHandler, so any method taking (object, EventArgs) can be bound to
    /// it.
    /// </summary>
    public delegate void RefreshBindingTrees(object type, EventArgs e);

}
