#pragma warning disable 1591
namespace renlarex.dds.monitoring
{

    #region DomainParticipantDescription

    /// <summary>
    /// Support for DomainParticipantDescription samples; the generic argument of TypeSupport must
    /// match the type the plugin serializes, or the base class is bound to the wrong sample type.
    /// </summary>
    public class DomainParticipantDescriptionSupport
      : global::Renlarex.Dds.Topics.TypeSupport<DomainParticipantDescription>
    {
        /// <summary>
        /// The Lazy wrapper defers CreateDynamicType(true) until the base class first reads Value,
        /// so a support object that never needs the dynamic type never builds it; the plugin, by
        /// contrast, is created eagerly here.
        /// </summary>
        public DomainParticipantDescriptionSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.DomainParticipantDescriptionPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.DomainParticipantDescriptionPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Instance is initialized by a static auto-property initializer, so it runs once, during
        /// type initialization, before the first use of any static member; it comes from the
        /// factory rather than from calling the constructor directly, so what the factory returns
        /// is the shared object callers should use.
        /// </summary>
        public static DomainParticipantDescriptionSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DomainParticipantDescriptionSupport, DomainParticipantDescription>();
    }

    #endregion

    #region TopicDescription

    /// <summary>
    /// Binds TopicDescription samples to TopicDescriptionPlugin; the pattern is the same as for
    /// every other Support class in this namespace.
    /// </summary>
    public class TopicDescriptionSupport
      : global::Renlarex.Dds.Topics.TypeSupport<TopicDescription>
    {
        /// <summary>
        /// The plugin and its dynamic-type builder come from the same plugin class, which keeps the
        /// serializer and the type description consistent for TopicDescription.
        /// </summary>
        public TopicDescriptionSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.TopicDescriptionPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.TopicDescriptionPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Shared TopicDescription support, created once per process through the factory at type
        /// initialization.
        /// </summary>
        public static TopicDescriptionSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<TopicDescriptionSupport, TopicDescription>();
    }

    #endregion

    #region PublisherDescription

    /// <summary>
    /// Binds PublisherDescription samples to PublisherDescriptionPlugin.
    /// </summary>
    public class PublisherDescriptionSupport
      : global::Renlarex.Dds.Topics.TypeSupport<PublisherDescription>
    {
        /// <summary>
        /// A new plugin object is made for each constructor call, while the dynamic type is built
        /// at most once for each Lazy, on first access.
        /// </summary>
        public PublisherDescriptionSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.PublisherDescriptionPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.PublisherDescriptionPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Static singleton for PublisherDescription; repeated reads return the same object,
        /// because the initializer runs only once.
        /// </summary>
        public static PublisherDescriptionSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PublisherDescriptionSupport, PublisherDescription>();
    }

    #endregion

    #region SubscriberDescription

    /// <summary>
    /// Binds SubscriberDescription samples to SubscriberDescriptionPlugin.
    /// </summary>
    public class SubscriberDescriptionSupport
      : global::Renlarex.Dds.Topics.TypeSupport<SubscriberDescription>
    {
        /// <summary>
        /// CreateDynamicType is passed true for every type in this namespace; the Lazy delays that
        /// call until the dynamic type is first requested.
        /// </summary>
        public SubscriberDescriptionSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.SubscriberDescriptionPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.SubscriberDescriptionPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Factory-made singleton for SubscriberDescription, fixed at type initialization.
        /// </summary>
        public static SubscriberDescriptionSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SubscriberDescriptionSupport, SubscriberDescription>();
    }

    #endregion

    #region DataReaderDescription

    /// <summary>
    /// Binds DataReaderDescription samples to DataReaderDescriptionPlugin.
    /// </summary>
    public class DataReaderDescriptionSupport
      : global::Renlarex.Dds.Topics.TypeSupport<DataReaderDescription>
    {
        /// <summary>
        /// The plugin is paired with a deferred dynamic type; changing the plugin class here
        /// without changing the lambda would let serialization and type description disagree.
        /// </summary>
        public DataReaderDescriptionSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.DataReaderDescriptionPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.DataReaderDescriptionPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Process-wide DataReaderDescription support that is obtained from the factory.
        /// </summary>
        public static DataReaderDescriptionSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderDescriptionSupport, DataReaderDescription>();
    }

    #endregion

    #region DataWriterDescription

    /// <summary>
    /// Binds DataWriterDescription samples to DataWriterDescriptionPlugin.
    /// </summary>
    public class DataWriterDescriptionSupport
      : global::Renlarex.Dds.Topics.TypeSupport<DataWriterDescription>
    {
        /// <summary>
        /// The same construction as the reader description: an eager plugin plus a Lazy that calls
        /// CreateDynamicType(true) on first use.
        /// </summary>
        public DataWriterDescriptionSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.DataWriterDescriptionPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.DataWriterDescriptionPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Singleton DataWriterDescription support; the factory call needs
        /// ServiceEnvironment.Instance to be usable when this class initializes.
        /// </summary>
        public static DataWriterDescriptionSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataWriterDescriptionSupport, DataWriterDescription>();
    }

    #endregion

    #region LivelinessChangedStatusStatistics

    /// <summary>
    /// Binds LivelinessChangedStatusStatistics samples to their plugin.
    /// </summary>
    public class LivelinessChangedStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<LivelinessChangedStatusStatistics>
    {
        /// <summary>
        /// The dynamic type for the liveliness-changed statistics is built only when the base class
        /// first asks for it.
        /// </summary>
        public LivelinessChangedStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.LivelinessChangedStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.LivelinessChangedStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Shared support object for LivelinessChangedStatusStatistics, created once.
        /// </summary>
        public static LivelinessChangedStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LivelinessChangedStatusStatisticsSupport, LivelinessChangedStatusStatistics>();
    }

    #endregion

    #region SampleRejectedStatusStatistics

    /// <summary>
    /// Binds SampleRejectedStatusStatistics samples to their plugin.
    /// </summary>
    public class SampleRejectedStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<SampleRejectedStatusStatistics>
    {
        /// <summary>
        /// The plugin and the Lazy builder both come from SampleRejectedStatusStatisticsPlugin, so
        /// the two stay in step.
        /// </summary>
        public SampleRejectedStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.SampleRejectedStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.SampleRejectedStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// A single factory-made instance serves all users of the sample-rejected statistics type.
        /// </summary>
        public static SampleRejectedStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleRejectedStatusStatisticsSupport, SampleRejectedStatusStatistics>();
    }

    #endregion

    #region RequestedDeadlineMissedStatusStatistics

    /// <summary>
    /// Binds RequestedDeadlineMissedStatusStatistics samples to their plugin.
    /// </summary>
    public class RequestedDeadlineMissedStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<RequestedDeadlineMissedStatusStatistics>
    {
        /// <summary>
        /// A fresh plugin is made for each construction; the dynamic type is deferred by Lazy.
        /// </summary>
        public RequestedDeadlineMissedStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.RequestedDeadlineMissedStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.RequestedDeadlineMissedStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Process-wide support for RequestedDeadlineMissedStatusStatistics, fixed when the class
        /// is initialized.
        /// </summary>
        public static RequestedDeadlineMissedStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RequestedDeadlineMissedStatusStatisticsSupport, RequestedDeadlineMissedStatusStatistics>();
    }

    #endregion

    #region RequestedIncompatibleQosStatusStatistics

    /// <summary>
    /// Binds RequestedIncompatibleQosStatusStatistics samples to their plugin.
    /// </summary>
    public class RequestedIncompatibleQosStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<RequestedIncompatibleQosStatusStatistics>
    {
        /// <summary>
        /// The dynamic type for this statistics record is built on the first Value access, not at
        /// construction.
        /// </summary>
        public RequestedIncompatibleQosStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.RequestedIncompatibleQosStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.RequestedIncompatibleQosStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Singleton support for RequestedIncompatibleQosStatusStatistics, obtained from the shared
        /// factory.
        /// </summary>
        public static RequestedIncompatibleQosStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RequestedIncompatibleQosStatusStatisticsSupport, RequestedIncompatibleQosStatusStatistics>();
    }

    #endregion

    #region SampleLostStatusStatistics

    /// <summary>
    /// Binds SampleLostStatusStatistics samples to their plugin.
    /// </summary>
    public class SampleLostStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<SampleLostStatusStatistics>
    {
        /// <summary>
        /// Pairs an eager plugin with a deferred dynamic type, as every Support class in this
        /// namespace does.
        /// </summary>
        public SampleLostStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.SampleLostStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.SampleLostStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Shared SampleLostStatusStatistics support, initialized once.
        /// </summary>
        public static SampleLostStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SampleLostStatusStatisticsSupport, SampleLostStatusStatistics>();
    }

    #endregion

    #region SubscriptionMatchedStatusStatistics

    /// <summary>
    /// Binds SubscriptionMatchedStatusStatistics samples to their plugin.
    /// </summary>
    public class SubscriptionMatchedStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<SubscriptionMatchedStatusStatistics>
    {
        /// <summary>
        /// The Lazy lambda and the plugin must name the same plugin class for this statistics type.
        /// </summary>
        public SubscriptionMatchedStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.SubscriptionMatchedStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.SubscriptionMatchedStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Factory-created singleton for SubscriptionMatchedStatusStatistics.
        /// </summary>
        public static SubscriptionMatchedStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<SubscriptionMatchedStatusStatisticsSupport, SubscriptionMatchedStatusStatistics>();
    }

    #endregion

    #region DataReaderCacheStatusStatistics

    /// <summary>
    /// Binds DataReaderCacheStatusStatistics samples to their plugin.
    /// </summary>
    public class DataReaderCacheStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<DataReaderCacheStatusStatistics>
    {
        /// <summary>
        /// Building the dynamic type is postponed until the base class first needs it.
        /// </summary>
        public DataReaderCacheStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.DataReaderCacheStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.DataReaderCacheStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// The one shared support object for DataReaderCacheStatusStatistics.
        /// </summary>
        public static DataReaderCacheStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderCacheStatusStatisticsSupport, DataReaderCacheStatusStatistics>();
    }

    #endregion

    #region DataReaderProtocolStatusStatistics

    /// <summary>
    /// Binds DataReaderProtocolStatusStatistics samples to their plugin.
    /// </summary>
    public class DataReaderProtocolStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<DataReaderProtocolStatusStatistics>
    {
        /// <summary>
        /// An eager plugin plus a Lazy dynamic type built with CreateDynamicType(true).
        /// </summary>
        public DataReaderProtocolStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.DataReaderProtocolStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.DataReaderProtocolStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Process-wide DataReaderProtocolStatusStatistics support from the factory.
        /// </summary>
        public static DataReaderProtocolStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderProtocolStatusStatisticsSupport, DataReaderProtocolStatusStatistics>();
    }

    #endregion

    #region DataReaderEntityStatistics

    /// <summary>
    /// Binds DataReaderEntityStatistics samples to their plugin.
    /// </summary>
    public class DataReaderEntityStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<DataReaderEntityStatistics>
    {
        /// <summary>
        /// The dynamic type for reader entity statistics is created on first request only.
        /// </summary>
        public DataReaderEntityStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.DataReaderEntityStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.DataReaderEntityStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Singleton support for DataReaderEntityStatistics, set during type initialization.
        /// </summary>
        public static DataReaderEntityStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderEntityStatisticsSupport, DataReaderEntityStatistics>();
    }

    #endregion

    #region DataReaderEntityMatchedPublicationStatistics

    /// <summary>
    /// Binds DataReaderEntityMatchedPublicationStatistics samples to their plugin.
    /// </summary>
    public class DataReaderEntityMatchedPublicationStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<DataReaderEntityMatchedPublicationStatistics>
    {
        /// <summary>
        /// The plugin and the deferred dynamic-type builder come from the same plugin class.
        /// </summary>
        public DataReaderEntityMatchedPublicationStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.DataReaderEntityMatchedPublicationStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.DataReaderEntityMatchedPublicationStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Shared support for DataReaderEntityMatchedPublicationStatistics, created once through
        /// the factory.
        /// </summary>
        public static DataReaderEntityMatchedPublicationStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<DataReaderEntityMatchedPublicationStatisticsSupport, DataReaderEntityMatchedPublicationStatistics>();
    }

    #endregion

    #region LivelinessLostStatusStatistics

    /// <summary>
    /// Binds LivelinessLostStatusStatistics samples to their plugin.
    /// </summary>
    public class LivelinessLostStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<LivelinessLostStatusStatistics>
    {
        /// <summary>
        /// The dynamic type is deferred by Lazy until it is first read.
        /// </summary>
        public LivelinessLostStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.LivelinessLostStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.LivelinessLostStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Factory-made singleton for LivelinessLostStatusStatistics.
        /// </summary>
        public static LivelinessLostStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<LivelinessLostStatusStatisticsSupport, LivelinessLostStatusStatistics>();
    }

    #endregion

    #region OfferedDeadlineMissedStatusStatistics

    /// <summary>
    /// Binds OfferedDeadlineMissedStatusStatistics samples to their plugin.
    /// </summary>
    public class OfferedDeadlineMissedStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<OfferedDeadlineMissedStatusStatistics>
    {
        /// <summary>
        /// An eager plugin plus a lazily built dynamic type, matching the requested-deadline
        /// counterpart above.
        /// </summary>
        public OfferedDeadlineMissedStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.OfferedDeadlineMissedStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.OfferedDeadlineMissedStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Process-wide OfferedDeadlineMissedStatusStatistics support.
        /// </summary>
        public static OfferedDeadlineMissedStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OfferedDeadlineMissedStatusStatisticsSupport, OfferedDeadlineMissedStatusStatistics>();
    }

    #endregion

    #region OfferedIncompatibleQosStatusStatistics

    /// <summary>
    /// Binds OfferedIncompatibleQosStatusStatistics samples to their plugin.
    /// </summary>
    public class OfferedIncompatibleQosStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<OfferedIncompatibleQosStatusStatistics>
    {
        /// <summary>
        /// The dynamic type for this record is built only on first use.
        /// </summary>
        public OfferedIncompatibleQosStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.OfferedIncompatibleQosStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.OfferedIncompatibleQosStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Singleton support for OfferedIncompatibleQosStatusStatistics.
        /// </summary>
        public static OfferedIncompatibleQosStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<OfferedIncompatibleQosStatusStatisticsSupport, OfferedIncompatibleQosStatusStatistics>();
    }

    #endregion

    #region PublicationMatchedStatusStatistics

    /// <summary>
    /// Binds PublicationMatchedStatusStatistics samples to their plugin.
    /// </summary>
    public class PublicationMatchedStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<PublicationMatchedStatusStatistics>
    {
        /// <summary>
        /// The Lazy defers CreateDynamicType(true) for the publication-matched statistics.
        /// </summary>
        public PublicationMatchedStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.PublicationMatchedStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.PublicationMatchedStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Shared PublicationMatchedStatusStatistics support, created once through the factory.
        /// </summary>
        public static PublicationMatchedStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<PublicationMatchedStatusStatisticsSupport, PublicationMatchedStatusStatistics>();
    }

    #endregion

    #region ReliableWriterCacheChangedStatusStatistics

    /// <summary>
    /// Binds ReliableWriterCacheChangedStatusStatistics samples to their plugin; it is the last
    /// Support class in this namespace.
    /// </summary>
    public class ReliableWriterCacheChangedStatusStatisticsSupport
      : global::Renlarex.Dds.Topics.TypeSupport<ReliableWriterCacheChangedStatusStatistics>
    {
        /// <summary>
        /// Pairs the plugin with a deferred dynamic type, like the classes above.
        /// </summary>
        public ReliableWriterCacheChangedStatusStatisticsSupport()
          : base(
            new renlarex.dds.monitoring.Implementation.ReliableWriterCacheChangedStatusStatisticsPlugin(),
            new System.Lazy<Renlarex.Types.Dynamic.DynamicType>(
              () => renlarex.dds.monitoring.Implementation.ReliableWriterCacheChangedStatusStatisticsPlugin.CreateDynamicType(true)))
        { }

        /// <summary>
        /// Process-wide ReliableWriterCacheChangedStatusStatistics support, fixed at type
        /// initialization.
        /// </summary>
        public static ReliableWriterCacheChangedStatusStatisticsSupport Instance { get; } =
                Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<ReliableWriterCacheChangedStatusStatisticsSupport, ReliableWriterCacheChangedStatusStatistics>();
    }

    #endregion

}
#pragma warning restore 1591
