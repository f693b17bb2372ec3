/*
 * Declares an internal class with no members, state or behavior.
 */
using GalraNix.Entity;
using BrisaTia.Dao;

namespace GaldaLix.OfficeComponent
{
    class OfficeComponentTypeBLL
    {
    }
}
