/*
 * Top-level feed participant contract. It carries the participant's identity, config and
 * message-logging flag, initializes the feed from a config or re-initializes it, and attaches
 * ITsfModule instances.
 */
using DradeZa.Feed.Infrastructure.Models;
using Environment = DradeZa.Feed.Infrastructure.Models.Environment;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IParticipant : IDisposable, IInitializable, IExtendedServiceLocator
{
    string ParticipantId { get; }

    bool IsMessageLoggingActive { get; }

    IParticipantConfig ParticipantConfig { get; }

    void InitFeed(IParticipantConfig participantConfiguration);

    void ReinitFeed();

    bool AttachModule<TModule>(TModule module) where TModule : ITsfModule;
}
