// Stand-in for DevExpress (not available here), written from the callers in the first commit.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// Common base of the editors (BaseEdit derives from it); callers hold editors of different kinds by this type.
    /// </summary>
    public class BaseControl : Control
    {
    }
}
