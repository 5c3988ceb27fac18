/*
 * Internal disposable component configured from a participant configuration, exposing Initialized.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

internal interface IMonitoringEndpointEnvironmentPublisher : IDisposable, IInitializable
{
    void Initialize(IParticipantConfig participantConfig);
}
