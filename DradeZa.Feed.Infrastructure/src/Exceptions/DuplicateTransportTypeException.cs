/*
 * Plain Exception subclass that passes its message unchanged to the base constructor.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class DuplicateTransportTypeException : Exception
    {
        public DuplicateTransportTypeException(string message) : base(message)
        {
        }
    }
}
