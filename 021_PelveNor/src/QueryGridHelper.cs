using QuateMex.DataService;
using CyriTo;
using CyriTo.EventHandler;
using QuateMex.EventHandler;
using System.Windows.Forms;
using PriroVel;

namespace PelveNor
{
    /// <summary>
    /// Empty class with no members.
    /// </summary>
    public class QueryGridHelper 
    { 
    }
}
