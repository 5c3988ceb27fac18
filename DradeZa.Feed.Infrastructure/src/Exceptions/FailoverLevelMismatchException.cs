/*
 * Exception subclass whose single constructor forwards the message and adds no state.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class FailoverLevelMismatchException : Exception
    {
        public FailoverLevelMismatchException(string message) : base(message)
        {
        }
    }
}
