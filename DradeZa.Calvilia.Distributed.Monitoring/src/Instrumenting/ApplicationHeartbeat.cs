using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;
using DradeZa.Calvilia.Base.Utility;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting
{
    /// <summary>
    /// The foundational monitoring class that allows to assert an application heartbeat.
    /// </summary>
    internal class ApplicationHeartbeat
    {
        private IMetricsLogger _metricsLogger;
        private string _applicationName;
        private bool _isInitialized;
        private GaugeConfiguration _heartbeatTimestampConfiguration;
        private StringInfoConfiguration _heartbeatTextTimestampConfiguration;

        /// <summary>
        /// Initializes new instance of the <see cref="ApplicationHeartbeat"/> class.
        /// </summary>
        /// <param name="metricsLogger">The metric logger instance to be used to assert the heartbeat.</param>
        /// <param name="applicationName">The application name for which to assert the heartbeat.</param>
        public ApplicationHeartbeat(IMetricsLogger metricsLogger, string applicationName)
        {
            Guard.ArgumentNotNull(metricsLogger, nameof(metricsLogger));
            Guard.ArgumentNotNullOrWhiteSpace(applicationName, nameof(applicationName));

            _metricsLogger = metricsLogger;
            _applicationName = applicationName;
        }

        /// <summary>
        /// Asserts the heartbeat by logging the current timestamp for the metrics logger.
        /// </summary>
        /// <returns>A task representing the asynchronous operation.</returns>       
        public async Task AssertApplicationHeartbeatAsync()
        {
            // Metric configurations are built lazily on the first heartbeat, not in the
            // constructor. The flag is not synchronized, so two concurrent first calls may both
            // build them.
            if (!_isInitialized)
            {
                CreateMetrics();
            }

            DateTime now = DateTime.UtcNow;
            // Seconds since the Unix epoch, with fractions. The epoch here has unspecified kind,
            // and the subtraction ignores kinds, so it is measured against the UTC clock value.
            // For example, 1970-01-02 00:00:00.5 UTC gives 86400.5.
            double unixTimestamp = (now.Subtract(new DateTime(1970, 1, 1))).TotalSeconds;
            // Round-trip "O" format under the invariant culture, so the text does not depend on
            // the host locale, e.g. "1970-01-02T00:00:00.5000000Z".
            string textTimestamp = now.ToString("O", CultureInfo.InvariantCulture);

            // The text value is set before the numeric one. If the first call throws, the gauge
            // keeps its previous timestamp.
            await _metricsLogger.SetAsync(_heartbeatTextTimestampConfiguration, textTimestamp).ConfigureAwait(true);
            await _metricsLogger.SetAsync(_heartbeatTimestampConfiguration, unixTimestamp).ConfigureAwait(true);
        }

        private void CreateMetrics()
        {
            _heartbeatTimestampConfiguration = new GaugeConfiguration
                ("stdk_application_heartbeat_timestamp",
                "The timestamp at which the application heartbeat was last asserted.",
                GetLabels(), false);

            _heartbeatTextTimestampConfiguration = new StringInfoConfiguration
                ("stdk_application_heartbeat_text_timestamp", 
                "The next timestamp at which a heartbeat should be asserted.", 
                GetLabels(), false, string.Empty);

            _isInitialized = true;
        }

        /// <summary>
        /// Each call yields a new sequence holding the single application_name label, so each
        /// metric gets its own enumeration.
        /// </summary>
        private IEnumerable<KeyValuePair<string, string>> GetLabels()
        {
            yield return new KeyValuePair<string, string>("application_name", _applicationName);
        }
    }
}
