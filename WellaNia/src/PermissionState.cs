/*
 * Defines a three-valued state whose default member is None.
 */
namespace WellaNia
{
    public enum PermissionState
    {
        None,
        VT,
        VF
    }
}
