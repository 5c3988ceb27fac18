namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides the capabilities of an additional participant handler.
/// </summary>
public interface IAdditionalParticipantHandler : IInitializable
{
    /// <summary>
    /// Initializes the handler.
    /// </summary>
    /// <param name="participantManager"></param>
    void Initialize(IParticipantManager participantManager);
}
