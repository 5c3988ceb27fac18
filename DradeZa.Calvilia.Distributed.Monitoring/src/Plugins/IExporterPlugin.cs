/*
 * Plugin contract that receives a metrics logger and the logging and configuration managers
 * through Initialize.
 */
using DradeZa.Calvilia.Base.Configuration.Interface;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;

using System;
using System.Threading.Tasks;

namespace DradeZa.Calvilia.Distributed.Monitoring.Plugins
{
    [System.CLSCompliant(false)]
    public interface IExporterPlugin : IDisposable
    {
        void Initialize(IMetricsLogger metricsLogger, ILoggingManager loggingManager, IConfigurationManager configurationManager);
        /// <summary>
        /// Collects metrics and sends them asynchronously; disposal comes from IDisposable.
        /// </summary>
        Task CollectAndSendMetricsAsync();
    }
}
