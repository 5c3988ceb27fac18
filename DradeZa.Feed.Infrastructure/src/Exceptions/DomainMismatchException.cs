/*
 * Exception subclass carrying only a caller-supplied message, with no extra data.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class DomainMismatchException : Exception
    {
        public DomainMismatchException(string message) : base(message)
        {
        }
    }
}
