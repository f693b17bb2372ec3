/*
 * Provides a UserControl base that creates an empty component container, scales by font and
 * disposes that container together with the control when disposed.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace GaldaLix.ComponentUI.UserControls
{
    public class BlockControlBase : UserControl
    {
        private IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            this.AutoScaleMode = AutoScaleMode.Font;
        }

        public BlockControlBase()
        {
            InitializeComponent();
        }
    }
}
