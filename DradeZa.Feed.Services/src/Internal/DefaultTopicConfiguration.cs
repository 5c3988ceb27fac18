using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Internal
{
    /// <summary>
    /// Represents the possible settings applicable to a topic rule.
    /// </summary>
    public sealed class DefaultTopicConfiguration : ITopicConfiguration
    {
        /// <summary>
        /// Gets or sets the Topic the configuration is about.
        /// </summary>
        /// <remarks>
        /// <see cref="TopicName"/> could be suffixed with a "*" (asterix) in order to be wildcarded.
        /// </remarks>
        public string TopicName { get; set; }

        /// <summary>
        /// Can only be used for a topic that is defined in another namespace than the DradeZa namespace
        /// "DradeZa.MATS.Infrastructure.DataModel". This should be the full class name for the transport
        /// which supports the Data Distribution Service (e.g. Renlarex.ConnextDds.RenlarexTransport)
        /// </summary>
        public string TransportTypeName { get; set; }
        
        /// <summary>
        /// Can only be used for a topic that is defined in another namespace than the DradeZa namespace
        /// "DradeZa.MATS.Infrastructure.DataModel". This should be the assembly name + version + public key
        /// in which the transport for given topic is defined (e.g.
        /// RenlarexTransport.ClientLib.Dds.Private, Version=1.0.0.0, Culture=neutral, PublicKeyToken=a58e469a2076aaa0)
        /// </summary>
        public string AssemblyString { get; set; }

        /// <summary>
        ///   Gets or sets the multicast group.
        /// </summary>
        public int MulticastGroup { get; set; }

        /// <summary>
        ///   Gets or sets a value indicating whether the Topic is enabled.
        ///   <para>
        ///     A topic that is not enabled will not be handled by this participant nor by the DDS middleware.
        ///   </para>
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        ///   Gets or sets the quality of service profile for the domain.
        ///   <para>
        ///     All other topics in this domain that does not have a profile explicitly set for,
        ///     will use the value given for this property.
        ///   </para>
        /// </summary>
        public QosProfile QosProfile { get; set; }

        /// <summary>
        ///   Gets or sets the name of the group to which the topic belong. Topics having the same topic group name will be
        ///   treated
        ///   as belonging to the same group and will share the same QosProfile if such is set for the group.
        ///   <para>
        ///     If no QosProfile has been explicitly set then the value of this property determines the profile.
        ///   </para>
        /// </summary>
        public string TopicGroupName { get; set; }

        /// <summary>
        ///   Whether the given topic should not be replicated even though transport mode (i.e.
        ///   DistributedModeType.Replicated) is set else if set to false will join Topic Replication.
        /// </summary>
        public bool SuppressReplication { get; set; }

        /// <summary>
        ///   Defines a coherent group of topics. This group name is used to signal transient messages published on multiple
        ///   topics
        ///   as a whole (as opposed to individually). If multiple transient messages are published within a single coherent
        ///   section,
        ///   none of these transient messages will be suppressed
        /// </summary>
        public string CoherentGroupName { get; set; }

        /// <summary>
        /// Gets the time base filtering in milliseconds for service data types (out of order local host filtering)
        /// </summary>
        public int? TimeBaseFiltering => null;

        /// <summary>
        /// No maximum publish frequency is applied.
        /// </summary>
        public System.TimeSpan? MaxFrequency => null;
    }
}
