using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Models.ExternalServices
{
    /// <summary>
    /// Configuration of the remote command channel, read from JSON.
    /// </summary>
    public class RemoteCommandChannelConfiguration : IRemoteCommandChannelConfiguration
    {
        /// <summary>
        /// Name of the renlarex channel spy handler
        /// </summary>
        [JsonProperty]
        public string ChannelName { get; set; }

        /// <summary>
        /// The topic is aggregating data types. The type of data results from the channel name.
        /// </summary>
        [JsonProperty]
        public string TopicName { get; set; }

        /// <summary>
        /// MultiCast Group of the renlarex channel.
        /// </summary>
        [JsonProperty]
        public int MultiCastGroup { get; set; }

        /// <summary>
        /// Gets a list of message types that are injected to the renlarex remote command channel.
        /// </summary>
        [JsonIgnore]
        public IEnumerable<Type> PayloadTypes => PayloadTypeFullNames
            .Select(fullName =>
            {
                try
                {
                    // Without an assembly qualifier, Type.GetType only finds types in the calling
                    // assembly or the core library.
                    return Type.GetType(fullName);
                }
                catch (Exception)
                {
                    // type mismatch
                }
                return null;
            })
            .Where(x => x != null);

        /// <summary>
        /// A List of messages types that publish messages to the remote renlarex command channel. 
        /// </summary>
        [JsonProperty(nameof(PayloadTypes))]
        public List<string> PayloadTypeFullNames { get; set; }

        /// <summary>
        /// MaxTimeout property in seconds from Remote renlarex command channel.
        /// </summary>
        [JsonProperty]
        public int? TimeToLive { get; set; }
    }
}
