namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

/// <summary>
/// Provides the capabilities to publish heartbeats.
/// </summary>
public interface IHeartbeatPublisher : IDisposable
{
    /// <summary>
    /// Initializes the publisher.
    /// </summary>
    /// <param name="participantConfig"></param>
    void Initialize(IParticipantConfig participantConfig);

    /// <summary>
    /// Starts the publisher.
    /// </summary>
    void Start();

    /// <summary>
    /// Stops the publisher.
    /// </summary>
    void Stop();
}
