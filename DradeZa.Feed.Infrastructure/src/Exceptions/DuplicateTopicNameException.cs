/*
 * Exception with only a message, adding no fields beyond Exception.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class DuplicateTopicNameException : Exception
    {
        public DuplicateTopicNameException(string message) : base(message)
        {
        }
    }
}
