using System;
using TalreRo.SpecialCommon;

namespace TalreRo.Component
{
    public class ShowInfoForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;

        public ShowInfoForm()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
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

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "ShowInfoForm";
        }

        #endregion
    }
}
