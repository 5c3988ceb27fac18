/*
 * Two initialization-state exceptions: the first builds its message from the participant id, and
 * the second has only a parameterless constructor and the default message.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class FeedAlreadyInitializedException : Exception
    {
        public FeedAlreadyInitializedException(string participantId)
            : base($"Feed for participant {participantId} is already initialized.")
        {
        }
    }

    public class FeedNotInitializedException : Exception
    {
        public FeedNotInitializedException()
        {

        }
    }
}
