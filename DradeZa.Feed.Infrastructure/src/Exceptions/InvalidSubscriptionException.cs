/*
 * ArgumentException subclass that forwards only the message, so handlers catching
 * ArgumentException also catch it.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class InvalidSubscriptionException : ArgumentException
    {
        public InvalidSubscriptionException(string message) : base(message)
        {
        }
    }
}
