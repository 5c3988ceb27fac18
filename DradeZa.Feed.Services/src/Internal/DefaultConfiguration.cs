using System.Collections.Generic;
using DradeZa.Feed.Infrastructure.Configurations;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Feed.Services.Internal
{
    /// <summary>
    /// Represents the DDS settings.
    /// </summary>
    public sealed class DefaultConfiguration : IConfiguration
    {
        /// <summary>
        /// The collections are created here and never replaced, so the enumerable properties are
        /// never null and only grow through the Add methods.
        /// </summary>
        private readonly IList<IBusPartitionDefinition> _partitions = new List<IBusPartitionDefinition>();
        private readonly IList<ITopicConfiguration> _topicConfigurations = new List<ITopicConfiguration>();
        private readonly IList<string> _dataContractAssemblies = new List<string>();
        private readonly IList<IRemoteCommandChannelConfiguration> _remoteCommandChannelConfigurations = new List<IRemoteCommandChannelConfiguration>();

        /// <summary>
        ///   Gets or sets the domain id. This domain ID will be used as the Bus ID.
        ///   Make sure the domain id is unique throughout your end-to-end solution
        /// </summary>
        public int? DomainId { get; set; }

        /// <summary>
        ///   Number of task not completed before a failover transition event is triggered
        /// </summary>
        public int? FailoverStratum { get; set; }

        /// <summary>
        ///   Gets the name of the backup group to which the bus partitions of the local application belong.
        ///   <para>
        ///     This backup (failover) group name will be read by all applications in the same failover group
        ///     in order to determine their respective failover state.
        ///   </para>
        /// </summary>
        public string FailoverGroupName { get; set; }

        /// <summary>
        ///   Gets or sets the mode that the failover management shall implement.
        /// </summary>
        public FailoverFailbackMode FailoverMode { get; set; }

        /// <summary>
        ///   Gets or sets the name of the participant.
        /// </summary>
        public string ParticipantName { get; set; }

        /// <summary>
        ///   Gets the partitions that this participant should subscribe to and all those to which this participant is allowed to publish message to.
        /// </summary>
        public IEnumerable<IBusPartitionDefinition> Partitions
        {
            // Returns the live list rather than a copy; partitions added later show up in anything
            // still holding this enumerable.
            get { return _partitions; }
        }

        /// <summary>
        ///   Gets the topic configurations in this participant. A topic is defined by its name and message type.
        ///   If two TopicConfigurations, regardless of their settings, have the same topicName and message type, then
        ///   only the settings from the first topic configuration with such name and type combination will be used.
        ///   <para>
        ///     Topic Write Configuration is flexible configured when using TransportType - store and forward.
        ///   </para>
        /// </summary>
        public IEnumerable<ITopicConfiguration> TopicConfigurations
        {
            // Items are kept in the order added and duplicates are not rejected here; going by the
            // summary above, the first entry for a topic name and message type wins, so insertion
            // order matters.
            get { return _topicConfigurations; }
        }

        /// <summary>
        /// Gets the remote command channel configurations.
        /// </summary>
        public IEnumerable<IRemoteCommandChannelConfiguration> RemoteCommandChannels
        {
            // No method in this class adds to this list, so it stays empty unless filled some
            // other way.
            get { return _remoteCommandChannelConfigurations; }
        }

        /// <summary>
        ///   Gets an enumerable collection aggregating model assemblies that are to be used by the participant.
        /// </summary>
        public IEnumerable<string> DataModelAssemblies
        {
            get { return _dataContractAssemblies; }
        }

        /// <summary>
        /// Gets or sets the monitoring settings.
        /// </summary>
        /// <value>
        /// The monitoring settings.
        /// </value>
        public IMonitoringSettings MonitoringSettings { get; set; }

        /// <summary>
        ///   Adds the partition this participant can subscribe to and/or publishe messages to.
        /// </summary>
        /// <param name="partition">
        ///   The partition.
        /// </param>
        public void AddPartition(IBusPartitionDefinition partition)
        {
            // Null and repeated partitions are accepted as given; nothing is checked.
            _partitions.Add(partition);
        }

        /// <summary>
        /// Adds the topic configuration.
        /// </summary>
        /// <param name="topicConfiguration">The topic configuration.</param>
        public void AddTopicConfiguration(ITopicConfiguration topicConfiguration)
        {
            _topicConfigurations.Add(topicConfiguration);
        }

        /// <summary>
        /// Adds the data contract.
        /// </summary>
        /// <param name="dataContractAssembly">The data model assembly.</param>
        public void AddDataContract(string dataContractAssembly)
        {
            // Stored as passed; the string is not checked or resolved to an assembly here.
            _dataContractAssemblies.Add(dataContractAssembly);
        }
    }
}
