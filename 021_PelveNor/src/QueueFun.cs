using System.Windows.Forms;
using WellaNia.DataGridView;
using LanraVel.Cache;
using LanraVel.Process;
using QuateMex.DataService;
using QuateMex.DataCenter;
using PriroVel;
using CyriTo;
using EmWindowFunMag;
using EmWindowFunMag.IndicatorDataCenter;

namespace PelveNor
{
    /// <summary>
    /// Empty class with no members.
    /// </summary>
    public class QueueFun
    {
    }
}
