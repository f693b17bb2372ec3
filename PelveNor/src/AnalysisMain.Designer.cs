namespace PelveNor
{
    partial class AnalysisMain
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

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.emSplitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.emSplitContainerControl2 = new DevExpress.XtraEditors.SplitContainerControl();
            this.analysisTree1 = new PelveNor.BaseControl.AnalysisTree();
            this.analysisMainControl = new PelveNor.BaseControl.AnalysisMainControl();
            ((System.ComponentModel.ISupportInitialize)(this.emSplitContainerControl1)).BeginInit();
            this.emSplitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.emSplitContainerControl2)).BeginInit();
            this.emSplitContainerControl2.SuspendLayout();
            this.SuspendLayout();
            // 
            // emSplitContainerControl1
            // 
            this.emSplitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emSplitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.emSplitContainerControl1.Name = "emSplitContainerControl1";
            this.emSplitContainerControl1.Panel1.Controls.Add(this.emSplitContainerControl2);
            this.emSplitContainerControl1.Panel1.Text = "Panel1";
            this.emSplitContainerControl1.Panel2.Controls.Add(this.analysisMainControl);
            this.emSplitContainerControl1.Panel2.Text = "Panel2";
            this.emSplitContainerControl1.Size = new System.Drawing.Size(1051, 612);
            this.emSplitContainerControl1.SplitterPosition = 288;
            this.emSplitContainerControl1.TabIndex = 4;
            this.emSplitContainerControl1.Text = "emSplitContainerControl1";
            // 
            // emSplitContainerControl2
            // 
            this.emSplitContainerControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emSplitContainerControl2.Horizontal = false;
            this.emSplitContainerControl2.Location = new System.Drawing.Point(0, 0);
            this.emSplitContainerControl2.Name = "emSplitContainerControl2";
            this.emSplitContainerControl2.Panel1.Controls.Add(this.analysisTree1);
            this.emSplitContainerControl2.Panel1.Text = "Panel1";
            this.emSplitContainerControl2.Panel2.Text = "Panel2";
            this.emSplitContainerControl2.Size = new System.Drawing.Size(288, 612);
            this.emSplitContainerControl2.SplitterPosition = 305;
            this.emSplitContainerControl2.TabIndex = 3;
            this.emSplitContainerControl2.Text = "emSplitContainerControl2";
            // 
            // analysisTree1
            // 
            this.analysisTree1.AnalysisUrlParameters = null;
            this.analysisTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisTree1.EmColumnCaption = "指标树";
            this.analysisTree1.EmDataMember = "Name";
            this.analysisTree1.EmDataSource = null;
            this.analysisTree1.EmFilterDataSource = null;
            this.analysisTree1.EmFilterFormNoticeText = "输入指标名称:";
            this.analysisTree1.EmIsShowFilterBar = true;
            this.analysisTree1.EmKeyFieldCategory = "Category";
            this.analysisTree1.EmKeyFieldName = "ID";
            this.analysisTree1.EmParentFieldName = "ParentID";
            this.analysisTree1.Location = new System.Drawing.Point(0, 0);
            this.analysisTree1.Name = "analysisTree1";
            this.analysisTree1.Size = new System.Drawing.Size(288, 305);
            this.analysisTree1.TabIndex = 0;
            // 
            // analysisMainControl
            // 
            this.analysisMainControl.AnalysisModuleList = null;
            this.analysisMainControl.AnalysisUrlParameters = null;
            this.analysisMainControl.CalcGridAllData = null;
            this.analysisMainControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.analysisMainControl.IsCalculation = false;
            this.analysisMainControl.Location = new System.Drawing.Point(1, 0);
            this.analysisMainControl.Margin = new System.Windows.Forms.Padding(0);
            this.analysisMainControl.Name = "analysisMainControl";
            this.analysisMainControl.SelectedColumn = null;
            this.analysisMainControl.Size = new System.Drawing.Size(800, 537);
            this.analysisMainControl.TabIndex = 0;
            // 
            // AnalysisMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.emSplitContainerControl1);
            this.Name = "AnalysisMain";
            this.Size = new System.Drawing.Size(1051, 612);
            this.Load += new System.EventHandler(this.FrmMainLoad);
            ((System.ComponentModel.ISupportInitialize)(this.emSplitContainerControl1)).EndInit();
            this.emSplitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.emSplitContainerControl2)).EndInit();
            this.emSplitContainerControl2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl emSplitContainerControl1;
        private DevExpress.XtraEditors.SplitContainerControl emSplitContainerControl2;
        private PelveNor.BaseControl.AnalysisMainControl analysisMainControl;
        private PelveNor.BaseControl.AnalysisTree analysisTree1;
    }
}
