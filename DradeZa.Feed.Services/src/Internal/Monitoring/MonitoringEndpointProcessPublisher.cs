/*
 * Publishes a snapshot of the host process (its id, name, entry assembly and current CPU and
 * memory use) on a reliable meta-channel topic at every heartbeat, and also hands it to the
 * heartbeat's metrics reporter. Initialize must run first. It captures the current process and
 * entry assembly, builds the fixed part of the snapshot and creates the publisher. It then queues
 * creation of two Windows performance counters on the thread pool and subscribes to the heartbeat.
 * Each heartbeat rewrites only the two usage fields of the same snapshot object before sending it,
 * and Dispose removes the subscription.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointProcessPublisher : IMonitoringEndpointProcessPublisher
    {
        #region Fields

        /// <summary>
        /// When a counter can't be created, the logged error carries this hint, with the original
        /// InvalidOperationException kept as its inner exception.
        /// </summary>
        private const string INVALID_PERFORMANCE_COUNTER_ERROR_MESSAGE = "Something wrong with your registry, please open cmd in admin mode run \"lodctr /r\".";

        private readonly IMonitoringEndpointTimer _monitoringEndpointTimer;

        private readonly IMetaChannelHandler _metaChannelHandler;

        private readonly ILoggingTraceHandler _loggingTraceHandler;

        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        /// <summary>
        /// Created once in Initialize and reused on every heartbeat; only CpuUsage and MemoryUsage
        /// are rewritten afterwards.
        /// </summary>
        private DataModel.MonitoringEndpointProcessDetails _monitoringEndpointProcessDetails;

        private IDataPublisher<DataModel.MonitoringEndpointProcessDetails> _monitoringEndpointProcessDetailsPublisher;

        private Process _hostProcess;

        /// <summary>
        /// Stays null until the thread-pool work item succeeds. It also stays null on non-Windows
        /// hosts, without an entry assembly, or when creation fails; GetCpuUsage then reports 0.
        /// </summary>
        private PerformanceCounter _cpuUsagePerformanceCounter;

        private PerformanceCounter _freeMemoryPerformanceCounter;

        private Assembly _entryAssembly;

        #endregion

        #region Constructors

        public MonitoringEndpointProcessPublisher(IMonitoringEndpointTimer monitoringEndpointTimer, IMetaChannelHandler metaChannelHandler,
            ILoggingTraceHandler loggingTraceHandler, ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(monitoringEndpointTimer, nameof(monitoringEndpointTimer)).IsNotNull();
            Ensure.That(metaChannelHandler, nameof(metaChannelHandler)).IsNotNull();
            Ensure.That(loggingTraceHandler, nameof(loggingTraceHandler)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();

            _metaChannelHandler = metaChannelHandler;
            _monitoringEndpointTimer = monitoringEndpointTimer;
            _loggingTraceHandler = loggingTraceHandler;
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        #endregion

        #region Private

        /// <summary>
        /// Runs on a thread-pool thread queued by Initialize, so the counter may appear only after
        /// the heartbeat subscription is already active. The object parameter matches the
        /// WaitCallback signature that QueueUserWorkItem expects.
        /// </summary>
        private void CreateCpuUsagePerformanceCounter(object state)
        {
            if (_entryAssembly == null)
                return;

            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return;

            var processName = GetProcessName();

            var logTrace = _loggingTraceHandler.Start($"Start CPU performance counter for process \"{processName}\".");

            try
            {
                // The instance name comes from GetProcessInstanceName, so the counter targets this
                // process even when several processes share its name.
                _cpuUsagePerformanceCounter = new PerformanceCounter("Process", "% Processor Time", GetProcessInstanceName(processName));
            }
            catch(InvalidOperationException invalidOperationException)
            {
                var exceptionToReport = new InvalidOperationException(INVALID_PERFORMANCE_COUNTER_ERROR_MESSAGE, invalidOperationException);

                _loggingApplicationHandler.Error(exceptionToReport);

                // The exception is logged only, since a thread-pool thread has no caller to catch
                // it; the counter stays null and CPU is reported as 0.
                return;
            }

            _loggingTraceHandler.Stop(logTrace);
        }

        /// <summary>
        /// Follows the same steps as the CPU counter, but reads the process's private working set
        /// in bytes.
        /// </summary>
        private void CreateMemoryUsagePerformanceCounter(object state)
        {
            if (_entryAssembly == null)
                return;

            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                return;

            var processName = GetProcessName();

            var logTrace = _loggingTraceHandler.Start($"Start memory performance counter for process \"{processName}\".");

            try
            {
                _freeMemoryPerformanceCounter = new PerformanceCounter("Process", "Working Set - Private", GetProcessInstanceName(processName));
            }
            catch (InvalidOperationException invalidOperationException)
            {
                var exceptionToReport = new InvalidOperationException(INVALID_PERFORMANCE_COUNTER_ERROR_MESSAGE, invalidOperationException);

                _loggingApplicationHandler.Error(exceptionToReport);

                return;
            }

            _loggingTraceHandler.Stop(logTrace);
        }

        /// <summary>
        /// Returns CPU use as a share of the whole machine, rounded to two decimals. Any failure is
        /// logged and yields 0, so the heartbeat still publishes.
        /// </summary>
        private float GetCpuUsage()
        {
            if (_cpuUsagePerformanceCounter == null)
                return 0f;

            try
            {
                // Process % Processor Time counts up to 100 per logical processor, so it is
                // divided by ProcessorCount: 400 on an 8-processor machine becomes 50. The first
                // NextValue on a fresh counter returns 0, since a rate needs two samples.
                return (float) Math.Round(_cpuUsagePerformanceCounter.NextValue() / System.Environment.ProcessorCount, 2);
            }
            catch (InvalidOperationException)
            {
                _loggingApplicationHandler.Error("Something wrong with your registry, please open cmd in admin mode run \"lodctr /r\"");
            }
            catch (UnauthorizedAccessException)
            {
                _loggingApplicationHandler.Error("Not enough rights, please start app with evaluate rights.");
            }
            catch (Exception exception)
            {
                _loggingApplicationHandler.Error(exception);
            }

            return 0f;
        }

        private float GetMemoryUsage()
        {
            if (_freeMemoryPerformanceCounter == null)
                return 0f;

            try
            {
                // Converts bytes to mebibytes, so 52428800 bytes / 1048576 gives 50.00.
                return (float) Math.Round(_freeMemoryPerformanceCounter.NextValue() / 1048576, 2);
            }
            catch (InvalidOperationException)
            {
                _loggingApplicationHandler.Error("Something wrong with your registry, please open cmd in admin mode run \"lodctr /r\"");
            }
            catch (UnauthorizedAccessException)
            {
                _loggingApplicationHandler.Error("Not enough rights, please start app with evaluate rights.");
            }
            catch (Exception exception)
            {
                _loggingApplicationHandler.Error(exception);
            }

            return 0f;
        }

        /// <summary>
        /// Heartbeat callback that mutates the snapshot built in Initialize. The object published
        /// and the object reported are therefore the same instance.
        /// </summary>
        private void SendProcessDetails(ITsfMonitoringMetrics tsfMonitoringMetrics)
        {
            _monitoringEndpointProcessDetails.CpuUsage = GetCpuUsage();
            _monitoringEndpointProcessDetails.MemoryUsage = GetMemoryUsage();

            _monitoringEndpointProcessDetailsPublisher.Publish(_monitoringEndpointProcessDetails);

            tsfMonitoringMetrics.Report(_monitoringEndpointProcessDetails);
        }

        /// <summary>
        /// Builds the parts of the snapshot that don't change while the process runs; the usage
        /// fields keep their defaults until the first heartbeat. It reads _hostProcess and
        /// _entryAssembly, so both must already be set.
        /// </summary>
        private DataModel.MonitoringEndpointProcessDetails GetProcessDetails(IParticipantConfig participantConfig)
        {
            return new DataModel.MonitoringEndpointProcessDetails
            {
                ParticipantId = participantConfig.Id, 
                ProcessId = GetProcessId(),
                ProcessName = GetProcessName(),
                EntryAssemblyName = _entryAssembly?.GetName().Name ?? "Not be detected.",
                EntryAssemblyVersion = _entryAssembly?.GetName().Version?.ToString() ?? "Not be detected."
            };
        }

        #endregion

        #region IMonitoringEndpointProcessPublisher

        public void Initialize(IParticipantConfig participantConfig)
        {
            Ensure.That(participantConfig, nameof(participantConfig)).IsNotNull();

            // Both are captured before GetProcessDetails and before the counter work items, which
            // read them.
            _hostProcess = Process.GetCurrentProcess();
            _entryAssembly = Assembly.GetEntryAssembly();

            _monitoringEndpointProcessDetails = GetProcessDetails(participantConfig);

            // Without monitoring settings, the multicast group falls back to -1.
            _monitoringEndpointProcessDetailsPublisher = (IDataPublisher<DataModel.MonitoringEndpointProcessDetails>)_metaChannelHandler.CreatePublisher<DataModel.MonitoringEndpointProcessDetails>(new TransportChannelConfig()
            {
                TopicName = "STF-MonitoringProcess",
                QoS = QosProfile.Reliable,
                MultiCastGroup = participantConfig.Configuration?.MonitoringSettings?.TsfMonitoringMultiCastGroup ?? -1
            });

            // Counter creation is skipped without an entry assembly; the work items also check
            // this themselves.
            if (_entryAssembly != null)
            {
                ThreadPool.QueueUserWorkItem(CreateCpuUsagePerformanceCounter);
                ThreadPool.QueueUserWorkItem(CreateMemoryUsagePerformanceCounter);
            }

            // Subscribed last, so a heartbeat never sees a null snapshot or publisher.
            _monitoringEndpointTimer.SubscribeHeartBeat(SendProcessDetails);

            Initialized = true;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Unsubscribes only after Initialize has run, since only then was SendProcessDetails
        /// subscribed. A delegate built from the same method and instance compares equal to the one
        /// that was added.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && Initialized)
                _monitoringEndpointTimer.UnSubscribeHeartBeat(SendProcessDetails);
        }

        #endregion

        #region Properties

        public bool Initialized { get; private set; }

        private String GetProcessId()
        {
            var processId = _hostProcess?.Id.ToString();

            // An integer id never formats as an empty string, so the result is null only when no
            // host process has been captured.
            return string.IsNullOrEmpty(processId) ? null : processId;
        }

        private String GetProcessName()
        {
            var processName = _hostProcess?.ProcessName;

            return string.IsNullOrEmpty(processName) ? null : processName;
        }

        /// <summary>
        /// Windows names counter instances after the process and adds a suffix such as #1 when
        /// names repeat. Each instance starting with the name is therefore checked against this
        /// process's id through its ID Process counter. An instance whose counter can't be read is
        /// skipped, and with no match the bare name is returned.
        /// </summary>
        private string GetProcessInstanceName(string processName)
        {
            var category = new PerformanceCounterCategory("Process");

            foreach (var instanceName in category.GetInstanceNames())
            {
                if (!instanceName.StartsWith(processName, StringComparison.OrdinalIgnoreCase))
                    continue;

                try
                {
                    using (var idCounter = new PerformanceCounter("Process", "ID Process", instanceName, true))
                    {
                        if ((int) idCounter.RawValue == _hostProcess.Id)
                            return instanceName;
                    }
                }
                catch (InvalidOperationException)
                {
                }
            }

            return processName;
        }

        #endregion
    }
}
