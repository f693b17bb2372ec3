using System;
using TalreRo.SpecialCommon;

namespace TalreRo.BaseControls.Items
{
    partial class SCButton
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (this.btnOk != null)
                    this.btnOk.Dispose();

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception error)
            {
                CommonService.Log(error);
            }
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOk = new WellaNia.XtraEditors.EMSimpleButton();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnOk.EMName = null;
            this.btnOk.Location = new System.Drawing.Point(0, 0);
            this.btnOk.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnOk.Name = "btnOk";
            this.btnOk.Padding = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.btnOk.Size = new System.Drawing.Size(114, 25);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "筛选数据";
            // 
            // SCButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnOk);
            this.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.Name = "SCButton";
            this.Size = new System.Drawing.Size(114, 25);
            this.Resize += new System.EventHandler(this.SCButtonResize);
            this.ResumeLayout(false);

        }
		#endregion

        public WellaNia.XtraEditors.EMSimpleButton btnOk;
	}
}
