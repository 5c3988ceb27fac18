namespace DradeZa.Feed.Infrastructure.Configurations;

using System.Collections.Generic;

using DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Returns the list of all tsf configurations (tsf configurations are the extended stdk configurations).
/// </summary>
public interface IParticipantConfigurationHandler
{
    /// <summary>
    /// Returns all configurations.
    /// </summary>
    /// <returns></returns>
    IReadOnlyList<IParticipantConfigurationBuilder> GetAllConfigurations();

    /// <summary>
    /// Returns a participant ConfigurationBuilder.
    /// </summary>
    /// <param name="participantName"></param>
    /// <returns></returns>
    IParticipantConfigurationBuilder GetConfiguration(string participantName);

    /// <summary>
    /// Returns a new instance of the participant ConfigurationBuilder.
    /// </summary>
    /// <param name="participantName"></param>
    /// <returns></returns>
    IParticipantConfigurationBuilder GetNewConfigurationBuilder(string participantName);

    /// <summary>
    /// Returns a new instance of the participant ConfigurationBuilder.
    /// </summary>
    /// <param name="participantConfig"></param>
    /// <returns></returns>
    IParticipantConfigurationBuilder GetNewConfigurationBuilder(ParticipantConfig participantConfig);

    /// <summary>
    /// Adds participants.
    /// </summary>
    /// <param name="participantName"></param>
    /// <param name="participantConfigurationBuilder"></param>
    IResult AddConfiguration(string participantName, IParticipantConfigurationBuilder participantConfigurationBuilder);

    /// <summary>
    /// Deletes the participant ConfigurationBuilder.
    /// </summary>
    /// <param name="participantConfigurationBuilder"></param>
    IResult DeleteConfiguration(IParticipantConfigurationBuilder participantConfigurationBuilder);

    /// <summary>
    /// Saves the pending changes.
    /// </summary>
    IResult Save();
}
