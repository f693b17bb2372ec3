/*
 * Exception type that wraps an underlying error with a descriptive message.
 */
using System;

namespace GalraNix.Helper
{
    public class GFXConversionException : Exception
    {
        public GFXConversionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
