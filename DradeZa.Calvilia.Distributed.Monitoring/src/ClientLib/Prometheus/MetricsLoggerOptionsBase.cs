using System.Collections.Generic;

namespace DradeZa.Calvilia.Distributed.Monitoring.ClientLib.Prometheus
{
    /// <summary>
    /// Options shared by the metrics loggers.
    /// </summary>
    public abstract class MetricsLoggerOptionsBase
    {
        /// <summary>
        /// Name of the application whose heartbeat the logger reports.
        /// </summary>
        public string ApplicationName { get; set; }

        /// <summary>
        /// Path the metrics are served at; null or blank serves the default registry.
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// Labels attached to every metric of the registry; null adds none.
        /// </summary>
        public IDictionary<string, string> MandatoryLabels { get; set; }
    }
}
