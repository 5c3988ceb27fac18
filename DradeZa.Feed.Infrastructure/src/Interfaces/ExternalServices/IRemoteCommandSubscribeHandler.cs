using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces.ExternalServices
{
    /// <summary>
    /// Used to get a subscribe capable channel.
    /// </summary>
    public interface IRemoteCommandSubscribeHandler : IInitializable
    {
        /// <summary>
        /// Get the subscribe capable remote command channel with the channel name. The channel has to be already configured/created during feed participant creation.
        /// </summary>
        /// <param name="channelName">Name of the remote command channel to return</param>
        /// <returns>The requested remote command channel</returns>
        public IRemoteCommandSubscribeChannel GetCommandChannel(string channelName);

        /// <summary>
        /// Try to return the subscribe capable remote command channel with the channel name. The channel has to be already configured/created during feed participant creation.
        /// </summary>
        /// <param name="channelName">Name of the remote command channel to return</param>
        /// <param name="channel">The found channel or null, if there was no channel with the channel name</param>
        /// <returns>true if a channel was found</returns>
        public bool TryGetCommandChannel(string channelName, out IRemoteCommandSubscribeChannel channel);

        /// <summary>
        /// Get all configured subscribe channels.
        /// </summary>
        /// <returns>Enumerated list of all available publish channels</returns>
        public IEnumerable<IRemoteCommandSubscribeChannel> GetCommandChannels();
    }
}
