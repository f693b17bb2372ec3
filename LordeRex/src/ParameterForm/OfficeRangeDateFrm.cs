using System.Windows.Forms;
using LordeRex.Entity;

namespace LordeRex.ParameterForm
{
    public partial class OfficeRangeDateFrm : BaseUserControl
    {

    }
}
