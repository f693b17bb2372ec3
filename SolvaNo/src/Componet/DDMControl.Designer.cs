using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace SolvaNo.Componet
{
	public partial class DDMControl : CyriTo.ControlBase,
		PriroVel.ISecurityCallBack
	{
		#region Designer generated code
		
		/// <summary>
		/// Required by the Windows Form Designer.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bar1 = new DevExpress.XtraBars.Bar();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.grdResultControl = new DevExpress.XtraGrid.GridControl();
			this.grvResultView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.cName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.cDefaultValue = new DevExpress.XtraGrid.Columns.GridColumn();
			this.cSceneValue1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.cSceneValue2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.panelControl2 = new DevExpress.XtraEditors.GroupControl();
			this.lblTip = new System.Windows.Forms.Label();
			this.lblSecurityName = new System.Windows.Forms.Label();
			this.startRunButton = new DevExpress.XtraEditors.SimpleButton();
			this.securityCodeButtonEdit = new DevExpress.XtraEditors.ButtonEdit();
			this.emLabelControl1 = new System.Windows.Forms.Label();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
			this.emPanelControl5 = new DevExpress.XtraEditors.GroupControl();
			this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
			this.panelControl5 = new DevExpress.XtraEditors.GroupControl();
			this.txtCapitalCostScene2 = new System.Windows.Forms.Label();
			this.txtExpStableBebefitIncRateScene2 = new DevExpress.XtraEditors.TextEdit();
			this.txtTranIncrStageYearScene2 = new DevExpress.XtraEditors.TextEdit();
			this.txtOutsizedIncrStageYearScene2 = new DevExpress.XtraEditors.TextEdit();
			this.txtExpBebefitIncRateScene2 = new DevExpress.XtraEditors.TextEdit();
			this.txtBetaSceneEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.txtMarketRateSceneEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.txtYearProfitPerShareSceneEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.txtCostSceneEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.emLabelControl3 = new System.Windows.Forms.Label();
			this.txtNoRiskRateSceneEdit2 = new DevExpress.XtraEditors.TextEdit();
			this.txtPremiumpriceScene2 = new DevExpress.XtraEditors.TextEdit();
			this.panelControl4 = new DevExpress.XtraEditors.GroupControl();
			this.txtCapitalCostScene1 = new System.Windows.Forms.Label();
			this.txtExpStableBebefitIncRateScene1 = new DevExpress.XtraEditors.TextEdit();
			this.txtTranIncrStageYearScene1 = new DevExpress.XtraEditors.TextEdit();
			this.txtOutsizedIncrStageYearScene1 = new DevExpress.XtraEditors.TextEdit();
			this.txtExpBebefitIncRateScene1 = new DevExpress.XtraEditors.TextEdit();
			this.txtBetaSceneEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.txtPremiumpriceScene1 = new DevExpress.XtraEditors.TextEdit();
			this.txtYearProfitPerShareSceneEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.txtCostSceneEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.emLabelControl2 = new System.Windows.Forms.Label();
			this.txtNoRiskRateSceneEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.txtMarketRateSceneEdit1 = new DevExpress.XtraEditors.TextEdit();
			this.panelControl3 = new DevExpress.XtraEditors.GroupControl();
			this.txtExpStableBebefitIncRateDefault = new DevExpress.XtraEditors.TextEdit();
			this.txtTranIncrStageYearDefault = new DevExpress.XtraEditors.TextEdit();
			this.txtOutsizedIncrStageYearDefault = new DevExpress.XtraEditors.TextEdit();
			this.txtExpBebefitIncRateDefault = new DevExpress.XtraEditors.TextEdit();
			this.txtCapitalCostDefault = new System.Windows.Forms.Label();
			this.txtPremiumPriceDefault = new System.Windows.Forms.Label();
			this.txtMarketRateDefaultEdit = new DevExpress.XtraEditors.TextEdit();
			this.txtYearProfitPerShareDefaultEdit = new DevExpress.XtraEditors.TextEdit();
			this.txtCostDefaultEdit = new DevExpress.XtraEditors.TextEdit();
			this.emLabelControl18 = new System.Windows.Forms.Label();
			this.txtNoRiskRateDefaultEdit = new DevExpress.XtraEditors.TextEdit();
			this.txtBetaDefaultEdit = new DevExpress.XtraEditors.TextEdit();
			this.panelControl6 = new DevExpress.XtraEditors.GroupControl();
			this.lblExpStableBebefitIncRate = new System.Windows.Forms.Label();
			this.lblTranIncrStageYear = new System.Windows.Forms.Label();
			this.lblOutsizedIncrStageYear = new System.Windows.Forms.Label();
			this.lblExpBebefitIncRate = new System.Windows.Forms.Label();
			this.emLabelControl7 = new System.Windows.Forms.Label();
			this.emLabelControl5 = new System.Windows.Forms.Label();
			this.emLabelControl6 = new System.Windows.Forms.Label();
			this.cmbBetaEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbMarketRateEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbNoRiskRateEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbYearProfitPerShareEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.cmbCostEdit = new DevExpress.XtraEditors.ComboBoxEdit();
			this.emLabelControl11 = new System.Windows.Forms.Label();
			this.emLabelControl4 = new System.Windows.Forms.Label();
			this.emLabelControl8 = new System.Windows.Forms.Label();
			this.emLabelControl9 = new System.Windows.Forms.Label();
			this.emLabelControl10 = new System.Windows.Forms.Label();
			this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
			this.bar3 = new DevExpress.XtraBars.Bar();
			this.zeroIncreaseButton = new DevExpress.XtraBars.BarButtonItem();
			this.stableIncreaseButton = new DevExpress.XtraBars.BarButtonItem();
			this.stageIncreaseButton = new DevExpress.XtraBars.BarButtonItem();
			this.excelButton = new DevExpress.XtraBars.BarButtonItem();
			this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
			this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
			this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
			this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.barButtonHelp = new DevExpress.XtraBars.BarButtonItem();
			this.tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdResultControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grvResultView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
			this.panelControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.securityCodeButtonEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.emPanelControl5)).BeginInit();
			this.emPanelControl5.SuspendLayout();
			this.tableLayoutPanel3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).BeginInit();
			this.panelControl5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExpStableBebefitIncRateScene2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTranIncrStageYearScene2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOutsizedIncrStageYearScene2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpBebefitIncRateScene2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBetaSceneEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarketRateSceneEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtYearProfitPerShareSceneEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCostSceneEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoRiskRateSceneEdit2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPremiumpriceScene2.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
			this.panelControl4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExpStableBebefitIncRateScene1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTranIncrStageYearScene1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOutsizedIncrStageYearScene1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpBebefitIncRateScene1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBetaSceneEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPremiumpriceScene1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtYearProfitPerShareSceneEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCostSceneEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoRiskRateSceneEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarketRateSceneEdit1.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
			this.panelControl3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExpStableBebefitIncRateDefault.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTranIncrStageYearDefault.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOutsizedIncrStageYearDefault.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpBebefitIncRateDefault.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarketRateDefaultEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtYearProfitPerShareDefaultEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCostDefaultEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoRiskRateDefaultEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBetaDefaultEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).BeginInit();
			this.panelControl6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbBetaEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMarketRateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbNoRiskRateEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbYearProfitPerShareEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbCostEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
			this.SuspendLayout();
			// 
			// bar1
			// 
			this.bar1.BarName = "Main menu";
			this.bar1.DockCol = 0;
			this.bar1.DockRow = 0;
			this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar1.OptionsBar.AllowQuickCustomization = false;
			this.bar1.OptionsBar.RotateWhenVertical = false;
			this.bar1.OptionsBar.UseWholeRow = true;
			this.bar1.Text = "Main menu";
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.grdResultControl, 0, 2);
			this.tableLayoutPanel1.Controls.Add(this.panelControl2, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.panelControl1, 0, 1);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 29);
			this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 3;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 360F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(1100, 571);
			this.tableLayoutPanel1.TabIndex = 4;
			// 
			// grdResultControl
			// 
			this.grdResultControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grdResultControl.Location = new System.Drawing.Point(1, 426);
			this.grdResultControl.MainView = this.grvResultView;
			this.grdResultControl.Margin = new System.Windows.Forms.Padding(1, 1, 1, 0);
			this.grdResultControl.Name = "grdResultControl";
			this.grdResultControl.Size = new System.Drawing.Size(1098, 145);
			this.grdResultControl.TabIndex = 88;
			this.grdResultControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvResultView});
			// 
			// grvResultView
			// 
			this.grvResultView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.grvResultView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.cName,
            this.cDefaultValue,
            this.cSceneValue1,
            this.cSceneValue2});
			this.grvResultView.GridControl = this.grdResultControl;
			this.grvResultView.Name = "grvResultView";
			this.grvResultView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.grvResultView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.grvResultView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
			this.grvResultView.OptionsBehavior.ReadOnly = true;
			this.grvResultView.OptionsView.ShowColumnHeaders = false;
			this.grvResultView.OptionsView.ShowGroupPanel = false;
			this.grvResultView.OptionsView.ShowIndicator = false;
			this.grvResultView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Never;
			this.grvResultView.LostFocus += new System.EventHandler(this.grvResultView_LostFocus);
			this.grvResultView.GotFocus += new System.EventHandler(this.grvResultView_GotFocus);
			// 
			// cName
			// 
			this.cName.Caption = "名称";
			this.cName.FieldName = "cName";
			this.cName.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Left;
			this.cName.Name = "cName";
			this.cName.OptionsColumn.AllowEdit = false;
			this.cName.OptionsColumn.AllowMove = false;
			this.cName.OptionsColumn.AllowSize = false;
			this.cName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.cName.OptionsColumn.FixedWidth = true;
			this.cName.OptionsColumn.ReadOnly = true;
			this.cName.OptionsColumn.TabStop = false;
			this.cName.Visible = true;
			this.cName.VisibleIndex = 0;
			this.cName.Width = 330;
			// 
			// cDefaultValue
			// 
			this.cDefaultValue.AppearanceCell.Options.UseTextOptions = true;
			this.cDefaultValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.cDefaultValue.Caption = "默认";
			this.cDefaultValue.FieldName = "cDefaultValue";
			this.cDefaultValue.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
			this.cDefaultValue.Name = "cDefaultValue";
			this.cDefaultValue.OptionsColumn.AllowEdit = false;
			this.cDefaultValue.OptionsColumn.AllowMove = false;
			this.cDefaultValue.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.cDefaultValue.OptionsColumn.ReadOnly = true;
			this.cDefaultValue.Visible = true;
			this.cDefaultValue.VisibleIndex = 1;
			this.cDefaultValue.Width = 254;
			// 
			// cSceneValue1
			// 
			this.cSceneValue1.AppearanceCell.Options.UseTextOptions = true;
			this.cSceneValue1.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.cSceneValue1.Caption = "情景1";
			this.cSceneValue1.FieldName = "cSceneValue1";
			this.cSceneValue1.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
			this.cSceneValue1.Name = "cSceneValue1";
			this.cSceneValue1.OptionsColumn.AllowEdit = false;
			this.cSceneValue1.OptionsColumn.AllowMove = false;
			this.cSceneValue1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.cSceneValue1.OptionsColumn.ReadOnly = true;
			this.cSceneValue1.Visible = true;
			this.cSceneValue1.VisibleIndex = 2;
			this.cSceneValue1.Width = 254;
			// 
			// cSceneValue2
			// 
			this.cSceneValue2.AppearanceCell.Options.UseTextOptions = true;
			this.cSceneValue2.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.cSceneValue2.Caption = "情景2";
			this.cSceneValue2.FieldName = "cSceneValue2";
			this.cSceneValue2.Fixed = DevExpress.XtraGrid.Columns.FixedStyle.Right;
			this.cSceneValue2.Name = "cSceneValue2";
			this.cSceneValue2.OptionsColumn.AllowEdit = false;
			this.cSceneValue2.OptionsColumn.AllowMove = false;
			this.cSceneValue2.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			this.cSceneValue2.OptionsColumn.ReadOnly = true;
			this.cSceneValue2.Visible = true;
			this.cSceneValue2.VisibleIndex = 3;
			this.cSceneValue2.Width = 254;
			// 
			// panelControl2
			// 
			this.panelControl2.Appearance.BackColor = Color.Transparent;
			this.panelControl2.Appearance.Options.UseBackColor = true;
			this.panelControl2.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
			this.panelControl2.Controls.Add(this.lblTip);
			this.panelControl2.Controls.Add(this.lblSecurityName);
			this.panelControl2.Controls.Add(this.startRunButton);
			this.panelControl2.Controls.Add(this.securityCodeButtonEdit);
			this.panelControl2.Controls.Add(this.emLabelControl1);
			this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl2.Location = new System.Drawing.Point(1, 0);
			this.panelControl2.Margin = new System.Windows.Forms.Padding(1, 0, 1, 1);
			this.panelControl2.Name = "panelControl2";
			this.panelControl2.ShowCaption = false;
			this.panelControl2.Size = new System.Drawing.Size(1098, 64);
			this.panelControl2.TabIndex = 87;
			// 
			// lblTip
			// 
			this.lblTip.AutoSize = true;
			this.lblTip.Font = new System.Drawing.Font("宋体", 9F);
			this.lblTip.ForeColor = System.Drawing.Color.Red;
			this.lblTip.Location = new System.Drawing.Point(500, 27);
			this.lblTip.Name = "lblTip";
			this.lblTip.Size = new System.Drawing.Size(0, 12);
			this.lblTip.TabIndex = 61;
			// 
			// lblSecurityName
			// 
			this.lblSecurityName.AutoSize = true;
			this.lblSecurityName.Font = new System.Drawing.Font("宋体", 9F);
			this.lblSecurityName.Location = new System.Drawing.Point(245, 27);
			this.lblSecurityName.Name = "lblSecurityName";
			this.lblSecurityName.Size = new System.Drawing.Size(0, 12);
			this.lblSecurityName.TabIndex = 60;
			// 
			// startRunButton
			// 
			this.startRunButton.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
			this.startRunButton.Location = new System.Drawing.Point(407, 21);
			this.startRunButton.Name = "startRunButton";
			this.startRunButton.Size = new System.Drawing.Size(80, 24);
			this.startRunButton.TabIndex = 2;
			this.startRunButton.Text = "重新计算";
			// 
			// securityCodeButtonEdit
			// 
			this.securityCodeButtonEdit.Location = new System.Drawing.Point(111, 23);
			this.securityCodeButtonEdit.Name = "securityCodeButtonEdit";
			this.securityCodeButtonEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.securityCodeButtonEdit.Properties.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			this.securityCodeButtonEdit.Size = new System.Drawing.Size(129, 21);
			this.securityCodeButtonEdit.TabIndex = 1;
			// 
			// emLabelControl1
			// 
			this.emLabelControl1.AutoSize = true;
			this.emLabelControl1.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl1.Location = new System.Drawing.Point(26, 26);
			this.emLabelControl1.Name = "emLabelControl1";
			this.emLabelControl1.Size = new System.Drawing.Size(53, 12);
			this.emLabelControl1.TabIndex = 57;
			this.emLabelControl1.Text = "股票代码";
			// 
			// panelControl1
			// 
			this.panelControl1.Appearance.BackColor = SystemColors.Control;
			this.panelControl1.Appearance.Options.UseBackColor = true;
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.emPanelControl5);
			this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl1.Location = new System.Drawing.Point(0, 65);
			this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl1.Name = "panelControl1";
			this.panelControl1.Size = new System.Drawing.Size(1100, 360);
			this.panelControl1.TabIndex = 0;
			// 
			// emPanelControl5
			// 
			this.emPanelControl5.Appearance.BackColor = Color.Transparent;
			this.emPanelControl5.Appearance.Options.UseBackColor = true;
			this.emPanelControl5.Controls.Add(this.tableLayoutPanel3);
			this.emPanelControl5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.emPanelControl5.Location = new System.Drawing.Point(0, 0);
			this.emPanelControl5.Margin = new System.Windows.Forms.Padding(1, 0, 1, 0);
			this.emPanelControl5.Name = "emPanelControl5";
			this.emPanelControl5.ShowCaption = false;
			this.emPanelControl5.Size = new System.Drawing.Size(1100, 360);
			this.emPanelControl5.TabIndex = 2;
			// 
			// tableLayoutPanel3
			// 
			this.tableLayoutPanel3.ColumnCount = 4;
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
			this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
			this.tableLayoutPanel3.Controls.Add(this.panelControl5, 3, 0);
			this.tableLayoutPanel3.Controls.Add(this.panelControl4, 2, 0);
			this.tableLayoutPanel3.Controls.Add(this.panelControl3, 1, 0);
			this.tableLayoutPanel3.Controls.Add(this.panelControl6, 0, 0);
			this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel3.Location = new System.Drawing.Point(2, 2);
			this.tableLayoutPanel3.Name = "tableLayoutPanel3";
			this.tableLayoutPanel3.RowCount = 1;
			this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel3.Size = new System.Drawing.Size(1096, 356);
			this.tableLayoutPanel3.TabIndex = 1;
			// 
			// panelControl5
			// 
			this.panelControl5.Appearance.BackColor = Color.Transparent;
			this.panelControl5.Appearance.Options.UseBackColor = true;
			this.panelControl5.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl5.Controls.Add(this.txtCapitalCostScene2);
			this.panelControl5.Controls.Add(this.txtExpStableBebefitIncRateScene2);
			this.panelControl5.Controls.Add(this.txtTranIncrStageYearScene2);
			this.panelControl5.Controls.Add(this.txtOutsizedIncrStageYearScene2);
			this.panelControl5.Controls.Add(this.txtExpBebefitIncRateScene2);
			this.panelControl5.Controls.Add(this.txtBetaSceneEdit2);
			this.panelControl5.Controls.Add(this.txtMarketRateSceneEdit2);
			this.panelControl5.Controls.Add(this.txtYearProfitPerShareSceneEdit2);
			this.panelControl5.Controls.Add(this.txtCostSceneEdit2);
			this.panelControl5.Controls.Add(this.emLabelControl3);
			this.panelControl5.Controls.Add(this.txtNoRiskRateSceneEdit2);
			this.panelControl5.Controls.Add(this.txtPremiumpriceScene2);
			this.panelControl5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl5.Location = new System.Drawing.Point(854, 0);
			this.panelControl5.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl5.Name = "panelControl5";
			this.panelControl5.ShowCaption = false;
			this.panelControl5.Size = new System.Drawing.Size(242, 356);
			this.panelControl5.TabIndex = 10;
			// 
			// txtCapitalCostScene2
			// 
			this.txtCapitalCostScene2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCapitalCostScene2.Location = new System.Drawing.Point(26, 186);
			this.txtCapitalCostScene2.Name = "txtCapitalCostScene2";
			this.txtCapitalCostScene2.Size = new System.Drawing.Size(140, 21);
			this.txtCapitalCostScene2.TabIndex = 98;
			this.txtCapitalCostScene2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtExpStableBebefitIncRateScene2
			// 
			this.txtExpStableBebefitIncRateScene2.EditValue = "0.00";
			this.txtExpStableBebefitIncRateScene2.Location = new System.Drawing.Point(26, 285);
			this.txtExpStableBebefitIncRateScene2.Name = "txtExpStableBebefitIncRateScene2";
			this.txtExpStableBebefitIncRateScene2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtExpStableBebefitIncRateScene2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtExpStableBebefitIncRateScene2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtExpStableBebefitIncRateScene2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtExpStableBebefitIncRateScene2.Properties.Mask.EditMask = "n2";
			this.txtExpStableBebefitIncRateScene2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtExpStableBebefitIncRateScene2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtExpStableBebefitIncRateScene2.Size = new System.Drawing.Size(140, 21);
			this.txtExpStableBebefitIncRateScene2.TabIndex = 10;
			this.txtExpStableBebefitIncRateScene2.Visible = false;
			// 
			// txtTranIncrStageYearScene2
			// 
			this.txtTranIncrStageYearScene2.EditValue = "0";
			this.txtTranIncrStageYearScene2.Location = new System.Drawing.Point(26, 260);
			this.txtTranIncrStageYearScene2.Name = "txtTranIncrStageYearScene2";
			this.txtTranIncrStageYearScene2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtTranIncrStageYearScene2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtTranIncrStageYearScene2.Properties.DisplayFormat.FormatString = "#,##0";
			this.txtTranIncrStageYearScene2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtTranIncrStageYearScene2.Properties.Mask.EditMask = "n0";
			this.txtTranIncrStageYearScene2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtTranIncrStageYearScene2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtTranIncrStageYearScene2.Size = new System.Drawing.Size(140, 21);
			this.txtTranIncrStageYearScene2.TabIndex = 9;
			this.txtTranIncrStageYearScene2.Visible = false;
			// 
			// txtOutsizedIncrStageYearScene2
			// 
			this.txtOutsizedIncrStageYearScene2.EditValue = "0";
			this.txtOutsizedIncrStageYearScene2.Location = new System.Drawing.Point(26, 235);
			this.txtOutsizedIncrStageYearScene2.Name = "txtOutsizedIncrStageYearScene2";
			this.txtOutsizedIncrStageYearScene2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtOutsizedIncrStageYearScene2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtOutsizedIncrStageYearScene2.Properties.DisplayFormat.FormatString = "#,##0";
			this.txtOutsizedIncrStageYearScene2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtOutsizedIncrStageYearScene2.Properties.Mask.EditMask = "n0";
			this.txtOutsizedIncrStageYearScene2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtOutsizedIncrStageYearScene2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtOutsizedIncrStageYearScene2.Size = new System.Drawing.Size(140, 21);
			this.txtOutsizedIncrStageYearScene2.TabIndex = 8;
			this.txtOutsizedIncrStageYearScene2.Visible = false;
			// 
			// txtExpBebefitIncRateScene2
			// 
			this.txtExpBebefitIncRateScene2.EditValue = "0.00";
			this.txtExpBebefitIncRateScene2.Location = new System.Drawing.Point(26, 210);
			this.txtExpBebefitIncRateScene2.Name = "txtExpBebefitIncRateScene2";
			this.txtExpBebefitIncRateScene2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtExpBebefitIncRateScene2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtExpBebefitIncRateScene2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtExpBebefitIncRateScene2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtExpBebefitIncRateScene2.Properties.Mask.EditMask = "n2";
			this.txtExpBebefitIncRateScene2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtExpBebefitIncRateScene2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtExpBebefitIncRateScene2.Size = new System.Drawing.Size(140, 21);
			this.txtExpBebefitIncRateScene2.TabIndex = 7;
			this.txtExpBebefitIncRateScene2.Visible = false;
			// 
			// txtBetaSceneEdit2
			// 
			this.txtBetaSceneEdit2.EditValue = "0.00";
			this.txtBetaSceneEdit2.Location = new System.Drawing.Point(26, 135);
			this.txtBetaSceneEdit2.Name = "txtBetaSceneEdit2";
			this.txtBetaSceneEdit2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtBetaSceneEdit2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtBetaSceneEdit2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtBetaSceneEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBetaSceneEdit2.Properties.Mask.EditMask = "n2";
			this.txtBetaSceneEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtBetaSceneEdit2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtBetaSceneEdit2.Size = new System.Drawing.Size(140, 21);
			this.txtBetaSceneEdit2.TabIndex = 5;
			// 
			// txtMarketRateSceneEdit2
			// 
			this.txtMarketRateSceneEdit2.EditValue = "0.00";
			this.txtMarketRateSceneEdit2.Location = new System.Drawing.Point(26, 110);
			this.txtMarketRateSceneEdit2.Name = "txtMarketRateSceneEdit2";
			this.txtMarketRateSceneEdit2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtMarketRateSceneEdit2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtMarketRateSceneEdit2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtMarketRateSceneEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtMarketRateSceneEdit2.Properties.Mask.EditMask = "n2";
			this.txtMarketRateSceneEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtMarketRateSceneEdit2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtMarketRateSceneEdit2.Size = new System.Drawing.Size(140, 21);
			this.txtMarketRateSceneEdit2.TabIndex = 4;
			// 
			// txtYearProfitPerShareSceneEdit2
			// 
			this.txtYearProfitPerShareSceneEdit2.EditValue = "0.00";
			this.txtYearProfitPerShareSceneEdit2.Location = new System.Drawing.Point(26, 56);
			this.txtYearProfitPerShareSceneEdit2.Name = "txtYearProfitPerShareSceneEdit2";
			this.txtYearProfitPerShareSceneEdit2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtYearProfitPerShareSceneEdit2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtYearProfitPerShareSceneEdit2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtYearProfitPerShareSceneEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtYearProfitPerShareSceneEdit2.Properties.Mask.EditMask = "n2";
			this.txtYearProfitPerShareSceneEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtYearProfitPerShareSceneEdit2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtYearProfitPerShareSceneEdit2.Size = new System.Drawing.Size(140, 21);
			this.txtYearProfitPerShareSceneEdit2.TabIndex = 2;
			// 
			// txtCostSceneEdit2
			// 
			this.txtCostSceneEdit2.EditValue = "0.00";
			this.txtCostSceneEdit2.Location = new System.Drawing.Point(26, 30);
			this.txtCostSceneEdit2.Name = "txtCostSceneEdit2";
			this.txtCostSceneEdit2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtCostSceneEdit2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtCostSceneEdit2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtCostSceneEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtCostSceneEdit2.Properties.Mask.EditMask = "n2";
			this.txtCostSceneEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtCostSceneEdit2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtCostSceneEdit2.Size = new System.Drawing.Size(140, 21);
			this.txtCostSceneEdit2.TabIndex = 1;
			// 
			// emLabelControl3
			// 
			this.emLabelControl3.AutoSize = true;
			this.emLabelControl3.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl3.Location = new System.Drawing.Point(69, 8);
			this.emLabelControl3.Name = "emLabelControl3";
			this.emLabelControl3.Size = new System.Drawing.Size(35, 12);
			this.emLabelControl3.TabIndex = 89;
			this.emLabelControl3.Text = "情景2";
			// 
			// txtNoRiskRateSceneEdit2
			// 
			this.txtNoRiskRateSceneEdit2.EditValue = "0.00";
			this.txtNoRiskRateSceneEdit2.Location = new System.Drawing.Point(26, 83);
			this.txtNoRiskRateSceneEdit2.Name = "txtNoRiskRateSceneEdit2";
			this.txtNoRiskRateSceneEdit2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtNoRiskRateSceneEdit2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtNoRiskRateSceneEdit2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtNoRiskRateSceneEdit2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtNoRiskRateSceneEdit2.Properties.Mask.EditMask = "n2";
			this.txtNoRiskRateSceneEdit2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtNoRiskRateSceneEdit2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtNoRiskRateSceneEdit2.Size = new System.Drawing.Size(140, 21);
			this.txtNoRiskRateSceneEdit2.TabIndex = 3;
			// 
			// txtPremiumpriceScene2
			// 
			this.txtPremiumpriceScene2.EditValue = "0.00";
			this.txtPremiumpriceScene2.Enabled = false;
			this.txtPremiumpriceScene2.Location = new System.Drawing.Point(26, 162);
			this.txtPremiumpriceScene2.Name = "txtPremiumpriceScene2";
			this.txtPremiumpriceScene2.Properties.Appearance.Options.UseTextOptions = true;
			this.txtPremiumpriceScene2.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtPremiumpriceScene2.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtPremiumpriceScene2.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtPremiumpriceScene2.Properties.Mask.EditMask = "n2";
			this.txtPremiumpriceScene2.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtPremiumpriceScene2.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtPremiumpriceScene2.Size = new System.Drawing.Size(140, 21);
			this.txtPremiumpriceScene2.TabIndex = 6;
			// 
			// panelControl4
			// 
			this.panelControl4.Appearance.BackColor = Color.Transparent;
			this.panelControl4.Appearance.Options.UseBackColor = true;
			this.panelControl4.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl4.Controls.Add(this.txtCapitalCostScene1);
			this.panelControl4.Controls.Add(this.txtExpStableBebefitIncRateScene1);
			this.panelControl4.Controls.Add(this.txtTranIncrStageYearScene1);
			this.panelControl4.Controls.Add(this.txtOutsizedIncrStageYearScene1);
			this.panelControl4.Controls.Add(this.txtExpBebefitIncRateScene1);
			this.panelControl4.Controls.Add(this.txtBetaSceneEdit1);
			this.panelControl4.Controls.Add(this.txtPremiumpriceScene1);
			this.panelControl4.Controls.Add(this.txtYearProfitPerShareSceneEdit1);
			this.panelControl4.Controls.Add(this.txtCostSceneEdit1);
			this.panelControl4.Controls.Add(this.emLabelControl2);
			this.panelControl4.Controls.Add(this.txtNoRiskRateSceneEdit1);
			this.panelControl4.Controls.Add(this.txtMarketRateSceneEdit1);
			this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl4.Location = new System.Drawing.Point(613, 0);
			this.panelControl4.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl4.Name = "panelControl4";
			this.panelControl4.ShowCaption = false;
			this.panelControl4.Size = new System.Drawing.Size(241, 356);
			this.panelControl4.TabIndex = 9;
			// 
			// txtCapitalCostScene1
			// 
			this.txtCapitalCostScene1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCapitalCostScene1.Location = new System.Drawing.Point(26, 186);
			this.txtCapitalCostScene1.Name = "txtCapitalCostScene1";
			this.txtCapitalCostScene1.Size = new System.Drawing.Size(140, 21);
			this.txtCapitalCostScene1.TabIndex = 93;
			this.txtCapitalCostScene1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtExpStableBebefitIncRateScene1
			// 
			this.txtExpStableBebefitIncRateScene1.EditValue = "0.00";
			this.txtExpStableBebefitIncRateScene1.Location = new System.Drawing.Point(26, 285);
			this.txtExpStableBebefitIncRateScene1.Name = "txtExpStableBebefitIncRateScene1";
			this.txtExpStableBebefitIncRateScene1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtExpStableBebefitIncRateScene1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtExpStableBebefitIncRateScene1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtExpStableBebefitIncRateScene1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtExpStableBebefitIncRateScene1.Properties.Mask.EditMask = "n2";
			this.txtExpStableBebefitIncRateScene1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtExpStableBebefitIncRateScene1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtExpStableBebefitIncRateScene1.Size = new System.Drawing.Size(140, 21);
			this.txtExpStableBebefitIncRateScene1.TabIndex = 10;
			this.txtExpStableBebefitIncRateScene1.Visible = false;
			// 
			// txtTranIncrStageYearScene1
			// 
			this.txtTranIncrStageYearScene1.EditValue = "0";
			this.txtTranIncrStageYearScene1.Location = new System.Drawing.Point(26, 260);
			this.txtTranIncrStageYearScene1.Name = "txtTranIncrStageYearScene1";
			this.txtTranIncrStageYearScene1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtTranIncrStageYearScene1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtTranIncrStageYearScene1.Properties.DisplayFormat.FormatString = "#,##0";
			this.txtTranIncrStageYearScene1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtTranIncrStageYearScene1.Properties.Mask.EditMask = "n0";
			this.txtTranIncrStageYearScene1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtTranIncrStageYearScene1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtTranIncrStageYearScene1.Size = new System.Drawing.Size(140, 21);
			this.txtTranIncrStageYearScene1.TabIndex = 9;
			this.txtTranIncrStageYearScene1.Visible = false;
			// 
			// txtOutsizedIncrStageYearScene1
			// 
			this.txtOutsizedIncrStageYearScene1.EditValue = "0";
			this.txtOutsizedIncrStageYearScene1.Location = new System.Drawing.Point(26, 235);
			this.txtOutsizedIncrStageYearScene1.Name = "txtOutsizedIncrStageYearScene1";
			this.txtOutsizedIncrStageYearScene1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtOutsizedIncrStageYearScene1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtOutsizedIncrStageYearScene1.Properties.DisplayFormat.FormatString = "#,##0";
			this.txtOutsizedIncrStageYearScene1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtOutsizedIncrStageYearScene1.Properties.Mask.EditMask = "n0";
			this.txtOutsizedIncrStageYearScene1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtOutsizedIncrStageYearScene1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtOutsizedIncrStageYearScene1.Size = new System.Drawing.Size(140, 21);
			this.txtOutsizedIncrStageYearScene1.TabIndex = 8;
			this.txtOutsizedIncrStageYearScene1.Visible = false;
			// 
			// txtExpBebefitIncRateScene1
			// 
			this.txtExpBebefitIncRateScene1.EditValue = "0.00";
			this.txtExpBebefitIncRateScene1.Location = new System.Drawing.Point(26, 210);
			this.txtExpBebefitIncRateScene1.Name = "txtExpBebefitIncRateScene1";
			this.txtExpBebefitIncRateScene1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtExpBebefitIncRateScene1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtExpBebefitIncRateScene1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtExpBebefitIncRateScene1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtExpBebefitIncRateScene1.Properties.Mask.EditMask = "n2";
			this.txtExpBebefitIncRateScene1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtExpBebefitIncRateScene1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtExpBebefitIncRateScene1.Size = new System.Drawing.Size(140, 21);
			this.txtExpBebefitIncRateScene1.TabIndex = 7;
			this.txtExpBebefitIncRateScene1.Visible = false;
			// 
			// txtBetaSceneEdit1
			// 
			this.txtBetaSceneEdit1.EditValue = "0.00";
			this.txtBetaSceneEdit1.Location = new System.Drawing.Point(26, 135);
			this.txtBetaSceneEdit1.Name = "txtBetaSceneEdit1";
			this.txtBetaSceneEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtBetaSceneEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtBetaSceneEdit1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtBetaSceneEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBetaSceneEdit1.Properties.Mask.EditMask = "n2";
			this.txtBetaSceneEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtBetaSceneEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtBetaSceneEdit1.Size = new System.Drawing.Size(140, 21);
			this.txtBetaSceneEdit1.TabIndex = 5;
			// 
			// txtPremiumpriceScene1
			// 
			this.txtPremiumpriceScene1.EditValue = "0.00";
			this.txtPremiumpriceScene1.Enabled = false;
			this.txtPremiumpriceScene1.Location = new System.Drawing.Point(26, 162);
			this.txtPremiumpriceScene1.Name = "txtPremiumpriceScene1";
			this.txtPremiumpriceScene1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtPremiumpriceScene1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtPremiumpriceScene1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtPremiumpriceScene1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtPremiumpriceScene1.Properties.Mask.EditMask = "n2";
			this.txtPremiumpriceScene1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtPremiumpriceScene1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtPremiumpriceScene1.Size = new System.Drawing.Size(140, 21);
			this.txtPremiumpriceScene1.TabIndex = 6;
			// 
			// txtYearProfitPerShareSceneEdit1
			// 
			this.txtYearProfitPerShareSceneEdit1.EditValue = "0.00";
			this.txtYearProfitPerShareSceneEdit1.Location = new System.Drawing.Point(26, 56);
			this.txtYearProfitPerShareSceneEdit1.Name = "txtYearProfitPerShareSceneEdit1";
			this.txtYearProfitPerShareSceneEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtYearProfitPerShareSceneEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtYearProfitPerShareSceneEdit1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtYearProfitPerShareSceneEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtYearProfitPerShareSceneEdit1.Properties.Mask.EditMask = "n2";
			this.txtYearProfitPerShareSceneEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtYearProfitPerShareSceneEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtYearProfitPerShareSceneEdit1.Size = new System.Drawing.Size(140, 21);
			this.txtYearProfitPerShareSceneEdit1.TabIndex = 2;
			// 
			// txtCostSceneEdit1
			// 
			this.txtCostSceneEdit1.EditValue = "0.00";
			this.txtCostSceneEdit1.Location = new System.Drawing.Point(26, 30);
			this.txtCostSceneEdit1.Name = "txtCostSceneEdit1";
			this.txtCostSceneEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtCostSceneEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtCostSceneEdit1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtCostSceneEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtCostSceneEdit1.Properties.Mask.EditMask = "n2";
			this.txtCostSceneEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtCostSceneEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtCostSceneEdit1.Size = new System.Drawing.Size(140, 21);
			this.txtCostSceneEdit1.TabIndex = 1;
			// 
			// emLabelControl2
			// 
			this.emLabelControl2.AutoSize = true;
			this.emLabelControl2.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl2.Location = new System.Drawing.Point(75, 8);
			this.emLabelControl2.Name = "emLabelControl2";
			this.emLabelControl2.Size = new System.Drawing.Size(35, 12);
			this.emLabelControl2.TabIndex = 88;
			this.emLabelControl2.Text = "情景1";
			// 
			// txtNoRiskRateSceneEdit1
			// 
			this.txtNoRiskRateSceneEdit1.EditValue = "0.00";
			this.txtNoRiskRateSceneEdit1.Location = new System.Drawing.Point(26, 83);
			this.txtNoRiskRateSceneEdit1.Name = "txtNoRiskRateSceneEdit1";
			this.txtNoRiskRateSceneEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtNoRiskRateSceneEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtNoRiskRateSceneEdit1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtNoRiskRateSceneEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtNoRiskRateSceneEdit1.Properties.Mask.EditMask = "n2";
			this.txtNoRiskRateSceneEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtNoRiskRateSceneEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtNoRiskRateSceneEdit1.Size = new System.Drawing.Size(140, 21);
			this.txtNoRiskRateSceneEdit1.TabIndex = 3;
			// 
			// txtMarketRateSceneEdit1
			// 
			this.txtMarketRateSceneEdit1.EditValue = "0.00";
			this.txtMarketRateSceneEdit1.Location = new System.Drawing.Point(26, 110);
			this.txtMarketRateSceneEdit1.Name = "txtMarketRateSceneEdit1";
			this.txtMarketRateSceneEdit1.Properties.Appearance.Options.UseTextOptions = true;
			this.txtMarketRateSceneEdit1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtMarketRateSceneEdit1.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtMarketRateSceneEdit1.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtMarketRateSceneEdit1.Properties.Mask.EditMask = "n2";
			this.txtMarketRateSceneEdit1.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtMarketRateSceneEdit1.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtMarketRateSceneEdit1.Size = new System.Drawing.Size(140, 21);
			this.txtMarketRateSceneEdit1.TabIndex = 4;
			// 
			// panelControl3
			// 
			this.panelControl3.Appearance.BackColor = Color.Transparent;
			this.panelControl3.Appearance.Options.UseBackColor = true;
			this.panelControl3.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl3.Controls.Add(this.txtExpStableBebefitIncRateDefault);
			this.panelControl3.Controls.Add(this.txtTranIncrStageYearDefault);
			this.panelControl3.Controls.Add(this.txtOutsizedIncrStageYearDefault);
			this.panelControl3.Controls.Add(this.txtExpBebefitIncRateDefault);
			this.panelControl3.Controls.Add(this.txtCapitalCostDefault);
			this.panelControl3.Controls.Add(this.txtPremiumPriceDefault);
			this.panelControl3.Controls.Add(this.txtMarketRateDefaultEdit);
			this.panelControl3.Controls.Add(this.txtYearProfitPerShareDefaultEdit);
			this.panelControl3.Controls.Add(this.txtCostDefaultEdit);
			this.panelControl3.Controls.Add(this.emLabelControl18);
			this.panelControl3.Controls.Add(this.txtNoRiskRateDefaultEdit);
			this.panelControl3.Controls.Add(this.txtBetaDefaultEdit);
			this.panelControl3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl3.Location = new System.Drawing.Point(372, 0);
			this.panelControl3.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl3.Name = "panelControl3";
			this.panelControl3.ShowCaption = false;
			this.panelControl3.Size = new System.Drawing.Size(241, 356);
			this.panelControl3.TabIndex = 8;
			// 
			// txtExpStableBebefitIncRateDefault
			// 
			this.txtExpStableBebefitIncRateDefault.EditValue = "0.00";
			this.txtExpStableBebefitIncRateDefault.Location = new System.Drawing.Point(25, 285);
			this.txtExpStableBebefitIncRateDefault.Name = "txtExpStableBebefitIncRateDefault";
			this.txtExpStableBebefitIncRateDefault.Properties.Appearance.Options.UseTextOptions = true;
			this.txtExpStableBebefitIncRateDefault.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtExpStableBebefitIncRateDefault.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtExpStableBebefitIncRateDefault.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtExpStableBebefitIncRateDefault.Properties.Mask.EditMask = "n2";
			this.txtExpStableBebefitIncRateDefault.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtExpStableBebefitIncRateDefault.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtExpStableBebefitIncRateDefault.Size = new System.Drawing.Size(140, 21);
			this.txtExpStableBebefitIncRateDefault.TabIndex = 9;
			this.txtExpStableBebefitIncRateDefault.Visible = false;
			// 
			// txtTranIncrStageYearDefault
			// 
			this.txtTranIncrStageYearDefault.EditValue = "8";
			this.txtTranIncrStageYearDefault.Location = new System.Drawing.Point(25, 260);
			this.txtTranIncrStageYearDefault.Name = "txtTranIncrStageYearDefault";
			this.txtTranIncrStageYearDefault.Properties.Appearance.Options.UseTextOptions = true;
			this.txtTranIncrStageYearDefault.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtTranIncrStageYearDefault.Properties.DisplayFormat.FormatString = "#,##0";
			this.txtTranIncrStageYearDefault.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtTranIncrStageYearDefault.Properties.Mask.EditMask = "n0";
			this.txtTranIncrStageYearDefault.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtTranIncrStageYearDefault.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtTranIncrStageYearDefault.Size = new System.Drawing.Size(140, 21);
			this.txtTranIncrStageYearDefault.TabIndex = 97;
			this.txtTranIncrStageYearDefault.Visible = false;
			// 
			// txtOutsizedIncrStageYearDefault
			// 
			this.txtOutsizedIncrStageYearDefault.EditValue = "7";
			this.txtOutsizedIncrStageYearDefault.Location = new System.Drawing.Point(25, 235);
			this.txtOutsizedIncrStageYearDefault.Name = "txtOutsizedIncrStageYearDefault";
			this.txtOutsizedIncrStageYearDefault.Properties.Appearance.Options.UseTextOptions = true;
			this.txtOutsizedIncrStageYearDefault.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtOutsizedIncrStageYearDefault.Properties.DisplayFormat.FormatString = "#,##0";
			this.txtOutsizedIncrStageYearDefault.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtOutsizedIncrStageYearDefault.Properties.Mask.EditMask = "n0";
			this.txtOutsizedIncrStageYearDefault.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtOutsizedIncrStageYearDefault.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtOutsizedIncrStageYearDefault.Size = new System.Drawing.Size(140, 21);
			this.txtOutsizedIncrStageYearDefault.TabIndex = 96;
			this.txtOutsizedIncrStageYearDefault.Visible = false;
			// 
			// txtExpBebefitIncRateDefault
			// 
			this.txtExpBebefitIncRateDefault.EditValue = "0.00";
			this.txtExpBebefitIncRateDefault.Location = new System.Drawing.Point(25, 210);
			this.txtExpBebefitIncRateDefault.Name = "txtExpBebefitIncRateDefault";
			this.txtExpBebefitIncRateDefault.Properties.Appearance.Options.UseTextOptions = true;
			this.txtExpBebefitIncRateDefault.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtExpBebefitIncRateDefault.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtExpBebefitIncRateDefault.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtExpBebefitIncRateDefault.Properties.Mask.EditMask = "n2";
			this.txtExpBebefitIncRateDefault.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtExpBebefitIncRateDefault.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtExpBebefitIncRateDefault.Size = new System.Drawing.Size(140, 21);
			this.txtExpBebefitIncRateDefault.TabIndex = 6;
			this.txtExpBebefitIncRateDefault.Visible = false;
			// 
			// txtCapitalCostDefault
			// 
			this.txtCapitalCostDefault.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtCapitalCostDefault.Location = new System.Drawing.Point(25, 186);
			this.txtCapitalCostDefault.Name = "txtCapitalCostDefault";
			this.txtCapitalCostDefault.Size = new System.Drawing.Size(140, 21);
			this.txtCapitalCostDefault.TabIndex = 94;
			this.txtCapitalCostDefault.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPremiumPriceDefault
			// 
			this.txtPremiumPriceDefault.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPremiumPriceDefault.Location = new System.Drawing.Point(25, 162);
			this.txtPremiumPriceDefault.Name = "txtPremiumPriceDefault";
			this.txtPremiumPriceDefault.Size = new System.Drawing.Size(140, 21);
			this.txtPremiumPriceDefault.TabIndex = 87;
			this.txtPremiumPriceDefault.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtMarketRateDefaultEdit
			// 
			this.txtMarketRateDefaultEdit.EditValue = "0.00";
			this.txtMarketRateDefaultEdit.Enabled = false;
			this.txtMarketRateDefaultEdit.Location = new System.Drawing.Point(25, 110);
			this.txtMarketRateDefaultEdit.Name = "txtMarketRateDefaultEdit";
			this.txtMarketRateDefaultEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.txtMarketRateDefaultEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtMarketRateDefaultEdit.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtMarketRateDefaultEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtMarketRateDefaultEdit.Properties.Mask.EditMask = "n2";
			this.txtMarketRateDefaultEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtMarketRateDefaultEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtMarketRateDefaultEdit.Size = new System.Drawing.Size(140, 21);
			this.txtMarketRateDefaultEdit.TabIndex = 4;
			// 
			// txtYearProfitPerShareDefaultEdit
			// 
			this.txtYearProfitPerShareDefaultEdit.EditValue = "0.00";
			this.txtYearProfitPerShareDefaultEdit.Enabled = false;
			this.txtYearProfitPerShareDefaultEdit.Location = new System.Drawing.Point(25, 56);
			this.txtYearProfitPerShareDefaultEdit.Name = "txtYearProfitPerShareDefaultEdit";
			this.txtYearProfitPerShareDefaultEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.txtYearProfitPerShareDefaultEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtYearProfitPerShareDefaultEdit.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtYearProfitPerShareDefaultEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtYearProfitPerShareDefaultEdit.Properties.Mask.EditMask = "n2";
			this.txtYearProfitPerShareDefaultEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtYearProfitPerShareDefaultEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtYearProfitPerShareDefaultEdit.Size = new System.Drawing.Size(140, 21);
			this.txtYearProfitPerShareDefaultEdit.TabIndex = 2;
			// 
			// txtCostDefaultEdit
			// 
			this.txtCostDefaultEdit.EditValue = "0.00";
			this.txtCostDefaultEdit.Enabled = false;
			this.txtCostDefaultEdit.Location = new System.Drawing.Point(25, 30);
			this.txtCostDefaultEdit.Name = "txtCostDefaultEdit";
			this.txtCostDefaultEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.txtCostDefaultEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtCostDefaultEdit.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtCostDefaultEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtCostDefaultEdit.Properties.Mask.EditMask = "n2";
			this.txtCostDefaultEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtCostDefaultEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtCostDefaultEdit.Size = new System.Drawing.Size(140, 21);
			this.txtCostDefaultEdit.TabIndex = 1;
			// 
			// emLabelControl18
			// 
			this.emLabelControl18.AutoSize = true;
			this.emLabelControl18.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl18.Location = new System.Drawing.Point(76, 8);
			this.emLabelControl18.Name = "emLabelControl18";
			this.emLabelControl18.Size = new System.Drawing.Size(29, 12);
			this.emLabelControl18.TabIndex = 83;
			this.emLabelControl18.Text = "默认";
			// 
			// txtNoRiskRateDefaultEdit
			// 
			this.txtNoRiskRateDefaultEdit.EditValue = "0.00";
			this.txtNoRiskRateDefaultEdit.Enabled = false;
			this.txtNoRiskRateDefaultEdit.Location = new System.Drawing.Point(25, 83);
			this.txtNoRiskRateDefaultEdit.Name = "txtNoRiskRateDefaultEdit";
			this.txtNoRiskRateDefaultEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.txtNoRiskRateDefaultEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtNoRiskRateDefaultEdit.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtNoRiskRateDefaultEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtNoRiskRateDefaultEdit.Properties.Mask.EditMask = "n2";
			this.txtNoRiskRateDefaultEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtNoRiskRateDefaultEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtNoRiskRateDefaultEdit.Size = new System.Drawing.Size(140, 21);
			this.txtNoRiskRateDefaultEdit.TabIndex = 3;
			// 
			// txtBetaDefaultEdit
			// 
			this.txtBetaDefaultEdit.EditValue = "0.00";
			this.txtBetaDefaultEdit.Enabled = false;
			this.txtBetaDefaultEdit.Location = new System.Drawing.Point(25, 135);
			this.txtBetaDefaultEdit.Name = "txtBetaDefaultEdit";
			this.txtBetaDefaultEdit.Properties.Appearance.Options.UseTextOptions = true;
			this.txtBetaDefaultEdit.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.txtBetaDefaultEdit.Properties.DisplayFormat.FormatString = "#,##0.00";
			this.txtBetaDefaultEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.txtBetaDefaultEdit.Properties.Mask.EditMask = "n2";
			this.txtBetaDefaultEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
			this.txtBetaDefaultEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
			this.txtBetaDefaultEdit.Size = new System.Drawing.Size(140, 21);
			this.txtBetaDefaultEdit.TabIndex = 5;
			// 
			// panelControl6
			// 
			this.panelControl6.Appearance.BackColor = Color.Transparent;
			this.panelControl6.Appearance.Options.UseBackColor = true;
			this.panelControl6.AutoSize = true;
			this.panelControl6.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl6.Controls.Add(this.lblExpStableBebefitIncRate);
			this.panelControl6.Controls.Add(this.lblTranIncrStageYear);
			this.panelControl6.Controls.Add(this.lblOutsizedIncrStageYear);
			this.panelControl6.Controls.Add(this.lblExpBebefitIncRate);
			this.panelControl6.Controls.Add(this.emLabelControl7);
			this.panelControl6.Controls.Add(this.emLabelControl5);
			this.panelControl6.Controls.Add(this.emLabelControl6);
			this.panelControl6.Controls.Add(this.cmbBetaEdit);
			this.panelControl6.Controls.Add(this.cmbMarketRateEdit);
			this.panelControl6.Controls.Add(this.cmbNoRiskRateEdit);
			this.panelControl6.Controls.Add(this.cmbYearProfitPerShareEdit);
			this.panelControl6.Controls.Add(this.cmbCostEdit);
			this.panelControl6.Controls.Add(this.emLabelControl11);
			this.panelControl6.Controls.Add(this.emLabelControl4);
			this.panelControl6.Controls.Add(this.emLabelControl8);
			this.panelControl6.Controls.Add(this.emLabelControl9);
			this.panelControl6.Controls.Add(this.emLabelControl10);
			this.panelControl6.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelControl6.Location = new System.Drawing.Point(0, 0);
			this.panelControl6.Margin = new System.Windows.Forms.Padding(0);
			this.panelControl6.Name = "panelControl6";
			this.panelControl6.ShowCaption = false;
			this.panelControl6.Size = new System.Drawing.Size(372, 356);
			this.panelControl6.TabIndex = 7;
			// 
			// lblExpStableBebefitIncRate
			// 
			this.lblExpStableBebefitIncRate.AutoSize = true;
			this.lblExpStableBebefitIncRate.Location = new System.Drawing.Point(20, 288);
			this.lblExpStableBebefitIncRate.Name = "lblExpStableBebefitIncRate";
			this.lblExpStableBebefitIncRate.Size = new System.Drawing.Size(203, 12);
			this.lblExpStableBebefitIncRate.TabIndex = 72;
			this.lblExpStableBebefitIncRate.Text = "预期红利增长率（稳定增长阶段）(%)";
			this.lblExpStableBebefitIncRate.Visible = false;
			// 
			// lblTranIncrStageYear
			// 
			this.lblTranIncrStageYear.AutoSize = true;
			this.lblTranIncrStageYear.Font = new System.Drawing.Font("宋体", 9F);
			this.lblTranIncrStageYear.Location = new System.Drawing.Point(20, 263);
			this.lblTranIncrStageYear.Name = "lblTranIncrStageYear";
			this.lblTranIncrStageYear.Size = new System.Drawing.Size(101, 12);
			this.lblTranIncrStageYear.TabIndex = 71;
			this.lblTranIncrStageYear.Text = "过渡增长阶段(年)";
			this.lblTranIncrStageYear.Visible = false;
			// 
			// lblOutsizedIncrStageYear
			// 
			this.lblOutsizedIncrStageYear.AutoSize = true;
			this.lblOutsizedIncrStageYear.Font = new System.Drawing.Font("宋体", 9F);
			this.lblOutsizedIncrStageYear.Location = new System.Drawing.Point(21, 238);
			this.lblOutsizedIncrStageYear.Name = "lblOutsizedIncrStageYear";
			this.lblOutsizedIncrStageYear.Size = new System.Drawing.Size(101, 12);
			this.lblOutsizedIncrStageYear.TabIndex = 70;
			this.lblOutsizedIncrStageYear.Text = "超常增长阶段(年)";
			this.lblOutsizedIncrStageYear.Visible = false;
			// 
			// lblExpBebefitIncRate
			// 
			this.lblExpBebefitIncRate.AutoSize = true;
			this.lblExpBebefitIncRate.Font = new System.Drawing.Font("宋体", 9F);
			this.lblExpBebefitIncRate.Location = new System.Drawing.Point(20, 213);
			this.lblExpBebefitIncRate.Name = "lblExpBebefitIncRate";
			this.lblExpBebefitIncRate.Size = new System.Drawing.Size(203, 12);
			this.lblExpBebefitIncRate.TabIndex = 69;
			this.lblExpBebefitIncRate.Text = EXPEDGROWTHRATELONG;
			this.lblExpBebefitIncRate.Visible = false;
			// 
			// emLabelControl7
			// 
			this.emLabelControl7.AutoSize = true;
			this.emLabelControl7.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl7.Location = new System.Drawing.Point(20, 138);
			this.emLabelControl7.Name = "emLabelControl7";
			this.emLabelControl7.Size = new System.Drawing.Size(29, 12);
			this.emLabelControl7.TabIndex = 68;
			this.emLabelControl7.Text = "Beta";
			// 
			// emLabelControl5
			// 
			this.emLabelControl5.AutoSize = true;
			this.emLabelControl5.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl5.Location = new System.Drawing.Point(20, 190);
			this.emLabelControl5.Name = "emLabelControl5";
			this.emLabelControl5.Size = new System.Drawing.Size(95, 12);
			this.emLabelControl5.TabIndex = 67;
			this.emLabelControl5.Text = "股权资本成本(%)";
			// 
			// emLabelControl6
			// 
			this.emLabelControl6.AutoSize = true;
			this.emLabelControl6.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl6.Location = new System.Drawing.Point(20, 166);
			this.emLabelControl6.Name = "emLabelControl6";
			this.emLabelControl6.Size = new System.Drawing.Size(71, 12);
			this.emLabelControl6.TabIndex = 66;
			this.emLabelControl6.Text = "市场风险溢价(%)";
			// 
			// cmbBetaEdit
			// 
			this.cmbBetaEdit.EditValue = "";
			this.cmbBetaEdit.Location = new System.Drawing.Point(134, 135);
			this.cmbBetaEdit.Name = "cmbBetaEdit";
			this.cmbBetaEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbBetaEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbBetaEdit.Size = new System.Drawing.Size(145, 21);
			this.cmbBetaEdit.TabIndex = 5;
			// 
			// cmbMarketRateEdit
			// 
			this.cmbMarketRateEdit.EditValue = "";
			this.cmbMarketRateEdit.Location = new System.Drawing.Point(134, 110);
			this.cmbMarketRateEdit.Name = "cmbMarketRateEdit";
			this.cmbMarketRateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbMarketRateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbMarketRateEdit.Size = new System.Drawing.Size(145, 21);
			this.cmbMarketRateEdit.TabIndex = 4;
			// 
			// cmbNoRiskRateEdit
			// 
			this.cmbNoRiskRateEdit.EditValue = "";
			this.cmbNoRiskRateEdit.Location = new System.Drawing.Point(134, 83);
			this.cmbNoRiskRateEdit.Name = "cmbNoRiskRateEdit";
			this.cmbNoRiskRateEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbNoRiskRateEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbNoRiskRateEdit.Size = new System.Drawing.Size(145, 21);
			this.cmbNoRiskRateEdit.TabIndex = 3;
			// 
			// cmbYearProfitPerShareEdit
			// 
			this.cmbYearProfitPerShareEdit.EditValue = "";
			this.cmbYearProfitPerShareEdit.Location = new System.Drawing.Point(134, 56);
			this.cmbYearProfitPerShareEdit.Name = "cmbYearProfitPerShareEdit";
			this.cmbYearProfitPerShareEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbYearProfitPerShareEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbYearProfitPerShareEdit.Size = new System.Drawing.Size(145, 21);
			this.cmbYearProfitPerShareEdit.TabIndex = 2;
			// 
			// cmbCostEdit
			// 
			this.cmbCostEdit.EditValue = "";
			this.cmbCostEdit.Location = new System.Drawing.Point(134, 30);
			this.cmbCostEdit.Name = "cmbCostEdit";
			this.cmbCostEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbCostEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbCostEdit.Size = new System.Drawing.Size(145, 21);
			this.cmbCostEdit.TabIndex = 1;
			this.cmbCostEdit.SelectedIndexChanged += new System.EventHandler(this.cmbCostEdit_SelectedIndexChanged);
			// 
			// emLabelControl11
			// 
			this.emLabelControl11.AutoSize = true;
			this.emLabelControl11.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl11.Location = new System.Drawing.Point(20, 113);
			this.emLabelControl11.Name = "emLabelControl11";
			this.emLabelControl11.Size = new System.Drawing.Size(83, 12);
			this.emLabelControl11.TabIndex = 61;
			this.emLabelControl11.Text = "市场收益率(%)";
			// 
			// emLabelControl4
			// 
			this.emLabelControl4.AutoSize = true;
			this.emLabelControl4.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl4.Location = new System.Drawing.Point(20, 33);
			this.emLabelControl4.Name = "emLabelControl4";
			this.emLabelControl4.Size = new System.Drawing.Size(53, 12);
			this.emLabelControl4.TabIndex = 55;
			this.emLabelControl4.Text = "成本(元)";
			// 
			// emLabelControl8
			// 
			this.emLabelControl8.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl8.Location = new System.Drawing.Point(102, 8);
			this.emLabelControl8.Name = "emLabelControl8";
			this.emLabelControl8.Size = new System.Drawing.Size(62, 14);
			this.emLabelControl8.TabIndex = 58;
			this.emLabelControl8.Text = "股权成本Ke";
			// 
			// emLabelControl9
			// 
			this.emLabelControl9.AutoSize = true;
			this.emLabelControl9.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl9.Location = new System.Drawing.Point(20, 59);
			this.emLabelControl9.Name = "emLabelControl9";
			this.emLabelControl9.Size = new System.Drawing.Size(101, 12);
			this.emLabelControl9.TabIndex = 55;
			this.emLabelControl9.Text = "年化每股红利(元)";
			// 
			// emLabelControl10
			// 
			this.emLabelControl10.AutoSize = true;
			this.emLabelControl10.Font = new System.Drawing.Font("宋体", 9F);
			this.emLabelControl10.Location = new System.Drawing.Point(20, 86);
			this.emLabelControl10.Name = "emLabelControl10";
			this.emLabelControl10.Size = new System.Drawing.Size(95, 12);
			this.emLabelControl10.TabIndex = 54;
			this.emLabelControl10.Text = "无风险收益率(%)";
			// 
			// barManager1
			// 
			this.barManager1.AllowCustomization = false;
			this.barManager1.AllowMoveBarOnToolbar = false;
			this.barManager1.AllowQuickCustomization = false;
			this.barManager1.AllowShowToolbarsPopup = false;
			this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
			this.barManager1.DockControls.Add(this.barDockControl1);
			this.barManager1.DockControls.Add(this.barDockControl2);
			this.barManager1.DockControls.Add(this.barDockControl3);
			this.barManager1.DockControls.Add(this.barDockControl4);
			this.barManager1.Form = this;
			this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.excelButton,
            this.zeroIncreaseButton,
            this.stableIncreaseButton,
            this.stageIncreaseButton,
            this.barButtonHelp});
			this.barManager1.MaxItemId = 5;
			// 
			// bar3
			// 
			this.bar3.BarName = "Tools";
			this.bar3.DockCol = 0;
			this.bar3.DockRow = 0;
			this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
			this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.zeroIncreaseButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.stableIncreaseButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.stageIncreaseButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.excelButton),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonHelp)});
			this.bar3.OptionsBar.AllowQuickCustomization = false;
			this.bar3.OptionsBar.DrawDragBorder = false;
			this.bar3.OptionsBar.UseWholeRow = true;
			this.bar3.Text = "Tools";
			// 
			// zeroIncreaseButton
			// 
			this.zeroIncreaseButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.zeroIncreaseButton.Caption = "零增长";
			this.zeroIncreaseButton.Down = true;
			this.zeroIncreaseButton.Id = 1;
			this.zeroIncreaseButton.Name = "zeroIncreaseButton";
			this.zeroIncreaseButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// stableIncreaseButton
			// 
			this.stableIncreaseButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.stableIncreaseButton.Caption = "稳定增长";
			this.stableIncreaseButton.Id = 2;
			this.stableIncreaseButton.Name = "stableIncreaseButton";
			this.stableIncreaseButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// stageIncreaseButton
			// 
			this.stageIncreaseButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
			this.stageIncreaseButton.Caption = "阶段增长";
			this.stageIncreaseButton.Id = 3;
			this.stageIncreaseButton.Name = "stageIncreaseButton";
			this.stageIncreaseButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// excelButton
			// 
			this.excelButton.Caption = "导出到excel";
			this.excelButton.Description = "导出到excel";
			this.excelButton.Id = 0;
			this.excelButton.Name = "excelButton";
			this.excelButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			// 
			// barDockControl1
			// 
			this.barDockControl1.CausesValidation = false;
			this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.barDockControl1.Location = new System.Drawing.Point(0, 0);
			this.barDockControl1.Size = new System.Drawing.Size(1100, 29);
			// 
			// barDockControl2
			// 
			this.barDockControl2.CausesValidation = false;
			this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.barDockControl2.Location = new System.Drawing.Point(0, 600);
			this.barDockControl2.Size = new System.Drawing.Size(1100, 0);
			// 
			// barDockControl3
			// 
			this.barDockControl3.CausesValidation = false;
			this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
			this.barDockControl3.Location = new System.Drawing.Point(0, 29);
			this.barDockControl3.Size = new System.Drawing.Size(0, 571);
			// 
			// barDockControl4
			// 
			this.barDockControl4.CausesValidation = false;
			this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
			this.barDockControl4.Location = new System.Drawing.Point(1100, 29);
			this.barDockControl4.Size = new System.Drawing.Size(0, 571);
			// 
			// timer1
			// 
			this.timer1.Interval = 10;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// barButtonHelp
			// 
			this.barButtonHelp.Caption = "使用帮助";
			this.barButtonHelp.Description = "使用帮助";
			this.barButtonHelp.Id = 4;
			this.barButtonHelp.Name = "barButtonHelp";
			this.barButtonHelp.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
			this.barButtonHelp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.barButtonHelp_ItemClick);
			// 
			// DDMControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Controls.Add(this.tableLayoutPanel1);
			this.Controls.Add(this.barDockControl3);
			this.Controls.Add(this.barDockControl4);
			this.Controls.Add(this.barDockControl2);
			this.Controls.Add(this.barDockControl1);
			this.DoubleBuffered = true;
			this.Name = "DDMControl";
			this.Size = new System.Drawing.Size(1100, 600);
			this.tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdResultControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grvResultView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
			this.panelControl2.ResumeLayout(false);
			this.panelControl2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.securityCodeButtonEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.emPanelControl5)).EndInit();
			this.emPanelControl5.ResumeLayout(false);
			this.tableLayoutPanel3.ResumeLayout(false);
			this.tableLayoutPanel3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl5)).EndInit();
			this.panelControl5.ResumeLayout(false);
			this.panelControl5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExpStableBebefitIncRateScene2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTranIncrStageYearScene2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOutsizedIncrStageYearScene2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpBebefitIncRateScene2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBetaSceneEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarketRateSceneEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtYearProfitPerShareSceneEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCostSceneEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoRiskRateSceneEdit2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPremiumpriceScene2.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
			this.panelControl4.ResumeLayout(false);
			this.panelControl4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExpStableBebefitIncRateScene1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTranIncrStageYearScene1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOutsizedIncrStageYearScene1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpBebefitIncRateScene1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBetaSceneEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtPremiumpriceScene1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtYearProfitPerShareSceneEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCostSceneEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoRiskRateSceneEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarketRateSceneEdit1.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
			this.panelControl3.ResumeLayout(false);
			this.panelControl3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtExpStableBebefitIncRateDefault.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtTranIncrStageYearDefault.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtOutsizedIncrStageYearDefault.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtExpBebefitIncRateDefault.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtMarketRateDefaultEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtYearProfitPerShareDefaultEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtCostDefaultEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtNoRiskRateDefaultEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtBetaDefaultEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelControl6)).EndInit();
			this.panelControl6.ResumeLayout(false);
			this.panelControl6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cmbBetaEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbMarketRateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbNoRiskRateEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbYearProfitPerShareEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbCostEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
			this.ResumeLayout(false);
			
		}
		#endregion
	}
}
