/*
 * Declares an empty internal class whose only member is a constructor.
 */
namespace ZentaTix
{
    internal class BaseCustControl
    {
        public BaseCustControl()
        {
        }
    }
}
