/*
 * Declares an empty internal class that has no members or behavior.
 */
using ZalroVo.Utility;
using ZalroVo.Model.Entity;
using LanraVel;

namespace ZalroVo.BLL
{
    internal class PendingIndicatorTreeBLL
    {
    }
}
