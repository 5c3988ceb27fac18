/*
 * Shared constants for the internal meta channel: bus domain id, monitoring timings, the topic
 * names for configuration, heartbeat, monitoring, ping and pong, and the partition path.
 */
namespace DradeZa.Feed.Infrastructure.Models;

internal static class MetaChannelConstants
{
    public const int BUS_DOMAIN_ID = 162;

    public const int MONITORING_HEART_BEAT = 5000;

    // The time frame in ms to calculate the rolling statistic e.g. Ø Total time, Ø Medium time, ...
    public const int MONITORING_ROLLING_STATISTIC_TIME_FRAME = 60000;

    public const string CONFIGURATION_TOPIC_NAME = "STF-ParticipantConfiguration";

    public const string HEARTBEAT_TOPIC_NAME = "STF-ParticipantHeartbeat";

    public const string MONITORING_TOPIC_NAME = "STF-Monitoring";

    public const string MONITORING_ENDPOINT_TOPIC_NAME = "STF-MonitoringEndpoint";

    public const string MONITORING_ENVIRONMENT_TOPIC_NAME = "STF-MonitoringEnvironment";

    public const string MONITORING_PROCESS_TOPIC_NAME = "STF-MonitoringProcess";

    public const string MONITORING_BUS_TOPIC_NAME = "STF-MonitoringBusMetrics";

    public const string MONITORING_USED_TOPICS_TOPIC_NAME = "STF-MonitoringUsedTopics";

    public const string META_CHANNEL_STAGE = "META";

    /// <summary>
    /// Constant interpolation of const strings, so the value is "META/STF/SMC" and follows any
    /// change to META_CHANNEL_STAGE.
    /// </summary>
    public const string BUS_PARTITIONS = $"{META_CHANNEL_STAGE}/STF/SMC";

    public const string PING_TOPIC = "STF-Ping";

    public const string PONG_TOPIC = "STF-Pong";
}
