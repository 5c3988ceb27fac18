/*
 * Contract for the object that creates and deletes the four kinds of bus participants: remote
 * command publishers, remote command subscribers, data publishers and data subscribers. Each kind
 * is also listed in its own read-only collection. Every create method takes a config object, and
 * data types must be classes with a parameterless constructor that implement IDataTransportType.
 * Peers are added and removed by name, and BeginCoherentSet and EndCoherentSet are declared as a
 * begin/end pair.
 */
using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface
{
    /// <summary>
    /// Marked non-CLS-compliant because its methods expose IDataSubscriberConfig, which carries the
    /// same attribute.
    /// </summary>
    [System.CLSCompliant(false)]
    public interface IBusNetworkManager
    {
        #region Properties

        IReadOnlyCollection<IBusParticipant> RemoteCommandPublisherList { get; }
        IReadOnlyCollection<IBusParticipant> RemoteCommandSubscriberList { get; }
        IReadOnlyCollection<IBusParticipant> DataPublisherList { get; }
        IReadOnlyCollection<IBusParticipant> DataSubscriberList { get; }

        IReadOnlyCollection<string> PeerList { get; }
        IQosParser QosParser { get; }

        bool FailoverSupport { get; }
        int FailoverStratum { get; }

        /// <summary>
        /// Returns the number of processes matching this network factory's domain
        /// </summary>
        int MatchedPeersCount { get; }

        /// <summary>
        /// Returns true if the network factory is master or had determined master
        /// </summary>
        bool IsMaster { get; }

        #endregion Properties

        #region Methods

        void AddPeer(string peer);
        void RemovePeer(string peer);

        IRemoteCommandPublisher<T> CreateRemoteCommandPublisher<T>(IRemoteCommandPublisherConfig config);
        IRemoteCommandSubscriber<T> CreateRemoteCommandSubscriber<T>(IRemoteCommandSubscriberConfig<T> config);
        IDataPublisher<T> CreateDataPublisher<T>(IDataPublisherConfig config) where T : class, IDataTransportType, new();
        IDataSubscriber<T> CreateDataSubscriber<T>(IDataSubscriberConfig<T> config) where T : class, IDataTransportType, new();

        void DeleteRemoteCommandPublisher(IBusParticipant publisher);
        void DeleteRemoteCommandSubscriber(IBusParticipant subscriber);
        void DeleteDataPublisher(IBusParticipant publisher);
        void DeleteDataSubscriber(IBusParticipant subscriber);

        void BeginCoherentSet();
        void EndCoherentSet();

        #endregion Methods
    }
}
