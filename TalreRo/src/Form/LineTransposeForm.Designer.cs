namespace TalreRo.Form
{
    partial class LineTransposeForm
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.ctrlFingleRow1 != null) this.ctrlFingleRow1.Dispose();
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                SpecialCommon.CommonService.Log(ex);
            }
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ctrlFingleRow1 = new TalreRo.Form.LineTransposeControl();
            this.SuspendLayout();
            // 
            // ctrlFingleRow1
            // 
            this.ctrlFingleRow1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctrlFingleRow1.Location = new System.Drawing.Point(0, 0);
            this.ctrlFingleRow1.Name = "ctrlFingleRow1";
            this.ctrlFingleRow1.Size = new System.Drawing.Size(518, 610);
            this.ctrlFingleRow1.TabIndex = 0;
            // 
            // LineTranspose
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(518, 610);
            this.Controls.Add(this.ctrlFingleRow1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LineTranspose";
            this.Text = "LineTranspose";
            this.ResumeLayout(false);

        }

        #endregion

        public LineTransposeControl ctrlFingleRow1;
    }
}
