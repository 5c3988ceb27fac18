/*
 * Internal disposable component set up from a participant configuration; Initialized reports the
 * outcome.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

internal interface IMonitoringEndpointBusPublisher : IDisposable, IInitializable
{
    void Initialize(IParticipantConfig participantConfig);
}
