/*
 * An attribute type deriving from EMAttribute that declares no members.
 */
using SydeVel;


namespace TalreRo.SpecialAttribute
{
    public class VaildPropertyAttribute : EMAttribute
    {
        public VaildPropertyAttribute()
        {

        }
    }
}
