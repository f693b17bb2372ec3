using System;
using TalreRo.SpecialCommon;

namespace TalreRo.BaseControls.Items.InvestmentMarket
{
    public partial class BarChartControlUnit
    {
        #region 系统公共属性

        /// <summary>
        /// 公共查询栏
        /// </summary>
        public SCSerchBar ScSearchBar = new SCSerchBar();

        #endregion

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.panelControl1 != null)
                    this.panelControl1.Dispose();
                if (this.comboBox1 != null)
                    this.comboBox1.Dispose();
                if (this.label1 != null)
                    this.label1.Dispose();
                if (this.chartControl1 != null)
                    this.chartControl1.Dispose();
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.comboBox1 = new WellaNia.XtraEditors.EMComboBoxEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.chartControl1 = new EmGraph.EMChart.EMChart();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = CommonService.SetBackColor();
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Controls.Add(this.comboBox1);
            this.panelControl1.Controls.Add(this.label1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(500, 25);
            this.panelControl1.TabIndex = 1;
            // 
            // comboBox1
            // 
            this.comboBox1.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBox1.Properties.Items.AddRange(new object[] {
            "全部"});
            this.comboBox1.Location = new System.Drawing.Point(69, 5);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(121, 19);
            this.comboBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 11);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // chartControl1
            // 
            this.chartControl1.IsCutomerShapZoomingWithChart = false;
            this.chartControl1.ChartTitle.IsVisible = false;
            this.chartControl1.IsEnableHZoom = false;
            this.chartControl1.IsEnableVZoom = false;
            this.chartControl1.IsEnableWheelZoom = false;
            this.chartControl1.IsLogarithmic = false;
            this.chartControl1.IsScientificNotation = false;
            this.chartControl1.IsShowLegend = false;
            this.chartControl1.IsShowLegendCheckBox = true;
            this.chartControl1.IsShowPointValues = true;
            this.chartControl1.IsShowToolbar = false;
            this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chartControl1.Location = new System.Drawing.Point(0, 25);
            this.chartControl1.Name = "chartControl1";
            this.chartControl1.Size = new System.Drawing.Size(500, 310);
            this.chartControl1.TabIndex = 2;
            // 
            // Label
            // 
            Label.BackColor = System.Drawing.Color.Transparent;
            //
            // BarChartControlUnit
            //
            panelControl1.BackColor = CommonService.SetBackColor();
            this.BackColor = CommonService.SetBackColor();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chartControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "BarChartControlUnit";
            this.Size = new System.Drawing.Size(500, 335);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private WellaNia.XtraEditors.EMComboBoxEdit comboBox1;
        private System.Windows.Forms.Label label1;
        private EmGraph.EMChart.EMChart chartControl1;

    }
}
