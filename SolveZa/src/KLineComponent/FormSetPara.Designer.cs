using LorreNor;

namespace SolveZa.KLineComponent
{
    partial class FormSetPara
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
            if (disposing)
            {
                if (label1 != null)
                {
                    label1.Dispose();
                }
                if (comboBox_Cycle != null)
                {
                    comboBox_Cycle.Dispose();
                }
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboBox_Cycle = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "请选择周期：";
            // 
            // comboBox_Cycle
            // 
            this.comboBox_Cycle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Cycle.FormattingEnabled = true;
            this.ioList = new ItemObject[11];
            ioList[0] = new ItemObject("1分钟线", KLINEPERIOD.PERIOD_1MIN);
            ioList[1] = new ItemObject("5分钟线", KLINEPERIOD.PERIOD_5MIN);
            ioList[2] = new ItemObject("15分钟线", KLINEPERIOD.PERIOD_15MIN);
            ioList[3] = new ItemObject("30分钟线", KLINEPERIOD.PERIOD_30MIN);
            ioList[4] = new ItemObject("60分钟线", KLINEPERIOD.PERIOD_60MIN);
            ioList[5] = new ItemObject("120分钟线", KLINEPERIOD.PERIOD_120MIN);
            ioList[6] = new ItemObject("日线", KLINEPERIOD.PERIOD_DAY);
            ioList[7] = new ItemObject("周线", KLINEPERIOD.PERIOD_WEEK);
            ioList[8] = new ItemObject("月线", KLINEPERIOD.PERIOD_MONTH);
            ioList[9] = new ItemObject("季线", KLINEPERIOD.PERIOD_SEASON);
            ioList[10] = new ItemObject("年线", KLINEPERIOD.PERIOD_YEAR);

            this.comboBox_Cycle.Items.Add(ioList[0]);
            this.comboBox_Cycle.Items.Add(ioList[1]);
            this.comboBox_Cycle.Items.Add(ioList[2]);
            this.comboBox_Cycle.Items.Add(ioList[3]);
            this.comboBox_Cycle.Items.Add(ioList[4]);
            this.comboBox_Cycle.Items.Add(ioList[5]);
            this.comboBox_Cycle.Items.Add(ioList[6]);
            this.comboBox_Cycle.Items.Add(ioList[7]);
            this.comboBox_Cycle.Items.Add(ioList[8]);
            this.comboBox_Cycle.Items.Add(ioList[9]);
            this.comboBox_Cycle.Items.Add(ioList[10]);
            this.comboBox_Cycle.SelectedIndexChanged += new System.EventHandler(this.comboBox_Cycle_SelectedIndexChanged);

            this.comboBox_Cycle.Location = new System.Drawing.Point(95, 12);
            this.comboBox_Cycle.Name = "comboBox_Cycle";
            this.comboBox_Cycle.Size = new System.Drawing.Size(157, 20);
            this.comboBox_Cycle.TabIndex = 1;

            // 
            // FormSetPara
            // 
            this.ClientSize = new System.Drawing.Size(264, 82);
            this.Controls.Add(this.comboBox_Cycle);
            this.Controls.Add(this.label1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSetPara";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.FormSetPara_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBox_Cycle;
        private ItemObject[] ioList;

        public System.Collections.Generic.List<System.Windows.Forms.NumericUpDown> _numericUpDownList;
    }
}
