namespace RenreLin.UI.UserControls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class SpecialControl : UserControl
    {
        private System.ComponentModel.IContainer components;
        private SpecialStatisticWizard specialStatisticWizard1;

        private  string code=string.Empty;

        public SpecialControl(string code)
        {
            this.code = code;
            InitializeComponent();
            this.Load += new EventHandler(SpecialControl_Load);
        }
        /// <summary>
        /// SpecialControl 加载
        /// </summary>
        public void SpecialControl_Load(object sender, EventArgs e) 
        {
            this.specialStatisticWizard1.Code = code;
            this.specialStatisticWizard1.InitTreeData();
        
        }
        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
           this.specialStatisticWizard1 = new RenreLin.UI.UserControls.SpecialStatisticWizard();
            this.SuspendLayout();
            // specialStatisticWizard1 
            this.specialStatisticWizard1.Code = "";
            this.specialStatisticWizard1.Location = new System.Drawing.Point(-4, 3);
            this.specialStatisticWizard1.Name = "specialStatisticWizard1";
            this.specialStatisticWizard1.Size = new System.Drawing.Size(293, 487);
            this.specialStatisticWizard1.TabIndex = 0;
            this.specialStatisticWizard1.Dock = DockStyle.Fill;
            //SpecialControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.specialStatisticWizard1);
            this.Name = "SpecialControl";
            this.Size =new Size(295, 496);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
