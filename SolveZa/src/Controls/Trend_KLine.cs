/*
 * Declares a callback delegate type that receives a single boolean flag.
 */
using System.Windows.Forms;
using LorreNor;

namespace SolveZa.Controls
{
    public delegate void Trend_KLine_ExpandRectangle(bool f);

}
