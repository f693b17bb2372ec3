using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace RenmeDor
{
    partial class InterestRateSwapLastest
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.pcLiLv_Lastest = new RenmeDor.PopupControl();
            this.pcQiXian_Lastest = new RenmeDor.PopupControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.ucGridTableView_Lastest = new RenmeDor.UCGridTableView();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.pcLiLv_Lastest);
            this.panelControl1.Controls.Add(this.pcQiXian_Lastest);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(837, 27);
            this.panelControl1.TabIndex = 4;
            // 
            // pcLiLv_Lastest
            // 
            this.pcLiLv_Lastest.DefaultText = null;
            this.pcLiLv_Lastest.Location = new System.Drawing.Point(63, 4);
            this.pcLiLv_Lastest.Name = "pcLiLv_Lastest";
            this.pcLiLv_Lastest.Size = new System.Drawing.Size(120, 18);
            this.pcLiLv_Lastest.TabIndex = 1;
            this.pcLiLv_Lastest.ValueString = "全部";
            // 
            // pcQiXian_Lastest
            // 
            this.pcQiXian_Lastest.DefaultText = null;
            this.pcQiXian_Lastest.Location = new System.Drawing.Point(227, 4);
            this.pcQiXian_Lastest.Name = "pcQiXian_Lastest";
            this.pcQiXian_Lastest.Size = new System.Drawing.Size(86, 18);
            this.pcQiXian_Lastest.TabIndex = 1;
            this.pcQiXian_Lastest.ValueString = "全部";
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(5, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "参考利率";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(193, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(24, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "期限";
            // 
            // ucGridTableView_Lastest
            // 
            this.ucGridTableView_Lastest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView_Lastest.GridControl = null;
            this.ucGridTableView_Lastest.GridView = null;
            this.ucGridTableView_Lastest.Location = new System.Drawing.Point(0, 27);
            this.ucGridTableView_Lastest.Name = "ucGridTableView_Lastest";
            this.ucGridTableView_Lastest.Size = new System.Drawing.Size(837, 511);
            this.ucGridTableView_Lastest.TabIndex = 5;
            // 
            // InterestRateSwapLastest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucGridTableView_Lastest);
            this.Controls.Add(this.panelControl1);
            this.Name = "InterestRateSwapLastest";
            this.Size = new System.Drawing.Size(837, 538);
            this.Load += new System.EventHandler(this.InterestRateSwapLastest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private PanelControl panelControl1;
        private LabelControl labelControl1;
        private PopupControl pcLiLv_Lastest;
        private PopupControl pcQiXian_Lastest;
        private LabelControl labelControl2;
        private UCGridTableView ucGridTableView_Lastest;
    }
}
