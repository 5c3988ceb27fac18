/*
 * Builds a DiscoveryConfig through a mutable staging object. The public constructor copies every
 * setting from an existing DiscoveryConfig. Plain values (Duration, int, bool and enum kinds) are
 * assigned directly, and each nested group is wrapped in its own builder built from the matching
 * sub-object. Callers then adjust any property and call Build, which passes the builder itself to
 * a DiscoveryConfig constructor. The internal parameterless constructor skips the copy and leaves
 * every property at its default.
 */
namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Every member is an auto-property with a public getter and setter, so the class only stores
    /// values. A nested group can be edited through its builder, for example PublicationReader, or
    /// swapped for another builder instance.
    /// </summary>
    public sealed class DiscoveryConfigBuilder
    {
        /// <summary>
        /// data must be non-null. Otherwise the first read of
        /// data.ParticipantLivelinessLeaseDuration throws NullReferenceException before any
        /// property has been set.
        /// </summary>
        public DiscoveryConfigBuilder(DiscoveryConfig data)
        {
            // Liveliness, announcement and purge settings are assigned as they are, with no range
            // or ordering check.
            ParticipantLivelinessLeaseDuration = data.ParticipantLivelinessLeaseDuration;
            ParticipantLivelinessAssertPeriod = data.ParticipantLivelinessAssertPeriod;
            ParticipantAnnouncementPeriod = data.ParticipantAnnouncementPeriod;
            RemoteParticipantPurgeKind = data.RemoteParticipantPurgeKind;
            MaxLivelinessLossDetectionPeriod = data.MaxLivelinessLossDetectionPeriod;
            InitialParticipantAnnouncements = data.InitialParticipantAnnouncements;
            NewRemoteParticipantAnnouncements = data.NewRemoteParticipantAnnouncements;
            MinInitialParticipantAnnouncementPeriod = data.MinInitialParticipantAnnouncementPeriod;
            MaxInitialParticipantAnnouncementPeriod = data.MaxInitialParticipantAnnouncementPeriod;
            // Each nested group goes through its own builder's constructor, which takes the
            // matching sub-object. Builder types are shared across groups:
            // RtpsReliableReaderProtocolBuilder serves six reader groups, and
            // BuiltinTopicReaderResourceLimitsBuilder serves four resource-limit groups.
            ParticipantReaderResourceLimits = 
                new BuiltinTopicReaderResourceLimitsBuilder(
                    data.ParticipantReaderResourceLimits);
            PublicationReader = 
                new RtpsReliableReaderProtocolBuilder(
                    data.PublicationReader);
            PublicationReaderResourceLimits =
                new BuiltinTopicReaderResourceLimitsBuilder(
                    data.PublicationReaderResourceLimits);
            SubscriptionReader =
                new RtpsReliableReaderProtocolBuilder(
                    data.SubscriptionReader);
            SubscriptionReaderResourceLimits =
                new BuiltinTopicReaderResourceLimitsBuilder(
                    data.SubscriptionReaderResourceLimits);
            PublicationWriter =
                new RtpsReliableWriterProtocolBuilder(
                    data.PublicationWriter);
            PublicationWriterDataLifecycle =
                new WriterDataLifecycleBuilder(
                    data.PublicationWriterDataLifecycle);
            SubscriptionWriter =
                new RtpsReliableWriterProtocolBuilder(
                    data.SubscriptionWriter);
            SubscriptionWriterDataLifecycle =
                new WriterDataLifecycleBuilder(
                    data.SubscriptionWriterDataLifecycle);
            // The plugin and channel kinds are plain values, so they are assigned directly rather
            // than wrapped in a builder.
            BuiltinDiscoveryPlugins = data.BuiltinDiscoveryPlugins;
            EnabledBuiltinChannels = data.EnabledBuiltinChannels;
            // The reliability kind of the participant-message reader is a plain value. The
            // reader's protocol settings just below get their own builder.
            ParticipantMessageReaderReliabilityKind =
                data.ParticipantMessageReaderReliabilityKind;
            ParticipantMessageReader =
                new RtpsReliableReaderProtocolBuilder(
                    data.ParticipantMessageReader);
            ParticipantMessageWriter =
                new RtpsReliableWriterProtocolBuilder(
                    data.ParticipantMessageWriter);
            PublicationWriterPublishMode =
                new PublishModeBuilder(data.PublicationWriterPublishMode);
            SubscriptionWriterPublishMode =
                new PublishModeBuilder(data.SubscriptionWriterPublishMode);
            // AsynchronousPublisherBuilder appears only here. Every other nested group uses one of
            // the shared reader, writer, limits, lifecycle or publish-mode builders.
            AsynchronousPublisher =
                new AsynchronousPublisherBuilder(data.AsynchronousPublisher);
            // The default-domain announcement period and its ignore flag are assigned directly,
            // with nothing tying one to the other.
            DefaultDomainAnnouncementPeriod = 
                data.DefaultDomainAnnouncementPeriod;
            IgnoreDefaultDomainAnnouncements =
                data.IgnoreDefaultDomainAnnouncements;
            ServiceRequestWriter =
                new RtpsReliableWriterProtocolBuilder(
                    data.ServiceRequestWriter);
            ServiceRequestWriterDataLifecycle =
                new WriterDataLifecycleBuilder(
                    data.ServiceRequestWriterDataLifecycle);
            ServiceRequestWriterPublishMode =
                new PublishModeBuilder(
                    data.ServiceRequestWriterPublishMode);
            ServiceRequestReader =
                new RtpsReliableReaderProtocolBuilder(
                    data.ServiceRequestReader);
            // The three locator reachability durations are copied independently. This builder
            // keeps no relation between assert period, lease duration and change-detection period.
            LocatorReachabilityAssertPeriod =
                data.LocatorReachabilityAssertPeriod;
            LocatorReachabilityLeaseDuration =
                data.LocatorReachabilityLeaseDuration;
            LocatorReachabilityChangeDetectionPeriod =
                data.LocatorReachabilityChangeDetectionPeriod;
            SecureVolatileWriter = 
                new RtpsReliableWriterProtocolBuilder(
                    data.SecureVolatileWriter);
            SecureVolatileWriterPublishMode =
                new PublishModeBuilder(data.SecureVolatileWriterPublishMode);
            SecureVolatileReader =
                new RtpsReliableReaderProtocolBuilder(data.SecureVolatileReader);
            // The threshold is a plain int taken as is; zero or negative values pass through
            // unchanged.
            EndpointTypeObjectLbSerializationThreshold =
                data.EndpointTypeObjectLbSerializationThreshold;
            DnsTrackerPollingPeriod = data.DnsTrackerPollingPeriod;
            // The participant configuration group comes last. Like the publication group, it has a
            // reader, reader limits, a writer, a data lifecycle and a publish mode.
            ParticipantConfigurationReader =
                new RtpsReliableReaderProtocolBuilder(
                    data.ParticipantConfigurationReader);
            ParticipantConfigurationReaderResourceLimits =
                new BuiltinTopicReaderResourceLimitsBuilder(
                    data.ParticipantConfigurationReaderResourceLimits);
            ParticipantConfigurationWriter =
                new RtpsReliableWriterProtocolBuilder(
                    data.ParticipantConfigurationWriter);
            ParticipantConfigurationWriterDataLifecycle =
                new WriterDataLifecycleBuilder(
                    data.ParticipantConfigurationWriterDataLifecycle);
            ParticipantConfigurationWriterPublishMode =
                new PublishModeBuilder(
                    data.ParticipantConfigurationWriterPublishMode);
        }

        /// <summary>
        /// Only code in the same assembly can use this constructor. Nested builder properties stay
        /// null, the ints zero and the bool false until assigned, and Build hands them to
        /// DiscoveryConfig in that state.
        /// </summary>
        internal DiscoveryConfigBuilder()
        {
        }

        /// <summary>
        /// The lease duration and the assert period are set separately. Nothing here checks one
        /// against the other.
        /// </summary>
        public Omg.Dds.Core.Duration ParticipantLivelinessLeaseDuration { 
            get; 
            set;
        }
        public Omg.Dds.Core.Duration ParticipantLivelinessAssertPeriod {
            get;
            set;
        }

        public Omg.Dds.Core.Duration ParticipantAnnouncementPeriod {
            get; 
            set; 
        }
        /// <summary>
        /// The purge kind is a plain enum value; any value the enum type can hold is accepted.
        /// </summary>
        public RemoteParticipantPurgeKind RemoteParticipantPurgeKind { 
            get;
            set;
        }

        public Omg.Dds.Core.Duration MaxLivelinessLossDetectionPeriod { 
            get;
            set; 
        }

        /// <summary>
        /// Announcement counts are plain ints with no lower bound enforced here, so zero or
        /// negative values reach DiscoveryConfig unchanged.
        /// </summary>
        public int InitialParticipantAnnouncements { 
            get;
            set; 
        }

        public int NewRemoteParticipantAnnouncements { 
            get; 
            set; 
        }
        /// <summary>
        /// The minimum and maximum initial announcement periods are independent properties. This
        /// builder does not check that the minimum stays at or below the maximum.
        /// </summary>
        public Omg.Dds.Core.Duration MinInitialParticipantAnnouncementPeriod {
            get;
            set;
        }
        public Omg.Dds.Core.Duration MaxInitialParticipantAnnouncementPeriod {
            get;
            set;
        }

        /// <summary>
        /// A public setter means this builder can be replaced wholesale, including with null. Build
        /// passes on whatever instance is present.
        /// </summary>
        public BuiltinTopicReaderResourceLimitsBuilder ParticipantReaderResourceLimits {
            get;
            set;
        }

        public RtpsReliableReaderProtocolBuilder PublicationReader { 
            get; 
            set;
        }

        public BuiltinTopicReaderResourceLimitsBuilder PublicationReaderResourceLimits {
            get;
            set;
        }

        public RtpsReliableReaderProtocolBuilder SubscriptionReader { 
            get;
            set;
        }

        public BuiltinTopicReaderResourceLimitsBuilder SubscriptionReaderResourceLimits {
            get;
            set;
        }
        /// <summary>
        /// The same RtpsReliableWriterProtocolBuilder type backs the publication, subscription,
        /// participant-message, service-request, secure-volatile and participant-configuration
        /// writers.
        /// </summary>
        public RtpsReliableWriterProtocolBuilder PublicationWriter {
            get;
            set;
        }

        public WriterDataLifecycleBuilder PublicationWriterDataLifecycle {
            get;
            set;
        }

        public RtpsReliableWriterProtocolBuilder SubscriptionWriter {
            get; 
            set; 
        }

        public WriterDataLifecycleBuilder SubscriptionWriterDataLifecycle {
            get; 
            set; 
        }

        public BuiltinPluginKind BuiltinDiscoveryPlugins {
            get;
            set; 
        }
        public BuiltinChannelsKind EnabledBuiltinChannels {
            get;
            set; 
        }
        public ReliabilityKind ParticipantMessageReaderReliabilityKind {
            get; 
            set;
        }
        public RtpsReliableReaderProtocolBuilder ParticipantMessageReader {
            get;
            set; 
        }

        public RtpsReliableWriterProtocolBuilder ParticipantMessageWriter {
            get; 
            set; 
        }

        /// <summary>
        /// PublishModeBuilder is shared by five groups: publication, subscription, service-request,
        /// secure-volatile and participant-configuration writers.
        /// </summary>
        public PublishModeBuilder PublicationWriterPublishMode {
            get; set;
        }
        public PublishModeBuilder SubscriptionWriterPublishMode {
            get; set;
        }
        public AsynchronousPublisherBuilder AsynchronousPublisher {
            get; 
            set;
        }
        public Omg.Dds.Core.Duration DefaultDomainAnnouncementPeriod {
            get; set; }
        public bool IgnoreDefaultDomainAnnouncements {
            get;set; 
        }

        /// <summary>
        /// The service-request group has a writer, a lifecycle, a publish mode and a reader, but no
        /// resource-limits builder.
        /// </summary>
        public RtpsReliableWriterProtocolBuilder ServiceRequestWriter {
            get; 
            set; 
        }

        public WriterDataLifecycleBuilder ServiceRequestWriterDataLifecycle {
            get; 
            set; 
        }

        public PublishModeBuilder ServiceRequestWriterPublishMode {
            get;
            set; 
        }

        public RtpsReliableReaderProtocolBuilder ServiceRequestReader {
            get; set;
        }

        public Omg.Dds.Core.Duration LocatorReachabilityAssertPeriod {
            get; 
            set; 
        }
        public Omg.Dds.Core.Duration LocatorReachabilityLeaseDuration { 
            get; 
            set; 
        }
        public Omg.Dds.Core.Duration LocatorReachabilityChangeDetectionPeriod { 
            get; 
            set; 
        }
        /// <summary>
        /// The secure-volatile group has a writer, a publish mode and a reader, with no lifecycle
        /// or resource-limits builder.
        /// </summary>
        public RtpsReliableWriterProtocolBuilder SecureVolatileWriter {
            get;
            set; 
        }
        public PublishModeBuilder SecureVolatileWriterPublishMode { 
            get; 
            set;
        }
        public RtpsReliableReaderProtocolBuilder SecureVolatileReader { 
            get; 
            set; 
        }
        /// <summary>
        /// This value has no range check in the builder.
        /// </summary>
        public int EndpointTypeObjectLbSerializationThreshold {
            get; 
            set; 
        }
        /// <summary>
        /// The DNS tracker polling period is a single Duration, set like the other plain settings.
        /// </summary>
        public Omg.Dds.Core.Duration DnsTrackerPollingPeriod {
            get;
            set; 
        }

        public RtpsReliableReaderProtocolBuilder ParticipantConfigurationReader {
            get; 
            set;
        }
        public BuiltinTopicReaderResourceLimitsBuilder
            ParticipantConfigurationReaderResourceLimits {
            get; 
            set; 
        }

        public RtpsReliableWriterProtocolBuilder
            ParticipantConfigurationWriter {
            get; 
            set; 
        }
        public WriterDataLifecycleBuilder 
            ParticipantConfigurationWriterDataLifecycle { 
            get; 
            set; 
        }
        public PublishModeBuilder 
            ParticipantConfigurationWriterPublishMode { 
            get;
            set;
        }

        /// <summary>
        /// Each call creates a new DiscoveryConfig from the builder's state at that moment. The
        /// same builder can be adjusted and built again for a variant configuration.
        /// </summary>
        public DiscoveryConfig Build()
        {
            return new DiscoveryConfig(this);
        }
    }
}
