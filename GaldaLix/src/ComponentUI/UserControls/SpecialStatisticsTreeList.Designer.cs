namespace GaldaLix.ComponentUI.UserControls
{
    partial class SpecialStatisticsTreeList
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
            this.threeStateOfficeTree1 = new GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree();
            this.SuspendLayout();
            // 
            // threeStateOfficeTree1
            // 
            this.threeStateOfficeTree1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.threeStateOfficeTree1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.threeStateOfficeTree1.IsShowCheckBox1 = false;
            this.threeStateOfficeTree1.Location = new System.Drawing.Point(0, 0);
            this.threeStateOfficeTree1.Name = "threeStateOfficeTree1";
            this.threeStateOfficeTree1.Size = new System.Drawing.Size(247, 410);
            this.threeStateOfficeTree1.TabIndex = 0;
            this.threeStateOfficeTree1.TriStateStyleProperty = GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree.TriStateStyles.Standard;
            this.threeStateOfficeTree1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.threeStateOfficeTree1_NodeMouseClick);
            // 
            // SpecialStatisticsTreeList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.threeStateOfficeTree1);
            this.Name = "SpecialStatisticsTreeList";
            this.Size = new System.Drawing.Size(247, 410);
            this.ResumeLayout(false);

        }

        #endregion

        private GaldaLix.ComponentUI.UserControls.ThreeStateOfficeTree threeStateOfficeTree1;

    }
}
