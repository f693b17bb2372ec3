/*
 * A TreeListBase subclass whose designer setup hides the inherited filterForm1 and sets font-based
 * autoscaling. Apart from that, it only disposes its own components container.
 */
using System.ComponentModel;
using System.Windows.Forms;
using TorroVan.BlockTreeList;
using LanraVel.Service.Entitys;
using TalreRo.SpecialEntity;

namespace TalreRo.Utrol
{
    public partial class SpecialTreeListBase : TreeListBase
    {
        public SpecialTreeListBase()
        {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when disposing is true, and the base
            // always gets the call.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // filterForm1
            //
            this.filterForm1.Visible = false;
            //
            // SpecialTreeListBase
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "SpecialTreeListBase";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
