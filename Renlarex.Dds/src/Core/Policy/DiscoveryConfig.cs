/*
 * Mirrors the native discovery-configuration QoS structure as a managed object whose values can be
 * read, compared and turned back into native form. Instances come from three directions. The
 * native constructor converts a filled DDS_DiscoveryConfigQosPolicy field by field. The builder
 * constructor copies values gathered in a DiscoveryConfigBuilder. With seeds a builder from an
 * existing instance, lets the caller change it and builds the result. ToNative writes every
 * property back into a caller-supplied native structure, reversing each conversion the native
 * constructor applies. Default is produced once from a freshly initialized native structure, and
 * Equals and GetHashCode cover the same full set of properties.
 */
using Omg.Dds.Core;
using System;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
     /// <summary>
     /// Configures how data discovery peers locate and interact with each other.
     /// </summary>
     /// <remarks>
     /// This QoS policy configures properties of the discovery endpoints (DataWriters and DataReaders) as well 
     /// as global properties regarding the sending of discovery announcements. The discovery
     /// endpoints configured by this policy are used to exchange discovery information. This
     /// includes both built-in discovery endpoints (such as the Simple Discovery Protocol, or SDP)
     /// as well as plug-in discovery endpoints.
     /// <para>
     /// Similarly to other QoS policies (Reliability, Resource Limits, Writer Data Lifecycle, etc.), 
     /// all of the discovery endpoints configured by this QoS policy have a consistent set of QoS policies, every
     /// discovery reader has the same set of QoS policies, and every discovery writer has the same set of QoS policies.
     /// </para>
     /// </remarks>
     public sealed class DiscoveryConfig : IEquatable<DiscoveryConfig>
     {
          /// <summary>
          /// Computed once when the type is initialized, from the values the native library puts in
          /// a fresh structure; if CreateDefault throws here, the runtime surfaces it as a
          /// TypeInitializationException on first use of the type.
          /// </summary>
          public static DiscoveryConfig Default { get; } = CreateDefault();

          /// <summary>
          /// Duration properties like this one are converted with GlobalHelpers.FromNative on the
          /// way in and GlobalHelpers.ToNative on the way out, and are compared with
          /// Duration.Equals.
          /// </summary>
          public Duration ParticipantLivelinessLeaseDuration { get; }

          public Duration ParticipantLivelinessAssertPeriod { get; }

          public Duration ParticipantAnnouncementPeriod { get; }

          /// <summary>
          /// Held natively as DDS_RemoteParticipantPurgeKind; both directions use a plain numeric
          /// cast, so the managed and native enums must keep matching underlying values for a round
          /// trip to preserve meaning.
          /// </summary>
          public RemoteParticipantPurgeKind RemoteParticipantPurgeKind { get; }

          public Duration MaxLivelinessLossDetectionPeriod { get; }

          /// <summary>
          /// Copied as-is between managed and native in both directions; this class applies no
          /// limits of its own, so whatever count the caller sets reaches the native structure
          /// unchanged.
          /// </summary>
          public int InitialParticipantAnnouncements { get; }

          public int NewRemoteParticipantAnnouncements { get; }

          public Duration MinInitialParticipantAnnouncementPeriod { get; }

          public Duration MaxInitialParticipantAnnouncementPeriod { get; }

          /// <summary>
          /// Nested objects such as this one are built from a ref to the matching native
          /// substructure, written back by their own ToNative, and compared with their own Equals.
          /// </summary>
          public BuiltinTopicReaderResourceLimits ParticipantReaderResourceLimits { get; }

          public RtpsReliableReaderProtocol PublicationReader { get; }

          public BuiltinTopicReaderResourceLimits PublicationReaderResourceLimits { get; }

          public RtpsReliableReaderProtocol SubscriptionReader { get; }

          public BuiltinTopicReaderResourceLimits SubscriptionReaderResourceLimits { get; }

          public RtpsReliableWriterProtocol PublicationWriter { get; }

          public WriterDataLifecycle PublicationWriterDataLifecycle { get; }

          public RtpsReliableWriterProtocol SubscriptionWriter { get; }

          public WriterDataLifecycle SubscriptionWriterDataLifecycle { get; }

          /// <summary>
          /// Cast to int for the native field and back from it, so the numeric value, whatever
          /// members it combines, survives a round trip unchanged.
          /// </summary>
          public BuiltinPluginKind BuiltinDiscoveryPlugins { get; }

          /// <summary>
          /// Unlike BuiltinDiscoveryPlugins, this one is cast through uint rather than int when
          /// written to the native field.
          /// </summary>
          public BuiltinChannelsKind EnabledBuiltinChannels { get; }

          /// <summary>
          /// Held natively as DDS_ReliabilityQosPolicyKind and converted by numeric cast, like the
          /// other enum-typed properties.
          /// </summary>
          public ReliabilityKind ParticipantMessageReaderReliabilityKind { get; }

          public RtpsReliableReaderProtocol ParticipantMessageReader { get; }

          public RtpsReliableWriterProtocol ParticipantMessageWriter { get; }

          public PublishMode PublicationWriterPublishMode { get; }

          public PublishMode SubscriptionWriterPublishMode { get; }

          public AsynchronousPublisher AsynchronousPublisher { get; }

          public Duration DefaultDomainAnnouncementPeriod { get; }

          /// <summary>
          /// The native side stores this flag in its own boolean representation, so it goes through
          /// GlobalHelpers in both directions rather than being assigned directly.
          /// </summary>
          public bool IgnoreDefaultDomainAnnouncements { get; }

          public RtpsReliableWriterProtocol ServiceRequestWriter { get; }

          public WriterDataLifecycle ServiceRequestWriterDataLifecycle { get; }

          public PublishMode ServiceRequestWriterPublishMode { get; }

          public RtpsReliableReaderProtocol ServiceRequestReader { get; }

          public Duration LocatorReachabilityAssertPeriod { get; }

          public Duration LocatorReachabilityLeaseDuration { get; }

          public Duration LocatorReachabilityChangeDetectionPeriod { get; }

          public RtpsReliableWriterProtocol SecureVolatileWriter { get; }

          public PublishMode SecureVolatileWriterPublishMode { get; }

          public RtpsReliableReaderProtocol SecureVolatileReader { get; }

          /// <summary>
          /// A plain int copied directly to and from the native field, like the announcement
          /// counts.
          /// </summary>
          public int EndpointTypeObjectLbSerializationThreshold { get; }

          public Duration DnsTrackerPollingPeriod { get; }

          public RtpsReliableReaderProtocol ParticipantConfigurationReader { get; }

          public BuiltinTopicReaderResourceLimits ParticipantConfigurationReaderResourceLimits { get; }

          public RtpsReliableWriterProtocol ParticipantConfigurationWriter { get; }

          public WriterDataLifecycle ParticipantConfigurationWriterDataLifecycle { get; }

          public PublishMode ParticipantConfigurationWriterPublishMode { get; }

          /// <summary>
          /// Builds the value behind Default by round-tripping through a native structure that the
          /// native library initializes.
          /// </summary>
          private static DiscoveryConfig CreateDefault()
          {
               DDS_DiscoveryConfigQosPolicy temp;
               // The struct is passed as out, so initialize is what assigns it; the constructor
               // below reads only what this call left there.
               DDS_DiscoveryConfigQosPolicy.initialize(out temp);
               // The try/finally makes finalize run whether or not the constructor throws, so
               // whatever initialize set up for temp is released on both paths.
               try
               {
                    // Construction has to complete before the finally block runs, because the
                    // constructor reads temp's fields and nested substructures by reference.
                    return new DiscoveryConfig(ref temp);
               }
               finally
               {
                    // Runs after the managed instance exists; DiscoveryConfig stores no field of
                    // type DDS_DiscoveryConfigQosPolicy, only the values converted from it.
                    DDS_DiscoveryConfigQosPolicy.finalize(ref temp);
               }
          }

          /// <summary>
          /// Takes values from a DiscoveryConfigBuilder: durations, enums, counts and the bool are
          /// assigned directly, while each nested member is produced by calling that member's
          /// Build().
          /// </summary>
          internal DiscoveryConfig(DiscoveryConfigBuilder data)
          {
               ParticipantLivelinessLeaseDuration = data.ParticipantLivelinessLeaseDuration;
               ParticipantLivelinessAssertPeriod = data.ParticipantLivelinessAssertPeriod;
               ParticipantAnnouncementPeriod = data.ParticipantAnnouncementPeriod;
               RemoteParticipantPurgeKind = data.RemoteParticipantPurgeKind;
               MaxLivelinessLossDetectionPeriod = data.MaxLivelinessLossDetectionPeriod;
               InitialParticipantAnnouncements = data.InitialParticipantAnnouncements;
               NewRemoteParticipantAnnouncements = data.NewRemoteParticipantAnnouncements;
               MinInitialParticipantAnnouncementPeriod = data.MinInitialParticipantAnnouncementPeriod;
               MaxInitialParticipantAnnouncementPeriod = data.MaxInitialParticipantAnnouncementPeriod;
               // If any of these nested members on data is null, its Build() call throws
               // NullReferenceException and no instance is created.
               ParticipantReaderResourceLimits = data.ParticipantReaderResourceLimits.Build();
               PublicationReader = data.PublicationReader.Build();
               PublicationReaderResourceLimits = data.PublicationReaderResourceLimits.Build();
               SubscriptionReader = data.SubscriptionReader.Build();
               SubscriptionReaderResourceLimits = data.SubscriptionReaderResourceLimits.Build();
               PublicationWriter = data.PublicationWriter.Build();
               PublicationWriterDataLifecycle = data.PublicationWriterDataLifecycle.Build();
               SubscriptionWriter = data.SubscriptionWriter.Build();
               SubscriptionWriterDataLifecycle = data.SubscriptionWriterDataLifecycle.Build();
               BuiltinDiscoveryPlugins = data.BuiltinDiscoveryPlugins;
               EnabledBuiltinChannels = data.EnabledBuiltinChannels;
               ParticipantMessageReaderReliabilityKind = data.ParticipantMessageReaderReliabilityKind;
               ParticipantMessageReader = data.ParticipantMessageReader.Build();
               ParticipantMessageWriter = data.ParticipantMessageWriter.Build();
               PublicationWriterPublishMode = data.PublicationWriterPublishMode.Build();
               SubscriptionWriterPublishMode = data.SubscriptionWriterPublishMode.Build();
               AsynchronousPublisher = data.AsynchronousPublisher.Build();
               DefaultDomainAnnouncementPeriod = data.DefaultDomainAnnouncementPeriod;
               IgnoreDefaultDomainAnnouncements = data.IgnoreDefaultDomainAnnouncements;
               ServiceRequestWriter = data.ServiceRequestWriter.Build();
               ServiceRequestWriterDataLifecycle = data.ServiceRequestWriterDataLifecycle.Build();
               ServiceRequestWriterPublishMode = data.ServiceRequestWriterPublishMode.Build();
               ServiceRequestReader = data.ServiceRequestReader.Build();
               LocatorReachabilityAssertPeriod = data.LocatorReachabilityAssertPeriod;
               LocatorReachabilityLeaseDuration = data.LocatorReachabilityLeaseDuration;
               LocatorReachabilityChangeDetectionPeriod = data.LocatorReachabilityChangeDetectionPeriod;
               SecureVolatileWriter = data.SecureVolatileWriter.Build();
               SecureVolatileWriterPublishMode = data.SecureVolatileWriterPublishMode.Build();
               SecureVolatileReader = data.SecureVolatileReader.Build();
               EndpointTypeObjectLbSerializationThreshold = data.EndpointTypeObjectLbSerializationThreshold;
               DnsTrackerPollingPeriod = data.DnsTrackerPollingPeriod;
               ParticipantConfigurationReader = data.ParticipantConfigurationReader.Build();
               ParticipantConfigurationReaderResourceLimits = data.ParticipantConfigurationReaderResourceLimits.Build();
               ParticipantConfigurationWriter = data.ParticipantConfigurationWriter.Build();
               ParticipantConfigurationWriterDataLifecycle = data.ParticipantConfigurationWriterDataLifecycle.Build();
               ParticipantConfigurationWriterPublishMode = data.ParticipantConfigurationWriterPublishMode.Build();
          }

          /// <summary>
          /// Converts a native discovery policy field by field; the ref parameter avoids copying
          /// the whole structure on the call and lets nested constructors read their native
          /// substructures in place.
          /// </summary>
          internal DiscoveryConfig(ref DDS_DiscoveryConfigQosPolicy native)
          {
               ParticipantLivelinessLeaseDuration = GlobalHelpers.FromNative(native.participant_liveliness_lease_duration);
               ParticipantLivelinessAssertPeriod = GlobalHelpers.FromNative(native.participant_liveliness_assert_period);
               ParticipantAnnouncementPeriod = GlobalHelpers.FromNative(native.participant_announcement_period);
               // A numeric cast from the native enum; a native value with no matching managed
               // member is still accepted and stored as that raw number.
               RemoteParticipantPurgeKind = (RemoteParticipantPurgeKind)native.remote_participant_purge_kind;
               MaxLivelinessLossDetectionPeriod = GlobalHelpers.FromNative(native.max_liveliness_loss_detection_period);
               // Counts are copied straight across with no conversion.
               InitialParticipantAnnouncements = native.initial_participant_announcements;
               NewRemoteParticipantAnnouncements = native.new_remote_participant_announcements;
               MinInitialParticipantAnnouncementPeriod = GlobalHelpers.FromNative(native.min_initial_participant_announcement_period);
               MaxInitialParticipantAnnouncementPeriod = GlobalHelpers.FromNative(native.max_initial_participant_announcement_period);
               // Each nested object gets a ref to its own substructure inside native, the same
               // field that ToNative later writes for this property.
               ParticipantReaderResourceLimits = new BuiltinTopicReaderResourceLimits(ref native.participant_reader_resource_limits);
               PublicationReader = new RtpsReliableReaderProtocol(ref native.publication_reader);
               PublicationReaderResourceLimits = new BuiltinTopicReaderResourceLimits(ref native.publication_reader_resource_limits);
               SubscriptionReader = new RtpsReliableReaderProtocol(ref native.subscription_reader);
               SubscriptionReaderResourceLimits = new BuiltinTopicReaderResourceLimits(ref native.subscription_reader_resource_limits);
               PublicationWriter = new RtpsReliableWriterProtocol(ref native.publication_writer);
               PublicationWriterDataLifecycle = new WriterDataLifecycle(ref native.publication_writer_data_lifecycle);
               SubscriptionWriter = new RtpsReliableWriterProtocol(ref native.subscription_writer);
               SubscriptionWriterDataLifecycle = new WriterDataLifecycle(ref native.subscription_writer_data_lifecycle);
               // Read back with the inverse of the int cast used in ToNative, so any integer the
               // native side holds is kept bit for bit.
               BuiltinDiscoveryPlugins = (BuiltinPluginKind)native.builtin_discovery_plugins;
               EnabledBuiltinChannels = (BuiltinChannelsKind)native.enabled_builtin_channels;
               ParticipantMessageReaderReliabilityKind = (ReliabilityKind)native.participant_message_reader_reliability_kind;
               ParticipantMessageReader = new RtpsReliableReaderProtocol(ref native.participant_message_reader);
               ParticipantMessageWriter = new RtpsReliableWriterProtocol(ref native.participant_message_writer);
               PublicationWriterPublishMode = new PublishMode(ref native.publication_writer_publish_mode);
               SubscriptionWriterPublishMode = new PublishMode(ref native.subscription_writer_publish_mode);
               AsynchronousPublisher = new AsynchronousPublisher(ref native.asynchronous_publisher);
               DefaultDomainAnnouncementPeriod = GlobalHelpers.FromNative(native.default_domain_announcement_period);
               // Converts the native boolean representation into a C# bool, the inverse of the
               // call used in ToNative.
               IgnoreDefaultDomainAnnouncements = GlobalHelpers.FromNative(native.ignore_default_domain_announcements);
               ServiceRequestWriter = new RtpsReliableWriterProtocol(ref native.service_request_writer);
               ServiceRequestWriterDataLifecycle = new WriterDataLifecycle(ref native.service_request_writer_data_lifecycle);
               ServiceRequestWriterPublishMode = new PublishMode(ref native.service_request_writer_publish_mode);
               ServiceRequestReader = new RtpsReliableReaderProtocol(ref native.service_request_reader);
               LocatorReachabilityAssertPeriod = GlobalHelpers.FromNative(native.locator_reachability_assert_period);
               LocatorReachabilityLeaseDuration = GlobalHelpers.FromNative(native.locator_reachability_lease_duration);
               LocatorReachabilityChangeDetectionPeriod = GlobalHelpers.FromNative(native.locator_reachability_change_detection_period);
               SecureVolatileWriter = new RtpsReliableWriterProtocol(ref native.secure_volatile_writer);
               SecureVolatileWriterPublishMode = new PublishMode(ref native.secure_volatile_writer_publish_mode);
               SecureVolatileReader = new RtpsReliableReaderProtocol(ref native.secure_volatile_reader);
               EndpointTypeObjectLbSerializationThreshold = native.endpoint_type_object_lb_serialization_threshold;
               DnsTrackerPollingPeriod = GlobalHelpers.FromNative(native.dns_tracker_polling_period);
               ParticipantConfigurationReader = new RtpsReliableReaderProtocol(ref native.participant_configuration_reader);
               ParticipantConfigurationReaderResourceLimits = new BuiltinTopicReaderResourceLimits(ref native.participant_configuration_reader_resource_limits);
               ParticipantConfigurationWriter = new RtpsReliableWriterProtocol(ref native.participant_configuration_writer);
               ParticipantConfigurationWriterDataLifecycle = new WriterDataLifecycle(ref native.participant_configuration_writer_data_lifecycle);
               ParticipantConfigurationWriterPublishMode = new PublishMode(ref native.participant_configuration_writer_publish_mode);
          }

          /// <summary>
          /// Returns a changed copy: the builder starts from every value of this instance, the
          /// callback edits it, and Build produces the result, while this instance, whose
          /// properties have no setters, keeps referring to the same values.
          /// </summary>
          public DiscoveryConfig With(Action<DiscoveryConfigBuilder> build)
          {
               DiscoveryConfigBuilder builder = new DiscoveryConfigBuilder(this);
               // Invoking a null callback throws NullReferenceException before Build runs;
               // anything the callback leaves untouched carries over this instance's value.
               build(builder);
               return builder.Build();
          }

          /// <summary>
          /// Writes every property into a native structure the caller already owns; it sets fields
          /// and delegates nested ones but never calls initialize or finalize, so the caller
          /// manages the structure's lifetime, as CreateDefault does for the opposite direction.
          /// </summary>
          internal void ToNative(ref DDS_DiscoveryConfigQosPolicy native)
          {
               // Durations are written through a ref to the target field rather than returned, the
               // same shape the nested objects use below.
               GlobalHelpers.ToNative(ParticipantLivelinessLeaseDuration, ref native.participant_liveliness_lease_duration);
               GlobalHelpers.ToNative(ParticipantLivelinessAssertPeriod, ref native.participant_liveliness_assert_period);
               GlobalHelpers.ToNative(ParticipantAnnouncementPeriod, ref native.participant_announcement_period);
               // The inverse of the cast in the native constructor, so an enum value read from
               // native is written back as the same number.
               native.remote_participant_purge_kind = (DDS_RemoteParticipantPurgeKind)RemoteParticipantPurgeKind;
               GlobalHelpers.ToNative(MaxLivelinessLossDetectionPeriod, ref native.max_liveliness_loss_detection_period);
               native.initial_participant_announcements = InitialParticipantAnnouncements;
               native.new_remote_participant_announcements = NewRemoteParticipantAnnouncements;
               GlobalHelpers.ToNative(MinInitialParticipantAnnouncementPeriod, ref native.min_initial_participant_announcement_period);
               GlobalHelpers.ToNative(MaxInitialParticipantAnnouncementPeriod, ref native.max_initial_participant_announcement_period);
               // Nested objects write into their own native substructures; any field of native
               // that this method does not assign keeps whatever the caller put there.
               ParticipantReaderResourceLimits.ToNative(ref native.participant_reader_resource_limits);
               PublicationReader.ToNative(ref native.publication_reader);
               PublicationReaderResourceLimits.ToNative(ref native.publication_reader_resource_limits);
               SubscriptionReader.ToNative(ref native.subscription_reader);
               SubscriptionReaderResourceLimits.ToNative(ref native.subscription_reader_resource_limits);
               PublicationWriter.ToNative(ref native.publication_writer);
               PublicationWriterDataLifecycle.ToNative(ref native.publication_writer_data_lifecycle);
               SubscriptionWriter.ToNative(ref native.subscription_writer);
               SubscriptionWriterDataLifecycle.ToNative(ref native.subscription_writer_data_lifecycle);
               // Cast to int, matching the cast the native constructor reverses, so a combined
               // value is written with the same bits it holds here.
               native.builtin_discovery_plugins = (int)BuiltinDiscoveryPlugins;
               // Cast to uint, unlike the int cast used for BuiltinDiscoveryPlugins just above.
               native.enabled_builtin_channels = (uint)EnabledBuiltinChannels;
               native.participant_message_reader_reliability_kind = (DDS_ReliabilityQosPolicyKind)ParticipantMessageReaderReliabilityKind;
               ParticipantMessageReader.ToNative(ref native.participant_message_reader);
               ParticipantMessageWriter.ToNative(ref native.participant_message_writer);
               PublicationWriterPublishMode.ToNative(ref native.publication_writer_publish_mode);
               SubscriptionWriterPublishMode.ToNative(ref native.subscription_writer_publish_mode);
               AsynchronousPublisher.ToNative(ref native.asynchronous_publisher);
               GlobalHelpers.ToNative(DefaultDomainAnnouncementPeriod, ref native.default_domain_announcement_period);
               // Here GlobalHelpers.ToNative returns the converted value instead of taking a ref,
               // unlike the duration overload used elsewhere in this method.
               native.ignore_default_domain_announcements = GlobalHelpers.ToNative(IgnoreDefaultDomainAnnouncements);
               ServiceRequestWriter.ToNative(ref native.service_request_writer);
               ServiceRequestWriterDataLifecycle.ToNative(ref native.service_request_writer_data_lifecycle);
               ServiceRequestWriterPublishMode.ToNative(ref native.service_request_writer_publish_mode);
               ServiceRequestReader.ToNative(ref native.service_request_reader);
               GlobalHelpers.ToNative(LocatorReachabilityAssertPeriod, ref native.locator_reachability_assert_period);
               GlobalHelpers.ToNative(LocatorReachabilityLeaseDuration, ref native.locator_reachability_lease_duration);
               GlobalHelpers.ToNative(LocatorReachabilityChangeDetectionPeriod, ref native.locator_reachability_change_detection_period);
               SecureVolatileWriter.ToNative(ref native.secure_volatile_writer);
               SecureVolatileWriterPublishMode.ToNative(ref native.secure_volatile_writer_publish_mode);
               SecureVolatileReader.ToNative(ref native.secure_volatile_reader);
               native.endpoint_type_object_lb_serialization_threshold = EndpointTypeObjectLbSerializationThreshold;
               GlobalHelpers.ToNative(DnsTrackerPollingPeriod, ref native.dns_tracker_polling_period);
               ParticipantConfigurationReader.ToNative(ref native.participant_configuration_reader);
               ParticipantConfigurationReaderResourceLimits.ToNative(ref native.participant_configuration_reader_resource_limits);
               ParticipantConfigurationWriter.ToNative(ref native.participant_configuration_writer);
               ParticipantConfigurationWriterDataLifecycle.ToNative(ref native.participant_configuration_writer_data_lifecycle);
               // Adding a property means updating the builder constructor, the native constructor,
               // this method, GetHashCode and Equals together; leaving one out makes round trips
               // or comparisons silently ignore it.
               ParticipantConfigurationWriterPublishMode.ToNative(ref native.participant_configuration_writer_publish_mode);
          }

          /// <summary>
          /// Mixes in exactly the properties Equals compares, in declaration order, so instances
          /// that Equals reports as equal get the same hash code as long as each nested type's
          /// GetHashCode agrees with its own Equals.
          /// </summary>
          public override int GetHashCode()
          {
               // System.HashCode uses a per-process random seed, so the result differs between
               // runs and must not be stored or sent elsewhere.
               HashCode hash = new HashCode();
               // The order of Add calls affects the result, so reordering them changes every hash
               // but not equality.
               hash.Add(ParticipantLivelinessLeaseDuration);
               hash.Add(ParticipantLivelinessAssertPeriod);
               hash.Add(ParticipantAnnouncementPeriod);
               hash.Add(RemoteParticipantPurgeKind);
               hash.Add(MaxLivelinessLossDetectionPeriod);
               hash.Add(InitialParticipantAnnouncements);
               hash.Add(NewRemoteParticipantAnnouncements);
               hash.Add(MinInitialParticipantAnnouncementPeriod);
               hash.Add(MaxInitialParticipantAnnouncementPeriod);
               hash.Add(ParticipantReaderResourceLimits);
               hash.Add(PublicationReader);
               hash.Add(PublicationReaderResourceLimits);
               hash.Add(SubscriptionReader);
               hash.Add(SubscriptionReaderResourceLimits);
               hash.Add(PublicationWriter);
               hash.Add(PublicationWriterDataLifecycle);
               hash.Add(SubscriptionWriter);
               hash.Add(SubscriptionWriterDataLifecycle);
               hash.Add(BuiltinDiscoveryPlugins);
               hash.Add(EnabledBuiltinChannels);
               hash.Add(ParticipantMessageReaderReliabilityKind);
               hash.Add(ParticipantMessageReader);
               hash.Add(ParticipantMessageWriter);
               hash.Add(PublicationWriterPublishMode);
               hash.Add(SubscriptionWriterPublishMode);
               hash.Add(AsynchronousPublisher);
               hash.Add(DefaultDomainAnnouncementPeriod);
               hash.Add(IgnoreDefaultDomainAnnouncements);
               hash.Add(ServiceRequestWriter);
               hash.Add(ServiceRequestWriterDataLifecycle);
               hash.Add(ServiceRequestWriterPublishMode);
               hash.Add(ServiceRequestReader);
               hash.Add(LocatorReachabilityAssertPeriod);
               hash.Add(LocatorReachabilityLeaseDuration);
               hash.Add(LocatorReachabilityChangeDetectionPeriod);
               hash.Add(SecureVolatileWriter);
               hash.Add(SecureVolatileWriterPublishMode);
               hash.Add(SecureVolatileReader);
               hash.Add(EndpointTypeObjectLbSerializationThreshold);
               hash.Add(DnsTrackerPollingPeriod);
               hash.Add(ParticipantConfigurationReader);
               hash.Add(ParticipantConfigurationReaderResourceLimits);
               hash.Add(ParticipantConfigurationWriter);
               hash.Add(ParticipantConfigurationWriterDataLifecycle);
               hash.Add(ParticipantConfigurationWriterPublishMode);
               // Folds all added values into a single int; for two instances differing in any one
               // property, the hashes are likely but not guaranteed to differ.
               return hash.ToHashCode();
          }

          /// <summary>
          /// The as cast yields null for null or for any object that is not a DiscoveryConfig, and
          /// the typed overload then returns false.
          /// </summary>
          public override bool Equals(object other)
          {
               return Equals(other as DiscoveryConfig);
          }

          /// <summary>
          /// Compares property by property with &amp;&amp;, so the first mismatch stops the checks;
          /// for example, two instances differing only in InitialParticipantAnnouncements (say 5
          /// versus 3) pass the three period checks, the purge-kind check and the loss-detection
          /// check, then fail at the count and return false without evaluating the rest.
          /// </summary>
          public bool Equals(DiscoveryConfig other)
          {
               // The class does not overload ==, so this is a reference comparison with null.
               if (other == null)
                    return false;
               // A shortcut for comparing an instance with itself, such as Default against
               // Default, which skips every property check.
               if (ReferenceEquals(this, other))
                    return true;
               // Enum, int and bool members use ==, while durations and nested objects use their
               // own Equals, so equality for those depends on how each nested type defines it.
               return
                    ParticipantLivelinessLeaseDuration.Equals(other.ParticipantLivelinessLeaseDuration) &&
                    ParticipantLivelinessAssertPeriod.Equals(other.ParticipantLivelinessAssertPeriod) &&
                    ParticipantAnnouncementPeriod.Equals(other.ParticipantAnnouncementPeriod) &&
                    RemoteParticipantPurgeKind == other.RemoteParticipantPurgeKind &&
                    MaxLivelinessLossDetectionPeriod.Equals(other.MaxLivelinessLossDetectionPeriod) &&
                    InitialParticipantAnnouncements == other.InitialParticipantAnnouncements &&
                    NewRemoteParticipantAnnouncements == other.NewRemoteParticipantAnnouncements &&
                    MinInitialParticipantAnnouncementPeriod.Equals(other.MinInitialParticipantAnnouncementPeriod) &&
                    MaxInitialParticipantAnnouncementPeriod.Equals(other.MaxInitialParticipantAnnouncementPeriod) &&
                    ParticipantReaderResourceLimits.Equals(other.ParticipantReaderResourceLimits) &&
                    PublicationReader.Equals(other.PublicationReader) &&
                    PublicationReaderResourceLimits.Equals(other.PublicationReaderResourceLimits) &&
                    SubscriptionReader.Equals(other.SubscriptionReader) &&
                    SubscriptionReaderResourceLimits.Equals(other.SubscriptionReaderResourceLimits) &&
                    PublicationWriter.Equals(other.PublicationWriter) &&
                    PublicationWriterDataLifecycle.Equals(other.PublicationWriterDataLifecycle) &&
                    SubscriptionWriter.Equals(other.SubscriptionWriter) &&
                    SubscriptionWriterDataLifecycle.Equals(other.SubscriptionWriterDataLifecycle) &&
                    BuiltinDiscoveryPlugins == other.BuiltinDiscoveryPlugins &&
                    EnabledBuiltinChannels == other.EnabledBuiltinChannels &&
                    ParticipantMessageReaderReliabilityKind == other.ParticipantMessageReaderReliabilityKind &&
                    ParticipantMessageReader.Equals(other.ParticipantMessageReader) &&
                    ParticipantMessageWriter.Equals(other.ParticipantMessageWriter) &&
                    PublicationWriterPublishMode.Equals(other.PublicationWriterPublishMode) &&
                    SubscriptionWriterPublishMode.Equals(other.SubscriptionWriterPublishMode) &&
                    AsynchronousPublisher.Equals(other.AsynchronousPublisher) &&
                    DefaultDomainAnnouncementPeriod.Equals(other.DefaultDomainAnnouncementPeriod) &&
                    IgnoreDefaultDomainAnnouncements == other.IgnoreDefaultDomainAnnouncements &&
                    ServiceRequestWriter.Equals(other.ServiceRequestWriter) &&
                    ServiceRequestWriterDataLifecycle.Equals(other.ServiceRequestWriterDataLifecycle) &&
                    ServiceRequestWriterPublishMode.Equals(other.ServiceRequestWriterPublishMode) &&
                    ServiceRequestReader.Equals(other.ServiceRequestReader) &&
                    LocatorReachabilityAssertPeriod.Equals(other.LocatorReachabilityAssertPeriod) &&
                    LocatorReachabilityLeaseDuration.Equals(other.LocatorReachabilityLeaseDuration) &&
                    LocatorReachabilityChangeDetectionPeriod.Equals(other.LocatorReachabilityChangeDetectionPeriod) &&
                    SecureVolatileWriter.Equals(other.SecureVolatileWriter) &&
                    SecureVolatileWriterPublishMode.Equals(other.SecureVolatileWriterPublishMode) &&
                    SecureVolatileReader.Equals(other.SecureVolatileReader) &&
                    EndpointTypeObjectLbSerializationThreshold == other.EndpointTypeObjectLbSerializationThreshold &&
                    DnsTrackerPollingPeriod.Equals(other.DnsTrackerPollingPeriod) &&
                    ParticipantConfigurationReader.Equals(other.ParticipantConfigurationReader) &&
                    ParticipantConfigurationReaderResourceLimits.Equals(other.ParticipantConfigurationReaderResourceLimits) &&
                    ParticipantConfigurationWriter.Equals(other.ParticipantConfigurationWriter) &&
                    ParticipantConfigurationWriterDataLifecycle.Equals(other.ParticipantConfigurationWriterDataLifecycle) &&
                    ParticipantConfigurationWriterPublishMode.Equals(other.ParticipantConfigurationWriterPublishMode);
          }
     }
}
