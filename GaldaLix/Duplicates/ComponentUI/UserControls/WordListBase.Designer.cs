namespace GaldaLix.ComponentUI.UserControls
{
    partial class WordListBase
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
            this.filterForm1 = new GaldaLix.ComponentUI.UserControls.FilterForm();
            this.treeList = new WellaNia.XtraTreeList.EMTreeList();
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).BeginInit();
            this.SuspendLayout();
            // 
            // filterForm1
            // 
            this.filterForm1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.filterForm1.FilterText = null;
            this.filterForm1.Location = new System.Drawing.Point(0, 333);
            this.filterForm1.Name = "filterForm1";
            this.filterForm1.Size = new System.Drawing.Size(244, 29);
            this.filterForm1.TabIndex = 1;
            // 
            // treeList
            // 
            this.treeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeList.EMName = null;
            this.treeList.Location = new System.Drawing.Point(0, 0);
            this.treeList.Name = "treeList";
            this.treeList.OptionsBehavior.Editable = false;//不可以编辑
            this.treeList.OptionsBehavior.PopulateServiceColumns = true;
            this.treeList.OptionsPrint.AutoWidth = false;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowIndentAsRowStyle = true;
            this.treeList.OptionsView.ShowIndicator = false;
            this.treeList.OptionsView.ShowVertLines = false;
            this.treeList.RootValue = 2;
            this.treeList.Size = new System.Drawing.Size(244, 333);
            this.treeList.TabIndex = 2;
            this.treeList.BeforeCheckNode += new DevExpress.XtraTreeList.CheckNodeEventHandler(this.TreeListBeforeCheckNode);
            this.treeList.AfterCheckNode += new DevExpress.XtraTreeList.NodeEventHandler(this.TreeListAfterCheckNode);
            this.treeList.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.TreeListCustomDrawNodeCell);
            this.treeList.CustomDrawNodeCheckBox += new DevExpress.XtraTreeList.CustomDrawNodeCheckBoxEventHandler(this.TreeListCustomDrawNodeCheckBox);
            this.treeList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TreeListMouseClick);
            this.treeList.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.TreeListMouseDoubleClick);
            this.treeList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TreeListMouseUp);
            // 
            // WordListBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeList);
            this.Controls.Add(this.filterForm1);
            this.Name = "WordListBase";
            this.Size = new System.Drawing.Size(244, 362);
            ((System.ComponentModel.ISupportInitialize)(this.treeList)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        public GaldaLix.ComponentUI.UserControls.FilterForm filterForm1;
        public WellaNia.XtraTreeList.EMTreeList treeList;
    }
}
