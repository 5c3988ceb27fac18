/*
 * Exception subclass that only forwards the given message to Exception's constructor.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class EnvironmentMismatchException : Exception
    {
        public EnvironmentMismatchException(string message) : base(message)
        {
        }
    }
}
