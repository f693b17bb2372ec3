namespace ZentaTix.Custom.CustomControls
{
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using ZentaTix.Models;
    using ZentaTix.Utility;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// 指数成份(时点)：指数与成份股的权重、贡献与股本
    /// </summary>
    public class IndexComponentsForTimePoint : RightPartControlBase
    {
        private IContainer components;
        private GridColumn gridColumn1;
        private GridColumn gridColumn2;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridColumn gridColumn9;
        private GridColumn gridColumn10;
        private GridColumn gridColumn11;
        private GridColumn gridColumn12;
        private GridColumn gridColumn13;
        private GridColumn gridColumn14;
        private GridColumn gridColumn15;
        private GridColumn gridColumn16;
        private GridColumn gridColumn17;
        private GridColumn gridColumn18;
        private GridColumn gridColumn19;
        private GridColumn gridColumn20;
        private GridColumn gridColumn21;
        private GridControl gcParent;
        private GridControl gcSub;
        private GridView gvParent;
        private GridView gvSub;
        private LabelControl labelControl1;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private SplitterControl splitterControl1;
        private DateEdit txtEndDate;

        public IndexComponentsForTimePoint()
        {
            this.InitializeComponent();
            this.BaseInital();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gridColumn1 = new GridColumn();
            this.gridColumn2 = new GridColumn();
            this.gridColumn3 = new GridColumn();
            this.gridColumn4 = new GridColumn();
            this.gridColumn5 = new GridColumn();
            this.gridColumn6 = new GridColumn();
            this.gridColumn7 = new GridColumn();
            this.gridColumn8 = new GridColumn();
            this.gridColumn9 = new GridColumn();
            this.gridColumn10 = new GridColumn();
            this.gridColumn11 = new GridColumn();
            this.gridColumn12 = new GridColumn();
            this.gridColumn13 = new GridColumn();
            this.gridColumn14 = new GridColumn();
            this.gridColumn15 = new GridColumn();
            this.gridColumn16 = new GridColumn();
            this.gridColumn17 = new GridColumn();
            this.gridColumn18 = new GridColumn();
            this.gridColumn19 = new GridColumn();
            this.gridColumn20 = new GridColumn();
            this.gridColumn21 = new GridColumn();
            this.gcParent = new GridControl();
            this.gcSub = new GridControl();
            this.gvParent = new GridView();
            this.gvSub = new GridView();
            this.labelControl1 = new LabelControl();
            this.panelControl1 = new PanelControl();
            this.panelControl2 = new PanelControl();
            this.splitterControl1 = new SplitterControl();
            this.txtEndDate = new DateEdit();
            ((ISupportInitialize)this.gcSub).BeginInit();
            ((ISupportInitialize)this.gvSub).BeginInit();
            ((ISupportInitialize)this.gvParent).BeginInit();
            ((ISupportInitialize)this.gcParent).BeginInit();
            ((ISupportInitialize)this.panelControl1).BeginInit();
            ((ISupportInitialize)this.panelControl2).BeginInit();
            ((ISupportInitialize)this.txtEndDate.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)this.txtEndDate.Properties).BeginInit();
            this.panelControl1.SuspendLayout();
            this.panelControl2.SuspendLayout();
            base.SuspendLayout();
            this.gcSub.Dock = DockStyle.Fill;
            this.gcSub.Location = new Point(2, 2);
            this.gcSub.MainView = this.gvSub;
            this.gcSub.Margin = new Padding(0);
            this.gcSub.Name = "gcSub";
            this.gcSub.Size = new Size(0x3a0, 0x147);
            this.gcSub.TabIndex = 1;
            this.gcSub.ViewCollection.AddRange(new BaseView[] { this.gvSub });
            this.gvSub.BorderStyle = BorderStyles.NoBorder;
            this.gvSub.Columns.AddRange(new GridColumn[] { this.gridColumn11, this.gridColumn12, this.gridColumn13, this.gridColumn14, this.gridColumn15, this.gridColumn16, this.gridColumn17, this.gridColumn18, this.gridColumn19, this.gridColumn20, this.gridColumn21 });
            this.gvSub.GridControl = this.gcSub;
            this.gvSub.IndicatorWidth = 0x2d;
            this.gvSub.Name = "gvSub";
            this.gvSub.OptionsBehavior.Editable = false;
            this.gvSub.OptionsCustomization.AllowColumnMoving = false;
            this.gvSub.OptionsCustomization.AllowFilter = false;
            this.gvSub.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvSub.OptionsSelection.MultiSelect = true;
            this.gvSub.OptionsView.ColumnAutoWidth = false;
            this.gvSub.OptionsView.EnableAppearanceEvenRow = true;
            this.gvSub.OptionsView.EnableAppearanceOddRow = true;
            this.gvSub.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.gvSub.OptionsView.ShowGroupPanel = false;
            this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn11.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn11.Caption = "成份代码";
            this.gridColumn11.Fixed = FixedStyle.Left;
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.OptionsColumn.AllowMove = false;
            this.gridColumn11.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn11.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn11.OptionsFilter.AllowFilter = false;
            this.gridColumn11.Visible = true;
            this.gridColumn11.VisibleIndex = 0;
            this.gridColumn11.Width = 120;
            this.gridColumn12.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn12.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn12.Caption = "成份名称";
            this.gridColumn12.Fixed = FixedStyle.Left;
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.AllowEdit = false;
            this.gridColumn12.OptionsColumn.AllowMove = false;
            this.gridColumn12.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn12.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn12.OptionsFilter.AllowFilter = false;
            this.gridColumn12.Visible = true;
            this.gridColumn12.VisibleIndex = 1;
            this.gridColumn12.Width = 120;
            this.gridColumn13.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn13.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn13.Caption = "截止日期";
            this.gridColumn13.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.gridColumn13.DisplayFormat.FormatType = FormatType.DateTime;
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.OptionsColumn.AllowMove = false;
            this.gridColumn13.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn13.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn13.OptionsFilter.AllowFilter = false;
            this.gridColumn13.Visible = true;
            this.gridColumn13.VisibleIndex = 2;
            this.gridColumn13.Width = 120;
            this.gridColumn14.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn14.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn14.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn14.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn14.Caption = "收盘价";
            this.gridColumn14.DisplayFormat.FormatString = "F2";
            this.gridColumn14.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn14.Name = "gridColumn14";
            this.gridColumn14.OptionsColumn.AllowEdit = false;
            this.gridColumn14.OptionsColumn.AllowMove = false;
            this.gridColumn14.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn14.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn14.OptionsFilter.AllowFilter = false;
            this.gridColumn14.Visible = true;
            this.gridColumn14.VisibleIndex = 3;
            this.gridColumn14.Width = 120;
            this.gridColumn15.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn15.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn15.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn15.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn15.Caption = "涨跌幅[%]";
            this.gridColumn15.DisplayFormat.FormatString = "F2";
            this.gridColumn15.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn15.Name = "gridColumn15";
            this.gridColumn15.OptionsColumn.AllowEdit = false;
            this.gridColumn15.OptionsColumn.AllowMove = false;
            this.gridColumn15.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn15.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn15.OptionsFilter.AllowFilter = false;
            this.gridColumn15.Visible = true;
            this.gridColumn15.VisibleIndex = 4;
            this.gridColumn15.Width = 120;
            this.gridColumn16.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn16.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn16.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn16.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn16.Caption = "权重[%]";
            this.gridColumn16.DisplayFormat.FormatString = "F4";
            this.gridColumn16.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn16.Name = "gridColumn16";
            this.gridColumn16.OptionsColumn.AllowEdit = false;
            this.gridColumn16.OptionsColumn.AllowMove = false;
            this.gridColumn16.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn16.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn16.OptionsFilter.AllowFilter = false;
            this.gridColumn16.Visible = true;
            this.gridColumn16.VisibleIndex = 5;
            this.gridColumn16.Width = 120;
            this.gridColumn17.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn17.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn17.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn17.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn17.Caption = "贡献点数";
            this.gridColumn17.DisplayFormat.FormatString = "F2";
            this.gridColumn17.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn17.Name = "gridColumn17";
            this.gridColumn17.OptionsColumn.AllowEdit = false;
            this.gridColumn17.OptionsColumn.AllowMove = false;
            this.gridColumn17.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn17.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn17.OptionsFilter.AllowFilter = false;
            this.gridColumn17.Visible = true;
            this.gridColumn17.VisibleIndex = 6;
            this.gridColumn17.Width = 120;
            this.gridColumn18.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn18.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn18.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn18.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn18.Caption = "流通市值[亿]";
            this.gridColumn18.DisplayFormat.FormatString = "F2";
            this.gridColumn18.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn18.Name = "gridColumn18";
            this.gridColumn18.OptionsColumn.AllowEdit = false;
            this.gridColumn18.OptionsColumn.AllowMove = false;
            this.gridColumn18.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn18.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn18.OptionsFilter.AllowFilter = false;
            this.gridColumn18.Visible = true;
            this.gridColumn18.VisibleIndex = 7;
            this.gridColumn18.Width = 120;
            this.gridColumn19.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn19.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn19.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn19.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn19.Caption = "总市值[亿]";
            this.gridColumn19.DisplayFormat.FormatString = "F2";
            this.gridColumn19.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn19.Name = "gridColumn19";
            this.gridColumn19.OptionsColumn.AllowEdit = false;
            this.gridColumn19.OptionsColumn.AllowMove = false;
            this.gridColumn19.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn19.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn19.OptionsFilter.AllowFilter = false;
            this.gridColumn19.Visible = true;
            this.gridColumn19.VisibleIndex = 8;
            this.gridColumn19.Width = 120;
            this.gridColumn20.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn20.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn20.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn20.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn20.Caption = "流通股本[亿股]";
            this.gridColumn20.DisplayFormat.FormatString = "F2";
            this.gridColumn20.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn20.Name = "gridColumn20";
            this.gridColumn20.OptionsColumn.AllowEdit = false;
            this.gridColumn20.OptionsColumn.AllowMove = false;
            this.gridColumn20.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn20.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn20.OptionsFilter.AllowFilter = false;
            this.gridColumn20.Visible = true;
            this.gridColumn20.VisibleIndex = 9;
            this.gridColumn20.Width = 120;
            this.gridColumn21.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn21.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn21.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn21.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn21.Caption = "总股本[亿股]";
            this.gridColumn21.DisplayFormat.FormatString = "F2";
            this.gridColumn21.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn21.Name = "gridColumn21";
            this.gridColumn21.OptionsColumn.AllowEdit = false;
            this.gridColumn21.OptionsColumn.AllowMove = false;
            this.gridColumn21.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn21.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn21.OptionsFilter.AllowFilter = false;
            this.gridColumn21.Visible = true;
            this.gridColumn21.VisibleIndex = 10;
            this.gridColumn21.Width = 120;
            this.gvParent.BorderStyle = BorderStyles.NoBorder;
            this.gvParent.Columns.AddRange(new GridColumn[] { this.gridColumn1, this.gridColumn2, this.gridColumn3, this.gridColumn4, this.gridColumn5, this.gridColumn6, this.gridColumn7, this.gridColumn8, this.gridColumn9, this.gridColumn10 });
            this.gvParent.GridControl = this.gcParent;
            this.gvParent.IndicatorWidth = 0x2d;
            this.gvParent.Name = "gvParent";
            this.gvParent.OptionsBehavior.Editable = false;
            this.gvParent.OptionsCustomization.AllowColumnMoving = false;
            this.gvParent.OptionsCustomization.AllowFilter = false;
            this.gvParent.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvParent.OptionsSelection.MultiSelect = true;
            this.gvParent.OptionsView.ColumnAutoWidth = false;
            this.gvParent.OptionsView.EnableAppearanceEvenRow = true;
            this.gvParent.OptionsView.EnableAppearanceOddRow = true;
            this.gvParent.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.gvParent.OptionsView.ShowGroupPanel = false;
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn1.Caption = "指数名称";
            this.gridColumn1.Fixed = FixedStyle.Left;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn1.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn1.OptionsFilter.AllowFilter = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 0;
            this.gridColumn1.Width = 120;
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn2.Caption = "截止日期";
            this.gridColumn2.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.gridColumn2.DisplayFormat.FormatType = FormatType.DateTime;
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn2.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn2.OptionsFilter.AllowFilter = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 1;
            this.gridColumn2.Width = 120;
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn3.Caption = "成份个数";
            this.gridColumn3.DisplayFormat.FormatString = "N0";
            this.gridColumn3.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowMove = false;
            this.gridColumn3.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn3.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn3.OptionsFilter.AllowFilter = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 2;
            this.gridColumn3.Width = 120;
            this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn4.Caption = "收盘点位";
            this.gridColumn4.DisplayFormat.FormatString = "F2";
            this.gridColumn4.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowMove = false;
            this.gridColumn4.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn4.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn4.OptionsFilter.AllowFilter = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 3;
            this.gridColumn4.Width = 120;
            this.gridColumn5.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn5.Caption = "涨跌幅[%]";
            this.gridColumn5.DisplayFormat.FormatString = "F2";
            this.gridColumn5.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.AllowMove = false;
            this.gridColumn5.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn5.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn5.OptionsFilter.AllowFilter = false;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 4;
            this.gridColumn5.Width = 120;
            this.gridColumn6.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn6.Caption = "成交金额[百万]";
            this.gridColumn6.DisplayFormat.FormatString = "F2";
            this.gridColumn6.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.AllowMove = false;
            this.gridColumn6.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn6.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn6.OptionsFilter.AllowFilter = false;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 5;
            this.gridColumn6.Width = 120;
            this.gridColumn7.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn7.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn7.Caption = "流通市值[亿]";
            this.gridColumn7.DisplayFormat.FormatString = "F2";
            this.gridColumn7.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.AllowMove = false;
            this.gridColumn7.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn7.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn7.OptionsFilter.AllowFilter = false;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 6;
            this.gridColumn7.Width = 120;
            this.gridColumn8.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn8.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn8.Caption = "总市值[亿]";
            this.gridColumn8.DisplayFormat.FormatString = "F2";
            this.gridColumn8.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.AllowMove = false;
            this.gridColumn8.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn8.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn8.OptionsFilter.AllowFilter = false;
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 7;
            this.gridColumn8.Width = 120;
            this.gridColumn9.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn9.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn9.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn9.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn9.Caption = "流通股本[亿股]";
            this.gridColumn9.DisplayFormat.FormatString = "F2";
            this.gridColumn9.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn9.Name = "gridColumn9";
            this.gridColumn9.OptionsColumn.AllowEdit = false;
            this.gridColumn9.OptionsColumn.AllowMove = false;
            this.gridColumn9.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn9.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn9.OptionsFilter.AllowFilter = false;
            this.gridColumn9.Visible = true;
            this.gridColumn9.VisibleIndex = 8;
            this.gridColumn9.Width = 120;
            this.gridColumn10.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn10.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn10.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn10.Caption = "总股本[亿股]";
            this.gridColumn10.DisplayFormat.FormatString = "F2";
            this.gridColumn10.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn10.Name = "gridColumn10";
            this.gridColumn10.OptionsColumn.AllowEdit = false;
            this.gridColumn10.OptionsColumn.AllowMove = false;
            this.gridColumn10.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn10.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn10.OptionsFilter.AllowFilter = false;
            this.gridColumn10.Visible = true;
            this.gridColumn10.VisibleIndex = 9;
            this.gridColumn10.Width = 120;
            this.gcParent.Dock = DockStyle.Fill;
            this.gcParent.Location = new Point(0, 30);
            this.gcParent.MainView = this.gvParent;
            this.gcParent.Margin = new Padding(0);
            this.gcParent.Name = "gcParent";
            this.gcParent.Size = new Size(0x3a4, 252);
            this.gcParent.TabIndex = 8;
            this.gcParent.ViewCollection.AddRange(new BaseView[] { this.gvParent });
            this.panelControl1.Controls.Add(this.gcSub);
            this.panelControl1.Dock = DockStyle.Bottom;
            this.panelControl1.Location = new Point(0, 0x11f);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new Size(0x3a4, 0x14b);
            this.panelControl1.TabIndex = 6;
            this.splitterControl1.Cursor = Cursors.HSplit;
            this.splitterControl1.Dock = DockStyle.Bottom;
            this.splitterControl1.Location = new Point(0, 0x11a);
            this.splitterControl1.Name = "splitterControl1";
            this.splitterControl1.Size = new Size(0x3a4, 5);
            this.splitterControl1.TabIndex = 7;
            this.splitterControl1.TabStop = false;
            this.panelControl2.Appearance.BackColor = Color.FromArgb(0xd6, 0xd6, 0xd6);
            this.panelControl2.Appearance.Options.UseBackColor = true;
            this.panelControl2.BorderStyle = BorderStyles.NoBorder;
            this.panelControl2.Controls.Add(this.txtEndDate);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Dock = DockStyle.Top;
            this.panelControl2.Location = new Point(0, 0);
            this.panelControl2.Margin = new Padding(0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new Size(0x3a4, 30);
            this.panelControl2.TabIndex = 9;
            this.labelControl1.Location = new Point(11, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(48, 14);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = "截止日期";
            this.txtEndDate.EditValue = new DateTime(2024, 6, 28, 0, 0, 0, 0);
            this.txtEndDate.Location = new Point(65, 5);
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.txtEndDate.Properties.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.txtEndDate.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            this.txtEndDate.Properties.EditFormat.FormatString = "yyyy/MM/dd";
            this.txtEndDate.Properties.EditFormat.FormatType = FormatType.DateTime;
            this.txtEndDate.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.txtEndDate.Size = new Size(0x75, 0x15);
            this.txtEndDate.TabIndex = 3;
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.gcParent);
            base.Controls.Add(this.splitterControl1);
            base.Controls.Add(this.panelControl1);
            base.Controls.Add(this.panelControl2);
            base.Name = "IndexComponentsForTimePoint";
            base.Size = new Size(0x3a4, 0x26a);
            ((ISupportInitialize)this.gcSub).EndInit();
            ((ISupportInitialize)this.gvSub).EndInit();
            ((ISupportInitialize)this.gvParent).EndInit();
            ((ISupportInitialize)this.gcParent).EndInit();
            ((ISupportInitialize)this.panelControl1).EndInit();
            ((ISupportInitialize)this.panelControl2).EndInit();
            ((ISupportInitialize)this.txtEndDate.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize)this.txtEndDate.Properties).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            base.ResumeLayout(false);
        }

        public override AnalysisType CurrAnalysisType
        {
            get
            {
                return AnalysisType.IndexComponentTimePointAnalysis;
            }
        }

        public override GridControl GCParent
        {
            get
            {
                return this.gcParent;
            }
        }

        public override GridControl GCSub
        {
            get
            {
                return this.gcSub;
            }
        }

        public override PanelControl HideablePanel
        {
            get
            {
                return this.panelControl1;
            }
        }

        public override SplitterControl SplitterControl
        {
            get
            {
                return this.splitterControl1;
            }
        }

        public override DateEdit TxtEnd
        {
            get
            {
                return this.txtEndDate;
            }
        }
    }
}
