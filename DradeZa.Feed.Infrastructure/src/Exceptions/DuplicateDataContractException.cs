/*
 * Exception subclass carrying only the caller's message; it adds no fields or behavior.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class DuplicateDataContractException : Exception
    {
        public DuplicateDataContractException(string message) : base(message)
        {
        }
    }
}
