namespace RenmeDor
{
    partial class QuotedPricesOfBonds
    {
        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraCharts.XYDiagram xyDiagram1 = new DevExpress.XtraCharts.XYDiagram();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btn_Export = new DevExpress.XtraEditors.SimpleButton();
            this.btn_GetData = new DevExpress.XtraEditors.SimpleButton();
            this.lblShowNoCode = new DevExpress.XtraEditors.LabelControl();
            this.buttonBondCode = new DevExpress.XtraEditors.ButtonEdit();
            this.pcZhaiQuanLeiXing = new RenmeDor.PopupControl();
            this.lblTiShi = new DevExpress.XtraEditors.LabelControl();
            this.labelControl6 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl5 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl4 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbPiaoXiLeiXing = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbLiChaJiSuanJiZhun = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbJunJiaJiSuanFangShi = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbJiaGeLeiXing = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateEdit1 = new DevExpress.XtraEditors.DateEdit();
            this.ucGridTableView1 = new RenmeDor.UCGridTableView();
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.splitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.ucGridTableView2_FangXiang = new RenmeDor.UCGridTableView();
            this.lblJianCheng = new DevExpress.XtraEditors.LabelControl();
            this.labelControl11 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl13 = new DevExpress.XtraEditors.LabelControl();
            this.spJiaGeJuLi = new DevExpress.XtraEditors.SpinEdit();
            this.ckJiaGeFanWei = new DevExpress.XtraEditors.CheckEdit();
            this.ckChengJiaoJia = new DevExpress.XtraEditors.CheckEdit();
            this.ckPingJunMaiChu = new DevExpress.XtraEditors.CheckEdit();
            this.ckPingJunMaiRu = new DevExpress.XtraEditors.CheckEdit();
            this.ckMaiChuBaoJia = new DevExpress.XtraEditors.CheckEdit();
            this.ckMaiRuBaoJia = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl10 = new DevExpress.XtraEditors.LabelControl();
            this.spEndNianXian = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl9 = new DevExpress.XtraEditors.LabelControl();
            this.spStartNianXian = new DevExpress.XtraEditors.SpinEdit();
            this.labelControl8 = new DevExpress.XtraEditors.LabelControl();
            this.btnCurve = new DevExpress.XtraEditors.ButtonEdit();
            this.labelControl7 = new DevExpress.XtraEditors.LabelControl();
            this.panelControl4 = new DevExpress.XtraEditors.PanelControl();
            this.chartStructure = new DevExpress.XtraCharts.ChartControl();
            this.btnChangeChart = new DevExpress.XtraEditors.SimpleButton();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.ucGridTableView3_MingXi = new RenmeDor.UCGridTableView();
            this.xtraTabPage3 = new CyriTo.EMTabPage();
            this.ucGridTableView4_Curve = new RenmeDor.UCGridTableView();
            this.panelControl3 = new DevExpress.XtraEditors.PanelControl();
            this.lblShowGuanJian = new DevExpress.XtraEditors.LabelControl();
            this.ckShowGuanJian = new DevExpress.XtraEditors.CheckEdit();
            this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPiaoXiLeiXing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLiChaJiSuanJiZhun.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbJunJiaJiSuanFangShi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbJiaGeLeiXing.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spJiaGeJuLi.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaGeFanWei.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckChengJiaoJia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckPingJunMaiChu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckPingJunMaiRu.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckMaiChuBaoJia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckMaiRuBaoJia.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spEndNianXian.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spStartNianXian.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCurve.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowGuanJian.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartStructure)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.Horizontal = false;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 56);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.ucGridTableView1);
            this.splitContainerControl1.Panel1.Text = "Panel1";
            this.splitContainerControl1.Panel2.Controls.Add(this.xtraTabControl1);
            this.splitContainerControl1.Panel2.Text = "Panel2";
            this.splitContainerControl1.Size = new System.Drawing.Size(1000, 584);
            this.splitContainerControl1.SplitterPosition = 230;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = "splitContainerControl1";
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btn_Export);
            this.panelControl1.Controls.Add(this.btn_GetData);
            this.panelControl1.Controls.Add(this.lblShowNoCode);
            this.panelControl1.Controls.Add(this.buttonBondCode);
            this.panelControl1.Controls.Add(this.pcZhaiQuanLeiXing);
            this.panelControl1.Controls.Add(this.lblTiShi);
            this.panelControl1.Controls.Add(this.labelControl6);
            this.panelControl1.Controls.Add(this.labelControl5);
            this.panelControl1.Controls.Add(this.labelControl4);
            this.panelControl1.Controls.Add(this.labelControl3);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Controls.Add(this.cmbPiaoXiLeiXing);
            this.panelControl1.Controls.Add(this.cmbLiChaJiSuanJiZhun);
            this.panelControl1.Controls.Add(this.cmbJunJiaJiSuanFangShi);
            this.panelControl1.Controls.Add(this.cmbJiaGeLeiXing);
            this.panelControl1.Controls.Add(this.dateEdit1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1000, 56);
            this.panelControl1.TabIndex = 0;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(8, 8);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "日期";
            // 
            // dateEdit1
            // 
            this.dateEdit1.EditValue = null;
            this.dateEdit1.Location = new System.Drawing.Point(62, 5);
            this.dateEdit1.Name = "dateEdit1";
            this.dateEdit1.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEdit1.Size = new System.Drawing.Size(100, 21);
            this.dateEdit1.TabIndex = 1;
            this.dateEdit1.EditValueChanged += new System.EventHandler(this.dateEdit1_EditValueChanged);
            this.dateEdit1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dateEdit1_PreviewKeyDown);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(176, 8);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 2;
            this.labelControl2.Text = "价格类型";
            // 
            // cmbJiaGeLeiXing
            // 
            this.cmbJiaGeLeiXing.EditValue = "净价";
            this.cmbJiaGeLeiXing.Location = new System.Drawing.Point(230, 5);
            this.cmbJiaGeLeiXing.Name = "cmbJiaGeLeiXing";
            this.cmbJiaGeLeiXing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbJiaGeLeiXing.Properties.Items.AddRange(new object[] {
            "净价",
            "收益率"});
            this.cmbJiaGeLeiXing.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbJiaGeLeiXing.SelectedIndex = 0;
            this.cmbJiaGeLeiXing.Size = new System.Drawing.Size(80, 21);
            this.cmbJiaGeLeiXing.TabIndex = 3;
            this.cmbJiaGeLeiXing.SelectedIndexChanged += new System.EventHandler(this.cmbJiaGeLeiXing_SelectedIndexChanged);
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(324, 8);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(72, 14);
            this.labelControl3.TabIndex = 4;
            this.labelControl3.Text = "均价计算方式";
            // 
            // cmbJunJiaJiSuanFangShi
            // 
            this.cmbJunJiaJiSuanFangShi.EditValue = "算术平均";
            this.cmbJunJiaJiSuanFangShi.Location = new System.Drawing.Point(402, 5);
            this.cmbJunJiaJiSuanFangShi.Name = "cmbJunJiaJiSuanFangShi";
            this.cmbJunJiaJiSuanFangShi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbJunJiaJiSuanFangShi.Properties.Items.AddRange(new object[] {
            "算术平均",
            "面额加权平均"});
            this.cmbJunJiaJiSuanFangShi.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbJunJiaJiSuanFangShi.SelectedIndex = 0;
            this.cmbJunJiaJiSuanFangShi.Size = new System.Drawing.Size(100, 21);
            this.cmbJunJiaJiSuanFangShi.TabIndex = 5;
            this.cmbJunJiaJiSuanFangShi.SelectedIndexChanged += new System.EventHandler(this.cmbJunJiaJiSuanFangShi_SelectedIndexChanged);
            // 
            // labelControl4
            // 
            this.labelControl4.Location = new System.Drawing.Point(516, 8);
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.Size = new System.Drawing.Size(72, 14);
            this.labelControl4.TabIndex = 6;
            this.labelControl4.Text = "利差计算基准";
            // 
            // cmbLiChaJiSuanJiZhun
            // 
            this.cmbLiChaJiSuanJiZhun.EditValue = "中债估值";
            this.cmbLiChaJiSuanJiZhun.Location = new System.Drawing.Point(594, 5);
            this.cmbLiChaJiSuanJiZhun.Name = "cmbLiChaJiSuanJiZhun";
            this.cmbLiChaJiSuanJiZhun.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbLiChaJiSuanJiZhun.Properties.Items.AddRange(new object[] {
            "中债估值",
            "最新成交"});
            this.cmbLiChaJiSuanJiZhun.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbLiChaJiSuanJiZhun.SelectedIndex = 0;
            this.cmbLiChaJiSuanJiZhun.Size = new System.Drawing.Size(100, 21);
            this.cmbLiChaJiSuanJiZhun.TabIndex = 7;
            this.cmbLiChaJiSuanJiZhun.SelectedIndexChanged += new System.EventHandler(this.cmbLiChaJiSuanJiZhun_SelectedIndexChanged);
            // 
            // lblTiShi
            // 
            this.lblTiShi.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblTiShi.Location = new System.Drawing.Point(708, 8);
            this.lblTiShi.Name = "lblTiShi";
            this.lblTiShi.Size = new System.Drawing.Size(200, 14);
            this.lblTiShi.TabIndex = 8;
            this.lblTiShi.Text = "利差=报价-中债估值";
            // 
            // labelControl5
            // 
            this.labelControl5.Location = new System.Drawing.Point(8, 34);
            this.labelControl5.Name = "labelControl5";
            this.labelControl5.Size = new System.Drawing.Size(48, 14);
            this.labelControl5.TabIndex = 9;
            this.labelControl5.Text = "票息类型";
            // 
            // cmbPiaoXiLeiXing
            // 
            this.cmbPiaoXiLeiXing.EditValue = "全部";
            this.cmbPiaoXiLeiXing.Location = new System.Drawing.Point(62, 31);
            this.cmbPiaoXiLeiXing.Name = "cmbPiaoXiLeiXing";
            this.cmbPiaoXiLeiXing.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPiaoXiLeiXing.Properties.Items.AddRange(new object[] {
            "全部",
            "固定利率",
            "浮动利率",
            "零息"});
            this.cmbPiaoXiLeiXing.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPiaoXiLeiXing.SelectedIndex = 0;
            this.cmbPiaoXiLeiXing.Size = new System.Drawing.Size(100, 21);
            this.cmbPiaoXiLeiXing.TabIndex = 10;
            this.cmbPiaoXiLeiXing.SelectedIndexChanged += new System.EventHandler(this.cmbXiPiaoLeiXing_SelectedIndexChanged);
            // 
            // labelControl6
            // 
            this.labelControl6.Location = new System.Drawing.Point(176, 34);
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.Size = new System.Drawing.Size(48, 14);
            this.labelControl6.TabIndex = 11;
            this.labelControl6.Text = "债券类型";
            // 
            // pcZhaiQuanLeiXing
            // 
            this.pcZhaiQuanLeiXing.Location = new System.Drawing.Point(230, 31);
            this.pcZhaiQuanLeiXing.Name = "pcZhaiQuanLeiXing";
            this.pcZhaiQuanLeiXing.Size = new System.Drawing.Size(140, 21);
            this.pcZhaiQuanLeiXing.TabIndex = 12;
            // 
            // buttonBondCode
            // 
            this.buttonBondCode.Location = new System.Drawing.Point(384, 31);
            this.buttonBondCode.Name = "buttonBondCode";
            this.buttonBondCode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonBondCode.Properties.NullText = "代码/简称";
            this.buttonBondCode.Size = new System.Drawing.Size(118, 21);
            this.buttonBondCode.TabIndex = 13;
            this.buttonBondCode.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.buttonBondCode_ButtonClick);
            this.buttonBondCode.EditValueChanged += new System.EventHandler(this.buttonBondCode_EditValueChanged);
            this.buttonBondCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.buttonBondCode_KeyDown);
            // 
            // lblShowNoCode
            // 
            this.lblShowNoCode.Appearance.ForeColor = System.Drawing.Color.Red;
            this.lblShowNoCode.Location = new System.Drawing.Point(508, 34);
            this.lblShowNoCode.Name = "lblShowNoCode";
            this.lblShowNoCode.Size = new System.Drawing.Size(96, 14);
            this.lblShowNoCode.TabIndex = 14;
            this.lblShowNoCode.Text = "列表中没有该债券";
            this.lblShowNoCode.Visible = false;
            // 
            // btn_GetData
            // 
            this.btn_GetData.Location = new System.Drawing.Point(620, 30);
            this.btn_GetData.Name = "btn_GetData";
            this.btn_GetData.Size = new System.Drawing.Size(80, 22);
            this.btn_GetData.TabIndex = 15;
            this.btn_GetData.Text = "提取数据";
            this.btn_GetData.Click += new System.EventHandler(this.btn_GetData_Click);
            // 
            // btn_Export
            // 
            this.btn_Export.Location = new System.Drawing.Point(708, 30);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(80, 22);
            this.btn_Export.TabIndex = 16;
            this.btn_Export.Text = "导出";
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // ucGridTableView1
            // 
            this.ucGridTableView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView1.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableView1.Name = "ucGridTableView1";
            this.ucGridTableView1.Size = new System.Drawing.Size(1000, 230);
            this.ucGridTableView1.TabIndex = 0;
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.Size = new System.Drawing.Size(1000, 348);
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.Button;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2,
            this.xtraTabPage3});
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Controls.Add(this.splitContainerControl2);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(1000, 328);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "报价分布图";
            this.xtraTabPage1.Title = "报价分布图";
            // 
            // splitContainerControl2
            // 
            this.splitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl2.Name = "splitContainerControl2";
            this.splitContainerControl2.Panel1.Controls.Add(this.panelControl2);
            this.splitContainerControl2.Panel1.Text = "Panel1";
            this.splitContainerControl2.Panel2.Controls.Add(this.panelControl4);
            this.splitContainerControl2.Panel2.Text = "Panel2";
            this.splitContainerControl2.Size = new System.Drawing.Size(1000, 328);
            this.splitContainerControl2.SplitterPosition = 262;
            this.splitContainerControl2.TabIndex = 0;
            this.splitContainerControl2.Text = "splitContainerControl2";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.ucGridTableView2_FangXiang);
            this.panelControl2.Controls.Add(this.lblJianCheng);
            this.panelControl2.Controls.Add(this.labelControl11);
            this.panelControl2.Controls.Add(this.labelControl13);
            this.panelControl2.Controls.Add(this.spJiaGeJuLi);
            this.panelControl2.Controls.Add(this.ckJiaGeFanWei);
            this.panelControl2.Controls.Add(this.ckChengJiaoJia);
            this.panelControl2.Controls.Add(this.ckPingJunMaiChu);
            this.panelControl2.Controls.Add(this.ckPingJunMaiRu);
            this.panelControl2.Controls.Add(this.ckMaiChuBaoJia);
            this.panelControl2.Controls.Add(this.ckMaiRuBaoJia);
            this.panelControl2.Controls.Add(this.labelControl10);
            this.panelControl2.Controls.Add(this.spEndNianXian);
            this.panelControl2.Controls.Add(this.labelControl9);
            this.panelControl2.Controls.Add(this.spStartNianXian);
            this.panelControl2.Controls.Add(this.labelControl8);
            this.panelControl2.Controls.Add(this.btnCurve);
            this.panelControl2.Controls.Add(this.labelControl7);
            this.panelControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl2.Location = new System.Drawing.Point(0, 0);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new System.Drawing.Size(262, 328);
            this.panelControl2.TabIndex = 0;
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(8, 10);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(48, 14);
            this.labelControl7.TabIndex = 0;
            this.labelControl7.Text = "参考曲线";
            // 
            // btnCurve
            // 
            this.btnCurve.Location = new System.Drawing.Point(62, 7);
            this.btnCurve.Name = "btnCurve";
            this.btnCurve.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.btnCurve.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.btnCurve.Size = new System.Drawing.Size(190, 21);
            this.btnCurve.TabIndex = 1;
            this.btnCurve.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnCurve_ButtonClick);
            // 
            // labelControl8
            // 
            this.labelControl8.Location = new System.Drawing.Point(8, 38);
            this.labelControl8.Name = "labelControl8";
            this.labelControl8.Size = new System.Drawing.Size(48, 14);
            this.labelControl8.TabIndex = 2;
            this.labelControl8.Text = "剩余年限";
            // 
            // spStartNianXian
            // 
            this.spStartNianXian.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.spStartNianXian.Location = new System.Drawing.Point(62, 35);
            this.spStartNianXian.Name = "spStartNianXian";
            this.spStartNianXian.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spStartNianXian.Size = new System.Drawing.Size(70, 21);
            this.spStartNianXian.TabIndex = 3;
            this.spStartNianXian.EditValueChanged += new System.EventHandler(this.spStartNianXian_EditValueChanged);
            this.spStartNianXian.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spStartNianXian_EditValueChanging);
            this.spStartNianXian.Click += new System.EventHandler(this.sp_Click);
            // 
            // labelControl9
            // 
            this.labelControl9.Location = new System.Drawing.Point(138, 38);
            this.labelControl9.Name = "labelControl9";
            this.labelControl9.Size = new System.Drawing.Size(12, 14);
            this.labelControl9.TabIndex = 4;
            this.labelControl9.Text = "至";
            // 
            // spEndNianXian
            // 
            this.spEndNianXian.EditValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spEndNianXian.Location = new System.Drawing.Point(156, 35);
            this.spEndNianXian.Name = "spEndNianXian";
            this.spEndNianXian.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spEndNianXian.Properties.MaxValue = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.spEndNianXian.Size = new System.Drawing.Size(70, 21);
            this.spEndNianXian.TabIndex = 5;
            this.spEndNianXian.EditValueChanged += new System.EventHandler(this.spEndNianXian_EditValueChanged);
            this.spEndNianXian.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spEndNianXian_EditValueChanging);
            this.spEndNianXian.Click += new System.EventHandler(this.sp_Click);
            // 
            // labelControl10
            // 
            this.labelControl10.Location = new System.Drawing.Point(232, 38);
            this.labelControl10.Name = "labelControl10";
            this.labelControl10.Size = new System.Drawing.Size(12, 14);
            this.labelControl10.TabIndex = 6;
            this.labelControl10.Text = "年";
            // 
            // ckMaiRuBaoJia
            // 
            this.ckMaiRuBaoJia.EditValue = true;
            this.ckMaiRuBaoJia.Location = new System.Drawing.Point(6, 62);
            this.ckMaiRuBaoJia.Name = "ckMaiRuBaoJia";
            this.ckMaiRuBaoJia.Properties.Caption = "买入报价";
            this.ckMaiRuBaoJia.Size = new System.Drawing.Size(80, 19);
            this.ckMaiRuBaoJia.TabIndex = 7;
            this.ckMaiRuBaoJia.CheckedChanged += new System.EventHandler(this.ckMaiRuBaoJia_CheckedChanged);
            // 
            // ckMaiChuBaoJia
            // 
            this.ckMaiChuBaoJia.EditValue = true;
            this.ckMaiChuBaoJia.Location = new System.Drawing.Point(92, 62);
            this.ckMaiChuBaoJia.Name = "ckMaiChuBaoJia";
            this.ckMaiChuBaoJia.Properties.Caption = "卖出报价";
            this.ckMaiChuBaoJia.Size = new System.Drawing.Size(80, 19);
            this.ckMaiChuBaoJia.TabIndex = 8;
            this.ckMaiChuBaoJia.CheckedChanged += new System.EventHandler(this.ckMaiChuBaoJia_CheckedChanged);
            // 
            // ckPingJunMaiRu
            // 
            this.ckPingJunMaiRu.EditValue = true;
            this.ckPingJunMaiRu.Location = new System.Drawing.Point(6, 86);
            this.ckPingJunMaiRu.Name = "ckPingJunMaiRu";
            this.ckPingJunMaiRu.Properties.Caption = "平均买入";
            this.ckPingJunMaiRu.Size = new System.Drawing.Size(80, 19);
            this.ckPingJunMaiRu.TabIndex = 9;
            this.ckPingJunMaiRu.CheckedChanged += new System.EventHandler(this.ckPingJunMaiRu_CheckedChanged);
            // 
            // ckPingJunMaiChu
            // 
            this.ckPingJunMaiChu.EditValue = true;
            this.ckPingJunMaiChu.Location = new System.Drawing.Point(92, 86);
            this.ckPingJunMaiChu.Name = "ckPingJunMaiChu";
            this.ckPingJunMaiChu.Properties.Caption = "平均卖出";
            this.ckPingJunMaiChu.Size = new System.Drawing.Size(80, 19);
            this.ckPingJunMaiChu.TabIndex = 10;
            this.ckPingJunMaiChu.CheckedChanged += new System.EventHandler(this.ckPingJunMaiChu_CheckedChanged);
            // 
            // ckChengJiaoJia
            // 
            this.ckChengJiaoJia.EditValue = true;
            this.ckChengJiaoJia.Location = new System.Drawing.Point(178, 86);
            this.ckChengJiaoJia.Name = "ckChengJiaoJia";
            this.ckChengJiaoJia.Properties.Caption = "成交价";
            this.ckChengJiaoJia.Size = new System.Drawing.Size(70, 19);
            this.ckChengJiaoJia.TabIndex = 11;
            this.ckChengJiaoJia.CheckedChanged += new System.EventHandler(this.ckChengJiaoJia_CheckedChanged);
            // 
            // ckJiaGeFanWei
            // 
            this.ckJiaGeFanWei.Location = new System.Drawing.Point(6, 112);
            this.ckJiaGeFanWei.Name = "ckJiaGeFanWei";
            this.ckJiaGeFanWei.Properties.Caption = "曲线上下浮动";
            this.ckJiaGeFanWei.Size = new System.Drawing.Size(100, 19);
            this.ckJiaGeFanWei.TabIndex = 12;
            this.ckJiaGeFanWei.CheckedChanged += new System.EventHandler(this.ckJiaGeFanWei_CheckedChanged);
            // 
            // spJiaGeJuLi
            // 
            this.spJiaGeJuLi.EditValue = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.spJiaGeJuLi.Location = new System.Drawing.Point(110, 111);
            this.spJiaGeJuLi.Name = "spJiaGeJuLi";
            this.spJiaGeJuLi.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spJiaGeJuLi.Size = new System.Drawing.Size(70, 21);
            this.spJiaGeJuLi.TabIndex = 13;
            this.spJiaGeJuLi.EditValueChanged += new System.EventHandler(this.spJiaGeJuLi_EditValueChanged);
            this.spJiaGeJuLi.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.spJiaGeJuLi_EditValueChanging);
            this.spJiaGeJuLi.Click += new System.EventHandler(this.sp_Click);
            // 
            // labelControl13
            // 
            this.labelControl13.Location = new System.Drawing.Point(186, 114);
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.Size = new System.Drawing.Size(12, 14);
            this.labelControl13.TabIndex = 14;
            this.labelControl13.Text = "BP";
            // 
            // labelControl11
            // 
            this.labelControl11.Location = new System.Drawing.Point(8, 142);
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.Size = new System.Drawing.Size(48, 14);
            this.labelControl11.TabIndex = 15;
            this.labelControl11.Text = "当前债券";
            // 
            // lblJianCheng
            // 
            this.lblJianCheng.Location = new System.Drawing.Point(62, 142);
            this.lblJianCheng.Name = "lblJianCheng";
            this.lblJianCheng.Size = new System.Drawing.Size(0, 14);
            this.lblJianCheng.TabIndex = 16;
            // 
            // ucGridTableView2_FangXiang
            // 
            this.ucGridTableView2_FangXiang.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ucGridTableView2_FangXiang.Location = new System.Drawing.Point(2, 246);
            this.ucGridTableView2_FangXiang.Name = "ucGridTableView2_FangXiang";
            this.ucGridTableView2_FangXiang.Size = new System.Drawing.Size(258, 80);
            this.ucGridTableView2_FangXiang.TabIndex = 17;
            // 
            // panelControl4
            // 
            this.panelControl4.Controls.Add(this.chartStructure);
            this.panelControl4.Controls.Add(this.btnChangeChart);
            this.panelControl4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelControl4.Location = new System.Drawing.Point(0, 0);
            this.panelControl4.Name = "panelControl4";
            this.panelControl4.Size = new System.Drawing.Size(732, 328);
            this.panelControl4.TabIndex = 0;
            // 
            // btnChangeChart
            // 
            this.btnChangeChart.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnChangeChart.Location = new System.Drawing.Point(2, 2);
            this.btnChangeChart.Name = "btnChangeChart";
            this.btnChangeChart.Size = new System.Drawing.Size(728, 22);
            this.btnChangeChart.TabIndex = 0;
            this.btnChangeChart.Text = "图形显示切换";
            this.btnChangeChart.Click += new System.EventHandler(this.btnChangeChart_Click);
            // 
            // chartStructure
            // 
            xyDiagram1.AxisX.Range.SideMarginsEnabled = false;
            xyDiagram1.AxisX.Title.Text = "剩余年限(年)";
            xyDiagram1.AxisX.Title.Visible = true;
            xyDiagram1.AxisY.Range.AlwaysShowZeroLevel = false;
            xyDiagram1.AxisY.Title.Text = "收益率(%)";
            xyDiagram1.AxisY.Title.Visible = true;
            this.chartStructure.Diagram = xyDiagram1;
            this.chartStructure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartStructure.Legend.AlignmentHorizontal = DevExpress.XtraCharts.LegendAlignmentHorizontal.Center;
            this.chartStructure.Legend.AlignmentVertical = DevExpress.XtraCharts.LegendAlignmentVertical.BottomOutside;
            this.chartStructure.Legend.Direction = DevExpress.XtraCharts.LegendDirection.LeftToRight;
            this.chartStructure.Location = new System.Drawing.Point(2, 24);
            this.chartStructure.Name = "chartStructure";
            this.chartStructure.Size = new System.Drawing.Size(728, 302);
            this.chartStructure.TabIndex = 1;
            this.chartStructure.CustomPaint += new DevExpress.XtraCharts.CustomPaintEventHandler(this.chartStructure_CustomPaint);
            this.chartStructure.MouseDown += new System.Windows.Forms.MouseEventHandler(this.chartStructure_MouseDown);
            this.chartStructure.MouseEnter += new System.EventHandler(this.chartStructure_MouseEnter);
            this.chartStructure.MouseLeave += new System.EventHandler(this.chartStructure_MouseLeave);
            this.chartStructure.MouseMove += new System.Windows.Forms.MouseEventHandler(this.chartStructure_MouseMove);
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Controls.Add(this.ucGridTableView3_MingXi);
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(1000, 328);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "报价明细";
            this.xtraTabPage2.Title = "报价明细";
            // 
            // ucGridTableView3_MingXi
            // 
            this.ucGridTableView3_MingXi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView3_MingXi.Location = new System.Drawing.Point(0, 0);
            this.ucGridTableView3_MingXi.Name = "ucGridTableView3_MingXi";
            this.ucGridTableView3_MingXi.Size = new System.Drawing.Size(1000, 328);
            this.ucGridTableView3_MingXi.TabIndex = 0;
            // 
            // xtraTabPage3
            // 
            this.xtraTabPage3.Controls.Add(this.ucGridTableView4_Curve);
            this.xtraTabPage3.Controls.Add(this.panelControl3);
            this.xtraTabPage3.IsDrawn = true;
            this.xtraTabPage3.Name = "xtraTabPage3";
            this.xtraTabPage3.Size = new System.Drawing.Size(1000, 328);
            this.xtraTabPage3.TabIndex = 2;
            this.xtraTabPage3.Text = "收益率曲线";
            this.xtraTabPage3.Title = "收益率曲线";
            // 
            // panelControl3
            // 
            this.panelControl3.Controls.Add(this.lblShowGuanJian);
            this.panelControl3.Controls.Add(this.ckShowGuanJian);
            this.panelControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl3.Location = new System.Drawing.Point(0, 0);
            this.panelControl3.Name = "panelControl3";
            this.panelControl3.Size = new System.Drawing.Size(1000, 28);
            this.panelControl3.TabIndex = 0;
            // 
            // ckShowGuanJian
            // 
            this.ckShowGuanJian.EditValue = true;
            this.ckShowGuanJian.Location = new System.Drawing.Point(6, 5);
            this.ckShowGuanJian.Name = "ckShowGuanJian";
            this.ckShowGuanJian.Properties.Caption = "";
            this.ckShowGuanJian.Size = new System.Drawing.Size(20, 19);
            this.ckShowGuanJian.TabIndex = 0;
            this.ckShowGuanJian.CheckedChanged += new System.EventHandler(this.ckShowGuanJian_CheckedChanged);
            // 
            // lblShowGuanJian
            // 
            this.lblShowGuanJian.Location = new System.Drawing.Point(28, 7);
            this.lblShowGuanJian.Name = "lblShowGuanJian";
            this.lblShowGuanJian.Size = new System.Drawing.Size(72, 14);
            this.lblShowGuanJian.TabIndex = 1;
            this.lblShowGuanJian.Text = "只显示关键期限";
            // 
            // ucGridTableView4_Curve
            // 
            this.ucGridTableView4_Curve.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView4_Curve.Location = new System.Drawing.Point(0, 28);
            this.ucGridTableView4_Curve.Name = "ucGridTableView4_Curve";
            this.ucGridTableView4_Curve.Size = new System.Drawing.Size(1000, 300);
            this.ucGridTableView4_Curve.TabIndex = 1;
            // 
            // toolTipController1
            // 
            this.toolTipController1.AllowHtmlText = true;
            // 
            // QuotedPricesOfBonds
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "QuotedPricesOfBonds";
            this.Size = new System.Drawing.Size(1000, 640);
            this.Load += new System.EventHandler(this.QuotedPricesOfBonds_Load);
            this.LoadIn += new System.EventHandler(this.QuotedPricesOfBonds_LoadIn);
            this.LoadOut += new System.EventHandler(this.QuotedPricesOfBonds_LoadOut);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBondCode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPiaoXiLeiXing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbLiChaJiSuanJiZhun.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbJunJiaJiSuanFangShi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbJiaGeLeiXing.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEdit1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spJiaGeJuLi.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckJiaGeFanWei.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckChengJiaoJia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckPingJunMaiChu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckPingJunMaiRu.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckMaiChuBaoJia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckMaiRuBaoJia.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spEndNianXian.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spStartNianXian.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCurve.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ckShowGuanJian.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartStructure)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
