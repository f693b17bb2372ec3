namespace GaldaLix.ComponentUI.UserControls
{
    partial class Control_IndexTreeViewNew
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
            this.components = new System.ComponentModel.Container();
            this.treeView1 = new GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(262, 417);
            this.treeView1.TabIndex = 0;
            this.treeView1.TriStateStyleProperty = GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree.TriStateStyles.Standard;
            // 
            // Control_IndexTreeViewNew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeView1);
            this.Name = "Control_IndexTreeViewNew";
            this.Size = new System.Drawing.Size(262, 417);
            this.ResumeLayout(false);

        }

        #endregion

        public ThreeStateOfficeTree treeView1;
    }
}
