/*
 * Internal monitoring entry point, set up from a participant configuration; Initialized tells
 * whether that succeeded.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;


using DradeZa.Feed.Infrastructure.Configurations.Monitor;

internal interface IMonitoringEndpointManager : IInitializable
{
    void Initialize(IParticipantConfig participantConfig);
}
