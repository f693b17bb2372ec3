namespace RenreLin.UI.UserControls
{
    partial class SpecialControl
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.specialStatisticWizard1 = new RenreLin.UI.UserControls.SpecialStatisticWizard();
            this.SuspendLayout();
           
            this.specialStatisticWizard1.Code = "";
            this.specialStatisticWizard1.Location = new System.Drawing.Point(-4, 3);
            this.specialStatisticWizard1.Name = "specialStatisticWizard1";
            this.specialStatisticWizard1.Size = new System.Drawing.Size(293, 487);
            this.specialStatisticWizard1.TabIndex = 0;
            this.specialStatisticWizard1.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // SpecialControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.specialStatisticWizard1);
            this.Name = "SpecialControl";
            this.Size = new System.Drawing.Size(295, 496);
            this.ResumeLayout(false);

        }

        #endregion

        private SpecialStatisticWizard specialStatisticWizard1;
    }
}
