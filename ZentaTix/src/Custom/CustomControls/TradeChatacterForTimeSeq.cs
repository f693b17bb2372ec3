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
    /// 市场特征(时间序列)：单个指数各周期的行情与成交
    /// </summary>
    public class TradeChatacterForTimeSeq : RightPartControlBase
    {
        private IContainer components;
        private ComboBoxEdit comboBoxEdit2;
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
        private GridControl gcParent;
        private GridView gvParent;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private PanelControl panelControl1;
        private PanelControl panelControl2;
        private SplitterControl splitterControl1;
        private DateEdit txtBeginDate;
        private DateEdit txtEndDate;

        private IndexAnalysisChart indexAnalysisChart = new IndexAnalysisChart(ConstValues.GetTradeIndicaros(), 0, null, "ENDDATE");

        public TradeChatacterForTimeSeq()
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
            this.comboBoxEdit2 = new ComboBoxEdit();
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
            this.gcParent = new GridControl();
            this.gvParent = new GridView();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.labelControl3 = new LabelControl();
            this.panelControl1 = new PanelControl();
            this.panelControl2 = new PanelControl();
            this.splitterControl1 = new SplitterControl();
            this.txtBeginDate = new DateEdit();
            this.txtEndDate = new DateEdit();
            ((ISupportInitialize)this.gvParent).BeginInit();
            ((ISupportInitialize)this.gcParent).BeginInit();
            ((ISupportInitialize)this.panelControl1).BeginInit();
            ((ISupportInitialize)this.panelControl2).BeginInit();
            ((ISupportInitialize)this.comboBoxEdit2.Properties).BeginInit();
            ((ISupportInitialize)this.txtBeginDate.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)this.txtBeginDate.Properties).BeginInit();
            ((ISupportInitialize)this.txtEndDate.Properties.VistaTimeProperties).BeginInit();
            ((ISupportInitialize)this.txtEndDate.Properties).BeginInit();
            this.panelControl1.SuspendLayout();
            this.panelControl2.SuspendLayout();
            base.SuspendLayout();
            this.gvParent.BorderStyle = BorderStyles.NoBorder;
            this.gvParent.Columns.AddRange(new GridColumn[] { this.gridColumn1, this.gridColumn2, this.gridColumn3, this.gridColumn4, this.gridColumn5, this.gridColumn6, this.gridColumn7, this.gridColumn8, this.gridColumn9, this.gridColumn10 });
            this.gvParent.GridControl = this.gcParent;
            this.gvParent.IndicatorWidth = 0x2d;
            this.gvParent.Name = "gvParent";
            this.gvParent.OptionsBehavior.Editable = false;
            this.gvParent.OptionsCustomization.AllowColumnMoving = false;
            this.gvParent.OptionsCustomization.AllowFilter = false;
            this.gvParent.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvParent.OptionsSelection.MultiSelect = false;
            this.gvParent.OptionsView.ColumnAutoWidth = false;
            this.gvParent.OptionsView.EnableAppearanceEvenRow = true;
            this.gvParent.OptionsView.EnableAppearanceOddRow = true;
            this.gvParent.OptionsView.ShowFilterPanelMode = ShowFilterPanelMode.Never;
            this.gvParent.OptionsView.ShowGroupPanel = false;
            this.gridColumn1.AppearanceCell.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn1.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn1.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridColumn1.Caption = "截止日期";
            this.gridColumn1.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.gridColumn1.DisplayFormat.FormatType = FormatType.DateTime;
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
            this.gridColumn2.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn2.AppearanceHeader.Options.UseTextOptions = true;
            this.gridColumn2.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Far;
            this.gridColumn2.Caption = "开盘点位";
            this.gridColumn2.DisplayFormat.FormatString = "F2";
            this.gridColumn2.DisplayFormat.FormatType = FormatType.Numeric;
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
            this.gridColumn3.Caption = "最高点位";
            this.gridColumn3.DisplayFormat.FormatString = "F2";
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
            this.gridColumn4.Caption = "最低点位";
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
            this.gridColumn5.Caption = "收盘点位";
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
            this.gridColumn6.Caption = "区间涨跌幅[%]";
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
            this.gridColumn7.Caption = "区间成交量[百万]";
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
            this.gridColumn8.Caption = "区间成交金额[百万]";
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
            this.gridColumn9.Caption = "区间换手率[%]";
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
            this.gridColumn10.Caption = "流动性指标";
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
            this.panelControl2.Controls.Add(this.txtBeginDate);
            this.panelControl2.Controls.Add(this.txtEndDate);
            this.panelControl2.Controls.Add(this.comboBoxEdit2);
            this.panelControl2.Controls.Add(this.labelControl1);
            this.panelControl2.Controls.Add(this.labelControl2);
            this.panelControl2.Controls.Add(this.labelControl3);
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
            this.labelControl1.Text = "开始日期";
            this.labelControl2.Location = new Point(194, 8);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new Size(48, 14);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = "截止日期";
            this.labelControl3.Location = new Point(377, 8);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new Size(48, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "显示周期";
            this.txtBeginDate.EditValue = new DateTime(2024, 1, 2, 0, 0, 0, 0);
            this.txtBeginDate.Location = new Point(65, 5);
            this.txtBeginDate.Name = "txtBeginDate";
            this.txtBeginDate.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.txtBeginDate.Properties.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.txtBeginDate.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            this.txtBeginDate.Properties.EditFormat.FormatString = "yyyy/MM/dd";
            this.txtBeginDate.Properties.EditFormat.FormatType = FormatType.DateTime;
            this.txtBeginDate.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.txtBeginDate.Size = new Size(0x75, 0x15);
            this.txtBeginDate.TabIndex = 5;
            this.txtEndDate.EditValue = new DateTime(2024, 6, 28, 0, 0, 0, 0);
            this.txtEndDate.Location = new Point(248, 5);
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.txtEndDate.Properties.DisplayFormat.FormatString = "yyyy/MM/dd";
            this.txtEndDate.Properties.DisplayFormat.FormatType = FormatType.DateTime;
            this.txtEndDate.Properties.EditFormat.FormatString = "yyyy/MM/dd";
            this.txtEndDate.Properties.EditFormat.FormatType = FormatType.DateTime;
            this.txtEndDate.Properties.VistaTimeProperties.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            this.txtEndDate.Size = new Size(0x75, 0x15);
            this.txtEndDate.TabIndex = 6;
            this.comboBoxEdit2.EditValue = "日";
            this.comboBoxEdit2.Location = new Point(431, 5);
            this.comboBoxEdit2.Name = "comboBoxEdit2";
            this.comboBoxEdit2.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.comboBoxEdit2.Properties.Items.AddRange(new object[] { "日", "周", "月", "年" });
            this.comboBoxEdit2.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.comboBoxEdit2.Size = new Size(0x33, 0x15);
            this.comboBoxEdit2.TabIndex = 7;
            base.AutoScaleDimensions = new SizeF(7f, 14f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.gcParent);
            base.Controls.Add(this.splitterControl1);
            base.Controls.Add(this.panelControl1);
            base.Controls.Add(this.panelControl2);
            base.Name = "TradeChatacterForTimeSeq";
            base.Size = new Size(0x3a4, 0x26a);
            ((ISupportInitialize)this.gvParent).EndInit();
            ((ISupportInitialize)this.gcParent).EndInit();
            ((ISupportInitialize)this.panelControl1).EndInit();
            ((ISupportInitialize)this.panelControl2).EndInit();
            ((ISupportInitialize)this.comboBoxEdit2.Properties).EndInit();
            ((ISupportInitialize)this.txtBeginDate.Properties.VistaTimeProperties).EndInit();
            ((ISupportInitialize)this.txtBeginDate.Properties).EndInit();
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
                return AnalysisType.TradeTimeSeriesAnalysis;
            }
        }

        /// <summary>
        /// 显示周期：日、周、月、年依次为0到3
        /// </summary>
        public override int DllTimeSeqSelectIndex
        {
            get
            {
                return this.comboBoxEdit2.SelectedIndex;
            }
        }

        /// <summary>
        /// 时间序列只分析一个指数
        /// </summary>
        public override bool EnableMutiIndexSelected
        {
            get
            {
                return false;
            }
        }

        public override IndexAnalysisChart TimeSeriesChart
        {
            get
            {
                return this.indexAnalysisChart;
            }
        }

        public override GridControl GCParent
        {
            get
            {
                return this.gcParent;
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

        public override DateEdit TxtBegin
        {
            get
            {
                return this.txtBeginDate;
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
