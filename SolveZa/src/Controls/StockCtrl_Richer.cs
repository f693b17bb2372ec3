using System.Windows.Forms;
using LorreNor;

namespace SolveZa.Controls
{
    //事件委托

    public delegate void CustStockIdChangedHandler(string sectorid);
}
