using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;

/// <summary>
/// Internal contract for subscriber remote-control handling implementations.
/// </summary>
internal interface IInternalSubscriberRemoteControlHandler : ISubscriberRemoteControlHandler, IInitializable
{
    /// <summary>
    /// Initializes the subscriber remote-control handler with participant configuration.
    /// </summary>
    /// <param name="participantConfig">Participant configuration loaded from settings files.</param>
    void Initialize(IParticipantConfig participantConfig);
}
