/*
 * Ping side of the ping/pong pair: initialized with a participant id, and Ping returns an
 * observable of results.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface IPingService : IInitializable, IExtendedService, IDisposable
{
    void Initialize(string participantId);
    IPingResultObservable Ping();
}
