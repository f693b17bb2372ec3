/*
 * An internal class with no state and only an empty public constructor.
 */
namespace ZalroVo.BLL
{
    internal class PendingIndicatorBLL
    {
        public PendingIndicatorBLL()
        {
        }
    }
}
