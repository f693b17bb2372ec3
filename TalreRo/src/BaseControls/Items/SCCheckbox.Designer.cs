using System;
namespace TalreRo.BaseControls.Items
{
    partial class SCCheckbox
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// SCCheckbox复选框内容。
        /// </summary>
        public WellaNia.XtraEditors.EMCheckEdit cbInfo;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.cbInfo != null)
                {
                    this.cbInfo.Dispose();
                }
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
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
            this.cbInfo = new WellaNia.XtraEditors.EMCheckEdit();
            ((System.ComponentModel.ISupportInitialize)(this.cbInfo.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // cbInfo
            // 
            this.cbInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbInfo.EMName = null;
            this.cbInfo.Location = new System.Drawing.Point(0, 0);
            this.cbInfo.Margin = new System.Windows.Forms.Padding(0);
            this.cbInfo.Name = "cbInfo";
            this.cbInfo.Size = new System.Drawing.Size(215, 19);
            this.cbInfo.TabIndex = 1;
            // 
            // SCCheckbox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cbInfo);
            this.Name = "SCCheckbox";
            this.Size = new System.Drawing.Size(215, 24);
            ((System.ComponentModel.ISupportInitialize)(this.cbInfo.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
