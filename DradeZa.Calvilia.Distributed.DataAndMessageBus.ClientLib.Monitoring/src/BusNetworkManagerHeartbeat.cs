/*
 * Publishes a liveness heartbeat for a bus network manager as two metrics labelled with the
 * manager handle: a numeric gauge of seconds since the Unix epoch and a string of the same instant
 * in round-trip form. The metric configurations are built on the first
 * AssertApplicationHeartbeatAsync call and reused afterwards. Each call then sets both values
 * through the injected metrics logger, text first.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading.Tasks;
    using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;
    using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;

    internal class BusNetworkManagerHeartbeat : IHeartbeat
    {
        private readonly IMetricsLogger _metricsLogger;
        private readonly string _monitoringHandle;
        /// <summary>
        /// Set by CreateMetrics; until then both configuration fields are null.
        /// </summary>
        private bool _isInitialized;
        private GaugeConfiguration _heartbeatTimestampConfiguration;
        private StringInfoConfiguration _heartbeatTextTimestampConfiguration;

        public BusNetworkManagerHeartbeat(IMetricsLogger metricsLogger, string managerHandle)
        {
            _metricsLogger = metricsLogger ?? throw new ArgumentNullException(nameof(metricsLogger));

            // Whitespace-only handles are rejected too, since the handle becomes the
            // manager_handle label value.
            if (string.IsNullOrWhiteSpace(managerHandle))
            {
                throw new ArgumentException($"{nameof(managerHandle)} cannot be null or empty");
            }

            _monitoringHandle = managerHandle;
        }

        public async Task AssertApplicationHeartbeatAsync()
        {
            if (!_isInitialized)
            {
                CreateMetrics();
            }

            DateTime nowUtc = DateTime.UtcNow;
            // DateTime subtraction ignores Kind, so the unspecified epoch value still yields true
            // UTC seconds, fractional part included; an instant 90.5 seconds past the epoch gives
            // 90.5.
            double unixTimestamp = nowUtc.Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
            // "O" keeps the Utc kind, so the text ends in Z with seven fractional digits.
            string textTimestamp = nowUtc.ToString("O", CultureInfo.InvariantCulture);
            await _metricsLogger
                .SetAsync(_heartbeatTextTimestampConfiguration, textTimestamp)
                .ConfigureAwait(true);
            await _metricsLogger
                .SetAsync(_heartbeatTimestampConfiguration, unixTimestamp)
                .ConfigureAwait(true);
        }

        private void CreateMetrics()
        {
            // Both metrics share this one label list, so they carry the same manager_handle value.
            var labels = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("manager_handle", _monitoringHandle)
            };

            _heartbeatTimestampConfiguration = new GaugeConfiguration(
                "calvilia_distributed_dmb_manager_heartbeat_timestamp",
                "DMB Manager heartbeat timestamp",
                labels,
                true);

            _heartbeatTextTimestampConfiguration = new StringInfoConfiguration(
                "calvilia_distributed_dmb_manager_heartbeat_text_timestamp",
                "DMB Manager heartbeat text timestamp",
                labels,
                true,
                string.Empty);

            _isInitialized = true;
        }
    }
}
