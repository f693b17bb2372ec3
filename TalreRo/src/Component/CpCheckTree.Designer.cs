namespace TalreRo.Component
{
    partial class CpCheckTree
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private WellaNia.XtraTreeList.EMTreeList tlCheck;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if(tlCheck != null)
                    tlCheck.Dispose();

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (System.Exception ex)
            {
                TalreRo.SpecialCommon.CommonService.Log(ex);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tlCheck = new WellaNia.XtraTreeList.EMTreeList();
            ((System.ComponentModel.ISupportInitialize)(this.tlCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // tlCheck
            // 
            this.tlCheck.Dock = System.Windows.Forms .DockStyle.Fill;
            this.tlCheck.EMName = null;
            this.tlCheck.Location = new System.Drawing.Point(0, 0);
            this.tlCheck.Name = "tlCheck";
            this.tlCheck.Size = new System.Drawing.Size(520, 602);
            this.tlCheck.TabIndex = 0;
            // 
            // CpCheckTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tlCheck);
            this.Name = "CpCheckTree";
            this.Size = new System.Drawing.Size(520, 602);
            ((System.ComponentModel.ISupportInitialize)(this.tlCheck)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
