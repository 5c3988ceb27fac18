/*
 * Groups shared constants under nested abstract classes, so callers reach them by category, such
 * as Constants.StfTimeInjector.TOPIC_NAME. The abstract modifier keeps these holder classes from
 * being instantiated. Most entries are topic or property names matched as exact strings, so
 * changing a value changes what peers must send or expect.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Definitions;

public abstract class Constants
{
    public abstract class DataAndMessageBus
    {
        public const string STDK_SAMPLE_INFO = "StdkSampleInfo";
        public const string STDK_INSTANCE_HANDLE = "StdkInstanceHandle";
        public const int DEV_DOMAIN_ID = 162;
        public const int STRATUM_SINGLE_INSTANCE = -1;
        public const int STRATUM_MAIN_INSTANCE = 0;
    }

    public abstract class StfTimeInjector
    {
        /// <summary>
        /// Pairs with TIME_PROPERTY below: TIME_PROPERTY names a property, and this constant names
        /// the topic.
        /// </summary>
        public const string TOPIC_NAME = "STF-TimeBase";
        public const string TIME_PROPERTY = "StfTime";
    }

    public abstract class QuamemexTimeCodeInjector
    {
        /// <summary>
        /// Pairs with TIME_CODE_PROPERTY below, as the time-base pair above does.
        /// </summary>
        public const string TOPIC_NAME = "STF-TimeCode";
        public const string TIME_CODE_PROPERTY = "TimeCode";
    }

    public abstract class InternalTopicNames
    {
        public const string MARKER = "STF-Marker";
        public const string HEARTBEAT = "STF-Heartbeat";
        public const string HEARTBEAT_GROUP_NAME = "STF-HEARTBEAT-GROUP";
    }

    public abstract class RemoteAdmin
    {
        public const string REMOTE_ADMIN_REQUEST_COMMAND = "TSF-RemoteAdminRequestCommand";
        public const string REMOTE_ADMIN_REPLY_COMMAND = "TSF-RemoteAdminReplyCommand";
    }

    public abstract class TemplateConfigPlaceholders
    {
        /// <summary>
        /// Each placeholder is the token name wrapped in double braces; text searches for it must
        /// match these exact strings, braces and case included.
        /// </summary>
        public const string TEMPLATE_PLACEHOLDER_EVENT = "{{EVENT}}";
        public const string TEMPLATE_PLACEHOLDER_SPORT = "{{SPORT}}";
        public const string TEMPLATE_PLACEHOLDER_DISCIPLINE = "{{DISCIPLINE}}";
        public const string TEMPLATE_PLACEHOLDER_VENUE = "{{VENUE}}";
        public const string TEMPLATE_PLACEHOLDER_ENV = "{{ENV}}";
    }

    /// <summary>
    /// Published in place of a maximum frequency when a topic has none.
    /// </summary>
    public const string Unlimited = "Unlimited";

    /// <summary>
    /// Fallback NIC filters used when neither configuration nor environment names any; no
    /// default entries are defined.
    /// </summary>
    public abstract class Default_NIC_Filter
    {
        /// <summary>
        /// A single empty list instance is shared by all readers; the read-only interface type
        /// keeps callers from adding entries through this field.
        /// </summary>
        public static readonly IReadOnlyList<string> DefaultVlan_IPv4_NICs = new List<string>();
    }
}
