/*
 * Declares QueryGridHelper as an empty public class with no members.
 */
using QuateMex.DataService;
using CyriTo;
using System.Windows.Forms;
using PriroVel;

namespace PelveNor
{
    public class QueryGridHelper 
    { 
    }
}
