/*
 * Queries a server report of historical bond quotes or historical bond trades for a date range and
 * shows the rows in a banded grid, with popup filters for coupon type, bond type and quoting
 * party, a bond code box, indicator-group checkboxes and Excel export. The constructor stores the
 * mode and adjusts the filter strip. The Load handler then builds the grid from a header string,
 * hides column groups, sets the sort order and runs the first query. QueryData formats a report
 * command with the two dates and sends it asynchronously; BindData moves the reply onto the UI
 * thread, where Update strips a trailer row, rebuilds the popups, binds the grid and reapplies
 * every filter. Nearly every method switches on the mode passed to the constructor, and anything
 * that touches grid columns depends on the grid created during Load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CyriTo;
using LanraVel;
using EmGraph;
using DraviNix;
using PriroVel;
using PriroVel.Data;
using ZenraBex;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Base;
using TorroVan.BlockDetails;

namespace RenmeDor
{
    /// <summary>
    /// 历史查询
    /// </summary>
    public class LishiChaXun : DevExpress.XtraEditors.XtraUserControl,ISecurityCallBack
    {
        #region 控件

        /// <summary>
        /// Container handed to the BarManager constructor in InitializeComponent; Dispose releases
        /// it only when disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Filter strip docked under the toolbar; SetControlsEnable enables or disables every child
        /// control it holds.
        /// </summary>
        private DevExpress.XtraEditors.PanelControl panelControl1;
        /// <summary>
        /// The end date is sent as the second command argument; its change handler keeps it before
        /// today.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEditEnd;
        /// <summary>
        /// The start date is sent as the first command argument ({0}) in QueryData.
        /// </summary>
        private DevExpress.XtraEditors.DateEdit dateEditStart;
        /// <summary>
        /// Its text drives the bond code filter that FilterData stores on grid column 0.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit buttonBondCode;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        /// <summary>
        /// Quoting party popup, used only for quotes; its ValueString becomes the Column7 filter.
        /// </summary>
        private PopupControl pcBaoJiaFang;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.LabelControl lblbaojiafangshi;
        /// <summary>
        /// Bond type popup; it filters Column5 for quotes and Column6 for trades.
        /// </summary>
        private PopupControl pcZhaiQuanLeiXing;
        private DevExpress.XtraEditors.LabelControl lblZhaiquanleixing;
        private DevExpress.XtraEditors.LabelControl lblXibieLeixing;
        /// <summary>
        /// Spread checkbox; when checked, Column14 and Column15 and the 价差 band are shown.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ckJiaCha;
        /// <summary>
        /// Risk indicator checkbox; it shows or hides the four duration and convexity columns
        /// without touching any band.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ckFengXianZhiBiao;
        /// <summary>
        /// Basic indicator checkbox; it shows or hides Column4 and the 基础指标 band. None of the three
        /// boxes sets Checked, so they start unchecked, which matches the groups Load hides.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ckJichuzhibiao;
        /// <summary>
        /// Coupon type popup; it filters Column6 for quotes and Column7 for trades.
        /// </summary>
        private PopupControl pcXiPiaoLeiBie;
        /// <summary>
        /// GridControl and GridView are set to null in InitializeComponent and are only filled in
        /// by CreateGridControl during Load, so any method that reads grid columns must run after
        /// Load.
        /// </summary>
        private UCGridTableView ucGridTableView1;
        /// <summary>
        /// Owns the single toolbar and its two buttons and docks them at the top of this control.
        /// </summary>
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        /// <summary>
        /// Fetch button; it disables the filter strip and both buttons until Update re-enables
        /// them.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btn_GetData;
        /// <summary>
        /// Export button; it sends the grid to Excel with an HTML header built from the visible
        /// bands and columns.
        /// </summary>
        private DevExpress.XtraBars.BarButtonItem btn_Export;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;

        #endregion

        #region 自定义控件或变量

        /// <summary>
        /// 历史报价的表头和列宽 
        /// </summary>
        private string lishibaojiaHeader = "^Column0|日期,Column1|债券代码,Column2|债券名称,Column3|剩余年限,@@empty^Column4|票面/参考利率(%),Column5|债券类型,Column6|息票类别,基础指标^Column7|报价方,Column8|时间,Column9|数量(手),Column10|买入价,Column11|收益率(%),Column12|修正久期,Column13|凸性,买入^Column14|净价价差,Column15|收益率价差(bp),价差^Column16|凸性,Column17|修正久期,Column18|收益率(%),Column19|卖出价,Column20|数量(手),Column21|时间,Column22|报价方,卖出";
     
        /// <summary>
        /// 历史成交的表头和列宽 
        /// </summary>
        private string lishichengjiaoHeader = "^Column0|日期,Column1|成交时间,Column2|债券代码,Column3|债券名称,Column4|剩余年限,@@empty^Column5|票面/参考利率(%),Column6|债券类型,Column7|息票类别,Column8|成交净价,Column9|成交全价,Column10|收益率(%),Column11|成交量(手),Column12|成交金额(百万),Column13|成交面额(万元),Column14|修正久期,Column15|凸性,empty";

        /// <summary>
        /// 基础指标
        /// </summary>
        string jichuzhibiaoBand = "基础指标";

        /// <summary>
        /// 价差
        /// </summary>
        string jiachaBand = "价差";

        #endregion

        #region 字段

        /// <summary>
        /// Set once by the constructor and never changed. It selects the header string, report
        /// command, layout, popup parsing, filter columns and export name. Any value other than the
        /// two handled ones falls through every switch, which leaves the header empty and the
        /// command unset.
        /// </summary>
        FixedIncomeType _fixedIncomeType;
        /// <summary>
        /// Holds the command template that GetCMD writes and then the formatted command that
        /// QueryData builds from it, so its content depends on which method ran last.
        /// </summary>
        private string _cmd = string.Empty;

       
        /// <summary>
        /// 基础指标列
        /// </summary>
        List<string> jichuzhibiaoColumns = new List<string>();

        /// <summary>
        /// 价差列
        /// </summary>
        List<string> jiachaColumns = new List<string>();

        /// <summary>
        /// 风险指标列
        /// </summary>
        List<string> fengxianzhibiaoColumns = new List<string>();
       
        #endregion

        #region 属性

        /// <summary>
        /// 应用服务
        /// </summary>
        private IApp App
        {
            get
            {
                // Each read resolves the service again through ServiceHelper; nothing is stored in
                // a field.
                return ServiceHelper.GetService<IApp>();
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public LishiChaXun(FixedIncomeType fixedIncomeType)
        {
            // The designer controls must exist before anything else runs, because SetControlOnUI
            // hides and moves several of them.
            InitializeComponent();
          
            // The mode has to be stored before SetControlOnUI, which switches on it. The grid
            // itself is not built until Load.
            _fixedIncomeType = fixedIncomeType;
            // Fill docking makes the control take up whatever container it is placed in.
            this.Dock = DockStyle.Fill;
        
            // Only trade mode changes the layout here; quote mode keeps the positions set by the
            // designer.
            SetControlOnUI();
        }

        #endregion

        #region 方法

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // Any exception here is logged and swallowed, so base.Dispose may not run if an
            // earlier call throws.
            try
            {
                // The three column-group lists are released first. They hold only field-name
                // strings, so dropping the references is all there is to do for them.
                if (jichuzhibiaoColumns != null)
                {
                    jichuzhibiaoColumns = null;
                }
                if (jiachaColumns != null)
                {
                    jiachaColumns = null;
                }
                if (fengxianzhibiaoColumns != null)
                {
                    fengxianzhibiaoColumns = null;
                }
                // The panel is disposed before the child controls it holds; each child is then
                // disposed through its own field, which stays set.
                if (panelControl1 != null)
                {
                    panelControl1.Dispose();
                }
                if (dateEditEnd != null)
                {
                    dateEditEnd.Dispose();
                }
                if (dateEditStart != null)
                {
                    dateEditStart.Dispose();
                }
                if (buttonBondCode != null)
                {
                    buttonBondCode.Dispose();
                }
                if (labelControl8 != null)
                {
                    labelControl8.Dispose();
                }
                if (labelControl5 != null)
                {
                    labelControl5.Dispose();
                }
                if (labelControl9 != null)
                {
                    labelControl9.Dispose();
                }
                if (pcBaoJiaFang != null)
                {
                    pcBaoJiaFang.Dispose();
                }
                if (labelControl6 != null)
                {
                    labelControl6.Dispose();
                }
                if (lblbaojiafangshi != null)
                {
                    lblbaojiafangshi.Dispose();
                }
                if (pcZhaiQuanLeiXing != null)
                {
                    pcZhaiQuanLeiXing.Dispose();
                }
                if (lblZhaiquanleixing != null)
                {
                    lblZhaiquanleixing.Dispose();
                }
                if (lblXibieLeixing != null)
                {
                    lblXibieLeixing.Dispose();
                }
                if (ckJiaCha != null)
                {
                    ckJiaCha.Dispose();
                }
                if (ckFengXianZhiBiao != null)
                {
                    ckFengXianZhiBiao.Dispose();
                }
                if (ckJichuzhibiao != null)
                {
                    ckJichuzhibiao.Dispose();
                }
                if (pcXiPiaoLeiBie != null)
                {
                    pcXiPiaoLeiBie.Dispose();
                }
                if (ucGridTableView1 != null)
                {
                    ucGridTableView1.Dispose();
                }
                // barManager1 was created with the components container, so it is also reached
                // when components is disposed below with disposing true.
                if (barManager1 != null)
                {
                    barManager1.Dispose();
                }
                if (bar1 != null)
                {
                    bar1.Dispose();
                }
                if (btn_GetData != null)
                {
                    btn_GetData.Dispose();
                }
                if (btn_Export != null)
                {
                    btn_Export.Dispose();
                }
       
                // Named controls are disposed above whether or not disposing is true; only the
                // container waits for disposing.
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                // The base class runs last, after every control and the container have been
                // handled.
                base.Dispose(disposing);
               
            }
            catch (Exception ex)
            {
                // The message is written under the 债券 category with the stack trace and is not
                // rethrown.
                LogWriter.Write("债券", "初始化错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.ckJiaCha = new DevExpress.XtraEditors.CheckEdit();
            this.ckFengXianZhiBiao = new DevExpress.XtraEditors.CheckEdit();
            this.ckJichuzhibiao = new DevExpress.XtraEditors.CheckEdit();
            this.lblXibieLeixing = new DevExpress.XtraEditors.LabelControl();
            this.dateEditEnd = new DevExpress.XtraEditors.DateEdit();
            this.dateEditStart = new DevExpress.XtraEditors.DateEdit();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.pcBaoJiaFang = new PopupControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.lblbaojiafangshi = new DevExpress.XtraEditors.LabelControl();
            this.pcXiPiaoLeiBie = new PopupControl();
            this.pcZhaiQuanLeiXing = new PopupControl();
            this.lblZhaiquanleixing = new DevExpress.XtraEditors.LabelControl();
            this.ucGridTableView1 = new UCGridTableView();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btn_GetData = new DevExpress.XtraBars.BarButtonItem();
            this.btn_Export = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaCha.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFengXianZhiBiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJichuzhibiao.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.ckJiaCha);
            this.panelControl1.Controls.Add(this.ckFengXianZhiBiao);
            this.panelControl1.Controls.Add(this.ckJichuzhibiao);
            this.panelControl1.Controls.Add(this.lblXibieLeixing);
            this.panelControl1.Controls.Add(this.dateEditEnd);
            this.panelControl1.Controls.Add(this.dateEditStart);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.labelControl8);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.labelControl9);
            this.panelControl1.Controls.Add(this.pcBaoJiaFang);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.lblbaojiafangshi);
            this.panelControl1.Controls.Add(this.pcXiPiaoLeiBie);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.lblZhaiquanleixing);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 31);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1072, 25);
            this.panelControl1.TabIndex = 5;
            // 
            // ckJiaCha
            // 
            this.ckJiaCha.Location = new System.Drawing.Point(936, 4);
            this.ckJiaCha.Name = "ckJiaCha";
            this.ckJiaCha.Properties.Caption = "价差";
            this.ckJiaCha.Size = new System.Drawing.Size(50, 19);
            this.ckJiaCha.TabIndex = 25;
            this.ckJiaCha.CheckedChanged += new System.EventHandler(this.ckJiaCha_CheckedChanged);
            // 
            // ckFengXianZhiBiao
            // 
            this.ckFengXianZhiBiao.Location = new System.Drawing.Point(984, 4);
            this.ckFengXianZhiBiao.Name = "ckFengXianZhiBiao";
            this.ckFengXianZhiBiao.Properties.Caption = "风险指标";
            this.ckFengXianZhiBiao.Size = new System.Drawing.Size(72, 19);
            this.ckFengXianZhiBiao.TabIndex = 24;
            this.ckFengXianZhiBiao.CheckedChanged += new System.EventHandler(this.ckFengXianZhiBiao_CheckedChanged);
            // 
            // ckJichuzhibiao
            // 
            this.ckJichuzhibiao.Location = new System.Drawing.Point(868, 4);
            this.ckJichuzhibiao.Name = "ckJichuzhibiao";
            this.ckJichuzhibiao.Properties.Caption = "基础指标";
            this.ckJichuzhibiao.Size = new System.Drawing.Size(73, 19);
            this.ckJichuzhibiao.TabIndex = 22;
            this.ckJichuzhibiao.CheckedChanged += new System.EventHandler(this.ckJichuzhibiao_CheckedChanged);
            // 
            // lblXibieLeixing
            // 
            this.lblXibieLeixing.Location = new System.Drawing.Point(725, 5);
            this.lblXibieLeixing.Name = "lblXibieLeixing";
            this.lblXibieLeixing.Size = new System.Drawing.Size(48, 13);
            this.lblXibieLeixing.TabIndex = 13;
            this.lblXibieLeixing.Text = "息票类别";
            // 
            // dateEditEnd
            // 
            this.dateEditEnd.EditValue = null;
            this.dateEditEnd.Location = new System.Drawing.Point(199, 3);
            this.dateEditEnd.Name = "dateEditEnd";
            this.dateEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditEnd.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEditEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditEnd.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEditEnd.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditEnd.Size = new System.Drawing.Size(86, 20);
            this.dateEditEnd.TabIndex = 10;
            // 
            // dateEditStart
            // 
            this.dateEditStart.EditValue = null;
            this.dateEditStart.Location = new System.Drawing.Point(57, 3);
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditStart.Properties.EditFormat.FormatString = "yyyy-MM-dd";
            this.dateEditStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditStart.Properties.Mask.EditMask = "yyyy-MM-dd";
            this.dateEditStart.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.dateEditStart.Size = new System.Drawing.Size(86, 20);
            this.dateEditStart.TabIndex = 10;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(343, 3);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_Properties_ButtonClick);
            this.buttonBondCode.Size = new System.Drawing.Size(86, 20);
            this.buttonBondCode.TabIndex = 9;
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(5, 5);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 13);
            this.labelControl8.TabIndex = 4;
            this.labelControl8.Text = "起始日期";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(5, 6);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 13);
            this.labelControl5.TabIndex = 4;
            this.labelControl5.Text = "债券评级";
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(149, 5);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(48, 13);
            this.labelControl9.TabIndex = 2;
            this.labelControl9.Text = "截至日期";
            // 
            // pcBaoJiaFang
            // 
            this.pcBaoJiaFang.DefaultText = null;
            this.pcBaoJiaFang.Location = new System.Drawing.Point(487, 3);
            this.pcBaoJiaFang.Name = "pcBaoJiaFang";
            this.pcBaoJiaFang.Size = new System.Drawing.Size(86, 19);
            this.pcBaoJiaFang.TabIndex = 3;
            this.pcBaoJiaFang.ValueString = "全部";
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(293, 5);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 13);
            this.labelControl6.TabIndex = 2;
            this.labelControl6.Text = "债券代码";
            // 
            // lblbaojiafangshi
            // 
            this.lblbaojiafangshi.Location = new System.Drawing.Point(437, 5);
            this.lblbaojiafangshi.Name = "lblbaojiafangshi";
            this.lblbaojiafangshi.Size = new System.Drawing.Size(36, 13);
            this.lblbaojiafangshi.TabIndex = 2;
            this.lblbaojiafangshi.Text = "报价方";
            // 
            // pcXiPiaoLeiBie
            // 
            this.pcXiPiaoLeiBie.DefaultText = null;
            this.pcXiPiaoLeiBie.Location = new System.Drawing.Point(775, 3);
            this.pcXiPiaoLeiBie.Name = "pcXiPiaoLeiBie";
            this.pcXiPiaoLeiBie.Size = new System.Drawing.Size(86, 19);
            this.pcXiPiaoLeiBie.TabIndex = 1;
            this.pcXiPiaoLeiBie.ValueString = "全部";
            // 
            // pcZhaiQuanLeiXing
            // 
            this.pcZhaiQuanLeiXing.DefaultText = null;
            this.pcZhaiQuanLeiXing.Location = new System.Drawing.Point(631, 3);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new System.Drawing.Size(86, 19);
            this.pcZhaiQuanLeiXing.TabIndex = 1;
            this.pcZhaiQuanLeiXing.ValueString = "全部";
            // 
            // lblZhaiquanleixing
            // 
            this.lblZhaiquanleixing.Location = new System.Drawing.Point(581, 5);
            this.lblZhaiquanleixing.Name = "lblZhaiquanleixing";
            this.lblZhaiquanleixing.Size = new System.Drawing.Size(48, 13);
            this.lblZhaiquanleixing.TabIndex = 0;
            this.lblZhaiquanleixing.Text = "债券类型";
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView1.GridControl = null;
            this.ucGridTableView1.GridView = null;
            this.ucGridTableView1.Location = new System.Drawing.Point(0, 56);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new System.Drawing.Size(1072, 541);
            this.ucGridTableView1.TabIndex = 6;
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowItemAnimatedHighlighting = false;
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.AllowShowToolbarsPopup = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btn_GetData,
            this.btn_Export});
            this.barManager1.MaxItemId = 2;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btn_GetData),
            new DevExpress.XtraBars.LinkPersistInfo(this.btn_Export)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.RotateWhenVertical = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // btn_GetData
            // 
            this.btn_GetData.Caption = "提取数据";
            this.btn_GetData.Id = 0;
            this.btn_GetData.Name = "btn_GetData";
            this.btn_GetData.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btn_GetData.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_GetData_ItemClick);
            // 
            // btn_Export
            // 
            this.btn_Export.Caption = "导出到Excel";
            this.btn_Export.Id = 1;
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btn_Export.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btn_Export_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1072, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 597);
            this.barDockControlBottom.Size = new System.Drawing.Size(1072, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 566);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1072, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 566);
            // 
            // LishiChaXun
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucGridTableView1);
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "LishiChaXun";
            this.Size = new System.Drawing.Size(1072, 597);
            this.Load += new System.EventHandler(this.LishiBaoJia_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaCha.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckFengXianZhiBiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJichuzhibiao.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        private void SetControlOnUI()
        {
            // Quote mode needs every filter, so only trade mode changes the strip.
            switch (_fixedIncomeType)
            {
                // The designer layout already suits quotes: all three popups and all three
                // checkboxes stay visible.
                case FixedIncomeType.LishiBaoJiaChaXun:
           
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    // Trade queries have no indicator groups and no quoting party, so those
                    // controls are hidden. The type and coupon filters are shifted 150 px left to
                    // close the gap.
                    this.ckFengXianZhiBiao.Visible = false;
                    this.ckJiaCha.Visible = false;
                    this.ckJichuzhibiao.Visible = false;
                    this.lblbaojiafangshi.Visible = false;
                    this.pcBaoJiaFang.Visible = false;
                    // Each moved control keeps its Y position and loses 150 px of X. For example,
                    // lblZhaiquanleixing goes from 581 to 431 and pcZhaiQuanLeiXing from 631 to
                    // 481, near where lblbaojiafangshi (437) and pcBaoJiaFang (487) sat before
                    // they were hidden.
                    this.lblXibieLeixing.Location = new Point(this.lblXibieLeixing.Location.X - 150, this.lblXibieLeixing.Location.Y);
                    this.lblZhaiquanleixing.Location = new Point(this.lblZhaiquanleixing.Location.X - 150, this.lblZhaiquanleixing.Location.Y);
                    this.pcZhaiQuanLeiXing.Location = new Point(this.pcZhaiQuanLeiXing.Location.X - 150, this.pcZhaiQuanLeiXing.Location.Y);
                    this.pcXiPiaoLeiBie.Location = new Point(this.pcXiPiaoLeiBie.Location.X - 150, this.pcXiPiaoLeiBie.Location.Y);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 获取命令
        /// </summary>
        private void GetCMD()
        {
            // Only the report name differs between the modes. Any other mode leaves _cmd as it
            // was, which after an earlier query is the already formatted command.
            switch (_fixedIncomeType)
            {
                case FixedIncomeType.LishiBaoJiaChaXun:
                    // {0} and {1} are the start and end dates, filled in by QueryData.
                    _cmd = "rpt name=ShFixBidHistory startDate={0} endDate={1}";
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    // Trade history uses its own report; the date placeholders are the same as for
                    // quotes.
                    _cmd = "rpt name=ShFixDealHistory startDate={0} endDate={1}";
                    break;
                default:
                    break;
            }
            
       
        }

        /// <summary>
        /// 添加图标
        /// </summary>
        private void AddIcon()
        {
            // Both glyphs come from one image strip; the fetch icon is the 16x16 cell at x=16, the
            // export icon the one at x=0.
            btn_GetData.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(16, 0), new Size(16, 16));
            // Both glyphs are fetched through the UI service of the shared ClientCallBack
            // instance, so that instance must be available before Load runs.
            btn_Export.Glyph = ClientCallBack.GetInstance().UIService.GetImage("icon2.png", new Point(0, 0), new Size(16, 16));
        }

        /// <summary>
        /// 默认控件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LishiBaoJia_Load(object sender, EventArgs e)
        {
            // Field names must match the ColumnN keys in the header strings. Column12/13 are the
            // bid duration and convexity, Column16/17 the ask ones.
            this.jichuzhibiaoColumns.AddRange(new string[] { "Column4" });
            // The spread group matches Column14 (净价价差) and Column15 (收益率价差(bp)) in the quote
            // header.
            this.jiachaColumns.AddRange(new string[] { "Column14", "Column15" });
            // The risk group covers the bid duration and convexity (Column12, Column13) and the
            // ask ones (Column16, Column17), which sit in two different bands.
            this.fengxianzhibiaoColumns.AddRange(new string[] { "Column13", "Column12", "Column16", "Column17" });
            // Glyphs are set at load time, not in the designer, because they come from the shared
            // image service.
            AddIcon();
            // The strip gets a fixed light grey background of RGB 235, 236, 239.
            this.panelControl1.Appearance.BackColor = Color.FromArgb(235, 236, 239);
            // The defaults give a seven-day window: eight days ago through yesterday. The change
            // handlers are attached after this, so the initial values are not checked by them.
            this.dateEditStart.DateTime = DateTime.Now.AddDays(-8);
            this.dateEditEnd.DateTime = DateTime.Now.AddDays(-1);
            // From here on, every date change is checked: the start may not pass the end, and the
            // end may not reach today.
            this.dateEditStart.DateTimeChanged += new EventHandler(dateEditStart_DateTimeChanged);
            this.dateEditEnd.DateTimeChanged += new EventHandler(dateEditEnd_DateTimeChanged);
            // All three popups share one close handler, so closing any of them reapplies every
            // popup filter for the current mode.
            this.pcBaoJiaFang.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataBySelectedData);
            this.pcXiPiaoLeiBie.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataBySelectedData);
            this.pcZhaiQuanLeiXing.PopupClosed += new PopupControl.PopupCloseddelegate(FilterDataBySelectedData);

           
            // A long list of captions and caption fragments, passed to the grid unchanged as
            // NeedSetHAlignmentString; this control does not split or read it.
            string needSetHAlign = "交易面额(万元), 资金成本,结算金额,持有期收益率,复利年收益率,不计资金成本持有期收益率,\r\n" + 
                "单利年收益率,扣除资金成本资本利得(税后),利息收入(税后),再投资收益(税后),收益合计,扣除成本后收益\r\n" +
                "回购券面额(万元),资金占用天数(天),最新回购利率(%),回购利率(%),折算比例,结算金额(元),应计利息,\r\n" +
                "正回购方首次成交金额(元),\r\n" +
                "到期还款金额(元),回购利息(元),总损益(元)\r\n" +
                "最新收益率 ,最新净价 成交收益率,\r\n" +
                "收益率差(%),价差 面额(万元),\r\n" +
                "卖出收盘收益率,行政到期年限,开盘利率,最高利率,最低利率,最新利率,累计成交量(万元),加权平均利率,前收盘利率,\r\n" +
                "前加权平均利率,回购期限(天),拆借期限(天)，最新拆借利率,到期结算日,拆借利率(%),期初金额(万元),期末金额(万元)\r\n" +
                "买入信息,全价差额\r\n" +
                "净价差额,收益率差(BP),买卖价差\r\n" +
                "券面总额(万元),收益率,卖出信息\r\n" +
                "净价,全价,收益率(%),最近成交\r\n" +
                "票面/参考利率(%) 收盘净价,收盘收益率,成交量(万元),净价涨跌幅(%),收益率涨跌幅(%),加权平均净价,\r\n" +
                "加权平均收益率,麦考利久期\r\n" +
                "开盘净价,最高净价,最低净价,开盘收益率,最高收益率,最低收益率,剩余年限，\r\n" +
                "票面利率/参考利率(%),净价价差 收益率价差(bp)，\r\n" +
                "成交净价,成交全价,数量(手),买入价,卖出价,成交量(手),成交金额(百万),成交面额(万元),修正久期,凸性，\r\n" +
                "中债估价基点价值,中债估价凸性,中债估价修正久期,中债估价收益率(%),中债估价全价,中债估价净价,前加权平均净价，前加权平均收益率,\r\n" +
                "发行总额(万元),已转股面额(万元),已回售面额(万元),已赎回面额(万元),债券余额(万元),利差,平均卖出报价,平均买入报价,买卖报价差,\r\n" +
                "期间利息收入(元),首次交易净价(元),首次应计利息(元),首次交易全价(元),首次交易收益率(%),col10|到期交易净价(元),col11|到期应计利息(元),\r\n" + 
                "col12|到期交易全价(元),col13|到期交易收益率(%),卖出净价(元),col18|卖出全价(元),col19|卖出手续费(元)col21|买入净价(元),\r\n" + 
                "col22|买入全价(元),col23|买入手续费(元)|发行总额(万元),Column3|已转股面额(万元),Column4|已回售面额(万元),Column5|已赎回面额(万元),\r\n" +
                "|转股溢价率(%),Column3|纯债溢价率(%),Column4|平价底价溢价率(%)|债券余额(万元)`,转股价，触发价，第1年，第2年第3年第4年第5年第6年";


            // These grid options are assigned before CreateGridControl builds the grid from them.
            this.ucGridTableView1.NeedSetHAlignmentString = needSetHAlign;
            this.ucGridTableView1.GridAllowSort = true;
            this.ucGridTableView1.GridColumnAutoWidth = false;
            // With automatic width turned off, each column starts at a fixed width of 120.
            this.ucGridTableView1.GridColumnWidth = 120;
            this.ucGridTableView1.GridShowIndicator = true;
            // The row indicator column on the left is shown at a width of 60.
            this.ucGridTableView1.GridShowIndicatorWidth = 60;
            // The grid is built from the header string. Each '^' starts a band; the text after the
            // last comma in a band is its caption. "@@empty" and "empty" mark bands with no
            // caption. Entries take the form field|caption.
            this.ucGridTableView1.CreateGridControl(GridShowStyle.BandGridView, GetHeader(), null);
            // The view only exists after CreateGridControl, so this and the draw handler must come
            // after it.
            this.ucGridTableView1.GridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            // The draw handler only changes the display text; sorting and filtering still see the
            // raw cell values.
            this.ucGridTableView1.GridView.CustomDrawCell += new RowCellCustomDrawEventHandler(GridView_CustomDrawCell);
            
  
            // SetBands casts the view that now exists and turns off band headers for trades only.
            SetBands();

            //隐藏列
            HiddenColumns();
            //隐藏列 for历史查询
            if (_fixedIncomeType == FixedIncomeType.LishiBaoJiaChaXun)
            {
                // The three indicator groups start hidden in quote mode, matching their unchecked
                // boxes. Trade headers have no such fields, and their checkboxes are hidden.
                HiddenColumnsForLiShiChaXun();
            }

            switch (_fixedIncomeType)
            {
                case FixedIncomeType.LishiBaoJiaChaXun:
                    // Sort newest first: by date, then by quote time (Column8) or trade time
                    // (Column1).
                    this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns["Column0"], DevExpress.Data.ColumnSortOrder.Descending);
                    // Column8 is the quote time (时间), so within one date the latest quote comes
                    // first.
                    this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns["Column8"], DevExpress.Data.ColumnSortOrder.Descending);
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns["Column0"], DevExpress.Data.ColumnSortOrder.Descending);
                    // Column1 is the trade time (成交时间) in the trade header, used as the second
                    // sort key after the date.
                    this.ucGridTableView1.GridView.SortInfo.Add(this.ucGridTableView1.GridView.Columns["Column1"], DevExpress.Data.ColumnSortOrder.Descending);
                    break;
                default:
                    break;
            }
            // The first query runs on load with the default dates, without disabling the controls.
            QueryData();
        }

        /// <summary>
        /// 起始日期变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dateEditStart_DateTimeChanged(object sender, EventArgs e)
        {
            // A start after the end is reset to yesterday, not to the end date. This assumes the
            // end date is yesterday; with an earlier end date, the start is still after it.
            if (this.dateEditStart.DateTime > this.dateEditEnd.DateTime)
            {
                this.dateEditStart.DateTime = System.DateTime.Now.AddDays(-1);
                return;
            }
        }

        /// <summary>
        /// 截至日期变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void dateEditEnd_DateTimeChanged(object sender, EventArgs e)
        {
            // An end date of today or later is moved back to yesterday. The date part is compared
            // field by field because an earlier time today would not pass the first test.
            if (this.dateEditEnd.DateTime > System.DateTime.Now || (this.dateEditEnd.DateTime.Year == System.DateTime.Now.Year && this.dateEditEnd.DateTime.Month == System.DateTime.Now.Month && this.dateEditEnd.DateTime.Day == System.DateTime.Now.Day))
            {
                // Setting DateTime raises this handler again. Yesterday fails both tests, so the
                // second pass leaves the value alone.
                this.dateEditEnd.DateTime = System.DateTime.Now.AddDays(-1);
            }
        }

        /// <summary>
        /// GridView 自定义绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void GridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {

            // Null or empty cells are shown as "--".
            if (e.CellValue == null || e.CellValue.ToString() == string.Empty)
            {
                // Only the display text changes. The cell keeps its value, so a null still sorts
                // and filters as null.
                e.DisplayText = "--";
                return;
            }
            else
            {
                //手数
                if (e.Column.Caption.Contains("(手)") || e.Column.Caption == "成交笔数")
                {
                    // A cell holding int.MaxValue is shown as "--". Lot columns otherwise keep
                    // their default text and skip the numeric and date formatting below.
                    if (e.CellValue.ToString() == int.MaxValue.ToString())
                    {
                        // The sentinel comparison is by text, so a lot cell must format exactly
                        // like int.MaxValue, 2147483647, to be blanked.
                        e.DisplayText = "--";
                    }
                    // Returning here keeps lot and trade-count cells as plain integers without
                    // four decimals.
                    return;
                }
                else
                {
                    double result;
                    // N4 adds group separators and four decimals in the current culture, so 3.5
                    // becomes 3.5000 and 12345.6 becomes 12,345.6000.
                    if (e.Column.Caption != "债券代码" && double.TryParse(e.CellValue.ToString(), out result))
                    {
                        // Any value other than a bond code that parses as a number is shown with four decimals. This also
                        // applies to a date or time column whose text happens to parse as a
                        // number.
                        e.DisplayText = result.ToString("N4");
                    }

                    // float.MaxValue and double.MaxValue are compared as text and shown as "--".
                    // Other values still go on to the date and time checks.
                    if (e.CellValue.ToString() == float.MaxValue.ToString() || e.CellValue.ToString() == double.MaxValue.ToString())
                    {
                        // For a maximum value the return skips the date and time checks, so "--"
                        // is final.
                        e.DisplayText = "--";
                        return;
                    }
                }
                //日期
                if (e.Column.Caption.Contains("日期"))
                {
                    // Captions containing 日期 come here. The cell value is parsed again, so a date
                    // replaces any numeric text set above.
                    var dateResult = DateTime.MinValue;
                    if (DateTime.TryParse(e.CellValue.ToString(), out dateResult))
                    {
                        // A date in year 2079 is shown as "--".
                        if (dateResult.Year == 2079)
                        {
                            e.DisplayText = "--";
                            return;
                        }
                        else
                        {
                            // Dates show without a time part, for example yyyy-MM-dd.
                            e.DisplayText = dateResult.ToString("yyyy-MM-dd");
                        }
                    }
                    // The return also covers a date cell that does not parse, so a caption
                    // containing both 日期 and 时间 never reaches the time branch.
                    return;
                }
                else if (e.Column.Caption.Contains("时间"))
                {
                    var dateResult = DateTime.MinValue;
                    if (DateTime.TryParse(e.CellValue.ToString(), out dateResult))
                    {
                        // Time columns show only the time of day; for example, a value with
                        // 14:05:30.5 shows as 14:05:30.
                        e.DisplayText = dateResult.ToString("HH:mm:ss");
                    }
                }
            }



        }

        /// <summary>
        /// 设置控件不可用
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetControlsEnable(bool isEnable)
        {
            // Labels are included in the loop, so they also gray out while a request is running.
            for (int i = 0; i < this.panelControl1.Controls.Count; i++)
            {
                this.panelControl1.Controls[i].Enabled = isEnable;
            }
            // The toolbar buttons sit outside the panel and are switched separately, so a second
            // fetch or an export cannot start mid-request.
            this.btn_GetData.Enabled = isEnable;
            this.btn_Export.Enabled = isEnable;
        }

        /// <summary>
        /// 查询
        /// </summary>
        private void QueryData()
        {
            GetCMD();
            // GetCMD resets the template first, because the previous call replaced _cmd with the
            // filled-in command and there would be no {0}/{1} left. Dates are sent as yyyyMMdd,
            // for example 20240105.
            _cmd = string.Format(_cmd, dateEditStart.DateTime.ToString("yyyyMMdd"), this.dateEditEnd.DateTime.ToString("yyyyMMdd"));
               
            // BindData is the completion callback; the "Bond" argument is passed to Requestor
            // unchanged.
            Requestor.AsyncBindDataSource<DataTable>(_cmd, BindData, "Bond");


        }

        /// <summary>
        /// 历史报价绑定Popup
        /// </summary>
        /// <param name="info"></param>
        private void BindPopupsLishiBaoJia(string info) 
        {
            // Empty segments are dropped by the split, so a list that is empty on the server
            // shifts the later groups left. Fewer than three groups leaves every popup unchanged.
            string[] infos = info.ToString().Split(new char[]{';'}, StringSplitOptions.RemoveEmptyEntries);
            // Quote queries expect three groups in this order: quoting party, bond type, coupon
            // type.
            if (infos.Length < 3)
            {
                // Returning early keeps the previous popup lists, while Update still binds the new
                // rows.
                return;
            }
         
            //第一个
            DataTable dtBaoJiaFang = DataHelper.GetPopupData(null, null);
            // A group such as ",," yields no entries; that popup is then not given new data and
            // keeps its old list.
            string[] baojiafangs = infos[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (baojiafangs.Length > 0)
            {
                for (int i = 0; i < baojiafangs.Length; i++)
                {
                    // Each row gets PID "全部". The raw party name is used both as the ID and as the
                    // text shown (EMCODE).
                    DataRow row = dtBaoJiaFang.NewRow();
                    row["PID"] = "全部";
                    row["ID"] = baojiafangs[i];
                    row["EMCODE"] = baojiafangs[i];
                    dtBaoJiaFang.Rows.Add(row);
                }
                // The party popup is replaced only when at least one name was found.
                this.pcBaoJiaFang.SetData(dtBaoJiaFang, true);
            }


            //第二个
            DataTable dtZhaiQuanLeiXing = DataHelper.GetPopupData(null, null);
            // The bond type group holds numeric codes that are turned into names through
            // DataConst.BondTypeDict.
            string[] zhaiquanleixings = infos[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (zhaiquanleixings.Length > 0)
            {
                for (int i = 0; i < zhaiquanleixings.Length; i++)
                {
                    DataRow row = dtZhaiQuanLeiXing.NewRow();
                    row["PID"] = "全部";

                    string bondType = string.Empty;
                    int id = 0;
                    // A code that does not parse becomes 0 and is then looked up like any other
                    // id; codes with no entry in BondTypeDict, or an empty name there, get no row.
                    int.TryParse(zhaiquanleixings[i],out id);
                    // Example: "3" parses to 3, and if the dictionary maps 3 to a non-empty name,
                    // the row keeps "3" as its ID and shows that name.
                    if (DataConst.BondTypeDict.TryGetValue(id, out bondType) && !string.IsNullOrEmpty(bondType))
                    {
                        row["ID"] = zhaiquanleixings[i];
                        row["EMCODE"] = bondType;
                        dtZhaiQuanLeiXing.Rows.Add(row);
                    }
                }
                // SetData runs even if no code matched, so the bond type popup can be left with no
                // rows from the server.
                this.pcZhaiQuanLeiXing.SetData(dtZhaiQuanLeiXing, true);
            }
      
            //第三个
            DataTable dtXiPiao = DataHelper.GetPopupData(null, null);
            // Coupon kinds arrive as IDs that TransXipaio can map to display names.
            string[] xipiaos = infos[2].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (xipiaos.Length > 0)
            {
                for (int i = 0; i < xipiaos.Length; i++)
                {
                    DataRow row = dtXiPiao.NewRow();
                    row["PID"] = "全部";
                    row["ID"] = xipiaos[i];
                    row["EMCODE"] = xipiaos[i];
                    dtXiPiao.Rows.Add(row);
                }
                // The display names are written into the rows before the table reaches the popup.
                TransXipaio(ref dtXiPiao);
                this.pcXiPiaoLeiBie.SetData(dtXiPiao, true);
            }
        }
       
        /// <summary>
        /// 历史成交绑定Popup
        /// </summary>
        /// <param name="info"></param>
        private void BindPopupsLishiChengJiao(string info)
        {
            string[] infos = info.ToString().Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // Trade queries expect two groups in this order: bond type, coupon type.
            if (infos.Length < 2)
            {
                return;
            }

            //第一个
            DataTable dtZhaiQuanLeiXing = DataHelper.GetPopupData(null, null);
            // For trades, the bond type group comes first; there is no quoting party group.
            string[] zhaiquanleixings = infos[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (zhaiquanleixings.Length > 0)
            {
                for (int i = 0; i < zhaiquanleixings.Length; i++)
                {
                    DataRow row = dtZhaiQuanLeiXing.NewRow();
                    row["PID"] = "全部";

                    string bondType = string.Empty;
                    int id = 0;
                    int.TryParse(zhaiquanleixings[i], out id);
                    if (DataConst.BondTypeDict.TryGetValue(id, out bondType) && !string.IsNullOrEmpty(bondType))
                    {
                        row["ID"] = zhaiquanleixings[i];
                        row["EMCODE"] = bondType;
                        dtZhaiQuanLeiXing.Rows.Add(row);
                    }
                }
                // As with quotes, the popup is refreshed even when no code matched the dictionary.
                this.pcZhaiQuanLeiXing.SetData(dtZhaiQuanLeiXing, true);
            }


            //第二个
            DataTable dtXiPiao = DataHelper.GetPopupData(null, null);
            // The coupon group is second for trades, so it is read from infos[1].
            string[] xipiaos = infos[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (xipiaos.Length > 0)
            {
                for (int i = 0; i < xipiaos.Length; i++)
                {
                    DataRow row = dtXiPiao.NewRow();
                    row["PID"] = "全部";
                    row["ID"] = xipiaos[i];
                    row["EMCODE"] = xipiaos[i];
                    dtXiPiao.Rows.Add(row);
                }
                // The same name mapping as for quotes, including the Exercise kind.
                TransXipaio(ref dtXiPiao);
                this.pcXiPiaoLeiBie.SetData(dtXiPiao, true);
            }
        }

        /// <summary>
        /// The rows are changed in place and dt itself is never reassigned, so the ref makes no
        /// difference to the caller.
        /// </summary>
        private void TransXipaio(ref DataTable dt)
        {
            // Row 0 is skipped, and a table with one row or none is left as is. Each ID from row 1
            // on must parse as a CouponKind name or number, otherwise Enum.Parse throws. Unmatched
            // kinds keep their raw ID as the display text.
            if (dt != null && dt.Rows.Count > 1)
            {
                for (int j = 1; j < dt.Rows.Count; j++)
                {
                    CouponKind ck = (CouponKind)Enum.Parse(typeof(CouponKind), dt.Rows[j]["ID"].ToString());
                    // Any kind without a case here keeps the EMCODE it was given, which is the raw
                    // ID.
                    switch (ck)
                    {
                        case CouponKind.Fixed:
                            dt.Rows[j]["EMCODE"] = "固息债";
                            break;
                        case CouponKind.FixedExercise:
                            dt.Rows[j]["EMCODE"] = "固息含权债";
                            break;
                        case CouponKind.Float:
                            dt.Rows[j]["EMCODE"] = "浮息债";
                            break;
                        case CouponKind.FloatExercise:
                            dt.Rows[j]["EMCODE"] = "浮息含权债";
                            break;
                        case CouponKind.Exercise:
                            dt.Rows[j]["EMCODE"] = "含期权债";
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindData(DataTable dtSource)
        {
           
            // The request completes on a worker thread, so the result is marshalled onto the UI
            // thread before any control is touched.
            UpdateDataSource update = new UpdateDataSource(this.Update);
            // Invoke waits until Update has finished on the UI thread, so the worker callback
            // returns only after the grid is bound.
            this.Invoke(update, new object[] { dtSource });
        }
    
        /// <summary>
        /// 绑定下拉列表内容
        /// </summary>
        /// <param name="dtSource"></param>
        private void BindPopups(DataTable dtSource)
        {
            switch (_fixedIncomeType)
            {
                case FixedIncomeType.LishiBaoJiaChaXun:
                    DataTable XiPiaoLeiBie = DataHelper.GetPopupData(dtSource, "Column6");
                    TransferDataForXiPiaoLeiBie(XiPiaoLeiBie);
                    this.pcXiPiaoLeiBie.SetData(XiPiaoLeiBie);
                    DataTable ZhaiQuanLeiXing = DataHelper.GetPopupData(dtSource, "Column5");
                    this.pcZhaiQuanLeiXing.SetData(ZhaiQuanLeiXing);
                    DataTable BaoJiaFang = DataHelper.GetPopupData(dtSource, "Column7");
                    this.pcBaoJiaFang.SetData(BaoJiaFang);
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    DataTable dtXiPiaoLeiBie = DataHelper.GetPopupData(dtSource, "Column7");
                    TransferDataForXiPiaoLeiBie(dtXiPiaoLeiBie);
                    this.pcXiPiaoLeiBie.SetData(dtXiPiaoLeiBie);
                    DataTable dtZhaiQuanLeiXing = DataHelper.GetPopupData(dtSource, "Column6");
                    this.pcZhaiQuanLeiXing.SetData(dtZhaiQuanLeiXing);
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="dtSource"></param>
        private void Update(DataTable dtSource)
        {
            // Controls are re-enabled first, even when the result is null, because the fetch
            // button disables them before the request and nothing else turns them back on.
            SetControlsEnable(true);
            if (dtSource == null)
            {
                return;
            }
            else
            {
                // An empty result (no rows or no columns) leaves the previous grid contents,
                // popups and filters untouched; only the controls are re-enabled above.
                if (dtSource.Rows.Count > 0 && dtSource.Columns.Count > 0)
                {
                    // The server appends one trailer row after the data rows; its third cell holds
                    // the popup option lists as semicolon-separated groups of comma-separated
                    // values. It is read here and removed before binding, so the grid shows only
                    // real rows.
                    string key = dtSource.Rows[dtSource.Rows.Count - 1][2].ToString();
                    // A reply with only the trailer row still rebuilds the popups, then binds an
                    // empty table and clears the grid.
                    dtSource.Rows.RemoveAt(dtSource.Rows.Count - 1);
                    switch (_fixedIncomeType)
                    {
                        case FixedIncomeType.LishiBaoJiaChaXun:
                            // The popup parser is chosen by mode, because the trailer groups
                            // differ: three for quotes, two for trades.
                            BindPopupsLishiBaoJia(key);
                            break;
                        case FixedIncomeType.lishiChengJiaoChaXun:
                            BindPopupsLishiChengJiao(key);
                            break;
                        default:
                            break;
                    }


                    // Binding replaces the whole data source; the sort set in Load and the column
                    // filters stay on the view.
                    this.ucGridTableView1.GridControl.DataSource = dtSource;
                    // The refresh makes the grid show the new rows at once.
                    this.ucGridTableView1.GridControl.RefreshDataSource();


                    switch (_fixedIncomeType)
                    {
                        case FixedIncomeType.LishiBaoJiaChaXun:
                            // The current popup selections are applied again to the new data.
                            FilterDataForLiShiBaoJia();
                            break;
                        case FixedIncomeType.lishiChengJiaoChaXun:
                            FilterDataForLishiChengJiao();
                            break;
                        default:
                            break;
                    }

                    // The bond code typed or picked earlier is applied again, so a new query keeps
                    // the code filter.
                    FilterData(this.buttonBondCode.Text);
                }
            }

        }

        /// <summary>
        /// 数据转换:息票类型
        /// </summary>
        /// <param name="dt"></param>
        private void TransferDataForXiPiaoLeiBie(DataTable dt)
        {
            // Same rules as TransXipaio, but Exercise is not mapped here, so that kind keeps its
            // raw ID as the display text.
            if (dt != null && dt.Rows.Count > 1)
            {
                for (int j = 1; j < dt.Rows.Count; j++)
                {
                    CouponKind ck = (CouponKind)Enum.Parse(typeof(CouponKind), dt.Rows[j]["ID"].ToString());
                    switch (ck)
                    {
                        case CouponKind.Fixed:
                            dt.Rows[j]["EMCODE"] = "固息债";
                            break;
                        case CouponKind.FixedExercise:
                            dt.Rows[j]["EMCODE"] = "固息含权债";
                            break;
                        case CouponKind.Float:
                            dt.Rows[j]["EMCODE"] = "浮息债";
                            break;
                        case CouponKind.FloatExercise:
                            dt.Rows[j]["EMCODE"] = "浮息含权债";
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 根据选择的值过滤数据
        /// </summary>
        private void FilterDataBySelectedData()
        {
            // Called when any popup closes; the mode decides which columns the selections map to.
            switch (_fixedIncomeType)
            {
                case FixedIncomeType.LishiBaoJiaChaXun:
                    FilterDataForLiShiBaoJia();
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    FilterDataForLishiChengJiao();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 历史报价
        /// </summary>
        private void FilterDataForLiShiBaoJia()
        {

            // In the quote header, Column6 is the coupon type (息票类别), Column5 the bond type and
            // Column7 the quoting party.
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                // The popup ValueString is inserted into the filter expression as is, so it has to
                // be a list that is already valid inside "in (...)". "全部" clears the filter on the
                // column.
                this.ucGridTableView1.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column6] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            // Filters on separate columns apply together, so a row must match every popup that is
            // not set to "全部".
            if (pcZhaiQuanLeiXing.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()["Column5"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["Column5"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column5] in (" + pcZhaiQuanLeiXing.ValueString + ")");
            }
            // The quoting party filter exists only in quote mode; trades have no such column.
            if (pcBaoJiaFang.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()["Column7"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["Column7"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column7] in (" + pcBaoJiaFang.ValueString + ")");
            }
        }

        /// <summary>
        /// 历史成交
        /// </summary>
        private void FilterDataForLishiChengJiao()
        {
            // The trade grid filters by Column6 and Column7, so at least eight columns must exist
            // before the indexer is used.
            if (this.ucGridTableView1.GridGetColumns().Count < 8)
            {
                return;
            }

            // In the trade header, Column7 is the coupon type and Column6 the bond type, one
            // column further right than for quotes.
            if (pcXiPiaoLeiBie.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()["Column7"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["Column7"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column7] in (" + pcXiPiaoLeiBie.ValueString + ")");
            }
            if (pcZhaiQuanLeiXing.ValueString == "全部")
            {
                this.ucGridTableView1.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                this.ucGridTableView1.GridGetColumns()["Column6"].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column6] in (" + pcZhaiQuanLeiXing.ValueString + ")");
            }
        }

        /// <summary>
        /// 隐藏列 for历史查询
        /// </summary>
        private void HiddenColumnsForLiShiChaXun()
        {
            // The cast returns null for any view that is not banded, and then nothing is hidden.
            BandedGridView bandGridView = this.ucGridTableView1.GridView as BandedGridView;
            if (bandGridView == null || bandGridView.Columns.Count == 0)
            {
                return;
            }
            for (int i = 0; i < bandGridView.Columns.Count; i++)
            {
                // For example, Column12 (bid 修正久期) is in the risk group and is hidden here,
                // although its 买入 band stays visible.
                if (jichuzhibiaoColumns.Contains(bandGridView.Columns[i].FieldName) ||
                    jiachaColumns.Contains(bandGridView.Columns[i].FieldName) ||
                    fengxianzhibiaoColumns.Contains(bandGridView.Columns[i].FieldName))
                {
                    bandGridView.Columns[i].Visible = false;
                    continue;
                }

                // This continue only leaves the inner foreach. The column loop carries on
                // regardless, because a hidden column needs no more checks.
                foreach (var item in FixedIncomePlatformNeeds.FilterColumnCaptions.Split(','))
                {
                    if (bandGridView.Columns[i].Caption == item)
                    {
                        bandGridView.Columns[i].Visible = false;
                        continue;
                    }
                }
            }

            for (int j = 0; j < bandGridView.Bands.Count; j++)
            {
                // The risk columns are spread across the bid and ask bands, so only the basic and
                // spread bands are hidden as whole bands.
                if (bandGridView.Bands[j].Caption == jichuzhibiaoBand || bandGridView.Bands[j].Caption == jiachaBand)
                {
                    // Hiding the bands drops their captions; the columns inside them were already
                    // hidden in the loop above.
                    bandGridView.Bands[j].Visible = false;
                    continue;
                }
            }

        }

        /// <summary>
        /// 隐藏列
        /// </summary>
        private void HiddenColumns()
        {
            // Runs in both modes, right after the grid is built, and before the quote-only group
            // hiding.
            BandedGridView bandGridView = this.ucGridTableView1.GridView as BandedGridView;
            if (bandGridView == null || bandGridView.Columns.Count == 0)
            {
                return;
            }
            for (int i = 0; i < bandGridView.Columns.Count; i++)
            {
                // Captions must match exactly. Split keeps spaces, so an entry written as " 凸性"
                // after a comma would not match 凸性.
                foreach (var item in FixedIncomePlatformNeeds.FilterColumnCaptions.Split(','))
                {
                    if (bandGridView.Columns[i].Caption == item)
                    {
                        bandGridView.Columns[i].Visible = false;
                        // The continue only ends this pass of the inner loop; the column is
                        // already hidden at that point.
                        continue;
                    }
                }
            }

        }

        /// <summary>
        /// 隐藏或者显示指标
        /// </summary>
        /// <param name="hiddenColumnName"></param>
        /// <param name="bandName"></param>
        /// <param name="isHidden"></param>
        private void HiddenOrShowColumns(List<string> hiddenColumnName, string bandName, bool isHidden)
        {
            // The same cast check as the other hiding methods, so it does nothing before Load has
            // built a banded grid.
            BandedGridView bandGridView = this.ucGridTableView1.GridView as BandedGridView;
            if (bandGridView == null || bandGridView.Columns.Count == 0)
            {
                return;
            }
            for (int i = 0; i < bandGridView.Columns.Count; i++)
            {
                // Columns are matched by field name, not caption. Columns hidden by HiddenColumns
                // are not in these lists and stay hidden.
                if (hiddenColumnName.Contains(bandGridView.Columns[i].FieldName))
                {
                    // isHidden is the checkbox state, so true shows the columns. A null or empty
                    // bandName changes column visibility only.
                    bandGridView.Columns[i].Visible = isHidden;
                    continue;
                }
            }

            // Band visibility follows the same flag as the columns. For example, checking 价差 shows
            // Column14, Column15 and the 价差 band together.
            if (!string.IsNullOrEmpty(bandName))
            {
                for (int j = 0; j < bandGridView.Bands.Count; j++)
                {
                    if (bandGridView.Bands[j].Caption == bandName)
                    {
                        bandGridView.Bands[j].Visible = isHidden;
                        // Only the first band whose caption matches is changed.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 设置Bands
        /// </summary>
        private void SetBands()
        {
            // Quote mode keeps band headers, so the bid, spread and ask groups are labelled.
            switch (_fixedIncomeType)
            {
                case FixedIncomeType.lishiChengJiaoChaXun:
                    // This cast assumes CreateGridControl built a BandedGridView, which it does
                    // with BandGridView style.
                    BandedGridView bandGridView = this.ucGridTableView1.GridView as BandedGridView;
                    // Trade rows have no grouped bands, so band headers are turned off and only
                    // the column headers are shown.
                    bandGridView.OptionsView.ShowBands = false;
                    // Only the header row of bands is hidden; the bands still group the columns
                    // internally.
                    break;
            }
        }


        /// <summary>
        /// 获取表头和列宽
        /// </summary>
        /// <returns></returns>
        private string GetHeader()
        {
            // Unknown modes return this empty string, which is then passed to CreateGridControl.
            string header = string.Empty;
            switch (_fixedIncomeType)
            {
                case FixedIncomeType.LishiBaoJiaChaXun:
                    header = lishibaojiaHeader;
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    header = lishichengjiaoHeader;
                    break;
                default:
                    break;
            }
            // The header string also fixes the field names, Column0 upward, that the filters, sort
            // and hiding code look up.
            return header;
        }

     

        #endregion

        #region 鼠标事件

        /// <summary>
        /// 提取数据
        /// </summary>
        private void btn_GetData_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The controls stay disabled until Update runs, including when the reply is null.
            SetControlsEnable(false);
            QueryData();
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void btn_Export_ItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // The HTML holds only header rows built from the visible bands and columns; it is
            // passed to the export service with the view.
            string html = GetTableHtml();
            string name = string.Empty;
            switch (_fixedIncomeType)
            {
                case FixedIncomeType.LishiBaoJiaChaXun:
                    name = "历史报价查询.xls";
                    // The name returned by CommonHelper.ReName is what the view is named and what
                    // the export receives.
                    name = CommonHelper.ReName(name);
                    // The view is given the file name, possibly as the name the export uses for
                    // output.
                    this.ucGridTableView1.GridView.Name = name;
                    // The third argument is the number of header rows in the HTML: two for quotes
                    // (bands over columns), one for trades.
                    ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(this.ucGridTableView1.GridView, html, 2, name);
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    name = "历史成交查询.xls";
                    name = CommonHelper.ReName(name);
                    this.ucGridTableView1.GridView.Name = name;
                    // Trades export a single header row to match the one-row HTML from
                    // GetTableHtml.
                    ClientCallBack.GetInstance().ExportService.ExportGridViewToExcel(this.ucGridTableView1.GridView, html, 1, name);
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 导出方法

        /// <summary>
        /// 获取table表里的html
        /// </summary>
        /// <returns></returns>
        private string GetTableHtml()
        {
            string html = string.Empty;
            // Both modes assume a banded view, which CreateGridControl builds in BandGridView
            // style.
            BandedGridView bandedGridView1 = this.ucGridTableView1.GridView as BandedGridView;
            StringBuilder columnTr;
            switch (_fixedIncomeType)
            {

                case FixedIncomeType.LishiBaoJiaChaXun:
                    // Quote export needs the two-row header with band captions over their columns.
                    html = GetHtml(bandedGridView1);
                    break;
                case FixedIncomeType.lishiChengJiaoChaXun:
                    columnTr = new StringBuilder();
                    columnTr.Append("<tr>");
                    // Trade export has no bands, so a single row of visible column captions is
                    // built.
                    foreach (BandedGridColumn item in bandedGridView1.Columns)
                    {
                        if (item.Visible)
                        {
                            columnTr.Append("<td>");
                            columnTr.Append(item.Caption);
                            columnTr.Append("</td>");
                        }
                    }
                    columnTr.Append("</tr>");
                    // For example, with only 日期 and 成交时间 visible, this gives
                    // <table><tr><td>日期</td><td>成交时间</td></tr></table>.
                    html = "<table>" + columnTr.ToString() + "</table>";
                    break;
                default:
                    break;
            }
            return html;
        }

        /// <summary>
        /// 获取table 的html
        /// </summary>
        /// <param name="bandedGridView1"></param>
        /// <returns></returns>
        private string GetHtml(BandedGridView bandedGridView1)
        {
            string html = string.Empty;
            StringBuilder columnTr = new StringBuilder();
            StringBuilder columnColSpan = new StringBuilder();
            columnTr.Append("<tr>");
            columnColSpan.Append("<tr>");

            // One header row lists the visible bands and the other their visible columns, in band
            // order, so the export header lines up with the grid's bands.
            for (int j = 0; j < bandedGridView1.Bands.Count; j++)
            {
                // Hidden bands, such as 基础指标 and 价差 at load, add nothing to either row.
                if (bandedGridView1.Bands[j].Visible)
                {
                    int caseNum = 0;
                    if (bandedGridView1.Bands[j].Columns.Count > 0)
                    {
                        foreach (BandedGridColumn column in bandedGridView1.Bands[j].Columns)
                        {
                            if (column.Visible)
                            {
                                caseNum++;
                            }
                        }
                    }
                    // Each band's colspan counts only its visible columns, so a visible band with
                    // none of them visible gets colspan 0.
                    columnTr.AppendFormat("<td colspan='{0}'>", caseNum);
                    columnTr.Append(bandedGridView1.Bands[j].Caption);
                    columnTr.Append("</td>");
                    if (bandedGridView1.Bands[j].Columns.Count > 0)
                    {
                        foreach (BandedGridColumn column in bandedGridView1.Bands[j].Columns)
                        {
                            if (column.Visible)
                            {
                                columnColSpan.Append("<td>");
                                columnColSpan.Append(column.Caption);
                                columnColSpan.Append("</td>");
                            }
                        }
                    }
                }
            }
            columnTr.Append("</tr>");
            columnColSpan.Append("</tr>");
            // The band row comes first and the column row second, which gives the two header rows
            // passed to the export.
            html = "<table>" + columnTr.ToString() + columnColSpan.ToString() + "</table>";
            return html;
        }
        #endregion

        #region 债券代码选择

        /// <summary>
        /// 债券代码文本改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondCode_EditValueChanged(object sender, EventArgs e)
        {

            #region 债券代码联想

            // Every edit opens the code suggestion popup. Only clearing the text filters here; a
            // typed code is applied once it is picked through SecurityCallBack.
            SecuAsstAPI.Show(this.buttonBondCode, this.buttonBondCode.Parent, this, SecuAsstBlockType.BOND);
            //清除条件时需要重置数据
            if (string.IsNullOrEmpty(this.buttonBondCode.Text))
            {
                // An empty box removes the code filter at once, so all rows return without waiting
                // for a pick.
                FilterData(string.Empty);
            }
            #endregion

            // The caret is moved to the end so that typing continues after text the suggestion
            // popup may have changed.
            this.buttonBondCode.SelectionLength = 0;
            // Setting SelectionStart to the text length puts the caret after the last character.
            this.buttonBondCode.SelectionStart = this.buttonBondCode.Text.Length;

        }

        /// <summary>
        /// 设置CODE 回调
        /// </summary>
        /// <param name="security"></param>
        public void SecurityCallBack(Security security)
        {
            // The handler is detached while the text is set by code, so the suggestion popup does
            // not reopen. The filter is then applied directly.
            this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
            // The security's EmCode, not its name, is put in the box and used for the filter.
            this.buttonBondCode.Text = security.EmCode;
            this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);

            // The filter is set directly because the detached handler no longer runs for this
            // change.
            FilterData(this.buttonBondCode.Text);
          

        }

        /// <summary>
        /// 债券代码文本框的按键事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondCode_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // The result of this call is discarded.
                ServiceHelper.GetService<IApp>();
                // The key is passed to SecuAsstAPI along with the box; any exception it throws is
                // logged and not rethrown.
                SecuAsstAPI.KeyDownEvent(this.buttonBondCode, e);
            }
            catch (Exception ex)
            {
                // Logged under the 债券行情 category together with the stack trace.
                LogWriter.Write("债券行情", "获取债券代码发生错误：" + ex.Message + "\r\n" + ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 债券代码选择区块
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBondCode_Properties_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            //需要绑定区块
            ImportByManual impManBlock = new ImportByManual();
            // The block dialog is limited to the EBlockCategory.BD category before it is shown.
            impManBlock.OImportByManualControl.OEBlockCategoryCode = EBlockCategory.BD;
            impManBlock.ShowInTaskbar = false;
            impManBlock.StartPosition = FormStartPosition.CenterScreen;

            // A cancelled dialog or one with no sector view changes nothing; the form is still
            // disposed below.
            if (impManBlock.ShowDialog() == DialogResult.OK && impManBlock.OImportByManualControl.CurrentSectorView != null)
            {
                DataTable dt = impManBlock.OImportByManualControl.CurrentSectorView.ToTable();
                if (dt != null && dt.Rows.Count > 0)
                {
                    // SECURITYCODE from the first row is what goes into the box and the filter.
                    string code = dt.Rows[0]["SECURITYCODE"].ToString();
                    string name = dt.Rows[0]["SECURITYSHORTNAME"].ToString();
                  
                    // Same detach and reattach as the security callback. Only the first row of the
                    // chosen block is used.
                    this.buttonBondCode.EditValueChanged -= new EventHandler(buttonBondCode_EditValueChanged);
                    // Detaching the handler keeps the suggestion popup from opening for text that
                    // was already picked.
                    this.buttonBondCode.Text = code;
                    this.buttonBondCode.EditValueChanged += new EventHandler(buttonBondCode_EditValueChanged);

                    FilterData(this.buttonBondCode.Text);
                }
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here
            // on every path.
            impManBlock.Dispose();
        }

        /// <summary>
        /// 筛选数据
        /// </summary>
        /// <param name="emCode"></param>
        private void FilterData(string emCode)
        {
            // The bond code filter is stored on column 0, but its expression tests the code column
            // (Column1 for quotes, Column2 for trades). This keeps it apart from the popup
            // filters, which are stored on the type and party columns.
            if (string.IsNullOrEmpty(emCode))
            {
                // Column 0 is the date column; only its filter slot is used for the code filter,
                // so the popup filters are left alone.
                this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.None, string.Empty);
            }
            else
            {
                switch (_fixedIncomeType)
                {
                    case FixedIncomeType.LishiBaoJiaChaXun:
                        // The code is wrapped in single quotes inside the expression, so a code
                        // that itself contains a quote breaks the criteria string.
                        this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column1] in ('" + emCode + "')");
                        break;
                    case FixedIncomeType.lishiChengJiaoChaXun:
                        // For trades, Column2 holds the bond code (债券代码), one column to the right
                        // of the quote layout.
                        this.ucGridTableView1.GridGetColumns()[0].FilterInfo = new ColumnFilterInfo(ColumnFilterType.Custom, null, "[Column2] in ('" + emCode + "')");
                        break;
                    default:
                        break;
                }
               
            }
        }

        #endregion



        /// <summary>
        /// The three checkboxes are hidden in trade mode by SetControlOnUI, so in practice these
        /// handlers run for quotes.
        /// </summary>
        private void ckJichuzhibiao_CheckedChanged(object sender, EventArgs e)
        {
            // Passing the band caption makes the whole 基础指标 band follow the box, not just Column4.
            HiddenOrShowColumns(jichuzhibiaoColumns, jichuzhibiaoBand, ckJichuzhibiao.Checked);
        }

        private void ckJiaCha_CheckedChanged(object sender, EventArgs e)
        {
            // The spread band and its two columns are shown or hidden together.
            HiddenOrShowColumns(jiachaColumns, jiachaBand, ckJiaCha.Checked);
        }

        private void ckFengXianZhiBiao_CheckedChanged(object sender, EventArgs e)
        {
            // No band name is passed, so only the four duration and convexity columns change,
            // while the 买入 and 卖出 bands stay as they are.
            HiddenOrShowColumns(fengxianzhibiaoColumns, null, ckFengXianZhiBiao.Checked);
        }

    }
}
