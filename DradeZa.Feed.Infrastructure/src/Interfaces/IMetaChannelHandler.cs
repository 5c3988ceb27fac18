namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;

/// <summary>
/// Provides the capabilities to handle the initialization of the meta channel.
/// </summary>
internal interface IMetaChannelHandler : IAbstractBusHandler, I_InternalService, IDisposable, IInitializable
{
    /// <summary>
    /// Initializes the meta channel handler.
    /// </summary>
    /// <param name="participantId"></param>
    void Initialize(string participantId);

    /// <summary>
    /// Checks whether a publisher for the given type exist.
    /// </summary>
    /// <typeparam name="TTransportType"></typeparam>
    /// <param name="publisher"></param>
    /// <returns></returns>
    bool PublisherExist<TTransportType>(out IDataPublisher<TTransportType> publisher) where TTransportType : IDataTransportType;
    
    /// <summary>
    /// Checks whether a subscriber for the given type exist.
    /// </summary>
    /// <typeparam name="TTransportType"></typeparam>
    /// <param name="subscriber"></param>
    /// <returns></returns>
    bool SubscriberExist<TTransportType>(out IDataSubscriber<TTransportType> subscriber) where TTransportType : IDataTransportType;

    /// <summary>
    /// Like PublisherExist, lets remote command endpoints be looked up and reused. A lookup that
    /// fails yields false.
    /// </summary>
    bool RemoteCommandPublisherExist<TPayload>(out IRemoteCommandPublisher<TPayload> remoteCommandPublisher);

    /// <summary>
    /// Looks up an existing remote command subscriber for TPayload. When none exists, it returns
    /// false.
    /// </summary>
    bool RemoteCommandSubscriberExist<TPayload>(out IRemoteCommandSubscriber<TPayload> remoteCommandSubscriber);
}
