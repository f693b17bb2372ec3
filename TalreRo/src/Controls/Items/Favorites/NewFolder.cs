/*
 * Hosts the designer-built new-folder form, whose name box, location combo and buttons are public.
 */
using System.Windows.Forms;
using TalreRo.CustomControls;
using TalreRo.CustomControls.Common;
using TalreRo.SpecialEntity;
namespace TalreRo.Controls.Items.Favorites
{
    public partial class NewFolder : UserControl
    {
        public NewFolder()
        {
            InitializeComponent();
        }
    }
}
