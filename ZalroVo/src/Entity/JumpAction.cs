/*
 * Two constants; Na is 0 and so the default value.
 */
namespace ZalroVo.Entity
{
    public enum JumpAction
    {
        MyIndicator = 1,
        Na = 0
    }
}
