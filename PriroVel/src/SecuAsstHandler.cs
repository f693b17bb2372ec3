/*
 * Declares SecuAsstHandler, a public class with no members.
 */
using System.Windows.Forms;

namespace PriroVel
{
    public class SecuAsstHandler
    {
    }
}
