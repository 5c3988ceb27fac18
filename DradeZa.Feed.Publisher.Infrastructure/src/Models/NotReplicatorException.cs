/*
 * Exception type carrying only a message, which it passes to the base Exception.
 */
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Models
{
	public class NotReplicatorException : Exception
	{
		public NotReplicatorException(string message) : base(message)
		{
		}
	}
}
