using System.Windows.Forms;
using TorroVan.BlockTreeList;
using QuateMex.DataService;
using DraviNix;
using QuateMex.EventHandler;

namespace PelveNor.BaseControl
{
    public partial class AnalysisTree : TreeListBase
    {
    }
}
