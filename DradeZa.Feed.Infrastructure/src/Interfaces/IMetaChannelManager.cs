namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides the capabilities to handle the meta channel.
/// </summary>
public interface IMetaChannelManager : IExtendedService, IInitializable
{
    /// <summary>
    /// Initializes the meta channel manager.
    /// </summary>
    void Initialize();

    /// <summary>
    /// Removes the given participant from the meta channel.
    /// </summary>
    /// <param name="participantId"></param>
    void RemoveParticipant(string participantId);

    /// <summary>
    /// Re-configures the meta channel.
    /// </summary>
    void Reconfigure();
}
