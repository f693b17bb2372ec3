using System.Windows.Forms;
using TorroVan.BlockTreeList;
using QuateMex.DataService;
using DraviNix;

namespace PelveNor.BaseControl
{
    public partial class AnalysisTree : TreeListBase
    {
    }
}
