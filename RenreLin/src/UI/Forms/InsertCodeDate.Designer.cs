namespace RenreLin.UI.Forms
{
    partial class InsertCodeDate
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

        private void InitializeComponent()
        {
            this.sbSubmit = new System.Windows.Forms.Button();
            this.sbCancel = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelControl3 = new System.Windows.Forms.Label();
            this.labelControl2 = new System.Windows.Forms.Label();
            this.labelControl1 = new System.Windows.Forms.Label();
            this.labelControl7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.pnlDataInterval = new System.Windows.Forms.Panel();
            this.rdbDay = new System.Windows.Forms.RadioButton();
            this.rdbWeek = new System.Windows.Forms.RadioButton();
            this.rdbMonth = new System.Windows.Forms.RadioButton();
            this.rdbQuarter = new System.Windows.Forms.RadioButton();
            this.rdbHalfYear = new System.Windows.Forms.RadioButton();
            this.rdbYear = new System.Windows.Forms.RadioButton();
            this.dateRangePicker = new RenreLin.UI.UserControls.DateRangePicker();
            this.pnlDataType = new System.Windows.Forms.Panel();
            this.rdbTradeDate = new System.Windows.Forms.RadioButton();
            this.rdbNatureDate = new System.Windows.Forms.RadioButton();
            this.pnlDateSort = new System.Windows.Forms.Panel();
            this.rdbAscend = new System.Windows.Forms.RadioButton();
            this.rdbDescend = new System.Windows.Forms.RadioButton();
            this.pnlDataFormat = new System.Windows.Forms.Panel();
            this.rdbYYYYMMDDwithComma = new System.Windows.Forms.RadioButton();
            this.rdbYYYYMMDDwithSlash = new System.Windows.Forms.RadioButton();
            this.rdbYYYYMMDD = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.rdbFilledAtRight = new System.Windows.Forms.RadioButton();
            this.rdbFilledAtBelow = new System.Windows.Forms.RadioButton();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.pnlDataInterval.SuspendLayout();
            this.pnlDataType.SuspendLayout();
            this.pnlDateSort.SuspendLayout();
            this.pnlDataFormat.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sbSubmit
            // 
            this.sbSubmit.Location = new System.Drawing.Point(245, 364);
            this.sbSubmit.Name = "sbSubmit";
            this.sbSubmit.Size = new System.Drawing.Size(87, 24);
            this.sbSubmit.TabIndex = 18;
            this.sbSubmit.Text = "确定(&S)";
            this.sbSubmit.Click += new System.EventHandler(this.sbSubmit_Click);
            // 
            // sbCancel
            // 
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.sbCancel.Location = new System.Drawing.Point(352, 364);
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Size = new System.Drawing.Size(87, 24);
            this.sbCancel.TabIndex = 19;
            this.sbCancel.Text = "取消(&C)";
            this.sbCancel.Click += new System.EventHandler(this.sbCancel_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.dateRangePicker);
            this.groupBox3.Location = new System.Drawing.Point(4, 7);
            this.groupBox3.Margin = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(441, 123);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "日期区间选择";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pnlDataFormat);
            this.groupBox1.Controls.Add(this.pnlDateSort);
            this.groupBox1.Controls.Add(this.pnlDataType);
            this.groupBox1.Controls.Add(this.pnlDataInterval);
            this.groupBox1.Controls.Add(this.labelControl3);
            this.groupBox1.Controls.Add(this.labelControl2);
            this.groupBox1.Controls.Add(this.labelControl1);
            this.groupBox1.Controls.Add(this.labelControl7);
            this.groupBox1.Location = new System.Drawing.Point(4, 139);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(6, 7, 6, 7);
            this.groupBox1.Size = new System.Drawing.Size(441, 154);
            this.groupBox1.TabIndex = 23;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "日期参数设置";
            // 
            // labelControl3
            // 
            this.labelControl3.Location = new System.Drawing.Point(28, 56);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(70, 12);
            this.labelControl3.TabIndex = 5;
            this.labelControl3.Text = "日期类型：";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(28, 86);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(66, 16);
            this.labelControl2.TabIndex = 7;
            this.labelControl2.Text = "排序方式：";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(28, 116);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(66, 19);
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = "日期格式：";
            // 
            // labelControl7
            // 
            this.labelControl7.Location = new System.Drawing.Point(28, 26);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(66, 20);
            this.labelControl7.TabIndex = 3;
            this.labelControl7.Text = "日期频率：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.panel1);
            this.groupBox2.Location = new System.Drawing.Point(4, 298);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(441, 58);
            this.groupBox2.TabIndex = 24;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "输出设置";
            // 
            // pnlDataInterval
            // 
            this.pnlDataInterval.Controls.Add(this.rdbYear);
            this.pnlDataInterval.Controls.Add(this.rdbHalfYear);
            this.pnlDataInterval.Controls.Add(this.rdbQuarter);
            this.pnlDataInterval.Controls.Add(this.rdbMonth);
            this.pnlDataInterval.Controls.Add(this.rdbWeek);
            this.pnlDataInterval.Controls.Add(this.rdbDay);
            this.pnlDataInterval.Location = new System.Drawing.Point(100, 16);
            this.pnlDataInterval.Name = "pnlDataInterval";
            this.pnlDataInterval.Size = new System.Drawing.Size(305, 29);
            this.pnlDataInterval.TabIndex = 11;
            // 
            // rdbDay
            // 
            this.rdbDay.AutoSize = true;
            this.rdbDay.Checked = true;
            this.rdbDay.Location = new System.Drawing.Point(3, 5);
            this.rdbDay.Name = "rdbDay";
            this.rdbDay.Size = new System.Drawing.Size(35, 16);
            this.rdbDay.TabIndex = 0;
            this.rdbDay.TabStop = true;
            this.rdbDay.Text = "日";
            this.rdbDay.UseVisualStyleBackColor = true;
            // 
            // rdbWeek
            // 
            this.rdbWeek.AutoSize = true;
            this.rdbWeek.Location = new System.Drawing.Point(49, 5);
            this.rdbWeek.Name = "rdbWeek";
            this.rdbWeek.Size = new System.Drawing.Size(35, 16);
            this.rdbWeek.TabIndex = 0;
            this.rdbWeek.Text = "周";
            this.rdbWeek.UseVisualStyleBackColor = true;
            // 
            // rdbMonth
            // 
            this.rdbMonth.AutoSize = true;
            this.rdbMonth.Location = new System.Drawing.Point(95, 5);
            this.rdbMonth.Name = "rdbMonth";
            this.rdbMonth.Size = new System.Drawing.Size(35, 16);
            this.rdbMonth.TabIndex = 0;
            this.rdbMonth.Text = "月";
            this.rdbMonth.UseVisualStyleBackColor = true;
            // 
            // rdbQuarter
            // 
            this.rdbQuarter.AutoSize = true;
            this.rdbQuarter.Location = new System.Drawing.Point(141, 5);
            this.rdbQuarter.Name = "rdbQuarter";
            this.rdbQuarter.Size = new System.Drawing.Size(35, 16);
            this.rdbQuarter.TabIndex = 0;
            this.rdbQuarter.Text = "季";
            this.rdbQuarter.UseVisualStyleBackColor = true;
            // 
            // rdbHalfYear
            // 
            this.rdbHalfYear.AutoSize = true;
            this.rdbHalfYear.Location = new System.Drawing.Point(187, 5);
            this.rdbHalfYear.Name = "rdbHalfYear";
            this.rdbHalfYear.Size = new System.Drawing.Size(47, 16);
            this.rdbHalfYear.TabIndex = 0;
            this.rdbHalfYear.Text = "半年";
            this.rdbHalfYear.UseVisualStyleBackColor = true;
            // 
            // rdbYear
            // 
            this.rdbYear.AutoSize = true;
            this.rdbYear.Location = new System.Drawing.Point(245, 5);
            this.rdbYear.Name = "rdbYear";
            this.rdbYear.Size = new System.Drawing.Size(35, 16);
            this.rdbYear.TabIndex = 0;
            this.rdbYear.Text = "年";
            this.rdbYear.UseVisualStyleBackColor = true;
            // 
            // dateRangePicker
            // 
            this.dateRangePicker.EndValue = new System.DateTime(2012, 2, 18, 0, 0, 0, 0);
            this.dateRangePicker.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.dateRangePicker.Location = new System.Drawing.Point(28, 20);
            this.dateRangePicker.Name = "dateRangePicker";
            this.dateRangePicker.SelectedIndex = 0;
            this.dateRangePicker.Size = new System.Drawing.Size(322, 97);
            this.dateRangePicker.StartValue = new System.DateTime(2011, 11, 18, 0, 0, 0, 0);
            this.dateRangePicker.TabIndex = 1;
            // 
            // pnlDataType
            // 
            this.pnlDataType.Controls.Add(this.rdbNatureDate);
            this.pnlDataType.Controls.Add(this.rdbTradeDate);
            this.pnlDataType.Location = new System.Drawing.Point(100, 51);
            this.pnlDataType.Name = "pnlDataType";
            this.pnlDataType.Size = new System.Drawing.Size(157, 23);
            this.pnlDataType.TabIndex = 12;
            // 
            // rdbTradeDate
            // 
            this.rdbTradeDate.AutoSize = true;
            this.rdbTradeDate.Checked = true;
            this.rdbTradeDate.Location = new System.Drawing.Point(4, 3);
            this.rdbTradeDate.Name = "rdbTradeDate";
            this.rdbTradeDate.Size = new System.Drawing.Size(59, 16);
            this.rdbTradeDate.TabIndex = 0;
            this.rdbTradeDate.TabStop = true;
            this.rdbTradeDate.Text = "交易日";
            this.rdbTradeDate.UseVisualStyleBackColor = true;
            // 
            // rdbNatureDate
            // 
            this.rdbNatureDate.AutoSize = true;
            this.rdbNatureDate.Location = new System.Drawing.Point(85, 3);
            this.rdbNatureDate.Name = "rdbNatureDate";
            this.rdbNatureDate.Size = new System.Drawing.Size(59, 16);
            this.rdbNatureDate.TabIndex = 0;
            this.rdbNatureDate.Text = "日历日";
            this.rdbNatureDate.UseVisualStyleBackColor = true;
            // 
            // pnlDateSort
            // 
            this.pnlDateSort.Controls.Add(this.rdbDescend);
            this.pnlDateSort.Controls.Add(this.rdbAscend);
            this.pnlDateSort.Location = new System.Drawing.Point(100, 82);
            this.pnlDateSort.Name = "pnlDateSort";
            this.pnlDateSort.Size = new System.Drawing.Size(157, 24);
            this.pnlDateSort.TabIndex = 13;
            // 
            // rdbAscend
            // 
            this.rdbAscend.AutoSize = true;
            this.rdbAscend.Checked = true;
            this.rdbAscend.Location = new System.Drawing.Point(4, 4);
            this.rdbAscend.Name = "rdbAscend";
            this.rdbAscend.Size = new System.Drawing.Size(47, 16);
            this.rdbAscend.TabIndex = 0;
            this.rdbAscend.TabStop = true;
            this.rdbAscend.Text = "升序";
            this.rdbAscend.UseVisualStyleBackColor = true;
            // 
            // rdbDescend
            // 
            this.rdbDescend.AutoSize = true;
            this.rdbDescend.Location = new System.Drawing.Point(85, 4);
            this.rdbDescend.Name = "rdbDescend";
            this.rdbDescend.Size = new System.Drawing.Size(47, 16);
            this.rdbDescend.TabIndex = 0;
            this.rdbDescend.Text = "降序";
            this.rdbDescend.UseVisualStyleBackColor = true;
            // 
            // pnlDataFormat
            // 
            this.pnlDataFormat.Controls.Add(this.rdbYYYYMMDD);
            this.pnlDataFormat.Controls.Add(this.rdbYYYYMMDDwithSlash);
            this.pnlDataFormat.Controls.Add(this.rdbYYYYMMDDwithComma);
            this.pnlDataFormat.Location = new System.Drawing.Point(100, 112);
            this.pnlDataFormat.Name = "pnlDataFormat";
            this.pnlDataFormat.Size = new System.Drawing.Size(305, 28);
            this.pnlDataFormat.TabIndex = 14;
            // 
            // rdbYYYYMMDDwithComma
            // 
            this.rdbYYYYMMDDwithComma.AutoSize = true;
            this.rdbYYYYMMDDwithComma.Checked = true;
            this.rdbYYYYMMDDwithComma.Location = new System.Drawing.Point(4, 5);
            this.rdbYYYYMMDDwithComma.Name = "rdbYYYYMMDDwithComma";
            this.rdbYYYYMMDDwithComma.Size = new System.Drawing.Size(83, 16);
            this.rdbYYYYMMDDwithComma.TabIndex = 0;
            this.rdbYYYYMMDDwithComma.TabStop = true;
            this.rdbYYYYMMDDwithComma.Text = "YYYY-MM-DD";
            this.rdbYYYYMMDDwithComma.UseVisualStyleBackColor = true;
            // 
            // rdbYYYYMMDDwithSlash
            // 
            this.rdbYYYYMMDDwithSlash.AutoSize = true;
            this.rdbYYYYMMDDwithSlash.Location = new System.Drawing.Point(106, 5);
            this.rdbYYYYMMDDwithSlash.Name = "rdbYYYYMMDDwithSlash";
            this.rdbYYYYMMDDwithSlash.Size = new System.Drawing.Size(83, 16);
            this.rdbYYYYMMDDwithSlash.TabIndex = 0;
            this.rdbYYYYMMDDwithSlash.Text = "YYYY/MM/DD";
            this.rdbYYYYMMDDwithSlash.UseVisualStyleBackColor = true;
            // 
            // rdbYYYYMMDD
            // 
            this.rdbYYYYMMDD.AutoSize = true;
            this.rdbYYYYMMDD.Location = new System.Drawing.Point(208, 5);
            this.rdbYYYYMMDD.Name = "rdbYYYYMMDD";
            this.rdbYYYYMMDD.Size = new System.Drawing.Size(71, 16);
            this.rdbYYYYMMDD.TabIndex = 0;
            this.rdbYYYYMMDD.Text = "YYYYMMDD";
            this.rdbYYYYMMDD.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.rdbFilledAtRight);
            this.panel1.Controls.Add(this.rdbFilledAtBelow);
            this.panel1.Location = new System.Drawing.Point(28, 23);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(361, 24);
            this.panel1.TabIndex = 13;
            // 
            // rdbFilledAtRight
            // 
            this.rdbFilledAtRight.AutoSize = true;
            this.rdbFilledAtRight.Location = new System.Drawing.Point(157, 5);
            this.rdbFilledAtRight.Name = "rdbFilledAtRight";
            this.rdbFilledAtRight.Size = new System.Drawing.Size(143, 16);
            this.rdbFilledAtRight.TabIndex = 0;
            this.rdbFilledAtRight.Text = "单元格所在行向右填充";
            this.rdbFilledAtRight.UseVisualStyleBackColor = true;
            // 
            // rdbFilledAtBelow
            // 
            this.rdbFilledAtBelow.AutoSize = true;
            this.rdbFilledAtBelow.Checked = true;
            this.rdbFilledAtBelow.Location = new System.Drawing.Point(4, 4);
            this.rdbFilledAtBelow.Name = "rdbFilledAtBelow";
            this.rdbFilledAtBelow.Size = new System.Drawing.Size(143, 16);
            this.rdbFilledAtBelow.TabIndex = 0;
            this.rdbFilledAtBelow.TabStop = true;
            this.rdbFilledAtBelow.Text = "单元格所在列向下填充";
            this.rdbFilledAtBelow.UseVisualStyleBackColor = true;
            // 
            // InsertCodeDate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(452, 397);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.sbSubmit);
            this.Controls.Add(this.sbCancel);
            this.Font = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "InsertCodeDate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "插入日期";
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.pnlDataInterval.ResumeLayout(false);
            this.pnlDataInterval.PerformLayout();
            this.pnlDataType.ResumeLayout(false);
            this.pnlDataType.PerformLayout();
            this.pnlDateSort.ResumeLayout(false);
            this.pnlDateSort.PerformLayout();
            this.pnlDataFormat.ResumeLayout(false);
            this.pnlDataFormat.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button sbSubmit;
        private System.Windows.Forms.Button sbCancel;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelControl3;
        private System.Windows.Forms.Label labelControl2;
        private System.Windows.Forms.Label labelControl1;
        private System.Windows.Forms.Label labelControl7;
        private System.Windows.Forms.GroupBox groupBox2;
        private RenreLin.UI.UserControls.DateRangePicker dateRangePicker;
        private System.Windows.Forms.Panel pnlDataInterval;
        private System.Windows.Forms.RadioButton rdbWeek;
        private System.Windows.Forms.RadioButton rdbDay;
        private System.Windows.Forms.RadioButton rdbMonth;
        private System.Windows.Forms.RadioButton rdbQuarter;
        private System.Windows.Forms.RadioButton rdbHalfYear;
        private System.Windows.Forms.RadioButton rdbYear;
        private System.Windows.Forms.Panel pnlDataType;
        private System.Windows.Forms.RadioButton rdbTradeDate;
        private System.Windows.Forms.RadioButton rdbNatureDate;
        private System.Windows.Forms.Panel pnlDateSort;
        private System.Windows.Forms.RadioButton rdbAscend;
        private System.Windows.Forms.RadioButton rdbDescend;
        private System.Windows.Forms.Panel pnlDataFormat;
        private System.Windows.Forms.RadioButton rdbYYYYMMDDwithComma;
        private System.Windows.Forms.RadioButton rdbYYYYMMDDwithSlash;
        private System.Windows.Forms.RadioButton rdbYYYYMMDD;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton rdbFilledAtRight;
        private System.Windows.Forms.RadioButton rdbFilledAtBelow;
    }
}
