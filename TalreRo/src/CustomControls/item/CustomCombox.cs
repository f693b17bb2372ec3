/*
 * A user control that pairs a DevExpress label with a combo box editor. SetText sets the label's
 * caption, and Dispose logs any exception raised while releasing components or the base control
 * instead of rethrowing it.
 */
using System;
using System.Windows.Forms;
using TalreRo.SpecialCommon;
using DevExpress.XtraEditors.Controls;

namespace TalreRo.CustomControls.item
{
    public partial class CustomCombox : UserControl
    {
        public CustomCombox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化中文标签内容
        /// </summary>
        public void SetText(string text)
        {
            this.labelControl1.Text = text;
        }

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception ex)
            {
                CommonService.Log(ex);
            }
        }
    }
}
