namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

/// <summary>
/// Shared bus contract for the data bus handler and the meta channel handler. Subscribers,
/// publishers and replicators are all returned as IBusParticipant, so callers never see the
/// concrete bus type.
/// </summary>
internal interface IAbstractBusHandler
{
    /// <summary>
    /// Creates a subscriber for the given configuration and data transport type.
    /// </summary>
    /// <typeparam name="TTransport"></typeparam>
    /// <param name="configuration"></param>
    /// <returns></returns>
    IBusParticipant CreateSubscriber<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new();

    /// <summary>
    /// Creates a publisher for the given configuration and data transport type.
    /// </summary>
    /// <typeparam name="TTransport"></typeparam>
    /// <param name="configuration"></param>
    /// <returns></returns>
    IBusParticipant CreatePublisher<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new();

    /// <summary>
    /// Creates a replicator.
    /// </summary>
    /// <typeparam name="TTransport"></typeparam>
    /// <param name="configuration"></param>
    /// <returns></returns>
    IBusParticipant CreateReplicator<TTransport>(TransportChannelConfig configuration) where TTransport : class, IDataTransportType, new();

    /// <summary>
    /// Creates a sender for remote commands that carry a TPayload. Unlike the channel creators
    /// above, TPayload has no transport type constraint.
    /// </summary>
    IRemoteCommandPublisher<TPayload> CreateRemoteCommandPublisher<TPayload>(RemoteCommandPublisherConfig remoteCommandPublisherConfig);

    /// <summary>
    /// Creates a receiver for remote commands. Its config is typed by the same TPayload, so the
    /// config and the subscriber must agree on the payload type.
    /// </summary>
    IRemoteCommandSubscriber<TPayload> CreateRemoteCommandSubscriber<TPayload>(RemoteCommandSubscriberConfig<TPayload> remoteCommandSubscriberConfig);

    /// <summary>
    /// Establishes communication on the bus. The outcome is reported through ConnectionStatus and
    /// ConnectionStatusChanged.
    /// </summary>
    void Connect();

    /// <summary>
    /// Ends communication on the bus. Listeners learn of it through ConnectionStatusChanged.
    /// </summary>
    void Disconnect();

    /// <summary>
    /// Current connection state of the bus.
    /// </summary>
    ConnectionStatus ConnectionStatus { get; }

    /// <summary>
    /// Raised whenever ConnectionStatus changes.
    /// </summary>
    event EventHandler<ConnectionStatusChangedEventArgs> ConnectionStatusChanged;
}
