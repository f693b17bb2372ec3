/*
 * A right-hand analysis panel for time-point returns. A top strip holds the inputs: end date,
 * sample count, calculation period, the target index lookup and the annual risk-free rate. Below
 * it, an upper grid shows the index and a lower grid shows its constituents, split by a draggable
 * splitter. Overridden RightPartControlBase members hand those controls and the parsed input
 * values to the base class. Construction runs InitializeComponent and then BaseInital. BaseLoad
 * later attaches the index lookup and fills the rate, so the lookup exists but sits in no
 * container until loading.
 */
namespace ZentaTix.Custom.CustomControls
{
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using DevExpress.XtraTreeList.ViewInfo;
    using CyriTo;
    using ZentaTix;
    using ZentaTix.Custom;
    using ZentaTix.Models;
    using ZentaTix.Utility;
    using log4net;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    public class IncomeChatacterForTimePoint : RightPartControlBase
    {
        private IContainer components;
        private ComboBoxEdit comboBoxEdit1;
        private GridColumn gridColumn1;
        private GridColumn gridColumn11;
        private GridColumn gridColumn12;
        private GridColumn gridColumn13;
        private GridColumn gridColumn14;
        private GridColumn gridColumn15;
        private GridColumn gridColumn16;
        private GridColumn gridColumn17;
        private GridColumn gridColumn18;
        private GridColumn gridColumn2;
        private GridColumn gridColumn23;
        private GridColumn gridColumn24;
        private GridColumn gridColumn25;
        private GridColumn gridColumn3;
        private GridColumn gridColumn4;
        private GridColumn gridColumn5;
        private GridColumn gridColumn6;
        private GridColumn gridColumn7;
        private GridColumn gridColumn8;
        private GridControl gcParent;
        private GridControl gcSub;
        private GridView gvParent;
        private GridView gvSub;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private LabelControl labelControl4;
        private LabelControl labelControl5;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private PanelControl panelControl3;
        private SplitterControl splitterControl1;
        private SpinEdit spinEdit1;
        private TextEdit textEdit1;
        private DateEdit txtEndDate;
        
        /// <summary>
        /// Created at field initialization, so it exists before InitializeComponent runs and
        /// ParamIndexCode can read it even before BaseLoad places it in panelControl3.
        /// </summary>
        private TreeLookupEdit treeLookupEdit = new TreeLookupEdit();

        /// <summary>
        /// InitializeComponent must run before BaseInital so the grids, splitter and panels
        /// returned by the overridden properties already exist.
        /// </summary>
        public IncomeChatacterForTimePoint()
        {
            this.InitializeComponent();
            this.BaseInital();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so PanelHeight is set only after the controls
        /// are built.
        /// </summary>
        public IncomeChatacterForTimePoint(int height) : this()
        {
            base.PanelHeight = height;
        }

        public IncomeChatacterForTimePoint(DataTable dt) : this()
        {
            // Only ParentData is assigned here, so PanelHeight keeps whatever value the base class
            // starts with.
            base.ParentData = dt;
        }

        /// <summary>
        /// Height is set before ParentData; both are assigned only after full initialization.
        /// </summary>
        public IncomeChatacterForTimePoint(DataTable dt, int height) : this()
        {
            base.PanelHeight = height;
            base.ParentData = dt;
        }

        /// <summary>
        /// Runs base loading first, then attaches the index lookup and fills the rate from the
        /// latest stored value.
        /// </summary>
        public override void BaseLoad(object sender, EventArgs e)
        {
            base.BaseLoad(sender, e);
            // Layout is suspended so docking the lookup at the bottom of panelControl3 is laid out
            // once, on ResumeLayout(true).
            this.panelControl3.SuspendLayout();
            // panelControl3 is 190 by 0x19 pixels and has no other children, so docking at the
            // bottom lays the lookup along its lower edge at the lookup's own height.
            this.treeLookupEdit.Dock = DockStyle.Bottom;
            // Adding here rather than in InitializeComponent keeps the lookup out of the designer
            // layout; panelControl3 has no children until the first load.
            this.panelControl3.Controls.Add(this.treeLookupEdit);
            // Replaces the "3.50" designer default with the latest rate every time the panel
            // loads.
            this.textEdit1.Text = DataRetriveHelper.GetLatestRate();
            this.panelControl3.ResumeLayout(true);
        }

        /// <summary>
        /// Child controls are disposed explicitly before components and the base class. The lookup
        /// has no entry of its own; it is disposed as a child of panelControl3.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Each field is null-checked so that disposing still succeeds when a field was never
            // assigned.
            if (this.gcSub != null)
            {
                this.gcSub.Dispose();
            }
            if (this.gvSub != null)
            {
                this.gvSub.Dispose();
            }
            if (this.gvParent != null)
            {
                this.gvParent.Dispose();
            }
            if (this.gcParent != null)
            {
                this.gcParent.Dispose();
            }
            if (this.panelControl1 != null)
            {
                this.panelControl1.Dispose();
            }
            if (this.splitterControl1 != null)
            {
                this.splitterControl1.Dispose();
            }
            if (this.panelControl2 != null)
            {
                this.panelControl2.Dispose();
            }
            if (this.labelControl3 != null)
            {
                this.labelControl3.Dispose();
            }
            if (this.comboBoxEdit1 != null)
            {
                this.comboBoxEdit1.Dispose();
            }
            if (this.labelControl2 != null)
            {
                this.labelControl2.Dispose();
            }
            if (this.txtEndDate != null)
            {
                this.txtEndDate.Dispose();
            }
            if (this.labelControl1 != null)
            {
                this.labelControl1.Dispose();
            }
            if (this.textEdit1 != null)
            {
                this.textEdit1.Dispose();
            }
            if (this.labelControl5 != null)
            {
                this.labelControl5.Dispose();
            }
            if (this.labelControl4 != null)
            {
                this.labelControl4.Dispose();
            }
            if (this.panelControl3 != null)
            {
                this.panelControl3.Dispose();
            }
            if (this.spinEdit1 != null)
            {
                this.spinEdit1.Dispose();
            }
            // components is released only when disposing is true, the explicit Dispose path, as
            // opposed to a finalizer call.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every BeginInit and SuspendLayout at the top has a matching EndInit or ResumeLayout at
        /// the bottom, so grids and editors apply their settings in one batch; a new control needs
        /// both calls. Docking follows reverse order of the base.Controls.Add calls. panelControl2,
        /// added last, docks first at the top. panelControl1 then takes the bottom and the splitter
        /// sits directly above it. gcParent, added first, fills the space left between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.gcSub = new GridControl();
            this.gvSub = new GridView();
            this.gridColumn23 = new GridColumn();
            this.gridColumn24 = new GridColumn();
            this.gridColumn1 = new GridColumn();
            this.gridColumn2 = new GridColumn();
            this.gridColumn3 = new GridColumn();
            this.gridColumn4 = new GridColumn();
            this.gridColumn5 = new GridColumn();
            this.gridColumn6 = new GridColumn();
            this.gridColumn7 = new GridColumn();
            this.gridColumn8 = new GridColumn();
            this.gridColumn13 = new GridColumn();
            this.gridColumn12 = new GridColumn();
            this.gvParent = new GridView();
            this.gridColumn25 = new GridColumn();
            this.gridColumn11 = new GridColumn();
            this.gridColumn14 = new GridColumn();
            this.gridColumn15 = new GridColumn();
            this.gridColumn16 = new GridColumn();
            this.gridColumn17 = new GridColumn();
            this.gridColumn18 = new GridColumn();
            this.gcParent = new GridControl();
            this.panelControl1 = new PanelControl();
            this.splitterControl1 = new SplitterControl();
            this.panelControl2 = new PanelControl();
            this.spinEdit1 = new SpinEdit();
            this.panelControl3 = new PanelControl();
            this.textEdit1 = new TextEdit();
            this.labelControl5 = new LabelControl();
            this.labelControl4 = new LabelControl();
            this.labelControl1 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.comboBoxEdit1 = new ComboBoxEdit();
            this.labelControl2 = new LabelControl();
            this.txtEndDate = new DateEdit();
            ((ISupportInitialize)this.gcSub).BeginInit();
            ((ISupportInitialize)this.gvSub).BeginInit();
            ((ISupportInitialize)this.gvParent).BeginInit();
            ((ISupportInitialize)this.gcParent).BeginInit();
            ((ISupportInitialize)this.panelControl1).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)this.panelControl2).BeginInit();
            this.panelControl2.SuspendLayout();
            ((ISupportInitialize)this.spinEdit1.Properties).BeginInit();
            ((ISupportInitialize)this.panelControl3).BeginInit();
            ((ISupportInitialize)this.textEdit1.Properties).BeginInit();
            ((ISupportInitialize)this.comboBoxEdit1.Properties).BeginInit();
            ((ISupportInitialize)this.txtEndDate.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)this.txtEndDate.Properties).BeginInit();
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
            this.gvSub.Columns.AddRange(new GridColumn[] { this.gridColumn23, this.gridColumn24, this.gridColumn1, this.gridColumn2, this.gridColumn3, this.gridColumn4, this.gridColumn5, this.gridColumn6, this.gridColumn7, this.gridColumn8 });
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
            this.gridColumn23.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn23.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn23.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn23.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn23.Caption = "成份代码";
            this.gridColumn23.Fixed = FixedStyle.Left;
            this.gridColumn23.Name = "gridColumn23";
            this.gridColumn23.Visible = true;
            this.gridColumn23.VisibleIndex = 0;
            this.gridColumn23.Width = 120;
            this.gridColumn24.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn24.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn24.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn24.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn24.Caption = "成份名称";
            this.gridColumn24.Fixed = FixedStyle.Left;
            this.gridColumn24.Name = "gridColumn24";
            this.gridColumn24.Visible = true;
            this.gridColumn24.VisibleIndex = 1;
            this.gridColumn24.Width = 120;
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn1.Caption = "截止日最新权重[%]";
            this.gridColumn1.DisplayFormat.FormatString = "F4";
            this.gridColumn1.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowEdit = false;
            this.gridColumn1.OptionsColumn.AllowMove = false;
            this.gridColumn1.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn1.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn1.OptionsFilter.AllowFilter = false;
            this.gridColumn1.Visible = true;
            this.gridColumn1.VisibleIndex = 2;
            this.gridColumn1.Width = 120;
            this.gridColumn2.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn2.Caption = "期间平均收益率[%]";
            this.gridColumn2.DisplayFormat.FormatString = "F2";
            this.gridColumn2.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn2.FieldName = "TheOpening";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            this.gridColumn2.OptionsColumn.AllowMove = false;
            this.gridColumn2.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn2.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn2.OptionsFilter.AllowFilter = false;
            this.gridColumn2.Visible = true;
            this.gridColumn2.VisibleIndex = 3;
            this.gridColumn2.Width = 120;
            this.gridColumn3.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn3.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn3.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn3.Caption = "年化收益率[%]";
            this.gridColumn3.DisplayFormat.FormatString = "F2";
            this.gridColumn3.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn3.FieldName = "TheHigh";
            this.gridColumn3.Name = "gridColumn3";
            this.gridColumn3.OptionsColumn.AllowEdit = false;
            this.gridColumn3.OptionsColumn.AllowMove = false;
            this.gridColumn3.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn3.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn3.OptionsFilter.AllowFilter = false;
            this.gridColumn3.Visible = true;
            this.gridColumn3.VisibleIndex = 4;
            this.gridColumn3.Width = 120;
            this.gridColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn4.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn4.Caption = "Alpha[%]";
            this.gridColumn4.DisplayFormat.FormatString = "F2";
            this.gridColumn4.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn4.FieldName = "TheLow";
            this.gridColumn4.Name = "gridColumn4";
            this.gridColumn4.OptionsColumn.AllowEdit = false;
            this.gridColumn4.OptionsColumn.AllowMove = false;
            this.gridColumn4.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn4.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn4.OptionsFilter.AllowFilter = false;
            this.gridColumn4.Visible = true;
            this.gridColumn4.VisibleIndex = 5;
            this.gridColumn4.Width = 120;
            this.gridColumn5.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn5.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn5.Caption = "Sharpe[%]";
            this.gridColumn5.DisplayFormat.FormatString = "F2";
            this.gridColumn5.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn5.FieldName = "TheClose";
            this.gridColumn5.Name = "gridColumn5";
            this.gridColumn5.OptionsColumn.AllowEdit = false;
            this.gridColumn5.OptionsColumn.AllowMove = false;
            this.gridColumn5.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn5.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn5.OptionsFilter.AllowFilter = false;
            this.gridColumn5.Visible = true;
            this.gridColumn5.VisibleIndex = 6;
            this.gridColumn5.Width = 120;
            this.gridColumn6.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn6.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn6.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn6.Caption = "Treynor[%]";
            this.gridColumn6.DisplayFormat.FormatString = "F2";
            this.gridColumn6.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn6.FieldName = "TheUpDown";
            this.gridColumn6.Name = "gridColumn6";
            this.gridColumn6.OptionsColumn.AllowEdit = false;
            this.gridColumn6.OptionsColumn.AllowMove = false;
            this.gridColumn6.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn6.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn6.OptionsFilter.AllowFilter = false;
            this.gridColumn6.Visible = true;
            this.gridColumn6.VisibleIndex = 7;
            this.gridColumn6.Width = 120;
            this.gridColumn7.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn7.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn7.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn7.Caption = "Jensen[%]";
            this.gridColumn7.DisplayFormat.FormatString = "F2";
            this.gridColumn7.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn7.FieldName = "TheUpDownPercentage";
            this.gridColumn7.Name = "gridColumn7";
            this.gridColumn7.OptionsColumn.AllowEdit = false;
            this.gridColumn7.OptionsColumn.AllowMove = false;
            this.gridColumn7.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn7.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn7.OptionsFilter.AllowFilter = false;
            this.gridColumn7.Visible = true;
            this.gridColumn7.VisibleIndex = 8;
            this.gridColumn7.Width = 120;
            this.gridColumn8.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn8.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn8.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn8.Caption = "可决系数R2";
            this.gridColumn8.DisplayFormat.FormatString = "F2";
            this.gridColumn8.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn8.FieldName = "TurnoverOfShare";
            this.gridColumn8.Name = "gridColumn8";
            this.gridColumn8.OptionsColumn.AllowEdit = false;
            this.gridColumn8.OptionsColumn.AllowMove = false;
            this.gridColumn8.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn8.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn8.OptionsFilter.AllowFilter = false;
            this.gridColumn8.Visible = true;
            this.gridColumn8.VisibleIndex = 9;
            this.gridColumn8.Width = 120;
            this.gridColumn13.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn13.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn13.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn13.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn13.Caption = "年化收益率[%]";
            this.gridColumn13.DisplayFormat.FormatString = "F2";
            this.gridColumn13.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn13.FieldName = "TheLow";
            this.gridColumn13.Name = "gridColumn13";
            this.gridColumn13.OptionsColumn.AllowEdit = false;
            this.gridColumn13.OptionsColumn.AllowMove = false;
            this.gridColumn13.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn13.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn13.OptionsFilter.AllowFilter = false;
            this.gridColumn13.Visible = true;
            this.gridColumn13.VisibleIndex = 3;
            this.gridColumn13.Width = 120;
            this.gridColumn12.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn12.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn12.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn12.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn12.Caption = "期间平均收益率[%]";
            this.gridColumn12.DisplayFormat.FormatString = "F2";
            this.gridColumn12.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn12.FieldName = "TheHigh";
            this.gridColumn12.Name = "gridColumn12";
            this.gridColumn12.OptionsColumn.AllowEdit = false;
            this.gridColumn12.OptionsColumn.AllowMove = false;
            this.gridColumn12.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn12.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn12.OptionsFilter.AllowFilter = false;
            this.gridColumn12.Visible = true;
            this.gridColumn12.VisibleIndex = 2;
            this.gridColumn12.Width = 120;
            this.gvParent.BorderStyle = BorderStyles.NoBorder;
            this.gvParent.Columns.AddRange(new GridColumn[] { this.gridColumn25, this.gridColumn11, this.gridColumn12, this.gridColumn13, this.gridColumn14, this.gridColumn15, this.gridColumn16, this.gridColumn17, this.gridColumn18 });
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
            this.gridColumn25.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn25.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn25.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn25.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn25.Caption = "指数名称";
            this.gridColumn25.Fixed = FixedStyle.Left;
            this.gridColumn25.Name = "gridColumn25";
            this.gridColumn25.Visible = true;
            this.gridColumn25.VisibleIndex = 0;
            this.gridColumn25.Width = 120;
            this.gridColumn11.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn11.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn11.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn11.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn11.Caption = "成份个数";
            this.gridColumn11.DisplayFormat.FormatString = "F0";
            this.gridColumn11.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn11.FieldName = "TheOpening";
            this.gridColumn11.Name = "gridColumn11";
            this.gridColumn11.OptionsColumn.AllowEdit = false;
            this.gridColumn11.OptionsColumn.AllowMove = false;
            this.gridColumn11.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn11.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn11.OptionsFilter.AllowFilter = false;
            this.gridColumn11.Visible = true;
            this.gridColumn11.VisibleIndex = 1;
            this.gridColumn11.Width = 120;
            this.gridColumn14.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn14.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn14.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn14.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn14.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn14.Caption = "Alpha[%]";
            this.gridColumn14.DisplayFormat.FormatString = "F2";
            this.gridColumn14.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn14.FieldName = "TheClose";
            this.gridColumn14.Name = "gridColumn14";
            this.gridColumn14.OptionsColumn.AllowEdit = false;
            this.gridColumn14.OptionsColumn.AllowMove = false;
            this.gridColumn14.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn14.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn14.OptionsFilter.AllowFilter = false;
            this.gridColumn14.Visible = true;
            this.gridColumn14.VisibleIndex = 4;
            this.gridColumn14.Width = 120;
            this.gridColumn15.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn15.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn15.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn15.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn15.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn15.Caption = "Sharpe[%]";
            this.gridColumn15.DisplayFormat.FormatString = "F2";
            this.gridColumn15.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn15.FieldName = "TheUpDown";
            this.gridColumn15.Name = "gridColumn15";
            this.gridColumn15.OptionsColumn.AllowEdit = false;
            this.gridColumn15.OptionsColumn.AllowMove = false;
            this.gridColumn15.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn15.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn15.OptionsFilter.AllowFilter = false;
            this.gridColumn15.Visible = true;
            this.gridColumn15.VisibleIndex = 5;
            this.gridColumn15.Width = 120;
            this.gridColumn16.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn16.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn16.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn16.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn16.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn16.Caption = "Treynor[%]";
            this.gridColumn16.DisplayFormat.FormatString = "F2";
            this.gridColumn16.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn16.FieldName = "TheUpDownPercentage";
            this.gridColumn16.Name = "gridColumn16";
            this.gridColumn16.OptionsColumn.AllowEdit = false;
            this.gridColumn16.OptionsColumn.AllowMove = false;
            this.gridColumn16.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn16.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn16.OptionsFilter.AllowFilter = false;
            this.gridColumn16.Visible = true;
            this.gridColumn16.VisibleIndex = 6;
            this.gridColumn16.Width = 120;
            this.gridColumn17.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn17.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn17.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn17.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn17.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn17.Caption = "Jensen[%]";
            this.gridColumn17.DisplayFormat.FormatString = "F2";
            this.gridColumn17.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn17.FieldName = "TurnoverOfShare";
            this.gridColumn17.Name = "gridColumn17";
            this.gridColumn17.OptionsColumn.AllowEdit = false;
            this.gridColumn17.OptionsColumn.AllowMove = false;
            this.gridColumn17.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn17.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn17.OptionsFilter.AllowFilter = false;
            this.gridColumn17.Visible = true;
            this.gridColumn17.VisibleIndex = 7;
            this.gridColumn17.Width = 120;
            this.gridColumn18.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn18.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn18.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn18.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn18.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;
            this.gridColumn18.Caption = "可决系数R2";
            this.gridColumn18.DisplayFormat.FormatString = "F2";
            this.gridColumn18.DisplayFormat.FormatType = FormatType.Numeric;
            this.gridColumn18.FieldName = "TurnoverOfBillion";
            this.gridColumn18.Name = "gridColumn18";
            this.gridColumn18.OptionsColumn.AllowEdit = false;
            this.gridColumn18.OptionsColumn.AllowMove = false;
            this.gridColumn18.OptionsColumn.AllowSort = DefaultBoolean.True;
            this.gridColumn18.OptionsFilter.AllowAutoFilter = false;
            this.gridColumn18.OptionsFilter.AllowFilter = false;
            this.gridColumn18.Visible = true;
            this.gridColumn18.VisibleIndex = 8;
            this.gridColumn18.Width = 120;
            this.gcParent.Dock = DockStyle.Fill;
            this.gcParent.Location = new Point(0, 30);
            this.gcParent.MainView = this.gvParent;
            this.gcParent.Margin = new Padding(0);
            this.gcParent.Name = "gcParent";
            this.gcParent.Size = new Size(0x3a4, 0xfc);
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
            this.panelControl2.Controls.Add(this.spinEdit1);
            this.panelControl2.Controls.Add(this.panelControl3);
            this.panelControl2.Controls.Add(this.textEdit1);
            this.panelControl2.Controls.Add(this.labelControl5);
            this.panelControl2.Controls.Add(this.labelControl4);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.labelControl3);
            this.panelControl2.Controls.Add(this.comboBoxEdit1);
            this.panelControl2.Controls.Add(this.labelControl2);
            this.panelControl2.Controls.Add(this.txtEndDate);
            this.panelControl2.Dock = DockStyle.Top;
            this.panelControl2.Location = new Point(0, 0);
            this.panelControl2.Margin = new Padding(0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new Size(0x3a4, 30);
            this.panelControl2.TabIndex = 9;
            this.spinEdit1.EditValue = 52M;
            this.spinEdit1.Location = new Point(0xf5, 5);
            this.spinEdit1.Name = "spinEdit1";
            this.spinEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.spinEdit1.Properties.DisplayFormat.FormatString = "f0";
            this.spinEdit1.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.spinEdit1.Properties.EditFormat.FormatString = "f0";
            this.spinEdit1.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.spinEdit1.Properties.Mask.EditMask = "f0";
            this.spinEdit1.Properties.MaxValue = 200000M;
            this.spinEdit1.Size = new Size(0x2f, 0x15);
            this.spinEdit1.TabIndex = 13;
            this.panelControl3.Appearance.BackColor = Color.Transparent;
            this.panelControl3.Appearance.Options.UseBackColor = true;
            this.panelControl3.BorderStyle = BorderStyles.NoBorder;
            this.panelControl3.Location = new Point(0x1e3, 0);
            this.panelControl3.Margin = new Padding(0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new Size(190, 0x19);
            this.panelControl3.TabIndex = 12;
            this.textEdit1.EditValue = "3.50";
            this.textEdit1.Location = new Point(0x318, 5);
            this.textEdit1.Name = "textEdit1";
            this.textEdit1.Properties.DisplayFormat.FormatString = "f2";
            this.textEdit1.Properties.DisplayFormat.FormatType = FormatType.Numeric;
            this.textEdit1.Properties.EditFormat.FormatString = "f2";
            this.textEdit1.Properties.EditFormat.FormatType = FormatType.Numeric;
            this.textEdit1.Properties.Mask.EditMask = "f2";
            this.textEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            this.textEdit1.RightToLeft = RightToLeft.Yes;
            this.textEdit1.Size = new Size(0x3e, 0x15);
            this.textEdit1.TabIndex = 11;
            this.labelControl5.Location = new Point(680, 8);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new Size(0x6a, 14);
            this.labelControl5.TabIndex = 10;
            this.labelControl5.Text = "年无风险收益率[%]";
            this.labelControl4.Location = new Point(0x1b0, 8);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new Size(0x30, 14);
            this.labelControl4.TabIndex = 9;
            this.labelControl4.Text = "标的指数";
            this.labelControl1.Location = new Point(0xc2, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new Size(0x30, 14);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = "样本个数";
            this.labelControl3.Location = new Point(0x13a, 8);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(0x30, 14);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "计算周期";
            this.comboBoxEdit1.EditValue = "周";
            this.comboBoxEdit1.Location = new Point(0x170, 5);
            this.comboBoxEdit1.Name = "comboBoxEdit1";
            this.comboBoxEdit1.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.comboBoxEdit1.Properties.Items.AddRange(new object[] { "日", "周", "月", "年" });
            this.comboBoxEdit1.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.comboBoxEdit1.Size = new Size(0x33, 0x15);
            this.comboBoxEdit1.TabIndex = 4;
            this.labelControl2.Location = new Point(11, 8);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(0x30, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "截止日期";
            this.txtEndDate.AllowDrop = true;
            this.txtEndDate.EditValue = new DateTime(0x7dc, 5, 0x17, 0, 0, 0, 0);
            this.txtEndDate.Location = new Point(0x41, 5);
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
            base.Name = "IncomeChatacterForTimePoint";
            this.ParamIndexCode = @"000007";
            base.Size = new Size(0x3a4, 0x26a);
            ((ISupportInitialize)this.gcSub).EndInit();
            ((ISupportInitialize)this.gvSub).EndInit();
            ((ISupportInitialize)this.gvParent).EndInit();
            ((ISupportInitialize)this.gcParent).EndInit();
            ((ISupportInitialize)this.panelControl1).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((ISupportInitialize)this.panelControl2).EndInit();
            this.panelControl2.ResumeLayout(false);
            this.panelControl2.PerformLayout();
            ((ISupportInitialize)this.spinEdit1.Properties).EndInit();
            ((ISupportInitialize)this.panelControl3).EndInit();
            ((ISupportInitialize)this.textEdit1.Properties).EndInit();
            ((ISupportInitialize)this.comboBoxEdit1.Properties).EndInit();
            ((ISupportInitialize)this.txtEndDate.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize)this.txtEndDate.Properties).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Tells the base class which analysis this panel runs, so it selects the matching
        /// calculation.
        /// </summary>
        public override AnalysisType CurrAnalysisType
        {
            // Constant, so the analysis kind never changes for the life of the panel.
            get
            {
                return AnalysisType.ReturnTimePointAnalysis;
            }
        }

        public override int DllCalCircleSelectIndex
        {
            get
            {
                // The index follows the item order "日", "周", "月", "年" (0 to 3) set in
                // InitializeComponent, so reordering those items changes what each index means.
                // With no selection it is -1.
                return this.comboBoxEdit1.SelectedIndex;
            }
        }

        /// <summary>
        /// Upper grid showing the target index row; its columns reuse price-style field names for
        /// the return figures.
        /// </summary>
        public override GridControl GCParent
        {
            // Rows come from whatever the base class binds, and FieldName on each column picks
            // which data column each one shows.
            get
            {
                return this.gcParent;
            }
        }

        /// <summary>
        /// Lower grid of constituents, hosted in the hideable panelControl1 below the splitter.
        /// </summary>
        public override GridControl GCSub
        {
            get
            {
                return this.gcSub;
            }
        }

        /// <summary>
        /// The same panel that holds gcSub, so showing or hiding it carries the constituent grid
        /// along with it.
        /// </summary>
        public override PanelControl HideablePanel
        {
            get
            {
                return this.panelControl1;
            }
        }

        public override string ParamIndexCode
        {
            // The value changes whenever the user picks another index in the lookup, so callers
            // should read it at calculation time rather than caching it.
            get
            {
                // Read from the lookup added in BaseLoad, not from a designer field, so it
                // reflects the user's current pick.
                return this.treeLookupEdit.AimIndexCode;
            }
        }

        public override double ParamRate
        {
            // The input uses an f2 numeric mask, so typed values keep at most two decimal places
            // before parsing.
            get
            {
                // double.Parse uses the current culture and throws FormatException when the box is
                // empty or not a number, so callers see an exception rather than a default rate.
                return double.Parse(this.textEdit1.Text.Trim());
            }
        }

        public override int ParamSampleNum
        {
            // Spin input is whole numbers in display, edit and mask, so the cast normally loses
            // nothing.
            get
            {
                // The cast truncates any fraction, though the "f0" mask keeps input whole; the
                // spin edit starts at 52 and caps at 200000.
                return (int) this.spinEdit1.Value;
            }
        }

        /// <summary>
        /// Docked at the bottom directly above panelControl1, so dragging it changes
        /// panelControl1's height while gcParent takes the remaining space.
        /// </summary>
        public override SplitterControl SplitterControl
        {
            get
            {
                return this.splitterControl1;
            }
        }

        public override DateEdit TxtEnd
        {
            // The editor formats both display and edit text as yyyy/MM/dd, so the time of day is
            // never shown.
            get
            {
                return this.txtEndDate;
            }
        }
    }
}
