namespace TalreRo.Utrol
{
    partial class SpecialTree
    {
        private System.ComponentModel.IContainer components = null;

        #region 组件设计器生成的代码

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // SpecialTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SpecialTree";
            this.Size = new System.Drawing.Size(318, 489);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
