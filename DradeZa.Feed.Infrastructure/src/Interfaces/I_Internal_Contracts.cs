namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;

using Models;

using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;

/// <summary>
/// This change context is the internal implementation of the public IChangeContext.
/// </summary>
internal interface IInternalChangeContext : IChangeContext
{
    /// <summary>
    /// The transport instance whose change produced this context. It is settable so that one
    /// context can be filled in again for each change.
    /// </summary>
    IDataTransportType UpdatedInstance { get; set; }

    /// <summary>
    /// Key of the changed instance, kept apart from SubscriptionKey, which identifies the
    /// subscription that observed the change.
    /// </summary>
    Guid InstanceKey { get; set; }
}

/// <summary>
/// Provides the capabilities for an internal connection handler.
/// </summary>
internal interface IInternalConnectionHandler: IConnectionHandler, IInitializable
{
    /// <summary>
    /// Initializes the instance.
    /// </summary>
    void Initialize();
}

/// <summary>
/// Represents the internal data handler.
/// </summary>
internal interface IInternalDataHandler : IDataHandler, IInitializable
{
    /// <summary>
    /// Initializes the service.
    /// </summary>
    /// <param name="topicGroupName"></param>
    void Initialize(string topicGroupName);

    /// <summary>
    /// Gets the held instances of the transport type, each in a sample carrier.
    /// </summary>
    IEnumerable<TsfSample<T>> GetSampleCarrier<T>() where T : IDataTransportType;

    /// <summary>
    /// Gets the held instances of the given transport type, each in an untyped sample carrier.
    /// </summary>
    IEnumerable<TsfSample> GetSampleCarrier(Type transportType);
}

/// <summary>
/// Represents the internal bus handler. Note: This implementation should hide all data bus (e.g. DDS) specific things.
/// </summary>
internal interface IInternalDataMessageBusHandler: IAbstractBusHandler, I_InternalService, IDisposable, IInitializable
{
    /// <summary>
    /// Initializes the data message bus connection, settings, etc.
    /// </summary>
    void InitializeBus(IParticipantConfig participantConfig);

    /// <summary>
    /// Performs take over (switch from backup to master).
    /// </summary>
    void PerformTakeover();

    /// <summary>
    /// Notifies that a coherent set is being begun. -
    /// See Connext Dds specification for further details.
    /// </summary>
    void BeginCoherentSet();

    /// <summary>
    /// Notifies that a coherent set is ended. -
    /// See Connext Dds specification for further details.
    /// </summary>
    void EndCoherentSet();
    
    /// <summary>
    /// Reinitializes the bus (Cleans up all readers, writers and reapply the partition).
    /// </summary>
    void ReinitBus();

    /// <summary>
    /// Gets a flag indicating that the participant is running as master (failover failback scenario).
    /// </summary>
    bool IsMaster { get; }

    /// <summary>
    /// Gets a flag indicating that the failover/failback scenario is active.
    /// </summary>
    bool FailoverSupport { get; }

    /// <summary>
    /// Gets a flag indicating that the automatic backup failover.
    /// </summary>
    bool AutomaticFailover { get; }

    /// <summary>
    /// Gets a flag indicating that the automatic backup failback.
    /// </summary>
    bool AutomaticFailback { get; }

    /// <summary>
    /// Gets the current failover stratum.
    /// </summary>
    int FailoverStratum { get; }

    /// <summary>
    /// Gets notified in case the failback has been accomplished.
    /// </summary>
    event EventHandler FailbackAccomplished;

    /// <summary>
    /// Gets notified in case the failover has been accomplished.
    /// </summary>
    event EventHandler FailoverAccomplished;

    /// <summary>
    /// Handle that identifies this bus participant to endpoint monitoring.
    /// </summary>
    string MonitoringHandle { get; }
}

/// <summary>
/// Provides the meta channel subscriber capabilities.
/// </summary>
internal interface IInternalMetaChannelSubscriber : IMetaChannelSubscriber, IDisposable
{
    /// <summary>
    /// On a participant heartbeat received.
    /// </summary>
    event EventHandler<DradeZa.Feed.DataModel.ParticipantHeartbeat> ParticipantHeartbeatReceived;
}

/// <summary>
/// Provides the internal capabilities of the participant manager.
/// </summary>
internal interface IInternalParticipantManager : IParticipantManager, IInitializable
{
    /// <summary>
    /// Initializes the manager.
    /// </summary>
    /// <param name="topicGroupName"></param>
    /// <param name="representedTopics"></param>
    void Initialize(string topicGroupName, System.Collections.Generic.IDictionary<Type, System.Collections.Generic.IEnumerable<IInternalParticipantWrapper>> representedTopics);
}

/// <summary>
/// Provides an abstraction for the participant wrapper.
/// </summary>
internal interface IInternalParticipantWrapper : IDisposable
{
    /// <summary>
    /// Uses the sample info of a received sample to decide whether this wrapper's own participant
    /// sent it. The ignoreOwnMessage flags on the subscribe methods depend on this check.
    /// </summary>
    bool IsMyMessage(ISampleInfoReader sampleInfoReader);

    /// <summary>
    /// Topic and QoS identity of the wrapped participant. TransportTypeReadOnly is a separate type
    /// from TransportType, alongside it.
    /// </summary>
    string TopicName { get; }
    string TopicGroupName { get; }
    QosProfile QoS { get; }
    Type TransportType { get; }
    Type TransportTypeReadOnly { get; }
    /// <summary>
    /// The bus participant created for this topic, with the number of instances it currently holds.
    /// </summary>
    IBusParticipant Participant { get; }
    int InstanceCount { get; }
    /// <summary>
    /// Time based filter setting. Null means no time based filter is configured.
    /// </summary>
    int? TimeBaseFiltering { get; }

    /// <summary>
    /// Untyped form of the typed RefireReceive. When the delegate is default, the refire is passed
    /// to the receive callback.
    /// </summary>
    IResult RefireReceive(ReceiveDelegate publishCallbackDelegate = default);

    /// <summary>
    /// Untyped snapshot of all instances, for callers that only know the transport type at runtime.
    /// </summary>
    System.Collections.Generic.IList<IDataTransportType> GetInstances();

    /// <summary>
    /// Untyped subscription. The result returns the delegate it registered, which is the handle to
    /// pass to UnsubscribePublishCallBack later.
    /// </summary>
    IResult<ReceiveDelegate> SubscribePublishCallBack(ReceiveDelegate publishCallbackDelegate, bool ignoreOwnMessage, bool parallel);

    IResult<ReceiveDelegate> UnsubscribePublishCallBack(ReceiveDelegate publishCallbackDelegate);

    /// <summary>
    /// Same as the publish subscription, but fired when instances are removed. By default it
    /// includes own messages and runs sequentially.
    /// </summary>
    IResult<ReceiveDelegate> SubscribeRemoveCallBack(ReceiveDelegate removeCallbackDelegate, bool ignoreOwnMessage = false, bool parallel = false);

    IResult<ReceiveDelegate> UnsubscribeRemoveCallBack(ReceiveDelegate removeCallbackDelegate);

    /// <summary>
    /// Rebuilds the wrapped participant, for example after the bus has been reinitialized.
    /// </summary>
    void Reinitialize();
    /// <summary>
    /// Deletes the held instances. The force flag requests deletion beyond the normal case, and the
    /// return value reports whether it succeeded.
    /// </summary>
    bool DeleteInstances(bool force);
}

/// <summary>
/// Provides an abstraction layer for the participant wrapper.
/// </summary>
/// <typeparam name="T"></typeparam>
internal interface IInternalParticipantWrapper<T> : IInternalParticipantWrapper where T : IDataTransportType
{
    /// <summary>
    /// Refires all received messages related to this wrapper (based on the received callback).
    /// </summary>
    /// <param name="publishCallbackDelegate"></param>
    /// <returns></returns>
    IResult RefireReceive(Action<T> publishCallbackDelegate = default);

    /// <summary>
    /// Gets all instances.
    /// </summary>
    /// <returns></returns>
    IList<T> GetInstances();

    /// <summary>
    /// Gets an instance for the given filter (if available).
    /// </summary>
    /// <param name="filter"></param>
    /// <returns></returns>
    T GetInstance(ITransportTypeFilter<T> filter);

    /// <summary>
    /// Adds the given delegate as receive callback.
    /// The receive callback gets notified in case an instance has been received and
    /// either the corresponding key doesn't exist or just the update doesn't exist.
    /// </summary>
    /// <param name="publishCallbackDelegate"></param>
    /// <param name="parallel"></param>
    /// <returns></returns>
    IResult<Action<T>> SubscribePublishCallBack(Action<T> publishCallbackDelegate, bool parallel);

    /// <summary>
    /// Removes the given delegate as receive callback.
    /// </summary>
    /// <param name="publishCallbackDelegate"></param>
    /// <returns></returns>
    IResult<Action<T>> UnsubscribePublishCallBack(Action<T> publishCallbackDelegate);

    /// <summary>
    /// Adds the given delegate as remove callback.
    /// The remove callback gets notified if the disposed flag of a message is set (typically receiving a TXL, TSX or DANR).
    /// </summary>
    /// <param name="removeCallbackDelegate"></param>
    /// <param name="parallel"></param>
    /// <returns></returns>
    IResult<Action<T>> SubscribeRemoveCallBack(Action<T> removeCallbackDelegate, bool parallel = false);

    /// <summary>
    /// Removes the given delegate as remove callback.
    /// </summary>
    /// <param name="removeCallbackDelegate"></param>
    /// <returns></returns>
    IResult<Action<T>> UnsubscribeRemoveCallBack(Action<T> removeCallbackDelegate);

    /// <summary>
    /// Starts receiving for this topic. Callbacks and observables get no data until this has been
    /// called.
    /// </summary>
    void Subscribe();

    /// <summary>
    /// Returns an observable any instance which has triggered the on data message event will be published.
    /// </summary>
    IObservable<T> UpdateObservable { get; }

    /// <summary>
    /// Returns an observable, any instance which has triggered the on data not alive event will be published.
    /// </summary>
    IObservable<T> RemoveObservable { get; }

    /// <summary>
    /// Sample events come in typed and untyped pairs. Both members of a pair are raised for the
    /// same update or delete, for typed and transport-level listeners.
    /// </summary>
    event EventHandler<DataInstanceUpdatedEventArgs<T>> SampleUpdated;
    event EventHandler<DataTransportReceivedEventArgs> TsfSampleUpdated;
    event EventHandler<DataInstanceDeletedEventArgs<T>> SampleDeleted;
    event EventHandler<DataTransportReceivedEventArgs> TsfSampleDeleted;
}

/// <summary>
/// Provides the internal capabilities of the query handler.
/// </summary>
internal interface IInternalQueryHandler : IQueryHandler, IInitializable
{
    /// <summary>
    /// Initializes the manager.
    /// </summary>
    /// <param name="dataHandler"></param>
    /// <param name="internalReceiveHandler"></param>
    /// <param name="internalRemoveHandler"></param>
    /// <param name="topicGroupName"></param>
    void Initialize(IDataHandler dataHandler, IInternalReceiveHandler internalReceiveHandler, IInternalRemoveHandler internalRemoveHandler, string topicGroupName);

    /// <summary>
    /// Reinitializes the manager (Any changes to the databases will be droped.
    /// </summary>
    void Reinit();
}

/// <summary>
/// Provides the internal capabilities of the receive handler.
/// </summary>
internal interface IInternalReceiveHandler : IReceiveHandler, IInitializable
{
    /// <summary>
    /// Initializes the manager.
    /// </summary>
    /// <param name="topicGroupName"></param>
    /// <param name="participantType"></param>
    void Initialize(string topicGroupName, ParticipantType participantType);
    
    /// <summary>
    /// returns an observable any instance which has triggered the on data message event will be published.
    /// </summary>
    IPerformanceObservable<DataTransportReceivedEventArgs> DataInstanceUpdateObservable { get; }
}

/// <summary>
/// Provides the internal interface for a receiver.
/// </summary>
internal interface IInternalReceiverHandler : IReceiveHandler, IInitializable
{
    /// <summary>
    /// Initializes the receiver.
    /// </summary>
    /// <param name="representedTopics"></param>
    void Initialize(System.Collections.Generic.IDictionary<Type, System.Collections.Generic.IEnumerable<IInternalParticipantWrapper>> representedTopics);
}

/// <summary>
/// Provides the internal interface to the remove handler.
/// </summary>
internal interface IInternalRemoveHandler : IRemoveHandler, IInitializable
{
    /// <summary>
    /// Initializes the handler.
    /// </summary>
    /// <param name="topicGroupName"></param>
    void Initialize(string topicGroupName);
}

/// <summary>
/// Provides capabilities to handle internal services lifecycle.
/// </summary>
internal interface ISubscriptionLifeCycleControlListener
{
    /// <summary>
    /// Activates the internal service.
    /// </summary>
    void Activate();

    /// <summary>
    /// Deactivates the internal service.
    /// </summary>
    void Deactivate();
}
