/*
 * An internal contract that takes an AppenderElement in Init and message strings in Write.
 */
namespace ZenraBex
{
    internal interface IAppender
    {
        void Init(AppenderElement element);

        void Write(string message);
    }
}
