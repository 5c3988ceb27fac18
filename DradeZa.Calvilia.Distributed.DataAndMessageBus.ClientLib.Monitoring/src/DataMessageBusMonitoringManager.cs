/*
 * Copies the state of one BusNetworkManager and its publishers and subscribers into an
 * IMetricsLogger as gauge and string info metrics. Every series carries the cached bus handle,
 * manager name and domain ID as labels, and topic entities also carry their kind, handle and
 * topic. The constructor subscribes to the manager's monitoring, connection, failover and failback
 * events and builds a heartbeat. StartAsync starts the heartbeat and runs a full refresh, Stop
 * stops the heartbeat, and Dispose disposes it and drops the references. A full refresh covers the
 * manager settings, transports, participant data and a snapshot of each publisher and subscriber
 * list, and awaits all the SetAsync calls together. Event handlers publish only after
 * CheckRunning, which reads the shared _isRunning and _disposed flags under one SemaphoreSlim.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using DDSMonitoring;
using renlarex.dds.monitoring;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Publisher;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Subscriber;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Transport;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;
using Task = System.Threading.Tasks.Task;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.ClientLib.Monitoring
{
    /// <summary>
    /// Publishes bus manager, transport, participant and per-topic reader and writer metrics when
    /// started, on bus events.
    /// </summary>
    public sealed class DataMessageBusMonitoringManager : IDisposable
    {
        /// <summary>
        /// Matches a run of one to seven hex digits that has no hex digit on either side, so runs
        /// that already have eight or more digits never match.
        /// </summary>
        private static readonly Regex _handleMisrepresentationExpression =
            new Regex("(?<![0-9A-Fa-f])(?<shortGroup>[A-Fa-f0-9]{1,7})(?![0-9A-Fa-f])", RegexOptions.Compiled);

        /// <summary>
        /// Guards _isRunning and _disposed and serializes Start, Stop, Dispose and CheckRunning.
        /// </summary>
        private readonly SemaphoreSlim _interfaceLock = new SemaphoreSlim(1, 1);

        /// <summary>
        /// _busManager is the only source of the values sent. Dispose sets it to null, which is why
        /// each event handler swallows a NullReferenceException once _disposed is true.
        /// </summary>
        private BusNetworkManager _busManager;

        /// <summary>
        /// _busHandle, _busName and _busDomainId are cached label values copied from the bus
        /// manager. They are set in the constructor and replaced by
        /// UpdatedConnectionParametersAsync. Every LabelsInfo here reads these fields rather than
        /// the manager, so a metric keeps its old labels until they are reread.
        /// </summary>
        private string _busHandle;
        /// <summary>
        /// _metricsLogger receives every SetAsync call. The same instance is handed to the
        /// heartbeat, so both write through one logger until Dispose clears this field.
        /// </summary>
        private IMetricsLogger _metricsLogger;
        private string _busName;
        private int _busDomainId;
        /// <summary>
        /// _isRunning is set by StartAsync and cleared by Stop and Dispose. CheckRunning reads it
        /// under _interfaceLock, and a refresh or event publishes only while it is true.
        /// </summary>
        private bool _isRunning;
        /// <summary>
        /// _disposed is set only in Dispose and never cleared. After that, StartAsync and Stop
        /// throw ObjectDisposedException and CheckRunning returns false.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// The heartbeat wraps a BusNetworkManagerHeartbeat built with the handle read in the
        /// constructor. UpdatedConnectionParametersAsync replaces _busHandle but does not rebuild
        /// this service, so the heartbeat keeps the first handle.
        /// </summary>
        private HeartbeatService _managerHeartbeatService;

        /// <summary>
        /// Reads the first label values and wires four event handlers on the bus manager. Nothing
        /// is published yet, because each handler goes through CheckRunning, which stays false
        /// until StartAsync sets _isRunning.
        /// </summary>
        public DataMessageBusMonitoringManager(BusNetworkManager busManager, IMetricsLogger metricsLogger)
        {
            // Both arguments are required because every path reads the bus manager and writes
            // through the logger.
            _busManager = busManager ?? throw new ArgumentNullException(nameof(busManager));
            _metricsLogger = metricsLogger ?? throw new ArgumentNullException(nameof(metricsLogger));

            // MonitoringInfo must be non-null at construction, since its MonitoringHandle and
            // PropertyChanged event are used directly here. A null MonitoringInfo would throw
            // NullReferenceException from the constructor.
            _busName = _busManager.ManagerName;
            _busHandle = _busManager.MonitoringInfo.MonitoringHandle;
            _busDomainId = _busManager.BusDomainId;

            // These subscriptions are what keep the metrics current between full refreshes.
            _busManager.MonitoringInfo.PropertyChanged += MonitoringInfoPropertyChanged;
            // Each handler is an async void method that checks CheckRunning itself. Subscribing
            // before StartAsync is therefore harmless: events raised while stopped publish
            // nothing.
            _busManager.ConnectionStatusChanged += BusManagerConnectionStatusChanged;
            // Failback and failover have separate handlers with the same body, so either event
            // refreshes connection status and master role.
            _busManager.FailbackAccomplished += BusManagerFailbackAccomplished;
            _busManager.FailoverAccomplished += BusManagerFailoverAccomplished;

            // The heartbeat is created here but sends nothing until StartAsync starts it.
            _managerHeartbeatService = new HeartbeatService(new BusNetworkManagerHeartbeat(_metricsLogger, _busHandle));
        }

        #region Public Interface

        /// <summary>
        /// Starts the heartbeat and, on the first start, publishes all current metrics. Throws
        /// ObjectDisposedException after Dispose.
        /// </summary>
        public async Task StartAsync()
        {
            // WaitAsync is used so an awaiting caller does not block a thread while Stop, Dispose
            // or a CheckRunning call holds the lock.
            await _interfaceLock.WaitAsync()
                .ConfigureAwait(continueOnCapturedContext: false);

            // Captured before the state changes so that only a stopped-to-running transition
            // triggers a full refresh. A repeated StartAsync only restarts the heartbeat.
            bool currentIsRunning = _isRunning;

            try
            {
                // The flag is read under the lock, and Dispose sets it while holding the same
                // lock, so this read is ordered after any Dispose that got the lock first.
                if (_disposed)
                {
                    throw new ObjectDisposedException(nameof(DataMessageBusMonitoringManager),
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, @"A call to method {0} was made on disposed object {1}",
                            nameof(StartAsync), nameof(DataMessageBusMonitoringManager)));
                }

                _managerHeartbeatService.Start();
                // Set only after Start returns. If the heartbeat throws, _isRunning keeps its old
                // value, and the exception reaches the caller after the finally releases the lock.
                _isRunning = true;
            }
            finally
            {
                // Released in finally so that an ObjectDisposedException or a heartbeat failure
                // never leaves the semaphore held, which would block every later call, event and
                // CheckRunning.
                _interfaceLock.Release();
            }

            // The refresh runs after the lock is released because UpdateAllMonitoringInfoAsync
            // calls CheckRunning, which takes the same SemaphoreSlim. That semaphore is not
            // reentrant, so calling it while still holding the lock would block forever.
            if (!currentIsRunning)
            {
                // Between the release above and this call, a Stop may clear _isRunning.
                // CheckRunning inside the refresh then returns false and nothing is published. A
                // second concurrent StartAsync that saw _isRunning already true skips this refresh
                // entirely.
                await UpdateAllMonitoringInfoAsync()
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }


        /// <summary>
        /// Stops the heartbeat. Any event that passed CheckRunning before this may still finish
        /// sending its metrics.
        /// </summary>
        public void Stop()
        {
            // Stop uses a blocking Wait, so it holds the calling thread until any running
            // StartAsync, CheckRunning or Dispose section ends. Those sections are short, because
            // every long refresh runs outside the lock.
            _interfaceLock.Wait();

            try
            {
                // Stop after Dispose throws rather than doing nothing, so callers must not stop a
                // manager they have already disposed.
                if (_disposed)
                {
                    throw new ObjectDisposedException(nameof(DataMessageBusMonitoringManager),
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, @"A call to method {0} was made on disposed object {1}",
                            nameof(Stop), nameof(DataMessageBusMonitoringManager)));
                }

                // _isRunning is cleared under the lock, so later CheckRunning calls block event
                // refreshes.
                _managerHeartbeatService.Stop();
                _isRunning = false;

            }
            finally
            {
                // As in StartAsync, the finally keeps the lock from staying held when
                // ObjectDisposedException or a heartbeat failure is thrown.
                _interfaceLock.Release();
            }
        }

        /// <summary>
        /// Rereads name, handle and domain ID after a reconnect so the labels on every metric
        /// follow the new participant, then republishes everything while running.
        /// </summary>
        public async Task UpdatedConnectionParametersAsync()
        {
            // The three fields are assigned before the refresh starts, so the refresh below builds
            // every LabelsInfo from the new name, handle and domain ID together.
            _busName = _busManager.ManagerName;
            // Unlike the constructor, which reads MonitoringInfo.MonitoringHandle, this takes the
            // participant's instance handle and pads its short hex words to eight digits so it
            // matches the other sanitized handles.
            _busHandle = SanitizeHandleString(_busManager.DomainParticipant.InstanceHandle.ToString());
            _busDomainId = _busManager.BusDomainId;

            // Does nothing unless CheckRunning passes, so calling this while stopped only
            // refreshes the cached label values.
            await UpdateAllMonitoringInfoAsync()
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        #endregion

        #region Private Methods

        #region Static

        /// <summary>
        /// Pads each qualifying hex run in the text and leaves runs of eight or more digits and all
        /// non-hex characters unchanged. For example, "1a2b3c4d,ff" becomes "1a2b3c4d,000000ff":
        /// the first run has eight digits and cannot match, while "ff" is padded.
        /// </summary>
        private static string SanitizeHandleString(string handleString)
        {
            // Left-pads each short hex run to eight digits, so "a1b" becomes "00000a1b" and every
            // handle word gets the same fixed width.
            return _handleMisrepresentationExpression.Replace(handleString, match => match.Groups["shortGroup"].Value.PadLeft(8, '0'));
        }

        /// <summary>
        /// high is cast to long before the shift so its bits land in the upper half. Shifting a
        /// 32-bit int by 32 in C# uses a shift count of 0, which would leave the value unmoved.
        /// </summary>
        private static long SequenceNumberToLong(SequenceNumber_t sequenceNumber)
        {
            // Puts the high word in the upper 32 bits and ORs in the low word. For example, high 1
            // and low 5 gives 4294967296 + 5 = 4294967301.
            return (long)sequenceNumber.high << 32 | sequenceNumber.low;
        }

        #endregion

        /// <summary>
        /// Does nothing unless the manager is running, initialized and named, so events arriving
        /// while stopped publish nothing.
        /// </summary>
        private async Task UpdateAllMonitoringInfoAsync()
        {
            // CheckRunning is evaluated once, before any task starts. A Stop that arrives while
            // the tasks below are running does not cancel them.
            if (CheckRunning())
            {
                // The manager-level task is created first and the entity tasks are appended. Each
                // async method runs until its first await when called, so all of them are already
                // in progress by the time WhenAll awaits.
                var tasks = new List<Task>
                {
                    UpdateBusNetworkManagerMonitoringInfoAsync()
                };

                // ToList takes a snapshot so the bus manager can add or remove subscribers while
                // the updates run without breaking this enumeration.
                foreach (var dataSubscriber in _busManager.DataSubscriberList.ToList().Cast<AbstractSubscriber>())
                {
                    // Data and remote command subscribers go through the same method. Cast throws
                    // InvalidCastException for an element that is not an AbstractSubscriber, and
                    // that would end the refresh before WhenAll is reached.
                    tasks.Add(UpdateSubscriberMonitoringInfoAsync(dataSubscriber));
                }

                // Remote command subscribers use the same metric names as data subscribers. Their
                // series differ only by the handle and topic labels.
                foreach (var remoteCommandSubscriber in _busManager.RemoteCommandSubscriberList.ToList().Cast<AbstractSubscriber>())
                {
                    tasks.Add(UpdateSubscriberMonitoringInfoAsync(remoteCommandSubscriber));
                }

                // Publishers follow the same pattern: each gets its own task and its own
                // LabelsInfo, so one entity's null monitoring data does not stop the others.
                foreach (var dataPublisher in _busManager.DataPublisherList.ToList().Cast<AbstractPublisher>())
                {
                    tasks.Add(UpdatePublisherMonitoringInfoAsync(dataPublisher));
                }

                foreach (var remoteCommandPublisher in _busManager.RemoteCommandPublisherList.ToList().Cast<AbstractPublisher>())
                {
                    tasks.Add(UpdatePublisherMonitoringInfoAsync(remoteCommandPublisher));
                }

                // All entity updates run at once. If any one faults, WhenAll rethrows after every
                // task has finished.
                await Task.WhenAll(tasks)
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        /// <summary>
        /// Publishes the manager settings, transports and participant data using only the
        /// manager-level labels.
        /// </summary>
        private async Task UpdateBusNetworkManagerMonitoringInfoAsync()
        {
            // Manager-level labels only, with no EntityKind, entity handle or topic. There is one
            // series per bus handle, manager name and domain ID.
            var labelsInfo = new LabelsInfo
            {
                BusMonitoringHandle = _busHandle,
                BusManagerName = _busName,
                BusDomainId = _busDomainId
            };

            // Each metric is fetched again on every refresh and not cached in a field. A refresh
            // after UpdatedConnectionParametersAsync therefore sends under the new labels.
            var managerNameMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_manager_name", "The current BusNetworkManager name.", labelsInfo);
            var roleNameMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_role_name", "The current BusNetworkManager role name.", labelsInfo);
            // Boolean settings are sent as gauges of 1 or 0; for example, AutomaticFailback true
            // gives 1 and false gives 0. The same mapping is used for automatic failover and
            // failover support below.
            var autoFailbackMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_autofailback", "The current BusNetworkManager automatic failback value.", labelsInfo);
            var autoFailoverMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_autofailover", "The current BusNetworkManager automatic failover value.", labelsInfo);
            // The domain_id value is read from _busManager.BusDomainId at send time, while the
            // BusDomainId label comes from the cached _busDomainId. After a domain change and
            // before UpdatedConnectionParametersAsync, the value and the label can differ.
            var domainIdMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_domain_id", "The current BusNetworkManager domain ID.", labelsInfo);
            // FailoverFailbackMode is cast to double, so the gauge carries its numeric value, not
            // a name.
            var failoverFailbackModeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_fofb_mode", "The current BusNetworkManager failover/failback mode value.", labelsInfo);
            var failoverStratumMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_fo_stratum", "The current BusNetworkManager failover stratum value.", labelsInfo);
            var failoverSupportMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_fo_support", "The current BusNetworkManager failover support value.", labelsInfo);
            // MatchedPeersCount is read at send time. No handler here updates it on its own, so
            // between full refreshes the gauge keeps the last value sent.
            var matchedPeersCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_matched_peers_count", "The current BusNetworkManager matched peers count value.", labelsInfo);
            // Partitions and peers are lists, so they are joined into text and sent as string info
            // metrics rather than gauges.
            var busPartitionsMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_bus_partitions", "The current BusNetworkManager bus partitions value.", labelsInfo);
            var peerListMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_peer_list", "The current BusNetworkManager peer list value.", labelsInfo);

            // "No configured" stands in for a missing value so the string info metric always
            // carries a readable label and never an empty one.
            string managerName = "No configured";

            // IsNullOrWhiteSpace also sends the placeholder for a name made only of spaces, not
            // just for null or empty.
            if (!string.IsNullOrWhiteSpace(_busManager.ManagerName))
            {
                // ManagerName is read again here instead of taken from _busName. If the name
                // changed after the labels were cached, this value and the BusManagerName label
                // can differ.
                managerName = _busManager.ManagerName;
            }

            string roleName = "No configured";

            if (!string.IsNullOrWhiteSpace(_busManager.ManagerRoleName))
            {
                roleName = _busManager.ManagerRoleName;
            }

            string busPartitions = "No configured";

            // Entries are joined with ';', for example two partitions "A" and "B" give "A;B".
            if (_busManager.BusPartitions.Any())
            {
                busPartitions = string.Join(";", _busManager.BusPartitions);
            }

            string peerList = "No configured";

            // Any only tests for at least one entry. A list holding two empty strings is still
            // joined, giving ";".
            if (_busManager.PeerList.Any())
            {
                peerList = string.Join(";", _busManager.PeerList);
            }

            // Every gauge and label for the manager is sent concurrently; none depends on another.
            await Task.WhenAll(
                    SetConnectionStatusAsync(),
                    SetIsMasterAsync(),
                    _metricsLogger.SetAsync(managerNameMetric, managerName),
                    _metricsLogger.SetAsync(roleNameMetric, roleName),
                    _metricsLogger.SetAsync(autoFailbackMetric, _busManager.AutomaticFailback ? 1 : 0),
                    _metricsLogger.SetAsync(autoFailoverMetric, _busManager.AutomaticFailover ? 1 : 0),
                    _metricsLogger.SetAsync(domainIdMetric, _busManager.BusDomainId),
                    _metricsLogger.SetAsync(failoverFailbackModeMetric, (double)_busManager.FailoverFailbackMode),
                    _metricsLogger.SetAsync(failoverStratumMetric, _busManager.FailoverStratum),
                    _metricsLogger.SetAsync(failoverSupportMetric, _busManager.FailoverSupport ? 1 : 0),
                    _metricsLogger.SetAsync(matchedPeersCountMetric, _busManager.MatchedPeersCount),
                    _metricsLogger.SetAsync(busPartitionsMetric, busPartitions),
                    _metricsLogger.SetAsync(peerListMetric, peerList),
                    SetBusManagerTransportsAsync(),
                    SetParticipantDescriptionAsync(),
                    SetParticipantStatisticsAsync()
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Labels carry the publisher's own handle and topic, so each writer gets its own series
        /// under the shared manager labels.
        /// </summary>
        private async Task UpdatePublisherMonitoringInfoAsync(AbstractPublisher publisher)
        {
            // Replicator entities are labelled EntityKind.Replicator instead of Publisher. A
            // replicating writer is reported with the same metric names but a different kind
            // label.
            var labelsInfo = new LabelsInfo
            {
                BusMonitoringHandle = _busHandle,
                BusManagerName = _busName,
                BusDomainId = _busDomainId,
                EntityKind = publisher.MonitoringInfo.IsReplicatorEntity
                    ? EntityKind.Replicator
                    : EntityKind.Publisher,
                EntityMonitoringHandle = publisher.MonitoringInfo.MonitoringHandle,
                TopicName = publisher.TopicName
            };

            // The coherent group metric name is specific to publishers, while topic_name is shared
            // with subscribers. The EntityKind and handle labels keep those series apart.
            var coherentGroupMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_publisher_coherent_group", "The current Publisher Coherent Group value.", labelsInfo);
            var topicNameMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_topic_name", "The current topic name value.", labelsInfo);

            // A missing or whitespace-only coherent group is sent as the placeholder, as with the
            // manager strings.
            string coherentGroup = "No configured";

            if (!string.IsNullOrWhiteSpace(publisher.CoherentGroup))
            {
                coherentGroup = publisher.CoherentGroup;
            }

            // TopicName is sent as it stands in the labels, with no placeholder. The four helpers
            // each return early on null input, so an entity with no monitoring data yet still gets
            // its topic name and coherent group.
            await Task.WhenAll(
                    _metricsLogger.SetAsync(topicNameMetric, labelsInfo.TopicName),
                    _metricsLogger.SetAsync(coherentGroupMetric, coherentGroup),
                    SetTopicDescriptionAsync(publisher.MonitoringInfo.TopicDescription, labelsInfo),
                    SetTopicStatisticsAsync(publisher.MonitoringInfo.TopicStatistics, labelsInfo),
                    SetDataWriterDescriptionAsync(publisher.MonitoringInfo.DataWriterDescription, labelsInfo),
                    SetDataWriterStatisticsAsync(publisher.MonitoringInfo.DataWriterStatistics, labelsInfo)
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Labels carry the subscriber's own handle and topic, so each reader gets its own series
        /// under the shared manager labels.
        /// </summary>
        private async Task UpdateSubscriberMonitoringInfoAsync(AbstractSubscriber subscriber)
        {
            // Follows UpdatePublisherMonitoringInfoAsync, except that EntityKind falls back to
            // Subscriber and reader description and statistics replace the writer ones.
            var labelsInfo = new LabelsInfo
            {
                BusMonitoringHandle = _busHandle,
                BusManagerName = _busName,
                BusDomainId = _busDomainId,
                EntityKind = subscriber.MonitoringInfo.IsReplicatorEntity
                    ? EntityKind.Replicator
                    : EntityKind.Subscriber,
                EntityMonitoringHandle = subscriber.MonitoringInfo.MonitoringHandle,
                TopicName = subscriber.TopicName
            };

            // Subscriber coherent groups use their own metric name, so a publisher and a
            // subscriber in the same group still produce separate series.
            var coherentGroupMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_subscriber_coherent_group", "The current Subscriber Coherent Group value.", labelsInfo);
            var topicNameMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_topic_name", "The current topic name value.", labelsInfo);

            string coherentGroup = "No configured";

            if (!string.IsNullOrWhiteSpace(subscriber.CoherentGroup))
            {
                coherentGroup = subscriber.CoherentGroup;
            }

            // Topic description and statistics use the same helpers as publishers. A topic that
            // has both a reader and a writer here is therefore reported twice, once under each
            // entity's labels.
            await Task.WhenAll(
                    _metricsLogger.SetAsync(topicNameMetric, labelsInfo.TopicName),
                    _metricsLogger.SetAsync(coherentGroupMetric, coherentGroup),
                    SetTopicDescriptionAsync(subscriber.MonitoringInfo.TopicDescription, labelsInfo),
                    SetTopicStatisticsAsync(subscriber.MonitoringInfo.TopicStatistics, labelsInfo),
                    SetDataReaderDescriptionAsync(subscriber.MonitoringInfo.DataReaderDescription, labelsInfo),
                    SetDataReaderStatisticsAsync(subscriber.MonitoringInfo.DataReaderStatistics, labelsInfo)
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Builds fresh manager-level labels on each call, so an event-driven update uses the
        /// current cached label fields. ConnectionStatus is cast to double for the gauge.
        /// </summary>
        private async Task SetConnectionStatusAsync()
        {
            await _metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_connection_status",
                    "The current BusNetworkManager connection status.",
                    new LabelsInfo
                    {
                        BusMonitoringHandle = _busHandle,
                        BusManagerName = _busName,
                        BusDomainId = _busDomainId
                    }),
                    (double)_busManager.ConnectionStatus)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Used by the full refresh and by both failover handlers. IsMaster is sent as 1 or 0 and
        /// read at send time.
        /// </summary>
        private async Task SetIsMasterAsync()
        {
            await _metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_is_master",
                        "The current BusNetworkManager is master value.",
                        new LabelsInfo
                        {
                            BusMonitoringHandle = _busHandle,
                            BusManagerName = _busName,
                            BusDomainId = _busDomainId
                        }),
                    _busManager.IsMaster ? 1 : 0)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Reports a has-transport gauge for each of six TransportPrefix values, plus detail gauges
        /// for the ones present. Matching is an exact, case-sensitive string comparison, so
        /// "Builtin.shmem" would not count as shared memory.
        /// </summary>
        private async Task SetBusManagerTransportsAsync()
        {
            var labelsInfo = new LabelsInfo
            {
                BusMonitoringHandle = _busHandle,
                BusManagerName = _busName,
                BusDomainId = _busDomainId
            };

            // Tasks go into a list because the number of sends depends on which transports are
            // present. Seven are always sent: has_transports plus one flag per kind. Up to twelve
            // more carry details.
            var tasks = new List<Task>();

            // True when at least one transport is listed. The per-kind flags below identify
            // transports only by TransportPrefix.
            bool hasTransports = _busManager.AllowedTransports.Any();

            // has_transports is 1 when AllowedTransports has any entry at all, including one whose
            // prefix matches none of the six checked below.
            tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_has_transports", "The current BusNetworkManager has user defined transports value.", labelsInfo), hasTransports ? 1 : 0));

            // Each kind scans AllowedTransports twice, once with Any and once with FirstOrDefault.
            // The list must not change between the two, or FirstOrDefault could return null and
            // the property read that follows would throw.
            bool hasShmemTransport = _busManager.AllowedTransports.Any(t => t.TransportPrefix == "builtin.shmem");

            tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_has_shmem_transport", "The current BusNetworkManager has user defined shared memory transport value.", labelsInfo), hasShmemTransport ? 1 : 0));

            // Detail gauges for a transport are sent only when it is present, so absent transports
            // leave those series unset and do not report zero.
            if (hasShmemTransport)
            {
                // The cast relies on an entry with prefix "builtin.shmem" being a
                // SharedMemoryTransport; any other type there would throw InvalidCastException.
                var shmemTransport = (SharedMemoryTransport)_busManager.AllowedTransports.FirstOrDefault(t => t.TransportPrefix == "builtin.shmem");

                // UsedForDiscovery is sent as 1 or 0 under the shared memory discovery metric.
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_shmem_used_for_discovery", "The current BusNetworkManager uses Shared Memory transport for discovery.", labelsInfo), shmemTransport.UsedForDiscovery ? 1 : 0));
            }

            bool hasUdpv4Transport = _busManager.AllowedTransports.Any(t => t.TransportPrefix == "builtin.udpv4");

            // The flag is sent even when false, so a dashboard sees 0 for a missing UDPv4
            // transport, while its detail gauges below stay unset.
            tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_has_udpv4_transport", "The current BusNetworkManager has user defined UDPv4 transport value.", labelsInfo), hasUdpv4Transport ? 1 : 0));

            if (hasUdpv4Transport)
            {
                // The cast assumes the "builtin.udpv4" entry is a UdpOverIPv4Transport. Only the
                // first matching entry is reported.
                var udpV4Transport = (UdpOverIPv4Transport)_busManager.AllowedTransports.FirstOrDefault(t => t.TransportPrefix == "builtin.udpv4");

                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_udpv4_used_for_discovery", "The current BusNetworkManager uses UDPv4 transport for discovery.", labelsInfo), udpV4Transport.UsedForDiscovery ? 1 : 0));
                // Multicast support is reported only for the two UDP kinds. The TCP and shared
                // memory transports have no such gauge here.
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_udpv4_has_multicast_support", "The current BusNetworkManager UDPv4 transport has multicast support.", labelsInfo), udpV4Transport.HasMulticastSupport ? 1 : 0));
            }

            bool hasUdpv6Transport = _busManager.AllowedTransports.Any(t => t.TransportPrefix == "builtin.udpv6");

            // Same pattern as UDPv4: the flag is always sent, and the two detail gauges are sent
            // only when a "builtin.udpv6" entry exists.
            tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_has_udpv6_transport", "The current BusNetworkManager has user defined UDPv6 transport value.", labelsInfo), hasUdpv6Transport ? 1 : 0));

            if (hasUdpv6Transport)
            {
                // The cast assumes the "builtin.udpv6" entry is a UdpOverIPv6Transport. Only the
                // first matching entry is reported.
                var udpV6Transport = (UdpOverIPv6Transport)_busManager.AllowedTransports.FirstOrDefault(t => t.TransportPrefix == "builtin.udpv6");

                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_udpv6_used_for_discovery", "The current BusNetworkManager uses UDPv6 transport for discovery.", labelsInfo), udpV6Transport.UsedForDiscovery ? 1 : 0));
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_udpv6_has_multicast_support", "The current BusNetworkManager UDPv6 transport has multicast support.", labelsInfo), udpV6Transport.HasMulticastSupport ? 1 : 0));
            }

            // The TCP prefixes have no "builtin." part, unlike the shared memory and UDP ones, and
            // are matched exactly as written.
            bool hasTcpLanTransport = _busManager.AllowedTransports.Any(t => t.TransportPrefix == "tcplan");

            tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_has_tcplan_transport", "The current BusNetworkManager has user defined TCP LAN transport value.", labelsInfo), hasTcpLanTransport ? 1 : 0));

            if (hasTcpLanTransport)
            {
                // The cast assumes the "tcplan" entry is a TcpOverLanIPv4Transport.
                var tcpLanTransport = (TcpOverLanIPv4Transport)_busManager.AllowedTransports.FirstOrDefault(t => t.TransportPrefix == "tcplan");

                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_tcplan_used_for_discovery", "The current BusNetworkManager uses TCP LAN transport for discovery.", labelsInfo), tcpLanTransport.UsedForDiscovery ? 1 : 0));
                // BindingBindingPort is sent directly as the gauge value for the TCP LAN binding
                // port.
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_tcplan_binding_port", "The current BusNetworkManager TCP LAN binding port value.", labelsInfo), tcpLanTransport.BindingBindingPort));
            }

            bool hasUtcpWanTransport = _busManager.AllowedTransports.Any(t => t.TransportPrefix == "utcpwan");

            tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_has_utcpwan_transport", "The current BusNetworkManager has user defined Undiscoverable TCP WAN transport value.", labelsInfo), hasUtcpWanTransport ? 1 : 0));

            if (hasUtcpWanTransport)
            {
                // The cast assumes the "utcpwan" entry is an
                // UndiscoverableTcpOverWanIPv4Transport.
                var utcpWanTransport = (UndiscoverableTcpOverWanIPv4Transport)_busManager.AllowedTransports.FirstOrDefault(t => t.TransportPrefix == "utcpwan");

                // Only the discovery flag is reported for this transport; it has no port or
                // address gauges.
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_utcpwan_used_for_discovery", "The current BusNetworkManager uses Undiscoverable TCP WAN transport for discovery.", labelsInfo), utcpWanTransport.UsedForDiscovery ? 1 : 0));
            }

            bool hasDtcpWanTransport = _busManager.AllowedTransports.Any(t => t.TransportPrefix == "dtcpwan");

            tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_has_dtcpwan_transport", "The current BusNetworkManager has user defined discoverable TCP WAN transport value.", labelsInfo), hasDtcpWanTransport ? 1 : 0));

            if (hasDtcpWanTransport)
            {
                // The cast assumes the "dtcpwan" entry is a DiscoverableTcpOverWanIPv4Transport.
                var dtcpWanTransport = (DiscoverableTcpOverWanIPv4Transport)_busManager.AllowedTransports.FirstOrDefault(t => t.TransportPrefix == "dtcpwan");

                string publicAddress = "No configured";

                // A null public address is reported as "No configured" instead of calling ToString
                // on null.
                if (dtcpWanTransport.PublicAddress != null)
                {
                    // The address object's ToString output is the metric value, so that format
                    // decides the text shown.
                    publicAddress = dtcpWanTransport.PublicAddress.ToString();
                }

                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_dtcpwan_used_for_discovery", "The current BusNetworkManager uses Discoverable TCP WAN transport for discovery.", labelsInfo), dtcpWanTransport.UsedForDiscovery ? 1 : 0));
                // Binding and public ports are separate gauges, so a setup where the two differ
                // shows both values.
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_dtcpwan_binding_port", "The current BusNetworkManager Discoverable TCP WAN binding port value.", labelsInfo), dtcpWanTransport.BindingPort));
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetGaugeMetric("calvilia_distributed_dmb_dtcpwan_public_port", "The current BusNetworkManager Discoverable TCP WAN public port value.", labelsInfo), dtcpWanTransport.PublicPort));
                tasks.Add(_metricsLogger.SetAsync(Metrics.GetStringInfoMetric("calvilia_distributed_dmb_dtcpwan_public_address", "The current BusNetworkManager Discoverable TCP WAN public address value.", labelsInfo), publicAddress));
            }

            // This method completes only when all transport sends complete. The manager refresh
            // awaits it together with its other sends.
            await Task.WhenAll(tasks)
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Sends host_id and process_id. Both null checks are needed, because either the
        /// MonitoringInfo object or its description can be missing.
        /// </summary>
        private async Task SetParticipantDescriptionAsync()
        {
            // Monitoring data may not have arrived yet; in that case nothing is sent and earlier
            // values stay in place.
            if (_busManager.MonitoringInfo != null
                && _busManager.MonitoringInfo.DomainParticipantDescription != null)
            {
                var labelsInfo = new LabelsInfo
                {
                    BusMonitoringHandle = _busHandle,
                    BusManagerName = _busName,
                    BusDomainId = _busDomainId
                };

                // The description is read once into a local, so both gauges come from the same
                // object even if MonitoringInfo replaces it while the sends run.
                renlarex.dds.monitoring.DomainParticipantDescription participantDescription = _busManager.MonitoringInfo.DomainParticipantDescription;

                var hostIdMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_host_id", "The current BusNetworkManager Host ID value.", labelsInfo);
                var processIdMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_process_id", "The current BusNetworkManager Process ID value.", labelsInfo);

                await Task.WhenAll(
                        _metricsLogger.SetAsync(hostIdMetric, participantDescription.host_id),
                        _metricsLogger.SetAsync(processIdMetric, participantDescription.process_id)
                    )
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        /// <summary>
        /// Sends the remote participant, reader and writer counts from one statistics object, read
        /// once into a local so the three values belong together.
        /// </summary>
        private async Task SetParticipantStatisticsAsync()
        {
            // Statistics arrive asynchronously from the bus, so a null value skips this update.
            if (_busManager.MonitoringInfo != null
                && _busManager.MonitoringInfo.DomainParticipantStatistics != null)
            {
                DomainParticipantEntityStatistics participantStatistics = _busManager.MonitoringInfo.DomainParticipantStatistics;

                var labelsInfo = new LabelsInfo
                {
                    BusMonitoringHandle = _busHandle,
                    BusManagerName = _busName,
                    BusDomainId = _busDomainId
                };

                var remoteParticipantCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_remote_participant_count", "The current BusNetworkManager Remote Participant Count value.", labelsInfo);
                var remoteReaderCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_remote_reader_count", "The current BusNetworkManager Remote Reader Count value.", labelsInfo);
                var remoteWriterCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_remote_writer_count", "The current BusNetworkManager Remote Writer Count value.", labelsInfo);

                await Task.WhenAll(
                        _metricsLogger.SetAsync(remoteParticipantCountMetric, participantStatistics.remoteParticipantCount),
                        _metricsLogger.SetAsync(remoteReaderCountMetric, participantStatistics.remoteReaderCount),
                        _metricsLogger.SetAsync(remoteWriterCountMetric, participantStatistics.remoteWriterCount)
                    )
                    .ConfigureAwait(continueOnCapturedContext: false);
            }
        }

        /// <summary>
        /// Shared by publishers and subscribers. The caller's labels decide which entity's series
        /// receives the values.
        /// </summary>
        private async Task SetTopicDescriptionAsync(TopicDescription description, LabelsInfo labelsInfo)
        {
            // A null description skips the topic gauges for this entity and leaves earlier values
            // untouched.
            if (description == null)
            {
                return;
            }

            // type_name falls back to the placeholder when blank. tc_serialized_size is sent as a
            // gauge with no fallback.
            var typeNameMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_topic_type_name", "The current topic type name value.", labelsInfo);
            var typeSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_topic_type_size", "The current topic type serialized size value.", labelsInfo);

            string typeName = "No configured";

            if (!string.IsNullOrWhiteSpace(description.type_name))
            {
                typeName = description.type_name;
            }

            await Task.WhenAll(
                    _metricsLogger.SetAsync(typeNameMetric, typeName),
                    _metricsLogger.SetAsync(typeSizeMetric, description.tc_serialized_size)
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Only the inconsistent topic count and its change are reported from topic statistics.
        /// </summary>
        private async Task SetTopicStatisticsAsync(TopicEntityStatistics statistics, LabelsInfo labelsInfo)
        {
            // A null statistics object means none have been received for this topic yet.
            if (statistics == null)
            {
                return;
            }

            // The total count and the change are both sent as plain gauges holding the values
            // exactly as reported in the status.
            var inconsistentStatusTotalCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_topic_inconsistent_status_total_count", "The current topic inconsistent status total count value.", labelsInfo);
            var inconsistentStatusTotalCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_topic_inconsistent_status_total_count_change", "The current topic inconsistent status total count change value.", labelsInfo);

            await Task.WhenAll(
                    _metricsLogger.SetAsync(inconsistentStatusTotalCountMetric, statistics.inconsistent_topic_status.status.total_count),
                    _metricsLogger.SetAsync(inconsistentStatusTotalCountChangeMetric, statistics.inconsistent_topic_status.status.total_count_change)
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Sends three size gauges for a writer: serialized key maximum, sample maximum and sample
        /// minimum.
        /// </summary>
        private async Task SetDataWriterDescriptionAsync(DataWriterDescription description, LabelsInfo labelsInfo)
        {
            // The writer description may be missing until monitoring data arrives; skip until
            // then.
            if (description == null)
            {
                return;
            }

            var keyMaxSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_key_max_size", "The current data writer serialized key maximum size value.", labelsInfo);
            var sampleMaxSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_sample_max_size", "The current data writer serialized sample maximum size value.", labelsInfo);
            var sampleMinSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_sample_min_size", "The current data writer serialized sample minimum size value.", labelsInfo);

            await Task.WhenAll(
                    _metricsLogger.SetAsync(keyMaxSizeMetric, description.serialized_key_max_size),
                    _metricsLogger.SetAsync(sampleMaxSizeMetric, description.serialized_sample_max_size),
                    _metricsLogger.SetAsync(sampleMinSizeMetric, description.serialized_sample_min_size)
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Sends 45 gauges for one writer from one statistics object. Each value comes from a
        /// nested status field, and sequence numbers go through SequenceNumberToLong.
        /// </summary>
        private async Task SetDataWriterStatisticsAsync(DataWriterEntityStatistics statistics, LabelsInfo labelsInfo)
        {
            // A null statistics object means nothing has been received for this writer yet; no
            // gauges are sent.
            if (statistics == null)
            {
                return;
            }

            // Every metric here uses the caller's labels, which include the writer's handle and
            // topic, so each writer gets its own set of 45 series.
            var cacheStatusSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_cache_status_sample_count", "The current data writer cache status sample count value.", labelsInfo);
            var cacheStatusSamplePeakMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_cache_status_sample_peak", "The current data writer cache status sample peak value.", labelsInfo);
            var filteredSampleBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_filtered_sample_bytes", "The current data writer filtered sample bytes value.", labelsInfo);
            var filteredSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_filtered_sample_count", "The current data writer filtered sample count value.", labelsInfo);
            // Virtual and plain sequence numbers are separate gauges, and each is converted the
            // same way; for example, high 0 and low 42 gives 42.
            var firstAvailableSampleVSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_first_available_sample_virtual_sequence_number", "The current data writer first available sample virtual sequence number value.", labelsInfo);
            var firstAvailableSampleSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_first_available_sample_sequence_number", "The current data writer first available sample sequence number value.", labelsInfo);
            var firstUnacknowledgeSampleSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_first_unacknowledged_sample_sequence_number", "The current data writer first unacknowledged sample sequence number value.", labelsInfo);
            var firstUnacknowledgeSampleVSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_first_unacknowledged_sample_virtual_sequence_number", "The current data writer first unacknowledged sample virtual sequence number value.", labelsInfo);
            var firstUnelapsedKeepDurationSampleSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_first_unelapsed_keep_duration_sample_sequence_numberr", "The current data writer first unelapsed keep duration sample sequence number value.", labelsInfo);
            var lastAvailableSampleVSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_last_available_sample_virtual_sequence_number", "The current data writer last available sample virtual sequence number value.", labelsInfo);
            var lastAvailableSampleSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_last_available_sample_sequence_number", "The current data writer last available sample sequence number value.", labelsInfo);
            var pulledSampleBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_pulled_sample_bytes", "The current data writer pulled sample bytes value.", labelsInfo);
            var pulledSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_pulled_sample_count", "The current data writer pulled sample count value.", labelsInfo);
            var pushedSampleBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_pushed_sample_bytes", "The current data writer pushed sample bytes value.", labelsInfo);
            var pushedSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_pushed_sample_count", "The current data writer pushed sample count value.", labelsInfo);
            var receivedAckBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_received_ack_bytes", "The current data writer received ack bytes value.", labelsInfo);
            var receivedAckCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_received_ack_count", "The current data writer received ack count value.", labelsInfo);
            var receivedNackBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_received_nack_bytes", "The current data writer received nack bytes value.", labelsInfo);
            var receivedNackCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_received_nack_count", "The current data writer received nack count value.", labelsInfo);
            var rejectedSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_rejected_sample_count", "The current data writer rejected sample count value.", labelsInfo);
            // send_window_size is sent as the raw value from the protocol status.
            var sendWindowSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_send_window_size", "The current data writer send window size value.", labelsInfo);
            var sentGapBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_sent_gap_bytes", "The current data writer sent gap bytes value.", labelsInfo);
            var sentGapCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_sent_gap_count", "The current data writer sent gap count value.", labelsInfo);
            var sentHeartbeatBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_sent_heartbeat_bytes", "The current data writer sent heartbeat bytes value.", labelsInfo);
            var sentHeartbeatCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_sent_heartbeat_count", "The current data writer sent heartbeat count value.", labelsInfo);
            // Status blocks such as liveliness lost, offered deadline missed and incompatible QoS
            // each give a total count and a total count change gauge.
            var livelinessLostCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_liveliness_lost_status_total_count", "The current data writer liveliness lost status total count value.", labelsInfo);
            var livelinessLostCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_liveliness_lost_status_total_count_change", "The current data writer liveliness lost status total count change value.", labelsInfo);
            var offeredDeadlineMissedCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_offered_deadline_missed_status_total_count", "The current data writer offered deadline missed status total count value.", labelsInfo);
            var offeredDeadlineMissedCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_offered_deadline_missed_status_total_count_change", "The current data writer offered deadline missed status total count change value.", labelsInfo);
            var offeredIncompatibleQosCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_offered_incompatible_qos_status_total_count", "The current data writer offered incompatible QoS status total count value.", labelsInfo);
            var offeredIncompatibleQosCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_offered_incompatible_qos_status_total_count_change", "The current data writer offered incompatible QoS status total count change value.", labelsInfo);
            var publicationMatchedCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_publication_matched_status_total_count", "The current data writer publication matched status total count value.", labelsInfo);
            var publicationMatchedCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_publication_matched_status_total_count_change", "The current data writer publication matched status total count change value.", labelsInfo);
            // The reader activity status contributes only its inactive count and that count's
            // change.
            var inactiveReaderCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_reader_activity_changed_status_inactive_count", "The current data writer reliable reader activity changed count value.", labelsInfo);
            var inactiveReaderCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_reader_activity_changed_status_inactive_count_change", "The current data writer reliable reader activity changed count change value.", labelsInfo);
            // The reliable writer cache status holds four sub-statuses (empty, full, high
            // watermark and low watermark), and each is reported as its own pair of gauges.
            var emptyReliableWriterCacheCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_empty_reliable_writer_cache_total_count", "The current data writer empty reliable writer cache status total count value.", labelsInfo);
            var emptyReliableWriterCacheCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_empty_reliable_writer_cache_total_count_change", "The current data writer empty reliable writer cache status total count change value.", labelsInfo);
            var fullReliableWriterCacheCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_full_reliable_writer_cache_total_count", "The current data writer full reliable writer cache status total count value.", labelsInfo);
            var fullReliableWriterCacheCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_full_reliable_writer_cache_total_count_change", "The current data writer full reliable writer cache status total count change value.", labelsInfo);
            var highWatermarkReliableWriterCacheCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_high_watermark_reliable_writer_cache_total_count", "The current data writer high watermark reliable writer cache status total count value.", labelsInfo);
            var highWatermarkReliableWriterCacheCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_high_watermark_reliable_writer_cache_total_count_change", "The current data writer high watermark reliable writer cache status total count change value.", labelsInfo);
            var lowWatermarkReliableWriterCacheCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_low_watermark_reliable_writer_cache_total_count", "The current data writer low watermark reliable writer cache status total count value.", labelsInfo);
            var lowWatermarkReliableWriterCacheCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_low_watermark_reliable_writer_cache_total_count_change", "The current data writer low watermark reliable writer cache status total count change value.", labelsInfo);
            // The unacknowledged sample count and its peak come from the same cache status as the
            // watermark counts.
            var unacknowledgedSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_unacknowledged_sample_count", "The current data writer reliable writer cache unacknowledged sample count value.", labelsInfo);
            var unacknowledgedSampleCountPeakMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_writer_reliable_writer_cache_changed_status_unacknowledged_sample_count_peak", "The current data writer reliable writer cache unacknowledged sample count peak value.", labelsInfo);

            // Sequence numbers are combined into one 64-bit value by SequenceNumberToLong before
            // being sent as gauges.
            await Task.WhenAll(
                    _metricsLogger.SetAsync(cacheStatusSampleCountMetric, statistics.datawriter_cache_status.status.sample_count),
                    _metricsLogger.SetAsync(cacheStatusSamplePeakMetric, statistics.datawriter_cache_status.status.sample_count_peak),
                    _metricsLogger.SetAsync(filteredSampleBytesMetric, statistics.datawriter_protocol_status.status.filtered_sample_bytes),
                    _metricsLogger.SetAsync(filteredSampleCountMetric, statistics.datawriter_protocol_status.status.filtered_sample_count),
                    _metricsLogger.SetAsync(firstAvailableSampleVSNMetric, SequenceNumberToLong(statistics.datawriter_protocol_status.status.first_available_sample_virtual_sequence_number)),
                    _metricsLogger.SetAsync(firstAvailableSampleSNMetric, SequenceNumberToLong(statistics.datawriter_protocol_status.status.first_available_sequence_number)),
                    _metricsLogger.SetAsync(firstUnacknowledgeSampleSNMetric, SequenceNumberToLong(statistics.datawriter_protocol_status.status.first_unacknowledged_sample_sequence_number)),
                    _metricsLogger.SetAsync(firstUnacknowledgeSampleVSNMetric, SequenceNumberToLong(statistics.datawriter_protocol_status.status.first_unacknowledged_sample_virtual_sequence_number)),
                    _metricsLogger.SetAsync(firstUnelapsedKeepDurationSampleSNMetric, SequenceNumberToLong(statistics.datawriter_protocol_status.status.first_unelapsed_keep_duration_sample_sequence_number)),
                    _metricsLogger.SetAsync(lastAvailableSampleVSNMetric, SequenceNumberToLong(statistics.datawriter_protocol_status.status.last_available_sample_virtual_sequence_number)),
                    _metricsLogger.SetAsync(lastAvailableSampleSNMetric, SequenceNumberToLong(statistics.datawriter_protocol_status.status.last_available_sequence_number)),
                    _metricsLogger.SetAsync(pulledSampleBytesMetric, statistics.datawriter_protocol_status.status.pulled_sample_bytes),
                    _metricsLogger.SetAsync(pulledSampleCountMetric, statistics.datawriter_protocol_status.status.pulled_sample_count),
                    _metricsLogger.SetAsync(pushedSampleBytesMetric, statistics.datawriter_protocol_status.status.pushed_sample_bytes),
                    _metricsLogger.SetAsync(pushedSampleCountMetric, statistics.datawriter_protocol_status.status.pushed_sample_count),
                    _metricsLogger.SetAsync(receivedAckBytesMetric, statistics.datawriter_protocol_status.status.received_ack_bytes),
                    _metricsLogger.SetAsync(receivedAckCountMetric, statistics.datawriter_protocol_status.status.received_ack_count),
                    _metricsLogger.SetAsync(receivedNackBytesMetric, statistics.datawriter_protocol_status.status.received_nack_bytes),
                    _metricsLogger.SetAsync(receivedNackCountMetric, statistics.datawriter_protocol_status.status.received_nack_count),
                    _metricsLogger.SetAsync(rejectedSampleCountMetric, statistics.datawriter_protocol_status.status.rejected_sample_count),
                    _metricsLogger.SetAsync(sendWindowSizeMetric, statistics.datawriter_protocol_status.status.send_window_size),
                    _metricsLogger.SetAsync(sentGapBytesMetric, statistics.datawriter_protocol_status.status.sent_gap_bytes),
                    _metricsLogger.SetAsync(sentGapCountMetric, statistics.datawriter_protocol_status.status.sent_gap_count),
                    _metricsLogger.SetAsync(sentHeartbeatBytesMetric, statistics.datawriter_protocol_status.status.sent_heartbeat_bytes),
                    _metricsLogger.SetAsync(sentHeartbeatCountMetric, statistics.datawriter_protocol_status.status.sent_heartbeat_count),
                    _metricsLogger.SetAsync(livelinessLostCountMetric, statistics.liveliness_lost_status.status.total_count),
                    _metricsLogger.SetAsync(livelinessLostCountChangeMetric, statistics.liveliness_lost_status.status.total_count_change),
                    _metricsLogger.SetAsync(offeredDeadlineMissedCountMetric, statistics.offered_deadline_missed_status.status.total_count),
                    _metricsLogger.SetAsync(offeredDeadlineMissedCountChangeMetric, statistics.offered_deadline_missed_status.status.total_count_change),
                    _metricsLogger.SetAsync(offeredIncompatibleQosCountMetric, statistics.offered_incompatible_qos_status.status.total_count),
                    _metricsLogger.SetAsync(offeredIncompatibleQosCountChangeMetric, statistics.offered_incompatible_qos_status.status.total_count_change),
                    _metricsLogger.SetAsync(publicationMatchedCountMetric, statistics.publication_matched_status.status.total_count),
                    _metricsLogger.SetAsync(publicationMatchedCountChangeMetric, statistics.publication_matched_status.status.total_count_change),
                    _metricsLogger.SetAsync(inactiveReaderCountMetric, statistics.reliable_reader_activity_changed_status.status.inactive_count),
                    _metricsLogger.SetAsync(inactiveReaderCountChangeMetric, statistics.reliable_reader_activity_changed_status.status.inactive_count_change),
                    _metricsLogger.SetAsync(emptyReliableWriterCacheCountMetric, statistics.reliable_writer_cache_changed_status.status.empty_reliable_writer_cache.total_count),
                    _metricsLogger.SetAsync(emptyReliableWriterCacheCountChangeMetric, statistics.reliable_writer_cache_changed_status.status.empty_reliable_writer_cache.total_count_change),
                    _metricsLogger.SetAsync(fullReliableWriterCacheCountMetric, statistics.reliable_writer_cache_changed_status.status.full_reliable_writer_cache.total_count),
                    _metricsLogger.SetAsync(fullReliableWriterCacheCountChangeMetric, statistics.reliable_writer_cache_changed_status.status.full_reliable_writer_cache.total_count_change),
                    _metricsLogger.SetAsync(highWatermarkReliableWriterCacheCountMetric, statistics.reliable_writer_cache_changed_status.status.high_watermark_reliable_writer_cache.total_count),
                    _metricsLogger.SetAsync(highWatermarkReliableWriterCacheCountChangeMetric, statistics.reliable_writer_cache_changed_status.status.high_watermark_reliable_writer_cache.total_count_change),
                    _metricsLogger.SetAsync(lowWatermarkReliableWriterCacheCountMetric, statistics.reliable_writer_cache_changed_status.status.low_watermark_reliable_writer_cache.total_count),
                    _metricsLogger.SetAsync(lowWatermarkReliableWriterCacheCountChangeMetric, statistics.reliable_writer_cache_changed_status.status.low_watermark_reliable_writer_cache.total_count_change),
                    _metricsLogger.SetAsync(unacknowledgedSampleCountMetric, statistics.reliable_writer_cache_changed_status.status.unacknowledged_sample_count),
                    _metricsLogger.SetAsync(unacknowledgedSampleCountPeakMetric, statistics.reliable_writer_cache_changed_status.status.unacknowledged_sample_count_peak)
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// The reader description adds an is_content_filtered flag, sent as 1 or 0, to the three
        /// size gauges a writer also reports.
        /// </summary>
        private async Task SetDataReaderDescriptionAsync(DataReaderDescription description, LabelsInfo labelsInfo)
        {
            // A null reader description skips the reader size gauges.
            if (description == null)
            {
                return;
            }
           
            var isContentFilteredMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_is_content_filtered", "The current data reader is content filtered value.", labelsInfo);
            var keyMaxSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_key_max_size", "The current data reader serialized key maximum size value.", labelsInfo);
            var sampleMaxSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_max_size", "The current data reader serialized sample maximum size value.", labelsInfo);
            var sampleMinSizeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_min_size", "The current data reader serialized sample minimum size value.", labelsInfo);

            await Task.WhenAll(
                    _metricsLogger.SetAsync(isContentFilteredMetric, description.is_content_filtered ? 1 : 0),
                    _metricsLogger.SetAsync(keyMaxSizeMetric, description.serialized_key_max_size),
                    _metricsLogger.SetAsync(sampleMaxSizeMetric, description.serialized_sample_max_size),
                    _metricsLogger.SetAsync(sampleMinSizeMetric, description.serialized_sample_min_size)
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Sends 43 metrics for one reader: 39 gauges and four string info metrics that carry
        /// sanitized instance handles.
        /// </summary>
        private async Task SetDataReaderStatisticsAsync(DataReaderEntityStatistics statistics, LabelsInfo labelsInfo)
        {
            // A null value means no reader statistics have arrived yet; the gauges keep their
            // previous values.
            if (statistics == null)
            {
                return;
            }

            // As with writers, each reader metric uses the caller's labels, so readers on the same
            // topic get separate series by handle.
            var cacheStatusSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_cache_status_sample_count", "The current data reader cache status sample count value.", labelsInfo);
            var cacheStatusSamplePeakCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_cache_status_sample_count_peak", "The current data reader cache status sample count peak value.", labelsInfo);
            var duplicateSampleBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_duplicate_sample_bytes", "The current data reader duplicate sample bytes value.", labelsInfo);
            var duplicateSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_duplicate_sample_count", "The current data reader duplicate sample count value.", labelsInfo);
            var filteredSampleBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_filtered_sample_bytes", "The current data reader filtered sample bytes value.", labelsInfo);
            var filteredSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_filtered_sample_count", "The current data reader filtered sample count value.", labelsInfo);
            var receivedGapBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_received_gap_bytes", "The current data reader received gap bytes value.", labelsInfo);
            var receivedGapCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_received_gap_count", "The current data reader received gap count value.", labelsInfo);
            var receivedHeartbeatBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_received_heartbeat_bytes", "The current data reader received heartbeat bytes value.", labelsInfo);
            var receivedHeartbeatCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_received_heartbeat_count", "The current data reader received heartbeat count value.", labelsInfo);
            var receivedSampleBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_received_sample_bytes", "The current data reader received sample bytes value.", labelsInfo);
            var receivedSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_received_sample_count", "The current data reader received sample count value.", labelsInfo);
            var rejectedSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_rejected_sample_count", "The current data reader rejected sample count value.", labelsInfo);
            var sentAckBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sent_ack_bytes", "The current data reader sent ack bytes value.", labelsInfo);
            var sentAckCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sent_ack_count", "The current data reader sent ack count value.", labelsInfo);
            var sentNackBytesMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sent_nack_bytes", "The current data reader sent nack bytes value.", labelsInfo);
            var sentNackCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sent_nack_count", "The current data reader sent nack count value.", labelsInfo);
            var uncommittedSampleCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_uncommitted_sample_count", "The current data reader uncommitted sample count value.", labelsInfo);
            // Reader sequence numbers come from the protocol status and are converted with
            // SequenceNumberToLong, like the writer ones.
            var firstAvailableSampleSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_first_available_sample_sequence_number", "The current data reader first available sample sequence number value.", labelsInfo);
            var lastAvailableSampleSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_last_available_sample_sequence_number", "The current data reader last available sample sequence number value.", labelsInfo);
            var lastCommittedSampleSNMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_last_committed_sample_sequence_number", "The current data reader last committed sample sequence number value.", labelsInfo);
            var livelinessNotAliveCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_liveliness_not_alive_count", "The current data reader liveliness changed not alive count value.", labelsInfo);
            var livelinessNotAliveCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_liveliness_not_alive_count_change", "The current data reader liveliness changed not alive count change value.", labelsInfo);
            // The last publication handle is a string info metric whose value is the handle's
            // ToString output passed through SanitizeHandleString.
            var livelinessLastHandleMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_reader_liveliness_last_publication_handle", "The current data reader liveliness last publication handle value.", labelsInfo);
            var requestedDeadlineMissedCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_requested_deadline_missed_total_count", "The current data reader requested deadline missed total count value.", labelsInfo);
            var requestedDeadlineMissedCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_requested_deadline_missed_total_count_change", "The current data reader requested deadline missed total count change value.", labelsInfo);
            var requestedDeadlineMissedLastHandleMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_reader_requested_deadline_missed_last_instance_handle", "The current data reader requested deadline missed last instance handle value.", labelsInfo);
            var requestedQosMissedCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_requested_incompatible_qps_total_count", "The current data reader requested incompatible QoS total count value.", labelsInfo);
            var requestedQosMissedCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_requested_incompatible_qos_total_count_change", "The current data reader requested incompatible QoS total count change value.", labelsInfo);
            // last_policy_id is sent directly, so the gauge holds the policy's number.
            var requestedQosLastPolicyIdMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_requested_incompatible_qos_last_policy_id", "The current data reader requested incompatible QoS last policy ID value.", labelsInfo);
            var sampleLostCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_lost_total_count", "The current data reader sample lost total count value.", labelsInfo);
            var sampleLostCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_lost_total_count_change", "The current data reader sample lost total count change value.", labelsInfo);
            // last_reason is cast to double, so the gauge holds the reason's numeric value, not
            // its name.
            var sampleLostLastReasonMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_lost_last_reason", "The current data reader sample lost last reason value.", labelsInfo);
            var sampleRejectedCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_rejected_total_count", "The current data reader sample rejected total count value.", labelsInfo);
            var sampleRejectedCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_rejected_total_count_change", "The current data reader sample rejected total count change value.", labelsInfo);
            var sampleRejectedLastReasonMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_sample_rejected_last_reason", "The current data reader sample rejected last reason value.", labelsInfo);
            var sampleRejectedLastHandleMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_reader_sample_rejected_last_instance_handle", "The current data reader sample rejected last instance handle value.", labelsInfo);
            // Subscription matched reports the total count and its change, plus the current count
            // with its change and peak: five gauges in all.
            var subscriptionMatchedCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_subscription_matched_total_count", "The current data reader subscription matched total count value.", labelsInfo);
            var subscriptionMatchedCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_subscription_matched_total_count_change", "The current data reader subscription matched total count change value.", labelsInfo);
            var subscriptionMatchedCurrentCountMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_subscription_matched_current_count", "The current data reader subscription matched current count value.", labelsInfo);
            var subscriptionMatchedCurrentCountChangeMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_subscription_matched_current_count_change", "The current data reader subscription matched current count change value.", labelsInfo);
            var subscriptionMatchedCurrentCountPeakMetric = Metrics.GetGaugeMetric("calvilia_distributed_dmb_reader_subscription_matched_current_count_peak", "The current data reader subscription matched current count peak value.", labelsInfo);
            var subscriptionMatchedLastHandleMetric = Metrics.GetStringInfoMetric("calvilia_distributed_dmb_reader_subscription_matched_last_publication_handle", "The current data reader subscription matched last publication handle value.", labelsInfo);

            // The last-handle values are sent as sanitized strings because an instance handle has
            // no single numeric value for a gauge.
            await Task.WhenAll(
                    _metricsLogger.SetAsync(cacheStatusSampleCountMetric, statistics.datareader_cache_status.status.sample_count),
                    _metricsLogger.SetAsync(cacheStatusSamplePeakCountMetric, statistics.datareader_cache_status.status.sample_count_peak),
                    _metricsLogger.SetAsync(duplicateSampleBytesMetric, statistics.datareader_protocol_status.status.duplicate_sample_bytes),
                    _metricsLogger.SetAsync(duplicateSampleCountMetric, statistics.datareader_protocol_status.status.duplicate_sample_count),
                    _metricsLogger.SetAsync(filteredSampleBytesMetric, statistics.datareader_protocol_status.status.filtered_sample_bytes),
                    _metricsLogger.SetAsync(filteredSampleCountMetric, statistics.datareader_protocol_status.status.filtered_sample_count),
                    _metricsLogger.SetAsync(receivedGapBytesMetric, statistics.datareader_protocol_status.status.received_gap_bytes),
                    _metricsLogger.SetAsync(receivedGapCountMetric, statistics.datareader_protocol_status.status.received_gap_count),
                    _metricsLogger.SetAsync(receivedHeartbeatBytesMetric, statistics.datareader_protocol_status.status.received_heartbeat_bytes),
                    _metricsLogger.SetAsync(receivedHeartbeatCountMetric, statistics.datareader_protocol_status.status.received_heartbeat_count),
                    _metricsLogger.SetAsync(receivedSampleBytesMetric, statistics.datareader_protocol_status.status.received_sample_bytes),
                    _metricsLogger.SetAsync(receivedSampleCountMetric, statistics.datareader_protocol_status.status.received_sample_count),
                    _metricsLogger.SetAsync(rejectedSampleCountMetric, statistics.datareader_protocol_status.status.rejected_sample_count),
                    _metricsLogger.SetAsync(sentAckBytesMetric, statistics.datareader_protocol_status.status.sent_ack_bytes),
                    _metricsLogger.SetAsync(sentAckCountMetric, statistics.datareader_protocol_status.status.sent_ack_count),
                    _metricsLogger.SetAsync(sentNackBytesMetric, statistics.datareader_protocol_status.status.sent_nack_bytes),
                    _metricsLogger.SetAsync(sentNackCountMetric, statistics.datareader_protocol_status.status.sent_nack_count),
                    _metricsLogger.SetAsync(uncommittedSampleCountMetric, statistics.datareader_protocol_status.status.uncommitted_sample_count),
                    _metricsLogger.SetAsync(firstAvailableSampleSNMetric, SequenceNumberToLong(statistics.datareader_protocol_status.status.first_available_sample_sequence_number)),
                    _metricsLogger.SetAsync(lastAvailableSampleSNMetric, SequenceNumberToLong(statistics.datareader_protocol_status.status.last_available_sample_sequence_number)),
                    _metricsLogger.SetAsync(lastCommittedSampleSNMetric, SequenceNumberToLong(statistics.datareader_protocol_status.status.last_committed_sample_sequence_number)),
                    _metricsLogger.SetAsync(livelinessNotAliveCountMetric, statistics.liveliness_changed_status.status.not_alive_count),
                    _metricsLogger.SetAsync(livelinessNotAliveCountChangeMetric, statistics.liveliness_changed_status.status.not_alive_count_change),
                    _metricsLogger.SetAsync(livelinessLastHandleMetric, SanitizeHandleString(statistics.liveliness_changed_status.status.last_publication_handle.ToString())),
                    _metricsLogger.SetAsync(requestedDeadlineMissedCountMetric, statistics.requested_deadline_missed_status.status.total_count),
                    _metricsLogger.SetAsync(requestedDeadlineMissedCountChangeMetric, statistics.requested_deadline_missed_status.status.total_count_change),
                    _metricsLogger.SetAsync(requestedDeadlineMissedLastHandleMetric, SanitizeHandleString(statistics.requested_deadline_missed_status.status.last_instance_handle.ToString())),
                    _metricsLogger.SetAsync(requestedQosMissedCountMetric, statistics.requested_incompatible_qos_status.status.total_count),
                    _metricsLogger.SetAsync(requestedQosMissedCountChangeMetric, statistics.requested_incompatible_qos_status.status.total_count_change),
                    _metricsLogger.SetAsync(requestedQosLastPolicyIdMetric, statistics.requested_incompatible_qos_status.status.last_policy_id),
                    _metricsLogger.SetAsync(sampleLostCountMetric, statistics.sample_lost_status.status.total_count),
                    _metricsLogger.SetAsync(sampleLostCountChangeMetric, statistics.sample_lost_status.status.total_count_change),
                    _metricsLogger.SetAsync(sampleLostLastReasonMetric, (double)statistics.sample_lost_status.status.last_reason),
                    _metricsLogger.SetAsync(sampleRejectedCountMetric, statistics.sample_rejected_status.status.total_count),
                    _metricsLogger.SetAsync(sampleRejectedCountChangeMetric, statistics.sample_rejected_status.status.total_count_change),
                    _metricsLogger.SetAsync(sampleRejectedLastReasonMetric, (double)statistics.sample_rejected_status.status.last_reason),
                    _metricsLogger.SetAsync(sampleRejectedLastHandleMetric, SanitizeHandleString(statistics.sample_rejected_status.status.last_instance_handle.ToString())),
                    _metricsLogger.SetAsync(subscriptionMatchedCountMetric, statistics.subscription_matched_status.status.total_count),
                    _metricsLogger.SetAsync(subscriptionMatchedCountChangeMetric, statistics.subscription_matched_status.status.total_count_change),
                    _metricsLogger.SetAsync(subscriptionMatchedCurrentCountMetric, statistics.subscription_matched_status.status.current_count),
                    _metricsLogger.SetAsync(subscriptionMatchedCurrentCountChangeMetric, statistics.subscription_matched_status.status.current_count_change),
                    _metricsLogger.SetAsync(subscriptionMatchedCurrentCountPeakMetric, statistics.subscription_matched_status.status.current_count_peak),
                    _metricsLogger.SetAsync(subscriptionMatchedLastHandleMetric, SanitizeHandleString(statistics.subscription_matched_status.status.last_publication_handle.ToString()))
                )
                .ConfigureAwait(continueOnCapturedContext: false);
        }

        /// <summary>
        /// Reports whether refreshes may publish: not disposed, started, bus initialized and a
        /// non-blank bus name.
        /// </summary>
        private bool CheckRunning()
        {
            // Checked before Wait because Dispose disposes the semaphore. This early return avoids
            // waiting on a disposed semaphore once disposal has finished.
            if (_disposed)
            {
                // Returning false here makes every event handler and refresh do nothing after
                // Dispose, without touching the semaphore.
                return false;
            }

            // A blocking Wait, which runs on whatever thread raised the event or started the
            // refresh. It is held only for the flag reads below.
            _interfaceLock.Wait();

            try
            {
                // _disposed is checked again under the lock because Dispose may have run between
                // the first check and acquiring the lock.
                return !_disposed
                    && _isRunning
                    && _busManager.IsInitialized
                    && !string.IsNullOrWhiteSpace(_busName);
            }
            finally
            {
                // Released before any metric is sent, so the lock is never held across SetAsync
                // calls.
                _interfaceLock.Release();
            }
        }

        /// <summary>
        /// Declared async void to fit the event signature, so the bus manager cannot await it or
        /// observe its failures.
        /// </summary>
        private async void MonitoringInfoPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The check runs before the switch, so a property change that arrives while stopped is
            // dropped, not queued.
            if (CheckRunning())
            {
                // Only a NullReferenceException raised while _disposed is true is swallowed. Any
                // other exception leaves this async void method and is raised on the
                // synchronization context or thread pool, where nothing here observes it.
                try
                {
                    // Any other property name matches no case and publishes nothing.
                    switch (e.PropertyName)
                    {
                        // A description change only needs the host and process ID gauges, not a full
                        // refresh.
                        case nameof(BusNetworkManagerMonitoring.DomainParticipantDescription):
                            await SetParticipantDescriptionAsync()
                                .ConfigureAwait(continueOnCapturedContext: false);
                            break;
                        // A statistics change refreshes the manager and every publisher and
                        // subscriber, since the per-entity statistics are published alongside it.
                        case nameof(BusNetworkManagerMonitoring.DomainParticipantStatistics):
                            await UpdateAllMonitoringInfoAsync()
                                .ConfigureAwait(continueOnCapturedContext: false);
                            break;
                    }
                }
                catch (NullReferenceException) when (_disposed)
                {
                    // Dispose cleared the fields after CheckRunning passed; nothing is left to update.
                }
            }
        }

        /// <summary>
        /// Only the connection gauge is refreshed; the other settings do not change with connection
        /// status.
        /// </summary>
        private async void BusManagerConnectionStatusChanged(object sender, ConnectionStatusChangedEventArgs e)
        {
            // The event arguments are not read; the gauge value comes from _busManager when it is
            // sent.
            if (CheckRunning())
            {
                try
                {
                    await SetConnectionStatusAsync()
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (NullReferenceException) when (_disposed)
                {
                    // Dispose cleared the fields after CheckRunning passed; nothing is left to update.
                }
            }
        }

        /// <summary>
        /// After a failover, both connection status and master role may have changed, so both
        /// gauges are refreshed together.
        /// </summary>
        private async void BusManagerFailoverAccomplished(object sender, EventArgs e)
        {
            // The event arguments are not used; both gauges are read from the bus manager at send
            // time and sent concurrently.
            if (CheckRunning())
            {
                try
                {
                    await Task.WhenAll(
                            SetConnectionStatusAsync(),
                            SetIsMasterAsync()
                        )
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (NullReferenceException) when (_disposed)
                {
                    // Dispose cleared the fields after CheckRunning passed; nothing is left to update.
                }
            }
        }

        /// <summary>
        /// Same refresh as failover, since failback also moves the master role.
        /// </summary>
        private async void BusManagerFailbackAccomplished(object sender, EventArgs e)
        {
            // Same checks and the same two sends as the failover handler.
            if (CheckRunning())
            {
                try
                {
                    await Task.WhenAll(
                            SetConnectionStatusAsync(),
                            SetIsMasterAsync()
                        )
                        .ConfigureAwait(continueOnCapturedContext: false);
                }
                catch (NullReferenceException) when (_disposed)
                {
                    // Dispose cleared the fields after CheckRunning passed; nothing is left to update.
                }
            }
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Takes the lock, marks the object disposed and drops its references, then disposes the
        /// semaphore. Call it once: a second call would wait on the already disposed semaphore,
        /// which throws ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            // The lock is held while the fields are cleared, so a CheckRunning that holds the lock
            // sees either the full running state or _disposed set, never a half-cleared object.
            _interfaceLock.Wait();
            {
                // The heartbeat is disposed rather than stopped. The null-conditional keeps this
                // line from throwing if the field is already null.
                _managerHeartbeatService?.Dispose();

                _disposed = true;
                _isRunning = false;
                // After these fields are cleared, an event handler that passed CheckRunning
                // earlier fails with NullReferenceException, which its catch filter swallows
                // because _disposed is already true.
                _busManager = null;
                _metricsLogger = null;
                _managerHeartbeatService = null;
            }
            _interfaceLock.Release();

            // The semaphore is disposed last, after release. From then on only the early _disposed
            // check in CheckRunning keeps callers away from it.
            _interfaceLock.Dispose();
        }

        #endregion
    }
}
