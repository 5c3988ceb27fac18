/*
 * Internal disposable publisher taking a participant configuration at initialization; Initialized
 * shows the result.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

internal interface IMonitoringEndpointPublisher : IDisposable, IInitializable
{
    void Initialize(IParticipantConfig participantConfig);
}
