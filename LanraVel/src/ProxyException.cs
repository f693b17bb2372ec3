/*
 * Declares an exception type with Exception's three standard constructors, so callers can catch it
 * apart from other errors.
 */
namespace LanraVel
{
    using System;

    public class ProxyException : Exception
    {
        public ProxyException()
        {
        }

        public ProxyException(string message)
            : base(message)
        {
        }

        public ProxyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
