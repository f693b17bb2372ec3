/*
 * Declares a member that takes a CoderPropID array and an object array.
 */
namespace ZenraBex.SevenZip
{
    public interface ISetCoderProperties
    {
        void SetCoderProperties(CoderPropID[] propIDs, object[] properties);
    }
}
