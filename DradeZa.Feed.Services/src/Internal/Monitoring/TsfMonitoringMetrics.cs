/*
 * Collects the latest monitoring snapshots for one bus participant and publishes them as
 * Prometheus-style gauges and string-info metrics. The Report overloads only store the endpoint,
 * environment, bus and process snapshots and append topic entries. Commit then reads all of them,
 * builds common labels from participant id, participant name, process name and host name, and sets
 * each metric through the metrics logger. Metric configurations are cached in static dictionaries
 * shared by every instance, keyed by metric name, host, participant, process and topic, so each
 * distinct combination is configured once.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using EnsureThat;
using DradeZa.Feed.DataModel;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Configuration;
using DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting;

namespace DradeZa.Feed.Services.Internal.Monitoring;

internal class TsfMonitoringMetrics : ITsfMonitoringMetrics
{
    private const string STF_PREFIX = "stf";
    private const string PARTICIPANT_ID_LABEL = $"{STF_PREFIX}_participantId";
    private const string PARTICIPANT_NAME_LABEL = $"{STF_PREFIX}_participantName";
    private const string PROCESS_ID = $"{STF_PREFIX}_processId";
    private const string PROCESS_NAME = $"{STF_PREFIX}_processName";
    private const string DEVICE_NAME = $"{STF_PREFIX}_deviceName";

    private const string PARTICIPANT_ENDPOINT = $"{STF_PREFIX}_participantEndpoint";
    private const string PARTICIPANT_ENDPOINT_HEARTBEAT = $"{STF_PREFIX}_participantEndpoint_heartbeat";
    private const string PARTICIPANT_ENDPOINT_MONITORING_HANDLE = $"{STF_PREFIX}_participantEndpoint_MonitoringHandle";
    
    private const string PARTICIPANT_ENVIRONMENT_DETAIL = $"{STF_PREFIX}_environment_detail";
    private const string PARTICIPANT_ENVIRONMENT_DETAIL_HOSTNAME = $"{STF_PREFIX}_environment_detail_hostName";
    private const string PARTICIPANT_ENVIRONMENT_DETAIL_OS_NAME = $"{STF_PREFIX}_environment_detail_osName";
    private const string PARTICIPANT_ENVIRONMENT_DETAIL_OS_VERSION = $"{STF_PREFIX}_environment_detail_osVersion";
    private const string PARTICIPANT_ENVIRONMENT_DETAIL_USER_NAME = $"{STF_PREFIX}_environment_detail_userName";

    private const string PARTICIPANT_BUS_DETAIL = $"{STF_PREFIX}_bus_detail";
    private const string PARTICIPANT_BUS_DETAIL_MASTER = $"{STF_PREFIX}_bus_detail_master";
    private const string PARTICIPANT_BUS_DETAIL_KB_RECEIVED = $"{STF_PREFIX}_bus_detail_kb_received";
    private const string PARTICIPANT_BUS_DETAIL_KB_SEND    = $"{STF_PREFIX}_bus_detail_kb_send";
    private const string PARTICIPANT_BUS_DETAIL_MEMORY_USAGE = $"{STF_PREFIX}_bus_detail_memoryUsage";
    
    private const string PARTICIPANT_TRANSMISSION = $"{STF_PREFIX}_transmission";
    
    private const string PARTICIPANT_TRANSMISSION_RECEIVE = $"{STF_PREFIX}_transmission_receive";
    private const string PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_AVG = $"{STF_PREFIX}_transmission_receive_messages_per_sec_avg";
    private const string PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_MAX = $"{STF_PREFIX}_transmission_receive_messages_per_sec_max";
    private const string PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_MIN = $"{STF_PREFIX}_transmission_receive_messages_per_sec_min";
    private const string PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_MEDIAN = $"{STF_PREFIX}_transmission_receive_messages_per_sec_median";

    private const string PARTICIPANT_TRANSMISSION_SEND = $"{STF_PREFIX}_transmission_send";
    private const string PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_AVG = $"{STF_PREFIX}_transmission_send_messages_per_sec_avg";
    private const string PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_MAX = $"{STF_PREFIX}_transmission_send_messages_per_sec_max";
    private const string PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_MIN = $"{STF_PREFIX}_transmission_send_messages_per_sec_min";
    private const string PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_MEDIAN = $"{STF_PREFIX}_transmission_send_messages_per_sec_median";
    
    private const string PARTICIPANT_TOPIC = $"{STF_PREFIX}_topic";
    private const string PARTICIPANT_TOPIC_NAME = $"{STF_PREFIX}_name";
    private const string PARTICIPANT_TOPIC_INSTANCE_COUNT = $"{STF_PREFIX}_topic_instance_count";
    private const string PARTICIPANT_TOPIC_KB_RECEIVED = $"{STF_PREFIX}_topic_kb_received";
    private const string PARTICIPANT_TOPIC_KB_SEND = $"{STF_PREFIX}_topic_kb_send";
    private const string PARTICIPANT_TOPIC_LAST_RECEIVED = $"{STF_PREFIX}_topic_last_received";
    private const string PARTICIPANT_TOPIC_LAST_SEND = $"{STF_PREFIX}_topic_last_send";
    private const string PARTICIPANT_TOPIC_MSG_RECEIVED = $"{STF_PREFIX}_topic_messages_received";
    private const string PARTICIPANT_TOPIC_MSG_SEND = $"{STF_PREFIX}_topic_messages_send";

    private const string PARTICIPANT_TOPIC_TRANSMISSION_TIME = $"{STF_PREFIX}_topic_transmission_time";
    private const string PARTICIPANT_TOPIC_TRANSMISSION_TIME_AVG = $"{STF_PREFIX}_topic_transmission_time_avg";
    private const string PARTICIPANT_TOPIC_TRANSMISSION_TIME_MAX = $"{STF_PREFIX}_topic_transmission_time_max";
    private const string PARTICIPANT_TOPIC_TRANSMISSION_TIME_MIN = $"{STF_PREFIX}_topic_transmission_time_min";
    private const string PARTICIPANT_TOPIC_TRANSMISSION_TIME_MEDIAN = $"{STF_PREFIX}_topic_transmission_time_median";

    /// <summary>
    /// Each of these holds the latest snapshot from its Report overload, and a new call replaces
    /// it. GetCommonLabels and Commit dereference all four without null checks, so every one must
    /// be reported before the first Commit.
    /// </summary>
    private DataModel.MonitoringEndpoint _monitoringEndpointMetrics;
    private DataModel.MonitoringEndpointEnvironmentDetails _environmentDetailMetrics;
    private DataModel.MonitoringEndpointBusDetails _busDetailMetrics;
    private DataModel.MonitoringEndpointProcessDetails _processDetailMetrics;
    /// <summary>
    /// Topic entries accumulate: each Report call appends one, and Commit walks every stored entry.
    /// If the same topic is reported twice, its gauges are set twice per Commit, with the later
    /// entry's values last, because both resolve to the same cached configuration.
    /// </summary>
    private IList<MonitoringEndpointUsedTopic> _usedTopicMetrics = new List<MonitoringEndpointUsedTopic>();

    private readonly IMetricsLogger _metricsLogger;
    private readonly ILoggingApplicationHandler _loggingApplicationHandler;
    private readonly IInternalDataMessageBusHandler _internalDataMessageBusHandler;
    private readonly Regex _metricsNameRegex;
    private readonly string _monitoringHandle;

    /// <summary>
    /// This cache is shared across all instances and threads. A configuration is created the first
    /// time its key is seen and reused afterwards, so the labels and help text fixed at that moment
    /// stay for every later call with the same key.
    /// </summary>
    private static readonly ConcurrentDictionary<MonitoringMetricKey, GaugeConfiguration> _gaugeMetrics =
        new ();

    /// <summary>
    /// This uses the same caching as the gauges. A cached string-info configuration keeps the value
    /// from its first creation, while SetStringInfo passes the current value to the logger
    /// separately.
    /// </summary>
    private static readonly ConcurrentDictionary<MonitoringMetricKey, StringInfoConfiguration> _stringInfoMetrics =
        new ();

    public TsfMonitoringMetrics(IMetricsLogger metricsLogger,
                                ILoggingApplicationHandler loggingApplicationHandler,
                                IInternalDataMessageBusHandler internalDataMessageBusHandler)
    {
        // A null dependency throws here in the constructor rather than surfacing later inside
        // Commit.
        Ensure.That(metricsLogger).IsNotNull();
        Ensure.That(loggingApplicationHandler).IsNotNull();
        Ensure.That(internalDataMessageBusHandler).IsNotNull();

        _metricsLogger = metricsLogger;
        _loggingApplicationHandler = loggingApplicationHandler;
        _internalDataMessageBusHandler = internalDataMessageBusHandler;
        // The handle is read only once, so a later change on the bus handler reaches neither the
        // labels nor the handle metric.
        _monitoringHandle = _internalDataMessageBusHandler.MonitoringHandle;
        // ^(?!__)[a-zA-Z_][a-zA-Z0-9_]*$
        _metricsNameRegex = new Regex(@"^(?!__)[a-zA-Z_][a-zA-Z0-9_]*$");
    }

    public void Report(DataModel.MonitoringEndpoint endpointMetrics)
    {
        _monitoringEndpointMetrics = endpointMetrics;
    }

    public void Report(MonitoringEndpointUsedTopic usedTopicMetrics)
    {
        _usedTopicMetrics.Add(usedTopicMetrics);
    }

    public void Report(DataModel.MonitoringEndpointEnvironmentDetails environmentDetailMetrics)
    {
        _environmentDetailMetrics = environmentDetailMetrics;
    }

    public void Report(DataModel.MonitoringEndpointBusDetails busDetailMetrics)
    {
        _busDetailMetrics = busDetailMetrics;
    }

    public void Report(DataModel.MonitoringEndpointProcessDetails processDetailMetrics)
    {
        _processDetailMetrics = processDetailMetrics;
    }

    /// <summary>
    /// Make a metrics name compatible with Prometheus
    /// Dashes are replaced with underscore,
    /// and illegal characters are dismissed.
    /// </summary>
    /// <param name="metricsFullName">The metrics name to be corrected</param>
    /// <returns></returns>
    private string MakeMetricNameCompatible(string metricsFullName)
    {
        // Not match
        if (!_metricsNameRegex.IsMatch(metricsFullName))
        {
            // The name is rebuilt keeping letters, digits and underscores and turning dashes into
            // underscores, so stf-topic.count becomes stf_topiccount. char.IsLetter and
            // char.IsNumber accept any Unicode letter or digit, not only ASCII. The stf_ constants
            // passed in from Commit already match the pattern, so this branch is skipped for them.
            StringBuilder stringBuilder = new StringBuilder();
            // Char by Char
            foreach (Char c in metricsFullName)
            {
                if (char.IsLetter(c) || char.IsNumber(c) || c == '_')
                {
                    stringBuilder.Append(c);
                }
                else if (c == '-')
                {
                    stringBuilder.Append('_');
                }
            }
            // The corrected name is not stored, so a non-matching name is logged again at info
            // level on every use.
            _loggingApplicationHandler.Info($"Metric name {metricsFullName} not match the requirements, corrected to {stringBuilder}.");
            // Update the value
            metricsFullName = stringBuilder.ToString();
        }
        return metricsFullName;
    }

    private IDictionary<string, string> GetCommonLabels()
    {
        // A fresh dictionary is built on each call, so the topic label one metric adds never leaks
        // into another. Values come straight from the snapshots and may be null if a snapshot
        // field is null.
        var labels = new Dictionary<string, string>
        {
            { PARTICIPANT_ID_LABEL, _busDetailMetrics.ParticipantId },
            { PARTICIPANT_NAME_LABEL, _monitoringEndpointMetrics.ParticipantName },
            { PROCESS_NAME, _processDetailMetrics.ProcessName },
            { DEVICE_NAME, _environmentDetailMetrics.HostName }
        };
        
        // The handle label is added only when a handle exists, so a participant without one
        // publishes four common labels instead of five.
        if (!string.IsNullOrEmpty(_monitoringHandle))
        {
            labels.Add(PARTICIPANT_ENDPOINT_MONITORING_HANDLE, _monitoringHandle);
        }
        
        return labels;
    }

    private GaugeConfiguration GetGaugeConfiguration(string key, string help, Action<IDictionary<string, string>> additionalLabels = null)
    {
        var labels = GetCommonLabels();

        if (additionalLabels != null)
        {
            additionalLabels(labels);
        }

        // The key repeats the label values that separate series; the monitoring handle is not part
        // of it. TopicName falls back to an empty string when no topic label was added, so
        // participant-level metrics share one key per name.
        var metricsKey = new MonitoringMetricKey
        {
            MetricName = key,
            HostName = labels[DEVICE_NAME],
            ParticipantId = labels[PARTICIPANT_ID_LABEL],
            ParticipantName = labels[PARTICIPANT_NAME_LABEL],
            ProcessName = labels[PROCESS_NAME],
            TopicName = labels.ContainsKey(PARTICIPANT_TOPIC_NAME) ? labels[PARTICIPANT_TOPIC_NAME] : string.Empty
        };

        // The update delegate returns the existing configuration unchanged, so this acts as
        // get-or-add and the first configuration for a key wins. Under concurrent first use the
        // factory may run more than once, but only one result is stored and returned.
        return _gaugeMetrics.AddOrUpdate(
            metricsKey,
            _ => new GaugeConfiguration(key, help, labels, false),
            (_, c) => c);
    }

    private StringInfoConfiguration GetStringInfoConfiguration(string key, string help, string value, Action<IDictionary<string, string>> additionalLabels = null)
    {
        var labels = GetCommonLabels();

        if (additionalLabels != null)
        {
            additionalLabels(labels);
        }

        var metricsKey = new MonitoringMetricKey
        {
            MetricName = key,
            HostName = labels[DEVICE_NAME],
            ParticipantId = labels[PARTICIPANT_ID_LABEL],
            ParticipantName = labels[PARTICIPANT_NAME_LABEL],
            ProcessName = labels[PROCESS_NAME],
            TopicName = labels.ContainsKey(PARTICIPANT_TOPIC_NAME) ? labels[PARTICIPANT_TOPIC_NAME] : string.Empty
        };

        // This follows the same get-or-add rule as gauges; the value captured here is the one from
        // the first call for this key.
        return _stringInfoMetrics.AddOrUpdate(
            metricsKey,
            _ => new StringInfoConfiguration(key, help, labels, false, value),
            (_, c) => c);
    }

    private double GetUnixTimeStamp(DateTime? dateTime = null)
    {
        var d = dateTime ?? DateTime.UtcNow;
        // Returns seconds since 1970-01-01 as a double. The subtraction ignores DateTime.Kind, so
        // the result is Unix time only for a UTC input, which the default UtcNow provides. For
        // example, an instant one day and 30 seconds after the epoch gives 86430.
        return (d - new DateTime(1970, 1, 1)).TotalSeconds;
    }

    private void SetStringInfo(string key, string help, string value, Action<IDictionary<string, string>> setAdditionalLabels = null)
    {
        // The name is corrected before the cache lookup, so the cache key and the published metric
        // both use the corrected name.
        _metricsLogger.SetAsync(
            GetStringInfoConfiguration(MakeMetricNameCompatible(key), help, value, setAdditionalLabels), value);
    }

    private void SetGauge(string key, string help, double value, Action<IDictionary<string, string>> setAdditionalLabels = null)
    {
        _metricsLogger.SetAsync(
            GetGaugeConfiguration(MakeMetricNameCompatible(key), help, setAdditionalLabels), value);
    }

    public void Commit()
    {
        // The argument and GetCommonLabels both read the snapshots, so a missing snapshot throws
        // NullReferenceException before the first metric of this Commit reaches the logger.
        SetStringInfo(PARTICIPANT_ENDPOINT, "TSF participant", _monitoringEndpointMetrics.ParticipantName);
        if (!string.IsNullOrEmpty(_monitoringHandle))
        {
            SetStringInfo(PARTICIPANT_ENDPOINT_MONITORING_HANDLE, "TSF participant monitoring handle", _monitoringHandle);
        }

        // The heartbeat is recomputed as current Unix seconds on every Commit, so it stops
        // advancing when a participant stops committing.
        SetGauge(PARTICIPANT_ENDPOINT_HEARTBEAT,
                 "Time the TSF participant reported metrics last time.",
                 GetUnixTimeStamp());

        SetStringInfo(PARTICIPANT_ENVIRONMENT_DETAIL_HOSTNAME,
                      "Host name the TSF participant runs on.",
                      _environmentDetailMetrics.HostName);

        SetStringInfo(PARTICIPANT_ENVIRONMENT_DETAIL_OS_NAME,
                      "OS name the TSF participant runs on.",
                      _environmentDetailMetrics.OsName);

        SetStringInfo(PARTICIPANT_ENVIRONMENT_DETAIL_OS_VERSION,
                      "OS version the TSF participant runs on.",
                      _environmentDetailMetrics.OsVersion);

        SetStringInfo(PARTICIPANT_ENVIRONMENT_DETAIL_USER_NAME,
                      "User name of the user context the TSF participant runs in.",
                      _environmentDetailMetrics.UserName);

        // The flag is published as the text true or false, because string-info metrics carry text
        // values.
        SetStringInfo(PARTICIPANT_BUS_DETAIL_MASTER,
                      "True if the TSF participant runs as master or standalone.",
                      _busDetailMetrics.IsMaster ? "true" : "false");

        SetGauge(PARTICIPANT_BUS_DETAIL_KB_RECEIVED,
                 "Amount of bytes received by the TSF participant.",
                 _busDetailMetrics.KbReceived);

        SetGauge(PARTICIPANT_BUS_DETAIL_KB_SEND,
                 "Amount of bytes send by the TSF participant.",
                 _busDetailMetrics.KbSent);

        SetGauge(PARTICIPANT_BUS_DETAIL_MEMORY_USAGE,
                 "Amount of bytes allocated in memory by the TSF participant.",
                 _busDetailMetrics.MemoryUsage);

        // Missing receive or send statistics publish 0 rather than being skipped, so these series
        // exist even before any statistics arrive.
        SetGauge(PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_AVG,
                 "Average amount of messages received per second over the last minute.",
                 _busDetailMetrics.ReceiveStatistics?.MessagesPerSecAvg ?? 0f);

        SetGauge(PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_MIN,
                 "Minimum amount of messages received per second over the last minute.",
                 _busDetailMetrics.ReceiveStatistics?.MessagesPerSecMin ?? 0);

        SetGauge(PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_MAX,
                 "Maximum amount of messages received per second over the last minute.",
                 _busDetailMetrics.ReceiveStatistics?.MessagesPerSecMax ?? 0);

        SetGauge(PARTICIPANT_TRANSMISSION_RECEIVE_MSG_PER_SEC_MEDIAN,
                 "Median of messages received per second over the last minute.",
                 _busDetailMetrics.ReceiveStatistics?.MessagesPerSecMedian ?? 0);

        SetGauge(PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_AVG,
                 "Average amount of messages send per second over the last minute.",
                 _busDetailMetrics.SendStatistics?.MessagesPerSecAvg ?? 0f);

        SetGauge(PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_MIN,
                 "Minimum amount of messages send per second over the last minute.",
                 _busDetailMetrics.SendStatistics?.MessagesPerSecMin ?? 0);

        SetGauge(PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_MAX,
                 "Maximum amount of messages send per second over the last minute.",
                 _busDetailMetrics.SendStatistics?.MessagesPerSecMax ?? 0);

        SetGauge(PARTICIPANT_TRANSMISSION_SEND_MSG_PER_SEC_MEDIAN,
                 "Median of messages send per second over the last minute.",
                 _busDetailMetrics.SendStatistics?.MessagesPerSecMedian ?? 0);

        // Every stored topic entry gets the same eleven gauges. Each one carries the extra
        // topic-name label, which separates it from participant-level metrics and gives it its own
        // cache key per topic.
        _usedTopicMetrics.ForEach(x =>
        {
            SetGauge(PARTICIPANT_TOPIC_INSTANCE_COUNT,
                     "Amount of instances the participant hosts on a specific topic.",
                     x.InstanceCount ?? 0,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_KB_RECEIVED,
                     "Amount of data the participant received via a specific topic.",
                     x.KbReceived,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_KB_SEND,
                     "Amount of data the participant send via a specific topic.",
                     x.KbSent,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            // LastReceived and LastSent are published as they are, with 0 when absent; unlike the
            // heartbeat, they are not converted by GetUnixTimeStamp.
            SetGauge(PARTICIPANT_TOPIC_LAST_RECEIVED,
                     "Time stamp of the participant´s last reception on a specific topic.",
                     x.LastReceived ?? 0,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_LAST_SEND,
                     "Time stamp of the participant´s last send on a specific topic.",
                     x.LastSent ?? 0,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_MSG_RECEIVED,
                     "Amount of samples received by the participant on a specific topic.",
                     x.MessagesReceived,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_MSG_SEND,
                     "Amount of samples send by the participant on a specific topic.",
                     x.MessagesSent,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_TRANSMISSION_TIME_AVG,
                     "Average transmission time of received messages by the participant.",
                     x.TransmissionStatistic?.TransmissionTimeAvg ?? 0,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_TRANSMISSION_TIME_MIN,
                     "Minimum transmission time of received messages by the participant.",
                     x.TransmissionStatistic?.TransmissionTimeMin ?? 0,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_TRANSMISSION_TIME_MAX,
                     "Maximum transmission time of received messages by the participant.",
                     x.TransmissionStatistic?.TransmissionTimeMax ?? 0,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));

            SetGauge(PARTICIPANT_TOPIC_TRANSMISSION_TIME_MEDIAN,
                     "Median transmission time of received messages by the participant.",
                     x.TransmissionStatistic?.TransmissionTimeMedian ?? 0,
                     labels => labels.Add(PARTICIPANT_TOPIC_NAME, x.TopicName));
        });
    }
}
