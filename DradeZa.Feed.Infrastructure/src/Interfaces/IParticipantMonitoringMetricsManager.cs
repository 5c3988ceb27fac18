/*
 * Creates a disposable monitoring handle bound to a bus network manager; the caller owns the
 * returned handle.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IParticipantMonitoringMetricsManager
{
    IDisposable CreateMonitoringHandle(BusNetworkManager busNetworkManager);
}
