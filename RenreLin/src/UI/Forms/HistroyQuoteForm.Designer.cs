namespace RenreLin.UI.Forms
{
    partial class HistroyQuoteForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistroyQuoteForm));
            this.panel_1_import = new System.Windows.Forms.Panel();
            this.panel_3_Spe = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.control_DateRange1 = new RenreLin.UI.UserControls.Control_DateRange();
            this.label4 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.rbtn_QJ = new System.Windows.Forms.RadioButton();
            this.rbtn_JJ = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.rbtn_Year = new System.Windows.Forms.RadioButton();
            this.rbtn_week = new System.Windows.Forms.RadioButton();
            this.rbtn_Month = new System.Windows.Forms.RadioButton();
            this.rbtn_day = new System.Windows.Forms.RadioButton();
            this.panel4 = new System.Windows.Forms.Panel();
            this.rbtn_QFQ = new System.Windows.Forms.RadioButton();
            this.rbtn_HFQ = new System.Windows.Forms.RadioButton();
            this.rbtn_BFQ = new System.Windows.Forms.RadioButton();
            this.label5 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.panel_2_Ind = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.gv_2_Ind = new System.Windows.Forms.DataGridView();
            this.clID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFuncName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IndChiName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IndEngName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IndRange = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gv_2_Ind_Selected = new System.Windows.Forms.DataGridView();
            this.cID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cFuncName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cchiName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cEngName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.userrange = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btn_2_IndClear = new System.Windows.Forms.Button();
            this.btn_2_IndDel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_2_IndSeleted = new System.Windows.Forms.Button();
            this.grb_SecuType = new System.Windows.Forms.GroupBox();
            this.panel_ind = new System.Windows.Forms.Panel();
            this.ck_Index = new System.Windows.Forms.CheckBox();
            this.ck_Band = new System.Windows.Forms.CheckBox();
            this.ck_Fund = new System.Windows.Forms.CheckBox();
            this.ck_Stock = new System.Windows.Forms.CheckBox();
            this.ck_General = new System.Windows.Forms.CheckBox();
            this.panel_4_Time = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.gv_PreView = new System.Windows.Forms.DataGridView();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rbtn_Fmat_yyyyMMdd = new System.Windows.Forms.RadioButton();
            this.rbtn_Fmat_yyyy_MM_dd = new System.Windows.Forms.RadioButton();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rbtn_Fmat_timeDesc = new System.Windows.Forms.RadioButton();
            this.rbtn_Fmat_timeAsc = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.rbtn_Fmat_Col = new System.Windows.Forms.RadioButton();
            this.rbtn_Fmat_row = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbtn_Fmat_IndGroup = new System.Windows.Forms.RadioButton();
            this.rbtn_Fmat_CodeGroup = new System.Windows.Forms.RadioButton();
            this.panel_insert = new System.Windows.Forms.Panel();
            this.btnRangeSelect = new System.Windows.Forms.Button();
            this.txtSheetAddress = new System.Windows.Forms.TextBox();
            this.rbtn_CurrentSheet = new System.Windows.Forms.RadioButton();
            this.rbtn_NewSheet = new System.Windows.Forms.RadioButton();
            this.btnPre = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnFin = new System.Windows.Forms.Button();
            this.btnQuit = new System.Windows.Forms.Button();
            this.panel_3_Spe.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel_2_Ind.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv_2_Ind)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv_2_Ind_Selected)).BeginInit();
            this.grb_SecuType.SuspendLayout();
            this.panel_ind.SuspendLayout();
            this.panel_4_Time.SuspendLayout();
            this.panel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gv_PreView)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel_insert.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel_1_import
            // 
            this.panel_1_import.Location = new System.Drawing.Point(12, 12);
            this.panel_1_import.Name = "panel_1_import";
            this.panel_1_import.Size = new System.Drawing.Size(641, 296);
            this.panel_1_import.TabIndex = 0;
            // 
            // panel_3_Spe
            // 
            this.panel_3_Spe.Controls.Add(this.groupBox2);
            this.panel_3_Spe.Location = new System.Drawing.Point(1, 351);
            this.panel_3_Spe.Name = "panel_3_Spe";
            this.panel_3_Spe.Size = new System.Drawing.Size(641, 296);
            this.panel_3_Spe.TabIndex = 1;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.control_DateRange1);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.panel5);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.panel3);
            this.groupBox2.Controls.Add(this.panel4);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(641, 296);
            this.groupBox2.TabIndex = 15;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "条件设置";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.DarkGray;
            this.label10.Location = new System.Drawing.Point(57, 12);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(557, 12);
            this.label10.TabIndex = 14;
            this.label10.Text = "____________________________________________________________________________________________";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 17);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 13;
            this.label9.Text = "时间区间";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 138);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "时间周期";
            // 
            // control_DateRange1
            // 
            this.control_DateRange1.Combox_Date1_SelectedIndex = 1;
            this.control_DateRange1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.control_DateRange1.Location = new System.Drawing.Point(60, 33);
            this.control_DateRange1.MaxDate = new System.DateTime(((long)(0)));
            this.control_DateRange1.MinimumSize = new System.Drawing.Size(238, 89);
            this.control_DateRange1.Name = "control_DateRange1";
            this.control_DateRange1.rbtnCheckedIndex = 1;
            this.control_DateRange1.Size = new System.Drawing.Size(268, 89);
            this.control_DateRange1.TabIndex = 12;
            this.control_DateRange1.txt_Date2_Value = new System.DateTime(((long)(0)));
            this.control_DateRange1.txt_Date3_1_Value = new System.DateTime(((long)(0)));
            this.control_DateRange1.txt_Date3_2_Value = new System.DateTime(((long)(0)));
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.DarkGray;
            this.label4.Location = new System.Drawing.Point(57, 133);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(557, 12);
            this.label4.TabIndex = 1;
            this.label4.Text = "____________________________________________________________________________________________";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.rbtn_QJ);
            this.panel5.Controls.Add(this.rbtn_JJ);
            this.panel5.Location = new System.Drawing.Point(59, 255);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(521, 25);
            this.panel5.TabIndex = 11;
            // 
            // rbtn_QJ
            // 
            this.rbtn_QJ.AutoSize = true;
            this.rbtn_QJ.Location = new System.Drawing.Point(77, 5);
            this.rbtn_QJ.Name = "rbtn_QJ";
            this.rbtn_QJ.Size = new System.Drawing.Size(47, 16);
            this.rbtn_QJ.TabIndex = 2;
            this.rbtn_QJ.Text = "全价";
            this.rbtn_QJ.UseVisualStyleBackColor = true;
            // 
            // rbtn_JJ
            // 
            this.rbtn_JJ.AutoSize = true;
            this.rbtn_JJ.Checked = true;
            this.rbtn_JJ.Location = new System.Drawing.Point(6, 5);
            this.rbtn_JJ.Name = "rbtn_JJ";
            this.rbtn_JJ.Size = new System.Drawing.Size(47, 16);
            this.rbtn_JJ.TabIndex = 0;
            this.rbtn_JJ.TabStop = true;
            this.rbtn_JJ.Text = "净价";
            this.rbtn_JJ.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 191);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(149, 12);
            this.label6.TabIndex = 6;
            this.label6.Text = "复权方式(仅限股票、基金)";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.DarkGray;
            this.label7.Location = new System.Drawing.Point(82, 238);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(533, 12);
            this.label7.TabIndex = 10;
            this.label7.Text = "________________________________________________________________________________________";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.rbtn_Year);
            this.panel3.Controls.Add(this.rbtn_week);
            this.panel3.Controls.Add(this.rbtn_Month);
            this.panel3.Controls.Add(this.rbtn_day);
            this.panel3.Location = new System.Drawing.Point(59, 149);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(521, 28);
            this.panel3.TabIndex = 2;
            // 
            // rbtn_Year
            // 
            this.rbtn_Year.AutoSize = true;
            this.rbtn_Year.Location = new System.Drawing.Point(169, 6);
            this.rbtn_Year.Name = "rbtn_Year";
            this.rbtn_Year.Size = new System.Drawing.Size(35, 16);
            this.rbtn_Year.TabIndex = 5;
            this.rbtn_Year.Text = "年";
            this.rbtn_Year.UseVisualStyleBackColor = true;
            // 
            // rbtn_week
            // 
            this.rbtn_week.AutoSize = true;
            this.rbtn_week.Location = new System.Drawing.Point(60, 6);
            this.rbtn_week.Name = "rbtn_week";
            this.rbtn_week.Size = new System.Drawing.Size(35, 16);
            this.rbtn_week.TabIndex = 2;
            this.rbtn_week.Text = "周";
            this.rbtn_week.UseVisualStyleBackColor = true;
            // 
            // rbtn_Month
            // 
            this.rbtn_Month.AutoSize = true;
            this.rbtn_Month.Location = new System.Drawing.Point(114, 6);
            this.rbtn_Month.Name = "rbtn_Month";
            this.rbtn_Month.Size = new System.Drawing.Size(35, 16);
            this.rbtn_Month.TabIndex = 1;
            this.rbtn_Month.Text = "月";
            this.rbtn_Month.UseVisualStyleBackColor = true;
            // 
            // rbtn_day
            // 
            this.rbtn_day.AutoSize = true;
            this.rbtn_day.Checked = true;
            this.rbtn_day.Location = new System.Drawing.Point(6, 6);
            this.rbtn_day.Name = "rbtn_day";
            this.rbtn_day.Size = new System.Drawing.Size(35, 16);
            this.rbtn_day.TabIndex = 0;
            this.rbtn_day.TabStop = true;
            this.rbtn_day.Text = "日";
            this.rbtn_day.UseVisualStyleBackColor = true;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.rbtn_QFQ);
            this.panel4.Controls.Add(this.rbtn_HFQ);
            this.panel4.Controls.Add(this.rbtn_BFQ);
            this.panel4.Location = new System.Drawing.Point(59, 203);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(521, 26);
            this.panel4.TabIndex = 8;
            // 
            // rbtn_QFQ
            // 
            this.rbtn_QFQ.AutoSize = true;
            this.rbtn_QFQ.Location = new System.Drawing.Point(77, 6);
            this.rbtn_QFQ.Name = "rbtn_QFQ";
            this.rbtn_QFQ.Size = new System.Drawing.Size(59, 16);
            this.rbtn_QFQ.TabIndex = 2;
            this.rbtn_QFQ.Text = "前复权";
            this.rbtn_QFQ.UseVisualStyleBackColor = true;
            // 
            // rbtn_HFQ
            // 
            this.rbtn_HFQ.AutoSize = true;
            this.rbtn_HFQ.Location = new System.Drawing.Point(156, 6);
            this.rbtn_HFQ.Name = "rbtn_HFQ";
            this.rbtn_HFQ.Size = new System.Drawing.Size(59, 16);
            this.rbtn_HFQ.TabIndex = 1;
            this.rbtn_HFQ.Text = "后复权";
            this.rbtn_HFQ.UseVisualStyleBackColor = true;
            // 
            // rbtn_BFQ
            // 
            this.rbtn_BFQ.AutoSize = true;
            this.rbtn_BFQ.Checked = true;
            this.rbtn_BFQ.Location = new System.Drawing.Point(6, 6);
            this.rbtn_BFQ.Name = "rbtn_BFQ";
            this.rbtn_BFQ.Size = new System.Drawing.Size(59, 16);
            this.rbtn_BFQ.TabIndex = 0;
            this.rbtn_BFQ.TabStop = true;
            this.rbtn_BFQ.Text = "不复权";
            this.rbtn_BFQ.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.DarkGray;
            this.label5.Location = new System.Drawing.Point(153, 186);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(461, 12);
            this.label5.TabIndex = 7;
            this.label5.Text = "____________________________________________________________________________";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(6, 242);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 12);
            this.label8.TabIndex = 9;
            this.label8.Text = "债券价格类型";
            // 
            // panel_2_Ind
            // 
            this.panel_2_Ind.Controls.Add(this.panel2);
            this.panel_2_Ind.Controls.Add(this.panel1);
            this.panel_2_Ind.Controls.Add(this.btn_2_IndClear);
            this.panel_2_Ind.Controls.Add(this.btn_2_IndDel);
            this.panel_2_Ind.Controls.Add(this.label2);
            this.panel_2_Ind.Controls.Add(this.btn_2_IndSeleted);
            this.panel_2_Ind.Controls.Add(this.grb_SecuType);
            this.panel_2_Ind.Location = new System.Drawing.Point(659, 2);
            this.panel_2_Ind.Name = "panel_2_Ind";
            this.panel_2_Ind.Size = new System.Drawing.Size(641, 296);
            this.panel_2_Ind.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.DarkGray;
            this.panel2.Controls.Add(this.gv_2_Ind);
            this.panel2.Location = new System.Drawing.Point(3, 64);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(1);
            this.panel2.Size = new System.Drawing.Size(304, 197);
            this.panel2.TabIndex = 9;
            // 
            // gv_2_Ind
            // 
            this.gv_2_Ind.AllowUserToAddRows = false;
            this.gv_2_Ind.AllowUserToDeleteRows = false;
            this.gv_2_Ind.AllowUserToResizeRows = false;
            this.gv_2_Ind.BackgroundColor = System.Drawing.Color.White;
            this.gv_2_Ind.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gv_2_Ind.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_2_Ind.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clID,
            this.clFuncName,
            this.IndChiName,
            this.IndEngName,
            this.IndRange});
            this.gv_2_Ind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv_2_Ind.Location = new System.Drawing.Point(1, 1);
            this.gv_2_Ind.Name = "gv_2_Ind";
            this.gv_2_Ind.RowHeadersVisible = false;
            this.gv_2_Ind.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv_2_Ind.Size = new System.Drawing.Size(302, 195);
            this.gv_2_Ind.TabIndex = 2;
            this.gv_2_Ind.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gv_2_Ind_CellDoubleClick);
            // 
            // clID
            // 
            this.clID.HeaderText = "ID";
            this.clID.Name = "clID";
            this.clID.Visible = false;
            // 
            // clFuncName
            // 
            this.clFuncName.HeaderText = "FuncName";
            this.clFuncName.Name = "clFuncName";
            this.clFuncName.Visible = false;
            // 
            // IndChiName
            // 
            this.IndChiName.HeaderText = "指标名称";
            this.IndChiName.Name = "IndChiName";
            this.IndChiName.ReadOnly = true;
            this.IndChiName.Width = 90;
            // 
            // IndEngName
            // 
            this.IndEngName.HeaderText = "指标代码";
            this.IndEngName.Name = "IndEngName";
            this.IndEngName.ReadOnly = true;
            // 
            // IndRange
            // 
            this.IndRange.HeaderText = "适用范围";
            this.IndRange.Name = "IndRange";
            this.IndRange.ReadOnly = true;
            this.IndRange.Width = 80;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkGray;
            this.panel1.Controls.Add(this.gv_2_Ind_Selected);
            this.panel1.Location = new System.Drawing.Point(316, 30);
            this.panel1.Margin = new System.Windows.Forms.Padding(0);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(1);
            this.panel1.Size = new System.Drawing.Size(321, 231);
            this.panel1.TabIndex = 8;
            // 
            // gv_2_Ind_Selected
            // 
            this.gv_2_Ind_Selected.AllowUserToAddRows = false;
            this.gv_2_Ind_Selected.AllowUserToDeleteRows = false;
            this.gv_2_Ind_Selected.AllowUserToResizeColumns = false;
            this.gv_2_Ind_Selected.AllowUserToResizeRows = false;
            this.gv_2_Ind_Selected.BackgroundColor = System.Drawing.Color.White;
            this.gv_2_Ind_Selected.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gv_2_Ind_Selected.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_2_Ind_Selected.ColumnHeadersVisible = false;
            this.gv_2_Ind_Selected.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cID,
            this.cFuncName,
            this.cchiName,
            this.cEngName,
            this.userrange});
            this.gv_2_Ind_Selected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv_2_Ind_Selected.Location = new System.Drawing.Point(1, 1);
            this.gv_2_Ind_Selected.MultiSelect = false;
            this.gv_2_Ind_Selected.Name = "gv_2_Ind_Selected";
            this.gv_2_Ind_Selected.ReadOnly = true;
            this.gv_2_Ind_Selected.RowHeadersVisible = false;
            this.gv_2_Ind_Selected.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv_2_Ind_Selected.Size = new System.Drawing.Size(319, 229);
            this.gv_2_Ind_Selected.TabIndex = 4;
            // 
            // cID
            // 
            this.cID.HeaderText = "ID";
            this.cID.Name = "cID";
            this.cID.ReadOnly = true;
            this.cID.Visible = false;
            // 
            // cFuncName
            // 
            this.cFuncName.HeaderText = "FuncName";
            this.cFuncName.Name = "cFuncName";
            this.cFuncName.ReadOnly = true;
            this.cFuncName.Visible = false;
            // 
            // cchiName
            // 
            this.cchiName.HeaderText = "ChiName";
            this.cchiName.Name = "cchiName";
            this.cchiName.ReadOnly = true;
            this.cchiName.Width = 150;
            // 
            // cEngName
            // 
            this.cEngName.HeaderText = "EngName";
            this.cEngName.Name = "cEngName";
            this.cEngName.ReadOnly = true;
            this.cEngName.Width = 150;
            // 
            // userrange
            // 
            this.userrange.HeaderText = "range";
            this.userrange.Name = "userrange";
            this.userrange.ReadOnly = true;
            this.userrange.Visible = false;
            // 
            // btn_2_IndClear
            // 
            this.btn_2_IndClear.BackColor = System.Drawing.SystemColors.Control;
            this.btn_2_IndClear.Location = new System.Drawing.Point(562, 267);
            this.btn_2_IndClear.Name = "btn_2_IndClear";
            this.btn_2_IndClear.Size = new System.Drawing.Size(75, 23);
            this.btn_2_IndClear.TabIndex = 7;
            this.btn_2_IndClear.Text = "清空";
            this.btn_2_IndClear.UseVisualStyleBackColor = false;
            this.btn_2_IndClear.Click += new System.EventHandler(this.btn_2_IndClear_Click);
            // 
            // btn_2_IndDel
            // 
            this.btn_2_IndDel.BackColor = System.Drawing.SystemColors.Control;
            this.btn_2_IndDel.Location = new System.Drawing.Point(471, 267);
            this.btn_2_IndDel.Name = "btn_2_IndDel";
            this.btn_2_IndDel.Size = new System.Drawing.Size(75, 23);
            this.btn_2_IndDel.TabIndex = 6;
            this.btn_2_IndDel.Text = "删除";
            this.btn_2_IndDel.UseVisualStyleBackColor = false;
            this.btn_2_IndDel.Click += new System.EventHandler(this.btn_2_IndDel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(314, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "已选指标";
            // 
            // btn_2_IndSeleted
            // 
            this.btn_2_IndSeleted.BackColor = System.Drawing.SystemColors.Control;
            this.btn_2_IndSeleted.Location = new System.Drawing.Point(232, 267);
            this.btn_2_IndSeleted.Name = "btn_2_IndSeleted";
            this.btn_2_IndSeleted.Size = new System.Drawing.Size(75, 23);
            this.btn_2_IndSeleted.TabIndex = 3;
            this.btn_2_IndSeleted.Text = "添加";
            this.btn_2_IndSeleted.UseVisualStyleBackColor = false;
            this.btn_2_IndSeleted.Click += new System.EventHandler(this.btn_2_IndSeleted_Click);
            // 
            // grb_SecuType
            // 
            this.grb_SecuType.Controls.Add(this.panel_ind);
            this.grb_SecuType.Location = new System.Drawing.Point(3, 3);
            this.grb_SecuType.Name = "grb_SecuType";
            this.grb_SecuType.Size = new System.Drawing.Size(304, 59);
            this.grb_SecuType.TabIndex = 0;
            this.grb_SecuType.TabStop = false;
            this.grb_SecuType.Text = "指标范围";
            // 
            // panel_ind
            // 
            this.panel_ind.Controls.Add(this.ck_Index);
            this.panel_ind.Controls.Add(this.ck_Band);
            this.panel_ind.Controls.Add(this.ck_Fund);
            this.panel_ind.Controls.Add(this.ck_Stock);
            this.panel_ind.Controls.Add(this.ck_General);
            this.panel_ind.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_ind.Location = new System.Drawing.Point(3, 17);
            this.panel_ind.Name = "panel_ind";
            this.panel_ind.Size = new System.Drawing.Size(298, 39);
            this.panel_ind.TabIndex = 0;
            // 
            // ck_Index
            // 
            this.ck_Index.AutoSize = true;
            this.ck_Index.Location = new System.Drawing.Point(240, 10);
            this.ck_Index.Name = "ck_Index";
            this.ck_Index.Size = new System.Drawing.Size(48, 16);
            this.ck_Index.TabIndex = 4;
            this.ck_Index.Text = "指数";
            this.ck_Index.UseVisualStyleBackColor = true;
            this.ck_Index.CheckedChanged += new System.EventHandler(this.tmpChk_CheckedChanged);
            // 
            // ck_Band
            // 
            this.ck_Band.AutoSize = true;
            this.ck_Band.Location = new System.Drawing.Point(181, 10);
            this.ck_Band.Name = "ck_Band";
            this.ck_Band.Size = new System.Drawing.Size(48, 16);
            this.ck_Band.TabIndex = 3;
            this.ck_Band.Text = "债券";
            this.ck_Band.UseVisualStyleBackColor = true;
            this.ck_Band.CheckedChanged += new System.EventHandler(this.tmpChk_CheckedChanged);
            // 
            // ck_Fund
            // 
            this.ck_Fund.AutoSize = true;
            this.ck_Fund.Location = new System.Drawing.Point(122, 10);
            this.ck_Fund.Name = "ck_Fund";
            this.ck_Fund.Size = new System.Drawing.Size(48, 16);
            this.ck_Fund.TabIndex = 2;
            this.ck_Fund.Text = "基金";
            this.ck_Fund.UseVisualStyleBackColor = true;
            this.ck_Fund.CheckedChanged += new System.EventHandler(this.tmpChk_CheckedChanged);
            // 
            // ck_Stock
            // 
            this.ck_Stock.AutoSize = true;
            this.ck_Stock.Location = new System.Drawing.Point(63, 10);
            this.ck_Stock.Name = "ck_Stock";
            this.ck_Stock.Size = new System.Drawing.Size(48, 16);
            this.ck_Stock.TabIndex = 1;
            this.ck_Stock.Text = "股票";
            this.ck_Stock.UseVisualStyleBackColor = true;
            this.ck_Stock.CheckedChanged += new System.EventHandler(this.tmpChk_CheckedChanged);
            // 
            // ck_General
            // 
            this.ck_General.AutoSize = true;
            this.ck_General.Location = new System.Drawing.Point(4, 10);
            this.ck_General.Name = "ck_General";
            this.ck_General.Size = new System.Drawing.Size(48, 16);
            this.ck_General.TabIndex = 0;
            this.ck_General.Text = "通用";
            this.ck_General.UseVisualStyleBackColor = true;
            this.ck_General.CheckedChanged += new System.EventHandler(this.tmpChk_CheckedChanged);
            // 
            // panel_4_Time
            // 
            this.panel_4_Time.Controls.Add(this.panel6);
            this.panel_4_Time.Controls.Add(this.label11);
            this.panel_4_Time.Controls.Add(this.groupBox6);
            this.panel_4_Time.Controls.Add(this.groupBox5);
            this.panel_4_Time.Controls.Add(this.groupBox4);
            this.panel_4_Time.Controls.Add(this.groupBox3);
            this.panel_4_Time.Location = new System.Drawing.Point(655, 299);
            this.panel_4_Time.Name = "panel_4_Time";
            this.panel_4_Time.Size = new System.Drawing.Size(641, 306);
            this.panel_4_Time.TabIndex = 1;
            // 
            // panel6
            // 
            this.panel6.BackColor = System.Drawing.Color.DarkGray;
            this.panel6.Controls.Add(this.gv_PreView);
            this.panel6.Location = new System.Drawing.Point(130, 20);
            this.panel6.Margin = new System.Windows.Forms.Padding(0);
            this.panel6.Name = "panel6";
            this.panel6.Padding = new System.Windows.Forms.Padding(1);
            this.panel6.Size = new System.Drawing.Size(503, 280);
            this.panel6.TabIndex = 20;
            // 
            // gv_PreView
            // 
            this.gv_PreView.AllowUserToAddRows = false;
            this.gv_PreView.AllowUserToDeleteRows = false;
            this.gv_PreView.AllowUserToOrderColumns = true;
            this.gv_PreView.AllowUserToResizeColumns = false;
            this.gv_PreView.AllowUserToResizeRows = false;
            this.gv_PreView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.gv_PreView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gv_PreView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_PreView.ColumnHeadersVisible = false;
            this.gv_PreView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gv_PreView.Location = new System.Drawing.Point(1, 1);
            this.gv_PreView.MultiSelect = false;
            this.gv_PreView.Name = "gv_PreView";
            this.gv_PreView.RowHeadersVisible = false;
            this.gv_PreView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv_PreView.Size = new System.Drawing.Size(501, 278);
            this.gv_PreView.TabIndex = 0;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(129, 5);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(29, 12);
            this.label11.TabIndex = 19;
            this.label11.Text = "图例";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rbtn_Fmat_yyyyMMdd);
            this.groupBox6.Controls.Add(this.rbtn_Fmat_yyyy_MM_dd);
            this.groupBox6.Location = new System.Drawing.Point(3, 231);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(120, 70);
            this.groupBox6.TabIndex = 18;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "输出时间格式";
            // 
            // rbtn_Fmat_yyyyMMdd
            // 
            this.rbtn_Fmat_yyyyMMdd.AutoSize = true;
            this.rbtn_Fmat_yyyyMMdd.Location = new System.Drawing.Point(7, 43);
            this.rbtn_Fmat_yyyyMMdd.Name = "rbtn_Fmat_yyyyMMdd";
            this.rbtn_Fmat_yyyyMMdd.Size = new System.Drawing.Size(71, 16);
            this.rbtn_Fmat_yyyyMMdd.TabIndex = 1;
            this.rbtn_Fmat_yyyyMMdd.Text = "YYYYMMDD";
            this.rbtn_Fmat_yyyyMMdd.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_yyyyMMdd.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // rbtn_Fmat_yyyy_MM_dd
            // 
            this.rbtn_Fmat_yyyy_MM_dd.AutoSize = true;
            this.rbtn_Fmat_yyyy_MM_dd.Checked = true;
            this.rbtn_Fmat_yyyy_MM_dd.Location = new System.Drawing.Point(7, 21);
            this.rbtn_Fmat_yyyy_MM_dd.Name = "rbtn_Fmat_yyyy_MM_dd";
            this.rbtn_Fmat_yyyy_MM_dd.Size = new System.Drawing.Size(83, 16);
            this.rbtn_Fmat_yyyy_MM_dd.TabIndex = 0;
            this.rbtn_Fmat_yyyy_MM_dd.TabStop = true;
            this.rbtn_Fmat_yyyy_MM_dd.Text = "YYYY-MM-DD";
            this.rbtn_Fmat_yyyy_MM_dd.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_yyyy_MM_dd.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.rbtn_Fmat_timeDesc);
            this.groupBox5.Controls.Add(this.rbtn_Fmat_timeAsc);
            this.groupBox5.Location = new System.Drawing.Point(3, 155);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(120, 70);
            this.groupBox5.TabIndex = 17;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "时间排序方式";
            // 
            // rbtn_Fmat_timeDesc
            // 
            this.rbtn_Fmat_timeDesc.AutoSize = true;
            this.rbtn_Fmat_timeDesc.Location = new System.Drawing.Point(7, 43);
            this.rbtn_Fmat_timeDesc.Name = "rbtn_Fmat_timeDesc";
            this.rbtn_Fmat_timeDesc.Size = new System.Drawing.Size(71, 16);
            this.rbtn_Fmat_timeDesc.TabIndex = 1;
            this.rbtn_Fmat_timeDesc.Text = "时间降序";
            this.rbtn_Fmat_timeDesc.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_timeDesc.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // rbtn_Fmat_timeAsc
            // 
            this.rbtn_Fmat_timeAsc.AutoSize = true;
            this.rbtn_Fmat_timeAsc.Checked = true;
            this.rbtn_Fmat_timeAsc.Location = new System.Drawing.Point(7, 21);
            this.rbtn_Fmat_timeAsc.Name = "rbtn_Fmat_timeAsc";
            this.rbtn_Fmat_timeAsc.Size = new System.Drawing.Size(71, 16);
            this.rbtn_Fmat_timeAsc.TabIndex = 0;
            this.rbtn_Fmat_timeAsc.TabStop = true;
            this.rbtn_Fmat_timeAsc.Text = "时间升序";
            this.rbtn_Fmat_timeAsc.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_timeAsc.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.rbtn_Fmat_Col);
            this.groupBox4.Controls.Add(this.rbtn_Fmat_row);
            this.groupBox4.Location = new System.Drawing.Point(3, 79);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(120, 70);
            this.groupBox4.TabIndex = 16;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "指标排列方式";
            // 
            // rbtn_Fmat_Col
            // 
            this.rbtn_Fmat_Col.AutoSize = true;
            this.rbtn_Fmat_Col.Location = new System.Drawing.Point(7, 43);
            this.rbtn_Fmat_Col.Name = "rbtn_Fmat_Col";
            this.rbtn_Fmat_Col.Size = new System.Drawing.Size(95, 16);
            this.rbtn_Fmat_Col.TabIndex = 1;
            this.rbtn_Fmat_Col.Text = "名称按列排列";
            this.rbtn_Fmat_Col.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_Col.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // rbtn_Fmat_row
            // 
            this.rbtn_Fmat_row.AutoSize = true;
            this.rbtn_Fmat_row.Checked = true;
            this.rbtn_Fmat_row.Location = new System.Drawing.Point(7, 21);
            this.rbtn_Fmat_row.Name = "rbtn_Fmat_row";
            this.rbtn_Fmat_row.Size = new System.Drawing.Size(95, 16);
            this.rbtn_Fmat_row.TabIndex = 0;
            this.rbtn_Fmat_row.TabStop = true;
            this.rbtn_Fmat_row.Text = "名称按行排列";
            this.rbtn_Fmat_row.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_row.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbtn_Fmat_IndGroup);
            this.groupBox3.Controls.Add(this.rbtn_Fmat_CodeGroup);
            this.groupBox3.Location = new System.Drawing.Point(3, 3);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(120, 70);
            this.groupBox3.TabIndex = 15;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "分组方式";
            // 
            // rbtn_Fmat_IndGroup
            // 
            this.rbtn_Fmat_IndGroup.AutoSize = true;
            this.rbtn_Fmat_IndGroup.Location = new System.Drawing.Point(7, 43);
            this.rbtn_Fmat_IndGroup.Name = "rbtn_Fmat_IndGroup";
            this.rbtn_Fmat_IndGroup.Size = new System.Drawing.Size(83, 16);
            this.rbtn_Fmat_IndGroup.TabIndex = 1;
            this.rbtn_Fmat_IndGroup.Text = "按指标分组";
            this.rbtn_Fmat_IndGroup.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_IndGroup.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // rbtn_Fmat_CodeGroup
            // 
            this.rbtn_Fmat_CodeGroup.AutoSize = true;
            this.rbtn_Fmat_CodeGroup.Checked = true;
            this.rbtn_Fmat_CodeGroup.Location = new System.Drawing.Point(7, 21);
            this.rbtn_Fmat_CodeGroup.Name = "rbtn_Fmat_CodeGroup";
            this.rbtn_Fmat_CodeGroup.Size = new System.Drawing.Size(83, 16);
            this.rbtn_Fmat_CodeGroup.TabIndex = 0;
            this.rbtn_Fmat_CodeGroup.TabStop = true;
            this.rbtn_Fmat_CodeGroup.Text = "按证券分组";
            this.rbtn_Fmat_CodeGroup.UseVisualStyleBackColor = true;
            this.rbtn_Fmat_CodeGroup.CheckedChanged += new System.EventHandler(this.rbtn_Format_CheckedChanged);
            // 
            // panel_insert
            // 
            this.panel_insert.Controls.Add(this.btnRangeSelect);
            this.panel_insert.Controls.Add(this.txtSheetAddress);
            this.panel_insert.Controls.Add(this.rbtn_CurrentSheet);
            this.panel_insert.Controls.Add(this.rbtn_NewSheet);
            this.panel_insert.Location = new System.Drawing.Point(12, 313);
            this.panel_insert.Name = "panel_insert";
            this.panel_insert.Size = new System.Drawing.Size(314, 32);
            this.panel_insert.TabIndex = 2;
            // 
            // btnRangeSelect
            // 
            this.btnRangeSelect.Image = ((System.Drawing.Image)(resources.GetObject("btnRangeSelect.Image")));
            this.btnRangeSelect.Location = new System.Drawing.Point(199, 4);
            this.btnRangeSelect.Name = "btnRangeSelect";
            this.btnRangeSelect.Size = new System.Drawing.Size(25, 21);
            this.btnRangeSelect.TabIndex = 3;
            this.btnRangeSelect.UseVisualStyleBackColor = true;
            this.btnRangeSelect.Click += new System.EventHandler(this.btnRangeSelect_Click);
            // 
            // txtSheetAddress
            // 
            this.txtSheetAddress.Location = new System.Drawing.Point(93, 4);
            this.txtSheetAddress.Name = "txtSheetAddress";
            this.txtSheetAddress.Size = new System.Drawing.Size(100, 21);
            this.txtSheetAddress.TabIndex = 2;
            // 
            // rbtn_CurrentSheet
            // 
            this.rbtn_CurrentSheet.AutoSize = true;
            this.rbtn_CurrentSheet.Checked = true;
            this.rbtn_CurrentSheet.Location = new System.Drawing.Point(5, 5);
            this.rbtn_CurrentSheet.Name = "rbtn_CurrentSheet";
            this.rbtn_CurrentSheet.Size = new System.Drawing.Size(83, 16);
            this.rbtn_CurrentSheet.TabIndex = 1;
            this.rbtn_CurrentSheet.TabStop = true;
            this.rbtn_CurrentSheet.Text = "当前工作表";
            this.rbtn_CurrentSheet.UseVisualStyleBackColor = true;
            // 
            // rbtn_NewSheet
            // 
            this.rbtn_NewSheet.AutoSize = true;
            this.rbtn_NewSheet.Location = new System.Drawing.Point(240, 6);
            this.rbtn_NewSheet.Name = "rbtn_NewSheet";
            this.rbtn_NewSheet.Size = new System.Drawing.Size(71, 16);
            this.rbtn_NewSheet.TabIndex = 0;
            this.rbtn_NewSheet.Text = "新工作表";
            this.rbtn_NewSheet.UseVisualStyleBackColor = true;
            this.rbtn_NewSheet.CheckedChanged += new System.EventHandler(this.rbtn_NewSheet_CheckedChanged);
            // 
            // btnPre
            // 
            this.btnPre.BackColor = System.Drawing.SystemColors.Control;
            this.btnPre.Location = new System.Drawing.Point(336, 316);
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(75, 23);
            this.btnPre.TabIndex = 1;
            this.btnPre.Text = "上一步";
            this.btnPre.UseVisualStyleBackColor = false;
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.SystemColors.Control;
            this.btnNext.Location = new System.Drawing.Point(417, 316);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "下一步";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnFin
            // 
            this.btnFin.BackColor = System.Drawing.SystemColors.Control;
            this.btnFin.Location = new System.Drawing.Point(498, 316);
            this.btnFin.Name = "btnFin";
            this.btnFin.Size = new System.Drawing.Size(75, 23);
            this.btnFin.TabIndex = 3;
            this.btnFin.Text = "完成";
            this.btnFin.UseVisualStyleBackColor = false;
            this.btnFin.Click += new System.EventHandler(this.btnFin_Click);
            // 
            // btnQuit
            // 
            this.btnQuit.BackColor = System.Drawing.SystemColors.Control;
            this.btnQuit.Location = new System.Drawing.Point(579, 316);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(75, 23);
            this.btnQuit.TabIndex = 4;
            this.btnQuit.Text = "取消";
            this.btnQuit.UseVisualStyleBackColor = false;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // HistroyQuoteForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.ClientSize = new System.Drawing.Size(662, 346);
            this.Controls.Add(this.panel_2_Ind);
            this.Controls.Add(this.panel_3_Spe);
            this.Controls.Add(this.panel_insert);
            this.Controls.Add(this.panel_4_Time);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.btnFin);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPre);
            this.Controls.Add(this.panel_1_import);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(100000, 100000);
            this.Name = "HistroyQuoteForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "历史行情";
            this.Load += new System.EventHandler(this.HistroyQuoteForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HistroyQuoteForm_FormClosing);
            this.panel_3_Spe.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel_2_Ind.ResumeLayout(false);
            this.panel_2_Ind.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv_2_Ind)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv_2_Ind_Selected)).EndInit();
            this.grb_SecuType.ResumeLayout(false);
            this.panel_ind.ResumeLayout(false);
            this.panel_ind.PerformLayout();
            this.panel_4_Time.ResumeLayout(false);
            this.panel_4_Time.PerformLayout();
            this.panel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gv_PreView)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel_insert.ResumeLayout(false);
            this.panel_insert.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel_1_import;
        private System.Windows.Forms.Button btnPre;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnFin;
        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.Panel panel_2_Ind;
        private System.Windows.Forms.Panel panel_3_Spe;
        private System.Windows.Forms.Panel panel_4_Time;
        private System.Windows.Forms.Panel panel_insert;
        private System.Windows.Forms.GroupBox grb_SecuType;
        private System.Windows.Forms.DataGridView gv_2_Ind;
        private System.Windows.Forms.Button btn_2_IndSeleted;
        private System.Windows.Forms.DataGridView gv_2_Ind_Selected;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_2_IndDel;
        private System.Windows.Forms.Button btn_2_IndClear;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.RadioButton rbtn_day;
        private System.Windows.Forms.RadioButton rbtn_week;
        private System.Windows.Forms.RadioButton rbtn_Month;
        private System.Windows.Forms.RadioButton rbtn_Year;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rbtn_QFQ;
        private System.Windows.Forms.RadioButton rbtn_HFQ;
        private System.Windows.Forms.RadioButton rbtn_BFQ;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton rbtn_QJ;
        private System.Windows.Forms.RadioButton rbtn_JJ;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private RenreLin.UI.UserControls.Control_DateRange control_DateRange1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbtn_Fmat_CodeGroup;
        private System.Windows.Forms.RadioButton rbtn_Fmat_IndGroup;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton rbtn_Fmat_Col;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton rbtn_Fmat_timeDesc;
        private System.Windows.Forms.RadioButton rbtn_Fmat_timeAsc;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton rbtn_Fmat_yyyyMMdd;
        private System.Windows.Forms.RadioButton rbtn_Fmat_yyyy_MM_dd;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.DataGridView gv_PreView;
        private System.Windows.Forms.RadioButton rbtn_NewSheet;
        private System.Windows.Forms.RadioButton rbtn_CurrentSheet;
        private System.Windows.Forms.TextBox txtSheetAddress;
        private System.Windows.Forms.Button btnRangeSelect;
        private System.Windows.Forms.Panel panel_ind;
        private System.Windows.Forms.DataGridViewTextBoxColumn cID;
        private System.Windows.Forms.DataGridViewTextBoxColumn cFuncName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cchiName;
        private System.Windows.Forms.DataGridViewTextBoxColumn cEngName;
        private System.Windows.Forms.DataGridViewTextBoxColumn userrange;
        private System.Windows.Forms.CheckBox ck_General;
        private System.Windows.Forms.CheckBox ck_Band;
        private System.Windows.Forms.CheckBox ck_Fund;
        private System.Windows.Forms.CheckBox ck_Stock;
        private System.Windows.Forms.DataGridViewTextBoxColumn clID;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFuncName;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndChiName;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndEngName;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndRange;
        private System.Windows.Forms.RadioButton rbtn_Fmat_row;
        private System.Windows.Forms.CheckBox ck_Index;
    }
}
