using TalreRo.SpecialCommon;

namespace TalreRo.CustomControls
{
    public partial class SpecialFundChartPannel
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
            try
            {
                if (tableLayoutPanel1 != null) tableLayoutPanel1.Dispose();
                if (specialFundChartControl1 != null) specialFundChartControl1.Dispose();
                if (specialFundChartControl2 != null) specialFundChartControl2.Dispose();
                if (specialFundChartControl3 != null) specialFundChartControl3.Dispose();
                if (specialFundChartControl4 != null) specialFundChartControl4.Dispose();
                if (specialFundChartControl5 != null) specialFundChartControl5.Dispose();
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.specialFundChartControl1 = new TalreRo.CustomControls.SpecialFundChartControl();
            this.specialFundChartControl2 = new TalreRo.CustomControls.SpecialFundChartControl();
            this.specialFundChartControl3 = new TalreRo.CustomControls.SpecialFundChartControl();
            this.specialFundChartControl4 = new TalreRo.CustomControls.SpecialFundChartControl();
            this.specialFundChartControl5 = new TalreRo.CustomControls.SpecialFundChartControl();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.specialFundChartControl1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.specialFundChartControl2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.specialFundChartControl3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.specialFundChartControl4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.specialFundChartControl5, 0, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(900, 1500);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // specialFundChartControl1
            // 
            this.specialFundChartControl1.Location = new System.Drawing.Point(3, 3);
            this.specialFundChartControl1.Name = "specialFundChartControl1";
            this.specialFundChartControl1.Size = new System.Drawing.Size(894, 294);
            this.specialFundChartControl1.TabIndex = 0;
            // 
            // specialFundChartControl2
            // 
            this.specialFundChartControl2.Location = new System.Drawing.Point(3, 303);
            this.specialFundChartControl2.Name = "specialFundChartControl2";
            this.specialFundChartControl2.Size = new System.Drawing.Size(894, 294);
            this.specialFundChartControl2.TabIndex = 1;
            // 
            // specialFundChartControl3
            // 
            this.specialFundChartControl3.Location = new System.Drawing.Point(3, 603);
            this.specialFundChartControl3.Name = "specialFundChartControl3";
            this.specialFundChartControl3.Size = new System.Drawing.Size(894, 294);
            this.specialFundChartControl3.TabIndex = 2;
            // 
            // specialFundChartControl4
            // 
            this.specialFundChartControl4.Location = new System.Drawing.Point(3, 903);
            this.specialFundChartControl4.Name = "specialFundChartControl4";
            this.specialFundChartControl4.Size = new System.Drawing.Size(894, 294);
            this.specialFundChartControl4.TabIndex = 3;
            // 
            // specialFundChartControl5
            // 
            this.specialFundChartControl5.Location = new System.Drawing.Point(3, 1203);
            this.specialFundChartControl5.Name = "specialFundChartControl5";
            this.specialFundChartControl5.Size = new System.Drawing.Size(894, 294);
            this.specialFundChartControl5.TabIndex = 4;
            // 
            // SpecialFundChartPannel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "SpecialFundChartPannel";
            this.Size = new System.Drawing.Size(899, 405);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private SpecialFundChartControl specialFundChartControl1;
        private SpecialFundChartControl specialFundChartControl2;
        private SpecialFundChartControl specialFundChartControl3;
        private SpecialFundChartControl specialFundChartControl4;
        private SpecialFundChartControl specialFundChartControl5;

    }
}
