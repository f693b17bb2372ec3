/*
 * An empty DevExpress XtraUserControl whose only behaviour is the designer setup and the standard
 * disposal of its components container.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using TalreRo.SpecialCommon;
using DevExpress.XtraTreeList.Nodes;

namespace TalreRo.Utrol
{
    public partial class SpecialTree : DevExpress.XtraEditors.XtraUserControl
    {
        public SpecialTree()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
