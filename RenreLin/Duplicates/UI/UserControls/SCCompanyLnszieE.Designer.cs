namespace RenreLin.UI.UserControls
{
    partial class SCCompanyLnszieE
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCCompanyLnszieE));
            this.SuspendLayout();
            // 
            // SCCompanyLnszieE
            // 
            this.Appearance.BackColor = System.Drawing.Color.FromArgb(227, 229, 232);
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DefaultFilter = ((System.Collections.Generic.Dictionary<string, object>)(resources.GetObject("$this.DefaultFilter")));
            this.Name = "SCCompanyLnszieE";
            this.Size = new System.Drawing.Size(301, 148);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SCCompanyLnszieE_Paint);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
