using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.Monitoring.Instrumenting;

namespace MelbeVex.TimingScoringFeed.Bus
{
    /// <summary>
    /// The metrics logger of the feed participant: serves its metrics and the application heartbeat
    /// of "FSManager" on the given port once started.
    /// </summary>
    public class MetricsLogger : AgentlessMetricsLogger
    {
        private const string APPLICATION_NAME = "FSManager";

        public MetricsLogger(ILoggingManager loggingManager, int port)
            : base(loggingManager, APPLICATION_NAME, port)
        {
        }
    }
}
