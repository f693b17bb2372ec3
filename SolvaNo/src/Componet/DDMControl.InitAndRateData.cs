/*
 * Builds and resets the DDMControl screen for the three dividend-growth modes, and loads the rate
 * data its drop-downs offer. The constructor enables double buffering, loads icons, wires events
 * and keeps the security code and name it was given. InitControlLayout resets every input,
 * rebuilds an empty result grid, then shows the inputs and sets the row height that match
 * _increaseType. Rate data is fetched once off the UI thread, marshalled back with BeginInvoke and
 * cached in _resultData, which then fills the combo boxes. GetDdmCalculateConditionData gathers
 * the current code, growth type and the three input columns into one calculation request.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using LanraVel;
using DevExpress.XtraGrid.Views.Grid;
using CyriTo;
using DraviNix;
using SolvaNo.Data;
using SolvaNo.Common;
using DorsaTec;
using SolvaNo.Data.DDM;
using DevExpress.XtraEditors;
using PriroVel;
using SolvaNo.Data.Common;
 

namespace SolvaNo.Componet
{
    public partial class DDMControl : ControlBase, ISecurityCallBack
    {
        #region 成员变量

        //Excel导出文件中结果标题
        private readonly String[] ExcelResultTiltesDdmZero = new string [] {"代码", "", "成本(元)", "年化每股红利(元)", "无风险收益率(%)","市场收益率(%)",
                                            "Beta", "市场风险溢价(%)", "股权资本成本(%)", "理论价格(元)", "相对于成本涨跌幅(%)", "内部回报率(%)"};

        /// <summary>
        /// Shares its first nine and last three titles with the zero-growth array and adds one
        /// growth-rate column between them, so it has 13 titles where zero growth has 12; the
        /// second title is empty in all three arrays.
        /// </summary>
        private readonly string[] ExcelResultTiltesDdmStable = new string[] { "代码", "", "成本(元)", "年化每股红利(元)", "无风险收益率(%)",
                                                                            "市场收益率(%)", "Beta", "市场风险溢价(%)", "股权资本成本(%)", "预期红利增长率(稳定增长阶段)(%)",  
                                                                            "理论价格(元)", "相对于成本涨跌幅(%)", "内部回报率(%)"};

        /// <summary>
        /// Puts four growth columns between the shared titles (rate, stage years, transition years,
        /// stable rate), giving 16 titles.
        /// </summary>
        private readonly string[] ExcelResultTiltesDdmStage = new string[] { "代码", "", "成本(元)", "年化每股红利(元)", "无风险收益率(%)",
                                                        "市场收益率(%)","Beta", "市场风险溢价(%)", "股权资本成本(%)", "预期红利增长率(超常增长阶段)(%)", 
                                                        "超常增长阶段(年)", "过渡增长阶段(年)", "预期红利增长率(稳定增长阶段)(%)",  
                                                        "理论价格(元)", "相对于成本涨跌幅(%)", "内部回报率(%)"};

        //默认选择的证券代码
        private String _securityCode = "";
        private String _securityName = "";
        /// <summary>
        /// These hold the values passed to the constructor. stockcode works as a one-shot marker:
        /// SetControlInitValues applies the preset only while it is non-empty and then empties it,
        /// so later resets start blank. _securityCode and _securityName keep their values, and
        /// SetButtonMode writes them back into the editor.
        /// </summary>
        private String stockcode = string.Empty;
        private string stockname = string.Empty;
        /// <summary>
        /// Shared by both rate queries, which call it from a background thread rather than the UI
        /// thread.
        /// </summary>
        private DataQuery _dataQuery = new DataQuery();
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DDMControl(string stockcode,string stockname)
        {
            // Must run first, because every line after it touches designer-created controls.
            InitializeComponent();

            //完成debug窗口双击鼠标灰色覆盖全部窗口的问题
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);
            // DoubleBuffered is a protected property, so it is reached through reflection with
            // NonPublic | Instance flags and switched on to cut flicker while the layout panel
            // repaints.
            tableLayoutPanel1.GetType().GetProperty("DoubleBuffered",
              System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tableLayoutPanel1, true, null);

            tableLayoutPanel3.GetType().GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(tableLayoutPanel3, true, null);

            // Icons and event handlers are set up before the incoming code is stored. The stored
            // code is only read later, when SetControlInitValues runs during layout.
            InitMenuImage();
            InitEvents();
            this.stockcode = stockcode;
            this.stockname = stockname;
            _securityCode = stockcode;
            _securityName = stockname;
            timer1.Enabled = true;
            // Unlike the toolbar icons, this one comes from a different picture, icon2.png, at
            // offset (240,16) with a 16x16 size.
            barButtonHelp.Glyph = GetImage("icon2.png", new Point(240, 16), new Size(16, 16));
        }
        #endregion

        #region 绑定数据

        /// <summary>
        /// 控件绑定数据
        /// </summary>
        private void InitControlBindData()
        {
            //设置股票代码编辑框获取焦点
            securityCodeButtonEdit.Focus();
            // Focus is set before the reset, and SetControlInitValues sets it again on the same
            // editor.
            InitControlLayout();
        }

        private void InitControlLayout()
        {
            // Resets every input to the generic defaults (15.00 for the growth rate, 3 and 5
            // years, 8.00 stable rate) before the branches below override what differs. Any
            // _increaseType not matched below keeps those defaults and the current visibility and
            // row heights.
            SetControlInitValues();
            InitBindGridViewData();
            // Each growth type sets its own visible inputs, growth-rate defaults and the absolute
            // height of the input row; row 2 always takes the remaining space.
            // The heights are the designer's (font 6x12), scaled as the control was with its font.
            float scale = CurrentAutoScaleDimensions.Height / 12f;
            // Zero growth hides every growth input, leaving only cost, dividend, the two rates and
            // Beta.
            if (_increaseType == IncreaseType.ZeroIncreasement)
            {
                //当零增长和三阶段增长的时候显示为股价计算结果的联立方程
                SetControlMode(false, false);
                // Worked example: designed at font height 12, so a current height of 12 gives
                // scale 1.0 and 280 px, while a height of 15 gives 1.25 and 350 px.
                tableLayoutPanel1.RowStyles[1] = new RowStyle(SizeType.Absolute, 280f * scale);
                tableLayoutPanel1.RowStyles[2] = new RowStyle(SizeType.Percent, 100f);

            }
            else if (_increaseType == IncreaseType.StableIncreasement)
            {
                // In stable mode the same rate row holds the single long-run growth rate, so its
                // label changes and its three boxes default to 8.00 instead of 15.00.
                lblExpBebefitIncRate.Text = EXPEGROWTHRATE;
                SetControlMode(true, false);

                //当稳定增长的时候显示为停留股价计算结果的联立方程
                tableLayoutPanel1.RowStyles[1] = new RowStyle(SizeType.Absolute, 300f * scale);
                tableLayoutPanel1.RowStyles[2] = new RowStyle(SizeType.Percent, 100f);
                txtExpBebefitIncRateDefault.Text = "8.00";
                txtExpBebefitIncRateScene1.Text = "8.00";
                txtExpBebefitIncRateScene2.Text = "8.00";
            }
            else if (_increaseType == IncreaseType.StageIncreasement)
            {
                // In three-stage mode that row instead holds the above-normal stage rate (15.00).
                // The stable rate comes from the separate txtExpStableBebefitIncRate boxes, which
                // keep the 8.00 set during the reset.
                lblExpBebefitIncRate.Text = EXPEDGROWTHRATELONG;
                SetControlMode(true, true);
                //当三阶段增长的时候显示为股价计算结果的联立方程
                tableLayoutPanel1.RowStyles[1] = new RowStyle(SizeType.Absolute, 320f * scale);
                tableLayoutPanel1.RowStyles[2] = new RowStyle(SizeType.Percent, 100f);
                txtExpBebefitIncRateDefault.Text = "15.00";
                txtExpBebefitIncRateScene1.Text = "15.00";
                txtExpBebefitIncRateScene2.Text = "15.00";
            }
        }

        /// <summary>
        /// 初始化结果表样式
        /// </summary>
        public void InitGridViewLayOut()
        {
            // Outlines only the focused cell, while the FocusedRow colours below paint the whole
            // row.
            grvResultView.FocusRectStyle = DrawFocusRectStyle.CellFocus;

            //失去焦点的选中行样式(整列)
            grvResultView.Appearance.FocusedCell.BackColor = DataConst.LostFocusBackColor;
            grvResultView.Appearance.FocusedCell.ForeColor = DataConst.LostFocusForeColor;
            grvResultView.Appearance.FocusedCell.Options.UseBackColor = true;
            grvResultView.Appearance.FocusedCell.Options.UseForeColor = true;

            // In DevExpress the colours only take effect when the matching Options.Use* flag is
            // true, which is why each colour assignment is paired with its flag.
            grvResultView.Appearance.FocusedRow.BackColor = EMColor.TableSelectedRowBackColor;
            grvResultView.Appearance.FocusedRow.ForeColor = EMColor.TableSelectedRowForeColor;
            grvResultView.Appearance.FocusedRow.Options.UseBackColor = true;
            grvResultView.Appearance.FocusedRow.Options.UseForeColor = true;
            grvResultView.Appearance.GroupPanel.BackColor = EMColor.TableSelectedRowBackColor;
            grvResultView.Appearance.GroupPanel.Options.UseBackColor = true;

            // HideSelectionRow is the look of the selected row once the grid loses focus, so it
            // reuses the lost-focus colours used for the focused cell.
            grvResultView.Appearance.HideSelectionRow.BackColor = DataConst.LostFocusBackColor;
            grvResultView.Appearance.HideSelectionRow.Options.UseForeColor = true;
            grvResultView.Appearance.HideSelectionRow.ForeColor = DataConst.LostFocusForeColor;
        }

        /// <summary>
        /// 初始化界面显示
        /// </summary>
        /// <param name="isStableIncreaseVisible">稳定增长输入项是否可见</param>
        /// <param name="isStageIncreaseVisible">三阶段增长输入项是否可见</param>
        private void SetControlMode(Boolean isStableIncreaseVisible, Boolean isStageIncreaseVisible)
        {
            // Layout is suspended on all four panels so the sixteen visibility changes below
            // trigger one relayout instead of one per control.
            panelControl3.SuspendLayout();
            panelControl4.SuspendLayout();
            panelControl5.SuspendLayout();
            panelControl6.SuspendLayout();
            //稳定增长
            lblExpBebefitIncRate.Visible = isStableIncreaseVisible;
            // Each input has three boxes, for the Default, Scene1 and Scene2 columns, and they are
            // always shown or hidden together. Resulting modes: (false,false) hides every growth
            // row, (true,false) shows just the rate row, and (true,true) shows all four growth
            // rows.
            txtExpBebefitIncRateDefault.Visible = isStableIncreaseVisible;
            txtExpBebefitIncRateScene1.Visible = isStableIncreaseVisible;
            txtExpBebefitIncRateScene2.Visible = isStableIncreaseVisible;

            //快速增长(三阶段增长)
            lblOutsizedIncrStageYear.Visible = isStageIncreaseVisible;
            txtOutsizedIncrStageYearDefault.Visible = isStageIncreaseVisible;
            txtOutsizedIncrStageYearScene1.Visible = isStageIncreaseVisible;
            txtOutsizedIncrStageYearScene2.Visible = isStageIncreaseVisible;
            //过渡增长(三阶段增长)
            lblTranIncrStageYear.Visible = isStageIncreaseVisible;
            txtTranIncrStageYearDefault.Visible = isStageIncreaseVisible;
            txtTranIncrStageYearScene1.Visible = isStageIncreaseVisible;
            txtTranIncrStageYearScene2.Visible = isStageIncreaseVisible;
            //稳定增长(三阶段增长)
            lblExpStableBebefitIncRate.Visible = isStageIncreaseVisible;
            txtExpStableBebefitIncRateDefault.Visible = isStageIncreaseVisible;
            txtExpStableBebefitIncRateScene1.Visible = isStageIncreaseVisible;
            txtExpStableBebefitIncRateScene2.Visible = isStageIncreaseVisible;

            // ResumeLayout is called without a forced layout, so PerformLayout follows to make the
            // panels redraw with the new visibility.
            panelControl3.ResumeLayout();
            panelControl4.ResumeLayout();
            panelControl5.ResumeLayout();
            panelControl6.ResumeLayout();
            //为了刷新，让画板重新绘制
            panelControl3.PerformLayout();
            panelControl4.PerformLayout();
            panelControl5.PerformLayout();
            panelControl6.PerformLayout();
        }

        /// <summary>
        /// 清空界面显示
        /// </summary>
        private void ClearResultData()
        {
            // A narrower reset than SetControlInitValues. It rebuilds the empty grid and clears
            // cost, dividend, Beta and the computed premium and capital-cost boxes. It leaves the
            // two rate inputs, the growth inputs, the combo selections and the security code
            // untouched.
            InitBindGridViewData();
            lblTip.Text = "";
            txtCostDefaultEdit.Text = "";
            txtCostSceneEdit1.Text = "";
            txtCostSceneEdit2.Text = "";
            txtYearProfitPerShareDefaultEdit.Text = "";
            txtYearProfitPerShareSceneEdit1.Text = "";
            txtYearProfitPerShareSceneEdit2.Text = "";
            txtBetaDefaultEdit.Text = "";
            txtBetaSceneEdit1.Text = "";
            txtBetaSceneEdit2.Text = "";
            //以下为计算生成
            txtPremiumPriceDefault.Text = "";
            txtPremiumpriceScene1.Text = "";
            txtPremiumpriceScene2.Text = "";
            txtCapitalCostDefault.Text = "";
            txtCapitalCostScene1.Text = "";
            txtCapitalCostScene2.Text = "";
        }

        /// <summary>
        /// 设置界面初始值
        /// </summary>
        private void SetControlInitValues()
        {
            // Full reset: every text box, the cached calculation objects and the combo selections
            // are cleared, and the growth inputs return to their generic defaults.
            lblTip.Text = "";
            securityCodeButtonEdit.Focus();//设置股票代码编辑框获取焦点
            securityCodeButtonEdit.Text = "";
            // Drops the previous calculation condition and result, so nothing from the last run
            // survives the reset.
            _conditionData = null;
            _ddmCalculateResultData = null;
            lblSecurityName.Text = "";
            txtCostDefaultEdit.Text = "";
            txtCostSceneEdit1.Text = "";
            txtCostSceneEdit2.Text = "";
            txtYearProfitPerShareDefaultEdit.Text = "";
            txtYearProfitPerShareSceneEdit1.Text = "";
            txtYearProfitPerShareSceneEdit2.Text = "";
            txtNoRiskRateDefaultEdit.Text = "";
            txtNoRiskRateSceneEdit1.Text = "";
            txtNoRiskRateSceneEdit2.Text = "";
            txtMarketRateDefaultEdit.Text = "";
            txtMarketRateSceneEdit1.Text = "";
            txtMarketRateSceneEdit2.Text = "";
            txtBetaDefaultEdit.Text = "";
            txtBetaSceneEdit1.Text = "";
            txtBetaSceneEdit2.Text = "";
            //以下为计算生成
            txtPremiumPriceDefault.Text = "";
            txtPremiumpriceScene1.Text = "";
            txtPremiumpriceScene2.Text = "";
            txtCapitalCostDefault.Text = "";
            txtCapitalCostScene1.Text = "";
            txtCapitalCostScene2.Text = "";
            // These defaults are written whatever the growth type; InitControlLayout then
            // overwrites the rate row to 8.00 for stable growth.
            txtExpBebefitIncRateDefault.Text = "15.00";
            txtExpBebefitIncRateScene1.Text = "15.00";
            txtExpBebefitIncRateScene2.Text = "15.00";
            txtOutsizedIncrStageYearDefault.Text =  "3";
            txtOutsizedIncrStageYearScene1.Text = "3";
            txtOutsizedIncrStageYearScene2.Text = "3";
            txtTranIncrStageYearDefault.Text = "5";
            txtTranIncrStageYearScene1.Text = "5";
            txtTranIncrStageYearScene2.Text = "5";
            txtExpStableBebefitIncRateDefault.Text = "8.00";
            txtExpStableBebefitIncRateScene1.Text = "8.00";
            txtExpStableBebefitIncRateScene2.Text = "8.00";
            // Index -1 leaves each combo with no selection; InitCmoboxValues later selects the
            // first item again.
            cmbCostEdit.SelectedIndex = -1;
            cmbYearProfitPerShareEdit.SelectedIndex = -1;
            cmbNoRiskRateEdit.SelectedIndex = -1;
            cmbMarketRateEdit.SelectedIndex = -1;
            cmbBetaEdit.SelectedIndex = -1;

            //如果从AD跳转过来，则按照AD传值完成界面操作
            if (!string.IsNullOrEmpty(stockcode))
            {
                // The change handler is detached while the preset code is written, so this
                // programmatic value does not run the handler meant for user edits, and it is
                // reattached just after.
                securityCodeButtonEdit.EditValueChanged -= new EventHandler(securityCodeButtonEdit_EditValueChanged);
                securityCodeButtonEdit.EditValue = _securityCode;
                lblSecurityName.Text = _securityName;
                flag = true;
                securityCodeButtonEdit.EditValueChanged += new EventHandler(securityCodeButtonEdit_EditValueChanged);
                // Emptying stockcode makes the preset one-shot; a later reset will not refill the
                // code.
                stockcode = "";
            }
        }

        /// <summary>
        /// 设置菜单工具栏按钮、停留结果表格是否可用
        /// </summary>
        /// <param name="isEnabled">是否可用（true：可用，false：不可用）</param>
        private void SetButtonMode(Boolean isEnabled)
        {
            // The mode buttons, export and run are toggled together.
            zeroIncreaseButton.Enabled = isEnabled;
            stableIncreaseButton.Enabled = isEnabled;
            stageIncreaseButton.Enabled = isEnabled;
            excelButton.Enabled = isEnabled;

            securityCodeButtonEdit.Enabled = isEnabled;
            // Whatever isEnabled is, the editor text and name label are restored from the saved
            // _securityCode and _securityName.
            securityCodeButtonEdit.Text = _securityCode;
            lblSecurityName.Text = _securityName;
            startRunButton.Enabled = isEnabled;
        }


        /// <summary>
        /// 初始化下拉框值
        /// </summary>
        private void InitCmoboxValues()
        {
            //1成本
            cmbCostEdit.Properties.Items.Clear();
            // Each combo is refilled from its DataConst list and its first item selected; an empty
            // list gives Count 0, so SelectedIndex becomes -1 rather than an out-of-range 0.
            cmbCostEdit.Properties.Items.AddRange(DataConst.DdmCostNames);
            cmbCostEdit.SelectedIndex = (cmbCostEdit.Properties.Items.Count > 0) ? 0 : -1;

            //2年化每股红利
            cmbYearProfitPerShareEdit.Properties.Items.Clear();
            cmbYearProfitPerShareEdit.Properties.Items.AddRange(DataConst.DdmYearProfitPerShareNames);
            cmbYearProfitPerShareEdit.SelectedIndex = (cmbYearProfitPerShareEdit.Properties.Items.Count > 0) ? 0 : -1;

            //3无风险收益率
            cmbNoRiskRateEdit.Properties.Items.Clear();
            // The two rate combos take their item lists from DataConst's Wacc lists, not from
            // Ddm-specific ones.
            cmbNoRiskRateEdit.Properties.Items.AddRange(DataConst.WaccNoRiskRateNames);
            cmbNoRiskRateEdit.SelectedIndex = (cmbNoRiskRateEdit.Properties.Items.Count > 0) ? 0 : -1;

            //4市场收益率
            cmbMarketRateEdit.Properties.Items.Clear();
            cmbMarketRateEdit.Properties.Items.AddRange(DataConst.WaccMarketIncomeRate);
            cmbMarketRateEdit.SelectedIndex = (cmbMarketRateEdit.Properties.Items.Count > 0) ? 0 : -1;

            //5Beta
            cmbBetaEdit.Properties.Items.Clear();
            cmbBetaEdit.Properties.Items.AddRange(DataConst.DdmBetaNames);
            cmbBetaEdit.SelectedIndex = (cmbBetaEdit.Properties.Items.Count > 0) ? 0 : -1;
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void InitEvents()
        {
            //菜单事件

            excelButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(excelButton_ItemClick);

            // Every subscription here has a matching -= in ReleaseEvents, so a handler added here
            // and not removed there stays attached.
            startRunButton.Click += new System.EventHandler(startRunButton_Click);

            securityCodeButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(securityCodeButtonEdit_ButtonClick);           
            securityCodeButtonEdit.EditValueChanged += new EventHandler(securityCodeButtonEdit_EditValueChanged);
            securityCodeButtonEdit.KeyDown += new KeyEventHandler(securityCodeButtonEdit_KeyDown);
            zeroIncreaseButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnZeroIncrease_ItemClick);
            stableIncreaseButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnStableIncrease_ItemClick);
            stageIncreaseButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnStageIncrease_ItemClick);
            //下拉选择事件
            cmbCostEdit.SelectedIndexChanged += new EventHandler(cmbCostEdit_SelectedIndexChanged);
            cmbYearProfitPerShareEdit.SelectedIndexChanged += new EventHandler(cmbYearProfitPerShareEdit_SelectedIndexChanged);
            cmbNoRiskRateEdit.SelectedIndexChanged += new EventHandler(cmbNoRiskRateEdit_SelectedIndexChanged);
            cmbMarketRateEdit.SelectedIndexChanged += new EventHandler(cmbMarketRateEdit_SelectedIndexChanged);
            cmbBetaEdit.SelectedIndexChanged += new EventHandler(cmbBetaEdit_SelectedIndexChanged);
            // The Load handler is subscribed like the others and removed again in ReleaseEvents.
            this.Load += new EventHandler(DDMControl_Load);
            
        }

        private void DDMControl_Load(object sender, EventArgs e)
        {            
        }

        /// <summary>
        /// 释放事件
        /// </summary>
        private void ReleaseEvents()
        {
            //菜单事件

            excelButton.ItemClick -= new DevExpress.XtraBars.ItemClickEventHandler(excelButton_ItemClick);

            // Removing with a fresh delegate instance works because C# delegates compare equal by
            // target and method; removing one that is not attached does nothing.
            startRunButton.Click -= new System.EventHandler(startRunButton_Click);

            securityCodeButtonEdit.ButtonClick -= new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(securityCodeButtonEdit_ButtonClick);            
            securityCodeButtonEdit.EditValueChanged -= new EventHandler(securityCodeButtonEdit_EditValueChanged);
            securityCodeButtonEdit.KeyDown -= new KeyEventHandler(securityCodeButtonEdit_KeyDown);
            zeroIncreaseButton.ItemClick -= new DevExpress.XtraBars.ItemClickEventHandler(btnZeroIncrease_ItemClick);
            stableIncreaseButton.ItemClick -= new DevExpress.XtraBars.ItemClickEventHandler(btnStableIncrease_ItemClick);
            stageIncreaseButton.ItemClick -= new DevExpress.XtraBars.ItemClickEventHandler(btnStageIncrease_ItemClick);
            //下拉选择事件
            cmbCostEdit.SelectedIndexChanged -= new EventHandler(cmbCostEdit_SelectedIndexChanged);
            cmbYearProfitPerShareEdit.SelectedIndexChanged -= new EventHandler(cmbYearProfitPerShareEdit_SelectedIndexChanged);
            cmbNoRiskRateEdit.SelectedIndexChanged -= new EventHandler(cmbNoRiskRateEdit_SelectedIndexChanged);
            cmbMarketRateEdit.SelectedIndexChanged -= new EventHandler(cmbMarketRateEdit_SelectedIndexChanged);
            cmbBetaEdit.SelectedIndexChanged -= new EventHandler(cmbBetaEdit_SelectedIndexChanged);
            this.Load -= new EventHandler(DDMControl_Load);

        }

        /// <summary>
        /// 绑定结果gridView
        /// </summary>
        private void InitBindGridViewData()
        {
            // Reapplies the grid styling, then replaces _dtResult with a new table, discarding any
            // earlier results.
            InitGridViewLayOut();
            #region 设置表格的列
            String[] strArr = DataConst.DdmResultIndexNames;
            DataRow dr = null;
            //创建数据表并填充数据
            _dtResult = new DataTable();
            // All four columns are strings, so results must be stored as formatted text. There is
            // one row per name in DataConst.DdmResultIndexNames, and every value cell starts
            // empty.
            _dtResult.Columns.Add("cName", typeof(String));
            _dtResult.Columns.Add("cDefaultValue", typeof(String));
            _dtResult.Columns.Add("cSceneValue1", typeof(String));
            _dtResult.Columns.Add("cSceneValue2", typeof(String));

            //填充数据，为了界面呈现好的效果，有几行填充几行
            for (int i = 0; i < strArr.Length; i++)
            {
                dr = _dtResult.NewRow();
                dr["cName"] = strArr[i];
                dr["cDefaultValue"] = "";
                dr["cSceneValue1"] = "";
                dr["cSceneValue2"] = "";
                _dtResult.Rows.Add(dr);
            }

            // The grid is bound to the table's DefaultView, so whatever is written into _dtResult
            // rows shows in the grid.
            grdResultControl.DataSource = _dtResult.DefaultView;
            #endregion
        }

        /// <summary>
        /// 初始化菜单图标
        /// </summary>
        private void InitMenuImage()
        {
            // Each button passes the same icon picture with a different offset and a 16x16 size.
            zeroIncreaseButton.Glyph = ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconPicture, new Point(528, 0), new Size(16, 16));
            stableIncreaseButton.Glyph = ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconPicture, new Point(544, 0), new Size(16, 16));
            stageIncreaseButton.Glyph = ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconPicture, new Point(560, 0), new Size(16, 16));
            excelButton.Glyph = ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconPicture, new Point(0, 0), new Size(16, 16));
            startRunButton.Image = ClientCallBack.GetInstance().UIService.GetImage(DataConst.IconPicture, new Point(608, 0), new Size(16, 16));
        }

        /// <summary>
        /// 释放图标
        /// </summary>
        private void ReleaseImage()
        {
            // All disposals share one try, so if one Dispose throws, the rest are skipped and the
            // error is logged at Info level only.
            try
            {
                if (zeroIncreaseButton.Glyph != null)
                {
                    zeroIncreaseButton.Glyph.Dispose();
                }
                if (stableIncreaseButton.Glyph != null)
                {
                    stableIncreaseButton.Glyph.Dispose();
                }
                if (stageIncreaseButton.Glyph != null)
                {
                    stageIncreaseButton.Glyph.Dispose();
                }
                if (excelButton.Glyph != null)
                {
                    excelButton.Glyph.Dispose();
                }
                if (startRunButton.Image != null)
                {
                    startRunButton.Image.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("行情序列：dispose--",
                            ex.Message + System.Environment.NewLine + ex.StackTrace, LogScope.Info);
            }
        }
        #endregion

        #region 基本数据类获取
        /// <summary>
        ///  BETA调整系数基础数据查询条件
        /// </summary>
        /// <returns></returns>
        private RateConditionData GetRateConditionData()
        {
            // Builds a window of ten whole calendar years ending last year: in year Y it runs from
            // 1 January of Y-10 to 31 December of Y-1.
            RateConditionData condition = new RateConditionData();
            int year = DateTime.Now.Year;
            condition.DtBegin = new DateTime(year - 10, 1, 1);
            condition.DtEnd = new DateTime(year - 1, 12, 31);
            condition.LstIndexCd.Add("000001.SH");//上证综指
            condition.LstIndexCd.Add("399001.SZ");//深证成指
            condition.LstIndexCd.Add("000300.SH");//沪深300
            return condition;
        }

        /// <summary>
        /// 获取无风险收益率和市场收益率
        /// </summary>
        private void GetInitRateData()
        {
            // The query runs only while no rate data is cached; once _resultData is set, later
            // calls refill the combos directly from it.
            if (_resultData == null)
            {
                //异步加载-无风险收益率
                CallServiceDelegate del = new CallServiceDelegate(QueryHandlerDealRateData);
                // The delegate's BeginInvoke runs the query off the UI thread, with no callback or
                // state.
                del.BeginInvoke(null, null);
            }
            else
            {
                InitCmoboxValues();
            }
        }

        /// <summary>
        /// 无风险收益率+市场收益率（消息通信版）
        /// </summary>
        private void QueryHandlerDealRateData()
        {
            List<string> lstStockCd = new List<string>();
            lstStockCd.Add("100000000006260");//无风险收益率id
            try
            {
                // string.Format fills any {0} placeholder in the built command with
                // Environment.NewLine.
                string strCmd = string.Format(Utility.GetRateIndexSearchCmd(GetRateConditionData(), lstStockCd),
                                             System.Environment.NewLine);
                DataSet ds = null;
                // An empty command skips the query, ds stays null and nothing is bound, so the
                // combos stay unfilled.
                if (strCmd != "")
                {
                    ds = _dataQuery.QueryIndicate(strCmd) as DataSet;
                }
                if (ds != null)
                {
                    //格式化数据
                    RateResultData resultData = RateResultData.FormatData(ds);
                    // Control.BeginInvoke needs a window handle, so without one the formatted
                    // result is dropped instead of being posted.
                    if (this.IsHandleCreated)
                    {
                        // Marshals the result back to the UI thread, where DealRateData is allowed
                        // to touch the controls.
                        BeginInvoke(new BindDelegate(DealRateData), resultData);                
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is only logged, as three entries; the user gets no message and the
                // combos keep whatever they held.
                LogWriter.Write("估值计算器", "DDM获取无风险收益率和市场收益率失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Error);
            }
        }

        /// <summary>
        /// 无风险收益率+市场收益率
        /// </summary>
        private void QueryHandlerDealRateData(ResultData data)
        {
            // This overload builds its command with GetSearchCmd (false, CircleType.NoType), has
            // no empty-command check, and merges data.Data with the query result. A null data
            // throws inside the try, so it ends in the log like any other failure.
            List<string> lstStockCd = new List<string>();
            lstStockCd.Add("100000000006260");//无风险收益率id
            try
            {
                string strCmd = string.Format(Utility.GetSearchCmd(GetRateConditionData(), lstStockCd, false, CircleType.NoType),
                                              System.Environment.NewLine);
                
                DataSet ds = _dataQuery.QueryIndicate(strCmd) as DataSet;
                //格式化数据
                RateResultData resultData = RateResultData.FormatData(data.Data, ds);

                if (this.IsHandleCreated)
                {
                    BeginInvoke(new BindDelegate(DealRateData), resultData);
                }
            }
            catch (Exception ex)
            {
                LogWriter.Write("估值计算器", "DDM获取无风险收益率和市场收益率失败。", LogScope.Error);
                LogWriter.Write("估值计算器", ex.Message, LogScope.Error);
                LogWriter.Write("估值计算器", ex.StackTrace, LogScope.Error);
            }
        }


        /// <summary>
        /// Runs on the UI thread via BeginInvoke. Caching the result here is what makes later
        /// GetInitRateData calls skip the query.
        /// </summary>
        private void DealRateData(RateResultData resultData)
        {
            _resultData = resultData;
            InitCmoboxValues();
        }

        /// <summary>
        /// DDM计算条件数据
        /// </summary>
        /// <returns></returns>
        private DdmCalculateConditionData GetDdmCalculateConditionData()
        {
            // Copies the current growth type into the request, so the request is built for
            // whichever mode is showing.
            DdmCalculateConditionData condition = new DdmCalculateConditionData();
            condition.Type = _increaseType;
            // Both code fields receive the same trimmed editor text.
            condition.FullStockCd = securityCodeButtonEdit.Text.Trim();
            condition.StockCode = securityCodeButtonEdit.Text.Trim();
            // One single-scene condition is built per column, read by GetDdmSingleConditionData
            // for that SceneType.
            condition.DefaultConditionData = GetDdmSingleConditionData(SceneType.Default);
            condition.Scene1ConditionData = GetDdmSingleConditionData(SceneType.Scene1);
            condition.Scene2ConditionData = GetDdmSingleConditionData(SceneType.Scene2);
            DateTime dtNow = DateTime.Now;
            // The window is relative to now, time of day included: from two years ago to
            // yesterday, against the 000001.SH index.
            condition.DtBegin = dtNow.AddYears(-2);
            condition.DtEnd = dtNow.AddDays(-1);
            condition.IndexCode = "000001.SH";
            return condition;
        }
        #endregion
    }
}
