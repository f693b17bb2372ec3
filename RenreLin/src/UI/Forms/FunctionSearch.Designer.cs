namespace RenreLin.UI.Forms
{
    partial class FunctionSearch
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                this.tvTreeView.PickupCalculator.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gv_Function = new System.Windows.Forms.DataGridView();
            this.clFunctionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clFunctionExpress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IndicatorDESC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Indicator = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblFuncDescription = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lblFuncDESC = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.lblFuncName = new System.Windows.Forms.Label();
            this.lblFuncMath = new System.Windows.Forms.Label();
            this.lblMath = new System.Windows.Forms.Label();
            this.lvTip1 = new System.Windows.Forms.ListView();
            this.clChinaName = new System.Windows.Forms.ColumnHeader();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblDescription = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnSearchFuncName = new System.Windows.Forms.Button();
            this.txtlikeName = new System.Windows.Forms.TextBox();
            this.tvTreeView = new GaldaLix.ComponentUI.UserControls.SearchTreeView_Indicator(false, false, true);
            ((System.ComponentModel.ISupportInitialize)(this.gv_Function)).BeginInit();
            this.panel1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // gv_Function
            // 
            this.gv_Function.AllowUserToAddRows = false;
            this.gv_Function.AllowUserToDeleteRows = false;
            this.gv_Function.AllowUserToResizeRows = false;
            this.gv_Function.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.gv_Function.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.gv_Function.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gv_Function.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clFunctionName,
            this.clFunctionExpress,
            this.IndicatorDESC,
            this.Indicator});
            this.gv_Function.Location = new System.Drawing.Point(6, 19);
            this.gv_Function.MultiSelect = false;
            this.gv_Function.Name = "gv_Function";
            this.gv_Function.ReadOnly = true;
            this.gv_Function.RowHeadersVisible = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(247, 245, 241);
            this.gv_Function.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.gv_Function.RowTemplate.Height = 23;
            this.gv_Function.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gv_Function.Size = new System.Drawing.Size(416, 221);
            this.gv_Function.TabIndex = 2;
            this.gv_Function.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gv_Function_CellDoubleClick);
            this.gv_Function.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gv_Function_RowSelectedEvent);
            // 
            // clFunctionName
            // 
            this.clFunctionName.DataPropertyName = "Name";
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.clFunctionName.DefaultCellStyle = dataGridViewCellStyle2;
            this.clFunctionName.HeaderText = "函数名称";
            this.clFunctionName.Name = "clFunctionName";
            this.clFunctionName.ReadOnly = true;
            this.clFunctionName.Width = 153;
            // 
            // clFunctionExpress
            // 
            this.clFunctionExpress.DataPropertyName = "Express";
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.clFunctionExpress.DefaultCellStyle = dataGridViewCellStyle3;
            this.clFunctionExpress.HeaderText = "函数表达式";
            this.clFunctionExpress.Name = "clFunctionExpress";
            this.clFunctionExpress.ReadOnly = true;
            this.clFunctionExpress.Width = 258;
            // 
            // IndicatorDESC
            // 
            this.IndicatorDESC.DataPropertyName = "IndicatorDESC";
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.IndicatorDESC.DefaultCellStyle = dataGridViewCellStyle4;
            this.IndicatorDESC.HeaderText = "指标描述";
            this.IndicatorDESC.Name = "IndicatorDESC";
            this.IndicatorDESC.ReadOnly = true;
            this.IndicatorDESC.Visible = false;
            // 
            // Indicator
            // 
            this.Indicator.DataPropertyName = "Indicator";
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Indicator.DefaultCellStyle = dataGridViewCellStyle5;
            this.Indicator.HeaderText = "指标实体";
            this.Indicator.Name = "Indicator";
            this.Indicator.ReadOnly = true;
            this.Indicator.Visible = false;
            // 
            // lblFuncDescription
            // 
            this.lblFuncDescription.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncDescription.Location = new System.Drawing.Point(7, 244);
            this.lblFuncDescription.Name = "lblFuncDescription";
            this.lblFuncDescription.Size = new System.Drawing.Size(81, 14);
            this.lblFuncDescription.TabIndex = 30;
            this.lblFuncDescription.Text = "函数说明：";
            // 
            // panel1
            // 
            this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panel1.Controls.Add(this.lblFuncDESC);
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.lblFuncName);
            this.panel1.Controls.Add(this.lblFuncMath);
            this.panel1.Controls.Add(this.lblMath);
            this.panel1.Location = new System.Drawing.Point(6, 263);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(415, 67);
            this.panel1.TabIndex = 37;
            // 
            // lblFuncDESC
            // 
            this.lblFuncDESC.AutoSize = true;
            this.lblFuncDESC.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncDESC.Location = new System.Drawing.Point(6, 53);
            this.lblFuncDESC.Name = "lblFuncDESC";
            this.lblFuncDESC.Size = new System.Drawing.Size(35, 12);
            this.lblFuncDESC.TabIndex = 33;
            this.lblFuncDESC.Text = "描述:";
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblName.Location = new System.Drawing.Point(47, 5);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(53, 12);
            this.lblName.TabIndex = 34;
            this.lblName.Text = "名称内容";
            // 
            // lblFuncName
            // 
            this.lblFuncName.AutoSize = true;
            this.lblFuncName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncName.Location = new System.Drawing.Point(6, 5);
            this.lblFuncName.Name = "lblFuncName";
            this.lblFuncName.Size = new System.Drawing.Size(35, 12);
            this.lblFuncName.TabIndex = 31;
            this.lblFuncName.Text = "名称:";
            // 
            // lblFuncMath
            // 
            this.lblFuncMath.AutoSize = true;
            this.lblFuncMath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblFuncMath.Location = new System.Drawing.Point(6, 29);
            this.lblFuncMath.Name = "lblFuncMath";
            this.lblFuncMath.Size = new System.Drawing.Size(35, 12);
            this.lblFuncMath.TabIndex = 32;
            this.lblFuncMath.Text = "公式:";
            // 
            // lblMath
            // 
            this.lblMath.AutoSize = true;
            this.lblMath.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblMath.Location = new System.Drawing.Point(47, 29);
            this.lblMath.Name = "lblMath";
            this.lblMath.Size = new System.Drawing.Size(53, 12);
            this.lblMath.TabIndex = 35;
            this.lblMath.Text = "公式内容";
            // 
            // lvTip1
            // 
            this.lvTip1.BackColor = System.Drawing.Color.White;
            this.lvTip1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clChinaName});
            this.lvTip1.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lvTip1.ForeColor = System.Drawing.Color.Gray;
            this.lvTip1.FullRowSelect = true;
            this.lvTip1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lvTip1.Location = new System.Drawing.Point(269, 33);
            this.lvTip1.Margin = new System.Windows.Forms.Padding(0);
            this.lvTip1.MultiSelect = false;
            this.lvTip1.Name = "lvTip1";
            this.lvTip1.ShowGroups = false;
            this.lvTip1.Size = new System.Drawing.Size(344, 167);
            this.lvTip1.TabIndex = 38;
            this.lvTip1.UseCompatibleStateImageBehavior = false;
            this.lvTip1.View = System.Windows.Forms.View.Details;
            this.lvTip1.Visible = false;
            this.lvTip1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvTip1_MouseDoubleClick);
            this.lvTip1.Leave += new System.EventHandler(this.lvTip1_Leave);
            this.lvTip1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lvTip1_KeyDown);
            // 
            // clChinaName
            // 
            this.clChinaName.Text = "中文名称";
            this.clChinaName.Width = 170;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.panel2);
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Controls.Add(this.lblFuncDescription);
            this.groupBox1.Controls.Add(this.gv_Function);
            this.groupBox1.Location = new System.Drawing.Point(269, 39);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(428, 521);
            this.groupBox1.TabIndex = 38;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "已选函数";
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.lblDescription);
            this.panel2.Location = new System.Drawing.Point(6, 333);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(415, 182);
            this.panel2.TabIndex = 38;
            // 
            // lblDescription
            // 
            this.lblDescription.BackColor = System.Drawing.SystemColors.Control;
            this.lblDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblDescription.Location = new System.Drawing.Point(5, 3);
            this.lblDescription.Multiline = true;
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.ReadOnly = true;
            this.lblDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.lblDescription.Size = new System.Drawing.Size(404, 176);
            this.lblDescription.TabIndex = 1;
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(505, 567);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(78, 22);
            this.button1.TabIndex = 40;
            this.button1.Text = "确  定(&T)";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button2.Location = new System.Drawing.Point(613, 567);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(78, 22);
            this.button2.TabIndex = 41;
            this.button2.Text = "取  消(&Q)";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnSearchFuncName
            // 
            this.btnSearchFuncName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSearchFuncName.Location = new System.Drawing.Point(616, 11);
            this.btnSearchFuncName.Name = "btnSearchFuncName";
            this.btnSearchFuncName.Size = new System.Drawing.Size(81, 23);
            this.btnSearchFuncName.TabIndex = 42;
            this.btnSearchFuncName.Text = "查  找(&S)";
            this.btnSearchFuncName.UseVisualStyleBackColor = true;
            this.btnSearchFuncName.Click += new System.EventHandler(this.btnSearchFuncName_Click);
            // 
            // txtlikeName
            // 
            this.txtlikeName.BackColor = System.Drawing.Color.White;
            this.txtlikeName.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txtlikeName.Location = new System.Drawing.Point(269, 12);
            this.txtlikeName.Name = "txtlikeName";
            this.txtlikeName.Size = new System.Drawing.Size(344, 21);
            this.txtlikeName.TabIndex = 38;
            this.txtlikeName.TextChanged += new System.EventHandler(this.txtlikeName_TextChanged);
            this.txtlikeName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtlikeName_KeyDown);
            this.txtlikeName.Leave += new System.EventHandler(this.txtlikeName_Leave);
            this.txtlikeName.MouseDown += new System.Windows.Forms.MouseEventHandler(this.txtlikeName_MouseDown);
            // 
            // tvTreeView
            // 
            this.tvTreeView.CheckBox = false;
            this.tvTreeView.LoadExpress = true;
            this.tvTreeView.Location = new System.Drawing.Point(4, 12);
            this.tvTreeView.Name = "tvTreeView";
            this.tvTreeView.ShowInputTxT = false;
            this.tvTreeView.Size = new System.Drawing.Size(263, 547);
            this.tvTreeView.TabIndex = 39;
            // 
            // FunctionSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(702, 595);
            this.Controls.Add(this.txtlikeName);
            this.Controls.Add(this.btnSearchFuncName);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lvTip1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tvTreeView);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(718, 633);
            this.MinimizeBox = false;
            this.Name = "FunctionSearch";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "函数搜索";
            this.Load += new System.EventHandler(this.FunctionSearch_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FunctionSearch_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.gv_Function)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.DataGridView gv_Function;
        private System.Windows.Forms.Label lblFuncDescription;
        private System.Windows.Forms.Label lblFuncDESC;
        private System.Windows.Forms.Label lblFuncName;
        private System.Windows.Forms.Label lblMath;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblFuncMath;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ListView lvTip1;
        private System.Windows.Forms.ColumnHeader clChinaName;
        private GaldaLix.ComponentUI.UserControls.SearchTreeView_Indicator tvTreeView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnSearchFuncName;
        private System.Windows.Forms.TextBox txtlikeName;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFunctionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clFunctionExpress;
        private System.Windows.Forms.DataGridViewTextBoxColumn IndicatorDESC;
        private System.Windows.Forms.DataGridViewTextBoxColumn Indicator;
        private System.Windows.Forms.TextBox lblDescription;
    }
}
