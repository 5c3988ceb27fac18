/*
 * Brings up endpoint monitoring for a participant in a fixed order. It initializes the shared
 * heartbeat timer, optionally turns on agent reporting, initializes the five publishers, and only
 * then starts the timer. The bus and environment publishers subscribe to the timer inside their
 * own Initialize, so starting the timer last means their first heartbeat finds them fully set up.
 */
using EnsureThat;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Services.Internal.Monitoring
{
    internal class MonitoringEndpointManager : IMonitoringEndpointManager
    {
        private readonly IMonitoringEndpointPublisher _monitoringEndpointPublisher;
        private readonly IMonitoringEndpointBusPublisher _monitoringEndpointBusPublisher;
        private readonly IMonitoringEndpointEnvironmentPublisher _monitoringEndpointEnvironmentPublisher;
        private readonly IMonitoringEndpointProcessPublisher _monitoringEndpointProcessPublisher;
        private readonly IMonitoringEndpointTopicUsagePublisher _monitoringEndpointTopicUsagePublisher;
        private readonly IMonitoringEndpointTimer _monitoringEndpointTimer;

        public MonitoringEndpointManager(IMonitoringEndpointPublisher monitoringEndpointPublisher, IMonitoringEndpointBusPublisher monitoringEndpointBusPublisher, IMonitoringEndpointEnvironmentPublisher monitoringEndpointEnvironmentPublisher, IMonitoringEndpointProcessPublisher monitoringEndpointProcessPublisher, IMonitoringEndpointTopicUsagePublisher monitoringEndpointTopicUsagePublisher, IMonitoringEndpointTimer monitoringEndpointTimer)
        {
            Ensure.That(monitoringEndpointPublisher, "monitoringEndpointPublisher").IsNotNull();
            Ensure.That(monitoringEndpointEnvironmentPublisher, "monitoringEndpointEnvironmentPublisher").IsNotNull();
            Ensure.That(monitoringEndpointProcessPublisher, "monitoringEndpointProcessPublisher").IsNotNull();
            Ensure.That(monitoringEndpointTopicUsagePublisher, "monitoringEndpointTopicUsagePublisher").IsNotNull();
            Ensure.That(monitoringEndpointTimer, "monitoringEndpointTimer").IsNotNull();
            Ensure.That(monitoringEndpointBusPublisher, "monitoringEndpointBusPublisher").IsNotNull();
            _monitoringEndpointPublisher = monitoringEndpointPublisher;
            _monitoringEndpointEnvironmentPublisher = monitoringEndpointEnvironmentPublisher;
            _monitoringEndpointProcessPublisher = monitoringEndpointProcessPublisher;
            _monitoringEndpointTopicUsagePublisher = monitoringEndpointTopicUsagePublisher;
            _monitoringEndpointTimer = monitoringEndpointTimer;
            _monitoringEndpointBusPublisher = monitoringEndpointBusPublisher;
        }

        public void Initialize(IParticipantConfig participantConfig)
        {
            Ensure.That(participantConfig, "participantConfig").IsNotNull();
            // The timer is configured with 5000 before any publisher can subscribe to it.
            _monitoringEndpointTimer.Initialize(5000);
            // Agent reporting is limited to Feed and Bridge participants. Other types skip it but
            // still have every publisher initialized.
            if (participantConfig.ParticipantType.In(new[] { ParticipantType.Feed, ParticipantType.Bridge }))
            {
                // A null MonitoringSettings counts as enabled, so reporting is on by default.
                // Configuration itself is dereferenced directly and must be non-null for these
                // participant types.
                if (participantConfig.Configuration.MonitoringSettings?.TsfMonitoringEnabled ?? true)
                {
                    _monitoringEndpointTimer.StartReportingToStdkAgent();
                }
            }
            _monitoringEndpointPublisher.Initialize(participantConfig);
            _monitoringEndpointEnvironmentPublisher.Initialize(participantConfig);
            _monitoringEndpointProcessPublisher.Initialize(participantConfig);
            // The topic usage publisher is initialized before the bus publisher, which reads its
            // publish and receive statistics on every heartbeat.
            _monitoringEndpointTopicUsagePublisher.Initialize(participantConfig);
            _monitoringEndpointBusPublisher.Initialize(participantConfig);
            _monitoringEndpointTimer.Start();
            // Initialized becomes true only if every step above completes without throwing.
            Initialized = true;
        }

        public bool Initialized { get; private set; }
    }
}
