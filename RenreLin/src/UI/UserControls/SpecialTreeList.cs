using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalreRo.Utrol;
using DevExpress.XtraTreeList;
using CyriTo;

namespace RenreLin.UI.UserControls
{
    /// <summary>
    /// 用于在Excel("设置报表/公式参数"面板，"指标浏览器"面板)中指标的选择
    /// </summary>
    public class SpecialTreeList : SpecialBlockTreeList
    {
       
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            // Components are released only when disposing is true. On the finalizer path, managed
            // objects must not be touched.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            //
            // SpecialTreeList
            //
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        public SpecialTreeList(): base()
        {
            // Creates the container that Dispose releases and sets font-based auto scaling.
            InitializeComponent();
        }
    }
}
