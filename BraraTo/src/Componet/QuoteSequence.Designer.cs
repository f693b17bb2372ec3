namespace BraraTo.Componet
{
    partial class QuoteSequence
    {
        #region Component Designer generated code

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.stockButton = new DevExpress.XtraBars.BarButtonItem();
            this.fundButton = new DevExpress.XtraBars.BarButtonItem();
            this.indexButton = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel11 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel12 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel13 = new System.Windows.Forms.TableLayoutPanel();
            this.selectStock = new BraraTo.UserControls.ImportByManualControl();
            this.gcSelectIndex = new DevExpress.XtraEditors.GroupControl();
            this.gcTimeSelect = new DevExpress.XtraEditors.GroupControl();
            this.gcResult = new DevExpress.XtraEditors.GroupControl();
            this.ChkAll = new DevExpress.XtraEditors.CheckEdit();
            this.Chk11Open = new DevExpress.XtraEditors.CheckEdit();
            this.Chk12Spj = new DevExpress.XtraEditors.CheckEdit();
            this.Chk13High = new DevExpress.XtraEditors.CheckEdit();
            this.Chk14Low = new DevExpress.XtraEditors.CheckEdit();
            this.Chk15Zd = new DevExpress.XtraEditors.CheckEdit();
            this.Chk16Zdf = new DevExpress.XtraEditors.CheckEdit();
            this.Chk17QSpj = new DevExpress.XtraEditors.CheckEdit();
            this.Chk18kJJ = new DevExpress.XtraEditors.CheckEdit();
            this.Chk19TVol = new DevExpress.XtraEditors.CheckEdit();
            this.Chk20ValCny = new DevExpress.XtraEditors.CheckEdit();
            this.Chk21TurnRate = new DevExpress.XtraEditors.CheckEdit();
            this.Chk22PE = new DevExpress.XtraEditors.CheckEdit();
            this.Chk23PB = new DevExpress.XtraEditors.CheckEdit();
            this.Chk24PS = new DevExpress.XtraEditors.CheckEdit();
            this.Chk25Zsz = new DevExpress.XtraEditors.CheckEdit();
            this.Chk26AGCirMarketValue = new DevExpress.XtraEditors.CheckEdit();
            this.Chk27BGCirMarketValue = new DevExpress.XtraEditors.CheckEdit();
            this.Chk28TotalShare = new DevExpress.XtraEditors.CheckEdit();
            this.Chk29AGCirMarketShare = new DevExpress.XtraEditors.CheckEdit();
            this.Chk30BGCirMarketShare = new DevExpress.XtraEditors.CheckEdit();
            this.Chk31PCF = new DevExpress.XtraEditors.CheckEdit();
            this.Chk32TTM = new DevExpress.XtraEditors.CheckEdit();
            this.radOneWeek = new System.Windows.Forms.RadioButton();
            this.radOneMonth = new System.Windows.Forms.RadioButton();
            this.radThreeMonth = new System.Windows.Forms.RadioButton();
            this.radOneYear = new System.Windows.Forms.RadioButton();
            this.radThreeYear = new System.Windows.Forms.RadioButton();
            this.radFiveYear = new System.Windows.Forms.RadioButton();
            this.radTenYear = new System.Windows.Forms.RadioButton();
            this.radFromListing = new System.Windows.Forms.RadioButton();
            this.radFrom = new System.Windows.Forms.RadioButton();
            this.radFromTo = new System.Windows.Forms.RadioButton();
            this.radDay = new System.Windows.Forms.RadioButton();
            this.radWeek = new System.Windows.Forms.RadioButton();
            this.radMonth = new System.Windows.Forms.RadioButton();
            this.radYear = new System.Windows.Forms.RadioButton();
            this.radNoneComplexRight = new System.Windows.Forms.RadioButton();
            this.radBeforeComplexRight = new System.Windows.Forms.RadioButton();
            this.radAfterComplexRight = new System.Windows.Forms.RadioButton();
            this.radNullFormatNone = new System.Windows.Forms.RadioButton();
            this.radNullFormatZero = new System.Windows.Forms.RadioButton();
            this.radNullFormatNA = new System.Windows.Forms.RadioButton();
            this.radNullFormatBlank = new System.Windows.Forms.RadioButton();
            this.radDateFormatYyyy_Mm_Dd = new System.Windows.Forms.RadioButton();
            this.radDateFormatYyyyMmDd = new System.Windows.Forms.RadioButton();
            this.radFileFormatExcel = new System.Windows.Forms.RadioButton();
            this.radFileFormatDbf = new System.Windows.Forms.RadioButton();
            this.radFileFormatCsv = new System.Windows.Forms.RadioButton();
            this.radGroupWeightBase = new DevExpress.XtraEditors.RadioGroup();
            this.emLabelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl25 = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl27 = new DevExpress.XtraEditors.LabelControl();
            this.emLabelControl28 = new DevExpress.XtraEditors.LabelControl();
            this.lblComplexRight = new DevExpress.XtraEditors.LabelControl();
            this.lblMarketInDay = new DevExpress.XtraEditors.LabelControl();
            this.lblLastestDay = new DevExpress.XtraEditors.LabelControl();
            this.lblOutputTip = new DevExpress.XtraEditors.LabelControl();
            this.fromDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.fromDateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.toDateEdit = new DevExpress.XtraEditors.DateEdit();
            this.cmbOutputTypeEdit = new DevExpress.XtraEditors.ComboBoxEdit();
            this.picBoxGraphStyle = new System.Windows.Forms.PictureBox();
            this.btnExportData = new DevExpress.XtraEditors.SimpleButton();
            this.btnStopExportData = new DevExpress.XtraEditors.SimpleButton();
            this.blockTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.tableLayoutPanel11.SuspendLayout();
            this.tableLayoutPanel12.SuspendLayout();
            this.tableLayoutPanel13.SuspendLayout();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowCustomization = false;
            this.barManager1.AllowQuickCustomization = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] { this.bar1, this.bar3 });
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.stockButton, this.fundButton, this.indexButton });
            this.barManager1.MaxItemId = 3;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(this.stockButton), new DevExpress.XtraBars.LinkPersistInfo(this.fundButton), new DevExpress.XtraBars.LinkPersistInfo(this.indexButton) });
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // stockButton
            // 
            this.stockButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.stockButton.Caption = "股票";
            this.stockButton.Down = true;
            this.stockButton.Id = 0;
            this.stockButton.Name = "stockButton";
            this.stockButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.stockButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.stockButton_ItemClick);
            // 
            // fundButton
            // 
            this.fundButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.fundButton.Caption = "基金";
            this.fundButton.Id = 1;
            this.fundButton.Name = "fundButton";
            this.fundButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.fundButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.fundButton_ItemClick);
            // 
            // indexButton
            // 
            this.indexButton.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.indexButton.Caption = "指数";
            this.indexButton.Id = 2;
            this.indexButton.Name = "indexButton";
            this.indexButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.indexButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.indexButton_ItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.ColumnCount = 1;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.Controls.Add(this.selectStock, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.gcSelectIndex, 0, 1);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel9, 0, 2);
            this.tableLayoutPanel8.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 4;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 150F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.ColumnCount = 2;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel9.Controls.Add(this.gcTimeSelect, 0, 0);
            this.tableLayoutPanel9.Controls.Add(this.gcResult, 1, 0);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.btnExportData, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.btnStopExportData, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.lblOutputTip, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 6;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 16.66F));
            this.tableLayoutPanel4.Controls.Add(this.ChkAll, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.Chk11Open, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.Chk12Spj, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.Chk13High, 2, 1);
            this.tableLayoutPanel4.Controls.Add(this.Chk14Low, 3, 1);
            this.tableLayoutPanel4.Controls.Add(this.Chk15Zd, 4, 1);
            this.tableLayoutPanel4.Controls.Add(this.Chk16Zdf, 5, 1);
            this.tableLayoutPanel4.Controls.Add(this.Chk17QSpj, 0, 2);
            this.tableLayoutPanel4.Controls.Add(this.Chk18kJJ, 1, 2);
            this.tableLayoutPanel4.Controls.Add(this.Chk19TVol, 2, 2);
            this.tableLayoutPanel4.Controls.Add(this.Chk20ValCny, 3, 2);
            this.tableLayoutPanel4.Controls.Add(this.Chk21TurnRate, 4, 2);
            this.tableLayoutPanel4.Controls.Add(this.Chk22PE, 5, 2);
            this.tableLayoutPanel4.Controls.Add(this.Chk23PB, 0, 3);
            this.tableLayoutPanel4.Controls.Add(this.Chk24PS, 1, 3);
            this.tableLayoutPanel4.Controls.Add(this.Chk25Zsz, 2, 3);
            this.tableLayoutPanel4.Controls.Add(this.Chk26AGCirMarketValue, 3, 3);
            this.tableLayoutPanel4.Controls.Add(this.Chk27BGCirMarketValue, 4, 3);
            this.tableLayoutPanel4.Controls.Add(this.Chk28TotalShare, 5, 3);
            this.tableLayoutPanel4.Controls.Add(this.Chk29AGCirMarketShare, 0, 4);
            this.tableLayoutPanel4.Controls.Add(this.Chk30BGCirMarketShare, 1, 4);
            this.tableLayoutPanel4.Controls.Add(this.Chk31PCF, 2, 4);
            this.tableLayoutPanel4.Controls.Add(this.Chk32TTM, 3, 4);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 5;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 6;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.emLabelControl27, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.radOneWeek, 1, 0);
            this.tableLayoutPanel5.Controls.Add(this.radOneMonth, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.radThreeMonth, 3, 0);
            this.tableLayoutPanel5.Controls.Add(this.radOneYear, 4, 0);
            this.tableLayoutPanel5.Controls.Add(this.radThreeYear, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.radFiveYear, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.radTenYear, 3, 1);
            this.tableLayoutPanel5.Controls.Add(this.radFromListing, 4, 1);
            this.tableLayoutPanel5.Controls.Add(this.radFrom, 0, 2);
            this.tableLayoutPanel5.Controls.Add(this.fromDateEdit, 1, 2);
            this.tableLayoutPanel5.Controls.Add(this.radFromTo, 0, 3);
            this.tableLayoutPanel5.Controls.Add(this.fromDateEdit1, 1, 3);
            this.tableLayoutPanel5.Controls.Add(this.emLabelControl3, 2, 3);
            this.tableLayoutPanel5.Controls.Add(this.toDateEdit, 3, 3);
            this.tableLayoutPanel5.Controls.Add(this.lblMarketInDay, 0, 4);
            this.tableLayoutPanel5.Controls.Add(this.lblLastestDay, 3, 4);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 0, 5);
            this.tableLayoutPanel5.SetColumnSpan(this.fromDateEdit, 2);
            this.tableLayoutPanel5.SetColumnSpan(this.fromDateEdit1, 1);
            this.tableLayoutPanel5.SetColumnSpan(this.toDateEdit, 2);
            this.tableLayoutPanel5.SetColumnSpan(this.lblMarketInDay, 3);
            this.tableLayoutPanel5.SetColumnSpan(this.lblLastestDay, 3);
            this.tableLayoutPanel5.SetColumnSpan(this.tableLayoutPanel6, 6);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 6;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 6;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Controls.Add(this.emLabelControl4, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.radDay, 1, 0);
            this.tableLayoutPanel6.Controls.Add(this.radWeek, 2, 0);
            this.tableLayoutPanel6.Controls.Add(this.radMonth, 3, 0);
            this.tableLayoutPanel6.Controls.Add(this.radYear, 4, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel13
            // 
            this.tableLayoutPanel13.ColumnCount = 1;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel7, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel10, 0, 1);
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel11, 0, 2);
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel12, 0, 3);
            this.tableLayoutPanel13.Controls.Add(this.cmbOutputTypeEdit, 0, 4);
            this.tableLayoutPanel13.Controls.Add(this.picBoxGraphStyle, 0, 5);
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel13.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 6;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 5;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.lblComplexRight, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.radNoneComplexRight, 1, 0);
            this.tableLayoutPanel7.Controls.Add(this.radBeforeComplexRight, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.radAfterComplexRight, 3, 0);
            this.tableLayoutPanel7.Controls.Add(this.radGroupWeightBase, 4, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.ColumnCount = 6;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel10.Controls.Add(this.emLabelControl5, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.radNullFormatNone, 1, 0);
            this.tableLayoutPanel10.Controls.Add(this.radNullFormatZero, 2, 0);
            this.tableLayoutPanel10.Controls.Add(this.radNullFormatNA, 3, 0);
            this.tableLayoutPanel10.Controls.Add(this.radNullFormatBlank, 4, 0);
            this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel10.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 1;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel11
            // 
            this.tableLayoutPanel11.ColumnCount = 4;
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel11.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel11.Controls.Add(this.emLabelControl7, 0, 0);
            this.tableLayoutPanel11.Controls.Add(this.radDateFormatYyyy_Mm_Dd, 1, 0);
            this.tableLayoutPanel11.Controls.Add(this.radDateFormatYyyyMmDd, 2, 0);
            this.tableLayoutPanel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel11.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel11.Name = "tableLayoutPanel11";
            this.tableLayoutPanel11.RowCount = 1;
            this.tableLayoutPanel11.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // tableLayoutPanel12
            // 
            this.tableLayoutPanel12.ColumnCount = 6;
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.tableLayoutPanel12.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel12.Controls.Add(this.emLabelControl9, 0, 0);
            this.tableLayoutPanel12.Controls.Add(this.radFileFormatExcel, 1, 0);
            this.tableLayoutPanel12.Controls.Add(this.radFileFormatDbf, 2, 0);
            this.tableLayoutPanel12.Controls.Add(this.radFileFormatCsv, 3, 0);
            this.tableLayoutPanel12.Controls.Add(this.emLabelControl25, 4, 0);
            this.tableLayoutPanel12.Controls.Add(this.emLabelControl28, 5, 0);
            this.tableLayoutPanel12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel12.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel12.Name = "tableLayoutPanel12";
            this.tableLayoutPanel12.RowCount = 1;
            this.tableLayoutPanel12.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            // 
            // gcSelectIndex
            // 
            this.gcSelectIndex.Controls.Add(this.tableLayoutPanel4);
            this.gcSelectIndex.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcSelectIndex.Name = "gcSelectIndex";
            this.gcSelectIndex.Text = "选择指标";
            this.gcSelectIndex.Visible = false;
            // 
            // gcTimeSelect
            // 
            this.gcTimeSelect.Controls.Add(this.tableLayoutPanel5);
            this.gcTimeSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcTimeSelect.Name = "gcTimeSelect";
            this.gcTimeSelect.Text = "时间设置";
            this.gcTimeSelect.Visible = false;
            // 
            // gcResult
            // 
            this.gcResult.Controls.Add(this.tableLayoutPanel13);
            this.gcResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcResult.Name = "gcResult";
            this.gcResult.Text = "输出设置";
            this.gcResult.Visible = false;
            // 
            // selectStock
            // 
            this.selectStock.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectStock.Name = "selectStock";
            // 
            // ChkAll
            // 
            this.ChkAll.Name = "ChkAll";
            this.ChkAll.Properties.Caption = "全选";
            this.ChkAll.CheckedChanged += new System.EventHandler(this.ChkAll_CheckedChanged);
            // 
            // Chk11Open
            // 
            this.Chk11Open.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk11Open.Name = "Chk11Open";
            this.Chk11Open.Properties.Caption = "开盘价";
            // 
            // Chk12Spj
            // 
            this.Chk12Spj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk12Spj.Name = "Chk12Spj";
            this.Chk12Spj.Properties.Caption = "收盘价";
            // 
            // Chk13High
            // 
            this.Chk13High.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk13High.Name = "Chk13High";
            this.Chk13High.Properties.Caption = "最高价";
            // 
            // Chk14Low
            // 
            this.Chk14Low.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk14Low.Name = "Chk14Low";
            this.Chk14Low.Properties.Caption = "最低价";
            // 
            // Chk15Zd
            // 
            this.Chk15Zd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk15Zd.Name = "Chk15Zd";
            this.Chk15Zd.Properties.Caption = "涨跌";
            // 
            // Chk16Zdf
            // 
            this.Chk16Zdf.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk16Zdf.Name = "Chk16Zdf";
            this.Chk16Zdf.Properties.Caption = "涨跌幅";
            // 
            // Chk17QSpj
            // 
            this.Chk17QSpj.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk17QSpj.Name = "Chk17QSpj";
            this.Chk17QSpj.Properties.Caption = "前收盘价";
            // 
            // Chk18kJJ
            // 
            this.Chk18kJJ.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk18kJJ.Name = "Chk18kJJ";
            this.Chk18kJJ.Properties.Caption = "均价";
            // 
            // Chk19TVol
            // 
            this.Chk19TVol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk19TVol.Name = "Chk19TVol";
            this.Chk19TVol.Properties.Caption = "成交量";
            // 
            // Chk20ValCny
            // 
            this.Chk20ValCny.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk20ValCny.Name = "Chk20ValCny";
            this.Chk20ValCny.Properties.Caption = "成交金额";
            // 
            // Chk21TurnRate
            // 
            this.Chk21TurnRate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk21TurnRate.Name = "Chk21TurnRate";
            this.Chk21TurnRate.Properties.Caption = "换手率";
            // 
            // Chk22PE
            // 
            this.Chk22PE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk22PE.Name = "Chk22PE";
            this.Chk22PE.Properties.Caption = "PE市盈率";
            // 
            // Chk23PB
            // 
            this.Chk23PB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk23PB.Name = "Chk23PB";
            this.Chk23PB.Properties.Caption = "PB市净率";
            // 
            // Chk24PS
            // 
            this.Chk24PS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk24PS.Name = "Chk24PS";
            this.Chk24PS.Properties.Caption = "PS市销率";
            // 
            // Chk25Zsz
            // 
            this.Chk25Zsz.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk25Zsz.Name = "Chk25Zsz";
            this.Chk25Zsz.Properties.Caption = "总市值";
            // 
            // Chk26AGCirMarketValue
            // 
            this.Chk26AGCirMarketValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk26AGCirMarketValue.Name = "Chk26AGCirMarketValue";
            this.Chk26AGCirMarketValue.Properties.Caption = "A股流通市值";
            // 
            // Chk27BGCirMarketValue
            // 
            this.Chk27BGCirMarketValue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk27BGCirMarketValue.Name = "Chk27BGCirMarketValue";
            this.Chk27BGCirMarketValue.Properties.Caption = "B股流通市值";
            // 
            // Chk28TotalShare
            // 
            this.Chk28TotalShare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk28TotalShare.Name = "Chk28TotalShare";
            this.Chk28TotalShare.Properties.Caption = "总股本";
            // 
            // Chk29AGCirMarketShare
            // 
            this.Chk29AGCirMarketShare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk29AGCirMarketShare.Name = "Chk29AGCirMarketShare";
            this.Chk29AGCirMarketShare.Properties.Caption = "A股流通股本";
            // 
            // Chk30BGCirMarketShare
            // 
            this.Chk30BGCirMarketShare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk30BGCirMarketShare.Name = "Chk30BGCirMarketShare";
            this.Chk30BGCirMarketShare.Properties.Caption = "B股流通股本";
            // 
            // Chk31PCF
            // 
            this.Chk31PCF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk31PCF.Name = "Chk31PCF";
            this.Chk31PCF.Properties.Caption = "PCF市现率";
            // 
            // Chk32TTM
            // 
            this.Chk32TTM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Chk32TTM.Name = "Chk32TTM";
            this.Chk32TTM.Properties.Caption = "市盈率TTM";
            // 
            // radOneWeek
            // 
            this.radOneWeek.AutoSize = true;
            this.radOneWeek.Name = "radOneWeek";
            this.radOneWeek.Text = "近一周";
            // 
            // radOneMonth
            // 
            this.radOneMonth.AutoSize = true;
            this.radOneMonth.Name = "radOneMonth";
            this.radOneMonth.Text = "近一月";
            // 
            // radThreeMonth
            // 
            this.radThreeMonth.AutoSize = true;
            this.radThreeMonth.Name = "radThreeMonth";
            this.radThreeMonth.Text = "近三月";
            // 
            // radOneYear
            // 
            this.radOneYear.AutoSize = true;
            this.radOneYear.Name = "radOneYear";
            this.radOneYear.Text = "近一年";
            // 
            // radThreeYear
            // 
            this.radThreeYear.AutoSize = true;
            this.radThreeYear.Name = "radThreeYear";
            this.radThreeYear.Text = "近三年";
            // 
            // radFiveYear
            // 
            this.radFiveYear.AutoSize = true;
            this.radFiveYear.Name = "radFiveYear";
            this.radFiveYear.Text = "近五年";
            // 
            // radTenYear
            // 
            this.radTenYear.AutoSize = true;
            this.radTenYear.Name = "radTenYear";
            this.radTenYear.Text = "近十年";
            // 
            // radFromListing
            // 
            this.radFromListing.AutoSize = true;
            this.radFromListing.Name = "radFromListing";
            this.radFromListing.Text = "上市以来";
            // 
            // radFrom
            // 
            this.radFrom.AutoSize = true;
            this.radFrom.Name = "radFrom";
            this.radFrom.Text = "从";
            // 
            // radFromTo
            // 
            this.radFromTo.AutoSize = true;
            this.radFromTo.Name = "radFromTo";
            this.radFromTo.Text = "从";
            // 
            // radDay
            // 
            this.radDay.AutoSize = true;
            this.radDay.Name = "radDay";
            this.radDay.Text = "日";
            // 
            // radWeek
            // 
            this.radWeek.AutoSize = true;
            this.radWeek.Name = "radWeek";
            this.radWeek.Text = "周";
            // 
            // radMonth
            // 
            this.radMonth.AutoSize = true;
            this.radMonth.Name = "radMonth";
            this.radMonth.Text = "月";
            // 
            // radYear
            // 
            this.radYear.AutoSize = true;
            this.radYear.Name = "radYear";
            this.radYear.Text = "年";
            // 
            // radNoneComplexRight
            // 
            this.radNoneComplexRight.AutoSize = true;
            this.radNoneComplexRight.Name = "radNoneComplexRight";
            this.radNoneComplexRight.Text = "不复权";
            // 
            // radBeforeComplexRight
            // 
            this.radBeforeComplexRight.AutoSize = true;
            this.radBeforeComplexRight.Name = "radBeforeComplexRight";
            this.radBeforeComplexRight.Text = "前复权";
            // 
            // radAfterComplexRight
            // 
            this.radAfterComplexRight.AutoSize = true;
            this.radAfterComplexRight.Name = "radAfterComplexRight";
            this.radAfterComplexRight.Text = "后复权";
            // 
            // radNullFormatNone
            // 
            this.radNullFormatNone.AutoSize = true;
            this.radNullFormatNone.Name = "radNullFormatNone";
            this.radNullFormatNone.Text = "不处理";
            // 
            // radNullFormatZero
            // 
            this.radNullFormatZero.AutoSize = true;
            this.radNullFormatZero.Name = "radNullFormatZero";
            this.radNullFormatZero.Text = "0";
            // 
            // radNullFormatNA
            // 
            this.radNullFormatNA.AutoSize = true;
            this.radNullFormatNA.Name = "radNullFormatNA";
            this.radNullFormatNA.Text = "N/A";
            // 
            // radNullFormatBlank
            // 
            this.radNullFormatBlank.AutoSize = true;
            this.radNullFormatBlank.Name = "radNullFormatBlank";
            this.radNullFormatBlank.Text = "空白";
            // 
            // radDateFormatYyyy_Mm_Dd
            // 
            this.radDateFormatYyyy_Mm_Dd.AutoSize = true;
            this.radDateFormatYyyy_Mm_Dd.Name = "radDateFormatYyyy_Mm_Dd";
            this.radDateFormatYyyy_Mm_Dd.Text = "YYYY-MM-DD";
            // 
            // radDateFormatYyyyMmDd
            // 
            this.radDateFormatYyyyMmDd.AutoSize = true;
            this.radDateFormatYyyyMmDd.Name = "radDateFormatYyyyMmDd";
            this.radDateFormatYyyyMmDd.Text = "YYYYMMDD";
            // 
            // radFileFormatExcel
            // 
            this.radFileFormatExcel.AutoSize = true;
            this.radFileFormatExcel.Name = "radFileFormatExcel";
            this.radFileFormatExcel.Text = "EXCEL";
            this.radFileFormatExcel.CheckedChanged += new System.EventHandler(this.radGroupFileFormat_SelectedIndexChanged);
            // 
            // radFileFormatDbf
            // 
            this.radFileFormatDbf.AutoSize = true;
            this.radFileFormatDbf.Name = "radFileFormatDbf";
            this.radFileFormatDbf.Text = "DBF";
            this.radFileFormatDbf.CheckedChanged += new System.EventHandler(this.radGroupFileFormat_SelectedIndexChanged);
            // 
            // radFileFormatCsv
            // 
            this.radFileFormatCsv.AutoSize = true;
            this.radFileFormatCsv.Name = "radFileFormatCsv";
            this.radFileFormatCsv.Text = "CSV";
            this.radFileFormatCsv.CheckedChanged += new System.EventHandler(this.radGroupFileFormat_SelectedIndexChanged);
            // 
            // radGroupWeightBase
            // 
            this.radGroupWeightBase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radGroupWeightBase.Name = "radGroupWeightBase";
            this.radGroupWeightBase.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] { new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "交易日"), new DevExpress.XtraEditors.Controls.RadioGroupItem(null, "区间首日") });
            // 
            // emLabelControl3
            // 
            this.emLabelControl3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl3.Name = "emLabelControl3";
            this.emLabelControl3.Text = "至";
            // 
            // emLabelControl4
            // 
            this.emLabelControl4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl4.Name = "emLabelControl4";
            this.emLabelControl4.Text = "周期：";
            // 
            // emLabelControl5
            // 
            this.emLabelControl5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl5.Name = "emLabelControl5";
            this.emLabelControl5.Text = "空值显示：";
            // 
            // emLabelControl7
            // 
            this.emLabelControl7.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl7.Name = "emLabelControl7";
            this.emLabelControl7.Text = "日期格式：";
            // 
            // emLabelControl9
            // 
            this.emLabelControl9.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl9.Name = "emLabelControl9";
            this.emLabelControl9.Text = "文件格式：";
            // 
            // emLabelControl25
            // 
            this.emLabelControl25.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl25.Name = "emLabelControl25";
            this.emLabelControl25.Text = "输出方式：";
            // 
            // emLabelControl27
            // 
            this.emLabelControl27.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl27.Name = "emLabelControl27";
            this.emLabelControl27.Text = "时间范围：";
            // 
            // emLabelControl28
            // 
            this.emLabelControl28.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.emLabelControl28.Name = "emLabelControl28";
            this.emLabelControl28.Text = "输出样式：";
            // 
            // lblComplexRight
            // 
            this.lblComplexRight.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblComplexRight.Name = "lblComplexRight";
            this.lblComplexRight.Text = "复权方式：";
            // 
            // lblMarketInDay
            // 
            this.lblMarketInDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblMarketInDay.Name = "lblMarketInDay";
            this.lblMarketInDay.Text = "最早交易日：";
            // 
            // lblLastestDay
            // 
            this.lblLastestDay.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblLastestDay.Name = "lblLastestDay";
            this.lblLastestDay.Text = "最新交易日：";
            // 
            // lblOutputTip
            // 
            this.lblOutputTip.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblOutputTip.Name = "lblOutputTip";
            this.lblOutputTip.Text = "";
            // 
            // fromDateEdit
            // 
            this.fromDateEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fromDateEdit.Name = "fromDateEdit";
            // 
            // fromDateEdit1
            // 
            this.fromDateEdit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fromDateEdit1.Name = "fromDateEdit1";
            // 
            // toDateEdit
            // 
            this.toDateEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toDateEdit.Name = "toDateEdit";
            // 
            // cmbOutputTypeEdit
            // 
            this.cmbOutputTypeEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cmbOutputTypeEdit.Name = "cmbOutputTypeEdit";
            this.cmbOutputTypeEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbOutputTypeEdit.SelectedIndexChanged += new System.EventHandler(this.cmbOutputTypeEdit_SelectedIndexChanged);
            // 
            // picBoxGraphStyle
            // 
            this.picBoxGraphStyle.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.picBoxGraphStyle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picBoxGraphStyle.Name = "picBoxGraphStyle";
            this.picBoxGraphStyle.TabStop = false;
            // 
            // btnExportData
            // 
            this.btnExportData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnExportData.Name = "btnExportData";
            this.btnExportData.Text = "导出";
            this.btnExportData.Click += new System.EventHandler(this.btnExportData_Click);
            // 
            // btnStopExportData
            // 
            this.btnStopExportData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnStopExportData.Name = "btnStopExportData";
            this.btnStopExportData.Text = "停止";
            this.btnStopExportData.Click += new System.EventHandler(this.btnStopExportData_Click);
            // 
            // blockTimer
            // 
            this.blockTimer.Interval = 300;
            this.blockTimer.Tick += new System.EventHandler(this.blockTimer_Tick);
            // 
            // QuoteSequence
            // 
            this.Controls.Add(this.tableLayoutPanel8);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Name = "QuoteSequence";
            this.Size = new System.Drawing.Size(1000, 720);
            this.Load += new System.EventHandler(this.QuoteSequence_Load);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarButtonItem stockButton;
        private DevExpress.XtraBars.BarButtonItem fundButton;
        private DevExpress.XtraBars.BarButtonItem indexButton;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel12;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel13;
        private BraraTo.UserControls.ImportByManualControl selectStock;
        private DevExpress.XtraEditors.GroupControl gcSelectIndex;
        private DevExpress.XtraEditors.GroupControl gcTimeSelect;
        private DevExpress.XtraEditors.GroupControl gcResult;
        private DevExpress.XtraEditors.CheckEdit ChkAll;
        private DevExpress.XtraEditors.CheckEdit Chk11Open;
        private DevExpress.XtraEditors.CheckEdit Chk12Spj;
        private DevExpress.XtraEditors.CheckEdit Chk13High;
        private DevExpress.XtraEditors.CheckEdit Chk14Low;
        private DevExpress.XtraEditors.CheckEdit Chk15Zd;
        private DevExpress.XtraEditors.CheckEdit Chk16Zdf;
        private DevExpress.XtraEditors.CheckEdit Chk17QSpj;
        private DevExpress.XtraEditors.CheckEdit Chk18kJJ;
        private DevExpress.XtraEditors.CheckEdit Chk19TVol;
        private DevExpress.XtraEditors.CheckEdit Chk20ValCny;
        private DevExpress.XtraEditors.CheckEdit Chk21TurnRate;
        private DevExpress.XtraEditors.CheckEdit Chk22PE;
        private DevExpress.XtraEditors.CheckEdit Chk23PB;
        private DevExpress.XtraEditors.CheckEdit Chk24PS;
        private DevExpress.XtraEditors.CheckEdit Chk25Zsz;
        private DevExpress.XtraEditors.CheckEdit Chk26AGCirMarketValue;
        private DevExpress.XtraEditors.CheckEdit Chk27BGCirMarketValue;
        private DevExpress.XtraEditors.CheckEdit Chk28TotalShare;
        private DevExpress.XtraEditors.CheckEdit Chk29AGCirMarketShare;
        private DevExpress.XtraEditors.CheckEdit Chk30BGCirMarketShare;
        private DevExpress.XtraEditors.CheckEdit Chk31PCF;
        private DevExpress.XtraEditors.CheckEdit Chk32TTM;
        private System.Windows.Forms.RadioButton radOneWeek;
        private System.Windows.Forms.RadioButton radOneMonth;
        private System.Windows.Forms.RadioButton radThreeMonth;
        private System.Windows.Forms.RadioButton radOneYear;
        private System.Windows.Forms.RadioButton radThreeYear;
        private System.Windows.Forms.RadioButton radFiveYear;
        private System.Windows.Forms.RadioButton radTenYear;
        private System.Windows.Forms.RadioButton radFromListing;
        private System.Windows.Forms.RadioButton radFrom;
        private System.Windows.Forms.RadioButton radFromTo;
        private System.Windows.Forms.RadioButton radDay;
        private System.Windows.Forms.RadioButton radWeek;
        private System.Windows.Forms.RadioButton radMonth;
        private System.Windows.Forms.RadioButton radYear;
        private System.Windows.Forms.RadioButton radNoneComplexRight;
        private System.Windows.Forms.RadioButton radBeforeComplexRight;
        private System.Windows.Forms.RadioButton radAfterComplexRight;
        private System.Windows.Forms.RadioButton radNullFormatNone;
        private System.Windows.Forms.RadioButton radNullFormatZero;
        private System.Windows.Forms.RadioButton radNullFormatNA;
        private System.Windows.Forms.RadioButton radNullFormatBlank;
        private System.Windows.Forms.RadioButton radDateFormatYyyy_Mm_Dd;
        private System.Windows.Forms.RadioButton radDateFormatYyyyMmDd;
        private System.Windows.Forms.RadioButton radFileFormatExcel;
        private System.Windows.Forms.RadioButton radFileFormatDbf;
        private System.Windows.Forms.RadioButton radFileFormatCsv;
        private DevExpress.XtraEditors.RadioGroup radGroupWeightBase;
        private DevExpress.XtraEditors.LabelControl emLabelControl3;
        private DevExpress.XtraEditors.LabelControl emLabelControl4;
        private DevExpress.XtraEditors.LabelControl emLabelControl5;
        private DevExpress.XtraEditors.LabelControl emLabelControl7;
        private DevExpress.XtraEditors.LabelControl emLabelControl9;
        private DevExpress.XtraEditors.LabelControl emLabelControl25;
        private DevExpress.XtraEditors.LabelControl emLabelControl27;
        private DevExpress.XtraEditors.LabelControl emLabelControl28;
        private DevExpress.XtraEditors.LabelControl lblComplexRight;
        private DevExpress.XtraEditors.LabelControl lblMarketInDay;
        private DevExpress.XtraEditors.LabelControl lblLastestDay;
        private DevExpress.XtraEditors.LabelControl lblOutputTip;
        private DevExpress.XtraEditors.DateEdit fromDateEdit;
        private DevExpress.XtraEditors.DateEdit fromDateEdit1;
        private DevExpress.XtraEditors.DateEdit toDateEdit;
        private DevExpress.XtraEditors.ComboBoxEdit cmbOutputTypeEdit;
        private System.Windows.Forms.PictureBox picBoxGraphStyle;
        private DevExpress.XtraEditors.SimpleButton btnExportData;
        private DevExpress.XtraEditors.SimpleButton btnStopExportData;
        private System.Windows.Forms.Timer blockTimer;
    }
}
