/*
 * Internal disposable component, initialized once from a participant configuration before use.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

internal interface IMonitoringEndpointProcessPublisher : IDisposable, IInitializable
{
    void Initialize(IParticipantConfig participantConfig);
}
