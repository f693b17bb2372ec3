#pragma warning disable 108,114
namespace ZalroVo.Uctrol.CustomUserControl {
	partial class ChartControl : global::System.Windows.Forms.UserControl {
		private global::System.ComponentModel.IContainer components;
		private global::EmGraph.EMChart.EMChart EMChart_Chart;
		private global::DevExpress.XtraEditors.PanelControl panelControl1;
		private global::DevExpress.XtraEditors.TextEdit textEdit1;
		private global::DevExpress.XtraEditors.CheckEdit checkAllEdit;
		private global::DevExpress.XtraEditors.CheckedListBoxControl chklstBoxChartControl;
		private global::DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
		private global::System.Windows.Forms.Panel panel1;
		private global::DevExpress.XtraEditors.CheckEdit unCheckAllEdit;

		private void InitializeComponent() {
			this.EMChart_Chart = new global::EmGraph.EMChart.EMChart();
			this.panelControl1 = new global::DevExpress.XtraEditors.PanelControl();
			this.chklstBoxChartControl = new global::DevExpress.XtraEditors.CheckedListBoxControl();
			this.panel1 = new global::System.Windows.Forms.Panel();
			this.unCheckAllEdit = new global::DevExpress.XtraEditors.CheckEdit();
			this.checkAllEdit = new global::DevExpress.XtraEditors.CheckEdit();
			this.textEdit1 = new global::DevExpress.XtraEditors.TextEdit();
			this.splitContainerControl1 = new global::DevExpress.XtraEditors.SplitContainerControl();
			this.panelControl1.BeginInit();
			this.panelControl1.SuspendLayout();
			this.chklstBoxChartControl.BeginInit();
			this.panel1.SuspendLayout();
			this.unCheckAllEdit.Properties.BeginInit();
			this.checkAllEdit.Properties.BeginInit();
			this.textEdit1.Properties.BeginInit();
			this.splitContainerControl1.BeginInit();
			this.splitContainerControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// EMChart_Chart
			// 
			this.EMChart_Chart.AllowCustomizeAxisAndTitle = true;
			this.EMChart_Chart.Alpha = 0D;
			this.EMChart_Chart.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
			this.EMChart_Chart.Beta = 0D;
			this.EMChart_Chart.ChartType = global::EmGraph.ChartType.Tzxs;
			this.EMChart_Chart.DataTable = null;
			this.EMChart_Chart.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.EMChart_Chart.GridRatio = 0.3F;
			this.EMChart_Chart.ifShowSourceFrom = false;
			this.EMChart_Chart.IsAutoColorForSeries = true;
			this.EMChart_Chart.IsChangeSelectPannelColor = false;
			this.EMChart_Chart.IsCutomerShapZoomingWithChart = false;
			this.EMChart_Chart.IsEnableHZoom = true;
			this.EMChart_Chart.IsEnableVZoom = true;
			this.EMChart_Chart.IsEnableWheelZoom = false;
			this.EMChart_Chart.IsGridAutoColWith = true;
			this.EMChart_Chart.IsGridAutoRowHeight = true;
			this.EMChart_Chart.IsIgnoreMissingValue = true;
			this.EMChart_Chart.IsInBiaxialStatus = false;
			this.EMChart_Chart.IsLimitCustomerShapeInChartRect = false;
			this.EMChart_Chart.IsLogarithmic = false;
			this.EMChart_Chart.IsMultiSingleMapEnable = false;
			this.EMChart_Chart.IsPieChartEnable = true;
			this.EMChart_Chart.IsPieChartVisible = true;
			this.EMChart_Chart.IsScientificNotation = false;
			this.EMChart_Chart.IsSetNullValueToZero = false;
			this.EMChart_Chart.IsSettingTitle = false;
			this.EMChart_Chart.IsShowBorder = false;
			this.EMChart_Chart.IsShowContextMenu = false;
			this.EMChart_Chart.IsShowDoubleYAxis = false;
			this.EMChart_Chart.IsShowFirstYAxis = true;
			this.EMChart_Chart.IsShowGridLines = false;
			this.EMChart_Chart.IsShowGridView = false;
			this.EMChart_Chart.IsShowItemTip = false;
			this.EMChart_Chart.IsShowItemTipWithRefresh = false;
			this.EMChart_Chart.IsShowLegend = false;
			this.EMChart_Chart.IsShowLegendCheckBox = true;
			this.EMChart_Chart.IsShowMaxMinValue = false;
			this.EMChart_Chart.IsShowMaxMinValueWithRefresh = false;
			this.EMChart_Chart.IsShowPaneBorder = true;
			this.EMChart_Chart.IsShowPointValues = true;
			this.EMChart_Chart.IsShowToolbar = true;
			this.EMChart_Chart.IsShowXAxisTile = true;
			this.EMChart_Chart.IsShowY2AxisTitle = true;
			this.EMChart_Chart.IsShowYAxisTile = true;
			this.EMChart_Chart.IsUseSeriesType = false;
			this.EMChart_Chart.IsUseSeriesTypeNotAffectOtherButton = false;
			this.EMChart_Chart.IsZeroLine = true;
			this.EMChart_Chart.LegendPosition = global::EmGraph.LegendPos.Null;
			this.EMChart_Chart.Location = new global::System.Drawing.Point(0, 0);
			this.EMChart_Chart.Name = "EMChart_Chart";
			this.EMChart_Chart.PaneColumnCount = 2;
			this.EMChart_Chart.PaneLayout = global::EmGraph.PaneLayout.HalfByHalf;
			this.EMChart_Chart.PaneRowCount = 2;
			this.EMChart_Chart.SeriesInfos = null;
			this.EMChart_Chart.Size = new global::System.Drawing.Size(766, 389);
			this.EMChart_Chart.Sort = null;
			this.EMChart_Chart.TabIndex = 0;
			this.EMChart_Chart.XAxisColumnName = null;
			this.EMChart_Chart.XAxisDataType = global::EmGraph.AxisType.Numeric;
			this.EMChart_Chart.XAxisFormat = "f1";
			this.EMChart_Chart.XAxisFormatWithRefresh = "f1";
			this.EMChart_Chart.Y2AxisColumnName = null;
			this.EMChart_Chart.Y2AxisFormat = null;
			this.EMChart_Chart.YAxisColumnName = null;
			this.EMChart_Chart.YAxisDataType = global::EmGraph.AxisType.Numeric;
			this.EMChart_Chart.YAxisFormat = "f1";
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.panelControl1.Controls.Add(this.chklstBoxChartControl);
			this.panelControl1.Controls.Add(this.panel1);
			this.panelControl1.Controls.Add(this.textEdit1);
			this.panelControl1.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new global::System.Drawing.Point(0, 0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new global::System.Drawing.Size(237, 389);
			this.panelControl1.TabIndex = 1;
			// 
			// chklstBoxChartControl
			// 
			this.chklstBoxChartControl.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.chklstBoxChartControl.CheckOnClick = true;
			this.chklstBoxChartControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.chklstBoxChartControl.Location = new global::System.Drawing.Point(2, 21);
			this.chklstBoxChartControl.Name = "chklstBoxChartControl";
			this.chklstBoxChartControl.Size = new global::System.Drawing.Size(233, 347);
			this.chklstBoxChartControl.TabIndex = 6;
			// 
			// panel1
			// 
			this.panel1.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
			this.panel1.Controls.Add(this.unCheckAllEdit);
			this.panel1.Controls.Add(this.checkAllEdit);
			this.panel1.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new global::System.Drawing.Point(2, 368);
			this.panel1.Name = "panel1";
			this.panel1.Size = new global::System.Drawing.Size(233, 19);
			this.panel1.TabIndex = 7;
			// 
			// unCheckAllEdit
			// 
			this.unCheckAllEdit.Dock = global::System.Windows.Forms.DockStyle.Right;
			this.unCheckAllEdit.Location = new global::System.Drawing.Point(146, 0);
			this.unCheckAllEdit.Name = "unCheckAllEdit";
			this.unCheckAllEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
			this.unCheckAllEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Black;
			this.unCheckAllEdit.Properties.Appearance.Options.UseBackColor = true;
			this.unCheckAllEdit.Properties.Appearance.Options.UseForeColor = true;
			this.unCheckAllEdit.Properties.Caption = "全部不选中";
			this.unCheckAllEdit.Size = new global::System.Drawing.Size(87, 19);
			this.unCheckAllEdit.TabIndex = 6;
			this.unCheckAllEdit.CheckedChanged += new global::System.EventHandler(this.unCheckAllEdit_CheckedChanged);
			// 
			// checkAllEdit
			// 
			this.checkAllEdit.Dock = global::System.Windows.Forms.DockStyle.Left;
			this.checkAllEdit.Location = new global::System.Drawing.Point(0, 0);
			this.checkAllEdit.Name = "checkAllEdit";
			this.checkAllEdit.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
			this.checkAllEdit.Properties.Appearance.ForeColor = global::System.Drawing.Color.Black;
			this.checkAllEdit.Properties.Appearance.Options.UseBackColor = true;
			this.checkAllEdit.Properties.Appearance.Options.UseForeColor = true;
			this.checkAllEdit.Properties.Caption = "全部选中";
			this.checkAllEdit.Size = new global::System.Drawing.Size(87, 19);
			this.checkAllEdit.TabIndex = 5;
			this.checkAllEdit.CheckedChanged += new global::System.EventHandler(this.checkAllEdit_CheckedChanged);
			// 
			// textEdit1
			// 
			this.textEdit1.Dock = global::System.Windows.Forms.DockStyle.Top;
			this.textEdit1.EditValue = "图形指标";
			this.textEdit1.Enabled = false;
			this.textEdit1.Location = new global::System.Drawing.Point(2, 2);
			this.textEdit1.Name = "textEdit1";
			this.textEdit1.Properties.Appearance.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
			this.textEdit1.Properties.Appearance.ForeColor = global::System.Drawing.Color.Black;
			this.textEdit1.Properties.Appearance.Options.UseBackColor = true;
			this.textEdit1.Properties.Appearance.Options.UseForeColor = true;
			this.textEdit1.Properties.AppearanceReadOnly.Options.UseTextOptions = true;
			this.textEdit1.Properties.AppearanceReadOnly.TextOptions.HAlignment = global::DevExpress.Utils.HorzAlignment.Center;
			this.textEdit1.Properties.BorderStyle = global::DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.textEdit1.Properties.ReadOnly = true;
			this.textEdit1.Size = new global::System.Drawing.Size(233, 19);
			this.textEdit1.TabIndex = 4;
			this.textEdit1.TabStop = false;
			// 
			// splitContainerControl1
			// 
			this.splitContainerControl1.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this.splitContainerControl1.FixedPanel = global::DevExpress.XtraEditors.SplitFixedPanel.Panel2;
			this.splitContainerControl1.Location = new global::System.Drawing.Point(0, 0);
			this.splitContainerControl1.Name = "splitContainerControl1";
			this.splitContainerControl1.Panel1.Controls.Add(this.EMChart_Chart);
			this.splitContainerControl1.Panel1.Text = "Panel1";
			this.splitContainerControl1.Panel2.Controls.Add(this.panelControl1);
			this.splitContainerControl1.Panel2.Text = "Panel2";
			this.splitContainerControl1.Size = new global::System.Drawing.Size(1008, 389);
			this.splitContainerControl1.SplitterPosition = 237;
			this.splitContainerControl1.TabIndex = 2;
			this.splitContainerControl1.Text = "splitContainerControl1";
			// 
			// ChartControl
			// 
			this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(214)))), ((int)(((byte)(214)))));
			this.Controls.Add(this.splitContainerControl1);
			this.Name = "ChartControl";
			this.Size = new global::System.Drawing.Size(1008, 389);
			this.panelControl1.EndInit();
			this.panelControl1.ResumeLayout(false);
			this.chklstBoxChartControl.EndInit();
			this.panel1.ResumeLayout(false);
			this.unCheckAllEdit.Properties.EndInit();
			this.checkAllEdit.Properties.EndInit();
			this.textEdit1.Properties.EndInit();
			this.splitContainerControl1.EndInit();
			this.splitContainerControl1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
#pragma warning restore 108,114
