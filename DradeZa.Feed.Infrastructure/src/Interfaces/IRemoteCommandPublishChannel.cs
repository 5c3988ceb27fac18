using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces
{
    /// <summary>
    /// Options for creation of an RemoteCommandPublishChannel
    /// </summary>
    public interface IRemoteCommandChannelConfiguration
    {
        /// <summary>
        /// Channel name which the remote command publisher to publish to. <see cref="IRemoteCommandPublishChannel.ChannelName"/> of the <see cref="IRemoteCommandPublishChannel"/> returned.
        /// </summary>
        public String ChannelName { get; }

        /// <summary>
        /// Topic which will be used by the chanel to implement the remote command functionality. This is the OMG DDS topic in the underlying TSF implementation.
        /// </summary>
        public String TopicName { get; }

        /// <summary>
        /// UDP multicast group used to implement the remote command functionality. This is the OMG DDS multicast group in the underlying TSF implementation.
        /// </summary>
        public int MultiCastGroup { get; }

        /// <summary>
        /// Types which can be transported by an remote command to and from the publisher/subscriber. Can be Null if the payloadTypeFullNames are set.
        /// </summary>
        public IEnumerable<Type> PayloadTypes { get; }

        /// <summary>
        /// List of fullName of types which can be transported by an remote command to and from the publisher/subscriber. If set, used instead of?additional to the <see cref="PayloadTypes"/>.
        /// </summary>
        public List<string> PayloadTypeFullNames { get; set; }

        /// <summary>
        /// How long should the payload published over the channel be valid in milliseconds (before being deleted). If set to null then data will never be deleted.
        /// </summary>
        public int? TimeToLive { get; }
    }
}

namespace DradeZa.Feed.Infrastructure.Interfaces.ExternalServices
{
    /// <summary>
    /// Remote command channel which can be used to publish remote commands.
    /// </summary>
    public interface IRemoteCommandPublishChannel
    {
        /// <summary>
        /// Name of the channel.
        /// </summary>
        public String ChannelName { get; }

        /// <summary>
        /// Use to publish a remote comand payload over the channel.
        /// </summary>
        /// <param name="payload">Payload to publish</param>
        /// <returns>The result of the publish, which is true if the publish was successful</returns>
        public IResult<TPayload> Publish<TPayload>(TPayload payload) where TPayload : IPayload, new();
    }
}
