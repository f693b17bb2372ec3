/*
 * Declares QueueFun as an empty public class with no members.
 */
using System.Windows.Forms;
using QuateMex.DataService;
using PriroVel;
using CyriTo;

namespace PelveNor
{
    public class QueueFun
    {
    }
}
