/*
 * Supplies ExtensionAttribute so extension-method syntax works where the framework does not define
 * it.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Method)]
    sealed class ExtensionAttribute : Attribute
    {
    }
}
