/*
 * Declares InvokeParamShow, a callback type that takes no arguments and returns nothing.
 */
namespace IxreBex.SecuFilter
{
    public delegate void InvokeParamShow();
}
