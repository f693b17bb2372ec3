// Stand-in for DevExpress, written from the callers in the first commit (they derive from it and set its
// paint styles): a form that carries a ribbon; a plain WinForms form here.
using System.Windows.Forms;

namespace DevExpress.XtraBars.Ribbon
{
    public class RibbonForm : Form
    {
        public RibbonForm()
        {
        }
    }
}
