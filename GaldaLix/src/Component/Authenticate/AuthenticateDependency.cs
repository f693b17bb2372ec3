/*
 * Declares a sealed, empty class with no state or behavior.
 */
namespace GaldaLix.Component.Authenticate
{
    public sealed class AuthenticateDependency
    {
    }
}
