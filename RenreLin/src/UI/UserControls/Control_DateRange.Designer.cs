namespace RenreLin.UI.UserControls
{
    partial class Control_DateRange
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.rbtn_1 = new System.Windows.Forms.RadioButton();
            this.rbtn_2 = new System.Windows.Forms.RadioButton();
            this.rbtn_3 = new System.Windows.Forms.RadioButton();
            this.cb_Date1 = new System.Windows.Forms.ComboBox();
            this.txt_Date2 = new System.Windows.Forms.DateTimePicker();
            this.txt_Date31 = new System.Windows.Forms.DateTimePicker();
            this.txt_Date32 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rbtn_1
            // 
            this.rbtn_1.AutoSize = true;
            this.rbtn_1.Location = new System.Drawing.Point(3, 4);
            this.rbtn_1.Name = "rbtn_1";
            this.rbtn_1.Size = new System.Drawing.Size(14, 13);
            this.rbtn_1.TabIndex = 0;
            this.rbtn_1.TabStop = true;
            this.rbtn_1.UseVisualStyleBackColor = true;
            this.rbtn_1.CheckedChanged += new System.EventHandler(this.RadioBtnCheckedEvent);
            // 
            // rbtn_2
            // 
            this.rbtn_2.AutoSize = true;
            this.rbtn_2.Location = new System.Drawing.Point(3, 36);
            this.rbtn_2.Name = "rbtn_2";
            this.rbtn_2.Size = new System.Drawing.Size(14, 13);
            this.rbtn_2.TabIndex = 1;
            this.rbtn_2.TabStop = true;
            this.rbtn_2.UseVisualStyleBackColor = true;
            this.rbtn_2.CheckedChanged += new System.EventHandler(this.RadioBtnCheckedEvent);
            // 
            // rbtn_3
            // 
            this.rbtn_3.AutoSize = true;
            this.rbtn_3.Location = new System.Drawing.Point(3, 67);
            this.rbtn_3.Name = "rbtn_3";
            this.rbtn_3.Size = new System.Drawing.Size(14, 13);
            this.rbtn_3.TabIndex = 2;
            this.rbtn_3.TabStop = true;
            this.rbtn_3.UseVisualStyleBackColor = true;
            this.rbtn_3.CheckedChanged += new System.EventHandler(this.RadioBtnCheckedEvent);
            // 
            // cb_Date1
            // 
            this.cb_Date1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cb_Date1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_Date1.FormattingEnabled = true;
            this.cb_Date1.Items.AddRange(new object[] {
            "最近1个月",
            "最近3个月",
            "最近6个月",
            "最近一年",
            "最近两年",
            "最近三年",
            "最近五年"});
            this.cb_Date1.Location = new System.Drawing.Point(19, 1);
            this.cb_Date1.Name = "cb_Date1";
            this.cb_Date1.Size = new System.Drawing.Size(103, 20);
            this.cb_Date1.TabIndex = 3;
            this.cb_Date1.SelectedIndexChanged += new System.EventHandler(this.cb_Date1_SelectedIndexChanged);
            // 
            // txt_Date2
            // 
            this.txt_Date2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Date2.CustomFormat = "yyyy/MM/dd";
            this.txt_Date2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.txt_Date2.Location = new System.Drawing.Point(19, 32);
            this.txt_Date2.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.txt_Date2.Name = "txt_Date2";
            this.txt_Date2.Size = new System.Drawing.Size(103, 21);
            this.txt_Date2.TabIndex = 4;
            this.txt_Date2.ValueChanged += new System.EventHandler(this.txt_Date2_ValueChanged);
            // 
            // txt_Date31
            // 
            this.txt_Date31.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Date31.CustomFormat = "yyyy/MM/dd";
            this.txt_Date31.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.txt_Date31.Location = new System.Drawing.Point(19, 64);
            this.txt_Date31.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.txt_Date31.Name = "txt_Date31";
            this.txt_Date31.Size = new System.Drawing.Size(103, 21);
            this.txt_Date31.TabIndex = 5;
            // 
            // txt_Date32
            // 
            this.txt_Date32.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txt_Date32.CustomFormat = "yyyy/MM/dd";
            this.txt_Date32.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.txt_Date32.Location = new System.Drawing.Point(149, 64);
            this.txt_Date32.MinDate = new System.DateTime(1800, 1, 1, 0, 0, 0, 0);
            this.txt_Date32.Name = "txt_Date32";
            this.txt_Date32.Size = new System.Drawing.Size(102, 21);
            this.txt_Date32.TabIndex = 6;
            this.txt_Date32.ValueChanged += new System.EventHandler(this.txt_Date32_ValueChanged);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(126, 37);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "以来";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(127, 68);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "至";
            // 
            // Control_DateRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txt_Date32);
            this.Controls.Add(this.txt_Date31);
            this.Controls.Add(this.txt_Date2);
            this.Controls.Add(this.cb_Date1);
            this.Controls.Add(this.rbtn_3);
            this.Controls.Add(this.rbtn_2);
            this.Controls.Add(this.rbtn_1);
            this.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.MinimumSize = new System.Drawing.Size(238, 89);
            this.Name = "Control_DateRange";
            this.Size = new System.Drawing.Size(254, 89);
            this.Load += new System.EventHandler(this.Control_DateRange_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rbtn_1;
        private System.Windows.Forms.RadioButton rbtn_2;
        private System.Windows.Forms.RadioButton rbtn_3;

        private System.Windows.Forms.ComboBox cb_Date1;
        private System.Windows.Forms.DateTimePicker txt_Date2;

        private System.Windows.Forms.DateTimePicker txt_Date31;
        private System.Windows.Forms.DateTimePicker txt_Date32;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
