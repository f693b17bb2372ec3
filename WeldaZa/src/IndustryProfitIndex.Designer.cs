using System;
using System.Collections.Generic;
using CyriTo;
using LanraVel;
using System.Collections;
using System.Windows.Forms;

namespace WeldaZa
{
    partial class IndustryProfitIndex
    {
        /// <summary> 
        /// 필수적인 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 사용중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (xtraTabControl1 != null)
                    xtraTabControl1.Dispose();
                if (xtraTabPage1 != null)
                    xtraTabPage1.Dispose();
                if (xtraTabPage2 != null)
                    xtraTabPage2.Dispose();
                if (singleIndustryControl1 != null)
                    singleIndustryControl1.Dispose();
                if (combinationIndustryControl1 != null)
                    combinationIndustryControl1.Dispose();
            }
            catch (Exception ex)
            {
                LogWriter.Write("企业绩效评价：dispose--", ex.Message + Environment.NewLine + ex.StackTrace, LogScope.Error);
            }
            if (disposing && (components != null))
            { 
                components.Dispose(); 
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 디자이너 지원에 필요한 메서드입니다. 
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.AppearanceObject appearanceObject1 = new DevExpress.Utils.AppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IndustryProfitIndex));
            DevExpress.Utils.AppearanceObject appearanceObject2 = new DevExpress.Utils.AppearanceObject();
            this.xtraTabControl1 = new CyriTo.EMTabControl();
            this.xtraTabPage1 = new CyriTo.EMTabPage();
            this.singleIndustryControl1 = new WeldaZa.SingleIndustryControl();
            this.xtraTabPage2 = new CyriTo.EMTabPage();
            this.combinationIndustryControl1 = new WeldaZa.CombinationIndustryControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage1.SuspendLayout();
            this.xtraTabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.AlwaysShowClose = false;
            this.xtraTabControl1.AlwaysShowMenuGlyph = false;
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.xtraTabControl1.HeaderPosition = CyriTo.TabHeaderPosition.Top;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.LockTabControl = false;
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage1;
            this.xtraTabControl1.SelectedTabPageIndex = 0;
            this.xtraTabControl1.Size = new System.Drawing.Size(892, 542);
            this.xtraTabControl1.TabHeaderStyle = CyriTo.TabHeaderStyle.Ex;
            this.xtraTabControl1.TabIndex = 0;
            this.xtraTabControl1.TabPages.AddRange(new CyriTo.EMTabPage[] {
            this.xtraTabPage1,
            this.xtraTabPage2});
            this.xtraTabControl1.TabPageSelectionChanged += new CyriTo.EMTabPageChangedHandler(this.xtraTabControl1_TabPageSelectionChanged);
            // 
            // xtraTabPage1
            // 
            this.xtraTabPage1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage1.Controls.Add(this.singleIndustryControl1);
            this.xtraTabPage1.IsDrawn = true;
            this.xtraTabPage1.Name = "xtraTabPage1";
            this.xtraTabPage1.Selected = true;
            this.xtraTabPage1.Size = new System.Drawing.Size(892, 522);
            this.xtraTabPage1.TabIndex = 0;
            this.xtraTabPage1.Text = "单行业数据输出";
            this.xtraTabPage1.Title = "单行业数据输出";
            // 
            // singleIndustryControl1
            // 
            this.singleIndustryControl1.Appearance = appearanceObject1;
            this.singleIndustryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.singleIndustryControl1.EMHeight = 400;
            this.singleIndustryControl1.EMName = null;
            this.singleIndustryControl1.EMWidth = 600;
            this.singleIndustryControl1.ExcelValues = null;
            this.singleIndustryControl1.GlobalProcessCmdKey = true;
            this.singleIndustryControl1.Image = null;
            this.singleIndustryControl1.Location = new System.Drawing.Point(0, 0);
            this.singleIndustryControl1.Name = "singleIndustryControl1";
            this.singleIndustryControl1.Page = null;
            // 首次提交没有 .resx：所存的 Parameters 为空表
            this.singleIndustryControl1.Parameters = new System.Collections.Hashtable();
            this.singleIndustryControl1.ResourceBaseName = null;
            this.singleIndustryControl1.Size = new System.Drawing.Size(892, 522);
            this.singleIndustryControl1.TabIndex = 0;
            // 
            // xtraTabPage2
            // 
            this.xtraTabPage2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtraTabPage2.IsDrawn = true;
            this.xtraTabPage2.Name = "xtraTabPage2";
            this.xtraTabPage2.Size = new System.Drawing.Size(892, 522);
            this.xtraTabPage2.TabIndex = 1;
            this.xtraTabPage2.Text = "组合方式数据输出";
            this.xtraTabPage2.Title = "组合方式数据输出";
            this.xtraTabPage2.BackColor = System.Drawing.Color.White;
            // 
            // combinationIndustryControl1
            // 
            this.combinationIndustryControl1.Appearance = appearanceObject2;
            this.combinationIndustryControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.combinationIndustryControl1.EMHeight = 400;
            this.combinationIndustryControl1.EMName = null;
            this.combinationIndustryControl1.EMWidth = 600;
            this.combinationIndustryControl1.ExcelValues = null;
            this.combinationIndustryControl1.GlobalProcessCmdKey = true;
            this.combinationIndustryControl1.Image = null;
            this.combinationIndustryControl1.Location = new System.Drawing.Point(0, 0);
            this.combinationIndustryControl1.Name = "combinationIndustryControl1";
            this.combinationIndustryControl1.Page = null;
            this.combinationIndustryControl1.Parameters = new System.Collections.Hashtable();
            this.combinationIndustryControl1.ResourceBaseName = null;
            this.combinationIndustryControl1.Size = new System.Drawing.Size(892, 522);
            this.combinationIndustryControl1.TabIndex = 0;
            // 
            // IndustryProfitIndex
            // 
            this.Controls.Add(this.xtraTabControl1);
            this.Name = "IndustryProfitIndex";
            this.Size = new System.Drawing.Size(892, 542);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage1.ResumeLayout(false);
            this.xtraTabPage2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private EMTabControl xtraTabControl1;
        private EMTabPage xtraTabPage1;
        private EMTabPage xtraTabPage2;
        private SingleIndustryControl singleIndustryControl1;
        private CombinationIndustryControl combinationIndustryControl1;
    }
}
