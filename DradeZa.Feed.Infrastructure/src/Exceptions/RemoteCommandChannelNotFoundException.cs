/*
 * Signals a missing remote command channel; the channel name survives only inside the message
 * text.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Exceptions;

public class RemoteCommandChannelNotFoundException : Exception
{
    public RemoteCommandChannelNotFoundException(string channelName)
        : base($"The remote command channel {channelName} could not be found.")
    {
    }
}
