/*
 * A FileTransferException for a channel that could not be found: ChannelName keeps the name, and
 * the message starts with it before the given text.
 */
namespace DradeZa.Feed.Infrastructure.Exceptions
{
    public class ChannelNotFoundException : FileTransferException
    {
        public ChannelNotFoundException(string channelName, string message)
            : base($"Channel {channelName} could not be found. {message}")
        {
            ChannelName = channelName;
        }

        public string ChannelName { get; set; }
    }
}
