using EnsureThat;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;
using DradeZa.Feed.Infrastructure.Interfaces;
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    /// <summary>
    ///     Implementation of the participant monitoring manager
    /// </summary>
    internal class ParticipantMonitoringManager : IParticipantMonitoringMetricsManager
    {
        /// <summary>
        ///     The metrics logger
        /// </summary>
        private readonly IMetricsLogger _metricsLogger;

        /// <summary>
        /// Initializes a new instance of the ParticipantMonitoringManager class
        /// </summary>
        /// <param name="metricsLogger">
        /// The metrics logger
        /// </param>
        public ParticipantMonitoringManager(IMetricsLogger metricsLogger)
        {
            // A null logger is rejected here, so every monitor this instance creates can report
            // metrics.
            Ensure.That(metricsLogger, nameof(metricsLogger)).IsNotNull();
            _metricsLogger = metricsLogger;
        }

        /// <summary>
        ///     Creates the monitoring handle
        /// </summary>
        /// <param name="busNetworkManager">
        /// The bus network manager instance
        /// </param>
public IDisposable CreateMonitoringHandle(BusNetworkManager busNetworkManager)
{
    Ensure.That(_metricsLogger, nameof(_metricsLogger)).IsNotNull();
    // Each call builds a separate monitor for the given bus network manager, all sharing the same
    // logger.
    var dmbMonitoringManager = new DataMessageBusMonitoringManager(busNetworkManager, _metricsLogger);
    // The returned task is not awaited, so the handle goes back to the caller while startup may
    // still be running, and any startup exception never reaches this method.
    dmbMonitoringManager.StartAsync();
    // The monitoring manager itself is the handle, so disposing it is how the caller stops
    // monitoring.
    return dmbMonitoringManager;
}


    }
}
