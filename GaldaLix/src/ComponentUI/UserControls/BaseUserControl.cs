/*
 * A WinForms user control base that holds a parameter's description name, type and default value,
 * and raises a completion event with ParameterCompletedEventArgs when
 * OnParameterCompletedEventHandler is called. The constructor gives the type and default fresh
 * objects. Subclasses override InitEvents and InitializeData, which do nothing here.
 */
using System;
using System.Windows.Forms;
using LanraVel;
using BrisaTia.Entity;
using BrisaTia.Entity.EventArgs;

namespace GaldaLix.ComponentUI.UserControls
{
    public class BaseUserControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;

        public BaseUserControl()
        {
            InitializeComponent();
            // DataType and DefaultValue start non-null, so they need no null check unless a caller
            // later sets them to null.
            DataType = new ObjectParamter();
            DefaultValue = new ReturnItem();
        }

        #region 自定义事件
        /// <summary>
        /// 参数选择完成事件
        /// </summary>
        public event EventHandler ParameterCompletedEventHandler;

        public virtual void OnParameterCompletedEventHandler(ParameterCompletedEventArgs e)
        {
            // With no subscribers the handler is null, and the call does nothing.
            if (ParameterCompletedEventHandler != null)
            {
                ParameterCompletedEventHandler(this, e);
            }
        }
        #endregion

        #region 自定义属性

        private string descriptionName;
        public string DescriptionName
        {
            get { return descriptionName; }
            set { descriptionName = value; }
        }

        /// <summary>
        /// 参数类型
        /// </summary>
        private ObjectParamter dataType;
        public ObjectParamter DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }

        /// <summary>
        /// 参数默认值
        /// </summary>
        private ReturnItem defaultValue;
        public ReturnItem DefaultValue
        {
            get { return defaultValue; }
            set { defaultValue = value; }
        }

        #endregion

        public virtual void InitEvents()
        {

        }

        public virtual void InitializeData(ObjectParamter _objParam)
        {

        }

        /// <summary>
        /// Releases the designer container only on explicit disposal, then always lets the base
        /// class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Suspending layout applies the font-based autoscaling and the 327 by 252 default size
        /// together.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BaseUserControl";
            this.Size = new System.Drawing.Size(327, 252);
            this.ResumeLayout(false);
        }
    }
}
