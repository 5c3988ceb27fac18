using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Interface for the monitoring component to see all feed participants within a local network
/// </summary>
public interface IMonitoringReader : IDisposable, IInitializable, IExtendedService
{
    /// <summary>
    /// Initializes the monitoring reader
    /// </summary>
    /// <param name="updateThrottle">Optional parameter (ms), to specify how fast updates are forwarded. Default: 2000</param>
    void Initialize(int updateThrottle = 2000);

    /// <summary>
    /// Event raised when new monitoring endpoint is detected in the network
    /// </summary>
    event EventHandler<IMonitoringEndpoint> NewEndpointReceived;

    /// <summary>
    /// Event raised when a monitoring endpoint could no longer be reached
    /// </summary>
    event EventHandler<IMonitoringEndpoint> EndpointRemoved;

    /// <summary>
    /// Event raised when a monitoring endpoint has provided a new dataset
    /// </summary>
    event EventHandler<IMonitoringEndpoint> EndpointNotification;

    /// <summary>
    /// Get a list of all monitoring endpoints that are currently detectable
    /// </summary>
    /// <returns>List of all currently reachable feed participants</returns>
    IEnumerable<IMonitoringEndpoint> GetMonitoredEndpoints();

    /// <summary>
    /// Removes the <see cref="monitoringEndpoint"/> from watching
    /// </summary>
    /// <param name="monitoringEndpoint"> <see cref="monitoringEndpoint"/> that should by removed from watching</param>
    void Remove(IMonitoringEndpoint? monitoringEndpoint);
}
