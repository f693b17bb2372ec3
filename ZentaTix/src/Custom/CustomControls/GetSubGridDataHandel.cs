/*
 * Declares a delegate that takes a CalIndexArgument and returns a DataTable.
 */
using System.Data;
using LanraVel;

namespace ZentaTix.Custom.CustomControls
{
    public delegate DataTable GetSubGridDataHandel(LanraVel.CalIndexArgument indexCode);
}
