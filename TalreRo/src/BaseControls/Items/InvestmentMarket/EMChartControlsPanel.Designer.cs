using System;
using System.Windows.Forms;

namespace TalreRo.BaseControls.Items.InvestmentMarket
{
    partial class EMChartControlsPanel
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (tableLayoutPanel1 != null)
                {
                    tableLayoutPanel1.Dispose();
                }
                if (emChartControlUnit5 != null)
                {
                    emChartControlUnit5.Dispose();
                }
                if (emChartControlUnit4 != null)
                {
                    emChartControlUnit4.Dispose();
                }
                if (emChartControlUnit3 != null)
                {
                    emChartControlUnit3.Dispose();
                }
                if (emChartControlUnit2 != null)
                {
                    emChartControlUnit2.Dispose();
                }
                if (emChartControlUnit1 != null)
                {
                    emChartControlUnit1.Dispose();
                }
                if (scSerchBar1 != null)
                {
                    scSerchBar1.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                TalreRo.SpecialCommon.CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.emChartControlUnit5 = new EMChartControlUnit();
            this.emChartControlUnit4 = new EMChartControlUnit();
            this.emChartControlUnit3 = new EMChartControlUnit();
            this.emChartControlUnit2 = new EMChartControlUnit();
            this.emChartControlUnit1 = new EMChartControlUnit();
            this.scSerchBar1 = new SCSerchBar();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.emChartControlUnit5, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.emChartControlUnit4, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.emChartControlUnit3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.emChartControlUnit2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.emChartControlUnit1, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1006, 1535);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // emChartControlUnit5
            // 
            this.emChartControlUnit5.BackColor = System.Drawing.SystemColors.Control;
            this.emChartControlUnit5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emChartControlUnit5.Location = new System.Drawing.Point(3, 1231);
            this.emChartControlUnit5.Name = "emChartControlUnit5";
            this.emChartControlUnit5.Size = new System.Drawing.Size(1000, 301);
            this.emChartControlUnit5.TabIndex = 4;
            // 
            // emChartControlUnit4
            // 
            this.emChartControlUnit4.BackColor = System.Drawing.SystemColors.Control;
            this.emChartControlUnit4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emChartControlUnit4.Location = new System.Drawing.Point(3, 924);
            this.emChartControlUnit4.Name = "emChartControlUnit4";
            this.emChartControlUnit4.Size = new System.Drawing.Size(1000, 301);
            this.emChartControlUnit4.TabIndex = 3;
            // 
            // emChartControlUnit3
            // 
            this.emChartControlUnit3.BackColor = System.Drawing.SystemColors.Control;
            this.emChartControlUnit3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emChartControlUnit3.Location = new System.Drawing.Point(3, 617);
            this.emChartControlUnit3.Name = "emChartControlUnit3";
            this.emChartControlUnit3.Size = new System.Drawing.Size(1000, 301);
            this.emChartControlUnit3.TabIndex = 2;
            // 
            // emChartControlUnit2
            // 
            this.emChartControlUnit2.BackColor = System.Drawing.SystemColors.Control;
            this.emChartControlUnit2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emChartControlUnit2.Location = new System.Drawing.Point(3, 310);
            this.emChartControlUnit2.Name = "emChartControlUnit2";
            this.emChartControlUnit2.Size = new System.Drawing.Size(1000, 301);
            this.emChartControlUnit2.TabIndex = 1;
            // 
            // emChartControlUnit1
            // 
            this.emChartControlUnit1.BackColor = System.Drawing.SystemColors.Control;
            this.emChartControlUnit1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emChartControlUnit1.Location = new System.Drawing.Point(3, 3);
            this.emChartControlUnit1.Name = "emChartControlUnit1";
            this.emChartControlUnit1.Size = new System.Drawing.Size(1000, 301);
            this.emChartControlUnit1.TabIndex = 0;
            // 
            // scSerchBar1
            // 
            this.scSerchBar1.Dock = System.Windows.Forms.DockStyle.None;
            this.scSerchBar1.Location = new System.Drawing.Point(0, 0);
            this.scSerchBar1.Name = "scSerchBar1";
            this.scSerchBar1.Size = new System.Drawing.Size(1006, 28);
            this.scSerchBar1.TabIndex = 1;
            // 
            // EMChartControlsPanel
            // 
            this.BackColor = TalreRo.SpecialCommon.CommonService.SetBackColor();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = false;
            this.AutoScrollMinSize = new System.Drawing.Size(892, 0);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.scSerchBar1);
            this.Name = "EMChartControlsPanel";
            this.Size = new System.Drawing.Size(785, 165);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private EMChartControlUnit emChartControlUnit5;
        private EMChartControlUnit emChartControlUnit4;
        private EMChartControlUnit emChartControlUnit3;
        private EMChartControlUnit emChartControlUnit2;
        private EMChartControlUnit emChartControlUnit1;
        private SCSerchBar scSerchBar1;
    }
}
