/*
 * Exposes participant health states as an observable stream, set up by an Initialize that needs
 * the participant config and connection handler.
 */
using System;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState;

public interface IHealthStateHandler : IInitializable
{
    IObservable<IParticipantHealthState> HealthStateObserver { get; }
    IResult Initialize(IParticipantConfig participantConfig, IConnectionHandler connectionHandler);
}
