/*
 * Hosts a BBSContainer inside a Windows Forms control. The constructor creates the container,
 * points its ParentControl back at this control and registers it in the inherited ControlBases
 * list. After that, each size change copies the control's client rectangle onto the container,
 * when one exists.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.Controls
{
    public class CtrlBbsShow : SolveZa.Base.CtrlCommon
    {
        private IContainer components = null;
        private readonly SolveZa.BBS.BBSContainer _container = null;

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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改 
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CtrlBbsShow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "CtrlBbsShow";
            this.ResumeLayout(false);
        }
        #endregion

        public CtrlBbsShow()
        {
            try
            {
                InitializeComponent();
                _container = new SolveZa.BBS.BBSContainer();
                _container.ParentControl = this;
                ControlBases.Add(_container);
            }
            catch (Exception ex)
            {
                // Construction failures are only logged by message, so the control can be left
                // with no container; OnSizeChanged checks for null to cover that case.
                LorreNor.LogUtilities.LogMessage(ex.Message);
            }
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_container != null)
            {
                _container.ClientRectangle = ClientRectangle;
            }
        }


    }
}
