/*
 * Declares an empty sealed class with no members or behavior.
 */
using GaldaLix.Factory;
using EmOfficeInterface;
using GalraNix.Globals;

namespace GaldaLix.Component.Authenticate
{
    public sealed class AuthenticateDependency
	{
	

	}
}
