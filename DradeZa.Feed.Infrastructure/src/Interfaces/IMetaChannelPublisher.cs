namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

using DradeZa.Feed.DataModel;

/// <summary>
/// Provides the capability to send heartbeats and context configurations on the meta channel.
/// </summary>
internal interface IMetaChannelPublisher : I_InternalService, IDisposable, IInitializable
{
    /// <summary>
    /// Initializes the publisher.
    /// </summary>
    void Initialize(IParticipant participant, IParticipantConfig participantConfig);

    /// <summary>
    /// Starts the publisher.
    /// </summary>
    void Start();

    /// <summary>
    /// Stops the publisher.
    /// </summary>
    void Stop();
}
