/*
 * Exception that wraps a causing exception together with a message.
 */
using System;

namespace MelbeVex.Infrastructure.Exception
{
    /// <summary>
    /// Fully qualified because a bare Exception here would resolve to the enclosing namespace.
    /// </summary>
    public class ListToolStarterException : System.Exception
    {
        public ListToolStarterException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
