using DradeZa.Calvilia.Distributed.Monitoring.ClientLib.Prometheus;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;
using DradeZa.Calvilia.Base.Utility;

namespace DradeZa.Calvilia.Distributed.Monitoring.Instrumenting
{
    /// <summary>
    /// Contains the optional metric logger options for metric logging in agentless mode.
    /// </summary>
    public class AgentlessMetricsLoggerOptions : MetricsLoggerOptionsBase
    {
        /// <summary>
        /// The default port used by the agentless metrics logger for the Prometheus host.
        /// </summary>
        public const int DEFAULT_PORT = 6098;

        /// <summary>
        /// The port that will be used by the agentless metrics logger for the Prometheus host.
        /// </summary>
        public int Port { get; set; } = DEFAULT_PORT;
    }
}
