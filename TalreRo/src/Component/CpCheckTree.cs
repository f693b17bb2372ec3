/*
 * A user control whose whole surface is the designer-built tree list docked to fill it.
 */
namespace TalreRo.Component
{
    public partial class CpCheckTree : WellaNia.XtraEditors.EMUserControl
    {
        public CpCheckTree()
        {
            InitializeComponent();
        }
    }
}
