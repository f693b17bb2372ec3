using LanraVel;
using SolveZa;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using ZenraBex;

namespace RenmeDor
{
    partial class BondForwardLastest : ThreadQueryClass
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
            isThreadContinueWork = false;

            try
            {
                #region 释放资源

                if (this.last_Source != null)
                {
                    last_Source.Dispose();
                    last_Source = null;
                }

                if (this.panelControl1 != null)
                    this.panelControl1.Dispose();
                if (this.pcbTradeType_New != null)
                    this.pcbTradeType_New.Dispose();
                if (this.cmbQuoteType_New != null)
                    this.cmbQuoteType_New.Dispose();
                if (this.labelControl2 != null)
                    this.labelControl2.Dispose();
                if (this.labelControl1 != null)
                    this.labelControl1.Dispose();
                if (this.ucGridTableView_Lastest != null)
                    this.ucGridTableView_Lastest.Dispose();

                #endregion

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception err)
            {
                LanraVel.LogWriter.Write("债券", "初始化错误：" + err.Message + "\r\n" + err.StackTrace, LogScope.Error);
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
            this.pcbTradeType_New = new RenmeDor.PopupControl();
            this.cmbQuoteType_New = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.ucGridTableView_Lastest = new RenmeDor.UCGridTableView();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbQuoteType_New.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelControl1.Controls.Add(this.pcbTradeType_New);
            this.panelControl1.Controls.Add(this.cmbQuoteType_New);
            this.panelControl1.Controls.Add(this.labelControl2);
            this.panelControl1.Controls.Add(this.labelControl1);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(833, 27);
            this.panelControl1.TabIndex = 1;
            // 
            // pcbTradeType_New
            // 
            this.pcbTradeType_New.DefaultText = null;
            this.pcbTradeType_New.Location = new System.Drawing.Point(62, 4);
            this.pcbTradeType_New.Name = "pcbTradeType_New";
            this.pcbTradeType_New.Size = new System.Drawing.Size(100, 21);
            this.pcbTradeType_New.TabIndex = 2;
            this.pcbTradeType_New.ValueString = "全部";
            // 
            // cmbQuoteType_New
            // 
            this.cmbQuoteType_New.EditValue = "净价";
            this.cmbQuoteType_New.Location = new System.Drawing.Point(230, 4);
            this.cmbQuoteType_New.Name = "cmbQuoteType_New";
            this.cmbQuoteType_New.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbQuoteType_New.Properties.Items.AddRange(new object[] {
            "净价",
            "收益率",
            "全部"});
            this.cmbQuoteType_New.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbQuoteType_New.Size = new System.Drawing.Size(86, 21);
            this.cmbQuoteType_New.TabIndex = 1;
            this.cmbQuoteType_New.SelectedIndexChanged += new System.EventHandler(this.cmbQuoteType_New_SelectedIndexChanged);
            // 
            // labelControl2
            // 
            this.labelControl2.Location = new System.Drawing.Point(172, 7);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(48, 14);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "报价方式";
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(4, 7);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(48, 14);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "交易品种";
            // 
            // ucGridTableView_Lastest
            // 
            this.ucGridTableView_Lastest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ucGridTableView_Lastest.GridControl = null;
            this.ucGridTableView_Lastest.GridView = null;
            this.ucGridTableView_Lastest.Location = new System.Drawing.Point(0, 27);
            this.ucGridTableView_Lastest.Name = "ucGridTableView_Lastest";
            this.ucGridTableView_Lastest.Size = new System.Drawing.Size(833, 488);
            this.ucGridTableView_Lastest.TabIndex = 2;
            // 
            // BondForwardLastest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ucGridTableView_Lastest);
            this.Controls.Add(this.panelControl1);
            this.Name = "BondForwardLastest";
            this.Size = new System.Drawing.Size(833, 515);
            this.Load += new System.EventHandler(this.BondForwardLastest_Load);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbQuoteType_New.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PanelControl panelControl1;
        private PopupControl pcbTradeType_New;
        private DevExpress.XtraEditors.ComboBoxEdit cmbQuoteType_New;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private UCGridTableView ucGridTableView_Lastest;
    }
}
