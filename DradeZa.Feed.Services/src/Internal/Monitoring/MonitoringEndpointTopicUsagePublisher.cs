/*
 * Collects per-topic publish and receive events, folds them into one entry per registered topic,
 * and periodically publishes those entries on a metrics channel. Callers on any thread push events
 * into a concurrent queue. A one-shot timer drains that queue every five seconds, updating topic
 * entries and the per-second timestamp queues. A heartbeat from the endpoint timer clones each
 * entry, reports it, and publishes the used ones. Initialize must run before registering topics,
 * queuing events or reading statistics, and Dispose releases both the heartbeat subscription and
 * the timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.Monitoring;

internal class MonitoringEndpointTopicUsagePublisher :
    IMonitoringEndpointTopicUsagePublisher,
    IDisposable,
    IInitializable
{
    private readonly IMetaChannelHandler _metaChannelHandler;
    private readonly IMonitoringEndpointTimer _monitoringEndpointTimer;
    private readonly ILoggingApplicationHandler _loggingHandler;

    /// <summary>
    /// Created in Initialize; it stays null when the instance is disposed before that, which
    /// Dispose checks.
    /// </summary>
    private System.Timers.Timer _timer;
    private IDataPublisher<MonitoringEndpointUsedTopic> _monitoringUsedTopicPublisher;

    public MonitoringEndpointTopicUsagePublisher(IMetaChannelHandler metaChannelHandler,
        IMonitoringEndpointTimer monitoringEndpointTimer, ILoggingApplicationHandler loggingHandler)
    {
        Ensure.That(metaChannelHandler, nameof(metaChannelHandler)).IsNotNull();
        Ensure.That(monitoringEndpointTimer, nameof(monitoringEndpointTimer)).IsNotNull();
        Ensure.That(loggingHandler, nameof(loggingHandler)).IsNotNull();

        _metaChannelHandler = metaChannelHandler;
        _monitoringEndpointTimer = monitoringEndpointTimer;
        _loggingHandler = loggingHandler;
    }

    public bool Initialized { get; private set; }

    public void Initialize(IParticipantConfig participantConfig)
    {
        Ensure.That(participantConfig, nameof(participantConfig)).IsNotNull();

        // Set before any topic can be registered, because CreateEntry stamps it into every entry.
        _participantId = participantConfig.Id;

        // When the configuration or its monitoring settings are missing, the multicast group falls
        // back to -1.
        _monitoringUsedTopicPublisher =
            (IDataPublisher<MonitoringEndpointUsedTopic>)_metaChannelHandler.CreatePublisher<MonitoringEndpointUsedTopic>(
                new TransportChannelConfig
                {
                    TopicName = MetaChannelConstants.MONITORING_USED_TOPICS_TOPIC_NAME,
                    QoS = QosProfile.Metrics,
                    MultiCastGroup = participantConfig.Configuration?.MonitoringSettings?.TsfMonitoringMultiCastGroup ?? -1
                });

        //Initialize STF-Metrics
        _publishMessageStatisticsQueue.Initialize(60000);
        _receiveMessageStatisticsQueue.Initialize(60000);

        _monitoringEndpointTimer.SubscribeHeartBeat(EnqueueSend);

        // AutoReset is off, so the timer fires only once. ProceedMetrics restarts it after each
        // drain, so drains never overlap and each one starts 5 seconds after the previous one
        // ended.
        _timer = new System.Timers.Timer(5000);
        _timer.Elapsed += ProceedMetrics;
        _timer.AutoReset = false;
        _timer.Start();

        Initialized = true;
    }


    public void RegisterTopic<TTransportType>(string topicName)
    {
        // Throws before Initialize, since entries need the participant id that Initialize stores.
        Ensure.That(Initialized).Is(true);

        if (_isDisposed)
        {
            return;
        }

        // TryAdd keeps the first entry for a name, so a repeated registration is ignored, even one
        // with another transport type.
        _usedTopics.TryAdd(topicName, CreateEntry<TTransportType>(topicName));
    }

    public void QueuePublishInformation(IMonitoringEndpointTopicPublishMessage topicPublishMessage)
    {
        Ensure.That(Initialized).Is(true);

        if (_isDisposed)
        {
            return;
        }

        try
        {
            // If the message does not also implement IMonitoringEndpointTopicMessage, the cast
            // throws and the error is logged with topic details instead of reaching the caller.
            _topicMetricsQueue.Enqueue((IMonitoringEndpointTopicMessage)topicPublishMessage);
        }
        catch (Exception ex)
        {
            _loggingHandler.Error(ex, new List<KeyValuePair<string, string>>
            {
                new ("TopicName", topicPublishMessage.TopicName),
                new ("TransportType", topicPublishMessage.Message?.GetType().FullName ?? "Message is null"),
                new ("Timestamp", topicPublishMessage.TimeStamp.ToString(CultureInfo.InvariantCulture))
            }, $"Error while proceeding publisher monitoring info for topic {topicPublishMessage.TopicName}");
        }
    }

    public void QueueReceptionInformation(IMonitoringEndpointTopicReceptionMessage topicReceptionMessage)
    {
        Ensure.That(Initialized).Is(true);

        if (_isDisposed)
        {
            return;
        }

        try
        {
            // Only the enqueue happens on the caller's thread; all entry updates are deferred to
            // the timer drain.
            _topicMetricsQueue.Enqueue(topicReceptionMessage);
        }
        catch (Exception ex)
        {
            _loggingHandler.Error(ex, new List<KeyValuePair<string, string>>
            {
                new ("TopicName", topicReceptionMessage.TopicName),
                new ("TransportType", topicReceptionMessage.Message?.GetType().FullName ?? "Message is null"),
                new ("Timestamp", topicReceptionMessage.TimeStamp.ToString(CultureInfo.InvariantCulture)),
                new ("InstanceCount", topicReceptionMessage.InstanceCount.ToString()),
                new ("IsRemoveMessage", topicReceptionMessage.IsDelete ? "Yes" : "No"),
            }, $"Error while proceeding subscriber monitoring info for topic {topicReceptionMessage.TopicName}");
        }
    }

    public IMonitoringEndpointMessageStatistic GetPublishStatistic()
    {
        Ensure.That(Initialized).Is(true);

        // Takes the publish timestamps held as of now and converts them into per-second rates.
        return CalculateMessageStatistic(_publishMessageStatisticsQueue.GetStatisticAsOf(DateTime.UtcNow));
    }

    public IMonitoringEndpointMessageStatistic GetReceiveStatistic()
    {
        Ensure.That(Initialized).Is(true);

        return CalculateMessageStatistic(_receiveMessageStatisticsQueue.GetStatisticAsOf(DateTime.UtcNow));
    }

    /// <summary>
    /// Both statistics queues are shared by all topics, so resetting one topic empties the rate
    /// history of every topic. The entry itself is reset only if it is registered and already used.
    /// </summary>
    public void ResetMonitoringInfo(string topicName)
    {
        //Statistics are updated with start time to current time where topic info is already removed from dictionary.
        //So it is better to clear statistic info before topic items. 
        _receiveMessageStatisticsQueue.Clear();
        _publishMessageStatisticsQueue.Clear();
        if (_usedTopics.TryGetValue(topicName, out var topic) && topic.Used)
        {
            topic.Reset();
        }
    }

    /// <summary>
    /// Runs on each heartbeat. Each entry is cloned under its lock, so the reported snapshot cannot
    /// change midway, and every clone is reported to the metrics sink. Only entries marked used are
    /// also published. The disposed check between entries stops a pass partway through once Dispose
    /// has begun.
    /// </summary>
    void WorkerSendUsedTopics(ITsfMonitoringMetrics tsfMonitoringMetrics,
        IEnumerable<IMonitoringEndpointTopicEntry> list)
    {
        foreach (var topic in list)
        {
            if (_isDisposed)
            {
                return;
            }

            lock (topic)
            {
                var usedTopic = (MonitoringEndpointUsedTopic)topic.Item.Clone();
                tsfMonitoringMetrics.Report(usedTopic);

                if (!topic.Used)
                {
                    continue;
                }

                _monitoringUsedTopicPublisher.Publish(usedTopic);
            }
        }
    }

    void EnqueueSend(ITsfMonitoringMetrics tsfMonitoringMetrics)
    {
        if (_isDisposed)
        {
            return;
        }

        // ConcurrentDictionary.Values returns a snapshot, so topics registered during a pass are
        // first sent on the next heartbeat.
        WorkerSendUsedTopics(tsfMonitoringMetrics, _usedTopics.Values);
    }

    DateTime GetDateTimePrecisionSec(DateTime dateTime)
    {
        // Drops the millisecond part, so 10:00:05.750 becomes 10:00:05.000. Ticks finer than a
        // millisecond remain, but GetUnixTime truncates them, so all samples in one second map to
        // the same key.
        return dateTime.AddMilliseconds(dateTime.Millisecond * -1);
    }

    long GetUnixTime(DateTime timeFrame)
    {
        // Gives milliseconds since the Unix epoch; the cast to long truncates toward zero.
        return (long)(timeFrame - new DateTime(1970, 1, 1)).TotalMilliseconds;
    }

    /// <summary>
    /// Turns second-truncated timestamps into messages-per-second values, one count per distinct
    /// second. For example, samples at seconds A, A, A, B give counts {3, 1}: min 1, max 3, average
    /// 2. Seconds with no samples add no zero count.
    /// </summary>
    IMonitoringEndpointMessageStatistic CalculateMessageStatistic(IEnumerable<DateTime> values)
    {
        var unixTimes = values.Select(GetUnixTime).ToList();
        var uniqueTimes = unixTimes.Distinct();

        var messageRateStatistic = uniqueTimes.ToDictionary(tf => tf,
            tf => unixTimes.Count(x => tf == x));
        // Equal per-second counts are all kept as separate set elements. With no samples, Min and
        // Max of the empty set are 0 and Avg is set to zero.
        var sortList = new SortedSet<int>(messageRateStatistic.Values,
            Comparer<int>.Create((x, y) => x < y ? -1 : 1));

        return new MonitoringEndpointMessageStatistic
        {
            MessagePerSecMin = sortList.Min,
            MessagesPerSecMax = sortList.Max,
            MessagesPerSecAvg =
                sortList.Count > 0 ? Convert.ToDecimal(sortList.Average()) : decimal.Zero,
            MessagesPerSecMedian = sortList.GetMedian()
        };
    }

    //Executed as thread from ThreadPool
    void WorkerModifyTopicWithPublisherInfo(IMonitoringEndpointTopicPublishMessage publisherInfo)
    {
        if (_isDisposed)
        {
            return;
        }

        if (!_usedTopics.TryGetValue(publisherInfo.TopicName, out var monitoringMessageListItem))
        {
            _loggingHandler.Warn($"Could not get monitoring message item from store. {publisherInfo.TopicName}");
            return;
        }

        // Recorded only after the topic lookup succeeds, so a message for an unregistered topic is
        // counted nowhere.
        _publishMessageStatisticsQueue.Enqueue(GetDateTimePrecisionSec(publisherInfo.TimeStamp));

        monitoringMessageListItem.Used = true;
        
        // Uses the same lock that WorkerSendUsedTopics takes, so a heartbeat clone never sees a
        // half-updated entry.
        lock (monitoringMessageListItem)
        {
            var usedTopic = monitoringMessageListItem.Item;

            // Stored as the binary form of the UTC time, which DateTime.FromBinary restores.
            usedTopic.LastSent = publisherInfo.TimeStamp.ToUniversalTime().ToBinary();
            monitoringMessageListItem.Item.MessagesSent++;
            monitoringMessageListItem.Item.KbSent = 0;
        }
    }


    //Executed as thread from ThreadPool
    void WorkerModifyTopicWithSubscriberInfo(IMonitoringEndpointTopicReceptionMessage subscriberInfo)
    {
        if (_isDisposed)
        {
            return;
        }

        if (!_usedTopics.TryGetValue(subscriberInfo.TopicName, out var monitoringMessageListItem))
        {
            _loggingHandler.Warn($"Could not get monitoring message item from store. {subscriberInfo.TopicName}");
            return;
        }

        _receiveMessageStatisticsQueue.Enqueue(GetDateTimePrecisionSec(subscriberInfo.TimeStamp));
        monitoringMessageListItem.Used = true;

        lock (monitoringMessageListItem)
        {
            // Computed before GetTransmissionStatistic below, so the statistic already includes
            // this sample.
            monitoringMessageListItem.CalculateTransmissionTime(subscriberInfo.SampleInfoReader);

            var usedTopic = monitoringMessageListItem.Item;

            usedTopic.LastReceived = subscriberInfo.TimeStamp.ToUniversalTime().ToBinary();
            monitoringMessageListItem.Item.MessagesReceived++;
            // A negative instance count makes Convert.ToUInt64 throw. ProceedMetrics logs the
            // error and ends that drain, and the later queued items wait for the next tick.
            monitoringMessageListItem.Item.InstanceCount =
                Convert.ToUInt64(subscriberInfo.InstanceCount);
            monitoringMessageListItem.Item.KbReceived = 0;
            monitoringMessageListItem.Item.KbSent = 0;
            monitoringMessageListItem.Item.TransmissionStatistic =
                monitoringMessageListItem.GetTransmissionStatistic();
        }
    }

    IMonitoringEndpointTopicEntry CreateEntry<TTransportType>(string topicName)
    {
        return new MonitoringEndpointTopicEntry<TTransportType>(_participantId, topicName);
    }

    /// <summary>
    /// Timer handler that drains every queued event in arrival order and routes it by type; other
    /// message types are dequeued and ignored. The finally block restarts the one-shot timer even
    /// after an error, unless the instance is disposed.
    /// </summary>
    void ProceedMetrics(object source, System.Timers.ElapsedEventArgs e)
    {
        try
        {
            if (_isDisposed)
            {
                return;
            }

            while (_topicMetricsQueue.TryDequeue(out var item))
            {
                if (_isDisposed)
                {
                    return;
                }

                switch (item)
                {
                    case IMonitoringEndpointTopicPublishMessage publishMessage:
                        WorkerModifyTopicWithPublisherInfo(publishMessage);
                        break;
                    case IMonitoringEndpointTopicReceptionMessage receptionMessage:
                        WorkerModifyTopicWithSubscriberInfo(receptionMessage);
                        break;
                }
            }
        }
        catch (Exception exception)
        {
            _loggingHandler.Error(exception);
        }
        finally
        {
            if (!_isDisposed)
            {
                _timer.Start();
            }
        }
    }


    /// <summary>
    /// Keyed by topic name and filled only by RegisterTopic, so events for unknown names are logged
    /// and dropped.
    /// </summary>
    private readonly ConcurrentDictionary<string, IMonitoringEndpointTopicEntry> _usedTopics = new();
    private readonly IMonitoringEndpointStatisticsQueue<DateTime> _publishMessageStatisticsQueue = new MonitoringEndpointStatisticsQueue<DateTime>();
    private readonly IMonitoringEndpointStatisticsQueue<DateTime> _receiveMessageStatisticsQueue = new MonitoringEndpointStatisticsQueue<DateTime>();
    /// <summary>
    /// Written by the Queue methods from any thread and drained only by the timer handler.
    /// </summary>
    private readonly ConcurrentQueue<IMonitoringEndpointTopicMessage> _topicMetricsQueue = new();


    /// <summary>
    /// Every worker loop checks this flag, so setting it first in Dispose halts passes already
    /// running.
    /// </summary>
    private bool _isDisposed;

    private string _participantId;

    #region Dispose

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        // When not disposing, or when Initialize never ran, only the flag is set, because no
        // subscription or timer exists yet.
        if (!(disposing && Initialized))
        {
            return;
        }

        _monitoringEndpointTimer.UnSubscribeHeartBeat(EnqueueSend);
        if (_timer == null)
        {
            return;
        }

        // After detaching, no further elapsed event reaches ProceedMetrics. A run already in
        // progress sees the flag and does not restart the timer.
        _timer.Elapsed -= ProceedMetrics;
        _timer.Stop();
        _timer.Close();
        _timer.Dispose();
    }

    #endregion
}
