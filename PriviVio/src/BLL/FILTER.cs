/*
 * Enumerates filter kinds, each with an explicit integer value starting at zero.
 */
using LanraVel;

namespace PriviVio.BLL
{
    public enum FILTER
    {
        DEFAULT = 0,
        DENGYU = 1,
        IN = 2,
    }
}
